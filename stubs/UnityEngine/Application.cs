// Stand-in for the Unity engine: Quit ends the host's loop.
namespace UnityEngine
{
    public static class Application
    {
        public static bool HasQuit;

        public static void Quit()
        {
            HasQuit = true;
        }
    }
}
