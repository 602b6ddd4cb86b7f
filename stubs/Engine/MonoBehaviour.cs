// Stand-in for UnityEngine.MonoBehaviour: coroutines, Invoke, and the copy that Instantiate makes of a script.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enableSent;

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            MethodInfo m = EngineHost.FindMethod(GetType(), methodName, value != null);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            return EngineHost.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(string methodName) { EngineHost.StopCoroutines(this, methodName); }

        public void StopAllCoroutines() { EngineHost.StopCoroutines(this, null); }

        public void Invoke(string methodName, float time) { EngineHost.AddInvoke(this, methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineHost.AddInvoke(this, methodName, time, repeatRate); }

        public void CancelInvoke() { EngineHost.CancelInvoke(this, null); }

        public void CancelInvoke(string methodName) { EngineHost.CancelInvoke(this, methodName); }

        public static void print(object message) { Debug.Log(message); }

        internal override Component CloneFor(GameObject owner)
        {
            var copy = (MonoBehaviour)Activator.CreateInstance(GetType());
            copy.gameObject = owner;
            copy.enabled = enabled;
            foreach (FieldInfo f in SerializedFields(GetType())) f.SetValue(copy, f.GetValue(this));
            return copy;
        }

        internal override void Remapped(System.Collections.Generic.Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(GetType())) f.SetValue(this, Remap(f.GetValue(this), map));
        }

        static FieldInfo[] SerializedFields(Type type)
        {
            // Only public fields are copied; Unity's Instantiate also copies private fields marked
            // SerializeField and skips public ones marked NonSerialized.
            return type.GetFields(BindingFlags.Instance | BindingFlags.Public)
                .Where(f => f.DeclaringType.IsSubclassOf(typeof(MonoBehaviour)) && !f.IsInitOnly).ToArray();
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly System.Collections.Generic.Stack<IEnumerator> stack = new System.Collections.Generic.Stack<IEnumerator>();
        internal object waitingFor;
        internal float resumeAt;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        /// <summary>
        /// Unity's RequireComponent also takes two or three types; this stub takes one.
        /// </summary>
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}
