// Stand-in for Unity's scene manager: a scene is a build step registered by the host; loading replaces every object not kept with DontDestroyOnLoad.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; set; }
    }

    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static Scene activeScene;

        public static void RegisterScene(string sceneName, Action build)
        {
            scenes[sceneName] = build;
        }

        public static Scene GetActiveScene()
        {
            return activeScene;
        }

        public static void LoadScene(string sceneName)
        {
            activeScene = new Scene { name = sceneName };
            Engine.LoadScene(scenes[sceneName]);
        }
    }
}
