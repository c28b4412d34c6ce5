// Stand-in for the Unity engine's player loop (UnityEngine), driven by the host: scenes are
// registered and loaded, and each Frame() runs Awake/OnEnable, Start, Update, the input modules'
// Process(), coroutines and tweens, then the deferred destroys and a queued scene load.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        internal static double time;
        internal static string pendingScene;
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static string sceneName { get; private set; }
        public static IReadOnlyList<GameObject> Objects => objects;

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        // Replaces the scene's objects by those that the named scene's builder makes.
        public static void LoadScene(string name)
        {
            foreach (GameObject obj in objects.ToArray())
            {
                Remove(obj);
            }
            coroutines.Clear();
            sceneName = name;
            scenes[name]();
        }

        public static void Frame()
        {
            // Awake and OnEnable wait for the next Frame here, while Unity calls them as soon as
            // an active object or component is created or loaded.
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                bool active = behaviour.gameObject.activeInHierarchy;
                if (active && !behaviour.enabledCalled)
                {
                    if (!behaviour.awoken)
                    {
                        behaviour.awoken = true;
                        Call(behaviour, "Awake");
                    }
                    behaviour.enabledCalled = true;
                    Call(behaviour, "OnEnable");
                }
                else if (!active && behaviour.enabledCalled)
                {
                    behaviour.enabledCalled = false;
                    Call(behaviour, "OnDisable");
                }
            }
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.enabledCalled && !b.started && b.gameObject.activeInHierarchy))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started && b.gameObject.activeInHierarchy))
            {
                Call(behaviour, "Update");
            }
            foreach (BaseInputModule module in Behaviours().OfType<BaseInputModule>().Where(b => b.started && b.gameObject.activeInHierarchy))
            {
                Call(module, "Process");
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                bool going = false;
                if (!coroutine.owner || !coroutine.owner.gameObject.activeInHierarchy || !Guard(() => going = coroutine.Step()) || !going)
                {
                    coroutines.Remove(coroutine);
                }
            }
            DG.Tweening.DOTween.Update(Time.deltaTime);
            foreach (GameObject obj in destroyQueue.ToArray())
            {
                Remove(obj);
            }
            destroyQueue.Clear();
            if (pendingScene != null)
            {
                LoadScene(pendingScene);
                pendingScene = null;
            }
            time += Time.deltaTime;
            Input.EndFrame();
        }

        // Runs frames for that many seconds of game time, at least one.
        public static void Run(float seconds)
        {
            for (int frames = Math.Max(1, (int)Math.Ceiling(seconds / Time.deltaTime - 0.001)); frames > 0; frames--)
            {
                Frame();
            }
        }

        public static void Pause(bool paused) => Broadcast("OnApplicationPause", paused);

        public static void Quit() => Broadcast("OnApplicationQuit");

        private static void Broadcast(string methodName, params object[] args)
        {
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.gameObject.activeInHierarchy))
            {
                Call(behaviour, methodName, args);
            }
        }

        private static MonoBehaviour[] Behaviours() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();

        internal static MethodInfo Method(MonoBehaviour behaviour, string name) =>
            behaviour.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(m => m.Name == name);

        // Like the engine, a script's exception is printed and the frame goes on.
        private static void Call(MonoBehaviour behaviour, string name, params object[] args)
        {
            MethodInfo method = Method(behaviour, name);
            if (method != null)
            {
                Guard(() => method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : args));
            }
        }

        private static bool Guard(Action call)
        {
            try
            {
                call();
                return true;
            }
            catch (Exception e)
            {
                while (e.InnerException != null)
                {
                    e = e.InnerException;
                }
                Console.WriteLine("Exception: " + e.Message);
                return false;
            }
        }

        private static void Remove(GameObject obj)
        {
            foreach (Transform child in obj.transform)
            {
                Remove(child.gameObject);
            }
            foreach (MonoBehaviour behaviour in obj.GetComponents<MonoBehaviour>().Where(b => b.enabledCalled))
            {
                behaviour.enabledCalled = false;
                Call(behaviour, "OnDisable");
            }
            // Only OnDisable is sent to a removed object's scripts. Unity also calls OnDestroy on
            // each of them.
            obj.destroyed = true;
            obj.transform.SetParent(null);
            objects.Remove(obj);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The load happens at the end of the frame.
        public static void LoadSceneAsync(string sceneName) => Engine.pendingScene = sceneName;
    }
}

namespace UnityEngine.Analytics
{
    // Stand-in for the analytics service: it prints each event.
    public static class Analytics
    {
        /// <summary>
        /// Returns nothing here, while Unity's Analytics.CustomEvent returns an AnalyticsResult.
        /// </summary>
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) =>
            Console.WriteLine("analytics: " + customEventName + " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke() => listeners.ForEach(listener => listener());
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text { get; set; }
        public Color color { get; set; } = Color.white;
    }

    // A gaze click on the object runs the listeners that the scene gave onClick.
    public class Button : MonoBehaviour, EventSystems.IPointerClickHandler
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();

        /// <summary>
        /// Runs onClick on every call and ignores eventData. Unity's Button first checks for the
        /// left button and that it is active and interactable.
        /// </summary>
        public void OnPointerClick(EventSystems.PointerEventData eventData) => onClick.Invoke();
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    // The engine calls Process() on each active input module every frame.
    public abstract class BaseInputModule : MonoBehaviour
    {
        public abstract void Process();
    }

    public class PhysicsRaycaster : MonoBehaviour
    {
    }
}
