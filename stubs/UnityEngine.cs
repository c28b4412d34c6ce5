// Stand-in for the Unity engine (UnityEngine): objects, components, the hierarchy and the
// services the scripts call. Only what the scripts use; no rendering, audio or physics geometry.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        internal virtual bool alive => true;

        // False for null and for destroyed objects, as the engine's own objects behave.
        public static implicit operator bool(Object obj) => obj != null && obj.alive;

        /// <summary>
        /// Only a GameObject can be copied here, and a component passed in throws an
        /// InvalidCastException, whereas Unity clones the component's object and returns the copied
        /// component.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = ((GameObject)original).CloneTree();
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.localRotation = rotation;
            return copy;
        }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj) => Engine.destroyQueue.Add((GameObject)obj);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal override bool alive => !destroyed;

        /// <summary>
        /// Only the flag changes here, and no OnEnable or OnDisable runs, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

        /// <summary>
        /// Matches the whole name only, whereas Unity also reads a name containing '/' as a path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        internal GameObject CloneTree()
        {
            GameObject copy = new GameObject(name) { tag = tag, layer = layer, activeSelf = activeSelf };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component component in components.Skip(1))
            {
                copy.components.Add(component.CloneTo(copy));
            }
            foreach (Transform child in transform)
            {
                child.gameObject.CloneTree().transform.SetParent(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool alive => gameObject.alive;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponents<T>() => gameObject.GetComponents<T>();

        // Calls the method of that name on each script of the object, with the value where it
        // takes one parameter and without where it takes none.
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
            {
                MethodInfo method = Engine.Method(behaviour, methodName);
                method?.Invoke(behaviour, method.GetParameters().Length == 1 ? new[] { value } : null);
            }
        }

        internal virtual Component CloneTo(GameObject owner)
        {
            // Field values are copied as they are, so references to objects in the copied
            // hierarchy still point at the originals, whereas Unity's Instantiate remaps them to
            // the copies.
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;
        public int childCount => children.Count;
        public Vector3 forward => rotation * new Vector3(0, 0, 1);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition);
            set => localPosition = parent == null ? value : Vector3.Divide(Quaternion.Inverse(parent.rotation) * (value - parent.position), parent.lossyScale);
        }

        internal Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        private Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        // Keeps the local position, rotation and scale; every caller sets them right after.
        public void SetParent(Transform newParent)
        {
            // Unity's one-argument SetParent keeps the world pose by default, so results differ
            // here whenever the new parent is moved, turned or scaled.
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public Transform GetChild(int index) => children[index];

        public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, enabledCalled, started;

        public void StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            if (coroutine.Step())
            {
                Engine.coroutines.Add(coroutine);
            }
        }

        internal override Component CloneTo(GameObject owner)
        {
            MonoBehaviour copy = (MonoBehaviour)base.CloneTo(owner);
            copy.awoken = copy.enabledCalled = copy.started = false;
            return copy;
        }
    }

    internal class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        private double resumeAt;

        // Runs to the next yield unless still waiting; false once the routine has ended.
        internal bool Step()
        {
            if (Engine.time < resumeAt)
            {
                return true;
            }
            if (!routine.MoveNext())
            {
                return false;
            }
            // Any yield other than WaitForSeconds, a nested enumerator included, waits only until
            // the next step, whereas Unity waits for a nested routine to finish.
            resumeAt = routine.Current is WaitForSeconds wait ? Engine.time + wait.seconds : 0;
            return true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Camera : Component
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Material : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value) => floats[name] = value;

        public float GetFloat(string name) => floats[name];
    }

    public class MeshRenderer : Component
    {
        public Material material { get; set; }
    }

    public class TextMesh : Component
    {
        public string text { get; set; }
    }

    public class GUIText : Component
    {
        public string text { get; set; }
    }

    public class AudioClip : Object
    {
    }

    // The loudspeaker: it prints the name of each clip it plays.
    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) => Console.WriteLine("sound: " + clip.name);
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public static class Screen
    {
        public static bool lockCursor { get; set; }
    }

    public static class Time
    {
        /// <summary>
        /// A fixed step, whereas Unity reports the measured time of each frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class LayerMask
    {
        private static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "Block", 8 }, { "UpdateZone", 9 }, { "BlockCave", 10 }, { "BlockPiece", 11 }
        };

        public static int NameToLayer(string layerName) => layers.TryGetValue(layerName, out int layer) ? layer : -1;
    }

    // No geometry: a ray hits the object that the host says the gaze meets, when it is active
    // and, where a mask is given, its layer is in the mask.
    public static class Physics
    {
        public static GameObject gazeTarget;

        /// <summary>
        /// The mask covers every layer, while Unity's overload without a mask skips the Ignore
        /// Raycast layer; maxDistance is ignored in both overloads here.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) =>
            Raycast(new Ray(origin, direction), out hitInfo, maxDistance, ~0);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            if (!gazeTarget || !gazeTarget.activeInHierarchy || (layerMask & (1 << gazeTarget.layer)) == 0)
            {
                return false;
            }
            hitInfo.transform = gazeTarget.transform;
            // The hit point is the object's position, not a point on its surface as in Unity.
            hitInfo.point = gazeTarget.transform.position;
            return true;
        }
    }

    // The host sets the touchpad (mouse button 0), its position, keys and buttons for each frame.
    public static class Input
    {
        private static bool held, wasHeld;
        private static readonly HashSet<string> keys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private static readonly HashSet<string> buttons = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public static Vector3 mousePosition { get; set; }

        public static void SetMouseButton(bool down) => held = down;

        public static void PressKey(string name) => keys.Add(name);

        public static void PressButton(string name) => buttons.Add(name);

        public static bool GetMouseButtonDown(int button) => button == 0 && held && !wasHeld;

        public static bool GetMouseButtonUp(int button) => button == 0 && !held && wasHeld;

        public static bool GetMouseButton(int button) => button == 0 && held;

        /// <summary>
        /// An unknown button or key name gives false here, whereas Unity throws for a button not
        /// set up in its input manager.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => buttons.Contains(buttonName);

        public static bool GetKeyDown(string name) => keys.Contains(name);

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key.ToString());

        internal static void EndFrame()
        {
            wasHeld = held;
            keys.Clear();
            buttons.Clear();
        }
    }

    // Kept in PlayerPrefs.txt in the working folder, one "key<TAB>kind<TAB>value" line a key.
    public static class PlayerPrefs
    {
        private const string File = "PlayerPrefs.txt";
        private static readonly Dictionary<string, object> prefs = Load();

        private static Dictionary<string, object> Load()
        {
            Dictionary<string, object> loaded = new Dictionary<string, object>();
            foreach (string[] line in System.IO.File.Exists(File) ? System.IO.File.ReadAllLines(File).Select(l => l.Split('\t')) : new string[0][])
            {
                loaded[line[0]] = line[1] == "int" ? int.Parse(line[2]) : (object)line[2];
            }
            return loaded;
        }

        public static string GetString(string key) => prefs.TryGetValue(key, out object value) && value is string text ? text : "";

        public static int GetInt(string key) => prefs.TryGetValue(key, out object value) && value is int number ? number : 0;

        public static void SetString(string key, string value) => prefs[key] = value;

        public static void SetInt(string key, int value) => prefs[key] = value;

        public static bool HasKey(string key) => prefs.ContainsKey(key);

        public static void DeleteAll() => prefs.Clear();

        public static void Save() =>
            System.IO.File.WriteAllLines(File, prefs.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "string") + "\t" + p.Value));
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ContextMenu : Attribute
    {
        public readonly string menuItem;

        public ContextMenu(string itemName) => menuItem = itemName;
    }
}
