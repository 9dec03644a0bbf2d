// Part of the Unity engine stand-in: UnityEngine.Material and Shader; properties are kept by name.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        private Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
        /// <summary>
        /// Floats and vectors are only ever copied. Unlike Unity's Material, this stub has no
        /// SetFloat, GetFloat or SetVector to read or write them.
        /// </summary>
        private Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        private Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();
        private Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();
        private Dictionary<string, Vector2> m_Scales = new Dictionary<string, Vector2>();

        public Material(Shader shader) { this.shader = shader; name = ""; }

        public Material(Material source)
        {
            CopyPropertiesFromMaterial(source);
            shader = source.shader;
            name = source.name;
            renderQueue = source.renderQueue;
        }

        public Shader shader { get; set; }
        /// <summary>
        /// A fixed 2000 whatever the shader. In Unity the getter gives the shader's own queue, such
        /// as 3000 for a transparent shader, until a value is set.
        /// </summary>
        public int renderQueue { get; set; } = 2000;

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }
        public Vector2 mainTextureScale { get => GetTextureScale("_MainTex"); set => SetTextureScale("_MainTex", value); }

        // An unset colour reads as white, as the usual shaders' default.
        public Color GetColor(string propertyName) => m_Colors.TryGetValue(propertyName, out var c) ? c : Color.white;
        public void SetColor(string propertyName, Color value) => m_Colors[propertyName] = value;
        public Texture GetTexture(string propertyName) => m_Textures.TryGetValue(propertyName, out var t) ? t : null;
        public void SetTexture(string propertyName, Texture value) => m_Textures[propertyName] = value;
        public Vector2 GetTextureOffset(string propertyName) => m_Offsets.TryGetValue(propertyName, out var v) ? v : Vector2.zero;
        public void SetTextureOffset(string propertyName, Vector2 offset) => m_Offsets[propertyName] = offset;
        public Vector2 GetTextureScale(string propertyName) => m_Scales.TryGetValue(propertyName, out var v) ? v : Vector2.one;
        public void SetTextureScale(string propertyName, Vector2 scale) => m_Scales[propertyName] = scale;

        public void CopyPropertiesFromMaterial(Material mat)
        {
            m_Colors = new Dictionary<string, Color>(mat.m_Colors);
            m_Textures = new Dictionary<string, Texture>(mat.m_Textures);
            m_Floats = new Dictionary<string, float>(mat.m_Floats);
            m_Vectors = new Dictionary<string, Vector4>(mat.m_Vectors);
            m_Offsets = new Dictionary<string, Vector2>(mat.m_Offsets);
            m_Scales = new Dictionary<string, Vector2>(mat.m_Scales);
        }

        internal override Object CloneAsset()
        {
            var copy = (Material)base.CloneAsset();
            copy.CopyPropertiesFromMaterial(this);
            return copy;
        }
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

        private Shader(string shaderName) { name = shaderName; }

        // Every shader name is known: the stand-in has no shader files to miss.
        public static Shader Find(string name)
        {
            if (name == null) return null;
            lock (s_Shaders)
            {
                if (!s_Shaders.TryGetValue(name, out var s)) s_Shaders[name] = s = new Shader(name);
                return s;
            }
        }
    }
}
