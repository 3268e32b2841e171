/*
 * A background-music toggle. The Image is green when music is on and gray when it is off. A click
 * flips SoundManager's flag, sets the mixer's Music Volume to 0 or -80 dB, saves the choice and
 * plays the button sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicState : MonoBehaviour {
    
    private Image image;
    void Awake()
    {
        image = transform.GetComponent<Image>();
    }

    void OnEnable()
    {
        // The colour is refreshed from SoundManager on every enable, so it matches changes made
        // elsewhere.
        if (SoundManager.instance.bl_SetBgm)
            image.color = Color.green;
        else            
            image.color = Color.gray;
    }
    public void ClickBgm()
    {
        SoundManager.instance.bl_SetBgm = !SoundManager.instance.bl_SetBgm;
        if (SoundManager.instance.bl_SetBgm)
        {
            SoundManager.instance.mainMixer.SetFloat("Music Volume", 0);
            image.color = Color.green;
        }
        else
        {
            SoundManager.instance.mainMixer.SetFloat("Music Volume", -80);
            image.color = Color.gray;
        }
        // Saved as 1 or 0 under the key bl_SetBgm.
        PlayerPrefs.SetInt("bl_SetBgm", SoundManager.instance.bl_SetBgm ? 1 : 0);
        SoundManager.instance.Button();
    }
}
