/*
 * On the first Player-tagged entry, disables that object's HeroCtrl, waits two seconds, raises
 * LevelCompleteHandler, then hides the second child's mesh.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FinalSpotHandler : MonoBehaviour
{

    public delegate void LevelComplete();
    public static event LevelComplete LevelCompleteHandler;

    /// <summary>
    /// Stops a second entry from starting the coroutine again.
    /// </summary>
    private bool once;

    void OnTriggerEnter(Collider other)
    {
        if(other.tag.Equals("Player") && !once)
        {
            once = true;
            other.gameObject.GetComponent<HeroCtrl>().enabled = false;
            StartCoroutine(CompleteLevel());
        }
    }

    IEnumerator CompleteLevel()
    {
        yield return new WaitForSeconds(2);
        
        if (LevelCompleteHandler != null)
        {
            // Subscribers run before the mesh is hidden.
            LevelCompleteHandler();
        }
        transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().enabled = false;
    }
}
