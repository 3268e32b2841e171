using UnityEngine;

namespace PathCreation.Examples {
    // Builds a closed path through the waypoints using BezierPath and VertexPath classes, then moves this object along the path.
    [RequireComponent(typeof(TrailRenderer))]
    public class GeneratePathExample : MonoBehaviour {

        public float speed = 8;
        public Transform[] waypoints;

        float dstTravelled;
        VertexPath path;

        void Start() {
            // With no waypoints the path stays null and Update does nothing.
            if (waypoints.Length > 0)
            {
                // true makes the path a closed loop back to the first waypoint.
                BezierPath bezierPath = new BezierPath(waypoints, true, PathSpace.xyz);
                path = new VertexPath(bezierPath, 0.3f, 0);
            }
        }

        private void Update()
        {
            if(path != null)
            {
                // Distance keeps growing without limit. The path call maps it onto the loop.
                dstTravelled += speed * Time.deltaTime;
                transform.position = path.GetPointAtDistance(dstTravelled);
            }
        }
    }
}
