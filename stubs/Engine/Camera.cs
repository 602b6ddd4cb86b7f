// Stand-in for UnityEngine.Camera: a pinhole camera at its transform, looking along its forward axis, with a
// vertical field of view over the whole Screen. Nothing is rendered; it maps world points and screen points.
using System;
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        /// <summary>The layers the camera sees, a bit each.</summary>
        public int cullingMask = -1;

        /// <summary>The first enabled camera tagged "MainCamera" among the active objects.</summary>
        public static Camera main
        {
            get { return Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); }
        }

        public static Camera mainCamera { get { return main; } }

        float TanHalf { get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
        static float Aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>(0,0) bottom left to (1,1) top right; z is the distance in front of the camera.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(0.5f + 0.5f * p.x / (p.z * TanHalf * Aspect), 0.5f + 0.5f * p.y / (p.z * TanHalf), p.z);
        }

        /// <summary>In pixels from the bottom left; z is the distance in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        /// <summary>The ray from the camera through a screen point: it meets what WorldToScreenPoint put there.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float x = (2f * position.x / Screen.width - 1f) * TanHalf * Aspect;
            float y = (2f * position.y / Screen.height - 1f) * TanHalf;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
        }
    }
}
