/*
 * Keeps the robot's health between 0 and maxHealth and broadcasts each change as a fraction
 * through NormalizedHealthLeft. Each frame it compares HeroCtrl's flight state with the last
 * frame's to raise a landing event. It also relays a finished pick-up to PersonSwitchingHandler
 * and to subscribers.
 */
using UnityEngine;

/// <summary>
/// Sits on the player robot beside HeroCtrl: its health, weapons, landing and the carried person.
/// </summary>
public class HeroControllerExtension : MonoBehaviour {

	public delegate void HealthLeft(float normalizedHealth);
	public static event HealthLeft NormalizedHealthLeft;

	public delegate void RobotEvent();
	public static event RobotEvent OnLandingEffect;
	public static event RobotEvent HasPickedUpPerson;

	public float maxHealth = 100;
	public float health;
	public GameObject[] weapons;
	public PersonSwitchingHandler personSwitchingHandler;

	HeroCtrl heroCtrl;
	/// <summary>
	/// Flight state from the previous Update, used to spot the edge from flying to grounded.
	/// </summary>
	bool wasFlying;

	void Awake()
	{
		health = maxHealth;
		heroCtrl = GetComponent<HeroCtrl>();
	}

	void Update()
	{
		bool flying = heroCtrl.PlayerState();
		if (wasFlying && !flying && OnLandingEffect != null) {
			OnLandingEffect();
		}
		wasFlying = flying;
	}

	public void ApplyDamage(float damage)
	{
		SetHealth(health - damage);
	}

	public void AddHealth(float amount)
	{
		SetHealth(health + amount);
	}

	void SetHealth(float value)
	{
		// Clamped before broadcasting: 10 health taking 25 damage gives 0 and sends 0. The event
		// fires even when the value does not change, as when healing at full health.
		health = Mathf.Clamp(value, 0, maxHealth);
		if (NormalizedHealthLeft != null) {
			NormalizedHealthLeft(health / maxHealth);
		}
	}

	public void ShowWeaponary()
	{
		for (int i = 0; i < weapons.Length; i++) {
			weapons[i].SetActive(true);
		}
	}

	/// <summary>
	/// Called by HeroCtrl when its pick-up ends.
	/// </summary>
	public void PersonPickedUp()
	{
		personSwitchingHandler.SwitchPersons();
		if (HasPickedUpPerson != null) {
			HasPickedUpPerson();
		}
	}

	public void DropPersonInHand()
	{
		personSwitchingHandler.HidePersonInHand();
	}
}
