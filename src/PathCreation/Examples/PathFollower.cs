using UnityEngine;

// An example of a script that moves the object along the path, at a certain speed.
namespace PathCreation.Examples {
    public class PathFollower : MonoBehaviour {

        public PathCreator pathCreator;
        public float speed = 5;
        public EndOfPathInstruction endOfPathInstruction;

        float distanceTravelled;

        /// <summary>
        /// Subscribes only once at Start, so a creator assigned later gets no change callbacks.
        /// </summary>
        void Start() {
            if (pathCreator != null) {
                pathCreator.pathUpdated += OnPathChanged;
            }
        }

        void Update() {
            if (pathCreator != null) {
                distanceTravelled += speed * Time.deltaTime;
                // endOfPathInstruction decides what happens once the distance passes the path
                // length.
                transform.position = pathCreator.path.GetPointAtDistance(distanceTravelled, endOfPathInstruction);
                transform.rotation = pathCreator.path.GetRotationAtDistance(distanceTravelled, endOfPathInstruction);
            }
        }

        // If the path changes during the game, update the distance travelled so that the follower's position on the new path
        // is as close as possible to its position on the old path
        void OnPathChanged() {
            // Without this, an edited path could make the follower jump to a different point on
            // the next frame.
            distanceTravelled = pathCreator.path.GetClosestDistanceAlongPath(transform.position);
        }
    }
}
