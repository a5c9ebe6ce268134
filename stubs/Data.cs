// Stand-in for the game engine's UI, scenes, saved settings, resources and application, written
// from what src/ calls of them. It keeps their state and draws nothing. Not the engine itself.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string _path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
        static Dictionary<string, JsonElement> values;

        /// <summary>
        /// The file that keeps the values between runs; setting it reads that file next.
        /// </summary>
        public static string path { get => _path; set { _path = value; values = null; } }

        static Dictionary<string, JsonElement> Values => values ??= File.Exists(_path)
            ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(_path))
            : new Dictionary<string, JsonElement>();

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key) => HasKey(key) && Values[key].ValueKind == JsonValueKind.Number ? Values[key].GetInt32() : 0;
        public static string GetString(string key) => HasKey(key) && Values[key].ValueKind == JsonValueKind.String ? Values[key].GetString() : "";
        public static void SetInt(string key, int value) => Values[key] = JsonSerializer.SerializeToElement(value);
        public static void SetString(string key, string value) => Values[key] = JsonSerializer.SerializeToElement(value);
        public static void Save() => File.WriteAllText(_path, JsonSerializer.Serialize(Values));
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>
        /// A text asset from the Resources folder copied beside the build.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            return File.Exists(file) ? new TextAsset { text = File.ReadAllText(file), name = path } as T : null;
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
    }

    public static class Application
    {
        /// <summary>
        /// The language of the culture the program runs in.
        /// </summary>
        public static SystemLanguage systemLanguage =>
            Enum.TryParse(new CultureInfo(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName).EnglishName, out SystemLanguage lang)
                ? lang : SystemLanguage.Unknown;

        public static string loadedLevelName => SceneManager.GetActiveScene().name;

        /// <summary>
        /// There is no browser here: the URL is printed.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("URL " + url);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string active = "", pending;
        static int delay;

        /// <summary>
        /// The host's builder of the named scene's objects.
        /// </summary>
        public static void Register(string name, Action build) => scenes[name] = build;

        public static void LoadScene(string name) => pending = name;

        /// <summary>
        /// Loads five frames later than LoadScene, as a load in the background takes a while.
        /// </summary>
        public static void LoadSceneAsync(string name)
        {
            pending = name;
            delay = 5;
        }
        public static Scene GetActiveScene() => new Scene { name = active };

        internal static string TakePending()
        {
            if (delay > 0)
            {
                delay--;
                return null;
            }
            string p = pending;
            pending = null;
            return p;
        }

        internal static void Open(string name)
        {
            active = name;
            Engine.Build(scenes[name]);
        }

        internal static void Reset()
        {
            active = pending = null;
            delay = 0;
        }
    }
}

namespace UnityEngine.UI
{
    public class MaskableGraphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : MaskableGraphic
    {
        float fill = 1;

        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action listener) => listeners.Add(listener);

            public void Invoke()
            {
                foreach (Action a in listeners.ToArray()) a();
            }
        }
    }
}

namespace TMPro
{
    public class TextMeshPro : UnityEngine.Component
    {
        public string text = "";
    }
}
