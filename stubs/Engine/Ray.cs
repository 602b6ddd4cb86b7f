// Stand-in for UnityEngine.Ray (plain .NET, no engine).
using System.Globalization;

namespace UnityEngine
{
    public struct Ray
    {
        Vector3 dir;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }

        public Vector3 origin { get; set; }
        public Vector3 direction { get { return dir; } set { dir = value.normalized; } }

        public Vector3 GetPoint(float distance) { return origin + dir * distance; }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "Origin: {0}, Dir: {1}", origin, dir);
        }
    }
}
