/*
 * A sound-effects toggle. The Image is green when sounds are on and gray when they are off. A
 * click flips SoundManager's flag, sets the mixer's SFX Volume to 0 or -80 dB, saves the choice
 * and plays the button sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundState : MonoBehaviour {

    private Image image;
    void Awake()
    {
        image = transform.GetComponent<Image>();
    }

    void OnEnable()
    {
        // The colour is refreshed from SoundManager on every enable, so it matches changes made
        // elsewhere.
        if (SoundManager.instance.bl_SetSounds)
            image.color = Color.green;
        else
            image.color = Color.gray;
    }
    public void ClickSounds()
    {
        SoundManager.instance.bl_SetSounds = !SoundManager.instance.bl_SetSounds;
        if (SoundManager.instance.bl_SetSounds)
        {
            SoundManager.instance.mainMixer.SetFloat("SFX Volume", 0);
            image.color = Color.green;
        }
        else
        {
            SoundManager.instance.mainMixer.SetFloat("SFX Volume", -80);
            image.color = Color.gray;
        }
        // Saved as 1 or 0 under the key bl_SetSounds.
        PlayerPrefs.SetInt("bl_SetSounds", SoundManager.instance.bl_SetSounds ? 1 : 0);
        SoundManager.instance.Button();
    }
}
