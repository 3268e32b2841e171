using UnityEngine;

/// <summary>
/// Camera switch zone along a path; it fires once for the Player tag, then disables this component.
/// </summary>
public class EventTrigger : MonoBehaviour {
    public CameraController.CameraAngle cameraAngle;

    private void OnTriggerEnter(Collider other) {
        // Unity sends trigger messages to disabled scripts too, so enabled is checked here.
        if (enabled && other.tag == "Player") {
            CameraController.instance.SwitchCamera(cameraAngle);
            enabled = false;
        }
    }
}
