// Stand-in for the Unity engine: cameras, renderers, meshes, materials, textures, particles,
// sound, animation and immediate-mode GUI. Nothing is drawn or heard; the objects hold the values
// the scripts set so they can be read back, and animations and particles only track play state.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        internal static readonly List<Camera> cameras = new List<Camera>();

        public Camera() => cameras.Add(this);

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main => cameras.FirstOrDefault(c => c && c.enabled && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera"));

        public static Camera[] allCameras => cameras.Where(c => c && c.enabled && c.gameObject.activeInHierarchy).ToArray();

        public static int allCamerasCount => allCameras.Length;

        public float depth { get; set; }

        public float fieldOfView { get; set; } = 60f;

        public float nearClipPlane { get; set; } = 0.3f;

        public float farClipPlane { get; set; } = 1000f;

        public int cullingMask { get; set; } = -1;

        public bool isOrthoGraphic { get; set; }

        /// <summary>Per-layer cull distances (32 layers); 0 means the far clip plane.</summary>
        public float[] layerCullDistances { get; set; } = new float[32];

        public float aspect => (float)Screen.width / Screen.height;

        /// <summary>A ray from the camera through a screen point, by the perspective of fieldOfView.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float x = (position.x / Screen.width * 2f - 1f) * tan * aspect;
            float y = (position.y / Screen.height * 2f - 1f) * tan;
            return new Ray(transform.position, transform.TransformDirection(new Vector3(x, y, 1f)));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformPoint(position);
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float z = local.z == 0f ? 1e-5f : local.z;
            return new Vector3((local.x / (z * tan * aspect) + 1f) * 0.5f * Screen.width, (local.y / (z * tan) + 1f) * 0.5f * Screen.height, local.z);
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }

        public virtual int height { get; set; }

        public FilterMode filterMode { get; set; }

        public TextureWrapMode wrapMode { get; set; }
    }

    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public enum FilterMode { Point, Bilinear, Trilinear }

    public enum TextureWrapMode { Repeat, Clamp }

    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;

        public Color GetPixel(int x, int y) => pixels[y * width + x];

        public void SetPixels(Color[] colors) => pixels = (Color[])colors.Clone();

        public Color[] GetPixels() => (Color[])pixels.Clone();

        public void SetPixels32(Color32[] colors) => pixels = Array.ConvertAll(colors, c => (Color)c);

        public void Apply() { }

        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
    }

    public class TextAsset : Object
    {
        public string text { get; set; } = "";

        public byte[] bytes => System.Text.Encoding.UTF8.GetBytes(text);
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public Material(Shader shader) => this.shader = shader;

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            foreach (var p in source.properties)
                properties[p.Key] = p.Value;
        }

        public Shader shader { get; set; }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }

        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }

        public Vector2 mainTextureScale { get; set; } = Vector2.one;

        public Vector2 mainTextureOffset { get; set; }

        public bool HasProperty(string propertyName) => properties.ContainsKey(propertyName);

        public void SetColor(string propertyName, Color color) => properties[propertyName] = color;

        public Color GetColor(string propertyName) => properties.TryGetValue(propertyName, out object v) && v is Color c ? c : Color.white;

        public void SetFloat(string propertyName, float value) => properties[propertyName] = value;

        public float GetFloat(string propertyName) => properties.TryGetValue(propertyName, out object v) && v is float f ? f : 0f;

        public void SetTexture(string propertyName, Texture texture) => properties[propertyName] = texture;

        public Texture GetTexture(string propertyName) => properties.TryGetValue(propertyName, out object v) ? v as Texture : null;
    }

    public class Mesh : Object
    {
        readonly List<int[]> submeshes = new List<int[]> { new int[0] };

        public Vector3[] vertices { get; set; } = new Vector3[0];

        public Vector3[] normals { get; set; } = new Vector3[0];

        public Vector4[] tangents { get; set; } = new Vector4[0];

        public Vector2[] uv { get; set; } = new Vector2[0];

        public Vector2[] uv2 { get; set; } = new Vector2[0];

        public Color[] colors { get; set; } = new Color[0];

        public int[] triangles { get => submeshes[0]; set => submeshes[0] = value; }

        public int vertexCount => vertices.Length;

        public int subMeshCount
        {
            get => submeshes.Count;
            set
            {
                while (submeshes.Count < value)
                    submeshes.Add(new int[0]);
                if (submeshes.Count > value)
                    submeshes.RemoveRange(value, submeshes.Count - value);
            }
        }

        public Bounds bounds { get; set; }

        public int[] GetTriangles(int submesh) => submeshes[submesh];

        public void SetTriangles(int[] triangles, int submesh) => submeshes[submesh] = triangles;

        public void Clear() => vertices = new Vector3[0];

        public void RecalculateNormals() { }

        /// <summary>Fits bounds around the vertices.</summary>
        public void RecalculateBounds()
        {
            if (vertices.Length == 0)
            {
                bounds = default;
                return;
            }
            var b = new Bounds(vertices[0], Vector3.zero);
            foreach (Vector3 v in vertices)
                b.Encapsulate(v);
            bounds = b;
        }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }

        public Mesh sharedMesh { get => mesh; set => mesh = value; }
    }

    public class Renderer : Component
    {
        Material[] materialList = new Material[0];

        public bool enabled { get; set; } = true;

        public bool castShadows { get; set; }

        public bool receiveShadows { get; set; }

        public bool isVisible => false;

        public Bounds bounds => new Bounds(transform.position, Vector3.zero);

        public Material[] sharedMaterials { get => materialList; set => materialList = value ?? new Material[0]; }

        public Material[] materials { get => materialList; set => sharedMaterials = value; }

        public Material sharedMaterial
        {
            get => materialList.Length > 0 ? materialList[0] : null;
            set => materialList = new[] { value };
        }

        public Material material { get => sharedMaterial; set => sharedMaterial = value; }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; }
    }

    public class LineRenderer : Renderer { }

    public class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;

        public float intensity { get; set; } = 1f;
    }

    public class Projector : Behaviour
    {
        public Material material { get; set; }

        public int ignoreLayers { get; set; }
    }

    /// <summary>Keeps its quality settings; draws nothing.</summary>
    public class Terrain : Behaviour
    {
        public float heightmapPixelError { get; set; } = 5f;

        public float basemapDistance { get; set; } = 1000f;

        public bool castShadows { get; set; } = true;

        public float detailObjectDensity { get; set; } = 1f;

        public float detailObjectDistance { get; set; } = 80f;

        public Material materialTemplate { get; set; }
    }

    public class Sprite : Object { }

    /// <summary>Tracks whether it plays; emits nothing.</summary>
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public bool isStopped => !isPlaying;

        public bool isPaused { get; private set; }

        public Color startColor { get; set; } = Color.white;

        public float startSize { get; set; } = 1f;

        public float startSpeed { get; set; } = 5f;

        public float duration { get; set; } = 5f;

        public bool loop { get; set; } = true;

        public float emissionRate { get; set; } = 10f;

        public bool enableEmission { get; set; } = true;

        public float playbackSpeed { get; set; } = 1f;

        public int particleCount => 0;

        /// <summary>Alive while playing (it emits nothing, so no particle outlives a stop).</summary>
        public bool IsAlive(bool withChildren)
        {
            if (isPlaying)
                return true;
            if (withChildren)
                foreach (ParticleSystem child in GetComponentsInChildren<ParticleSystem>())
                    if (child != this && child.isPlaying)
                        return true;
            return false;
        }

        public void Play() => Play(true);

        public void Play(bool withChildren)
        {
            isPlaying = true;
            isPaused = false;
            if (withChildren)
                foreach (ParticleSystem child in GetComponentsInChildren<ParticleSystem>())
                    if (child != this)
                        child.Play(false);
        }

        public void Stop() => Stop(true);

        public void Stop(bool withChildren)
        {
            isPlaying = false;
            if (withChildren)
                foreach (ParticleSystem child in GetComponentsInChildren<ParticleSystem>())
                    if (child != this)
                        child.Stop(false);
        }

        public void Pause() => isPaused = true;

        public void Clear() { }

        public void Clear(bool withChildren) { }

        public void Emit(int count) { }

        public void Simulate(float t) { }

        public void Simulate(float t, bool withChildren) { }

        public void Simulate(float t, bool withChildren, bool restart) { }
    }

    public class AudioClip : Object
    {
        public float length => 0f;
    }

    /// <summary>Silent: tracks play state only.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1f;

        public float pitch { get; set; } = 1f;

        public bool loop { get; set; }

        public bool mute { get; set; }

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = clip != null;

        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip clip) { }
    }

    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }

    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public class AnimationClip : Object
    {
        public float length { get; set; }

        public WrapMode wrapMode { get; set; }
    }

    public class AnimationState
    {
        public string name { get; set; }

        public AnimationClip clip { get; set; }

        public bool enabled { get; set; }

        public float time { get; set; }

        public float normalizedTime { get; set; }

        public float speed { get; set; } = 1f;

        public float weight { get; set; }

        public float length => clip != null ? clip.length : 0f;

        public WrapMode wrapMode { get; set; }
    }

    /// <summary>Holds named clips; Play marks a clip playing until its length has passed.</summary>
    public class Animation : Behaviour, IEnumerable<AnimationState>
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        float endTime = -1f;

        public AnimationClip clip { get; set; }

        public bool playAutomatically { get; set; } = true;

        public WrapMode wrapMode { get; set; }

        public bool isPlaying => states.Any(s => s.enabled) && (Time.time < endTime || wrapMode == WrapMode.Loop);

        public AnimationState this[string name] => states.FirstOrDefault(s => s.name == name);

        public void AddClip(AnimationClip clip, string newName) => states.Add(new AnimationState { name = newName, clip = clip, wrapMode = clip.wrapMode });

        public AnimationClip GetClip(string name) => this[name]?.clip;

        public int GetClipCount() => states.Count;

        public bool IsPlaying(string name) => isPlaying && this[name] != null && this[name].enabled;

        public bool Play() => clip != null && Play(clip.name);

        public bool Play(PlayMode mode) => Play();

        public bool Play(string animation) => Play(animation, PlayMode.StopSameLayer);

        public bool Play(string animation, PlayMode mode)
        {
            AnimationState state = this[animation];
            if (state == null)
                return false;
            foreach (AnimationState s in states)
                s.enabled = false;
            state.enabled = true;
            state.time = 0f;
            endTime = Time.time + state.length;
            return true;
        }

        public void Stop()
        {
            foreach (AnimationState s in states)
                s.enabled = false;
        }

        /// <summary>Puts every animation back to its start.</summary>
        public void Rewind()
        {
            foreach (AnimationState s in states)
                s.time = 0f;
        }

        public void Stop(string name)
        {
            if (this[name] != null)
                this[name].enabled = false;
        }

        public void Sample() { }

        public IEnumerator<AnimationState> GetEnumerator() => states.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime;
        public float length;
    }

    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { }

        public void Update(float deltaTime) { }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => default;

        public void SetTrigger(string name) { }

        public void SetBool(string name, bool value) { }

        public void SetFloat(string name, float value) { }
    }

    public class GUIStyle
    {
        public GUIStyle() { }

        public GUIStyle(GUIStyle other) { }

        public int fontSize { get; set; }
    }

    public class GUIContent
    {
        public GUIContent(string text) => this.text = text;

        public string text { get; set; }
    }

    /// <summary>Immediate-mode GUI: nothing is drawn.</summary>
    public static class GUI
    {
        public static int depth { get; set; }

        public static Color color { get; set; } = Color.white;

        public static void DrawTexture(Rect position, Texture image) { }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { }

        public static void Label(Rect position, string text) { }

        public static void Label(Rect position, string text, GUIStyle style) { }

        public static bool Button(Rect position, string text) => false;
    }

    public static class GUILayout
    {
        public static void Label(string text, params object[] options) { }

        public static void Label(string text, GUIStyle style, params object[] options) { }
    }

    /// <summary>Editor gizmos: nothing is drawn.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        public static void DrawSphere(Vector3 center, float radius) { }

        public static void DrawWireSphere(Vector3 center, float radius) { }

        public static void DrawWireCube(Vector3 center, Vector3 size) { }

        public static void DrawCube(Vector3 center, Vector3 size) { }

        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
