// A plain stand-in for the Unity engine: input, time, logging, scenes, physics, rendering and gizmos.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha1 = 49,
        Alpha2 = 50,
        A = 97,
        D = 100,
        E = 101,
        F = 102,
        Q = 113,
        RightArrow = 275,
        LeftArrow = 276,
        Insert = 277
    }

    public static class Input
    {
        internal static HashSet<KeyCode> _down = new HashSet<KeyCode>();

        internal static HashSet<KeyCode> _held = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => _down.Contains(key);

        /// <summary>
        /// "Horizontal" is -1, 0 or 1 from the held arrows and A/D; other axes are 0.
        /// </summary>
        public static float GetAxisRaw(string axisName)
        {
            if (axisName != "Horizontal")
            {
                return 0;
            }

            var right = _held.Contains(KeyCode.RightArrow) || _held.Contains(KeyCode.D) ? 1 : 0;
            var left = _held.Contains(KeyCode.LeftArrow) || _held.Contains(KeyCode.A) ? 1 : 0;
            return right - left;
        }
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1;

        public static float deltaTime => Engine.FrameTime * timeScale;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class Sprite : Object
    {
    }

    public class Camera : Component
    {
        private const float PixelHeight = 1080;

        [field: SerializeField]
        public float orthographicSize { get; set; } = 5;

        [field: SerializeField]
        public float aspect { get; set; } = 16f / 9;

        /// <summary>
        /// Orthographic: pixels from the bottom left of a screen 1080 pixels high.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var perUnit = PixelHeight / (2 * orthographicSize);
            var offset = position - transform.position;
            return new Vector3(offset.x * perUnit + PixelHeight * aspect / 2, offset.y * perUnit + PixelHeight / 2, offset.z);
        }
    }

    public class Renderer : Component
    {
        private readonly MaterialPropertyBlock _block = new MaterialPropertyBlock();

        [field: SerializeField]
        public int sortingOrder { get; set; }

        public void GetPropertyBlock(MaterialPropertyBlock properties) => properties.CopyFrom(_block);

        public void SetPropertyBlock(MaterialPropertyBlock properties) => _block.CopyFrom(properties);
    }

    public class SpriteRenderer : Renderer
    {
        [field: SerializeField]
        public bool flipX { get; set; }
    }

    public class MaterialPropertyBlock
    {
        private readonly Dictionary<int, float> _floats = new Dictionary<int, float>();

        public void SetFloat(int nameID, float value) => _floats[nameID] = value;

        public float GetFloat(int nameID) => _floats.TryGetValue(nameID, out var value) ? value : 0;

        internal void CopyFrom(MaterialPropertyBlock other)
        {
            _floats.Clear();
            foreach (var pair in other._floats)
            {
                _floats[pair.Key] = pair.Value;
            }
        }
    }

    public static class Shader
    {
        private static readonly Dictionary<string, int> _ids = new Dictionary<string, int>();

        public static int PropertyToID(string name)
        {
            if (!_ids.TryGetValue(name, out var id))
            {
                _ids[name] = id = _ids.Count + 1;
            }

            return id;
        }
    }

    /// <summary>
    /// Keeps its bools and the state it last played; it animates nothing.
    /// </summary>
    public class Animator : Component
    {
        private readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();

        private string _state;

        public void SetBool(string name, bool value) => _bools[name] = value;

        public bool GetBool(string name) => _bools.TryGetValue(name, out var value) && value;

        public void Play(string stateName) => _state = stateName;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(_state);
    }

    public struct AnimatorStateInfo
    {
        private readonly string _name;

        internal AnimatorStateInfo(string name)
        {
            _name = name;
        }

        public bool IsName(string name) => name == _name;
    }

    public class Collider2D : Component
    {
    }

    /// <summary>
    /// A box of the given size centred on its transform.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        [field: SerializeField]
        public Vector2 size { get; set; } = new Vector2(1, 1);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        /// <summary>
        /// The nearest active box on a layer in the mask that the ray crosses within distance; a box
        /// the ray starts inside counts.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hit = new RaycastHit2D();
            var nearest = float.MaxValue;
            var dir = ((Vector3)direction).normalized;
            foreach (var box in Object.FindObjectsOfType<BoxCollider2D>())
            {
                var center = box.transform.position;
                float enter = 0, exit = distance;
                if ((layerMask & (1 << box.gameObject.layer)) != 0
                    && Slab(origin.x, dir.x, center.x, box.size.x / 2, ref enter, ref exit)
                    && Slab(origin.y, dir.y, center.y, box.size.y / 2, ref enter, ref exit)
                    && enter < nearest)
                {
                    nearest = enter;
                    hit.collider = box;
                }
            }

            return hit;
        }

        private static bool Slab(float origin, float direction, float center, float half, ref float enter, ref float exit)
        {
            if (direction == 0)
            {
                return Math.Abs(origin - center) <= half;
            }

            var t1 = (center - half - origin) / direction;
            var t2 = (center + half - origin) / direction;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return enter <= exit;
        }
    }

    /// <summary>
    /// The scene view's stand-in: each shape is written to standard output.
    /// </summary>
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to) => Console.WriteLine($"gizmo line {from} {to} {color}");

        public static void DrawSphere(Vector3 center, float radius) => Console.WriteLine($"gizmo sphere {center} r {radius} {color}");

        public static void DrawWireSphere(Vector3 center, float radius) => Console.WriteLine($"gizmo wire sphere {center} r {radius} {color}");
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// At the end of the frame, destroys the current scene and builds the named one.
        /// </summary>
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        [field: SerializeField]
        public Sprite sprite { get; set; }
    }
}
