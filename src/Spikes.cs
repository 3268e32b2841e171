/*
 * Flips the Animator's Active bool every attackTime seconds. The first flip comes after beginAt
 * times attackTime; for example, 0.5 × 2 gives 1 second.
 */
using UnityEngine;

public class Spikes : MonoBehaviour {
    public float attackTime = 2f;

    [Range(0f, 1f)]
    public float beginAt;

    float timer;

    Animator anim;

    void Awake() {
        anim = GetComponent<Animator>();
        InvokeRepeating("UpdateTrap", beginAt * attackTime, attackTime);
    }

    void UpdateTrap() {
        anim.SetBool("Active",!anim.GetBool("Active"));
    }

}
