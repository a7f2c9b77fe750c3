using UnityEngine;

public class RandomForceScript : MonoBehaviour {

    public Rigidbody rb;

	// Update is called once per frame
	void Update () {
        // Pushes rb along this object's forward direction every frame with magnitude 100.
        rb.AddForce(transform.forward * 100);
    }
}
