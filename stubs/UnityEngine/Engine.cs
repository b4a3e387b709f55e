// Stand-in for the Unity engine, which is not rebuilt here: objects, components and the frame loop
// (lifecycle messages, coroutines, Invoke, 2D triggers, scene loads and UI taps), with only what the
// game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Only null is false here; Unity also treats a destroyed object as false.
        /// </summary>
        public static implicit operator bool(Object obj) => obj != null;

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();

        /// <summary>
        /// Unlike Unity, the copy keeps the original name without "(Clone)", and its behaviours are
        /// awoken at the next frame rather than during the call.
        /// </summary>
        public static GameObject Instantiate(GameObject original) => original.Copy(null);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// No OnEnable or OnDisable is sent, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
            Engine.invokes.RemoveAll(i => !i.owner.gameObject.activeInHierarchy);
        }

        /// <summary>
        /// Like the engine's serializer, fills each null public array or [Serializable] class field
        /// with an empty array or a new instance.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            // Unity runs Awake inside AddComponent on an active object; here the new behaviour is
            // awoken only at the next frame or scene load.
            var component = new T { gameObject = this };
            foreach (var field in typeof(T).GetFields())
            {
                var type = field.FieldType;
                if (field.GetValue(component) == null && type.IsArray)
                    field.SetValue(component, Array.CreateInstance(type.GetElementType(), 0));
                else if (field.GetValue(component) == null && type.IsDefined(typeof(SerializableAttribute), false) && type != typeof(string))
                    field.SetValue(component, Activator.CreateInstance(type));
            }
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Unlike Unity's default, which skips inactive objects, this also searches inactive
        /// children.
        /// </summary>
        public T GetComponentInChildren<T>() => Hierarchy().SelectMany(o => o.components).OfType<T>().FirstOrDefault();

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() is T found)
                    return found;
            return default;
        }

        internal IEnumerable<GameObject> Hierarchy() => transform.children.SelectMany(c => c.gameObject.Hierarchy()).Prepend(this);

        internal GameObject Copy(Transform parent)
        {
            var copy = new GameObject(name) { activeSelf = activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.eulerAngles = transform.eulerAngles;
            foreach (var component in components.Where(c => c is not Transform))
                copy.components.Add(component.CopyTo(copy));
            foreach (var child in transform.children.ToList())
                child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            if (copy is MonoBehaviour behaviour)
                behaviour.awoken = behaviour.started = false;
            return copy;
        }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);

        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Send(this, methodName));

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        /// <summary>
        /// A behaviour without the method is skipped silently; Unity's default logs an error when
        /// nothing receives the message.
        /// </summary>
        public void BroadcastMessage(string methodName)
        {
            foreach (var behaviour in gameObject.Hierarchy().Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList())
                Engine.Send(behaviour, methodName);
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 eulerAngles;

        /// <summary>Keeps the world position, as the engine does.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var worldPosition = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = worldPosition;
            }
        }

        /// <summary>
        /// Only offsets add up here; Unity also applies the parents' rotation and scale.
        /// </summary>
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public void Translate(float x, float y, float z) => localPosition += new Vector3(x, y, z);
        public void Translate(Vector3 translation) => localPosition += translation;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>
    /// The stand-in's frame loop: a caller runs frames and taps the UI as the engine and a
    /// player would.
    /// </summary>
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int nextFrame;
            public float resumeTime;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static int frame;
        internal static bool inFrame;
        internal static string sceneToLoad;

        public static void Frame(float deltaTime)
        {
            inFrame = true;
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            StartNewBehaviours();
            // Unlike Unity, trigger messages come after Update, invokes and coroutines, once per
            // frame, rather than in fixed physics steps before Update.
            foreach (var behaviour in ActiveBehaviours().Where(b => b.started))
                Send(behaviour, "Update");
            foreach (var due in invokes.Where(i => i.time <= Time.time).ToList())
                if (invokes.Remove(due))
                    Send(due.owner, due.method);
            foreach (var routine in routines.ToList())
                if (routine.nextFrame <= frame && routine.resumeTime <= Time.time && routines.Contains(routine))
                    Step(routine);
            Triggers();
            inFrame = false;
            if (sceneToLoad != null)
                Load(sceneToLoad);
        }

        /// <summary>Taps the button of that name where a touch reaches it.</summary>
        public static bool Tap(string name)
        {
            var button = Reachable<Button>(name);
            button?.onClick.Invoke();
            return button != null;
        }

        public static bool Slide(string name, float value)
        {
            var slider = Reachable<Slider>(name);
            if (slider != null)
                slider.value = value;
            return slider != null;
        }

        static T Reachable<T>(string name) where T : Component
        {
            var found = objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy && o.GetComponent<T>() != null);
            for (var t = found?.transform; t != null; t = t.parent)
                if (t.GetComponent<CanvasGroup>() is CanvasGroup group && !group.blocksRaycasts)
                    return null;
            return found?.GetComponent<T>();
        }

        internal static void Load(string sceneName)
        {
            sceneToLoad = null;
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            touching.Clear();
            SceneManagement.SceneManager.scenes[sceneName]();
            StartNewBehaviours();
        }

        static List<MonoBehaviour> ActiveBehaviours() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

        static void StartNewBehaviours()
        {
            var behaviours = ActiveBehaviours();
            foreach (var behaviour in behaviours.Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
        }

        internal static object Send(MonoBehaviour target, string methodName, params object[] args)
        {
            var method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
        }

        internal static void Run(MonoBehaviour owner, IEnumerator steps)
        {
            var routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine routine)
        {
            if (!routine.steps.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.nextFrame = frame + 1;
            routine.resumeTime = Time.time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0f);
        }

        /// <summary>
        /// Sends OnTriggerEnter2D to both objects when two boxes start to overlap and
        /// OnTriggerStay2D while they still do; boxes are swept in order of their left edges.
        /// </summary>
        static void Triggers()
        {
            // Every box acts as a trigger and no Rigidbody2D is needed, unlike Unity;
            // OnTriggerExit2D is never sent.
            var boxes = Object.FindObjectsOfType<BoxCollider2D>()
                .Select(c => (collider: c, min: c.transform.position - c.Half(), max: c.transform.position + c.Half()))
                .OrderBy(b => b.min.x).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < boxes.Length; i++)
                for (int j = i + 1; j < boxes.Length && boxes[j].min.x < boxes[i].max.x; j++)
                {
                    var (a, b) = (boxes[i].collider, boxes[j].collider);
                    if (a.gameObject == b.gameObject || boxes[j].min.y >= boxes[i].max.y || boxes[i].min.y >= boxes[j].max.y)
                        continue;
                    var message = touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                    now.Add((a, b));
                    now.Add((b, a));
                    foreach (var behaviour in a.gameObject.components.OfType<MonoBehaviour>().ToList())
                        Send(behaviour, message, b);
                    foreach (var behaviour in b.gameObject.components.OfType<MonoBehaviour>().ToList())
                        Send(behaviour, message, a);
                }
            touching = now;
        }
    }
}
