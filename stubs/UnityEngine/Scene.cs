// A plain stand-in for the Unity engine: the player loop, time, input and level loading.
// Scene, Input.SetAxis/PressButton/PressKey and GUILayout.Click are the stand-in's own host hooks.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // Host hook: the host drives frames, as Unity's player loop would.
    public static class Scene
    {
        // One frame: Awake, then Start, to scripts that have not had them, then FixedUpdate (not
        // while timeScale is 0), Update and OnGUI on the scripts of active objects.
        public static void Step()
        {
            var scripts = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (var script in scripts.Where(script => !script.awoken))
            {
                script.awoken = true;
                Run(script, "Awake", true);
            }
            foreach (var script in scripts.Where(script => !script.started))
            {
                script.started = Run(script, "Start", script.enabled);
            }
            foreach (var message in new[] { "FixedUpdate", "Update", "OnGUI" })
            {
                if (message != "FixedUpdate" || Time.timeScale != 0)
                {
                    foreach (var script in scripts)
                    {
                        Run(script, message, script.enabled && script.started);
                    }
                }
            }
            Input.EndFrame();
            GUILayout.clicked.Clear();
        }

        static bool Run(MonoBehaviour script, string message, bool enabled)
        {
            if (enabled && script && script.gameObject.activeInHierarchy)
            {
                script.Receive(message, null);
                return true;
            }
            return false;
        }

        // Host hook: an empty scene with fresh time and input.
        public static void Clear()
        {
            foreach (var go in GameObject.scene.ToArray())
            {
                Object.Destroy(go);
            }
            Time.timeScale = 1;
            Application.loadedLevel = 0;
            Input.Clear();
            GUILayout.clicked.Clear();
        }
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1;
        public static float fixedDeltaTime => 0.02f;
        public static float deltaTime => fixedDeltaTime * timeScale;
    }

    public enum KeyCode
    {
        Escape = 27,
        J = 106,
        P = 112
    }

    // A device stand-in: axes hold until changed; button and key presses last one frame.
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> buttons = new HashSet<string>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out var value) ? value : 0;
        }

        public static bool GetButtonDown(string buttonName)
        {
            return buttons.Contains(buttonName);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        public static void PressButton(string buttonName)
        {
            buttons.Add(buttonName);
        }

        public static void PressKey(KeyCode key)
        {
            keys.Add(key);
        }

        internal static void EndFrame()
        {
            buttons.Clear();
            keys.Clear();
        }

        internal static void Clear()
        {
            EndFrame();
            axes.Clear();
        }
    }

    // Scenes are not written: a load destroys what DontDestroyOnLoad did not keep, and the host
    // builds the next level.
    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; private set; }

        public static void LoadLevel(int index)
        {
            Unload();
            loadedLevel = index;
        }

        public static void LoadLevel(string name)
        {
            Unload();
            loadedLevelName = name;
        }

        static void Unload()
        {
            foreach (var go in GameObject.scene.Where(go => !go.kept && go.transform.parent == null).ToArray())
            {
                Object.Destroy(go);
            }
        }
    }
}
