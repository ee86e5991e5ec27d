// Stand-in for the Unity engine: a tile asset; the art is missing, so a tile is a named blank placeholder.
namespace UnityEngine.Tilemaps
{
    public class TileBase : Object
    {
    }
}
