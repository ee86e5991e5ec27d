// Stand-in for the Unity engine: a script; the frame call runs its Start, Update and OnCollisionEnter2D by name.
namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        internal bool HasStarted;
    }
}
