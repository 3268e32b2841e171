/*
 * Places camera-switch triggers along a path. Each PathEvent gets its own EventTrigger instance at
 * its distance along the path. Entering that trigger switches the camera to the event's angle.
 */
using UnityEngine;
using PathCreation;

public class PathEvents : MonoBehaviour {

    [System.Serializable]
    public class PathEvent
    {
        public float distance;
        [HideInInspector] public GameObject eventTrigger;
        public CameraController.CameraAngle cameraAngle;
    }

    [SerializeField] PathCreator path;
    [SerializeField] GameObject evenTriggerPrefab;
    public PathEvent[] pathEvents;

    private void Awake() {
        foreach (PathEvent pathEvent in pathEvents) {
            // Copies each angle again at runtime, because the value may have been edited after its
            // trigger was created.
            pathEvent.eventTrigger.GetComponent<EventTrigger>().cameraAngle = pathEvent.cameraAngle;
        }
    }

    /// <summary>
    /// Runs in the editor when values change. A missing trigger is created in one pass and placed
    /// on the path only in a later pass, because creating and placing are separate branches.
    /// </summary>
    private void OnValidate() {
        foreach (PathEvent pathEvent in pathEvents) {
            if (pathEvent.eventTrigger == null) {
                pathEvent.eventTrigger = Instantiate(evenTriggerPrefab, transform);
                pathEvent.eventTrigger.GetComponent<EventTrigger>().cameraAngle = pathEvent.cameraAngle;
            } else {
                // Distance is measured along the path from its start, so 10 puts the trigger ten
                // units in.
                pathEvent.eventTrigger.transform.position = path.path.GetPointAtDistance(pathEvent.distance);
                pathEvent.eventTrigger.transform.rotation = path.path.GetRotationAtDistance(pathEvent.distance);
            }
        }
    }
}
