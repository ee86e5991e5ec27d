// Stand-in for the Unity engine: a texture of pixels, made blank (clear) at a size.
namespace UnityEngine
{
    public class Texture2D : Object
    {
        public readonly int width;
        public readonly int height;
        readonly Color32[] Pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            Pixels = new Color32[width * height];
        }

        public Color32 GetPixel(int x, int y)
        {
            return Pixels[y * width + x];
        }

        public void SetPixel(int x, int y, Color32 color)
        {
            Pixels[y * width + x] = color;
        }
    }
}
