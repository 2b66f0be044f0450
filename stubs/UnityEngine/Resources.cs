// Plain stand-in for the Unity engine: Resources (files under Application.dataPath/Resources), TextAsset, ScriptableObject, AssetBundle, Caching.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        byte[] data;

        internal TextAsset(byte[] bytes, string name)
        {
            data = bytes;
            this.name = name;
        }

        public byte[] bytes
        {
            get { return data; }
        }

        public string text
        {
            get { return new StreamReader(new MemoryStream(data), true).ReadToEnd(); }
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            return (ScriptableObject)Activator.CreateInstance(type, true);
        }
    }

    public static class Resources
    {
        static Dictionary<string, ScriptableObject> assets = new Dictionary<string, ScriptableObject>();

        static Resources()
        {
            Engine.OnReset += () => assets.Clear();
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type type)
        {
            // Unlike Unity, which loads a ScriptableObject only from an asset at the path and
            // returns null if none is there, this stub never reads a file: it returns the type's
            // static Instance value if the type has one, and otherwise makes and caches one
            // instance for each type and path.
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                PropertyInfo instance = type.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
                if (instance != null && type.IsAssignableFrom(instance.PropertyType))
                {
                    return (Object)instance.GetValue(null);
                }
                string key = type.FullName + ":" + path;
                if (!assets.TryGetValue(key, out ScriptableObject so))
                {
                    assets[key] = so = ScriptableObject.CreateInstance(type);
                    so.name = Path.GetFileName(path);
                }
                return so;
            }
            // Only text assets come from disk here, so any other type, such as a texture or
            // prefab, gives null, where Unity would load it.
            if (!type.IsAssignableFrom(typeof(TextAsset)))
            {
                return null;
            }
            string full = Path.Combine(Application.dataPath, "Resources", path);
            string dir = Path.GetDirectoryName(full);
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
                .FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(full) && Path.GetExtension(f) != ".meta") : null;
            return file == null ? null : new TextAsset(File.ReadAllBytes(file), Path.GetFileName(full));
        }
    }

    public class AssetBundle : Object
    {
        List<string> names;
        Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);

        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            // Unlike Unity, which parses the bundle's binary format, this stub reads the bytes as
            // text and takes each non-blank line as an asset name; LoadAsset below then serves
            // only GameObject and gives null for any other type.
            string text = new StreamReader(new MemoryStream(binary), true).ReadToEnd();
            return new AssetBundle { names = text.Split('\n').Select(n => n.Trim()).Where(n => n.Length > 0).ToList() };
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            if (typeof(T) != typeof(GameObject) || !names.Contains(name, StringComparer.OrdinalIgnoreCase))
            {
                return null;
            }
            if (!loaded.TryGetValue(name, out GameObject model) || !model)
            {
                loaded[name] = model = Engine.Prefab(name);
                model.AddComponent<MeshRenderer>();
            }
            return model as T;
        }
    }

    public static class Caching
    {
        static string Folder
        {
            get { return Path.Combine(Application.persistentDataPath, "UnityCache"); }
        }

        static string Entry(string url, int version)
        {
            return Path.Combine(Folder, Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(url))) + "." + version);
        }

        internal static byte[] Read(string url, int version)
        {
            return File.Exists(Entry(url, version)) ? File.ReadAllBytes(Entry(url, version)) : null;
        }

        internal static void Write(string url, int version, byte[] data)
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllBytes(Entry(url, version), data);
        }

        public static bool ClearCache()
        {
            if (Directory.Exists(Folder))
            {
                Directory.Delete(Folder, true);
            }
            return true;
        }
    }
}
