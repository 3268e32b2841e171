/*
 * Plays countdown sounds through SoundManager. Three, Two, One and Go use clips 0 to 3, so the
 * array needs four entries.
 */
using UnityEngine;

public class CountDown : MonoBehaviour {

    public AudioClip[] clips;

    public void Three() {
        SoundManager.instance.PlaySound(clips[0]);
    }

    public void Two() {
        SoundManager.instance.PlaySound(clips[1]);
    }

    public void One() {
        SoundManager.instance.PlaySound(clips[2]);
    }

    public void Go() {
        SoundManager.instance.PlaySound(clips[3]);
    }
}
