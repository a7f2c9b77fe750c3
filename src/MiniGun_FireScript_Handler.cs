/*
 * Each LateUpdate casts a line from startPosition to the first child's position. Hitting an Enemy
 * shows the red crosshair; while gunStartFiring is set, it also raises GunBulletsFired for that
 * enemy and spawns a short-lived hit particle. Hitting the environment while firing only spawns
 * the particle. fireButton_State sets gunStartFiring, and LateUpdate turns it into the firing
 * state: tracer emission, minigun sound, camera shake and a repeating shell-ejection coroutine.
 * All of these are switched off again when the button is released.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class MiniGun_FireScript_Handler : MonoBehaviour {
	RaycastHit hit;
	public GameObject miniGun_FrontSideRotator;
	public GameObject emptyShellSpawn_location;
	public GameObject emptyshells;
	public GameObject bulletTracer;
	public GameObject emptyShellSpawn_locationForGun2;
	public GameObject fireParticle;
	public float customFire_delay = 0;
	public float barrelRotationSpeed=0;
	public bool firing=false;
	public bool stopping = false;
	ParticleSystem pst;

	public bool gunStartFiring = false;
	bool once=false;

	public Transform startPosition;

	public GameObject scanner,targetLocked;
	public GameObject greenCrossHair, redCrossHair;

	public ShakeCamera cam;

	public Material playerMat;
	public bool gunOne;
	Color temp;
	public bool isTargetLocked;
	public delegate void BulletsFired(GameObject enemy);
	public static event BulletsFired GunBulletsFired;	
	bool onceAgain;
	public Transform ParentTransform;
	Transform newTarget;
	float healthOfEnemy=1f;
	public Transform player;
	public Transform enemyPos;



	public delegate void ChangeYAxis(int minY,int maxY);
	public static event ChangeYAxis SetYAxis;

	// Use this for initialization
	void Start () {
		pst = bulletTracer.GetComponent<ParticleSystem> ();
	}

	/// <summary>
	/// Shows the scanner for half a second, then shows the target-locked marker and sets
	/// isTargetLocked.
	/// </summary>
	IEnumerator scanTarget()
	{
		
		scanner.SetActive (true);

		yield return new WaitForSeconds (0.5f);
		scanner.SetActive (false);

		targetLocked.SetActive (true);

		onceAgain = false;
		isTargetLocked = true;
	}

	void LateUpdate()
	{
		
		// Child 0 of this object marks the far end of the aim line, so the gun reaches only as far
		// as that child.
		if(Physics.Linecast(startPosition.position,transform.GetChild(0).position,out hit))
		{
			if (hit.transform.CompareTag ("Enemy")) {

				redCrossHair.SetActive (true);

					
					if (gunStartFiring) {
						ApplyDamage (hit.transform.gameObject);
					spawnParticle (hit.transform, hit.point);
					// Every Enemy-tagged object hit while firing needs a CharacterDamage component
					// here. While its hitPoints stay above 0, the enemy's first child is kept as
					// newTarget.
					healthOfEnemy= hit.transform.gameObject.GetComponent<CharacterDamage> ().hitPoints;
					if(healthOfEnemy>0){
						newTarget=hit.transform.GetChild (0);

						}

					}
					
			}
			else if (gunStartFiring && hit.transform.tag.Equals ("Envirenment")) {
				spawnParticle (hit.transform,hit.point);
			}
			// Any non-enemy hit hides the red crosshair, and so does a miss in the else branch
			// below.
			if (!hit.transform.CompareTag ("Enemy")) {
				redCrossHair.SetActive (false);
			}

		}
		else{
			redCrossHair.SetActive (false);
		}

		Debug.DrawLine(startPosition.position,transform.GetChild(0).position,Color.red);


		if (gunStartFiring) {
			fireBarrel_Rotation ();
			firing = true;
			stopping = false;
			// once ensures only one shell-spawning loop runs at a time; it is reset when firing
			// stops, and a loop still waiting from before the release is stopped here.
			if (!once) {
				once = true;
				StopCoroutine ("spawnEmptyBullets");
				StartCoroutine ("spawnEmptyBullets");
			}
			var emission = pst.emission;
			emission.enabled =true;
			SoundManager.instance.SetMiniGunFiredSound(true);
			// A new shake starts only after the previous one has finished, always at an intensity
			// of 0.001.
			if (!cam.isShakeRunning) {
				cam.shakeIntensity = 0.001f;

				cam.DoShake ();
			}





		} else if (!gunStartFiring) {
			// Releasing the button clears newTarget and resets once, so the next press starts a
			// fresh shell loop. It also hides the mesh on the rotator's first child and stops
			// tracer emission.
			newTarget = null;
			once = false;
			firing = false;
			stopping = true;
			SoundManager.instance.SetMiniGunFiredSound(false);
			miniGun_FrontSideRotator.transform.GetChild (0).GetComponent<MeshRenderer> ().enabled = false;
			var emission = pst.emission;
			emission.enabled =false;

		}
	
	}



	/// <summary>
	/// Waits 0.1 seconds, then, if still firing, ejects one shell at gun one's or gun two's spawn
	/// point and restarts itself. This gives about ten shells a second until firing becomes false.
	/// It is started by name so StopCoroutine can stop it by name.
	/// </summary>
	IEnumerator spawnEmptyBullets()
	{
		
		yield return new WaitForSeconds (0.1f); 
		if (firing) {
			
			if (gunOne) {
				Instantiate (emptyshells, emptyShellSpawn_location.transform.position, emptyShellSpawn_location.transform.rotation);
				
			} else {
				Instantiate (emptyshells, emptyShellSpawn_locationForGun2.transform.position, emptyShellSpawn_locationForGun2.transform.rotation);
			
			}

			StartCoroutine ("spawnEmptyBullets");
		}

	}


	public void fireButton_State(bool pressed)
	{
		if (pressed) {
			gunStartFiring = true;
		} else
			gunStartFiring = false;
	}

	void ApplyDamage(GameObject enemyObject)
	{
		// Raised only while firing and only when something listens; the enemy's GameObject is
		// passed to listeners.
		if(gunStartFiring && GunBulletsFired!=null)
		{
			GunBulletsFired(enemyObject);
		}
	}

	void fireBarrel_Rotation()
	{
	}


	void spawnParticle(Transform obj,Vector3 pos)
	{
		// Each particle is placed at the hit point with the hit object's rotation and destroyed
		// after 1 second.
		GameObject clone=Instantiate (fireParticle, pos, obj.rotation);
		Destroy (clone, 1);


	}

	public void TargetLocked()
	{
		
	}
}
