// Stand-in for the Unity engine: rendering, audio, animation and GUI components. They hold the state the
// game sets and reads; nothing is drawn or played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Components only keep the values the game sets: drawing, mesh work and GUI input do nothing,
    /// and audio, animation and particle states are worked out from the clock when read.
    /// </summary>
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class RenderTexture : Texture { public RenderTexture(int width, int height, int depth) { } }
    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here, unlike Unity, which returns null for a shader it
        /// cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }
    public class Material : Object
    {
        readonly Dictionary<string, object> m_props = new Dictionary<string, object>();
        public Material(Shader shader) { this.shader = shader; }
        /// <summary>
        /// Only the shader, color and main texture are copied, not the values set by name; Unity's
        /// copy takes every property of the source.
        /// </summary>
        public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; }
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureOffset { get; set; }
        public void SetColor(string name, Color value) { m_props[name] = value; if (name == "_Color") color = value; }
        public void SetFloat(string name, float value) { m_props[name] = value; }
        public void SetTextureOffset(string name, Vector2 value) { m_props[name + "_ST_offset"] = value; if (name == "_MainTex") mainTextureOffset = value; }
        public void SetTextureScale(string name, Vector2 value) { m_props[name + "_ST_scale"] = value; }
    }

    public class Renderer : Component
    {
        Material m_material;
        public bool enabled { get; set; } = true;
        public bool castShadows { get; set; }
        public bool receiveShadows { get; set; }
        public Material sharedMaterial { get; set; }
        /// <summary>Like the engine: the first read gives this renderer its own copy of the shared material.</summary>
        public Material material
        {
            get
            {
                if (m_material == null) m_material = sharedMaterial != null ? new Material(sharedMaterial) : new Material((Shader)null);
                return m_material;
            }
            set { m_material = value; sharedMaterial = value; }
        }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { public Transform[] bones { get; set; } = new Transform[0]; }
    public class LineRenderer : Renderer
    {
        readonly Dictionary<int, Vector3> m_points = new Dictionary<int, Vector3>();
        public void SetPosition(int index, Vector3 position) { m_points[index] = position; }
        /// <summary>
        /// Both widths are ignored here; Unity sets the line's start and end width.
        /// </summary>
        public void SetWidth(float start, float end) { }
    }
    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; }
        public Vector2[] uv { get; set; }
        public int[] triangles { get; set; }
        public void RecalculateBounds() { }
        public void RecalculateNormals() { }
        public void Optimize() { }
    }
    public class MeshFilter : Component { public Mesh mesh { get; set; } }

    public class Camera : Behaviour
    {
        public static Camera main { get { return FindWithTag("MainCamera"); } }
        public static Camera mainCamera { get { return main; } }
        public static Camera[] allCameras { get { return FindObjectsOfType<Camera>(); } }
        static Camera FindWithTag(string tag)
        {
            GameObject go = GameObject.FindGameObjectWithTag(tag);
            return go != null ? go.GetComponent<Camera>() : null;
        }
        public float orthographicSize { get; set; } = 5f;
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public float pixelWidth { get { return Screen.width * rect.width; } }
        public float pixelHeight { get { return Screen.height * rect.height; } }
        public float GetScreenWidth() { return Screen.width; }
        public float GetScreenHeight() { return Screen.height; }
        public RenderTexture targetTexture { get; set; }
    }

    public class AudioClip : Object { public float length { get; set; } }
    public class AudioBehaviour : Behaviour { }
    public class AudioSource : AudioBehaviour
    {
        [field: SerializeField] public AudioClip clip { get; set; }
        [field: SerializeField] public bool loop { get; set; }
        [field: SerializeField] public float volume { get; set; } = 1f;
        // A clip that does not loop plays for its length (a blank clip's is 0) and then stops.
        bool m_playing;
        float m_end;
        public bool isPlaying { get { return m_playing && (loop || Time.realtimeSinceStartup < m_end); } }
        public void Play() { m_playing = clip != null; m_end = Time.realtimeSinceStartup + (clip != null ? clip.length : 0f); }
        public void Pause() { m_playing = false; }
        public void Stop() { m_playing = false; }
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public class Motion : Object { }
    public class AnimationClip : Motion { public float length { get; set; } = 1f; }
    public class AnimationState
    {
        public float length { get; set; }
        public float speed { get; set; } = 1f;
    }
    /// <summary>Plays named clips by time: a clip stops playing once its length has passed (unless it loops).</summary>
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();
        float m_endTime;
        bool m_playing;
        [field: SerializeField] public AnimationClip clip { get; set; }
        public WrapMode wrapMode { get; set; }
        public bool isPlaying
        {
            get { return m_playing && (wrapMode == WrapMode.Loop || Time.time < m_endTime); }
            set { m_playing = value; }
        }
        public AnimationState this[string name]
        {
            // An unknown name gets a new state one second long, unlike Unity, which returns null
            // for a clip it does not have.
            get { AnimationState s; if (!m_states.TryGetValue(name, out s)) m_states[name] = s = new AnimationState { length = 1f }; return s; }
        }
        public void AddClip(AnimationClip clip, string newName) { m_states[newName] = new AnimationState { length = clip != null ? clip.length : 1f }; }
        public bool Play() { return Play(clip != null ? clip.name : "", PlayMode.StopSameLayer); }
        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
        public bool Play(string animation, PlayMode mode)
        {
            AnimationState s = this[animation];
            m_playing = true;
            m_endTime = Time.time + s.length / Math.Max(Math.Abs(s.speed), 0.0001f);
            return true;
        }
        public void Rewind() { }
        public void Rewind(string name) { }
        public void Stop() { m_playing = false; }
        /// <summary>
        /// The name is ignored and whatever is playing stops, whereas Unity stops only the named
        /// clip.
        /// </summary>
        public void Stop(string name) { m_playing = false; }
    }

    /// <summary>Emits for its duration once played; nothing is drawn.</summary>
    public class ParticleSystem : Component
    {
        float m_startedAt = -1f;
        public float duration { get; set; } = 1f;
        public float startLifetime { get; set; } = 1f;
        public float startSize { get; set; } = 1f;
        public float time { get { return m_startedAt < 0f ? 0f : Math.Min(Time.time - m_startedAt, duration); } }
        public void Play() { m_startedAt = Time.time; }
        public void Play(bool withChildren) { Play(); }
        public void Stop() { m_startedAt = -1f; }
        public void Stop(bool withChildren) { Stop(); }
        public bool IsAlive() { return m_startedAt >= 0f && Time.time - m_startedAt < duration + startLifetime; }
        public bool IsAlive(bool withChildren) { return IsAlive(); }
    }

    public class GUIElement : Behaviour { }
    public class GUIText : GUIElement { public string text { get; set; } = ""; }
    public class GUITexture : GUIElement { }
    public static class GUI
    {
        /// <summary>
        /// Always false here; Unity returns true on the frame the button is clicked.
        /// </summary>
        public static bool Button(Rect position, string text) { return false; }
    }
    public static class GUILayout
    {
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
        public static bool Button(string text) { return false; }
        public static void Label(string text) { }
    }
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
        public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text); } }
    }
}
