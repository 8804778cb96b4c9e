// Stand-in for UnityEngine.SceneManagement.SceneManager. A scene is a function that builds its
// GameObjects; the host adds the game's scenes. Loading happens at the start of the next frame, as
// in the engine: the objects not kept by DontDestroyOnLoad are destroyed, then the scene is built.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();

        public static void AddScene(string sceneName, Action build)
        {
            _scenes[sceneName] = build;
        }

        public static void LoadScene(string sceneName)
        {
            Action build = _scenes[sceneName];
            EngineLoop.Post(() =>
            {
                foreach (GameObject go in GameObject.roots.ToArray())
                {
                    if (!go.keepOnLoad)
                    {
                        Object.Destroy(go);
                    }
                }
                build();
            });
        }
    }
}
