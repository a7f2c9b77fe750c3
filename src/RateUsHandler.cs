/*
 * Handles the three buttons of the rate prompt, and each one plays the click sound and hides the
 * prompt. Rate and Never also store RateUs = 1, while Not now leaves that value as it was.
 */
using UnityEngine;

public class RateUsHandler : MonoBehaviour {

	
	public void RateUsClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        PlayerPrefs.SetInt("RateUs", 1);
        Application.OpenURL(ConsoliAds.Instance.RateUsURL());
        this.gameObject.SetActive(false);

    }

    public void NotNowClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
        this.gameObject.SetActive(false);

    }

    public void NeverClicked()
    {
        PlayerPrefs.SetInt("RateUs", 1);
        SoundManager.instance.PlayButtonClickSound();
        this.gameObject.SetActive(false);
    }
}
