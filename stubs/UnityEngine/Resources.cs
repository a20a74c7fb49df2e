// Stand-in for the Unity engine: assets read from the Resources folder beside the program.
// Prefabs are in the stand-in's plain text form, since Unity's own needs the engine: one
// object a line, two spaces of indent a level, its name, then its components in brackets,
// e.g. "Card Text [Text]" or "Deal [Button, RawImage]".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            Object asset = null;
            if (typeof(T) == typeof(GameObject) && File.Exists(file + ".prefab"))
            {
                asset = LoadPrefab(file + ".prefab");
            }
            else if (typeof(T) == typeof(AudioClip) && File.Exists(file + ".wav"))
            {
                asset = new AudioClip { name = Path.GetFileName(file) };
            }
            else if (typeof(T) == typeof(TextAsset) && Directory.Exists(Path.GetDirectoryName(file)))
            {
                // Any other file extension is read as text here; Unity makes TextAssets only from
                // its known text and bytes extensions.
                string text = Directory.GetFiles(Path.GetDirectoryName(file), Path.GetFileName(file) + ".*")
                    .Where(found => !found.EndsWith(".prefab") && !found.EndsWith(".wav"))
                    .Select(File.ReadAllText).FirstOrDefault();
                if (text != null)
                {
                    asset = new TextAsset { name = Path.GetFileName(file), text = text };
                }
            }
            return (T)asset;
        }

        static GameObject LoadPrefab(string file)
        {
            var parents = new List<GameObject>();
            foreach (string line in File.ReadAllLines(file).Where(line => line.Trim().Length > 0))
            {
                int depth = (line.Length - line.TrimStart().Length) / 2;
                string[] parts = line.Trim().TrimEnd(']').Split('[');
                var gameObject = new GameObject(parts[0].Trim(), false);
                if (depth > 0)
                {
                    gameObject.transform.parent = parents[depth - 1].transform;
                }
                parents.RemoveRange(depth, parents.Count - depth);
                parents.Add(gameObject);
                foreach (string component in parts.Skip(1).SelectMany(names => names.Split(',')))
                {
                    Type type = typeof(Component).Assembly.GetTypes()
                        .First(found => found.Name == component.Trim() && typeof(Component).IsAssignableFrom(found));
                    gameObject.Attach((Component)Activator.CreateInstance(type));
                }
            }
            return parents[0];
        }
    }

    public static class PlayerPrefs
    {
        const string FILE = "PlayerPrefs.txt";
        static readonly Dictionary<string, string> values = File.Exists(FILE)
            ? File.ReadAllLines(FILE).Select(line => line.Split('\t', 2)).ToDictionary(pair => pair[0], pair => pair[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue)
        {
            // A value set by SetString that parses as a number is returned here; Unity keeps the
            // types apart and gives the default.
            return values.TryGetValue(key, out string value) && int.TryParse(value, out int number) ? number : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value.ToString();
        }

        public static string GetString(string key, string defaultValue)
        {
            return values.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }

        /// <summary>
        /// The file is written only here; Unity also saves PlayerPrefs when the application quits.
        /// </summary>
        public static void Save()
        {
            File.WriteAllLines(FILE, values.Select(pair => pair.Key + "\t" + pair.Value));
        }
    }
}
