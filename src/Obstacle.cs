/*
 * Disables the listed behaviours when GameManager raises OnGameOver. It subscribes only while
 * enabled, so a disabled obstacle is not called.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{
    public MonoBehaviour[] monoBehaviours;

    private void OnEnable()
    {
        GameManager.OnGameOver += StopWorking;
    }
    private void OnDisable()
    {
        GameManager.OnGameOver -= StopWorking;
    }

    void StopWorking()
    {
        foreach (MonoBehaviour mono in monoBehaviours)
        {
            mono.enabled = false;
        }
    }
}
