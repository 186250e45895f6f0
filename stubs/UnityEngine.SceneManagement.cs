// Stand-in for Unity's scene manager (UnityEngine.SceneManagement). Scenes are not files here: the
// host hands in, by name, the code that builds each one.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static Scene active;
        private static string pending;

        public static void AddScene(string name, Action build)
        {
            builders[name] = build;
        }

        public static Scene GetActiveScene()
        {
            return active;
        }

        /// <summary>
        /// Destroys every object of the open scene and builds the named one: at the end of the
        /// frame when asked for during one, else at once.
        /// </summary>
        public static void LoadScene(string name)
        {
            if (PlayerLoop.inFrame)
            {
                pending = name;
                return;
            }
            PlayerLoop.Clear();
            active = new Scene { name = name };
            builders[name]();
        }

        internal static void LoadPending()
        {
            string name = pending;
            pending = null;
            if (name != null)
            {
                LoadScene(name);
            }
        }
    }
}
