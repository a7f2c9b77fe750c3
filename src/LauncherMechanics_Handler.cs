/*
 * Fires one homing missile per press at the Enemy-tagged object nearest the launch point, then
 * refuses further shots for reloadTime seconds. The reload coroutine sends SetRocketButton false
 * and later true, so the UI can disable and re-enable its button. It also clears SoundManager's
 * once-flag so the next launch sounds again.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The robot's rocket launcher: launches a homing missile at an enemy, then reloads.
/// </summary>
public class LauncherMechanics_Handler : MonoBehaviour {

	public delegate void RocketButton(bool ready);
	public static event RocketButton SetRocketButton;

	public GameObject missilePrefab;
	public Transform launchPoint;
	public float reloadTime;
	bool reloading;

	public void rocketLauncher_Clicked()
	{
		GameObject enemy = NearestEnemy();
		// A press during reload, or with no Enemy-tagged object in the scene, does nothing, not
		// even a sound.
		if (reloading || enemy == null) return;

		GameObject missile = Instantiate(missilePrefab, launchPoint.position, launchPoint.rotation);
		missile.GetComponent<HomingMissile_Launcher>().target = enemy;
		missile.SetActive(true);
		SoundManager.instance.SetRocketFiredSound(true);
		StartCoroutine(Reload());
	}

	GameObject NearestEnemy()
	{
		GameObject nearest = null;
		// Linear scan of every tagged enemy; on equal distances the one found first is kept.
		foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy")) {
			if (nearest == null || Vector3.Distance(enemy.transform.position, launchPoint.position) < Vector3.Distance(nearest.transform.position, launchPoint.position))
				nearest = enemy;
		}
		return nearest;
	}

	IEnumerator Reload()
	{
		// Set before the first yield, which StartCoroutine reaches at once, so a second press in
		// the same frame is already refused.
		reloading = true;
		if (SetRocketButton != null) SetRocketButton(false);
		// Uses scaled time, so while the game is paused with timeScale 0 the reload does not
		// progress.
		yield return new WaitForSeconds(reloadTime);
		reloading = false;
		// SoundManager plays the rocket sound once until this flag is cleared.
		SoundManager.instance.playRocketSoundOnce = false;
		if (SetRocketButton != null) SetRocketButton(true);
	}
}
