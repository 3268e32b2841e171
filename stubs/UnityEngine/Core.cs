// Stand-in for Unity's engine core (UnityEngine), which cannot be had here: objects and components
// with Unity's lifecycle, coroutines, triggers, animator clips, sound lines, prefs and resources,
// run by EngineHost. No rendering, no real physics, no audio output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;
        public virtual string name { get => objectName; set => objectName = value; }

        // A destroyed object compares equal to null, as in Unity.
        static bool Dead(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override string ToString() => $"{name} ({GetType().FullName})";
        internal Object Copy() => (Object)MemberwiseClone();

        public static T Instantiate<T>(T original, Transform parent = null) where T : Object => EngineHost.Clone(original, parent, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            EngineHost.Clone(original, parent, (position, rotation));

        public static void Destroy(Object obj) => EngineHost.pending.Add((GameObject)obj);
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) => EngineHost.DestroyNow((GameObject)obj);
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            EngineHost.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            EngineHost.objects.Add(this);
            AddComponent<Transform>();
        }

        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));

        public void SetActive(bool value)
        {
            activeSelf = value;
            foreach (Behaviour b in Tree().SelectMany(g => g.components.OfType<Behaviour>()).ToList()) {
                EngineHost.Refresh(b);
            }
        }

        // A RectTransform takes the place of the Transform, as in Unity.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            if (component is Transform && components.Count > 0) {
                components[0] = component;
            } else {
                components.Add(component);
            }
            if (component is Behaviour b) {
                EngineHost.Refresh(b);
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).FirstOrDefault();
        public static GameObject Find(string name) => EngineHost.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        // Sent to every script on the object, disabled ones too.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) {
                EngineHost.Send(b, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, live, started;
        public bool enabled { get => isEnabled; set { isEnabled = value; EngineHost.Refresh(this); } }
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => EngineHost.StartRoutine(this, routine);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => StartCoroutine(Repeat(methodName, time, repeatRate));

        IEnumerator Repeat(string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true) {
                EngineHost.Send(this, methodName);
                yield return new WaitForSeconds(repeatRate);
            }
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class ScriptableObject : Object { }

    public class Transform : Component
    {
        // World values only: moving a parent does not move its children.
        public Vector3 position, localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent { get; private set; }
        internal List<Transform> children = new List<Transform>();
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public Vector3 TransformPoint(Vector3 point) =>
            position + rotation * new Vector3(point.x * localScale.x, point.y * localScale.y, point.z * localScale.z);

        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);

        internal void Detach() { parent = null; children = new List<Transform>(); }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin, anchorMax, anchoredPosition;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    // Its box is the world box at position + center, rotation and scale left aside.
    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
    }

    public class Rigidbody : Component
    {
        public Quaternion rotation => transform.rotation;
        public void MoveRotation(Quaternion rot) => transform.rotation = rot;
    }

    public class Camera : Behaviour
    {
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");
    }

    public class Texture2D : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Texture2D mainTexture;
        public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : default;
        public void SetColor(string name, Color value) => colors[name] = value;
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color;
    }

    public class TrailRenderer : Renderer { }

    public class Projector : Behaviour
    {
        public Material material;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() => PlayOneShot(clip);
        public void PlayOneShot(AudioClip clip) => Debug.Log("sound: " + clip.name);
    }

    // A clip of the scene's: events sent by name at their times, and an object it shows.
    public class AnimationClip : Object
    {
        public (float time, string function)[] events = { };
        public GameObject activates;
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        public string state;
        AnimationClip playing;
        float clipTime;
        int fired;

        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out bool v) && v;

        // A trigger plays the clip of its own name, where there is one.
        public void SetTrigger(string name)
        {
            parameters[name] = true;
            if (clips.ContainsKey(name)) {
                Play(name, 0, 0);
            }
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName;
            clips.TryGetValue(stateName, out playing);
            clipTime = 0;
            fired = 0;
            playing?.activates?.SetActive(true);
        }

        internal void Tick()
        {
            if (playing == null) {
                return;
            }
            clipTime += Time.deltaTime;
            while (fired < playing.events.Length && playing.events[fired].time <= clipTime) {
                gameObject.SendMessage(playing.events[fired++].function);
            }
        }
    }

    public static class PlayerPrefs
    {
        internal static readonly SortedDictionary<string, object> saved = new SortedDictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => saved.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => saved[key] = value;
        public static string GetString(string key, string defaultValue = "") => saved.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => saved[key] = value;
        public static void DeleteAll() => saved.Clear();
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Input
    {
        public static bool GetMouseButton(int button) => button == 0 && EngineHost.touch;
    }

    public static class Resources
    {
        public static Object[] LoadAll(string path) => EngineHost.resources.TryGetValue(path, out Object[] assets) ? assets : new Object[0];
    }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class ExecuteInEditMode : Attribute { }
    public class SpaceAttribute : Attribute { }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }
}
