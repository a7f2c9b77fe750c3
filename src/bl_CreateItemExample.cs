using UnityEngine;

public class bl_CreateItemExample : MonoBehaviour
{
    bl_MMExampleManager exampler;
    bl_MiniMap MiniMap;

	void Start ()
    {
        exampler = GetComponent<bl_MMExampleManager>();
        MiniMap = exampler.GetActiveMiniMap;
	}

	void Update ()
    {
        // Nothing runs until Start has found a minimap on the bl_MMExampleManager of this object.
        if (MiniMap == null) { return; }

        //Checked if you want try create item
        if (Input.GetButtonDown("Fire1"))
        {
            CreateItem();
        }
        //Try to hit one item, this will start blink
        if (Input.GetKeyDown(KeyCode.H))
        {
            MiniMap.DoHitEffect();
        }
	}
    /// <summary>
    /// Create a item in the MiniMap where clicked
    /// </summary>
    void CreateItem()
    {
        // An item is only created where the ray from the main camera through the mouse hits a
        // collider.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            Debug.DrawLine(ray.origin, hit.point, Color.red);
            bl_MMItemInfo newItem = new bl_MMItemInfo(hit.point);
            //Call the function to create the new item
            MiniMap.CreateNewItem(newItem);
        }
    }
}
