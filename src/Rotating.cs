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
    private void Update() {
        // E.g. speed 40 at 60 fps turns about 0.67 degrees per frame.
        rotVector = rotatingPart.rotation.eulerAngles + speed * Vector3.up * Time.deltaTime;
        newRotation = Quaternion.Euler(rotVector);
        rotatingPart.MoveRotation(newRotation);
    }

}
