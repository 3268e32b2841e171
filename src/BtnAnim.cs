/*
 * Pulses this object's scale between 1 and 1.25 without end. The pulse starts 1.8 seconds after
 * each enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BtnAnim : MonoBehaviour
{
    Vector3 goScale;
    bool up, down;
    private void Start()
    {
        goScale = transform.localScale;
    }
    void Update()
    {
        
    }
    void OnEnable()
    {
        up = true;
        StartCoroutine(Anim());
    }
    IEnumerator Anim()
    {
        yield return new WaitForSeconds(1.8f);
        while (true)
        {
            // Each pass waits 15 ms and then moves the scale by Time.deltaTime times 0.7.
            yield return new WaitForSeconds(0.015f);
            if (up)
            {
                // MoveTowards clamps at its target, so the exact equality test below is reached;
                // for example, 1.22 plus a step of 0.05 lands on 1.25.
                transform.localScale = Vector3.MoveTowards(transform.localScale, Vector3.one * 1.25f, Time.deltaTime * (0.7f));
                if (transform.localScale == Vector3.one * 1.25f)
                {
                    up = false;
                    down = true;
                }
            }
            // This is not an else branch, so on the pass where growing ends, one shrink step runs
            // at once.
            if (down)
            {
                transform.localScale = Vector3.MoveTowards(transform.localScale, Vector3.one * 1f, Time.deltaTime * (0.7f));
                if (transform.localScale == Vector3.one)
                {
                    down = false;
                    up = true;
                }
            }
        }
    }
}
