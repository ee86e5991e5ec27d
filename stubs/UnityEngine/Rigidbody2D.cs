// Stand-in for the Unity engine: a body that the frame call moves; forces and gravity change its velocity.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public const float Gravity = -9.81f;
        public Vector2 velocity;
        public float mass = 1;
        public float gravityScale = 1;
        public float angularDrag = 0.05f;
        public RigidbodyConstraints2D constraints;
        internal Vector2 Force;

        public void AddForce(Vector2 force)
        {
            Force += force;
        }
    }
}
