/*
 * Pops the object in on each enable. The scale starts at zero; after 1.8 seconds it grows to 1.2
 * times the original scale, settles back to the original, and stops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class anim_Popup : MonoBehaviour
{
    Transform tr;
    bool up, down;
    Vector3 goScale;
    private void Awake()
    {
        tr = transform;
        // The original scale is captured in Awake, which runs before the first OnEnable zeroes it.
        goScale = transform.localScale;
    }
    void OnEnable()
    {
        transform.localScale = Vector3.zero;
        up = true;
        StartCoroutine(Anim());
    }

    void Update()
    {
        
    }

    IEnumerator Anim()
    {
        yield return new WaitForSeconds(1.8f);
        while (true)
        {
            yield return new WaitForSeconds(0.015f);

            if (up)
            {
                // Speeds are multiplied by goScale.x, so larger objects take about the same time.
                // Growing is 3.6 times faster than shrinking (9 against 2.5).
                transform.localScale = Vector3.MoveTowards(tr.localScale, goScale * 1.2f, Time.deltaTime * (goScale.x) * 9);
                if (transform.localScale == goScale * 1.2f)
                {
                    up = false;
                    down = true;
                }
            }
            if (down)
            {
                transform.localScale = Vector3.MoveTowards(tr.localScale, goScale * 1f, Time.deltaTime * (goScale.x) * 2.5f);
                // Unlike the endless pulse in BtnAnim, the loop ends once the scale is back at the
                // original.
                if (transform.localScale == goScale)
                    break;
            }
        }
        down = false;
    }
}
