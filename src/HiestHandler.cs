using UnityEngine;
using System.Collections;

/// <summary>
/// Heist cutscene: the robbers' car drives off, then the level's real objects take over and the
/// objective shows.
/// </summary>
public class HiestHandler : MonoBehaviour {

	public SWS.splineMove robbersCar;
	public GameObject cutSceneCam;
	public GameObject[] levelObjects;
	public float getawayDelay, getawayTime;

	public delegate void ShowObjective();
	public static event ShowObjective ShowLevelObjective;

	void Start()
	{
		StartCoroutine(Getaway());
	}

	IEnumerator Getaway()
	{
		yield return new WaitForSeconds(getawayDelay);
		SoundManager.instance.SetCarEngineSound(true);
		robbersCar.StartMove();

		yield return new WaitForSeconds(getawayTime);
		SoundManager.instance.SetCarEngineSound(false);
		cutSceneCam.SetActive(false);
		robbersCar.gameObject.SetActive(false);
		for (int i = 0; i < levelObjects.Length; i++) {
			levelObjects[i].SetActive(true);
		}
		if (ShowLevelObjective != null) {
			ShowLevelObjective();
		}
	}
}
