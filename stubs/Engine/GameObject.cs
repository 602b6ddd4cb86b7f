// Stand-in for UnityEngine.GameObject: components, tag, layer, active state, Find.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool keepOnLoad;
        internal bool isAsset;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            AddInternal(new Transform());
            EngineHost.Register(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return activeSelfValue; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (!t.gameObject.activeSelfValue) return false;
                return !destroyed;
            }
        }

        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (activeSelfValue != value) EngineHost.ChangeActive(this, () => activeSelfValue = value);
        }

        public void SetActiveRecursively(bool state)
        {
            EngineHost.ChangeActive(this, () =>
            {
                foreach (Transform t in GetComponentsInChildren<Transform>(true)) t.gameObject.activeSelfValue = state;
            });
        }

        public bool CompareTag(string t) { return tag == t; }

        internal T AddInternal<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = AddInternal((Component)Activator.CreateInstance(type));
            // Only the first type a RequireComponent names is added here; Unity's attribute can
            // name up to three types and adds each one that is missing.
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            EngineHost.Added(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }

        public Component GetComponent(string type) { return components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type); }

        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>() { return transform.FindInChildren<T>(false).FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return transform.FindInChildren<T>(includeInactive); }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool found = false;
            foreach (var b in components.OfType<MonoBehaviour>().ToArray())
                found |= EngineHost.Call(b, methodName, value, true);
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public Animation animation { get { return GetComponent<Animation>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

        public static GameObject Find(string name)
        {
            string[] path = name.TrimStart('/').Split('/');
            foreach (GameObject g in EngineHost.SceneObjects())
            {
                if (g.name != path[0] || g.transform.parent != null && name.StartsWith("/") || !g.activeInHierarchy) continue;
                Transform found = path.Length == 1 ? g.transform : g.transform.Find(string.Join("/", path.Skip(1)));
                if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
            }
            return null;
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
