using UnityEngine;

/// <summary>
/// Buttons of the level complete and level fail dialogues. GamePlayManager reloads GamePlay on
/// either event; GameManager then routes by the flags set here.
/// </summary>
public class LevelEndHandler : MonoBehaviour {

	public delegate void ButtonPressed();
	public static event ButtonPressed OnNextPressed;
	public static event ButtonPressed OnRestartPressed;

	public void NextClicked()
	{
		SoundManager.instance.PlayButtonClickSound();
		GameConstants.currentLevel++;
		GameConstants.PlayLevel = true;
		if (OnNextPressed != null) {
			OnNextPressed();
		}
	}

	public void RestartClicked()
	{
		GameConstants.PlayLevel = true;
		Restart();
	}

	public void HomeClicked()
	{
		GameConstants.takeToMm = true;
		Restart();
	}

	public void LevelsClicked()
	{
		GameConstants.TakeToSs = true;
		Restart();
	}

	void Restart()
	{
		SoundManager.instance.PlayButtonClickSound();
		if (OnRestartPressed != null) {
			OnRestartPressed();
		}
	}
}
