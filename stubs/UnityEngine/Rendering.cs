// Plain stand-in of the Unity engine's rendering types (nothing is drawn) written for this project; not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material(Shader shader) { name = shader.name; }
        public Material(Material source) { name = source.name; colors = new Dictionary<string, Color>(source.colors); }

        public Color GetColor(string property) => colors.TryGetValue(property, out Color c) ? c : default;
        public void SetColor(string property, Color value) => colors[property] = value;
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        Material own; // not serialised, so a copy made by Instantiate makes its own on first read

        // The renderer's own copy of sharedMaterial, made on first read; a material set here is used as it is.
        public Material material
        {
            get
            {
                if (own == null || own != sharedMaterial) sharedMaterial = own = new Material(sharedMaterial);
                return own;
            }
            set => sharedMaterial = own = value;
        }
    }

    public class MeshRenderer : Renderer { }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public Color GetPixel(int x, int y) => pixels[y * width + x];
        public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;
    }

    // As in Unity, vertices and triangles are copied on each get and set, so a copied Mesh never shares them.
    public class Mesh : Object
    {
        Vector3[] verts = new Vector3[0];
        int[] tris = new int[0];

        public Vector3[] vertices { get => (Vector3[])verts.Clone(); set => verts = (Vector3[])value.Clone(); }
        public int[] triangles { get => (int[])tris.Clone(); set => tris = (int[])value.Clone(); }
    }

    // mesh and sharedMesh are the same mesh here (Unity's mesh getter would copy a shared one).
    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
    }

    public struct LOD
    {
        public float screenRelativeTransitionHeight;
    }

    public class LODGroup : Component
    {
        [SerializeField] LOD[] lods = new LOD[0];

        public LOD[] GetLODs() => (LOD[])lods.Clone();
        public void SetLODs(LOD[] value) => lods = (LOD[])value.Clone();
    }

    public class Animator : Behaviour
    {
        // Host side: the state last given to Play.
        public string state { get; private set; }
        public void Play(string stateName) => state = stateName;
    }

    public class ParticleSystem : Component
    {
        bool playing = true; // plays on awake

        public void Stop() => playing = false;

        // Alive until Stop(); with children, also while any child's particle system is alive.
        public bool IsAlive(bool withChildren = true)
        {
            if (playing) return true;
            if (withChildren)
                for (int i = 0; i < transform.childCount; i++)
                {
                    ParticleSystem p = transform.GetChild(i).GetComponent<ParticleSystem>();
                    if (p != null && p.IsAlive(true)) return true;
                }
            return false;
        }
    }

    public class Gradient { }

    public enum PrimitiveType { Cube }

    public partial class GameObject
    {
        // Every primitive is the unit cube here: 8 corners, 12 triangles, a BoxCollider of size 1.
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var go = new GameObject(type.ToString());
            var mesh = new Mesh();
            var v = new Vector3[8];
            for (int i = 0; i < 8; i++) v[i] = new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f);
            mesh.vertices = v;
            mesh.triangles = new[] { 0, 2, 1, 1, 2, 3, 4, 5, 6, 5, 7, 6, 0, 1, 4, 1, 5, 4, 2, 6, 3, 3, 6, 7, 0, 4, 2, 2, 4, 6, 1, 3, 5, 3, 7, 5 };
            go.AddComponent<MeshFilter>().sharedMesh = mesh;
            go.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard")) { name = "Default-Material" };
            go.AddComponent<BoxCollider>();
            return go;
        }
    }
}
