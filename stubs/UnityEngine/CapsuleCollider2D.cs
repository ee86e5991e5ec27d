// Stand-in for the Unity engine: a capsule collider, taken as its bounding box.
namespace UnityEngine
{
    public class CapsuleCollider2D : Collider2D
    {
    }
}
