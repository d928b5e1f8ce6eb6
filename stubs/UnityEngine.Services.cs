// Stand-in for the Unity engine's services and built-in components that the scripts call: Time,
// Input, Screen, Camera, Debug, PlayerPrefs (kept in a plain text file), Resources, Application,
// WWW, JsonUtility, Animator, AudioSource, the sprite and particle components and SceneManager.
// Art and sound are blank named placeholders: a played sound prints its clip's name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        /// <summary>Presses the key for the next frame.</summary>
        public static void Press(KeyCode key) => keysDown.Add(key);
    }

    public enum ScreenOrientation { Portrait }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
        public static bool autorotateToPortrait, autorotateToLandscapeLeft, autorotateToLandscapeRight;
        public static ScreenOrientation orientation;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float aspect = (float)Screen.width / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect,
                               c.y + (p.y / Screen.height - 0.5f) * 2f * orthographicSize, c.z + p.z);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => EngineLoop.Out.WriteLine(message);
    }

    /// <summary>
    /// Values by key and type in memory; Save writes them to a text file, one "key type value" line
    /// each, which is read back on first use.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, (char type, string value)> values;
        public static string path = "PlayerPrefs.txt";

        private static Dictionary<string, (char type, string value)> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, (char, string)>();
                    if (File.Exists(path))
                        foreach (string line in File.ReadAllLines(path))
                        {
                            string[] parts = line.Split('\t', 3);
                            if (parts.Length == 3) values[parts[0]] = (parts[1][0], parts[2]);
                        }
                }
                return values;
            }
        }

        /// <summary>Forgets what is in memory, so the next use reads the file at path.</summary>
        public static void Reload() => values = null;

        private static string Get(string key, char type) => Values.TryGetValue(key, out var v) && v.type == type ? v.value : null;

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void SetInt(string key, int value) => Values[key] = ('i', value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Values[key] = ('f', value.ToString("R", CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Values[key] = ('s', value);
        public static int GetInt(string key, int defaultValue = 0) => Get(key, 'i') is string s ? int.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Get(key, 'f') is string s ? float.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Get(key, 's') ?? defaultValue;

        public static void Save() =>
            File.WriteAllLines(path, Values.Select(kv => kv.Key + "\t" + kv.Value.type + "\t" + kv.Value.value.Replace("\n", " ")));
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*").FirstOrDefault();
            return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) };
        }
    }

    public enum SystemLanguage { Belarusian, English, Russian, Ukrainian }

    public static class Application
    {
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "ru": return SystemLanguage.Russian;
                    case "uk": return SystemLanguage.Ukrainian;
                    case "be": return SystemLanguage.Belarusian;
                    default: return SystemLanguage.English;
                }
            }
        }

        /// <summary>Sends OnApplicationQuit to every script, saves and ends the game.</summary>
        public static void Quit()
        {
            if (EngineLoop.Quitting) return;
            EngineLoop.Quitting = true;
            EngineLoop.Broadcast("OnApplicationQuit");
            PlayerPrefs.Save();
        }
    }

    /// <summary>Reads a local file at once.</summary>
    public class WWW : IDisposable
    {
        public readonly string text;
        public bool isDone => true;

        public WWW(string url) => text = File.ReadAllText(url);

        public void Dispose() { }
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    /// <summary>Keeps its parameters; a trigger stays set until the end of the frame after it was set.</summary>
    public class Animator : Behaviour
    {
        private static readonly List<(Animator animator, string name, int frame)> triggers = new List<(Animator, string, int)>();
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetTrigger(string name)
        {
            parameters[name] = true;
            triggers.Add((this, name, EngineLoop.FrameCount));
        }

        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) && v is int i ? i : 0;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;

        internal static void EndFrame(int frame)
        {
            foreach (var t in triggers.Where(t => t.frame < frame).ToArray())
            {
                triggers.Remove(t);
                t.animator.parameters[t.name] = false;
            }
        }
    }

    public class AudioClip : Object
    {
        public float length = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        private float startTime = float.NegativeInfinity;

        public bool isPlaying => clip != null && (loop ? startTime > float.NegativeInfinity : Time.time < startTime + clip.length);

        public void Play()
        {
            startTime = Time.time;
            EngineLoop.Out.WriteLine("♪ " + clip?.name + (loop ? " (loop)" : ""));
        }

        public void Stop()
        {
            if (isPlaying) EngineLoop.Out.WriteLine("♪ stop " + clip.name);
            startTime = float.NegativeInfinity;
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => EngineLoop.Out.WriteLine("♪ " + clip?.name);
    }

    public class Sprite : Object
    {
        public Bounds bounds = new Bounds { size = Vector3.one };
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }

    public class ParticleSystem : Component
    {
        public int particleCount;

        public void Emit(int count) => particleCount += count;
    }

    public class Collider2D : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of the frame, every object not kept by DontDestroyOnLoad goes and the host builds the scene.</summary>
        public static void LoadScene(int sceneBuildIndex) => EngineLoop.LoadScene(sceneBuildIndex);
    }
}
