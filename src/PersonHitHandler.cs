/*
 * Plays a scripted accident. After walkingDelay the walking person starts along its spline; after
 * hitDelay more it stops and stumbles with an ouch sound, and the wheel animations stop. Six
 * seconds later the cutscene camera turns off and the injured person and pickup spot replace the
 * walker. ShowLevelObjective is then raised and the traffic car appears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class PersonHitHandler : MonoBehaviour {

	public GameObject walkingPerson;
	public GameObject pickingSpot;

	public GameObject cutSceneCam;

	Animator walk;

	SWS.splineMove walkingPersonMovement;

	public Animation[] wheelAnims;

	public float hitDelay;

	public float walkingDelay;

	public GameObject realInjuredPerson;

	public GameObject trafficCar;


	public delegate void ShowObjective();
	public static event ShowObjective ShowLevelObjective;



	void Awake()
	{
		// Hidden in Awake so the car stays off through the cutscene until the coroutine turns it
		// on.
		trafficCar.SetActive (false);
	}

	void Start ()
	{
		walkingPersonMovement = walkingPerson.GetComponent<SWS.splineMove> ();
		walk = walkingPerson.GetComponent<Animator> ();

		StartCoroutine (PersonHit ());
	}

	IEnumerator PersonHit()
	{
		yield return new WaitForSeconds (walkingDelay);
		walkingPersonMovement.StartMove ();
		yield return new WaitForSeconds (hitDelay);
		walkingPersonMovement.Stop ();
		SoundManager.instance.PlayOuchSound ();
		// Sets the Stumble parameter on the walker's Animator; the Animator must define it.
		walk.SetBool ("Stumble", true);
		for (int i = 0; i < wheelAnims.Length; i++) {
			wheelAnims [i].Stop ();
		}

		yield return new WaitForSeconds (6);
		cutSceneCam.SetActive (false);

		pickingSpot.SetActive (true);
		realInjuredPerson.SetActive (true);
		walkingPerson.SetActive (false);
		if (ShowLevelObjective != null) {
		
			ShowLevelObjective ();
		}


		trafficCar.SetActive (true);
	}
}
