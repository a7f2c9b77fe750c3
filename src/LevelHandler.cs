/*
 * Sets up the level chosen by GameConstants.currentLevel. On enable it reads the matching child
 * LevelModel, then sends that level's settings out through static events so listeners elsewhere
 * can configure themselves. The level type goes out after 2 seconds, followed by the pickup point
 * or enemy count. The objective text follows after 12 seconds for levels 0, 1 and 3, and after 1
 * second for the rest. Weapon display, level activation and the start position are sent through
 * zero-second coroutine waits. Each event is raised only when it has a subscriber.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class LevelHandler : MonoBehaviour {


	public  LevelModel levelModel;


	public LevelModel robotBattleLevelModel;

	private int currentLevel;
	/// <summary>
	/// Copied from the LevelModel at enable, so the delayed coroutines use these values rather than
	/// reading the model again.
	/// </summary>
	private bool isShootingLevel,isRescueLevel,isDualLevel;
	private string objectiveText;

	private Transform startPosition;
	private Transform pickUpPosition;
	
	private int criminalsToKill;


	public delegate void LevelType(int type);
	public static event LevelType SetLevelType;


	public delegate void LevelObjectiveText(string text);
	public static event LevelObjectiveText SetLevelObjectiveText;

	public delegate void RobotWeapons();
	public static event RobotWeapons ShowWeaponary;


	public delegate void StartPosition(Transform startPoint);
	public static event StartPosition SetStartPosition;


	public delegate void PickingUpPosition(Transform pickPoint);
	public static event PickingUpPosition SetPickUpPosition;


	public delegate void EnemiesToKill(int enemyToKill);
	public static event EnemiesToKill SetEnemiesToKill;




	void OnEnable()
	{

		currentLevel = GameConstants.currentLevel;

		if (currentLevel > GameConstants.TotalLevels) {

			Debug.Log("PlayingWarRobots");

		} else {
		}

		// The child index equals the level number, so this object's children must be ordered by
		// level; for example, level 4 reads the fifth child.
		levelModel = transform.GetChild (currentLevel).GetComponent<LevelModel> ();


		startPosition = levelModel.startPosition;
		isShootingLevel = levelModel.isShootingLevel;
		isRescueLevel = levelModel.isRescueLevel;
		isDualLevel = levelModel.isDualLevel;

		objectiveText = levelModel.objectiveText;


		// AddDelay reads the flags copied above, so they must be set before it is started.
		StartCoroutine (AddDelay ());

		if (currentLevel == 0 || currentLevel == 1 || currentLevel == 3) {
			
			Invoke ("SetObjectiveText", 12);

		} else {

			Invoke ("SetObjectiveText", 1);
		}

		StartCoroutine (StartGamePlay ());
	}

	IEnumerator StartGamePlay()
	{
		yield return new WaitForSeconds (0);
		StartCoroutine(SetGame ());
	}

	IEnumerator AddDelay()
	{
		yield return new WaitForSeconds (2);

		// The three flags are tested independently, so a model with more than one flag set raises
		// SetLevelType once per flag, in the order 1, 2, 3.
		if (SetLevelType != null) {
		
			if(isShootingLevel)
			{
				SetLevelType (1);
			}
			if(isRescueLevel)
			{
				SetLevelType (2);			
			}
			if(isDualLevel)
			{
				SetLevelType (3);			
			}
		}

		// Pickup and enemy data are sent only when the level number does not exceed TotalLevels.
		if (GameConstants.currentLevel <= GameConstants.TotalLevels) {
			SetPickingPosition ();
		}

	
	}

	/// <summary>
	/// Rescue levels send only the pickup point, shooting levels send only the criminal count, and
	/// dual levels send both, pickup first. If isRescueLevel is set, the shooting and dual branches
	/// are skipped even when those flags are also true.
	/// </summary>
	void SetPickingPosition()
	{
		if (isRescueLevel) {
		
			pickUpPosition = levelModel.pickingPosition;
			if(SetPickUpPosition!=null)
			{
				SetPickUpPosition (pickUpPosition);
			}
		} else if (isShootingLevel||isDualLevel) {

			criminalsToKill = levelModel.criminalCount;


			if (isDualLevel) {

				pickUpPosition = levelModel.pickingPosition;
				if(SetPickUpPosition!=null)
				{
					SetPickUpPosition (pickUpPosition);
				}
			}
			if(SetEnemiesToKill!=null)
			{
				SetEnemiesToKill (criminalsToKill);
			}
		}
	}

	IEnumerator SetGame()
	{
		Debug.Log ("SetGame");
		yield return new WaitForSeconds (0);

		if (isShootingLevel||isDualLevel) {
		
			if(ShowWeaponary!= null)
			{
				ShowWeaponary();
			}
		}

		// Reads the model again from the same child and activates its GameObject; spawn is started
		// only after this, so the start position goes out after activation.
		levelModel = transform.GetChild (currentLevel).GetComponent<LevelModel> ();
		levelModel.gameObject.SetActive (true);
		StartCoroutine ("spawn");
	}

	public void SetObjectiveText()
	{
		if (SetLevelObjectiveText != null) {
		
			SetLevelObjectiveText (objectiveText);
		}
	}
	void SpawnAtStartPosition()
	{
		if (SetStartPosition != null) {
		
			SetStartPosition (startPosition);
		}
	}

	/// <summary>
	/// Waits zero seconds before raising SetStartPosition, so the event follows the level
	/// activation done in SetGame.
	/// </summary>
	IEnumerator spawn()
	{
		yield return new WaitForSeconds (0);
		SpawnAtStartPosition ();
	}
}
