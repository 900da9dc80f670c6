// A plain stand-in for the Unity engine's camera, animator, sound, renderers and immediate-mode GUI.
// It renders nothing, plays no clip and no sound: the host sends the animation events with
// SendMessage, ends a movie with Stop, and clicks GUI buttons with GUILayout.Click.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public int cullingMask { get; set; } = -1;
        public float orthographicSize { get; set; } = 5;

        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(camera => camera.tag == "MainCamera");
    }

    // Keeps its parameters by name.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public bool GetBool(string name)
        {
            return parameters.TryGetValue(name, out var value) && (bool)value;
        }

        public void SetFloat(string name, float value)
        {
            parameters[name] = value;
        }
    }

    public class AudioClip : Object
    {
    }

    // A device stand-in: it keeps the playing state, and oneShots records what PlayOneShot played.
    public class AudioSource : Behaviour
    {
        public readonly List<(AudioClip clip, float volume)> oneShots = new List<(AudioClip clip, float volume)>();

        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Pause()
        {
            isPlaying = false;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            oneShots.Add((clip, volumeScale));
        }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; } = new Material();
    }

    public class SpriteRenderer : Renderer
    {
    }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
    }

    public class Texture : Object
    {
    }

    // A renderer stand-in: the movie plays until the host calls Stop as its end.
    public class MovieTexture : Texture
    {
        public AudioClip audioClip { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class GUISkin : Object
    {
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        public static GUISkin skin { get; set; }

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            func(id);
            return clientRect;
        }
    }

    public static class GUILayout
    {
        internal static readonly HashSet<string> clicked = new HashSet<string>();

        // True in the frame in which the host clicked the button of that text.
        public static bool Button(string text)
        {
            return clicked.Contains(text);
        }

        // Host hook: clicks the button of that text in the next frame.
        public static void Click(string text)
        {
            clicked.Add(text);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }
}
