// Stand-in for UnityEngine.AndroidJavaClass/AndroidJavaObject: a static call on a Java class name goes to the
// stand-in in stubs/Android that carries that name in [JavaClass]; an unknown name answers the default value.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class JavaClassAttribute : Attribute
    {
        public readonly string Name;
        public JavaClassAttribute(string name) { Name = name; }
    }

    public class AndroidJavaObject : IDisposable
    {
        internal object value;
        /// <summary>
        /// Dispose releases nothing here, unlike Unity, where it frees the Java reference.
        /// </summary>
        public void Dispose() { }

        /// <summary>
        /// Only logs the call, where Unity runs the Java instance method.
        /// </summary>
        public void Call(string methodName, params object[] args) { Debug.Log("Java call " + methodName + " on " + value); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        static readonly List<(GameObject target, string method, string message)> queued = new List<(GameObject, string, string)>();
        readonly Type type;

        /// <summary>The scene object whose script made the latest Java call: the Java side answers to it.</summary>
        public static GameObject Caller { get; private set; }

        public AndroidJavaClass(string className)
        {
            type = typeof(AndroidJavaClass).Assembly.GetTypes()
                .FirstOrDefault(t => t.GetCustomAttribute<JavaClassAttribute>()?.Name == className);
            // An unknown class name only logs a warning here, where Unity throws.
            if (type == null) Debug.LogWarning("AndroidJavaClass " + className + " has no stand-in");
        }

        public void CallStatic(string methodName, params object[] args) { Invoke(methodName, args); }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            object result = Invoke(methodName, args);
            return result == null ? default(T) : (T)result;
        }

        public T GetStatic<T>(string fieldName)
        {
            object result = type?.GetField(fieldName, BindingFlags.Public | BindingFlags.Static)?.GetValue(null);
            if (typeof(T) == typeof(AndroidJavaObject) && !(result is AndroidJavaObject)) result = new AndroidJavaObject { value = result };
            return result == null ? default(T) : (T)result;
        }

        object Invoke(string methodName, object[] args)
        {
            if (EngineHost.Current != null) Caller = EngineHost.Current.gameObject;
            // Picks the first public static method with this name and argument count, ignoring
            // argument types, where Unity matches the Java signature.
            MethodInfo m = type?.GetMethods(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length);
            if (m == null)
            {
                if (type != null) Debug.LogWarning(type.Name + " has no " + methodName + "/" + args.Length);
                return null;
            }
            return m.Invoke(null, args);
        }

        /// <summary>UnitySendMessage: delivered as SendMessage to the object in the next frame.</summary>
        public static void UnitySendMessage(GameObject target, string methodName, string message)
        {
            queued.Add((target, methodName, message));
        }

        internal static void Deliver()
        {
            var now = queued.ToArray();
            queued.Clear();
            foreach (var q in now)
                if (q.target != null) q.target.SendMessage(q.method, q.message, SendMessageOptions.DontRequireReceiver);
        }
    }
}
