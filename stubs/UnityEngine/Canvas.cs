// Stand-in for the Unity engine: a UI canvas; scale factor 0 hides it.
namespace UnityEngine
{
    public class Canvas : Component
    {
        public float scaleFactor = 1;
    }
}
