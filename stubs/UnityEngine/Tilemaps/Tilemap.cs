// Stand-in for the Unity engine: a grid of tiles, cells of size 1 from the origin.
using System.Collections.Generic;

namespace UnityEngine.Tilemaps
{
    public class Tilemap : Component
    {
        readonly Dictionary<(int, int, int), TileBase> Tiles = new Dictionary<(int, int, int), TileBase>();

        public void SetTile(Vector3Int position, TileBase tile)
        {
            if (tile == null)
            {
                Tiles.Remove((position.x, position.y, position.z));
            }
            else
            {
                Tiles[(position.x, position.y, position.z)] = tile;
            }
        }

        public TileBase GetTile(Vector3Int position)
        {
            return Tiles.TryGetValue((position.x, position.y, position.z), out TileBase Tile) ? Tile : null;
        }

        public void ClearAllTiles()
        {
            Tiles.Clear();
        }

        /// <summary>
        /// Unlike Unity, which goes through the grid's transform, this stub only floors x and y and
        /// gives z 0.
        /// </summary>
        public Vector3Int WorldToCell(Vector3 position)
        {
            return new Vector3Int((int)System.Math.Floor(position.x), (int)System.Math.Floor(position.y), 0);
        }

        public Vector3 CellToWorld(Vector3Int position)
        {
            return new Vector3(position.x, position.y, position.z);
        }
    }
}
