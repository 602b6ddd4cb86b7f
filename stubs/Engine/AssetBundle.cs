// Stand-in for UnityEngine.AssetBundle: a bundle that WWW loaded from a local file. Its content is Unity's own format,
// which is not read: the main asset is a copy of what the host registered for the bundle's name (the model it stands
// for), else a blank placeholder model named after the bundle.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        static readonly Dictionary<string, Object> contents = new Dictionary<string, Object>();

        Object main;

        internal AssetBundle(string name) { this.name = name; }

        /// <summary>Host: what the bundle of this name holds as its main asset.</summary>
        public static void Register(string name, Object asset) { contents[name] = asset; }

        public Object mainAsset
        {
            get
            {
                if (destroyed) return null;
                return main ?? (main = EngineHost.Asset(() =>
                {
                    Object asset = contents.TryGetValue(name, out Object held) && held != null ? Instantiate(held) : new GameObject();
                    asset.name = name;
                    return asset;
                }));
            }
        }

        // The bundle is gone; with true, so are the assets loaded from it (scene copies stay).
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects && main != null) DestroyImmediate(main);
            main = null;
            destroyed = true;
        }
    }
}
