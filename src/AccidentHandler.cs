/*
 * Plays a timed crash cutscene each time the object is enabled. The slow car starts along its
 * spline, then the crash sound and hit effect play. Then the cutscene objects are swapped for the
 * playable aftermath, and any listeners are told to show the level objective.
 */
using UnityEngine;
using System.Collections;

public class AccidentHandler : MonoBehaviour
{
    public GameObject fastCar, slowCar, hitParticle, dyingPerson, damagedCar,cutSceneCam,dummySpot;
    public float timeDelay,timeOfHit;

    public delegate void ShowObjective();
    public static event ShowObjective ShowLevelObjective;

    void OnEnable()
    {
        StartCoroutine(startSlowCar());
    }

    IEnumerator startSlowCar()
    {
        SoundManager.instance.SetCarEngineSound(true);

        yield return new WaitForSeconds(timeDelay);
        slowCar.GetComponent<SWS.splineMove>().StartMove();

        // The crash sound leads the hit effect by half a second. With timeDelay 2 and timeOfHit 3,
        // the car moves at 2 s, the sound plays at 4.5 s, the particles appear at 5 s and the swap
        // happens at 6 s.
        yield return new WaitForSeconds(timeOfHit - 0.5f);
        SoundManager.instance.SetCarEngineSound(false);
        SoundManager.instance.PlayCarCrashSound();

        yield return new WaitForSeconds(0.5f);
        hitParticle.SetActive(true);

        yield return new WaitForSeconds(1f);
        cutSceneCam.SetActive(false);
        damagedCar.SetActive(true);
        fastCar.SetActive(false);
        slowCar.SetActive(false);
        dyingPerson.SetActive(true);
        hitParticle.SetActive(false);
        dummySpot.SetActive(true);

        if (ShowLevelObjective != null)
        {
            ShowLevelObjective();
        }
    }
}
