// Stand-in for the Unity engine: meshes and renderers. Nothing is drawn; the host reads them.
using System;

namespace UnityEngine
{
    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];

        public void Clear()
        {
            vertices = new Vector3[0];
            triangles = new int[0];
        }

        // Normals only serve lighting, which this stand-in does not draw.
        public void RecalculateNormals() { }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
        public Mesh sharedMesh { get => mesh; set => mesh = value; }
    }

    public class Material
    {
        internal Renderer owner;
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        Material instance;

        public bool enabled { get; set; } = true;

        /// <summary>This renderer's own material: a copied renderer makes its own on first use.</summary>
        public Material material
        {
            get
            {
                if (instance == null || instance.owner != this)
                    instance = new Material { owner = this, color = instance?.color ?? Color.white };
                return instance;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditModeAttribute : Attribute { }
}
