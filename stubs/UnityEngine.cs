// A plain stand-in for the Unity engine, which is not rebuilt here: just the engine API that src/
// calls, plus what a host needs to drive it (settable touches and screen, PlayerLoop.Frame).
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
        internal bool destroyed;
        internal static List<Object> pending = new List<Object>();

        internal virtual bool Alive { get { return !destroyed; } }

        /// <summary>
        /// Only the name, tag, position and angles are copied, with no components, unlike Unity,
        /// which clones the whole object with its components and children.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.tag = original.tag;
            copy.transform.position = position;
            copy.transform.eulerAngles = rotation.eulerAngles;
            return copy;
        }

        // As in Unity, the object goes at the end of the frame.
        public static void Destroy(Object obj)
        {
            pending.Add(obj);
        }

        public static implicit operator bool(Object obj)
        {
            return obj is not null && obj.Alive;
        }

        public static bool operator ==(Object a, Object b)
        {
            return a ? (object)a == b : !b;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        internal override bool Alive { get { return !destroyed && gameObject.Alive; } }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public Collider collider { get { return GetComponent<Collider>(); } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.Step(this, routine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        internal void Call(string method, params object[] args)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null)
                m.Invoke(this, args);
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        internal override bool Alive { get { return !destroyed && (transform.parent is null || transform.parent.gameObject.Alive); } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            (component as MonoBehaviour)?.Call("Awake");
            return component;
        }

        public static GameObject Find(string name)
        {
            return scene.FirstOrDefault(g => g.name == name && g.activeSelf && g);
        }

        public void SendMessage(string methodName, object value)
        {
            // A message that no behaviour has is silently dropped here, while Unity by default
            // logs an error when SendMessage finds no receiver.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                behaviour.Call(methodName, value);
        }
    }

    // A child adds its parent's position and angles; there is no quaternion maths.
    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        Vector3 angles;

        public Transform root { get { return parent is null ? this : parent.root; } }

        public Vector3 position
        {
            get { return parent is null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent is null ? value : value - parent.position; }
        }

        public Vector3 localEulerAngles
        {
            get { return angles; }
            set { angles = Wrap(value); }
        }

        public Vector3 eulerAngles
        {
            get { return parent is null ? angles : Wrap(parent.eulerAngles + angles); }
            set { localEulerAngles = parent is null ? value : value - parent.eulerAngles; }
        }

        public Quaternion rotation { get { return new Quaternion { eulerAngles = eulerAngles }; } }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            float pitch = (float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI);
            eulerAngles = new Vector3(pitch, (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
        }

        static Vector3 Wrap(Vector3 v)
        {
            return new Vector3((v.x % 360 + 360) % 360, (v.y % 360 + 360) % 360, (v.z % 360 + 360) % 360);
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

        public override string ToString()
        {
            return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    // Carries Euler angles only.
    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public bool Contains(Vector2 point)
        {
            return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
        }
    }

    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position, deltaPosition;
    }

    public static class Input
    {
        public static Touch[] touches = new Touch[0];

        public static int touchCount { get { return touches.Length; } }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }
    }

    public static class Screen
    {
        public static int width, height;
    }

    public static class Time
    {
        public static float timeScale = 1, time;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();

        /// <summary>
        /// Values live only in memory for this process, unlike Unity, which saves them between
        /// runs.
        /// </summary>
        public static int GetInt(string key) { return ints.GetValueOrDefault(key); }
        public static void SetInt(string key, int value) { ints[key] = value; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class AsyncOperation { }

    // No scene file is read: a load empties the scene at once, and the host builds the level.
    public static class Application
    {
        public static int loadedLevel;

        public static AsyncOperation LoadLevelAsync(int index)
        {
            loadedLevel = index;
            Debug.Log("Loading level " + index);
            foreach (GameObject g in GameObject.scene)
                g.destroyed = true;
            GameObject.scene.Clear();
            return new AsyncOperation();
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Collider : Component { }

    public class AudioSource : Component
    {
        public bool isPlaying;

        public void Play() { isPlaying = true; }
    }

    public class AnimationState
    {
        public float length;
    }

    public class Animation : Component
    {
        public string playing;
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                // An unknown clip name creates an empty state here, whereas Unity returns null.
                states.TryAdd(name, new AnimationState());
                return states[name];
            }
        }

        public void Play(string name) { playing = name; }
        public void Stop() { playing = null; }
    }

    // The host calls Frame once per frame with the frame's seconds.
    public static class PlayerLoop
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float until;
        }

        static List<Routine> routines = new List<Routine>();

        internal static void Step(MonoBehaviour owner, IEnumerator steps)
        {
            if (steps.MoveNext())
            {
                WaitForSeconds wait = steps.Current as WaitForSeconds;
                routines.Add(new Routine { owner = owner, steps = steps, until = Time.time + (wait == null ? 0 : wait.seconds) });
            }
        }

        public static void Frame(float seconds)
        {
            Time.time += seconds * Time.timeScale;
            foreach (GameObject g in GameObject.scene.ToList())
                foreach (MonoBehaviour behaviour in g.components.OfType<MonoBehaviour>().ToList())
                {
                    // Only the object's own active flag is checked, unlike Unity, which also skips
                    // disabled behaviours and objects under an inactive parent.
                    if (!g.activeSelf || !behaviour)
                        continue;
                    if (!behaviour.started)
                    {
                        behaviour.started = true;
                        behaviour.Call("Start");
                    }
                    behaviour.Call("Update");
                }
            foreach (Routine r in routines.ToList())
                if (!r.owner)
                    routines.Remove(r);
                else if (Time.time >= r.until)
                {
                    routines.Remove(r);
                    Step(r.owner, r.steps);
                }
            foreach (Object obj in Object.pending)
                obj.destroyed = true;
            Object.pending.Clear();
            GameObject.scene.RemoveAll(g => !g);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        float fill = 1;

        public float fillAmount
        {
            get { return fill; }
            set { fill = Math.Clamp(value, 0f, 1f); }
        }
    }
}
