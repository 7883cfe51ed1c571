// Stand-in for Unity's UI, scene, video and TextMesh Pro modules, which can't be had here.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    /// <summary>
    /// A coloured UI image.
    /// </summary>
    public class Image : Component
    {
        public Color color;
    }

    /// <summary>
    /// A UI button, whose onClick runs its listeners.
    /// </summary>
    public class Button : Component
    {
        public ButtonClickedEvent onClick = new();

        /// <summary>
        /// The calls a click runs.
        /// </summary>
        public class ButtonClickedEvent
        {
            Action calls = delegate { };

            public void AddListener(Action call) => calls += call;
            public void Invoke() => calls();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    /// <summary>
    /// Switches scenes at the end of a frame, building the named one with what the start registered.
    /// </summary>
    public static class SceneManager
    {
        public static Dictionary<string, Action> scenes = new();
        public static string activeSceneName { get; private set; }

        static string sceneToLoad;

        public static void LoadScene(string sceneName, LoadSceneMode mode) => sceneToLoad = sceneName;

        internal static void SwitchScene()
        {
            if (sceneToLoad != null)
            {
                PlayerLoop.objects.Clear();
                activeSceneName = sceneToLoad;
                sceneToLoad = null;
                scenes[activeSceneName]();
            }
        }
    }
}

namespace UnityEngine.Video
{
    /// <summary>
    /// Plays from its creation until its clip's length has passed.
    /// </summary>
    public class VideoPlayer : Component
    {
        public float length;
        float startTime = Time.time;

        public bool isPlaying => Time.time < startTime + length;
    }
}

namespace TMPro
{
    /// <summary>
    /// A UI text.
    /// </summary>
    public class TMP_Text : UnityEngine.Component
    {
        public string text;
    }
}
