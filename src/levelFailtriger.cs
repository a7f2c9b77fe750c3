/*
 * Fails the level when the player enters this trigger. It records failure reason 1 before showing
 * the fail dialogue.
 */
using UnityEngine;

public class levelFailtriger : MonoBehaviour {

	public GpUiManager gpUiManager;

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
		 //Show Fail Dialogue	
		 GameConstants.reasonOfFailure = 1;
		 gpUiManager.ShowLevelFailDialogue();
			
		}
	}
}
