// Stand-in for the Unity engine: the box a body takes up, centred on its position.
namespace UnityEngine
{
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(0.5f, 0.5f);
    }
}
