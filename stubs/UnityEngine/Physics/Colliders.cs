// Part of the Unity engine stand-in: colliders (UnityEngine.Collider, BoxCollider, SphereCollider, CapsuleCollider, MeshCollider); shapes and bounds, no collision detection.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        private bool m_Enabled = true;
        private PhysicMaterial m_Material;
        private bool m_MaterialInstanced;
        private int m_InstancedFor;  // the instance copy belongs to this collider, not to a clone of it

        private bool Instanced => m_MaterialInstanced && m_InstancedFor == GetInstanceID();
        private void SetInstanced(bool value) { m_MaterialInstanced = value; m_InstancedFor = GetInstanceID(); }

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public bool isTrigger { get; set; }

        // Reading material gives this collider its own copy of the shared one, as Unity does.
        public PhysicMaterial material
        {
            get
            {
                if (m_Material == null) { m_Material = new PhysicMaterial("Default (Instance)"); SetInstanced(true); }
                else if (!Instanced)
                {
                    var src = m_Material;
                    m_Material = new PhysicMaterial(src.name + " (Instance)")
                    {
                        dynamicFriction = src.dynamicFriction, staticFriction = src.staticFriction, bounciness = src.bounciness,
                        frictionCombine = src.frictionCombine, bounceCombine = src.bounceCombine,
                    };
                    SetInstanced(true);
                }
                return m_Material;
            }
            set { m_Material = value; SetInstanced(true); }
        }

        // The material as set, shared or this collider's copy; null when none was set.
        public PhysicMaterial sharedMaterial => m_Material;

        // The shape's box in local space; empty for a bare collider.
        internal virtual Bounds LocalBounds => new Bounds(Vector3.zero, Vector3.zero);

        public Bounds bounds
        {
            get
            {
                var t = transform;
                if (t == null) return LocalBounds;
                if (!m_Enabled || gameObject == null || !gameObject.activeInHierarchy) return new Bounds(Vector3.zero, Vector3.zero);
                return WorldBounds.Of(LocalBounds, t);
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Bounds LocalBounds => new Bounds(center, size);
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        internal override Bounds LocalBounds => new Bounds(center, Vector3.one * (radius * 2f));
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;

        internal override Bounds LocalBounds
        {
            get
            {
                float d = radius * 2f, h = Math.Max(height, d);
                var size = new Vector3(d, d, d);
                size[Mathf.Clamp(direction, 0, 2)] = h;
                return new Bounds(center, size);
            }
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
        internal override Bounds LocalBounds => sharedMesh != null ? sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.zero);
    }
}
