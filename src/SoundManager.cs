using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Plays effects and, on child 0, the background music; loads the sound, music and vibration
/// settings that the toggles save and sets the mixer to match.
/// </summary>
public class SoundManager : MonoBehaviour {
    public static SoundManager instance;
    public AudioMixer mainMixer;

    [Header("Sounds")]
    public AudioClip M2_BG;
    public AudioClip applaud;
    public AudioClip win;
    public AudioClip lost;
    public AudioClip buttonClick;

    [HideInInspector] public bool bl_SetBgm;
    [HideInInspector] public bool bl_SetSounds;
    [HideInInspector] public bool bl_SetVib;

    AudioSource audioSource;

    private void Awake() {
        if (instance == null) {
            instance = this;
        } else if (instance != this) {
            Destroy(gameObject);
        }
        audioSource = GetComponent<AudioSource>();
        bl_SetBgm = PlayerPrefs.GetInt("bl_SetBgm", 1) == 1;
        bl_SetSounds = PlayerPrefs.GetInt("bl_SetSounds", 1) == 1;
        bl_SetVib = PlayerPrefs.GetInt("bl_SetVib", 1) == 1;
        mainMixer.SetFloat("Music Volume", bl_SetBgm ? 0 : -80);
        mainMixer.SetFloat("SFX Volume", bl_SetSounds ? 0 : -80);
        transform.GetChild(0).GetComponent<AudioSource>().Play();
    }

    public void PlaySound(AudioClip clip) {
        audioSource.PlayOneShot(clip);
    }

    public void Button() {
        PlaySound(buttonClick);
    }
}
