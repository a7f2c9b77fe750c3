/*
 * When the player enters this trigger, runs a 13 s sequence that turns the trailer truck into a
 * robot. It hides the truck and its controls behind a cutscene and plays the conversion. It then
 * places the robot where the truck stood and brings in the enemies, the robot camera, minimap
 * tracking and finally the robot controls, before deactivating itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class enemytrigerScript : MonoBehaviour {

	
	public GameObject trailertruck;
	public GameObject rcccamera;

	public GameObject dummytrailer;
	
	public GameObject converter;

	public GameObject cutscene;
	public GameObject rcccontrols;
	public GameObject robotcontrols;
	public GameObject realrobo;
	public GameObject robocam;
	public GameObject enemies;
	public bl_MiniMap bl_MiniMaphandler;
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
		  StartCoroutine(cutSceneHandler());
		}
	}
	IEnumerator cutSceneHandler()
	{
			//Camera Comes On trailertruck			
			yield return new WaitForSeconds(1);
			cutscene.SetActive(true);
			rcccontrols.SetActive(false);
			trailertruck.GetComponent<Rigidbody>().isKinematic=true;

			rcccamera.SetActive(false);

			trailertruck.SetActive(false);
			
			dummytrailer.SetActive(true);
			// wait for cuntscenes
			yield return new WaitForSeconds(8);
			cutscene.SetActive(false);

			converter.SetActive(true);

			//Animations Trailer to Robot
			this.gameObject.GetComponent<BoxCollider>().enabled=false;
			// wait for Animiations complete 
			realrobo.transform.position= trailertruck.transform.position;
			realrobo.transform.rotation= trailertruck.transform.rotation;
			yield return new WaitForSeconds(2);
			realrobo.SetActive(true);

				converter.SetActive(false);
			//enemies comming
			 enemies.SetActive(true);
			//Initialize cameras and Show
			robocam.SetActive(true);
			bl_MiniMaphandler.m_Target=realrobo;

			yield return new WaitForSeconds(2);
			//Show Robot Controls;
			robotcontrols.SetActive(true);
			this.gameObject.SetActive(false);

	}

}
