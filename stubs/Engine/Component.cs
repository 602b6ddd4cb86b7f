// Stand-in for UnityEngine.Component and Behaviour: the link to the GameObject and its shortcuts.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Unity's Component also has SendMessageUpwards, BroadcastMessage and GetComponentInParent,
    /// which this stub lacks.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public Component GetComponent(string type) { return gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public bool CompareTag(string t) { return gameObject.CompareTag(t); }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            gameObject.SendMessage(methodName, value, options);
        }

        public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, null, options); }

        public Animation animation { get { return gameObject.animation; } }
        public Collider collider { get { return gameObject.collider; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }
        public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody>(); } }
        public bool active { get { return gameObject.active; } set { gameObject.active = value; } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        // Engine components copy their whole state; scripts copy what Unity serializes (see MonoBehaviour).
        internal virtual Component CloneFor(GameObject owner) { var c = (Component)MemberwiseClone(); c.gameObject = owner; return c; }

        internal virtual void Remapped(System.Collections.Generic.Dictionary<Object, Object> map) { }
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;

        public bool enabled
        {
            get { return enabledValue; }
            set { if (enabledValue != value) { enabledValue = value; EngineHost.EnabledChanged(this); } }
        }
    }
}
