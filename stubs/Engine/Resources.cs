// Stand-in for UnityEngine.Resources and TextAsset: text under Assets/Resources loads as a TextAsset; an asset the host
// registered comes first; art that the project does not hold (textures, models, prefabs) is a blank placeholder named
// after the last part of its path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string[] textExtensions = { ".txt", ".json", ".xml", ".bytes" };
        static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
        static readonly Dictionary<(string, Type), Object> placeholders = new Dictionary<(string, Type), Object>();

        /// <summary>Host: the asset that Resources.Load finds at this path (e.g. a road prefab it builds as an asset).</summary>
        public static void Register(string path, Object asset) { registered[path] = asset; }

        // The game loads only images without a type, so what is neither registered nor text is a blank texture.
        public static Object Load(string path) { return Find(path, typeof(Object)) ?? Placeholder(path, typeof(Texture2D)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object found = Find(path, systemTypeInstance);
            return found != null || systemTypeInstance == typeof(TextAsset) ? found : Placeholder(path, systemTypeInstance);
        }

        static Object Find(string path, Type type)
        {
            if (registered.TryGetValue(path, out Object asset) && asset != null && type.IsInstanceOfType(asset)) return asset;
            if (!type.IsAssignableFrom(typeof(TextAsset))) return null;
            string file = textExtensions.Select(e => Path.Combine(Application.dataPath, "Resources", path + e)).FirstOrDefault(File.Exists);
            return file == null ? null : TextAsset.FromFile(file);
        }

        static Object Placeholder(string path, Type type)
        {
            if (placeholders.TryGetValue((path, type), out Object asset) && asset != null) return asset;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            asset = type == typeof(GameObject) ? EngineHost.Asset(() => new GameObject(name)) : (Object)Activator.CreateInstance(type);
            asset.name = name;
            return placeholders[(path, type)] = asset;
        }
    }

    public sealed class TextAsset : Object
    {
        public string text { get; private set; }

        /// <summary>Host: a TextAsset holding a file's text, named after the file, as the editor imports it.</summary>
        public static TextAsset FromFile(string path)
        {
            return new TextAsset { name = Path.GetFileNameWithoutExtension(path), text = File.ReadAllText(path) };
        }
    }
}
