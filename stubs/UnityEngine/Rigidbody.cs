// Plain stand-in of the Unity engine's Rigidbody and ForceMode written for this project; not Unity's code.
namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity, centerOfMass;
        public float mass = 1f;
        public bool isKinematic;
        public bool useGravity = true;
        Vector3 pendingVelocity, pendingAngular; // forces take effect at the next physics step, as in Unity

        Vector3 Change(Vector3 f, ForceMode mode) => mode switch
        {
            ForceMode.Force => f / mass * Time.fixedDeltaTime,
            ForceMode.Acceleration => f * Time.fixedDeltaTime,
            ForceMode.Impulse => f / mass,
            _ => f,
        };

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => pendingVelocity += Change(force, mode);

        // Also turns the body: the torque about the centre of mass (unit inertia per mass) goes into angularVelocity.
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
        {
            AddForce(force, mode);
            pendingAngular += Change(Vector3.Cross(position - transform.TransformPoint(centerOfMass), force), mode);
        }

        internal void Step(float step)
        {
            if (!isKinematic)
            {
                velocity += pendingVelocity + (useGravity ? Physics.gravity * step : Vector3.zero);
                angularVelocity += pendingAngular;
                transform.position += velocity * step;
                if (angularVelocity != Vector3.zero)
                    transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * step * Mathf.Rad2Deg, angularVelocity.normalized) * transform.rotation;
            }
            pendingVelocity = pendingAngular = Vector3.zero;
        }
    }
}
