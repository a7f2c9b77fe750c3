/*
 * Plays the intro movie full screen on Start, with any input able to cancel it. Then it shows a
 * loading object and loads the named scene asynchronously.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SplashVideo : MonoBehaviour {
	
 
	public string sceneToLoad;
	public GameObject dummyloading;
	// Use this for initialization
	void Start () {
		
		Handheld.PlayFullScreenMovie("TGF.mp4" ,Color.black , FullScreenMovieControlMode.CancelOnInput);
		StartCoroutine(SceneLoad());
	
	}
	IEnumerator SceneLoad()
	{
		
		
		yield return new WaitForSeconds(0.1f);
		dummyloading.SetActive(true);
		SceneManager.LoadSceneAsync(sceneToLoad);

	}
	
}
