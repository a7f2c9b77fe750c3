/*
 * Drives the level selection screen. Each child of levelCards is shown as locked or unlocked by
 * comparing its index with the stored LevelsUnlocked value. Clicking an unlocked card, or one
 * numbered above TotalLevels, stores the level in GameConstants and switches to robot selection. A
 * level can also be opened through a rewarded video: the chosen number waits in levelNo until
 * startWatchVideoLevel is called. The unlock-all purchase writes TotalLevels to LevelsUnlocked and
 * refreshes the cards.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using UnityEngine.Advertisements.Platform.Android;
using UnityEngine.Advertisements;
public class LevelSelectionScript : MonoBehaviour, IGSSInAppPurchases {

	
	public Transform levelCards;
	public GameObject unlockAllButton;
	private string unlockAllLevels="com.ixvorio.flying.robot.firefighter.trucktransform.unlock_all_levels";

	
	int levelNo;
	public GameObject realLoading;
	public GameObject simpleLevels;
	public GameObject robotSelection;
	public GameObject dummyEnv;


		void OnEnable()
	{
		// Registers itself on the ads singleton each time it is enabled, so that singleton holds
		// the most recently enabled instance.
		ConsoliAds.Instance.levelSelectionScript=this;
	}

	void Awake () {
		unlockLevels ();
	}
	

	void unlockLevels () {

		for (int i = 0; i < levelCards.childCount; i++) {

			// A card is unlocked when its index is at most the stored value: with the default 0
			// only card 0 is open, and with 5, cards 0 to 5 are. The first two children of each
			// card are hidden together when unlocked and shown together when locked.
			if (i <= PlayerPrefs.GetInt (MyPlayerPrefs.LevelsUnlocked, 0)) {
				
				levelCards.GetChild (i).GetChild (0).gameObject.SetActive (false);
				levelCards.GetChild (i).GetChild (1).gameObject.SetActive (false);
			} else {
			
				levelCards.GetChild (i).GetChild (0).gameObject.SetActive (true);
				levelCards.GetChild (i).GetChild (1).gameObject.SetActive (true);
			}
			
		}
	}
	public void backButtonPressed()
	{

		SoundManager.instance.PlayButtonClickSound ();
		Application.LoadLevel ("GamePlay");
	}


	public void watchVideoToPlay(int value)
	{
		SoundManager.instance.PlayButtonClickSound ();
		// The number is kept until startWatchVideoLevel runs, so a card click before then replaces
		// it.
		levelNo = value;
		ConsoliPELDERIXUtills.showRewardedVideo();
	}
	public void startWatchVideoLevel()
	{
		GameConstants.isWatchVideoLevel = true;
		// Marks the run as a video level, unlike LevelCardClicked, which sets isWatchVideoLevel to
		// false.
		GameConstants.currentLevel = levelNo;
		robotSelection.SetActive (true);
		this.gameObject.SetActive (false);
	}

	public void unloackAllButtonClicked()
	{
		SoundManager.instance.PlayButtonClickSound ();
		string product = unlockAllLevels;

		Debug.Log ("Going to Purchase "+product);
		PELDERIXInAppPurchases.PurchaseItem (product,this);
		
	}
	public void PurchaseSuccessful(string id)
	{
		if (id.Equals (unlockAllLevels)) {
			// Storing TotalLevels makes every card whose index is at most TotalLevels pass the
			// check in unlockLevels.
			PlayerPrefs.SetInt (MyPlayerPrefs.LevelsUnlocked, GameConstants.TotalLevels);
			unlockAllButton.SetActive (false);
			unlockLevels ();
			ConsoliAds.Instance.LogScreen (ConsoliAds.Instance.productName+" => Store => Unlock All Levels Purchased" );
			Debug.Log ("Unlock All Levels Purchased");

		}
	}
	public void PurchaseFailed(string id)
	{
	}


	public void LockClicked()
	{
		SoundManager.instance.PlayButtonClickSound ();
	}

	public void LevelCardClicked(int levelNumber)
	{
		
		levelNo = levelNumber;
		SoundManager.instance.PlayButtonClickSound ();

		// For example, with LevelsUnlocked at 3, level 3 opens and level 4 does nothing. Any level
		// number above TotalLevels opens regardless of the stored value.
		if (PlayerPrefs.GetInt (MyPlayerPrefs.LevelsUnlocked, 0) >= levelNo || levelNumber > GameConstants.TotalLevels) {
			
			GameConstants.isWatchVideoLevel = false;
			GameConstants.currentLevel = levelNo;

			robotSelection.SetActive (true);
			this.gameObject.SetActive (false);
		} 

	}

	public void ContractsButtonUp()
	{
		SoundManager.instance.PlayButtonClickSound ();
		ConsoliAds.Instance.LogScreen (ConsoliAds.Instance.productName + " => Contracts button pressed.");
		simpleLevels.SetActive (false);
	}


	public void ContractsButtonDown()
	{
		
	}


	public void BackToSimpleLevelsPressed()
	{
		SoundManager.instance.PlayButtonClickSound ();
		simpleLevels.SetActive (true);
	}
}
