using UnityEngine;

/// <summary>
/// A launched missile (tagged Rocket in the scene): flies to its target and reports the hit once.
/// </summary>
public class HomingMissile_Launcher : MonoBehaviour {

	public delegate void MissileHit(GameObject enemy, HomingMissile_Launcher missile);
	public static event MissileHit RocketFired;

	public GameObject target;
	public float speed;
	bool hit;

	void Update()
	{
		// The target may be killed by other fire on the way.
		if (target == null) {
			DestroyGameobject();
			return;
		}
		Vector3 targetPosition = target.transform.position;
		transform.LookAt(target.transform);
		transform.position = Vector3.MoveTowards(transform.position, targetPosition, speed * Time.deltaTime);
		if (!hit && Vector3.Distance(transform.position, targetPosition) < 0.1f) {
			hit = true;
			if (RocketFired != null) RocketFired(target, this);
		}
	}

	public void DestroyGameobject()
	{
		Destroy(gameObject);
	}
}
