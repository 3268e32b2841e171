/*
 * Abstract base for edit-mode tools tied to a PathCreator: TriggerUpdate forwards to the
 * subclass's PathUpdated, and destruction raises onDestroyed for any subscribers.
 */
using UnityEngine;
using System;

namespace PathCreation.Examples {
    // Base class for example scene tools that create objects along a path.
    [ExecuteInEditMode]
    public abstract class PathSceneTool : MonoBehaviour {

        public PathCreator pathCreator;
        public bool autoUpdate = true;
        public event Action onDestroyed;

        /// <summary>
        /// Reads through pathCreator, which must be assigned first.
        /// </summary>
        protected VertexPath path {
            get {
                return pathCreator.path;
            }
        }

        public void TriggerUpdate() {
            PathUpdated();
        }

        protected abstract void PathUpdated();

        protected virtual void OnDestroy() {
            if (onDestroyed != null) {
                onDestroyed();
            }
        }
    }
}
