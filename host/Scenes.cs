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
    public static string AssetsFolder()
    {
        for (string dir = Directory.GetCurrentDirectory(); dir != null; dir = Path.GetDirectoryName(dir))
            if (Directory.Exists(Path.Combine(dir, "Assets"))) return Path.Combine(dir, "Assets");
        for (string dir = AppContext.BaseDirectory; dir != null; dir = Path.GetDirectoryName(dir))
            if (Directory.Exists(Path.Combine(dir, "Assets"))) return Path.Combine(dir, "Assets");
        return Path.GetFullPath("Assets");
    }

    public static void Install()
    {
        EngineHost.Scenes = new[] { "Loading", "Demo", "Tools" };
        EngineHost.BuildScene = index =>
        {
            if (index == 0) Make(Loading);
            else if (index == 1) { Make(Demo); DemoValues(); }
            else Make(Tools);
            Wire();
        };
    }

    /// <summary>Builds the objects of a table. Each entry is "path: Component Component #Tag @layer", parents
    /// first; a leading '-' marks an object that the scene holds inactive.</summary>
    static void Make(string[] table)
    {
        foreach (string entry in table)
        {
            string[] parts = entry.Split(':');
            string path = parts[0].Trim();
            bool inactive = path.StartsWith("-");
            path = path.TrimStart('-');
            int slash = path.LastIndexOf('/');
            var go = new GameObject(path.Substring(slash + 1));
            if (slash > 0) go.transform.parent = Object(path.Substring(0, slash)).transform;
            foreach (string word in parts.Length > 1 ? parts[1].Split(' ', StringSplitOptions.RemoveEmptyEntries) : new string[0])
            {
                if (word[0] == '#') go.tag = word.Substring(1);
                else if (word[0] == '@') go.layer = int.Parse(word.Substring(1));
                else go.AddComponent(TypeOf(word));
            }
            if (inactive) go.SetActive(false);
        }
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

    /// <summary>Points every public reference that is still empty at the object named after the field: under the
    /// script's object, else in the scene, else the one object that carries that component; what the scene does
    /// not hold becomes a blank placeholder (art and prefabs are not in the project).</summary>
    static void Wire()
    {
        GameObject[] scene = EngineHost.SceneObjects();
        foreach (MonoBehaviour script in scene.SelectMany(g => g.GetComponents<MonoBehaviour>()).ToArray())
            foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!typeof(Object).IsAssignableFrom(field.FieldType) || field.GetValue(script) as Object != null) continue;
                Type type = field.FieldType;
                GameObject named = script.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject)
                    .Concat(scene).FirstOrDefault(g => g.name == field.Name && (type == typeof(GameObject) || type == typeof(Object) || g.GetComponent(type) != null));
                Object value;
                if (named != null) value = type == typeof(GameObject) || type == typeof(Object) ? named : named.GetComponent(type);
                else if (typeof(Component).IsAssignableFrom(type))
                {
                    Component[] carriers = scene.Select(g => g.GetComponent(type)).Where(c => c != null).ToArray();
                    if (carriers.Length == 1) value = carriers[0];
                    else if (type.Assembly == typeof(MainUI).Assembly) { Debug.LogWarning("scene: " + script.GetType().Name + "." + field.Name + " not wired"); continue; }
                    else
                    {
                        var child = new GameObject(field.Name);
                        child.transform.parent = script.transform;
                        value = child.AddComponent(type);
                    }
                }
                else value = Placeholder(type == typeof(Object) ? typeof(GameObject) : type, field.Name);
                field.SetValue(script, value);
            }
    }

    /// <summary>A blank asset of that kind, named after what refers to it.</summary>
    static Object Placeholder(Type type, string name)
    {
        return EngineHost.Asset(() =>
        {
            Object asset = type == typeof(GameObject) ? new GameObject(name) : (Object)Activator.CreateInstance(type);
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

    static string PathOf(GameObject g) { return g.transform.parent == null ? g.name : PathOf(g.transform.parent.gameObject) + "/" + g.name; }
}
