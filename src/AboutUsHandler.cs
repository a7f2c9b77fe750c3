/*
 * Button handlers for an about screen. Each one plays the shared click sound first, then either
 * opens an external page in the system browser or loads the GamePlay scene. They share no state,
 * so buttons can call them in any order.
 */
using UnityEngine;
using SimpleJSON;

public class AboutUsHandler : MonoBehaviour 
{
    public void Fb()
    {
        SoundManager.instance.PlayButtonClickSound();
        Application.OpenURL("https://www.facebook.com/ExampleStudio");
    }

	public void Yt()
    {
        SoundManager.instance.PlayButtonClickSound();
        Application.OpenURL("https://www.youtube.com/user/examplestudio");
    }

	public void Gplus()
    {
        SoundManager.instance.PlayButtonClickSound();
        Application.OpenURL("https://plus.google.com/+ExampleStudioChannel");
    }

	public void Tw()
    {
        SoundManager.instance.PlayButtonClickSound();
        Application.OpenURL("https://twitter.com/ExampleStudio/");
    }

    public void BackButtonClicked()
    {
        SoundManager.instance.PlayButtonClickSound();

        Application.LoadLevel("GamePlay");
    }

    public void MoreAppsButton()
    {
        SoundManager.instance.PlayButtonClickSound();
        // The link is fetched from the ad library each time the button is clicked.
        Application.OpenURL(ConsoliAds.Instance.MoreFunURL());
	}
	
	public void PrivacyPolicy()
	{
		SoundManager.instance.PlayButtonClickSound();
		Application.OpenURL("http://examplestudio.example/privacy/");
	}

}
