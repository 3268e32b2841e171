/*
 * A singleton that chooses the live Cinemachine virtual camera by priority and aims cameras at a
 * target. SwitchCamera gives priority 1 to the camera whose GameObject name equals the angle's
 * enum name and 0 to the rest. SetTarget aims the first three cameras at one transform. In Bonus
 * levels, Start aims the first three cameras at the scene's target group instead. StopTracking and
 * StartTracking deactivate or activate every camera object.
 */
using UnityEngine;
using Cinemachine;

public class CameraController : MonoBehaviour {
    [System.Serializable]
    public enum CameraAngle
    {
        Back,
        Side,
        Top,
        Win
    }

    public static CameraController instance;
    [SerializeField] CinemachineVirtualCamera[] cameras;
    [SerializeField] CameraAngle cameraAngle;
    Transform currentTarget;
    private void Awake() {
        // A later copy destroys its own GameObject, so the first instance stays.
        if (instance == null) {
            instance = this;
        } else if (instance != this) {
            Destroy(gameObject);
        }
    }
    private void Start() {
        SwitchCamera(cameraAngle);

        if (GameManager.instance.levelType == GameManager.LevelType.Bonus) {
            CinemachineTargetGroup targetGroup = FindObjectOfType<CinemachineTargetGroup>();
            // Only indexes 0 to 2 are aimed, so the array needs at least three entries.
            for (int i = 0; i < 3; i++) {
                cameras[i].m_LookAt = targetGroup.transform;
                cameras[i].m_Follow = targetGroup.transform;
            }
        }
    }

    public void SwitchCamera(CameraAngle angle) {
        for (int i = 0; i < cameras.Length; i++) {
            // Cameras are matched by object name; for example, Top selects the camera named "Top".
            // With no match, every camera gets priority 0 and cameraAngle keeps its old value.
            if (cameras[i].name == angle.ToString()) {
                cameras[i].Priority = 1;
                cameraAngle = angle;
            } else {
                cameras[i].Priority = 0;
            }
        }
    }

    public void StopTracking() {
        for (int i = 0; i < cameras.Length; i++) {
            cameras[i].gameObject.SetActive(false);
        }
    }

    public void StartTracking() {
        for (int i = 0; i < cameras.Length; i++) {
            cameras[i].gameObject.SetActive(true);
        }
    }

    public void SetTarget(Transform target) {
        for (int i = 0; i < 3; i++) {
            cameras[i].m_LookAt = target;
            cameras[i].m_Follow = target;
        }
        // The target is stored for GetTarget. A null target clears Follow and LookAt.
        currentTarget = target;
    }

    public Transform GetTarget() {
        return currentTarget;
    }
}
