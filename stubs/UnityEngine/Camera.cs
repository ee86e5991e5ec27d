// Stand-in for the Unity engine: the camera of a fixed 800 x 600 pixel screen, 60 pixels a unit, centred on its position.
namespace UnityEngine
{
    public class Camera : Component
    {
        public const float ScreenWidth = 800, ScreenHeight = 600, PixelsPerUnit = 60;
        public float nearClipPlane = 0.3f;

        public static Camera main
        {
            get
            {
                GameObject Found = GameObject.FindGameObjectWithTag("MainCamera");
                return Found == null ? null : Found.GetComponent<Camera>();
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 Centre = transform.position;
            return new Vector3(Centre.x + (position.x - ScreenWidth / 2) / PixelsPerUnit, Centre.y + (position.y - ScreenHeight / 2) / PixelsPerUnit, Centre.z + position.z);
        }
    }
}
