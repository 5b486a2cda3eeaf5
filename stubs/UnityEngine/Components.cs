// Stand-in for the Unity engine (UnityEngine): rendering-side components and assets (Renderer, Mesh, Camera, Light, Animation, TextMesh, Material, Texture...). Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] mats = new Material[0];
        bool instanced;
        public bool enabled { get; set; } = true;
        /// Stand-in: "visible" means enabled on an active object (no culling is done).
        public bool isVisible => enabled && gameObject.activeInHierarchy;
        public Material sharedMaterial
        {
            get => mats.Length > 0 ? mats[0] : null;
            set { if (mats.Length == 0) mats = new Material[1]; else mats = (Material[])mats.Clone(); mats[0] = value; instanced = false; }
        }
        public Material[] sharedMaterials { get => (Material[])mats.Clone(); set { mats = (Material[])(value ?? new Material[0]).Clone(); instanced = false; } }
        /// Like Unity: the first read makes this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                var shared = sharedMaterial;
                if (!instanced && shared != null) { sharedMaterial = new Material(shared) { name = shared.name + " (Instance)" }; instanced = true; }
                return sharedMaterial;
            }
            set { sharedMaterial = value; instanced = true; }
        }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public Transform[] bones { get; set; }
    }
    public sealed class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
    }

    public sealed class Mesh : Object
    {
        /// <summary>
        /// Unlike Unity, whose vertices, normals, uv, triangles, boneWeights and bindposes getters
        /// return copies, these return the stored arrays. Writing into an element changes the mesh
        /// here but not in Unity.
        /// </summary>
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public int[] triangles { get; set; } = new int[0];
        public BoneWeight[] boneWeights { get; set; } = new BoneWeight[0];
        public Matrix4x4[] bindposes { get; set; } = new Matrix4x4[0];
    }
    public struct BoneWeight
    {
        public float weight0 { get; set; }
        public int boneIndex0 { get; set; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public Material(Shader shader) { this.shader = shader; }
        /// A copy: same shader, colours, textures.
        public Material(Material source)
        {
            name = source.name; shader = source.shader; mainTextureOffset = source.mainTextureOffset;
            colors = new Dictionary<string, Color>(source.colors); textures = new Dictionary<string, Texture>(source.textures);
        }
        public Shader shader { get; set; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => textures.TryGetValue("_MainTex", out var t) ? t : null; set => SetTexture("_MainTex", value); }
        public Vector2 mainTextureOffset { get; set; }
        public void SetColor(string propertyName, Color color) => colors[propertyName] = color;
        /// <summary>
        /// GetColor is internal here, while Unity's Material.GetColor is public.
        /// </summary>
        internal Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out var c) ? c : Color.white;
        public void SetTexture(string propertyName, Texture texture) => textures[propertyName] = texture;
    }
    /// <summary>
    /// Shader.Find below never returns null, unlike Unity, which returns null for a shader name it
    /// cannot find.
    /// </summary>
    public sealed class Shader : Object
    {
        /// Any name gives a shader of that name.
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Texture : Object
    {
        public int width { get; internal set; }
        public int height { get; internal set; }
    }
    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// Stand-in: the image bytes as loaded (no decoding beyond the PNG/JPEG size).
        internal byte[] data;
        public bool LoadImage(byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0) return false;
            data = bytes;
            var (w, h) = ImageSize(bytes);
            if (w <= 0) { width = height = 8; return false; }   // Unity shows a small "?" texture for bad data
            width = w; height = h;
            return true;
        }
        internal static (int, int) ImageSize(byte[] b)
        {
            if (b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
                return ((b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19], (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23]);
            if (b.Length > 4 && b[0] == 0xFF && b[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < b.Length)
                {
                    if (b[i] != 0xFF) { i++; continue; }
                    byte marker = b[i + 1];
                    int len = (b[i + 2] << 8) | b[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                        return ((b[i + 7] << 8) | b[i + 8], (b[i + 5] << 8) | b[i + 6]);
                    i += 2 + len;
                }
            }
            return (0, 0);
        }
    }

    public class Camera : Behaviour
    {
        float? aspectSet;
        public float fieldOfView { get; set; } = 60f;
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; }
        public float depth { get; set; }
        /// <summary>
        /// nearClipPlane is a private constant here; in Unity it is a public, settable property
        /// whose default is 0.3.
        /// </summary>
        const float nearClipPlane = 0.3f;
        public float[] layerCullDistances { get; set; } = new float[32];
        /// Viewport rectangle, 0..1.
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public Rect pixelRect
        {
            get => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
            set => rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height);
        }
        public float aspect
        {
            get { if (aspectSet.HasValue) return aspectSet.Value; var p = pixelRect; return p.height > 0 ? p.width / p.height : 1f; }
            set => aspectSet = value;
        }

        /// The enabled camera tagged "MainCamera" on an active object.
        public static Camera main
        {
            get
            {
                foreach (var go in Engine.SceneObjects())
                    if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }

        Vector3 ToView(Vector3 world) => Quaternion.Inverse(transform.rotation) * (world - transform.position);
        Vector3 FromView(Vector3 view) => transform.position + transform.rotation * view;
        float TanHalf => (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = ToView(position);
            float nx, ny;
            if (orthographic) { nx = v.x / (orthographicSize * aspect); ny = v.y / orthographicSize; }
            else
            {
                float z = Math.Abs(v.z) < 1e-6f ? 1e-6f : v.z;
                nx = v.x / (z * TanHalf * aspect); ny = v.y / (z * TanHalf);
            }
            var p = pixelRect;
            return new Vector3(p.x + (nx + 1f) * 0.5f * p.width, p.y + (ny + 1f) * 0.5f * p.height, v.z);
        }

        /// z of the screen point is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var p = pixelRect;
            float nx = (position.x - p.x) / p.width * 2f - 1f, ny = (position.y - p.y) / p.height * 2f - 1f;
            if (orthographic) return FromView(new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, position.z));
            return FromView(new Vector3(nx * TanHalf * aspect * position.z, ny * TanHalf * position.z, position.z));
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            var p = pixelRect;
            float nx = (position.x - p.x) / p.width * 2f - 1f, ny = (position.y - p.y) / p.height * 2f - 1f;
            if (orthographic)
                return new Ray(FromView(new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, nearClipPlane)), transform.forward);
            Vector3 d = new Vector3(nx * TanHalf * aspect, ny * TanHalf, 1f);
            return new Ray(FromView(d * nearClipPlane), transform.rotation * d);
        }
    }

    /// <summary>
    /// Light and GUILayer have no members here, unlike Unity, where Light has colour, intensity,
    /// range and more.
    /// </summary>
    public sealed class Light : Behaviour { }
    public sealed class GUILayer : Behaviour { }

    public sealed class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        /// Stand-in: nothing is animated.
        public bool Play() => true;
        public bool Play(string animation) => true;
        /// A state per clip name (made on first use; clips are not known here).
        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out var s)) states[name] = s = new AnimationState { name = name };
                return s;
            }
        }
    }
    public sealed class AnimationState
    {
        public string name { get; internal set; }
        /// Stand-in: only stored (nothing is animated).
        public float time { get; set; }
    }

    public enum TextAnchor { MiddleLeft }
    public enum TextAlignment { Left }
    public sealed class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Font font { get; set; }
        public TextAnchor anchor { get; set; }
        public TextAlignment alignment { get; set; }
    }

    public class TextAsset : Object
    {
        internal byte[] data;
        public string text => data == null ? "" : System.Text.Encoding.UTF8.GetString(data);
    }
    public sealed class Font : Object { }
}
