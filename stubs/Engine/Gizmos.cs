// Stand-in for UnityEngine.Gizmos: gizmos are drawn only in the editor's scene view, which the player has not.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static void DrawIcon(Vector3 center, string name) { }
    }
}
