// Stand-in for UnityEngine.Bounds (plain .NET, no engine).
namespace UnityEngine
{
    /// <summary>
    /// Unity's Encapsulate, Expand, SetMinMax and ClosestPoint have no counterpart here.
    /// </summary>
    public struct Bounds
    {
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }

        public Vector3 center { get; set; }
        public Vector3 extents { get; set; }
        public Vector3 size { get { return extents * 2f; } set { extents = value * 0.5f; } }
        /// <summary>
        /// min and max are read-only here, unlike Unity, where setting either moves that corner and
        /// keeps the other.
        /// </summary>
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }

        public bool Contains(Vector3 p)
        {
            Vector3 lo = min, hi = max;
            return p.x >= lo.x && p.x <= hi.x && p.y >= lo.y && p.y <= hi.y && p.z >= lo.z && p.z <= hi.z;
        }

        public bool Intersects(Bounds o)
        {
            Vector3 lo = min, hi = max, olo = o.min, ohi = o.max;
            return lo.x <= ohi.x && hi.x >= olo.x && lo.y <= ohi.y && hi.y >= olo.y && lo.z <= ohi.z && hi.z >= olo.z;
        }

        // Slab test. distance is where the ray enters the box (negative if the origin is inside).
        public bool IntersectRay(Ray ray, out float distance)
        {
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            Vector3 o = ray.origin, d = ray.direction, lo = min, hi = max;
            distance = 0f;
            if (!Slab(o.x, d.x, lo.x, hi.x, ref tmin, ref tmax)) return false;
            if (!Slab(o.y, d.y, lo.y, hi.y, ref tmin, ref tmax)) return false;
            if (!Slab(o.z, d.z, lo.z, hi.z, ref tmin, ref tmax)) return false;
            if (tmax < 0f) return false;
            distance = tmin;
            return true;
        }

        static bool Slab(float o, float d, float lo, float hi, ref float tmin, ref float tmax)
        {
            if (d == 0f) return o >= lo && o <= hi;
            float t1 = (lo - o) / d, t2 = (hi - o) / d;
            if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
            if (t1 > tmin) tmin = t1;
            if (t2 < tmax) tmax = t2;
            return tmin <= tmax;
        }

        public override string ToString() { return "Center: " + center + ", Extents: " + extents; }
    }
}
