/*
 * Handles the pause menu buttons, each of which resets timeScale to 1 and plays a click. Resume
 * hides the menu, shows jetmap and raises ShowGameControls. Home and Restart both raise
 * OnRestartPressed, with Restart first setting GameConstants.PlayLevel.
 */
using UnityEngine;

public class PauseHandler : MonoBehaviour {

	
	public delegate void RestartButtonPressed();
	public static event RestartButtonPressed OnRestartPressed;

	public delegate void ShowControls(GameObject dialogueReference);
	public static event ShowControls ShowGameControls;

	public GameObject jetmap;

	public void ResumeClicked()
	{
		Time.timeScale = 1;
		jetmap.SetActive (true);
		SoundManager.instance.PlayButtonClickSound ();
		this.gameObject.SetActive (false);
		if (ShowGameControls != null) {
			ShowGameControls (this.gameObject);
		}

	}

	public void HomeClicked()
	{
		Time.timeScale = 1;
		
		SoundManager.instance.PlayButtonClickSound ();
		if (OnRestartPressed != null) {
			OnRestartPressed ();
		}

	}


	public void RestartClicked()
	{
		// This flag is the only difference between Restart and Home, since both raise the same
		// event.
		GameConstants.PlayLevel = true;
		Time.timeScale = 1;
		SoundManager.instance.PlayButtonClickSound ();
		if (OnRestartPressed != null) {
			OnRestartPressed ();
		}
	}
}
