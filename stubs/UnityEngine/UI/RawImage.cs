// Stand-in for the Unity engine: a UI image; the art is missing, so it shows nothing but its transform.
namespace UnityEngine.UI
{
    public class RawImage : Component
    {
    }
}
