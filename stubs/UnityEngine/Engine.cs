// Stand-in for the Unity engine (not the engine): time, input, settings and the built-in
// components that the game's scripts use. No rendering, audio output or physics simulation.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        internal static bool mouseDown, mouseHeld, escape;

        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && escape;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum SystemLanguage
    {
        English = 10,
        Portuguese = 28
    }

    public static class Application
    {
        public static string persistentDataPath { get; internal set; }
        public static SystemLanguage systemLanguage => CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "pt" ? SystemLanguage.Portuguese : SystemLanguage.English;
        public static int targetFrameRate { get; set; } = -1;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; } = -2;
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => values[key] = value;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5;
        public float aspect { get; set; } = 16f / 9f;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        // Nothing is drawn, so no texture offset is kept.
        public void SetTextureOffset(string name, Vector2 value)
        {
        }
    }

    public class Renderer : Component
    {
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
        public Material sharedMaterial { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = new Color(1, 1, 1, 1);
        public bool flipX { get; set; }
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        public bool IsName(string name) => state == name;
    }

    public class Animator : Behaviour
    {
        string state;

        public float speed { get; set; } = 1;
        public void Play(string stateName) => state = stateName;
        // No animation runs, so its parameters are not kept.
        public void SetInteger(string name, int value)
        {
        }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public float time { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            time = 0;
            isPlaying = true;
        }

        public void Stop() => isPlaying = false;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1;
    }

    public enum ForceMode
    {
        Force = 0,
        Impulse = 1
    }

    public class Rigidbody : Component
    {
        // No physics runs here: forces are taken and have no effect.
        public void AddForce(Vector3 force, ForceMode mode)
        {
        }

        public void AddTorque(Vector3 torque, ForceMode mode)
        {
        }
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }
        public virtual Bounds bounds => new Bounds();
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);
        public override Bounds bounds => new Bounds { size = size };
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        public override Bounds bounds => new Bounds { size = new Vector3(2 * radius, 2 * radius) };
    }

    /// <summary>
    /// A collision as the engine hands it to OnCollisionEnter2D: the other object's collider.
    /// </summary>
    public class Collision2D
    {
        public Collision2D(Collider2D other)
        {
            collider = other;
        }

        public Collider2D collider { get; }
        public Transform transform => collider.transform;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
    }

    public static class Physics2D
    {
        /// <summary>
        /// The nearest enabled box collider on an active object of a layer in the mask that the
        /// ray meets within the distance.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            float length = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            Vector2 d = direction * (1 / length);
            RaycastHit2D hit = new RaycastHit2D();
            float nearest = float.MaxValue;
            foreach (BoxCollider2D box in Host.objects.Where(o => o.activeInHierarchy && (layerMask & (1 << o.layer)) != 0).SelectMany(o => o.components.OfType<BoxCollider2D>()).Where(b => b.enabled))
            {
                Vector2 centre = (Vector2)box.transform.position + box.offset;
                float enter = 0, exit = distance;
                if (!Slab(origin.x, d.x, centre.x - box.size.x / 2, centre.x + box.size.x / 2, ref enter, ref exit)) continue;
                if (!Slab(origin.y, d.y, centre.y - box.size.y / 2, centre.y + box.size.y / 2, ref enter, ref exit)) continue;
                if (enter < nearest)
                {
                    nearest = enter;
                    hit = new RaycastHit2D { collider = box, point = origin + d * enter };
                }
            }
            return hit;
        }

        static bool Slab(float from, float d, float min, float max, ref float enter, ref float exit)
        {
            if (d == 0) return from >= min && from <= max;
            float t1 = (min - from) / d, t2 = (max - from) / d;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return enter <= exit;
        }
    }
}
