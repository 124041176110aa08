// Stand-in for Unity's engine: physics components. Nothing is simulated: bodies keep their velocity, colliders their
// shapes; collisions and triggers reach the game only through Host.Collide / Host.Trigger.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
    }

    /// <summary>Bounds: centred on the object's position (plus the collider's centre), of the collider's size times localScale.</summary>
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        internal virtual Vector3 LocalCenter => Vector3.zero;
        internal virtual Vector3 LocalSize => Vector3.one;
        public Bounds bounds => new Bounds(transform.position + LocalCenter, Vector3.Scale(LocalSize, transform.localScale));
    }

    public class CapsuleCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public Vector3 center { get; set; }
        internal override Vector3 LocalCenter => center;
        internal override Vector3 LocalSize => new Vector3(radius * 2, System.Math.Max(height, radius * 2), radius * 2);
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        public Vector3 center { get; set; }
        internal override Vector3 LocalCenter => center;
        internal override Vector3 LocalSize => Vector3.one * (radius * 2);
    }

    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        /// <summary>No physics world here: a cast hits nothing.</summary>
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = default;
            return false;
        }
    }
}
