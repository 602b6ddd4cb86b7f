// The scene table: the game's scenes built in code, the way the Unity scene files would hold them (those are not
// written): the game's objects with their scripts, the inspector values the code reads, and blank placeholders for
// the art and prefabs that the project does not hold.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static partial class Scenes
{
    static readonly Assembly[] assemblies = { typeof(MainUI).Assembly, typeof(GameObject).Assembly };

    /// <summary>The game's Assets folder: in the working folder, else beside the host's project.</summary>
    public static string AssetsFolder() { return ProjectFolder("Assets"); }

    /// <summary>A folder of the project (Assets, stubs/ContentServer): in the working folder, else beside the host's project.</summary>
    public static string ProjectFolder(string path)
    {
        for (string dir = Directory.GetCurrentDirectory(); dir != null; dir = Path.GetDirectoryName(dir))
            if (Directory.Exists(Path.Combine(dir, path))) return Path.Combine(dir, path);
        for (string dir = AppContext.BaseDirectory; dir != null; dir = Path.GetDirectoryName(dir))
            if (Directory.Exists(Path.Combine(dir, path))) return Path.Combine(dir, path);
        return Path.GetFullPath(path);
    }

    public static void Install()
    {
        EngineHost.Scenes = new[] { "Loading", "Demo", "Tools" };
        LayerMask.Names[8] = "Wall";
        LayerMask.Names[10] = "NGUI";
        LayerMask.Names[11] = "Pet";
        EngineHost.BuildScene = index =>
        {
            if (index == 0) Make(Loading);
            else if (index == 1) { Make(Demo()); DemoValues(); }
            else { Make(Tools); ToolsValues(); }
            Wire(EngineHost.SceneObjects());
        };
    }

    /// <summary>Builds the objects of a table and returns them. Each entry is "path: Component ... #Tag @layer
    /// ~clip", parents first: a leading '-' marks an object that the scene holds inactive, "(off)" after a script
    /// one that it holds disabled, and ~clip an animation clip of the object's Animation. A renderer comes with a
    /// blank material, as a scene's renderers do.</summary>
    static List<GameObject> Make(IEnumerable<string> table)
    {
        var made = new List<GameObject>();
        foreach (string entry in table)
        {
            string[] parts = entry.Split(':');
            string path = parts[0].Trim();
            bool inactive = path.StartsWith("-");
            path = path.TrimStart('-');
            int slash = path.LastIndexOf('/');
            var go = new GameObject(path.Substring(slash + 1));
            if (slash > 0)
            {
                string parent = path.Substring(0, slash);
                go.transform.parent = (made.FirstOrDefault(g => PathOf(g) == parent) ?? Object(parent)).transform;
            }
            foreach (string word in parts.Length > 1 ? parts[1].Split(' ', StringSplitOptions.RemoveEmptyEntries) : new string[0])
            {
                if (word[0] == '#') go.tag = word.Substring(1);
                else if (word[0] == '@') go.layer = int.Parse(word.Substring(1));
                else if (word[0] == '~') (go.GetComponent<Animation>() ?? go.AddComponent<Animation>()).AddClip(new AnimationClip(word.Substring(1), 1f), word.Substring(1));
                else if (word.EndsWith("(off)")) ((Behaviour)go.AddComponent(TypeOf(word.Substring(0, word.Length - 5)))).enabled = false;
                else if (go.AddComponent(TypeOf(word)) is Renderer renderer) renderer.sharedMaterial = new Material(Shader.Find("Diffuse"));
            }
            if (inactive) go.SetActive(false);
            made.Add(go);
        }
        return made;
    }

    /// <summary>A prefab: the objects of a table built as an asset, outside the scene.</summary>
    static GameObject Prefab(params string[] table)
    {
        return EngineHost.Asset(() =>
        {
            List<GameObject> made = Make(table);
            Wire(made);
            return made[0];
        });
    }

    static IEnumerable<string> Each(string format, int count)
    {
        return Enumerable.Range(1, count).Select(i => string.Format(format, i));
    }

    static Type TypeOf(string name)
    {
        return assemblies.Select(a => a.GetType(name) ?? a.GetType("UnityEngine." + name)).FirstOrDefault(t => t != null)
            ?? throw new ArgumentException("no type " + name);
    }

    /// <summary>A scene object by its path from the root.</summary>
    static GameObject Object(string path)
    {
        string[] names = path.Split('/', 2);
        GameObject root = EngineHost.SceneObjects().First(g => g.transform.parent == null && g.name == names[0]);
        return names.Length == 1 ? root : root.transform.Find(names[1]).gameObject;
    }

    /// <summary>The one script of this type in the scene, shown or hidden.</summary>
    static T Get<T>() where T : Component
    {
        return EngineHost.SceneObjects().Select(g => g.GetComponent<T>()).First(c => c != null);
    }

    /// <summary>Fills what the inspector would hold. A public reference that is still empty points at the object
    /// named after the field: under the script's object, else among the objects given, else the one object there
    /// that carries that component; else it gets a blank child of that name (a GameObject or an engine or plugin
    /// component), or a blank asset (art, sounds, prefabs typed Object): those are not in the project. The fields
    /// in Unset are the game's own state and stay empty. Serialized arrays and lists start empty.</summary>
    static void Wire(IEnumerable<GameObject> objects)
    {
        GameObject[] all = objects.ToArray();
        foreach (MonoBehaviour script in all.SelectMany(g => g.GetComponents<MonoBehaviour>()).ToArray())
            foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                Type type = field.FieldType;
                object current = field.GetValue(script);
                if (current is Object o ? o != null : current != null) continue;
                if (Unset.Contains(field.DeclaringType.Name + "." + field.Name)) continue;
                if (type.IsArray && type.GetArrayRank() == 1 || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                {
                    Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                    if (Serialized(element)) field.SetValue(script, type.IsArray ? Array.CreateInstance(element, 0) : Activator.CreateInstance(type));
                    continue;
                }
                if (!typeof(Object).IsAssignableFrom(type))
                {
                    if (OwnSerializable(type)) field.SetValue(script, Activator.CreateInstance(type));
                    continue;
                }
                bool isObject = type == typeof(GameObject) || type == typeof(Object);
                GameObject named = script.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).Concat(all)
                    .FirstOrDefault(g => g.name == field.Name && (isObject || g.GetComponent(type) != null));
                Object value;
                if (named != null) value = isObject ? named : named.GetComponent(type);
                else if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
                {
                    Component[] carriers = isObject ? new Component[0] : all.Select(g => g.GetComponent(type)).Where(c => c != null).ToArray();
                    if (carriers.Length == 1) value = carriers[0];
                    else if (type.Assembly == typeof(MainUI).Assembly) { Debug.LogWarning("scene: " + script.GetType().Name + "." + field.Name + " not wired"); continue; }
                    else
                    {
                        var child = new GameObject(field.Name);
                        child.transform.parent = script.transform;
                        value = isObject ? child : child.GetComponent(type) ?? child.AddComponent(type);
                    }
                }
                else value = Placeholder(type == typeof(Object) ? typeof(GameObject) : type, field.Name);
                field.SetValue(script, value);
            }
    }

    static bool Serialized(Type t)
    {
        return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
            || t.IsValueType && t.Namespace == "UnityEngine" || OwnSerializable(t);
    }

    static bool OwnSerializable(Type t) { return t.Assembly == typeof(MainUI).Assembly && t.IsClass && t.IsDefined(typeof(SerializableAttribute), false); }

    /// <summary>A blank asset of that kind, named after what refers to it.</summary>
    static Object Placeholder(Type type, string name)
    {
        return EngineHost.Asset(() =>
        {
            Object asset = type == typeof(GameObject) ? new GameObject(name)
                : type == typeof(AudioClip) ? new AudioClip(name, 1f)
                : type == typeof(Material) ? new Material(Shader.Find("Diffuse"))
                : (Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        });
    }

    /// <summary>The panels on the screen: the shown objects directly under the UI anchor.</summary>
    public static IEnumerable<GameObject> Panels()
    {
        GameObject anchor = EngineHost.SceneObjects().FirstOrDefault(g => PathOf(g) == UiAnchor);
        return anchor == null ? Enumerable.Empty<GameObject>()
            : anchor.transform.Cast<Transform>().Select(t => t.gameObject).Where(g => g.activeInHierarchy);
    }

    internal static string PathOf(GameObject g) { return g.transform.parent == null ? g.name : PathOf(g.transform.parent.gameObject) + "/" + g.name; }
}
