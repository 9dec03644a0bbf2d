// Part of the Unity engine stand-in: UnityEngine.Rigidbody and joints; state is kept, forces change velocity once, nothing is simulated.
namespace UnityEngine
{
    /// <summary>
    /// AddForce in Force mode divides by mass and multiplies by Time.fixedDeltaTime, so with mass 2
    /// and a step of 0.02 a force of 10 adds 0.1 to velocity. MovePosition sets the transform at
    /// once, where Unity moves the body during the next physics step.
    /// </summary>
    public class Rigidbody : Component
    {
        private float m_Mass = 1f;

        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public Vector3 centerOfMass { get; set; }
        public Vector3 inertiaTensor { get; set; } = Vector3.one;
        public float mass { get => m_Mass; set => m_Mass = value > 1e-7f ? value : 1e-7f; }
        public bool isKinematic { get; set; }
        public bool detectCollisions { get; set; } = true;
        public RigidbodyConstraints constraints { get; set; }
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

        // One physics step's worth of the force, as the engine would apply it.
        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z), ForceMode.Force);
        public void AddForce(Vector3 force, ForceMode mode) => velocity += Change(force, mode);

        public void AddTorque(Vector3 torque) => AddTorque(torque, ForceMode.Force);
        public void AddTorque(float x, float y, float z) => AddTorque(new Vector3(x, y, z), ForceMode.Force);
        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            Vector3 i = inertiaTensor;
            Vector3 d = Change(torque, mode == ForceMode.Force || mode == ForceMode.Impulse ? ForceMode.VelocityChange : mode);
            if (mode == ForceMode.Force || mode == ForceMode.Impulse)
            {
                float dt = mode == ForceMode.Force ? Time.fixedDeltaTime : 1f;
                d = new Vector3(i.x != 0f ? torque.x / i.x : 0f, i.y != 0f ? torque.y / i.y : 0f, i.z != 0f ? torque.z / i.z : 0f) * dt;
            }
            angularVelocity += d;
        }

        private Vector3 Change(Vector3 f, ForceMode mode)
        {
            if (isKinematic) return Vector3.zero;
            switch (mode)
            {
                case ForceMode.Force: return f / m_Mass * Time.fixedDeltaTime;
                case ForceMode.Acceleration: return f * Time.fixedDeltaTime;
                case ForceMode.Impulse: return f / m_Mass;
                default: return f;
            }
        }

        public void MovePosition(Vector3 position) => transform.position = position;
    }

    public class Joint : Component
    {
    }

    public class FixedJoint : Joint { }

    public class HingeJoint : Joint
    {
    }
}
