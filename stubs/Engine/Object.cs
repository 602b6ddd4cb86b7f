// Stand-in for UnityEngine.Object: names, null after Destroy, Instantiate (deep copy of the hierarchy).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public string name
        {
            get { return this is Component c && c.gameObject != null ? c.gameObject.name : objectName; }
            set { if (this is Component c && c.gameObject != null) c.gameObject.name = value; else objectName = value; }
        }

        /// <summary>
        /// Unlike Unity's instance IDs, which are unique among live objects, this identity hash can
        /// repeat for two objects.
        /// </summary>
        public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

        public override int GetHashCode() { return GetInstanceID(); }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t) { if (obj != null) EngineHost.ScheduleDestroy(obj, t); }

        public static void DestroyImmediate(Object obj) { if (obj != null) EngineHost.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

        public static Object[] FindObjectsOfType(Type type)
        {
            return EngineHost.SceneObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components).Where(type.IsInstanceOfType).Cast<Object>().ToArray();
        }

        public static Object Instantiate(Object original) { return CloneOf(original, null, null); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return CloneOf(original, position, rotation);
        }

        static Object CloneOf(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original is Component c ? c.gameObject : original as GameObject;
            // A Material or other Object that is neither a GameObject nor a Component comes back
            // as the same instance here, where Unity makes a copy.
            if (source == null) return original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = EngineHost.CloneHierarchy(source, map);
            copy.name = source.name + "(Clone)";
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation.Value;
            }
            EngineHost.Activate(copy);
            return map[original];
        }

        // Copies the fields that Unity would serialize, pointing references inside the copied hierarchy at the copies.
        internal static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (value is Array array && !(value is string))
            {
                Array result = (Array)array.Clone();
                for (int i = 0; i < result.Length; i++) result.SetValue(Remap(result.GetValue(i), map), i);
                return result;
            }
            if (value is System.Collections.IList list && value.GetType().IsGenericType)
            {
                var result = (System.Collections.IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) result.Add(Remap(item, map));
                return result;
            }
            return value;
        }
    }
}
