/*
 * Refills a holder object with prefab copies spaced along the creator's path whenever the base
 * tool reports a path update. Generate first clears the holder's children, then steps along the
 * path by spacing, placing a copy rotated to the path at each step.
 */
using UnityEngine;

namespace PathCreation.Examples {
    // Example of placing copies of a prefab along a path at regular spacing.
    [ExecuteInEditMode]
    public class PathPlacer : PathSceneTool {

        public GameObject prefab;
        public GameObject holder;
        public float spacing = 3;
        const float minSpacing = .1f;

        void Generate() {
            if (pathCreator != null && prefab != null && holder != null) {
                DestroyObjects();

                VertexPath path = pathCreator.path;

                // The clamp keeps the loop finite, since a zero or negative spacing would never
                // advance dst.
                spacing = Mathf.Max(minSpacing, spacing);
                float dst = 0;

                // For example, a path of length 10 with spacing 3 places copies at distances 0, 3,
                // 6 and 9.
                while (dst < path.length) {
                    
                    Vector3 point = path.GetPointAtDistance(dst);
                    Quaternion rot = path.GetRotationAtDistance(dst);
                    Instantiate(prefab, point, rot, holder.transform);
                    dst += spacing;
                }
            }
        }

        void DestroyObjects()
        {
            int numChildren = holder.transform.childCount;
            for (int i = numChildren - 1; i >= 0; i--)
            {
                DestroyImmediate(holder.transform.GetChild(i).gameObject, false);
            }
        }

        protected override void PathUpdated() {
            if (pathCreator != null) {
                Generate();
            }
        }
    }
}
