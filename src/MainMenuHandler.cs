/*
 * Runs the main menu. On start it may show the rate dialog, turns on menu music and shows a
 * banner. Pressing Escape triggers an exit ad at most once per second. The buttons open dialogs or
 * switch to level selection.
 */
using UnityEngine;
using System.Collections;

public class MainMenuHandler : MonoBehaviour {

	bool once;
	public GameObject aboutUsDialogue;
	public GameObject settingsDialogue;
	public GameObject levelSelection;
	public GameObject rateUsDialogue;
	public GameObject dummyEnvironment;
	// Use this for initialization
	void Start () {
		
		ShowRateUsDialogue ();
		SoundManager.instance.SetMainMenuMusic (true);

		ConsoliPELDERIXUtills.showBanner ();
	}

	void Update () {

		// Input.GetKey is true on every frame the key is held, so once blocks repeats;
		// EnableExitAd clears it after one second.
		if (Input.GetKey(KeyCode.Escape) && !once)
		{
			once = true;
			ConsoliPELDERIXUtills.showExitAd ();
			StartCoroutine ("EnableExitAd");
		}
	}

	IEnumerator EnableExitAd()
	{
		yield return new WaitForSeconds (1);
		once = false;
	}
	public void AboutUsClicked()
	{
		SoundManager.instance.PlayButtonClickSound ();
		aboutUsDialogue.SetActive (true);
	}
	public void SettingsClicked()
	{
		SoundManager.instance.PlayButtonClickSound ();
		settingsDialogue.SetActive (true);
	}


	public void PlayButtonClicked()
	{
		SoundManager.instance.PlayButtonClickSound ();
		SoundManager.instance.SetMainMenuMusic (false);
		SoundManager.instance.SetSelectionScreenMusic (true);
		levelSelection.SetActive (true);
		dummyEnvironment.SetActive (false);
		// Disabling this menu object last also stops its Update, so Escape is no longer handled
		// here.
		this.gameObject.SetActive (false);
	}


	void ShowRateUsDialogue()
	{
		if (PlayerPrefs.GetInt ("RateUs", 0) == 0) {
			// The RateIt counter starts at 1 and rises by one on each start, so the dialog shows
			// when the count is 3, 6, 9 and so on, for as long as RateUs stays 0.
			if (PlayerPrefs.GetInt ("RateIt", 1) % 3 == 0) {
				rateUsDialogue.SetActive (true);
			}
		}
		PlayerPrefs.SetInt ("RateIt", PlayerPrefs.GetInt ("RateIt", 1) + 1);

	}

}
