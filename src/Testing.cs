/*
 * A button hook that only plays the click sound.
 */
using UnityEngine;

public class Testing : MonoBehaviour {

    public void ButtonClicked()
    {
        SoundManager.instance.PlayButtonClickSound();
    }
}
