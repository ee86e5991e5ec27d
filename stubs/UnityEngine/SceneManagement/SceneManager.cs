// Stand-in for the Unity engine: at the end of the frame every scene object goes and the scene registered under the index is built anew.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<int, System.Action> Scenes = new Dictionary<int, System.Action>();

        // The host's part: the code that builds a scene as the scene file would hold it.
        public static void RegisterScene(int sceneBuildIndex, System.Action build)
        {
            Scenes[sceneBuildIndex] = build;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.LoadAtEndOfFrame(Scenes[sceneBuildIndex]);
        }
    }
}
