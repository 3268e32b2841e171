// Working replacement for the path library's core (PathCreation), which cannot be had here, written
// from the game's calls: Bezier curves through points, sampled into a vertex path with real distances.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathCreation
{
    public enum PathSpace { xyz, xy, xz }

    public enum EndOfPathInstruction { Loop, Reverse, Stop }

    // Cubic segments through the anchors, with control points from the neighbouring anchors.
    public class BezierPath
    {
        internal readonly List<Vector3[]> segments = new List<Vector3[]>();

        public BezierPath(IEnumerable<Transform> transforms, bool isClosed = false, PathSpace space = PathSpace.xyz)
            : this(transforms.Select(t => t.position), isClosed, space) { }

        public BezierPath(IEnumerable<Vector3> points, bool isClosed = false, PathSpace space = PathSpace.xyz)
        {
            Vector3[] p = points.Select(v => new Vector3(v.x, space == PathSpace.xz ? 0 : v.y, space == PathSpace.xy ? 0 : v.z)).ToArray();
            int n = p.Length;
            Vector3 At(int i) => isClosed ? p[(i + n) % n] : p[Math.Clamp(i, 0, n - 1)];
            for (int i = 0; i < (isClosed ? n : n - 1); i++) {
                segments.Add(new[] { At(i), At(i) + (At(i + 1) - At(i - 1)) / 6, At(i + 1) - (At(i + 2) - At(i)) / 6, At(i + 1) });
            }
        }

        internal static Vector3 Evaluate(Vector3[] s, float t)
        {
            float u = 1 - t;
            return s[0] * (u * u * u) + s[1] * (3 * u * u * t) + s[2] * (3 * u * t * t) + s[3] * (t * t * t);
        }
    }

    public class VertexPath
    {
        readonly List<Vector3> vertices = new List<Vector3>();
        readonly List<float> distances = new List<float> { 0 };
        public readonly float length;

        // A vertex is kept where the curve has turned more than maxAngleError degrees since the last
        // one, and is at least minVertexDst from it.
        public VertexPath(BezierPath bezierPath, float maxAngleError = 0.3f, float minVertexDst = 0)
        {
            const int steps = 100;
            Vector3 previous = bezierPath.segments[0][0];
            vertices.Add(previous);
            foreach (Vector3[] segment in bezierPath.segments) {
                for (int i = 1; i <= steps; i++) {
                    Vector3 point = BezierPath.Evaluate(segment, i / (float)steps), last = vertices[vertices.Count - 1];
                    if (Vector3.Angle(previous - last, point - previous) > maxAngleError && Vector3.Distance(previous, last) >= minVertexDst) {
                        Add(previous);
                    }
                    previous = point;
                }
            }
            Add(previous);
            length = distances[distances.Count - 1];
        }

        void Add(Vector3 vertex)
        {
            distances.Add(distances[distances.Count - 1] + Vector3.Distance(vertices[vertices.Count - 1], vertex));
            vertices.Add(vertex);
        }

        // The segment and the fraction along it at that distance, after the end instruction.
        (int, float) Locate(float distance, EndOfPathInstruction end)
        {
            float d = end == EndOfPathInstruction.Stop ? Math.Clamp(distance, 0, length)
                : end == EndOfPathInstruction.Loop ? (distance % length + length) % length
                : length - Math.Abs((Math.Abs(distance) % (2 * length)) - length);
            int i = Math.Clamp(distances.BinarySearch(d) is int k && k >= 0 ? k : ~k - 1, 0, vertices.Count - 2);
            float span = distances[i + 1] - distances[i];
            return (i, span > 0 ? (d - distances[i]) / span : 0);
        }

        public Vector3 GetPointAtDistance(float dst, EndOfPathInstruction endOfPathInstruction = EndOfPathInstruction.Loop)
        {
            (int i, float t) = Locate(dst, endOfPathInstruction);
            return vertices[i] + (vertices[i + 1] - vertices[i]) * t;
        }

        public Quaternion GetRotationAtDistance(float dst, EndOfPathInstruction endOfPathInstruction = EndOfPathInstruction.Loop)
        {
            (int i, _) = Locate(dst, endOfPathInstruction);
            return Quaternion.LookRotation(vertices[i + 1] - vertices[i]);
        }

        public float GetClosestDistanceAlongPath(Vector3 worldPoint)
        {
            float best = float.MaxValue, result = 0;
            for (int i = 0; i + 1 < vertices.Count; i++) {
                Vector3 a = vertices[i], ab = vertices[i + 1] - a;
                float span = distances[i + 1] - distances[i];
                float t = span > 0 ? Math.Clamp(Vector3.Dot(worldPoint - a, ab) / (span * span), 0, 1) : 0;
                float gap = Vector3.Distance(worldPoint, a + ab * t);
                if (gap < best) {
                    best = gap;
                    result = distances[i] + span * t;
                }
            }
            return result;
        }
    }

    // Holds a scene's path; setting bezierPath rebuilds it and raises pathUpdated.
    public class PathCreator : MonoBehaviour
    {
        public event Action pathUpdated;
        /// <summary>
        /// Built from the points as given. The library's VertexPath also takes the object's
        /// Transform and places the path with it, which this stub leaves out.
        /// </summary>
        public VertexPath path { get; private set; }

        /// <summary>
        /// Write-only here, unlike the library's PathCreator, whose bezierPath can also be read.
        /// </summary>
        public BezierPath bezierPath
        {
            set {
                path = new VertexPath(value);
                pathUpdated?.Invoke();
            }
        }
    }
}
