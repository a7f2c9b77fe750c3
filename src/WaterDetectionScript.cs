/*
 * Lets the player put out a fire with water. A button toggles spraying and the first two child
 * effects. While spraying, each physics step casts a forward ray, and every hit on a Fire-tagged
 * collider drains a UI fill bar. When the bar reaches zero, the tagged fire is hidden and the
 * level-complete dialogue is shown.
 */
using UnityEngine;
using UnityEngine.UI;
public class WaterDetectionScript : MonoBehaviour {

	public float rayLength;
	public Image firefiller;
	public GameObject fire;
	public bool startWater;
	public GpUiManager GpUiManagerhandler;
	// Use this for initialization
	void Start () {
		fire= GameObject.FindGameObjectWithTag("Fire");
	}
	
	void FixedUpdate () {
		if (startWater)
		{
				
				RaycastHit hit;
				Vector3 forward = transform.TransformDirection(Vector3.forward);
					if (Physics.Raycast(transform.position, forward, out hit, rayLength))
					{
							Debug.Log( hit.collider.name);
							if (hit.collider.gameObject.tag== "Fire") 
							{
								Debug.Log("hit ray");
								// Inside FixedUpdate, deltaTime is the fixed step, so the bar
								// drops by 0.1 per second of hits. A full bar takes 10 s to empty.
								firefiller.fillAmount -= 0.1f * Time.deltaTime;
								Debug.Log(firefiller.fillAmount);
								
								if(firefiller.fillAmount<=0)
								{
									fire.SetActive(false);
									GpUiManagerhandler.ShowLevelCompleteDialogue();
								}
								
							}
					
					}
					
							  
			 Debug.DrawRay(transform.position, forward * rayLength, Color.green);
			
		}
	}
	public void WaterButton_State(bool pressed)
	{
		if(pressed)
		{
			startWater=true;
			transform.GetChild(0).gameObject.SetActive(true);
			transform.GetChild(1).gameObject.SetActive(true);
		}
		else
		{
			startWater=false;
			transform.GetChild(0).gameObject.SetActive(false);
			transform.GetChild(1).gameObject.SetActive(false);
		}
	}
}
