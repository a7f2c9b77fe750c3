/*
 * Swaps three car objects on a timer. At 3 s the dummy gives way to the animated car, at 4.5 s
 * that gives way to the flying car, and at 7.5 s this cutscene object hides itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CutScene5Script : MonoBehaviour {
	public GameObject car_dummy, car_animated, car_flying;
	// Use this for initialization
	void Start () {
		StartCoroutine(CutsceneActive());	
	}
	IEnumerator CutsceneActive()
	{
		yield return new WaitForSeconds(3);
		car_animated.SetActive(true);
		car_dummy.SetActive(false);
		yield return new WaitForSeconds(1.5F);
		car_flying.SetActive(true);
		car_animated.SetActive(false);
		yield return new WaitForSeconds(3);
		this.gameObject.SetActive(false);


	}
	
}
