/*
 * Runs a one-time tutorial: unless the saved showTutorial flag is 1, it shows the first step and
 * advances one step per Next press, raising DisableJoyStick at each step. After the last step it
 * saves the flag, raises LevelCompleteHandler and deactivates itself.
 */
using UnityEngine;

/// <summary>
/// Shows its steps one at a time until the tutorial has been finished once (showTutorial = 1).
/// </summary>
public class TutorialHandler : MonoBehaviour {

	public delegate void TutorialEvent();
	public static event TutorialEvent LevelCompleteHandler;
	public static event TutorialEvent DisableJoyStick;

	public GameObject[] steps;
	int currentStep;

	void Start()
	{
		if (PlayerPrefs.GetInt(MyPlayerPrefs.showTutorial, 0) == 1) {
			gameObject.SetActive(false);
		} else {
			ShowStep(0);
		}
	}

	void ShowStep(int step)
	{
		currentStep = step;
		for (int i = 0; i < steps.Length; i++) {
			steps[i].SetActive(i == step);
		}
		if (DisableJoyStick != null) {
			DisableJoyStick();
		}
	}

	public void NextClicked()
	{
		SoundManager.instance.PlayButtonClickSound();
		// With an empty steps array no step shows, and the first Next press finishes the tutorial.
		if (currentStep + 1 < steps.Length) {
			ShowStep(currentStep + 1);
			return;
		}
		PlayerPrefs.SetInt(MyPlayerPrefs.showTutorial, 1);
		if (LevelCompleteHandler != null) {
			LevelCompleteHandler();
		}
		gameObject.SetActive(false);
	}
}
