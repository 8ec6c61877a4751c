// Stand-in for the Unity engine, not Unity's code: its objects, components, time, input and
// console, with only the members that the game's scripts call. Host-side entries are marked.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Any string is accepted as a tag here; Unity throws when a tag that is not defined in the
        /// project is assigned.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform;
        public readonly List<Component> components = new List<Component>(); // host side
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>
        /// Only logs the change; unlike Unity, it sends no OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value)
        {
            if (value != active) Engine.Log(name + (value ? " shown" : " hidden"));
            active = value;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake runs here; the engine calls Awake at the start of the next frame, whereas
            // Unity calls Awake inside AddComponent on an active object.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool Live => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
    }

    /// <summary>Position is the parent's position plus localPosition; no rotation, scale is not inherited.</summary>
    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
    }

    public class Animator : Behaviour
    {
        public string state; // host side: the state last played
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void Play(string stateName)
        {
            if (stateName != state) Engine.Log(gameObject.name + " plays " + stateName);
            state = stateName;
        }

        public void SetBool(string name, bool value)
        {
            if (value != GetBool(name)) Engine.Log(gameObject.name + " sets " + name + " " + value);
            bools[name] = value;
        }

        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip; // host side: the clip last played

        public void PlayOneShot(AudioClip clip)
        {
            this.clip = clip;
            Engine.Log(gameObject.name + " plays sound " + clip.name);
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    /// <summary>Blank placeholders: there is no art and no sound.</summary>
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class SerializeField : Attribute { }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime : WaitForSeconds
    {
        public WaitForSecondsRealtime(float seconds) : base(seconds) { }
    }

    public static class Time
    {
        public static float timeScale = 1f, fixedDeltaTime = 0.02f, time, realtimeSinceStartup;
    }

    public enum KeyCode { Escape, Space }

    public static class Input
    {
        // host side: the axis held, and what is pressed on this frame only
        public static float horizontal;
        public static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        public static bool mousePressed;

        public static float GetAxisRaw(string axisName) => axisName == "Horizontal" ? horizontal : 0f;
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        /// <summary>
        /// Only button 0 can ever be down in this stub, whereas Unity also reports the right and
        /// middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mousePressed;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log(message.ToString());
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) => Engine.Log($"ray drawn from {start} towards {dir}");
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireCube(Vector3 center, Vector3 size) => Engine.Log($"gizmo cube drawn at {center} size {size}");
    }

    public static class Application
    {
        public static void Quit() { Engine.quitting = true; Engine.Log("quitting"); }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is swapped at the end of the frame.</summary>
        public static void LoadScene(string sceneName)
        {
            if (Engine.scenes.ContainsKey(sceneName)) Engine.nextScene = sceneName;
            else Engine.Log($"error: Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings");
        }
    }
}
