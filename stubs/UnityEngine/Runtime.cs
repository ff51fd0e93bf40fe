// Stand-in for Unity's runtime services: log, application, input, time, player prefs (a file in the working directory), resources, downloads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("warning: " + message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Log(string.Format(format, args));
        }

        public static void LogWarningFormat(string format, params object[] args)
        {
            LogWarning(string.Format(format, args));
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            Console.WriteLine("error: " + string.Format(format, args));
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static bool isPlaying
        {
            // Always true in this stub, whereas Unity reports false in the editor outside play
            // mode.
            get { return true; }
        }

        // The player settings' bundle version.
        public static string version { get; set; } = "1.0.0";

        public static void OpenURL(string url)
        {
            // Only prints the URL; Unity opens it in the system's default handler.
            Console.WriteLine("open URL: " + url);
        }

        /// <summary>
        /// Saves prefs and raises quitting but does not end the process, unlike Unity's player,
        /// which exits.
        /// </summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
            if (quitting != null)
            {
                quitting();
            }
        }
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.pressedKeys.Contains(key);
        }

        /// <summary>
        /// Checks the same set as GetKeyDown, so it is true while the key is pressed, not on
        /// release as in Unity.
        /// </summary>
        public static bool GetKeyUp(KeyCode key)
        {
            return Engine.pressedKeys.Contains(key);
        }

        public static Vector3 acceleration
        {
            // Always zero; Unity reads the device accelerometer.
            get { return Vector3.zero; }
        }
    }

    public static class Time
    {
        public static double currentTime;

        public static float time
        {
            get { return (float)currentTime; }
        }

        public static float deltaTime { get; set; }
    }

    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";
        private static Dictionary<string, string> values;

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FileName))
                    {
                        foreach (string line in File.ReadAllLines(FileName))
                        {
                            int split = line.IndexOf('=');
                            if (split > 0)
                            {
                                values[line.Substring(0, split)] = line.Substring(split + 1);
                            }
                        }
                    }
                }
                return values;
            }
        }

        public static string GetString(string key, string defaultValue)
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return int.TryParse(GetString(key, null), out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }

        public static float GetFloat(string key, float defaultValue)
        {
            float value;
            return float.TryParse(GetString(key, null), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            SetString(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in Values)
            {
                lines.Add(pair.Key + "=" + pair.Value);
            }
            File.WriteAllLines(FileName, lines);
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, List<Object>> assets = new Dictionary<string, List<Object>>();

        public static void Register(string path, Object asset)
        {
            if (!assets.ContainsKey(path))
            {
                assets[path] = new List<Object>();
            }
            assets[path].Add(asset);
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<Object> list;
            return assets.TryGetValue(path, out list) ? list.FindAll(a => a is T).ConvertAll(a => (T)a).ToArray() : new T[0];
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WWW
    {
        private readonly byte[] bytes;

        /// <summary>
        /// Fetches synchronously inside the constructor and drops any failure, leaving bytes null;
        /// Unity's WWW downloads in the background and reports errors.
        /// </summary>
        public WWW(string url)
        {
            try
            {
                Uri uri = new Uri(url);
                if (uri.IsFile)
                {
                    bytes = File.ReadAllBytes(uri.LocalPath);
                }
                else
                {
                    using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
                    {
                        bytes = client.GetByteArrayAsync(uri).Result;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public Texture2D texture
        {
            get
            {
                if (bytes == null)
                {
                    return null;
                }
                Texture2D texture = new Texture2D(2, 2);
                return texture.LoadImage(bytes) ? texture : null;
            }
        }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Accepts only PNG and reads just the width and height from the IHDR header without
        /// decoding pixels; Unity's LoadImage also decodes JPG.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            bool png = data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G';
            if (png)
            {
                width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
                height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            }
            return png;
        }
    }
}
