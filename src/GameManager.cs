/*
 * Picks on wake which part of the scene to activate from GameConstants flags: level selection,
 * gameplay when PlayLevel is set without takeToMm, otherwise the main menu. Each path clears the
 * flags that sent it there, so a later reload falls to the main menu unless they are set again.
 * While enabled, it shows the award dialogue on the daily reward event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour {

    public GameObject[] ssDetails;
    public GameObject mainMenu ,levelHandler, gpManager , gpUiManager , Environment ,character , npcManager , mainCam , robotControls , jetControls;
    public GameObject convertToJetButton;
    public GameObject dailyAwardDialogue;
    /// <summary>
    /// HideBanner sets this, and ShowBanner skips the banner after its delay when it is true.
    /// </summary>
    bool bannerNotVisible;
	// Use this for initialization
	void Awake () {
	    // TakeToSs wins over PlayLevel, so with both set this goes to level selection, which
	    // clears PlayLevel.
	    if(GameConstants.TakeToSs)
        {
            SetLevelSelection();
        }
        else if(GameConstants.PlayLevel && !GameConstants.takeToMm)
        {
            SetGame();
        }
        else
        {
            SetMm();
        }	
	}

     /// <summary>
     /// Subscribing here and removing in OnDisable means a disabled manager is not called by the
     /// static event.
     /// </summary>
     void OnEnable()
    {
        DailyRewardManager.OnClaimReward += ShowDailyAward;
    }

     void OnDisable()
    {
        DailyRewardManager.OnClaimReward -= ShowDailyAward;
    }

    void ShowDailyAward()
    {
        dailyAwardDialogue.SetActive(true);
    }
    void SetLevelSelection()
    {
        ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + " Back To Level Selection Screen.");

        GameConstants.PlayLevel = false;
        SoundManager.instance.SetSelectionScreenMusic(true);
        GameConstants.TakeToSs = false;

        ConsoliGSSUtills.showBanner();
        GameConstants.takeToMm = false;
        
        for(int i = 0; i < ssDetails.Length; i++)
        {
            ssDetails[i].SetActive(true);
        }
        
    }

    void SetGame()
    {
         HideBanner();
        GameConstants.PlayLevel = false;
        Environment.SetActive(true);
        levelHandler.SetActive(true);
        // Levels 1 and 3 use the character's child 1 and its first child. Levels 2 and 6 use child
        // 4. All other levels also start the NPC manager and the cutscene delay.
        if (GameConstants.currentLevel == 1 || GameConstants.currentLevel == 3)
        {
           
            mainCam.SetActive(true);
            gpUiManager.SetActive(true);
            gpManager.SetActive(true);
            character.transform.GetChild(1).gameObject.SetActive(true);
            character.transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
            
        }
        else if(GameConstants.currentLevel == 2 || GameConstants.currentLevel == 6)
        {
            
            mainCam.SetActive(true);
            gpUiManager.SetActive(true);
            gpManager.SetActive(true);
            character.transform.GetChild(4).gameObject.SetActive(true);

        }
        else
        {
            mainCam.SetActive(true);
            npcManager.SetActive(true);
            gpUiManager.SetActive(true);
            gpManager.SetActive(true);
            character.transform.GetChild(4).gameObject.SetActive(true);

            StartCoroutine(CutsceneControls());

        }
        
    }

    void SetMm()
    {
        // The first main menu of a run shows no ad and only sets gameJustStarted, and later
        // returns show an ad.
        if (GameConstants.gameJustStarted)
        {
            ShowBackToHomeAd();
        }
        else
        {
            GameConstants.gameJustStarted = true;
        }
        GameConstants.takeToMm = false;
        mainMenu.SetActive(true);
        
    }
    IEnumerator ShowBanner()
    {
        yield return new WaitForSeconds(5f);
        if (!bannerNotVisible)
        {
            ConsoliGSSUtills.showBanner();
        }
    }
    void HideBanner()
    {
        bannerNotVisible = true;
    }
    void ShowBackToHomeAd()
    {
        ConsoliGSSUtills.showAd(1);
    }
    /// <summary>
    /// After 12 seconds the robot controls and jet button appear and the jet controls are turned
    /// off.
    /// </summary>
    IEnumerator CutsceneControls()
    {
        yield return new WaitForSeconds(12);
        convertToJetButton.SetActive(true);
        robotControls.SetActive(true);
        jetControls.SetActive(false);
    }
}
