// A plain stand-in for the Unity engine, not Unity itself: only what the game's scripts and the
// example call, doing the real work in memory. Nothing is drawn and nothing is heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>Destroys a GameObject at the end of the frame, or once delay seconds have passed.</summary>
        public static void Destroy(Object obj, float t = 0f) => Engine.destroys.Add(((GameObject)obj, Engine.clock + t));

        public static T FindObjectOfType<T>() where T : Object => Engine.Active<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public Transform transform;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this, name = name };
            // As the serializer does, every public UnityEvent field starts with an instance.
            foreach (var field in typeof(T).GetFields().Where(f => f.FieldType == typeof(Events.UnityEvent)))
                field.SetValue(component, new Events.UnityEvent());
            components.Add(component);
            if (transform != null && activeInHierarchy) component.Activate(true);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Propagate(!was);
        }

        internal void Propagate(bool active)
        {
            foreach (var component in components.ToArray()) component.Activate(active);
            foreach (var child in transform.children.ToArray())
                if (child.gameObject.activeSelf) child.gameObject.Propagate(active);
        }

        /// <summary>Calls the named method, private ones too, on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var component in components.ToArray()) component.Call(methodName, value);
        }

        internal void Kill()
        {
            SetActive(false);
            transform.parent?.children.Remove(transform);
            Forget(this);
            static void Forget(GameObject g)
            {
                all.Remove(g);
                foreach (var child in g.transform.children) Forget(child.gameObject);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal bool awake, started;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal void Call(string message, object value = null)
        {
            if (this is not MonoBehaviour) return;
            var method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null,
                method.GetParameters().Length == 0 ? null : new[] { value }, null);
        }

        internal void Activate(bool active)
        {
            if (active && !awake)
            {
                awake = true;
                Call("Awake");
            }
            Call(active ? "OnEnable" : "OnDisable");
        }
    }

    public class MonoBehaviour : Component
    {
        /// <summary>
        /// A plain field in this stub: setting it false skips Update but calls no OnDisable, unlike
        /// Unity, whose enabled property calls OnDisable and OnEnable.
        /// </summary>
        public bool enabled = true;

        public void StartCoroutine(IEnumerator routine)
        {
            // Unlike Unity, this stub's coroutine keeps running after its object is deactivated or
            // destroyed, and nothing is returned to stop it by.
            if (routine.MoveNext()) Engine.routines.Add(routine);
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;
        /// <summary>
        /// A plain world position in this stub: children do not move with their parent, unlike
        /// Unity.
        /// </summary>
        public Vector3 position;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                bool was = gameObject.activeInHierarchy;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                if (was != gameObject.activeInHierarchy) gameObject.Propagate(!was);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];
    }

    /// <summary>The host's side: what Unity's player loop does each frame.</summary>
    public static class Engine
    {
        internal static float clock;
        internal static List<IEnumerator> routines = new List<IEnumerator>();
        internal static List<(GameObject gameObject, float at)> destroys = new List<(GameObject, float)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static IEnumerable<T> Active<T>() =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>();

        /// <summary>Runs one frame of the given length in unscaled seconds.</summary>
        public static void Frame(float seconds)
        {
            // Unlike Unity, where the physics step and its trigger messages come before Update,
            // this frame runs Update, then coroutines, then triggers, and never sends
            // OnTriggerExit2D.
            Time.deltaTime = seconds * Time.timeScale;
            clock += Time.deltaTime;
            foreach (var behaviour in Active<MonoBehaviour>().ToArray())
            {
                if (!behaviour.gameObject.activeInHierarchy || !behaviour.enabled) continue;
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
                behaviour.Call("Update");
            }

            foreach (var routine in routines.ToArray())
            {
                float left = routine.Current is WaitForSeconds scaled ? scaled.left -= Time.deltaTime
                    : routine.Current is WaitForSecondsRealtime real ? real.left -= seconds : 0;
                if (left <= 0 && !routine.MoveNext()) routines.Remove(routine);
            }

            // A trigger and another collider that start to overlap, one of them with a Rigidbody2D.
            var now = new HashSet<(Collider2D, Collider2D)>();
            var colliders = Active<Collider2D>().ToArray();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    if (!(a.isTrigger || b.isTrigger) || (a.attachedRigidbody ?? b.attachedRigidbody) == null || !a.Overlaps(b.center, b.size))
                        continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    a.gameObject.SendMessage("OnTriggerEnter2D", b);
                    b.gameObject.SendMessage("OnTriggerEnter2D", a);
                }
            touching = now;

            foreach (var due in destroys.Where(d => d.at <= clock).ToArray())
            {
                destroys.Remove(due);
                due.gameObject.Kill();
            }
            InputSystem.Mouse.current.leftButton.wasPressedThisFrame = false;
        }
    }

    public class WaitForSeconds
    {
        internal float left;
        public WaitForSeconds(float seconds) => left = seconds;
    }

    public class WaitForSecondsRealtime
    {
        internal float left;
        public WaitForSecondsRealtime(float time) => left = time;
    }

    public static class Time
    {
        public static float deltaTime, timeScale = 1;
    }

    public class Rigidbody2D : Component { }

    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1), offset;
        public bool isTrigger;

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody2D>() is Rigidbody2D body) return body;
                return null;
            }
        }

        internal Vector2 center => (Vector2)transform.position + offset;

        internal bool Overlaps(Vector2 otherCenter, Vector2 otherSize) =>
            Mathf.Abs(center.x - otherCenter.x) < (size.x + otherSize.x) / 2
            && Mathf.Abs(center.y - otherCenter.y) < (size.y + otherSize.y) / 2;
    }

    public class BoxCollider2D : Collider2D { }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>Only the zero direction is served: a point test over the active colliders.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) =>
            new RaycastHit2D { collider = Engine.Active<Collider2D>().FirstOrDefault(c => c.Overlaps(origin, Vector2.zero)) };
    }

    public class Camera : Component
    {
        /// <summary>
        /// Gives the first active Camera in creation order, unlike Unity, which finds the camera
        /// tagged MainCamera.
        /// </summary>
        public static Camera main => FindObjectOfType<Camera>();

        /// <summary>The screen is 1600 x 1000 pixels, 100 to a world unit, its centre on the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            transform.position + new Vector3((position.x - 800) / 100, (position.y - 500) / 100);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => default;
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => $"({x:F2}, {y:F2})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 left => new Vector3(-1, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        public static Color yellow => new Color(1, 0.92f, 0.016f);
        public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
        public static int FloorToInt(float f) => (int)Math.Floor(f);
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, float> floats = new Dictionary<string, float>();
        /// <summary>
        /// Values are kept in memory only, unlike Unity, which saves them between runs.
        /// </summary>
        public static float GetFloat(string key, float defaultValue = 0) => floats.GetValueOrDefault(key, defaultValue);
        public static void SetFloat(string key, float value) => floats[key] = value;
    }

    public class Material
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class Animator : Component
    {
        Dictionary<string, int> integers = new Dictionary<string, int>();
        public void SetInteger(string name, int value) => integers[name] = value;
        public int GetInteger(string name) => integers.GetValueOrDefault(name);
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// With no clip, isPlaying stays true until Pause, unlike Unity, where it turns false once
        /// the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    /// <summary>Draws nothing: there is no renderer.</summary>
    public static class Gizmos
    {
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Component
    {
        public string text;
        public UnityEngine.Color color = UnityEngine.Color.white;
    }

    public class TextMeshPro : TMP_Text { }
}
