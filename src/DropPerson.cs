/*
 * Hides the second child's mesh and the map marker when a Player-tagged collider first enters,
 * then raises OnDropingPosition.
 */
using UnityEngine;

public class DropPerson : MonoBehaviour {
 
    public GameObject mapPoint;
    public delegate void DropThePerson();

    public static event DropThePerson OnDropingPosition;

    /// <summary>
    /// Latches after the first Player entry, so later entries are ignored.
    /// </summary>
    bool once;
     
    void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Player") && !once)
        {
            once = true;
            transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().enabled = false;
            mapPoint.SetActive(false);
            if (OnDropingPosition != null)
            {
                OnDropingPosition();
            }
            
        }
    }
}
