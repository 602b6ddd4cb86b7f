// Stand-in for UnityEngine.AssetBundle: a bundle that WWW loaded from a local file. Its content is Unity's own format,
// which is not read: the main asset is a blank placeholder model named after the bundle.
namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        Object main;

        internal AssetBundle(string name) { this.name = name; }

        public Object mainAsset
        {
            get
            {
                if (destroyed) return null;
                return main ?? (main = EngineHost.Asset(() => new GameObject(name)));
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
