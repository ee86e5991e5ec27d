// Stand-in for the Unity engine: makes every tile of the Tilemap on its object solid to bodies.
namespace UnityEngine.Tilemaps
{
    public class TilemapCollider2D : Component
    {
    }
}
