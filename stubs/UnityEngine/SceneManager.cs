// Stand-in for UnityEngine.SceneManagement: LoadScene destroys the loaded scene's objects, except the
// DontDestroyOnLoad ones, at the end of the frame and makes the named scene the active one.
using System;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        public bool IsValid() => name != null;
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        static Scene active = new Scene { name = "Boot", buildIndex = 0 };
        static string pending;
        internal static double loadTime;
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) { pending = sceneName; if (!Engine.inFrame) ApplyPendingLoad(); }
        public static void LoadScene(int buildIndex) => LoadScene("Scene" + buildIndex);

        internal static void Reset() { active = new Scene { name = "Boot", buildIndex = 0 }; pending = null; loadTime = 0; sceneLoaded = null; }

        internal static void ApplyPendingLoad()
        {
            if (pending == null) return;
            var name = pending;
            pending = null;
            foreach (var go in Engine.objects.Where(g => g.transform.parent == null && !g._dontDestroy).ToList())
                Engine.DestroyNow(go);
            // buildIndex only counts up by one per load, and LoadScene(int) loads a scene named
            // "Scene" plus the index, whereas Unity takes both names and indices from the build
            // settings.
            active = new Scene { name = name, buildIndex = active.buildIndex + 1 };
            loadTime = Time.timeAsDouble;
            Debug.Log("Scene loaded: " + name);
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}
