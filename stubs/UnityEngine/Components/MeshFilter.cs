// Part of the Unity engine stand-in: UnityEngine.MeshFilter, the mesh of an object.
namespace UnityEngine
{
    public class MeshFilter : Component
    {
        private Mesh m_SharedMesh;
        private bool m_Instanced;
        private int m_InstancedFor;  // the instance copy belongs to this filter, not to a clone of it

        private bool Instanced => m_Instanced && m_InstancedFor == GetInstanceID();
        private void SetInstanced(bool value) { m_Instanced = value; m_InstancedFor = GetInstanceID(); }

        public Mesh sharedMesh
        {
            get => m_SharedMesh;
            set { m_SharedMesh = value; SetInstanced(false); }
        }

        // Reading mesh gives this filter its own copy of the shared mesh, as Unity does.
        public Mesh mesh
        {
            get
            {
                if (m_SharedMesh == null) { m_SharedMesh = new Mesh(); SetInstanced(true); }
                else if (!Instanced)
                {
                    var copy = new Mesh();
                    copy.CopyFrom(m_SharedMesh);
                    copy.name = m_SharedMesh.name + " Instance";
                    m_SharedMesh = copy;
                    SetInstanced(true);
                }
                return m_SharedMesh;
            }
            set { m_SharedMesh = value; SetInstanced(true); }
        }
    }
}
