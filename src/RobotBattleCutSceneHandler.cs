using UnityEngine;

/// <summary>
/// Empty component; attaching it changes nothing at run time.
/// </summary>
public class RobotBattleCutSceneHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
