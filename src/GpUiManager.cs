/*
 * Turns UI clicks into static events and carries out display requests. Each button method raises
 * its event only when something is subscribed, and the display methods switch GameObjects, fill
 * amounts and texts. The control set last shown is remembered, so a dialogue can hide it and
 * ShowControls can bring it back. The objective and pause dialogues stop time. The level-end
 * methods share static GameConstants flags, which OnEnable resets, so only the first of complete
 * or fail takes effect.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gameplay UI: its buttons raise static events for GamePlayManager, and it shows the controls,
/// dialogues and bars that GamePlayManager asks for.
/// </summary>
public class GpUiManager : MonoBehaviour {

	/// <summary>
	/// Used for one-shot clicks; ButtonHeld below carries the press (true) and the release (false)
	/// of the fire and water buttons.
	/// </summary>
	public delegate void ButtonPressed();
	public delegate void ButtonHeld(bool down);

	public static event ButtonPressed OnFlyPressed;
	public static event ButtonHeld OnFirePressed;
	public static event ButtonPressed OnEquipWeaponPressed;
	public static event ButtonPressed OnRocketFirePressed;
	public static event ButtonPressed OnPickUpPressed;
	public static event ButtonHeld OnWaterPressed;
	public static event ButtonPressed OnSwitchToRobotMode;
	public static event ButtonPressed OnSwitchTojetMode;
	public static event ButtonPressed OnFlyingCarMode;
	public static event ButtonPressed OnGroundCarMode;
	public static event ButtonPressed OnBoost;
	public static event ButtonPressed OnBoostDeactive;
	public static event ButtonPressed DisableJoyStick;
	public static event ButtonPressed StopRobotFlying;
	public static event ButtonPressed ShowWarning;
	public static event ButtonPressed CancelWarning;
	public static event ButtonPressed OnRobotDied;

	public GameObject rccControls, robotControls, jetControls;
	public GameObject flyButton, landButton, pickUpButton;
	public GameObject[] shootingButtons;
	public Button rocketButton;
	public Image healthBar;
	public float lowHealth = 0.3f;
	public Text enemyCounter;
	public ObjectiveDialogueHandler objectiveDialogue;
	public PauseHandler pauseDialogue;
	public GameObject levelCompleteDialogue, levelFailDialogue, loadingPanel;
	public Text failReasonText;
	public string[] failReasons = { "Robot destroyed", "Mission failed" };

	/// <summary>
	/// The set shown by the last SetControls call. Any hide call clears it to null, and then
	/// HideControls and ShowControls have nothing to hide or restore.
	/// </summary>
	GameObject currentControls;
	/// <summary>
	/// Latches the death event: later updates at zero health raise nothing more for the rest of
	/// this component's life.
	/// </summary>
	bool robotDied;

	void OnEnable()
	{
		// These flags are static and outlive the scene, so they are cleared here; left true, the
		// guards in the level-end methods would block both dialogues in the next level.
		GameConstants.levelComplete = false;
		GameConstants.levelFailed = false;
		// Only the fail trigger sets a reason, so each level starts from 0 (robot destroyed).
		GameConstants.reasonOfFailure = 0;
	}

	public void FlyButtonClicked() { if (OnFlyPressed != null) OnFlyPressed(); }
	public void FireButtonPressed(bool down) { if (OnFirePressed != null) OnFirePressed(down); }
	public void EquipWeaponClicked() { if (OnEquipWeaponPressed != null) OnEquipWeaponPressed(); }
	public void RocketFireClicked() { if (OnRocketFirePressed != null) OnRocketFirePressed(); }
	public void PickUpClicked() { if (OnPickUpPressed != null) OnPickUpPressed(); }
	public void WaterButtonPressed(bool down) { if (OnWaterPressed != null) OnWaterPressed(down); }
	public void RobotModeClicked() { if (OnSwitchToRobotMode != null) OnSwitchToRobotMode(); }
	public void TruckModeClicked() { if (OnSwitchTojetMode != null) OnSwitchTojetMode(); }
	public void FlyingCarClicked() { if (OnFlyingCarMode != null) OnFlyingCarMode(); }
	public void GroundCarClicked() { if (OnGroundCarMode != null) OnGroundCarMode(); }
	public void BoostPressed(bool down)
	{
		// A press raises OnBoost and a release raises OnBoostDeactive; either is skipped when it
		// has no subscriber.
		if (down && OnBoost != null) OnBoost();
		else if (!down && OnBoostDeactive != null) OnBoostDeactive();
	}

	public void UpdateHealthBar(float normalized)
	{
		// Expects a 0 to 1 fraction; the Image clamps anything outside that range.
		healthBar.fillAmount = normalized;
		// Warns only when the threshold is crossed, judged by GameConstants.isShowingWarning,
		// which this class reads but never sets. With lowHealth 0.3, a fill of 0.25 raises
		// ShowWarning while no warning shows, and a later 0.3 raises CancelWarning.
		if (normalized < lowHealth && !GameConstants.isShowingWarning && ShowWarning != null)
			ShowWarning();
		else if (normalized >= lowHealth && GameConstants.isShowingWarning && CancelWarning != null)
			CancelWarning();
		// Checked apart from the warning branch, so one call at zero health can both warn and
		// report death.
		if (normalized <= 0 && !robotDied) {
			robotDied = true;
			if (OnRobotDied != null) OnRobotDied();
		}
	}

	public void RccControlsActive() { SetControls(rccControls, true); }
	public void RccControlsHide() { SetControls(rccControls, false); }
	public void RobotControlsActive() { SetControls(robotControls, true); }
	public void RobotControlsHide() { SetControls(robotControls, false); }
	public void JetControlsActive() { SetControls(jetControls, true); }
	public void JetControlsHide() { SetControls(jetControls, false); }

	void SetControls(GameObject controls, bool show)
	{
		controls.SetActive(show);
		currentControls = show ? controls : null;
	}

	/// <summary>
	/// A dialogue opens: the current controls hide (and are remembered), the robot stops and lands.
	/// </summary>
	void HideControls()
	{
		// Only the remembered set is hidden; its reference stays so that ShowControls can
		// reactivate it.
		if (currentControls != null) currentControls.SetActive(false);
		// Every dialogue opening raises DisableJoyStick and then StopRobotFlying.
		if (DisableJoyStick != null) DisableJoyStick();
		if (StopRobotFlying != null) StopRobotFlying();
	}

	public void ShowControls(GameObject dialogue)
	{
		// Closes the given dialogue but leaves Time.timeScale unchanged.
		dialogue.SetActive(false);
		if (currentControls != null) currentControls.SetActive(true);
	}

	public void ShowObjectiveDialogue(string text)
	{
		// Controls are hidden and the robot halted before the dialogue opens and time freezes.
		HideControls();
		objectiveDialogue.gameObject.SetActive(true);
		objectiveDialogue.SetObjectiveText(text);
		// ObjectiveDialogueHandler's OK sets it back to 1.
		Time.timeScale = 0;
	}

	/// <summary>
	/// 1 shooting, 2 rescue, 3 both. Rescue adds nothing here; its pick-up button shows at the spot.
	/// </summary>
	public void SetLevelType(int type)
	{
		// Any value other than 2, including 1, 3 or an unexpected number, turns on every shooting
		// button; none are turned off here.
		if (type == 2) return;
		for (int i = 0; i < shootingButtons.Length; i++)
			shootingButtons[i].SetActive(true);
	}

	public void ManagePickUp() { pickUpButton.SetActive(true); }
	public void HasPickedUp() { pickUpButton.SetActive(false); }
	public void UpdateEnemyBar(string text) { enemyCounter.text = text; }
	public void setRocketLauncherButton(bool ready) { rocketButton.interactable = ready; }
	public void ShowLoading() { loadingPanel.SetActive(true); }

	public void SetFlying(bool flying)
	{
		landButton.SetActive(flying);
		flyButton.SetActive(!flying);
	}

	public void SetGamePaused(bool paused)
	{
		if (!paused) {
			// Unpausing is left to the pause dialogue's own resume path; no sound or control
			// change happens here.
			pauseDialogue.ResumeClicked();
			return;
		}
		SoundManager.instance.PlayButtonClickSound();
		HideControls();
		pauseDialogue.jetmap.SetActive(false);
		pauseDialogue.gameObject.SetActive(true);
		// With timeScale 0, WaitForSeconds coroutines such as the cutscene timers and the rocket
		// reload stop advancing until time resumes.
		Time.timeScale = 0;
	}

	public void ShowLevelCompleteDialogue()
	{
		// Only the first end result counts: once either flag is set, later complete or fail calls
		// return at once until OnEnable clears them.
		if (GameConstants.levelComplete || GameConstants.levelFailed) return;
		GameConstants.levelComplete = true;
		SoundManager.instance.levelCompleted = true;
		// The unlock below only ever raises the stored count: finishing level 4 with 3 stored
		// saves 5, while a stored 6 stays.
		SoundManager.instance.PlayLevelCompleteSound();
		// A level played through a video (one play bought) opens no card.
		if (!GameConstants.isWatchVideoLevel && PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked, 0) < GameConstants.currentLevel + 1)
			PlayerPrefs.SetInt(MyPlayerPrefs.LevelsUnlocked, GameConstants.currentLevel + 1);
		HideControls();
		levelCompleteDialogue.SetActive(true);
	}

	public void ShowLevelFailDialogue()
	{
		if (GameConstants.levelComplete || GameConstants.levelFailed) return;
		GameConstants.levelFailed = true;
		// Static, so it counts fails across levels; OnEnable does not reset it.
		GameConstants.levelFailCount++;
		SoundManager.instance.PlayLevelFailSound();
		HideControls();
		// reasonOfFailure indexes failReasons, so it must lie within the array; with the two
		// default entries, 0 reads Robot destroyed and 1 reads Mission failed.
		failReasonText.text = failReasons[GameConstants.reasonOfFailure];
		levelFailDialogue.SetActive(true);
	}
}
