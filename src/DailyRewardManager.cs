using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Accumulates play time across sessions in GameConstants.difference and raises OnClaimReward once
/// 24 hours of it add up.
/// </summary>
public class DailyRewardManager : MonoBehaviour

{

    public delegate void ClaimReward();

    public static event ClaimReward OnClaimReward;

    DateTime currentDate;
    DateTime oldDate;
    void Awake()
    {
        if (PlayerPrefs.GetInt(MyPlayerPrefs.playingForTheFirstTime, 0) == 0)
        {
            PlayerPrefs.SetInt(MyPlayerPrefs.playingForTheFirstTime, 1);
        }
        // adjustTimer keeps the session start from being reset when this object wakes again after
        // a scene reload.
        if (!GameConstants.adjustTimer)
        {
            GameConstants.adjustTimer = true;
            GameConstants.gameStartTime = System.DateTime.Now.ToBinary();
        }
        // The gap is measured to the session start, so a reload adds no play time, which quit adds.
        currentDate = DateTime.FromBinary(GameConstants.gameStartTime);
        #region Old Date

        // With no saved quit time, the default is the session start, so the gap is zero.
        oldDate = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("sysString", GameConstants.gameStartTime.ToString())));

        TimeSpan difference = currentDate.Subtract(oldDate);
        #endregion

        // With no saved total, the default is this session's gap, and the gap is then added once
        // more below.
        GameConstants.difference = TimeSpan.Parse(PlayerPrefs.GetString("differnce", difference.ToString()));
        GameConstants.difference += difference;
        Debug.Log(GameConstants.difference.Hours);
        // TotalHours, not Hours, so 1 day 2 hours counts as 26, not 2.
        if(GameConstants.difference.TotalHours >= 24)
        {
            Debug.Log("Claim Reward");
            ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + " Daily Reward Claimed " );
            // The total is reset to zero and saved with now as the quit time and session start, so a
            // reload finds no award and the next 24 hours count from here.
            GameConstants.difference = TimeSpan.Zero;
            GameConstants.gameStartTime = System.DateTime.Now.ToBinary();
            PlayerPrefs.SetString("sysString", System.DateTime.Now.ToBinary().ToString());
            PlayerPrefs.SetString("differnce", GameConstants.difference.ToString());
            StartCoroutine(ShowDailyAward());
        }
    }

    void OnApplicationQuit()
    {
        currentDate = System.DateTime.Now;

        oldDate = DateTime.FromBinary(GameConstants.gameStartTime);

        // Time from the session start to quit is added, so the saved total holds time played plus
        // time away.
        TimeSpan difference = currentDate.Subtract(oldDate);
        GameConstants.difference +=difference;
        Debug.Log(GameConstants.difference);
        // Both keys are written on quit and when the award is given; a session killed without
        // OnApplicationQuit adds nothing.
        PlayerPrefs.SetString("sysString", System.DateTime.Now.ToBinary().ToString());
        PlayerPrefs.SetString("differnce", GameConstants.difference.ToString());
    }


    IEnumerator ShowDailyAward()
    {
        yield return new WaitForSeconds(1);
        if (OnClaimReward != null)
        {
            OnClaimReward();
        }
    }

}
