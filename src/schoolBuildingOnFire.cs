/*
 * Timed fire reveal started from Start. The fire shows after 2 s; delay seconds later, the real
 * scene objects appear and this object deactivates itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class schoolBuildingOnFire : MonoBehaviour {
	public GameObject fire;
	public float delay;
	public GameObject realobjects;
	// Use this for initialization
	void Start () {
		StartCoroutine(particlesActive());	
	}
	IEnumerator particlesActive()
	{
		yield return new WaitForSeconds(2);
		fire.SetActive(true);
		yield return new WaitForSeconds(delay);
		realobjects.SetActive(true);
		this.gameObject.SetActive(false);


	}
	
}
