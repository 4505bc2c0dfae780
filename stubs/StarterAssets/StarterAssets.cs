// Plain stand-in of Unity's Starter Assets (third-person controller and its inputs) written for this project; not the real package.
using UnityEngine;

namespace StarterAssets
{
    public class StarterAssetsInputs : MonoBehaviour
    {
        public bool aim;
        public bool shoot;
        public bool cursorLocked = true;
        public bool cursorInputForLook = true;

        public void SetCursorState(bool newState)
        {
            Cursor.lockState = newState ? CursorLockMode.Locked : CursorLockMode.None;
        }
    }

    public class ThirdPersonController : MonoBehaviour
    {
        public float Sensitivity = 1f;
        public bool RotateOnMove = true;

        public void SetSensivity(float newSensitivity) { Sensitivity = newSensitivity; }

        public void SetRotation(bool newRotateOnMove) { RotateOnMove = newRotateOnMove; }
    }
}
