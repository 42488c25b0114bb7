// Stand-in for the Unity engine's physics (UnityEngine): bodies, joints, colliders and collisions keep their values; nothing is simulated.
using System;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;

        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }

        public void MoveRotation(Quaternion rot)
        {
            transform.rotation = rot;
        }

        public bool IsSleeping()
        {
            // Always false, and WakeUp does nothing; Unity reports the body's real sleep state.
            return false;
        }

        public void WakeUp() { }
    }

    public struct JointDrive
    {
        public float positionSpring;
        public float positionDamper;
        public float maximumForce;
    }

    public class ConfigurableJoint : Component
    {
        public JointDrive angularXDrive;
        public Quaternion targetRotation = Quaternion.identity;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider { }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
    }

    public class Collision
    {
        public Vector3 relativeVelocity;
        public ContactPoint[] contacts;
        public Collider collider;

        public GameObject gameObject
        {
            get { return collider != null ? collider.gameObject : null; }
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
    }

    public struct LayerMask
    {
        public int value;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, LayerMask layerMask)
        {
            hitInfo = default(RaycastHit);
            // Never hits, unlike Unity, which tests the ray against the scene's colliders.
            return false;
        }
    }
}
