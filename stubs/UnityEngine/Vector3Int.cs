// Stand-in for the Unity engine: a 3D grid position, as tilemaps take it.
namespace UnityEngine
{
    public struct Vector3Int
    {
        public int x;
        public int y;
        public int z;

        public Vector3Int(int x, int y, int z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }
}
