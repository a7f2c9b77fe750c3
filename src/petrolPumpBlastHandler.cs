using UnityEngine;
using System.Collections;

/// <summary>
/// Petrol pump cutscene: the pump blows up and burns, then the level's real objects take over and
/// the objective shows.
/// </summary>
public class petrolPumpBlastHandler : MonoBehaviour {

	public GameObject fire;
	public GameObject cutSceneCam;
	public GameObject[] levelObjects;
	public float blastDelay, cutSceneLength;

	public delegate void ShowObjective();
	public static event ShowObjective ShowLevelObjective;

	void Start()
	{
		StartCoroutine(Blast());
	}

	IEnumerator Blast()
	{
		yield return new WaitForSeconds(blastDelay);
		SoundManager.instance.PlayBlastSound();
		fire.SetActive(true);

		yield return new WaitForSeconds(cutSceneLength);
		cutSceneCam.SetActive(false);
		for (int i = 0; i < levelObjects.Length; i++) {
			levelObjects[i].SetActive(true);
		}
		if (ShowLevelObjective != null) {
			ShowLevelObjective();
		}
	}
}
