// Stand-in for the Unity engine (UnityEngine): rendering, audio, animation, particles, physics
// and UI components as data holders with the members the game touches. Nothing is drawn, played
// or simulated; rigidbodies keep their velocity and the forces added.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        public void SetFloat(int id, float value) { floats[id] = value; }
    }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>
        /// Copies no pixels; Unity fills the texture from the active render target.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        /// <summary>
        /// Does nothing; Unity uploads the pixel changes to the GPU.
        /// </summary>
        public void Apply() { }

        /// <summary>A blank image of the texture's size as PNG.</summary>
        public byte[] EncodeToPNG()
        {
            // Every pixel byte is zero whatever was drawn, so the image is transparent black;
            // Unity encodes the texture's real pixels.
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
            {
                var row = new byte[1 + width * 4];
                for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var ihdr = new byte[13];
            BigEndian(ihdr, 0, width);
            BigEndian(ihdr, 4, height);
            ihdr[8] = 8;
            ihdr[9] = 6;
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        /// <summary>Reads the size of a PNG file; null when the bytes are not a PNG.</summary>
        public static Texture2D FromPng(byte[] data)
        {
            if (data.Length < 24 || data[0] != 137 || data[1] != 80) return null;
            return new Texture2D(ReadBigEndian(data, 16), ReadBigEndian(data, 20));
        }

        static void BigEndian(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
        static int ReadBigEndian(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8];
            BigEndian(head, 0, data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            uint crc = 0xffffffff;
            foreach (var b in head.Skip(4).Concat(data))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
            }
            var tail = new byte[4];
            BigEndian(tail, 0, (int)~crc);
            s.Write(tail, 0, 4);
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, name = texture.name };
        }
    }

    public class AudioClip : Object { }

    public class TextAsset : Object
    {
        public string text;
        public override string ToString() { return text; }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
        public int sortingLayerID;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public Vector2 size = new Vector2(1, 1);
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public static Camera main
        {
            get
            {
                var g = PlayerLoop.objects.FirstOrDefault(o => o.tag == "MainCamera" && o.activeInHierarchy);
                return g == null ? null : g.GetComponent<Camera>();
            }
        }
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
    }

    public class Animation : Behaviour
    {
        /// <summary>
        /// Plays nothing and always returns true; Unity returns false when there is no default
        /// clip.
        /// </summary>
        public bool Play() { return true; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public struct MinMaxCurve
    {
        public float constantMax;
        public MinMaxCurve(float value) { constantMax = value; }
        public static implicit operator MinMaxCurve(float value) { return new MinMaxCurve(value); }
    }

    public class ParticleSystem : Component
    {
        public struct MainModule
        {
            internal ParticleSystem system;
            public MinMaxCurve startSpeed { get { return system.startSpeed; } set { system.startSpeed = value; } }
        }

        public struct EmissionModule
        {
            internal ParticleSystem system;
            public MinMaxCurve rateOverTime { get { return system.rateOverTime; } set { system.rateOverTime = value; } }
        }

        public MinMaxCurve startSpeed = 5;
        public MinMaxCurve rateOverTime = 10;
        public bool isPlaying;

        public MainModule main { get { return new MainModule { system = this }; } }
        public EmissionModule emission { get { return new EmissionModule { system = this }; } }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public enum ForceMode { Force, Acceleration }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float maxAngularVelocity = 7;
        public Vector3 force;
        public Vector3 torque;
        /// <summary>
        /// Forces are only summed, never cleared or turned into velocity, unlike Unity's physics
        /// step.
        /// </summary>
        public void AddForce(Vector3 f) { force += f; }
        /// <summary>
        /// The mode is ignored and the torque is summed unrotated, where Unity treats it as local
        /// to the body.
        /// </summary>
        public void AddRelativeTorque(Vector3 t, ForceMode mode) { torque += t; }
    }

    [Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public Vector2 force;
        public RigidbodyConstraints2D constraints;
        public void AddForce(Vector2 f) { force += f; }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public virtual Bounds bounds { get { return new Bounds(transform.position + (Vector3)offset, Vector3.zero); } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                // Rotation is ignored, so a turned box keeps its unturned extents; Unity's bounds
                // enclose the rotated box.
                return new Bounds(transform.position + (Vector3)offset, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
            }
        }
    }

    public class Collision2D
    {
        public Vector2 relativeVelocity;
    }

    public class Joint2D : Behaviour { }

    public class Collider : Behaviour { }

    public static class Physics2D
    {
        /// <summary>The first collider on the mask's layers whose bounds reach the circle.</summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            // Colliders are tested as axis-aligned bounds, a bare Collider2D as a point, and
            // disabled ones still count; Unity tests real shapes and skips disabled colliders.
            foreach (var g in PlayerLoop.objects.Where(o => o.activeInHierarchy && (layerMask & (1 << o.layer)) != 0))
            {
                foreach (var c in g.GetComponents<Collider2D>())
                {
                    Bounds b = c.bounds;
                    float dx = Math.Max(Math.Max(b.min.x - point.x, point.x - b.max.x), 0);
                    float dy = Math.Max(Math.Max(b.min.y - point.y, point.y - b.max.y), 0);
                    if (dx * dx + dy * dy <= radius * radius) return c;
                }
            }
            return null;
        }
    }
}

namespace UnityEngine.UI
{
    public class MaskableGraphic : Behaviour
    {
        public Color color = Color.white;
        public Material material;
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
}

namespace UnityEngine.Playables
{
}

namespace Unity.Entities
{
    using UnityEngine;

    /// <summary>The loop makes one of each subclass and calls OnUpdate every frame.</summary>
    public abstract class ComponentSystem
    {
        protected abstract void OnUpdate();

        internal void Update() { OnUpdate(); }

        /// <summary>One T for each active object that has a component for each of T's fields.</summary>
        protected IEnumerable<T> GetEntities<T>() where T : struct
        {
            var fields = typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            foreach (var g in PlayerLoop.objects.Where(o => o.activeInHierarchy).ToList())
            {
                object entity = default(T);
                bool all = true;
                foreach (var f in fields)
                {
                    Component c = g.GetComponent(f.FieldType);
                    if (c == null) { all = false; break; }
                    f.SetValue(entity, c);
                }
                if (all) yield return (T)entity;
            }
        }
    }
}
