// Plain stand-in of Unity's Cinemachine package written for this project; not the real package.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineVirtualCamera : MonoBehaviour { }

    public class CinemachineFreeLook : MonoBehaviour { }
}
