// Stand-in for the Unity engine: what a body may not do; a ragdoll is freed of all.
namespace UnityEngine
{
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezeRotation = 4,
    }
}
