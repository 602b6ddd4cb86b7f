// Stand-in for UnityEngine.Transform: the hierarchy, local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Transform : Component, IEnumerable
    {
        Transform parentValue;
        List<Transform> children = new List<Transform>();

        /// <summary>
        /// These are fields here, not properties as in Unity, so a part such as localPosition.x can
        /// be assigned directly, which Unity does not compile.
        /// </summary>
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentValue; }
            // World position and rotation are kept, but localScale stays as it was, so lossyScale
            // follows the new parent; Unity's parent setter also adjusts the local scale to keep
            // the world scale.
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentValue?.children.Remove(this);
                parentValue = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Transform root { get { return parentValue == null ? this : parentValue.root; } }
        public int childCount { get { return children.Count; } }
        public int GetChildCount() { return children.Count; }
        public Transform GetChild(int index) { return children[index]; }
        internal Transform[] GetChildren() { return children.ToArray(); }
        /// <summary>
        /// Walks a copy of the children taken when enumeration starts, so reparenting inside a
        /// foreach neither skips nor repeats a child; Unity's enumerator reads the live child list
        /// by index.
        /// </summary>
        public IEnumerator GetEnumerator() { return GetChildren().GetEnumerator(); }

        public Vector3 lossyScale
        {
            get { return parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return parentValue == null ? localPosition : parentValue.TransformPoint(localPosition); }
            set { localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
            set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, local = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
        }

        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position += relativeTo == Space.World ? translation : TransformDirection(translation);
        }

        public void Rotate(Vector3 eulerAngles, Space relativeTo = Space.Self)
        {
            Quaternion q = Quaternion.Euler(eulerAngles);
            if (relativeTo == Space.Self) localRotation = localRotation * q;
            else rotation = q * rotation;
        }

        public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public void RotateAroundLocal(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }

        public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }

        public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 d = worldPosition - position;
            if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp);
        }

        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public Transform FindChild(string name) { return Find(name); }

        internal T[] FindInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !gameObject.activeInHierarchy) return;
            found.AddRange(gameObject.components.Where(c => !c.destroyed).OfType<T>());
            foreach (Transform c in children.ToArray()) c.Collect(found, includeInactive);
        }

        internal override Component CloneFor(GameObject owner) { throw new System.InvalidOperationException(); }
    }

    public enum Space { World, Self }
}
