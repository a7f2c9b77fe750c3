/*
 * Daily reward popup handlers. Claiming plays a sound, adds 50 to the saved coin count (a missing
 * key counts as 0) and hides the popup; the other two only play sounds.
 */
using UnityEngine;

public class DailyAwardHandler : MonoBehaviour 
{
    public void ClaimAwardClicked()
    {
        SoundManager.instance.PlayClaimRewardSound();
        PlayerPrefs.SetInt(MyPlayerPrefs.coins, PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0) + 50);
        gameObject.SetActive(false);
    }

    public void playStampSound()
    {
        SoundManager.instance.PlayStampSound();
    }

    public void playScrollSound()
    {
        SoundManager.instance.PlayScrollSound();
    }
}
