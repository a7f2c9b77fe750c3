/*
 * Plays the game's audio and is reached through the static instance, which each Awake overwrites.
 * Music and effect volumes load from PlayerPrefs with defaults of 0.6 and 0.8, and they are saved
 * whenever they change. Every play method copies the matching volume onto its AudioSource just
 * before playing, so a new level takes effect at the next play. Toggle methods take a bool: true
 * plays at the chosen volume, and false pauses or stops. The flags playerDied, levelCompleted and
 * playRocketSoundOnce each gate some of the sounds.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

    public bool playerDied;
    public bool levelCompleted;
    public float musicValue;
    public float soundValue;
    public static SoundManager instance = null;
    /// <summary>
    /// gp, mm and ss are played at musicValue by SetGp, SetMainMenuMusic and
    /// SetSelectionScreenMusic.
    /// </summary>
    public AudioSource gp;
    public AudioSource mm;
    public AudioSource ss;
    public AudioSource rocketFireSound;
    public AudioSource miniGunFireSound;
    public AudioSource blastSound;
    public AudioSource enemyDieSound;
    public AudioSource enemyFireSound;
    public AudioSource buttonClickSound;
    public AudioSource robotDeath;
    public AudioSource cutScene1;
    public AudioSource ignitionFailure;
    public AudioSource carEngine;
    public AudioSource carCrash;
    public AudioSource dialogueBox;
    public AudioSource levelComplete;
    public AudioSource levelFail;
    public AudioSource ouch;
    public AudioSource flyTakeOff;
    public AudioSource flying;
    public AudioSource coinSound;
    public AudioSource stampSound;
    public AudioSource warningBeep;
    public AudioSource robotOff;
    public AudioSource spark;
    public AudioSource claimReward;
    public AudioSource scrollSound;
    public AudioSource metalSound;
    /// <summary>
    /// Set true on the first rocket play and never cleared in this class, so later
    /// SetRocketFiredSound(true) calls stay silent until it is reset.
    /// </summary>
    public bool playRocketSoundOnce;

    void Awake()
    {
        instance = this;
        // The defaults apply until a slider has saved a value under these keys.
        musicValue = PlayerPrefs.GetFloat(MyPlayerPrefs.musicValue, 0.6f);
        soundValue = PlayerPrefs.GetFloat(MyPlayerPrefs.fxValue, 0.8f);
    }

    public void musicValueChanged(float val)
    {
        // Only mm is updated live. gp, ss and the other music-level sounds keep their old volume
        // until they are played again.
        musicValue = val;
        PlayerPrefs.SetFloat(MyPlayerPrefs.musicValue, musicValue);
        mm.volume = musicValue;
      
    }

    public void soundValueChanged(float val)
    {
        // The new value is saved and stored only; no source changes volume until its next play
        // call.
        soundValue = val;
        PlayerPrefs.SetFloat(MyPlayerPrefs.fxValue, soundValue);
        
    }

    public void SetMainMenuMusic(bool check)
    {
        if (check)
        {
            mm.volume = musicValue;
            mm.Play();
        }
        else
        {
            mm.Pause();
        }

    }

    public void SetSelectionScreenMusic(bool check)
    {
        if (check)
        {
            ss.volume = musicValue;
            ss.Play();
        }
        else
        {
            ss.Pause();
        }

    }

  
        
    public void SetGp(bool check)
    {
 
        if (check)
        {
            gp.volume = musicValue;
            gp.Play();
        }
        else
        {
            gp.Pause();
        }

    }

    public void SetMiniGunFiredSound(bool check)
    {
        // Once levelCompleted is set, both starting and stopping are skipped, so a clip already
        // playing keeps going.
        if (!levelCompleted)
        {

            if (check)
            {
                // Skips the restart while the clip already plays, so repeated calls with true
                // don't retrigger it.
                if (!miniGunFireSound.isPlaying)
                {
                    miniGunFireSound.volume = soundValue;
                    miniGunFireSound.Play();
                }
            }
            else
            {
                // Uses Stop rather than Pause, so the next start plays the clip from the
                // beginning.
                miniGunFireSound.Stop();
            }
        }
    }

    public void SetRocketFiredSound(bool check)
    {
        if (check)
        {
            if (!playRocketSoundOnce)
            {
                playRocketSoundOnce = true;
                rocketFireSound.volume = soundValue;
                rocketFireSound.Play();
            }
        }
        else
        {
            rocketFireSound.Stop();

        }
            
    }

    public void PlayEnemyDieSound()
    {
        enemyDieSound.volume = soundValue;
        enemyDieSound.Play();
    }

    public void PlayBlastSound()
    {
        blastSound.volume = soundValue;
        blastSound.Play();
    }

    public void PlayStampSound()
    {
        stampSound.volume = soundValue;
        stampSound.Play();
    }

    /// <summary>
    /// The warning beep, spark and robot-off sounds use the music volume, not the effects volume.
    /// </summary>
    public void PlayWarningBeepSound(bool check)
    {
        if (check)
        {
            warningBeep.volume = musicValue;
            warningBeep.Play();
        }
        else
        {
            warningBeep.Pause();
        }

    }

    public void PlaySparkSound(bool check)
    {
        if (check)
        {
            spark.volume = musicValue;
            spark.Play();
        }
        else
        {
            spark.Pause();
        }

    }

    public void PlayRobotOffSound(bool check)
    {
        if (check)
        {
            robotOff.volume = musicValue;
            robotOff.Play();
        }
        else
        {
            robotOff.Pause();
        }

    }

    public void PlaycoinSound()
    {
        coinSound.volume = soundValue;
        coinSound.Play();
    }

    public void PlayEnemyFireSound()
    {
        if (!playerDied)
        {
            // Example: a soundValue of 0.9 gives a volume of 0.3, and PlayOneShot's 0.2 scale
            // brings that to 0.06. Pitch varies randomly between 0.86 and 1.0, and a volume of 0
            // skips the call.
            enemyFireSound.volume = soundValue / 3;
            enemyFireSound.pitch = Random.Range(0.86F, 1.0F);
            if (enemyFireSound.volume > 0)
            {
                enemyFireSound.PlayOneShot(enemyFireSound.clip, 0.2f);
            }
        }
    }

    public void PlayButtonClickSound()
    {
        buttonClickSound.volume = soundValue ;
        buttonClickSound.Play();
    }
    public void PlayRobotDeathSound()
    {
        robotDeath.volume = soundValue;
        robotDeath.Play();
    }

    public void SetCutScene1(bool check)
    {
        if (check)
        {
            cutScene1.volume = soundValue;
            cutScene1.Play();
        }
        else
        {
            cutScene1.Pause();
        }
    }

    public void SetIgnitionFailureSound(bool check)
    {
        if (check)
        {
            ignitionFailure.volume = soundValue;
            ignitionFailure.Play();
        }
        else
        {
            ignitionFailure.Pause();
        }
    }

    public void PlayCarCrashSound()
    {
        carCrash.volume = soundValue;
        carCrash.Play();
    }

    public void SetCarEngineSound(bool check)
    {
        if (check)
        {
            carEngine.volume = soundValue;
            carEngine.Play();
        }
        else
        {
            carEngine.Pause();
        }
    }

    public void PlayDialogueBoxSound()
    {
        dialogueBox.volume = soundValue;
        dialogueBox.Play();
    }

    public void PlayLevelCompleteSound()
    {
        levelComplete.volume = soundValue;
        levelComplete.Play();
    }

    public void PlayLevelFailSound()
    {
        levelFail.volume = soundValue;
        levelFail.Play();
    }

    public void PlayOuchSound()
    {
        ouch.volume = soundValue;
        ouch.Play();
    }

    public void PlayFlyTakeOffSound()
    {
        flyTakeOff.volume = soundValue;
        flyTakeOff.Play();
    }

    public void PlayClaimRewardSound()
    {
        claimReward.volume = soundValue;
        claimReward.Play();
    }

    public void PlayScrollSound()
    {
        scrollSound.volume = soundValue;
        scrollSound.Play();

    }
    public void PlayMetalSound()
    {
        metalSound.volume = soundValue;
        metalSound.Play();
    }
}
