// Stand-in for UnityEngine's Renderer, SkinnedMeshRenderer, Material, Shader, Texture, Texture2D, RenderTexture and
// TextMesh: the values that scripts set, kept; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material shared;
        bool ownsMaterial;

        public bool enabled = true;

        public Material sharedMaterial
        {
            get { return shared; }
            set { shared = value; ownsMaterial = false; }
        }

        /// <summary>This renderer's own copy of its material, made the first time it is asked for, as in Unity.</summary>
        public Material material
        {
            get
            {
                if (!ownsMaterial && shared != null)
                {
                    shared = new Material(shared) { name = shared.name + " (Instance)" };
                    ownsMaterial = true;
                }
                return shared;
            }
        }

        // A copy shares the material until it asks for its own.
        internal override Component CloneFor(GameObject owner)
        {
            var copy = (Renderer)base.CloneFor(owner);
            copy.ownsMaterial = false;
            return copy;
        }
    }

    public class SkinnedMeshRenderer : Renderer { }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public Shader shader;
        public Vector2 mainTextureOffset;

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            mainTextureOffset = source.mainTextureOffset;
            properties = new Dictionary<string, object>(source.properties);
        }

        public Texture mainTexture
        {
            get { return properties.TryGetValue("_MainTex", out object t) ? (Texture)t : null; }
            set { properties["_MainTex"] = value; }
        }

        public void SetColor(string propertyName, Color color) { properties[propertyName] = color; }

        public void SetTexture(string propertyName, Texture texture) { properties[propertyName] = texture; }
    }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        Shader() { }

        /// <summary>The shader of this name; every name stands for a blank shader.</summary>
        public static Shader Find(string name)
        {
            if (!shaders.TryGetValue(name, out Shader s)) shaders[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class RenderTexture : Texture { }

    public sealed class TextMesh : Component
    {
        public string text = "";
    }
}
