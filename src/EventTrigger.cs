using UnityEngine;

/// <summary>
/// Camera switch zone along a path; it fires once for the Player tag, then disables this component.
/// </summary>
public class EventTrigger : MonoBehaviour {
    public CameraController.CameraAngle cameraAngle;

    private void OnTriggerEnter(Collider other) {
        if (other.tag == "Player") {
            CameraController.instance.SwitchCamera(cameraAngle);
            // Disabling the component ends the switch; later contacts are handled by
            // OnTriggerEnter according to Unity's trigger rules.
            enabled = false;
        }
    }
}
