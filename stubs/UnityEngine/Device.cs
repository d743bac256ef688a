// Stand-in for the Unity engine's device side: the phone it runs on (Application, Screen, Input), PlayerPrefs kept in a file,
// Resources and JsonUtility, WWW.EscapeURL, the screen capture (Texture2D) and sound (AudioSource). What the phone would show,
// open or play is written to the console through Debug.Log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.Json;
using BigGustave;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        Android
    }

    public static class Application
    {
        public static string version = "1.0";
        public static string identifier = "com.valradorgames.wordtiles";
        private static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WordTiles");

        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(dataPath).FullName; }
            // Unity's persistentDataPath is read-only; this stub adds a setter, and the
            // PlayerPrefs stub below reloads its values whenever the path changes.
            set { dataPath = value; }
        }

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static void OpenURL(string url)
        {
            Debug.Log("Open URL: " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Screen
    {
        public static int width
        {
            get { return 1080; }
        }

        public static int height
        {
            get { return 1920; }
        }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, float> values;
        private static string file;

        private static Dictionary<string, float> Values
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (file != path)
                {
                    file = path;
                    values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, float>>(File.ReadAllText(file)) : new Dictionary<string, float>();
                }
                return values;
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        /// <summary>
        /// Ints are stored here as floats in a single dictionary, so GetFloat on a key set by
        /// SetInt returns that value; Unity keeps the two types apart.
        /// </summary>
        public static int GetInt(string key)
        {
            return (int)GetFloat(key, 0);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            float value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            SetFloat(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            string json = JsonSerializer.Serialize(Values);
            File.WriteAllText(file, json);
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : TextAsset
        {
            // A missing asset makes files[0] throw here, while Unity's Resources.Load returns
            // null.
            string[] files = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*");
            return (T)new TextAsset { text = File.ReadAllText(files[0]) };
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }
    }

    public static class WWW
    {
        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }
    }

    public enum TextureFormat
    {
        RGB24
    }

    public class Texture2D : Object
    {
        private int width;
        private int height;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Empty here, so EncodeToPNG encodes a blank image of the texture's size rather than
        /// screen pixels.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            return PngBuilder.Create(width, height, false).Save();
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;

        public void Play()
        {
            PlayOneShot(clip, 1);
        }

        public void PlayOneShot(AudioClip audioClip, float volumeScale)
        {
            Debug.Log("Sound " + audioClip.name + " at volume " + volume * volumeScale);
        }
    }
}
