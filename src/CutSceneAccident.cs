/*
 * Stages accident effects from Start. The explosion shows after 1 s and the fire after 2 s. After
 * a further delay seconds, the real scene objects appear and this cutscene object deactivates
 * itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CutSceneAccident : MonoBehaviour {
		public GameObject fire;
	public float delay;
	public GameObject explosion;
	public GameObject realobjects;
	// Use this for initialization
	void Start () {
		StartCoroutine(particlesActive());	
	}
	IEnumerator particlesActive()
	{
		yield return new WaitForSeconds(1);
		explosion.SetActive(true);
		yield return new WaitForSeconds(1);
		fire.SetActive(true);
		yield return new WaitForSeconds(delay);
		realobjects.SetActive(true);
		this.gameObject.SetActive(false);


	}

}
