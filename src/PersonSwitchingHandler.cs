/*
 * Swaps a lying person for one carried in hand, chosen by GameConstants.currentLevel when
 * SwitchPersons is called. HidePersonInHand later hides the carried persons of two groups.
 */
using UnityEngine;

public class PersonSwitchingHandler : MonoBehaviour {

	public GameObject level1LyingPerson;
	public GameObject level1PersonInHand;

	public GameObject level2LyingPerson;
	public GameObject level2PersonInHand;

	public GameObject level3LyingPerson;
	public GameObject level3PersonInHand;

	public GameObject level4LyingPerson;
	public GameObject level4PersonInHand;

	public GameObject level5LyingPerson;
	public GameObject level5PersonInHand;

	public GameObject level6LyingPerson;
	public GameObject level6PersonInHand;

	public GameObject level8LyingPerson;
	public GameObject level8PersonInHand;

	public GameObject level9LyingPerson;
	public GameObject level9PersonInHand;

	public GameObject level13LyingPerson;
	public GameObject level13PersonInHand;

	public GameObject level14LyingPerson1;
	public GameObject level14LyingPerson2;
	public GameObject level14PersonInHand;

	public GameObject level15LyingPerson1;
	public GameObject level15LyingPerson2;
	public GameObject level15PersonInHand;

	public GameObject level16LyingPerson1;
	public GameObject level16LyingPerson2;
	public GameObject level16PersonInHand;

	int currentLevel;

	public void SwitchPersons()
	{
		currentLevel = GameConstants.currentLevel;
		// The number in a field name does not match the level value. Value 9 uses the level1
		// objects, 1 uses level2, 4 uses level3, 6 uses level4, 2 uses level5, 7 uses level6, 11
		// uses level8 and 12 uses level9. Values 13 to 16 use their matching fields. Any other
		// value, such as 0, 3, 5, 8 or 10, changes nothing.
		if (currentLevel == 9) {
		
			level1LyingPerson.SetActive (false);
			level1PersonInHand.SetActive (true);
		}
		else if (currentLevel == 1) {

			level2LyingPerson.SetActive (false);
			level2PersonInHand.SetActive (true);
		}
		else if (currentLevel == 4) {

			level3LyingPerson.SetActive (false);
			level3PersonInHand.SetActive (true);
		}
		else if (currentLevel == 6) {

			level4LyingPerson.SetActive (false);
			level4PersonInHand.SetActive (true);
		}
		else if (currentLevel == 2) {

			level5LyingPerson.SetActive (false);
			level5PersonInHand.SetActive (true);
		}
		else if (currentLevel == 7) {

			level6LyingPerson.SetActive (false);
			level6PersonInHand.SetActive (true);
		}
		else if (currentLevel == 11) {

			level8LyingPerson.SetActive (false);
			level8PersonInHand.SetActive (true);
		}
		else if (currentLevel == 12) {

			level9LyingPerson.SetActive (false);
			level9PersonInHand.SetActive (true);
		}
		else if (currentLevel == 13) {

			level13LyingPerson.SetActive (false);
			level13PersonInHand.SetActive (true);
		}
		else if (currentLevel == 14) {

			// Levels 14, 15 and 16 each hide two lying persons before showing the single carried
			// one.
			level14LyingPerson1.SetActive (false);
			level14LyingPerson2.SetActive (false);
			level14PersonInHand.SetActive (true);
		}
		else if (currentLevel == 15) {

			level15LyingPerson1.SetActive (false);
			level15LyingPerson2.SetActive (false);
			level15PersonInHand.SetActive (true);
		}
		else if (currentLevel == 16) {

			level16LyingPerson1.SetActive (false);
			level16LyingPerson2.SetActive (false);
			level16PersonInHand.SetActive (true);
		}
	}

	public void HidePersonInHand()
	{
		// Only the level14 and level15 carried persons are hidden; the level16 one keeps its
		// state.
		level14PersonInHand.SetActive (false);
		level15PersonInHand.SetActive (false);
	}
}
