// Stand-in for the Unity engine: draws nothing; holds the colour a sprite would be tinted.
namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Color32 color = new Color32(255, 255, 255, 255);
    }
}
