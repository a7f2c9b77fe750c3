/*
 * Shows a level objective in a dialog and plays a sound on start. The OK button restores normal
 * time scale, raises ShowControls with this dialog, and turns on every common control.
 */
using UnityEngine;
using UnityEngine.UI;
public class ObjectiveDialogueHandler : MonoBehaviour {

	string objectiveText;

	public delegate void ShowGamePlayControls(GameObject dialogueReference);
	public static event ShowGamePlayControls ShowControls;
	public Text objectiveTextField;
	public GameObject[] commoncontrols;
	// Use this for initialization
	void Start () {
		

		SoundManager.instance.PlayDialogueBoxSound ();
	}

	public void SetObjectiveText(string text)
	{
		objectiveText = text;
		objectiveTextField.text = objectiveText;
	}


	public void OkButtonClicked()
	{
		SoundManager.instance.PlayButtonClickSound ();
		// Resets timeScale to 1, so gameplay runs again if it was paused while the dialog was up.
		Time.timeScale = 1;
		
		if (ShowControls != null) {
			ShowControls (this.gameObject);
		}

		for (int i = 0; i < commoncontrols.Length; i++) {
			commoncontrols [i].SetActive (true);
		}
	}
}
