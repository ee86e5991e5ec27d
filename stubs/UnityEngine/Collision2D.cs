// Stand-in for the Unity engine: what OnCollisionEnter2D is told: the other object.
namespace UnityEngine
{
    public class Collision2D
    {
        public GameObject gameObject;

        internal Collision2D(GameObject other)
        {
            gameObject = other;
        }
    }
}
