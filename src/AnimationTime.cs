/*
 * Starts the child Animator's "Action" state on layer 0 at a normalized time, either the set
 * startTime or a random one; for example, 0.5 starts it halfway through.
 */
using UnityEngine;


public class AnimationTime : MonoBehaviour
{

    [Range(0f, 1f)]
    public float startTime;
    public bool randomTime;

    Animator anim;

    void Awake()
    {
        anim = GetComponentInChildren<Animator>();
        if (randomTime) {
            anim.Play("Action", 0, Random.Range(0f, 1f));
        } else {
            anim.Play("Action", 0, startTime);
        }
    }
}
