// Stand-in for the Unity engine: the keys the scripts read.
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape,
        F,
        G,
        R,
    }
}
