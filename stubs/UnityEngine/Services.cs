// Stand-in of the engine's services and built-in components (not the engine): time, input,
// saved ints, resources, output, camera, 2D physics queries, renderers and audio, with no
// drawing and no sound.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// A fixed step in this stub, so Time.time is frames times 0.02; Unity measures each
        /// frame's real length.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float time => Engine.frame * deltaTime;
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
        /// <summary>
        /// Always 0 here, whatever the axis name, whereas Unity reads the named axis from the input
        /// settings.
        /// </summary>
        public static float GetAxisRaw(string axisName) => 0;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1080 by 1920 portrait screen, unlike Unity, which reports the actual display.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    public static class Application
    {
        /// <summary>A setting of the host: reachable unless it says otherwise.</summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Handheld
    {
        public static void Vibrate() => Debug.Log("vibrate");
    }

    /// <summary>Ints by key, kept as key=value lines in a plain file so that they carry over between runs.</summary>
    public static class PlayerPrefs
    {
        static string path;
        static Dictionary<string, int> values;

        /// <summary>The file: the setting PLAYERPREFS_FILE, else playerprefs.txt in the working folder.</summary>
        public static string FilePath
        {
            get => path ??= Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";
            set { path = value; values = null; }
        }

        static Dictionary<string, int> Values => values ??= File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key) => Values.TryGetValue(key, out var v) ? v : 0;

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            // The whole file is rewritten on every SetInt, whereas Unity keeps changes in memory
            // until PlayerPrefs.Save or quit.
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            Engine.resources.TryGetValue(path, out var found);
            return found as T ?? (found as GameObject)?.GetComponent<T>();
        }

        public static T[] LoadAll<T>(string path) where T : Object =>
            Engine.resources.Where(r => r.Key.StartsWith(path + "/")).Select(r => r.Value).OfType<T>().ToArray();
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public Color backgroundColor;

        /// <summary>
        /// Any camera found serves as main here; Unity takes an enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Object.FindObjectOfType<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * Screen.width / Screen.height,
                c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public virtual Bounds bounds => new Bounds(transform.position, new Vector3());

        internal bool Overlaps(Collider2D other)
        {
            Bounds a = bounds, b = other.bounds;
            return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
        public override Bounds bounds => new Bounds(transform.position + (Vector3)offset, size);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        /// <summary>The nearest active, enabled, solid box on the mask's layers that the ray meets within distance.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var nearest = new RaycastHit2D { distance = distance };
            // Only box colliders are tested and triggers are always skipped, while Unity checks
            // every 2D collider shape and by default hits triggers too.
            foreach (var box in Engine.Live<BoxCollider2D>().Where(b => b.enabled && !b.isTrigger && (layerMask & 1 << b.gameObject.layer) != 0))
            {
                Bounds b = box.bounds;
                float near = 0, far = nearest.distance;
                if (Slab(origin.x, direction.x, b.min.x, b.max.x, ref near, ref far) && Slab(origin.y, direction.y, b.min.y, b.max.y, ref near, ref far))
                {
                    nearest = new RaycastHit2D { collider = box, distance = near };
                }
            }
            return nearest;
        }

        /// <summary>Narrows [near, far] to where the ray is between min and max on one axis.</summary>
        static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(direction) < 1e-9f)
            {
                return origin >= min && origin <= max;
            }
            float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        /// <summary>Keeps the impulse as the velocity (mass 1); nothing more is simulated.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity = force;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        public void Play() => Debug.Log("particles: " + name);
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public void Play() => Debug.Log("sound: " + clip?.name);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>Switches at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
