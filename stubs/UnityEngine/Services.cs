// Stand-in for the Unity engine's services (not Unity itself): time, screen, input, saved prefs,
// resources, the application, and components with no renderer or sound behind them.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time;
        public static float fixedDeltaTime = 0.02f;
    }

    public static class Screen
    {
        public static int width = 1080;
    }

    public enum KeyCode { Mouse0 }

    /// <summary>Set by the host; Down and Up last one frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        static bool held, down, up;
        public static bool GetKeyDown(KeyCode key) => down;
        public static bool GetKey(KeyCode key) => held;
        public static bool GetKeyUp(KeyCode key) => up;

        public static void Press(float x)
        {
            mousePosition = new Vector3(x, 0, 0);
            held = down = true;
        }

        public static void Release()
        {
            held = false;
            up = true;
        }

        internal static void EndFrame() => down = up = false;
    }

    /// <summary>Kept in a file the host names, so progress stays between runs as on a phone.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values = new Dictionary<string, int>();
        static string file;

        public static void Open(string path)
        {
            file = path;
            values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
        }

        public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            if (file != null)
                File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Resources
    {
        /// <summary>The assets the host registered, by path.</summary>
        public static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static Object Load(string path) => assets.TryGetValue(path, out Object asset) ? asset : null;
    }

    public static class Application
    {
        /// <summary>Tells the host to end.</summary>
        public static bool quitRequested;
        public static void Quit() => quitRequested = true;
    }

    public static class Handheld
    {
        public static int vibrations;
        public static void Vibrate() => vibrations++;
    }

    /// <summary>GUILayout.Button is true in the frame in which the host presses that label.</summary>
    public static class GUILayout
    {
        public static string pressed;
        public static readonly HashSet<string> drawn = new HashSet<string>();

        public static bool Button(string text)
        {
            drawn.Add(text);
            return text == pressed;
        }
    }

    public class Animator : Behaviour
    {
        public string state;
        public void Play(string stateName) => state = stateName;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool mute;
    }

    public class AudioListener : Behaviour { }

    public class Camera : Behaviour { }

    public class Material
    {
        public Color color = Color.white;
    }

    public class MeshRenderer : Component
    {
        public Material[] sharedMaterials = new Material[0];
        Material[] own;

        /// <summary>This renderer's own copies, as in Unity.</summary>
        public Material[] materials => own ??= sharedMaterials.Select(m => new Material { color = m.color }).ToArray();
    }
}
