/*
 * Holds per-level settings set in the Inspector, which LevelHandler reads from the child whose
 * index matches the current level number.
 */
using UnityEngine;

public class LevelModel : MonoBehaviour {

	public bool isShootingLevel;
	public bool isRescueLevel;
	public string objectiveText;

	public Transform startPosition;
	public Transform pickingPosition;

	public int criminalCount;

	public bool isDualLevel;

}
