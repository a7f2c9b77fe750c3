using UnityEngine;

public class SimpleRotate : MonoBehaviour 
{
	public int speed = 50;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// speed is degrees per second around Y: 50 makes a full turn in 7.2 seconds.
		transform.Rotate(0f,Time.deltaTime * speed,0f);
	}
}
