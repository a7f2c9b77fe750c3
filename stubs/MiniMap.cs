// Stand-in for the minimap kit (outside code that can't be had here): markers and a hit blink as child objects.
using UnityEngine;
using System.Collections;

public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Target;
    GameObject hitEffect;

    public void DoHitEffect()
    {
        StartCoroutine(Blink());
    }

    IEnumerator Blink()
    {
        if (hitEffect == null)
        {
            hitEffect = new GameObject("HitEffect");
            hitEffect.transform.SetParent(transform);
        }
        hitEffect.SetActive(true);
        Debug.Log("MiniMap: hit effect");
        yield return new WaitForSeconds(0.5f);
        hitEffect.SetActive(false);
    }

    public void CreateNewItem(bl_MMItemInfo item)
    {
        GameObject marker = new GameObject("MapItem");
        marker.transform.SetParent(transform);
        marker.transform.position = item.Position;
        Debug.Log("MiniMap: item at " + item.Position);
    }
}

public class bl_MMExampleManager : MonoBehaviour
{
    public bl_MiniMap miniMap;

    public bl_MiniMap GetActiveMiniMap
    {
        get { return miniMap; }
    }
}

public class bl_MMItemInfo
{
    public Vector3 Position;

    public bl_MMItemInfo(Vector3 position)
    {
        Position = position;
    }
}
