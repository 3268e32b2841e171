using UnityEngine;

public class Rotating : MonoBehaviour {
    [SerializeField] float speed = 40f;
    [SerializeField] Rigidbody rotatingPart;

    Vector3 rotVector;
    Quaternion newRotation;
    /// <summary>
    /// Adds speed degrees per second about Y; MoveRotation turns the rigidbody so it can push
    /// colliders.
    /// </summary>
    private void FixedUpdate() {
        // Once per physics step, so each step reads the rotation that the last one applied; e.g.
        // speed 40 at 50 steps per second turns 0.8 degrees a step.
        rotVector = rotatingPart.rotation.eulerAngles + speed * Vector3.up * Time.deltaTime;
        newRotation = Quaternion.Euler(rotVector);
        rotatingPart.MoveRotation(newRotation);
    }

}
