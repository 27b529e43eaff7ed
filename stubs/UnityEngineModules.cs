// A stand-in for the Unity engine's UI and scene modules: only the members that the scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Transform rectTransform => transform;
    }

    public class Text : Component { public Color color; }

    public class Toggle : Component { public bool isOn; }
}

namespace UnityEngine.Networking { }

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        static readonly List<AsyncOperation> loads = new();

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var load = new AsyncOperation { scene = sceneName };
            loads.Add(load);
            return load;
        }

        internal static void Advance()
        {
            foreach (var load in loads.ToArray())
            {
                // A load completes on the fourth Tick, whatever the scene or the time passed,
                // whereas Unity's progress follows real loading.
                load.progress += 0.25f;
                if (load.progress < 1) continue;
                load.isDone = true;
                loads.Remove(load);
                sceneLoaded?.Invoke(new Scene { name = load.scene }, LoadSceneMode.Single);
            }
        }
    }
}
