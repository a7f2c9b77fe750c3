/*
 * Five seconds after Start, shows the transforming robot object and hides the jet in a single
 * swap.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CutSceneHandler : MonoBehaviour {
	public GameObject jet;
	public GameObject robotransform;
	// Use this for initialization
	void Start () {
		StartCoroutine(cutScene());
	}
	IEnumerator cutScene()
	{
		yield return new WaitForSeconds(5);
		robotransform.SetActive(true);
		jet.SetActive(false);
	}
	
}
