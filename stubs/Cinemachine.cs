// Stand-in for Cinemachine, which cannot be had here: virtual cameras with their priority and
// targets, and the target group's members. No camera brain moves a real camera.
using System.Collections.Generic;
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public int Priority;
        public Transform m_LookAt, m_Follow;
    }

    public class CinemachineTargetGroup : MonoBehaviour
    {
        public List<Transform> m_Targets = new List<Transform>();
        public void AddMember(Transform t, float weight, float radius) => m_Targets.Add(t);
    }
}
