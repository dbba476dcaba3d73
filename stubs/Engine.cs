// Stand-in for the game engine, which can't be had here: only the members that src/ calls, plus
// Engine.Frame and Engine.Reset to drive it. It is not the engine; it does the plain work below.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    ///     The engine's part in running scripts: frames, lifecycle calls and coroutines.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<(IEnumerator routine, float due)> coroutines = new List<(IEnumerator, float)>();

        /// <summary>
        ///     Runs a coroutine up to its next yield; a WaitForSeconds resumes it after that much scaled time.
        /// </summary>
        internal static void Run(IEnumerator routine)
        {
            if (routine.MoveNext())
                coroutines.Add((routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
        }

        /// <summary>
        ///     Runs one frame of the given seconds: Start and Update on active objects, then due coroutines.
        /// </summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var gameObject in objects.ToList())
                if (gameObject.activeSelf)
                    foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
                        behaviour.Frame();
            foreach (var coroutine in coroutines.FindAll(c => c.due <= Time.time))
            {
                coroutines.Remove(coroutine);
                Run(coroutine.routine);
            }
        }

        /// <summary>
        ///     Clears all objects, coroutines, player prefs, the log, time and volume.
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            PlayerPrefs.prefs.Clear();
            Debug.log.Clear();
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            AudioListener.volume = 1;
        }
    }

    public class Object
    {
        public string name;

        public static implicit operator bool(Object o) => o != null;

        /// <summary>
        ///     Clones the object with its components and their field values at that position and rotation.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var clone = new GameObject(original.name + "(Clone)") { activeSelf = false };
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (var component in original.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                if (copy is MonoBehaviour behaviour) behaviour.awoken = behaviour.started = false;
                clone.components.Add(copy);
            }
            clone.SetActive(original.activeSelf);
            return clone;
        }

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; internal set; } = true;

        /// <summary>
        ///     Adds a component; on an active object its Awake and OnEnable run at once.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (activeSelf && component is MonoBehaviour behaviour) behaviour.Enable();
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        ///     Changes the state, with OnEnable or OnDisable on each script (Awake first, the first time).
        /// </summary>
        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            activeSelf = value;
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
                if (value) behaviour.Enable();
                else behaviour.Call("OnDisable");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        /// <summary>
        ///     Calls the script's method of that name, public or not, as the engine does.
        /// </summary>
        internal object Call(string method, params object[] args) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, args);

        internal void Enable()
        {
            if (!awoken) Call("Awake");
            awoken = true;
            Call("OnEnable");
        }

        internal void Frame()
        {
            if (!started) Call("Start");
            started = true;
            Call("Update");
        }

        public void StartCoroutine(IEnumerator routine) => Engine.Run(routine);

        public void StartCoroutine(string methodName, object value) => StartCoroutine((IEnumerator)Call(methodName, value));
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;

        /// <summary>
        ///     Turns by these angles; kept plain, the angles add up as turns about one axis do, in either space.
        /// </summary>
        public void Rotate(Vector3 eulers, Space relativeTo) => rotation.eulerAngles = rotation.eulerAngles + eulers;
    }

    public enum Space
    {
        World,
        Self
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

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        /// <summary>
        ///     True when closer than 1e-5, as the engine compares.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) => Distance(a, b) < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * System.Math.Clamp(t, 0f, 1f);

        public static float Distance(Vector3 a, Vector3 b) =>
            (float)System.Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    /// <summary>
    ///     Kept plain: a rotation held as its euler angles.
    /// </summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    [System.AttributeUsage(System.AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : System.Attribute
    {
        public SpaceAttribute(float height)
        {
        }
    }

    public class HeaderAttribute : System.Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class SerializeField : System.Attribute
    {
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>
    ///     Kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) =>
            prefs.TryGetValue(key, out var value) && value is int i ? i : defaultValue;

        public static void SetInt(string key, int value) => prefs[key] = value;

        public static float GetFloat(string key, float defaultValue = 0) =>
            prefs.TryGetValue(key, out var value) && value is float f ? f : defaultValue;

        public static void SetFloat(string key, float value) => prefs[key] = value;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play() => Debug.Log("AudioSource.Play " + clip?.name);
    }

    /// <summary>
    ///     A blank placeholder with a name.
    /// </summary>
    public sealed class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    /// <summary>
    ///     No browser is opened and nothing quits here: each call is logged.
    /// </summary>
    public static class Application
    {
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);

        public static void Quit() => Debug.Log("Application.Quit");
    }

    /// <summary>
    ///     Prints each message and keeps it in log.
    /// </summary>
    public static class Debug
    {
        public static readonly List<string> log = new List<string>();

        public static void Log(object message)
        {
            log.Add(message.ToString());
            System.Console.WriteLine(message);
        }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private event System.Action listeners;

        public void AddListener(System.Action call) => listeners += call;

        public void Invoke() => listeners?.Invoke();
    }

    public class UnityEvent<T>
    {
        private event System.Action<T> listeners;

        public void AddListener(System.Action<T> call) => listeners += call;

        public void Invoke(T value) => listeners?.Invoke(value);
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : MonoBehaviour
    {
        private float current;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        /// <summary>
        ///     Setting a different value raises onValueChanged with it.
        /// </summary>
        public float value
        {
            get => current;
            set
            {
                if (value == current) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

// Scenes are not written here: a load is logged.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Debug.Log("SceneManager.LoadScene " + sceneName);
    }
}

// No analytics service is reached here: an event is logged.
namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName) => Debug.Log("Analytics.CustomEvent " + customEventName);
    }
}
