// Stand-in for Cinemachine's virtual camera (Cinemachine.CinemachineVirtualCamera, LensSettings): keeps the
// target it follows and its lens; nothing is drawn.
using System;
using UnityEngine;

namespace Cinemachine
{
    [Serializable]
    public struct LensSettings
    {
        public float OrthographicSize;
    }

    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public Transform m_Follow;
        public LensSettings m_Lens = new LensSettings { OrthographicSize = 5f };

        public Transform Follow { get => m_Follow; set => m_Follow = value; }
    }
}
