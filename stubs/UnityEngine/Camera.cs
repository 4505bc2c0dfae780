// Plain stand-in of the Unity engine's Camera written for this project; not Unity's code.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        // A ray from the camera's position through the screen point, fieldOfView being the vertical angle.
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float h = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            float x = (pos.x / Screen.width * 2 - 1) * h * Screen.width / Screen.height;
            float y = (pos.y / Screen.height * 2 - 1) * h;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
        }
    }
}
