using UnityEngine;
using System.Collections;

/// <summary>
/// Cutscene of the trio level: when it ends, the level's real objects and the pick-up spot show,
/// and the pick-up point and the objective go out.
/// </summary>
public class TriosLevelHandler : MonoBehaviour {

	public GameObject cutSceneCam;
	public GameObject[] levelObjects;
	public GameObject pickUpSpot;
	public Transform pickUpPoint;
	public float cutSceneLength;

	public delegate void ShowObjective();
	public static event ShowObjective ShowLevelObjective;

	public delegate void PickingUpPosition(Transform pickPoint);
	public static event PickingUpPosition SetPickUpPosition;

	void Start()
	{
		StartCoroutine(CutScene());
	}

	IEnumerator CutScene()
	{
		yield return new WaitForSeconds(cutSceneLength);
		cutSceneCam.SetActive(false);
		for (int i = 0; i < levelObjects.Length; i++) {
			levelObjects[i].SetActive(true);
		}
		pickUpSpot.SetActive(true);
		if (SetPickUpPosition != null) {
			SetPickUpPosition(pickUpPoint);
		}
		if (ShowLevelObjective != null) {
			ShowLevelObjective();
		}
	}
}
