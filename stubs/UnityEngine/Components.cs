// Stand-in for the engine's assets and built-in components (no rendering, physics or audio): they hold their state; audio prints.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= width || y >= height) return;
            pixels ??= new Color[width * height];
            pixels[y * width + x] = color;
        }

        public void Apply() { }

        /// <summary>
        /// Accepts only PNG and just takes width and height from its header, leaving no pixel data,
        /// whereas Unity's LoadImage also takes JPG and decodes the pixels into the texture.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            static int BE(byte[] b, int i) => b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3];
            width = BE(data, 16);
            height = BE(data, 20);
            pixels = null;
            return true;
        }
    }

    public class Sprite : Object
    {
        internal Sprite() { }
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), name = !texture ? "" : texture.name != "" ? texture.name : texture.width + "x" + texture.height };
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        /// <summary>
        /// Takes the first enabled camera whatever its tag, whereas Unity's Camera.main only gives
        /// a camera tagged MainCamera.
        /// </summary>
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled);
    }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType;
        public float gravityScale = 1;
        public Vector2 velocity;
        public bool isKinematic
        {
            get => bodyType == RigidbodyType2D.Kinematic;
            set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic;
        }
    }

    public class Collider2D : Behaviour { }
    public class Collision2D { }
    public class Animator : Behaviour { }

    public class Renderer : Component
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) => Console.WriteLine("PlayOneShot: " + (clip ? clip.name : "null"));
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type[] types;
        public RequireComponent(Type a, Type b = null, Type c = null) { types = new[] { a, b, c }; }
    }
}
