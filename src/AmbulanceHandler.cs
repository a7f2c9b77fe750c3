/*
 * Runs a scripted ambulance breakdown on Start, then hands control back to play. After 5 s the
 * ignition-failure sound starts, the spline-driven ambulance is paused twice and then stopped, and
 * the sound ends. Three seconds later, the cutscene camera and the moving ambulance are replaced
 * by the patient, driver, pickup spot and a static ambulance.
 */
using UnityEngine;
using System.Collections;

public class AmbulanceHandler : MonoBehaviour {

	public GameObject patient,ambulanceDriver,cutSceneCam, pickingSpot;
	public SWS.splineMove ambulance;
	public GameObject dummyAmbulance;

    public delegate void ShowObjective();
    public static event ShowObjective ShowLevelObjective;

    void Start () {
		StartCoroutine(StartAmbulanceScene());
	}
	IEnumerator StartAmbulanceScene()
    {
        yield return new WaitForSeconds(5f);

        SoundManager.instance.SetIgnitionFailureSound(true);

        //start ambulance
        ambulance.Pause(0.2f);
        yield return new WaitForSeconds(0.4f);

        ambulance.Pause(0.2f);
        yield return new WaitForSeconds(0.4f);
                // ignition problenm
        ambulance.Stop();

        SoundManager.instance.SetIgnitionFailureSound(false);

               //car stopped by ignition
              yield return new WaitForSeconds(3f);
              cutSceneCam.SetActive(false);

              patient.SetActive(true);
              ambulanceDriver.SetActive(true);
              pickingSpot.SetActive(true);
              dummyAmbulance.SetActive(true);
              ambulance.gameObject.SetActive(false);

              // This static event is raised only if something has subscribed. It fires 8.8 s after
              // Start (5 + 0.4 + 0.4 + 3).
              if (ShowLevelObjective != null)
              {
                  ShowLevelObjective();
              }
    }
}
