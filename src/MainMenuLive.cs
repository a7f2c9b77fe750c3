/*
 * Plays a timed menu scene. After 8 seconds the truck and its camera give way to the converter.
 * After 2 more seconds the flying robot and its camera take over. After another 8 seconds the
 * dummy robot replaces them and stays active.
 */
using UnityEngine;
using System.Collections;

public class MainMenuLive : MonoBehaviour {

	public GameObject truck;
	public GameObject converter;
	public GameObject truckcam;
	public GameObject flyingcam;
	public GameObject flyingrobo;
	public GameObject dummyrobo;
	void Start () {
		StartCoroutine (SceneStart ());
	}
	
	IEnumerator SceneStart()
	{
		yield return new WaitForSeconds (8);
		truck.SetActive (false);
		converter.SetActive (true);
		truckcam.SetActive (false);

		yield return new WaitForSeconds (2);
		converter.SetActive (false);
		flyingrobo.SetActive (true);
		flyingcam.SetActive (true);

		yield return new WaitForSeconds (8);
		dummyrobo.SetActive (true);
		flyingrobo.SetActive (false);
		flyingcam.SetActive (false);
	}
}
