/*
 * Turns this object every frame to face the main camera, whose transform is cached once in Awake.
 */
using UnityEngine;

public class Billboard : MonoBehaviour {
    private Transform cameraTransform;
    private void Awake() {
        cameraTransform = Camera.main.transform;
    }
    private void Update() {
        transform.LookAt(cameraTransform);
    }
}
