// Part of the Unity engine stand-in: UnityEngine.Mesh, vertex and triangle data with computed bounds and normals.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        private Vector3[] m_Vertices = new Vector3[0];
        private Vector3[] m_Normals = new Vector3[0];
        private Vector4[] m_Tangents = new Vector4[0];
        private Vector2[] m_Uv = new Vector2[0];
        private Vector2[] m_Uv2 = new Vector2[0];
        private Color[] m_Colors = new Color[0];
        private int[][] m_SubMeshes = { new int[0] };
        private int[][] m_Strips = { null };
        private Bounds m_Bounds;

        public Mesh() { name = ""; }

        private static T[] Copy<T>(T[] a) => a == null ? new T[0] : (T[])a.Clone();

        public Vector3[] vertices
        {
            get => Copy(m_Vertices);
            set { m_Vertices = Copy(value); RecalculateBounds(); }
        }
        public int vertexCount => m_Vertices.Length;
        public Vector3[] normals { get => Copy(m_Normals); set => m_Normals = Copy(value); }
        public Vector2[] uv { get => Copy(m_Uv); set => m_Uv = Copy(value); }
        public Color[] colors { get => Copy(m_Colors); set => m_Colors = Copy(value); }
        public Bounds bounds { get => m_Bounds; set => m_Bounds = value; }

        public int subMeshCount
        {
            get => m_SubMeshes.Length;
            set
            {
                if (value < 0) throw new ArgumentException("subMeshCount must be non-negative");
                int old = m_SubMeshes.Length;
                Array.Resize(ref m_SubMeshes, value);
                Array.Resize(ref m_Strips, value);
                for (int i = old; i < value; i++) m_SubMeshes[i] = new int[0];
            }
        }

        // All sub-meshes' triangles as one list; setting it makes a single sub-mesh.
        public int[] triangles
        {
            get
            {
                var all = new List<int>();
                foreach (var s in m_SubMeshes) all.AddRange(s);
                return all.ToArray();
            }
            set
            {
                m_SubMeshes = new[] { Copy(value) };
                m_Strips = new int[][] { null };
                RecalculateBounds();
            }
        }

        public void SetTriangles(int[] triangles, int submesh)
        {
            int i = CheckSub(submesh);
            m_SubMeshes[i] = Copy(triangles);
            m_Strips[i] = null;
        }

        // A strip is kept as given and turned into triangles (every other one flipped to keep the winding).
        public void SetTriangleStrip(int[] triangles, int submesh)
        {
            int s = CheckSub(submesh);
            var strip = Copy(triangles);
            var list = new List<int>();
            for (int i = 0; i + 2 < strip.Length; i++)
            {
                int a = strip[i], b = strip[i + 1], c = strip[i + 2];
                if (a == b || b == c || a == c) continue;
                if ((i & 1) == 0) { list.Add(a); list.Add(b); list.Add(c); }
                else { list.Add(b); list.Add(a); list.Add(c); }
            }
            m_SubMeshes[s] = list.ToArray();
            m_Strips[s] = strip;
        }

        public int[] GetTriangleStrip(int submesh)
        {
            int s = CheckSub(submesh);
            return m_Strips[s] != null ? Copy(m_Strips[s]) : Copy(m_SubMeshes[s]);
        }

        private int CheckSub(int submesh)
        {
            if (submesh < 0 || submesh >= m_SubMeshes.Length)
                throw new IndexOutOfRangeException("Failed getting triangles. Submesh index is out of bounds.");
            return submesh;
        }

        public void Clear() => Clear(true);

        /// <summary>
        /// The flag is ignored. In Unity it only chooses whether the vertex attribute layout
        /// survives, which this stub does not model, so both forms empty every array and leave one
        /// empty sub-mesh.
        /// </summary>
        public void Clear(bool keepVertexLayout)
        {
            m_Vertices = new Vector3[0];
            m_Normals = new Vector3[0];
            m_Tangents = new Vector4[0];
            m_Uv = new Vector2[0];
            m_Uv2 = new Vector2[0];
            m_Colors = new Color[0];
            m_SubMeshes = new[] { new int[0] };
            m_Strips = new int[][] { null };
            m_Bounds = new Bounds();
        }

        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0) { m_Bounds = new Bounds(); return; }
            Vector3 lo = m_Vertices[0], hi = m_Vertices[0];
            foreach (var v in m_Vertices) { lo = Vector3.Min(lo, v); hi = Vector3.Max(hi, v); }
            var b = new Bounds();
            b.SetMinMax(lo, hi);
            m_Bounds = b;
        }

        // Area-weighted average of the face normals around each vertex.
        public void RecalculateNormals()
        {
            var n = new Vector3[m_Vertices.Length];
            foreach (var tris in m_SubMeshes)
                for (int i = 0; i + 2 < tris.Length; i += 3)
                {
                    int a = tris[i], b = tris[i + 1], c = tris[i + 2];
                    if (a >= n.Length || b >= n.Length || c >= n.Length) continue;
                    Vector3 face = Vector3.Cross(m_Vertices[b] - m_Vertices[a], m_Vertices[c] - m_Vertices[a]);
                    n[a] += face; n[b] += face; n[c] += face;
                }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            m_Normals = n;
        }

        internal void CopyFrom(Mesh src)
        {
            m_Vertices = Copy(src.m_Vertices);
            m_Normals = Copy(src.m_Normals);
            m_Tangents = Copy(src.m_Tangents);
            m_Uv = Copy(src.m_Uv);
            m_Uv2 = Copy(src.m_Uv2);
            m_Colors = Copy(src.m_Colors);
            m_SubMeshes = Array.ConvertAll(src.m_SubMeshes, Copy);
            m_Strips = Array.ConvertAll(src.m_Strips, s => s == null ? null : Copy(s));
            m_Bounds = src.m_Bounds;
        }

        internal override Object CloneAsset()
        {
            var copy = (Mesh)base.CloneAsset();
            copy.CopyFrom(this);
            return copy;
        }

        // The mesh of a primitive: a unit cube (other primitives as their unit-sized box).
        internal static Mesh Primitive(PrimitiveType type)
        {
            var m = new Mesh { name = type.ToString() };
            Vector3 h = type switch
            {
                PrimitiveType.Plane => new Vector3(5f, 0f, 5f),
                PrimitiveType.Quad => new Vector3(0.5f, 0.5f, 0f),
                PrimitiveType.Capsule => new Vector3(0.5f, 1f, 0.5f),
                PrimitiveType.Cylinder => new Vector3(0.5f, 1f, 0.5f),
                _ => new Vector3(0.5f, 0.5f, 0.5f),
            };
            // Eight shared corners give vertexCount 8 and 12 triangles, with averaged normals
            // pointing out diagonally. Unity's cube has 24 vertices with one flat normal per face,
            // and its other primitives are real spheres, capsules, cylinders, planes and quads
            // rather than boxes.
            var v = new Vector3[8];
            for (int i = 0; i < 8; i++) v[i] = new Vector3((i & 1) != 0 ? h.x : -h.x, (i & 2) != 0 ? h.y : -h.y, (i & 4) != 0 ? h.z : -h.z);
            m.vertices = v;
            // Built-in meshes carry texture coordinates, one per vertex: the vertex's corner on the x and y (z for a plane) sides.
            var uv = new Vector2[8];
            for (int i = 0; i < 8; i++) uv[i] = new Vector2((i & 1) != 0 ? 1f : 0f, (i & (h.y != 0f ? 2 : 4)) != 0 ? 1f : 0f);
            m.uv = uv;
            m.triangles = new[] { 0, 2, 1, 1, 2, 3, 4, 5, 6, 5, 7, 6, 0, 1, 4, 1, 5, 4, 2, 6, 3, 3, 6, 7, 0, 4, 2, 2, 4, 6, 1, 3, 5, 3, 7, 5 };
            m.RecalculateNormals();
            return m;
        }
    }
}
