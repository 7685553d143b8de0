// Stand-in for the Unity engine's rendering, audio and effect components. Nothing is drawn or played:
// each keeps the state the scripts set and read (sizes, bounds, colours, what plays).
using System;

namespace UnityEngine
{
    /// <summary>Orthographic, looking along +z.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public Color backgroundColor;
        /// <summary>
        /// Returns whatever camera Engine.Find gives, where Unity returns the first enabled camera
        /// tagged MainCamera.
        /// </summary>
        public static Camera main => (Camera)Engine.Find(typeof(Camera));

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float pixelsPerUnit = Screen.height / (2 * orthographicSize);
            return new Vector3(v.x * pixelsPerUnit + Screen.width / 2f, v.y * pixelsPerUnit + Screen.height / 2f, v.z);
        }
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { }
    }

    public class Sprite : Object
    {
        public Rect rect;
        public float pixelsPerUnit;
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));

        /// <summary>
        /// Texture and pivot are dropped, so bounds stay centred on the sprite's origin; Unity
        /// offsets a sprite's bounds by its pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) =>
            new Sprite { rect = rect, pixelsPerUnit = pixelsPerUnit };
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool enabled = true;

        /// <summary>World axis-aligned bounds: the sprite's size times the world scale, turned, at the world position.</summary>
        public Bounds bounds
        {
            get
            {
                var e = sprite == null ? Vector3.zero : Vector3.Scale(sprite.bounds.size, transform.lossyScale) * .5f;
                var r = transform.rotation;
                Vector3 x = r * new Vector3(e.x, 0, 0), y = r * new Vector3(0, e.y, 0), z = r * new Vector3(0, 0, e.z);
                var extents = new Vector3(Math.Abs(x.x) + Math.Abs(y.x) + Math.Abs(z.x), Math.Abs(x.y) + Math.Abs(y.y) + Math.Abs(z.y), Math.Abs(x.z) + Math.Abs(y.z) + Math.Abs(z.z));
                return new Bounds(transform.position, extents * 2);
            }
        }
    }

    public class ParticleSystem : Component
    {
        public void Play() { }
        public void Stop() { }
    }

    public class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip { name = name };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>The clip last played once.</summary>
        public AudioClip lastPlayedOnce { get; private set; }
        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip oneShot) => lastPlayedOnce = oneShot;
    }

    public class Rigidbody2D : Component { }

    public static class GUI
    {
        public static Color color = Color.white;
        public static int depth;
        public static void DrawTexture(Rect position, Texture2D image) { }
    }
}
