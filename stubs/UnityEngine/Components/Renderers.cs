// Part of the Unity engine stand-in: renderers (UnityEngine.Renderer, MeshRenderer, SkinnedMeshRenderer, TrailRenderer); nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private bool m_Enabled = true;
        private Material[] m_SharedMaterials = new Material[0];
        private bool[] m_Instanced = new bool[0];
        private int m_InstancedFor;  // instance copies belong to this renderer, not to a clone of it

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }

        public Material sharedMaterial
        {
            get => m_SharedMaterials.Length > 0 ? m_SharedMaterials[0] : null;
            set
            {
                if (m_SharedMaterials.Length == 0) sharedMaterials = new[] { value };
                else { m_SharedMaterials = (Material[])m_SharedMaterials.Clone(); m_SharedMaterials[0] = value; m_Instanced = new bool[m_SharedMaterials.Length]; }
            }
        }

        public Material[] sharedMaterials
        {
            get => (Material[])m_SharedMaterials.Clone();
            set
            {
                m_SharedMaterials = value == null ? new Material[0] : (Material[])value.Clone();
                m_Instanced = new bool[m_SharedMaterials.Length];
            }
        }

        // The first access makes this renderer's own copy of the shared material, as Unity does.
        public Material material
        {
            get
            {
                if (m_SharedMaterials.Length == 0)
                {
                    var m = new Material(Shader.Find("Diffuse")) { name = "Default-Material" };
                    if (owner != null && owner.isPlaceholder) m.mainTexture = (Texture2D)Resources.Placeholder(typeof(Texture2D), "");  // the absent art of placeholder content
                    sharedMaterials = new[] { m };
                }
                return InstanceAt(0);
            }
            set => sharedMaterial = value;
        }

        public Material[] materials
        {
            get
            {
                var result = new Material[m_SharedMaterials.Length];
                for (int i = 0; i < result.Length; i++) result[i] = InstanceAt(i);
                return result;
            }
            set => sharedMaterials = value;
        }

        private Material InstanceAt(int i)
        {
            if (m_Instanced.Length != m_SharedMaterials.Length || m_InstancedFor != GetInstanceID())
            {
                m_Instanced = new bool[m_SharedMaterials.Length];
                m_InstancedFor = GetInstanceID();
            }
            var m = m_SharedMaterials[i];
            if (m != null && !m_Instanced[i])
            {
                m_SharedMaterials = (Material[])m_SharedMaterials.Clone();
                m_Instanced = (bool[])m_Instanced.Clone();
                m = new Material(m) { name = m.name + " (Instance)" };
                m_SharedMaterials[i] = m;
                m_Instanced[i] = true;
            }
            return m;
        }

        protected virtual Mesh BoundsMesh => GetComponent<MeshFilter>()?.sharedMesh;

        // World-space box around the mesh (a point at the position when there is no mesh).
        public Bounds bounds
        {
            get
            {
                var t = transform;
                Mesh mesh = BoundsMesh;
                if (t == null) return new Bounds(Vector3.zero, Vector3.zero);
                if (mesh == null) return new Bounds(t.position, Vector3.zero);
                return WorldBounds.Of(mesh.bounds, t);
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        /// <summary>
        /// The box comes from the shared mesh's own bounds under this object's transform, so bones
        /// and the current pose change nothing, unlike Unity, whose skinned renderer bounds follow
        /// its localBounds and root bone.
        /// </summary>
        protected override Mesh BoundsMesh => sharedMesh;
    }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
    }

    internal static class WorldBounds
    {
        // The axis-aligned box around a local box's eight corners after the transform.
        internal static Bounds Of(Bounds local, Transform t)
        {
            Vector3 c = local.center, e = local.extents;
            Vector3 first = t.TransformPoint(c - e);
            var b = new Bounds(first, Vector3.zero);
            for (int i = 1; i < 8; i++)
            {
                var corner = new Vector3(c.x + ((i & 1) != 0 ? e.x : -e.x), c.y + ((i & 2) != 0 ? e.y : -e.y), c.z + ((i & 4) != 0 ? e.z : -e.z));
                b.Encapsulate(t.TransformPoint(corner));
            }
            return b;
        }
    }
}
