/*
 * A vibration toggle. It flips SoundManager.bl_SetVib, colours the Image green or grey, saves the
 * flag and plays the button sound. No mixer setting changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class VibrateState : MonoBehaviour {
	
	private Image image;
	void Awake(){
		image = transform.GetComponent<Image>();
	}

	void OnEnable(){
		if (SoundManager.instance.bl_SetVib)
			image.color = Color.green;
		else
		    image.color = Color.grey;
	}
	public void ClickVibrate(){
        SoundManager.instance.bl_SetVib = !SoundManager.instance.bl_SetVib;
	    if(SoundManager.instance.bl_SetVib)
		    image.color = Color.green;
	    else
		    image.color = Color.grey;
	    PlayerPrefs.SetInt("bl_SetVib",SoundManager.instance.bl_SetVib? 1 : 0);
        SoundManager.instance.Button();
    }
}
