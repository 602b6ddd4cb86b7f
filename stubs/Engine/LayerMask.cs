// Stand-in for UnityEngine.LayerMask: layer names to numbers (the project's Tags and Layers settings).
using System;

namespace UnityEngine
{
    public struct LayerMask
    {
        /// <summary>The layer names by number: Unity's built-in ones; the host names the project's own (8 to 31).</summary>
        public static readonly string[] Names = new string[32];

        static LayerMask()
        {
            Names[0] = "Default"; Names[1] = "TransparentFX"; Names[2] = "Ignore Raycast"; Names[4] = "Water";
        }

        public static int NameToLayer(string layerName)
        {
            return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(Names, layerName);
        }
    }
}
