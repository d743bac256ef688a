// Stand-in for the Unity engine's object model: GameObjects with their scripts and transforms, the frames
// (Awake, Start, Update, Invoke, coroutines, animation events), and Time.Run, which runs the frames for a span of game time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Object
    {
        public string name;

        /// <summary>
        /// Destroys at once, whereas Unity delays destruction until after the current frame's
        /// update loop.
        /// </summary>
        public static void Destroy(Object target)
        {
            GameObject gameObject = target as GameObject;
            if (gameObject == null)
            {
                Component component = (Component)target;
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                return;
            }
            foreach (Transform child in gameObject.transform.children.ToArray())
            {
                Destroy(child.gameObject);
            }
            gameObject.transform.SetParent(null);
            foreach (Behaviour behaviour in gameObject.components.OfType<Behaviour>().ToArray())
            {
                Destroy(behaviour);
            }
        }

        /// <summary>
        /// Copies keep the original name and get no Awake, unlike Unity, which appends (Clone) and
        /// awakens active copies. As in Unity, references inside the copied tree point to the
        /// copies.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject root = original as GameObject ?? (original as Component).gameObject;
            Copy(root, parent, copies);
            foreach (Object copy in copies.Values)
            {
                for (Type type = copy.GetType(); type != null; type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        Object value = field.GetValue(copy) as Object;
                        if (value != null && copies.ContainsKey(value))
                        {
                            field.SetValue(copy, copies[value]);
                        }
                    }
                }
            }
            return (T)copies[original];
        }

        private static void Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = (GameObject)original.MemberwiseClone();
            copies[original] = copy;
            copy.components = new List<Component>();
            foreach (Component component in original.components)
            {
                Component clone = (Component)component.MemberwiseClone();
                copies[component] = clone;
                copy.components.Add(clone);
                if (clone is Behaviour)
                {
                    Behaviour.all.Add((Behaviour)clone);
                }
            }
            copy.transform.children = new List<Transform>();
            copy.transform.parentTransform = null;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform, copies);
            }
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<RectTransform>();
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only sets the flag; Unity also sends OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Sends Awake even on an inactive object, whereas Unity waits until the object becomes
        /// active.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (component is Behaviour)
            {
                Behaviour.all.Add(component as Behaviour);
                (component as Behaviour).Send("Awake");
            }
            return component;
        }
    }

    public class Component : Object
    {
        internal bool destroyed;

        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            if (gameObject.activeSelf)
            {
                found.AddRange(gameObject.components.OfType<T>());
                foreach (Transform child in transform.children)
                {
                    found.AddRange(child.GetComponentsInChildren<T>());
                }
            }
            return found.ToArray();
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentTransform; }
        }

        /// <summary>
        /// Ignores scale and has no rotation, whereas Unity applies the parent's full transform.
        /// </summary>
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            if (parent != null)
            {
                parent.children.Remove(this);
            }
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
            position = world;
        }

        public void SetAsLastSibling()
        {
            parent.children.Remove(this);
            parent.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Rect rect
        {
            get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); }
        }
    }

    public class Behaviour : Component
    {
        internal static List<Behaviour> all = new List<Behaviour>();
        public bool enabled = true;
        private bool started;

        internal void Send(string method)
        {
            MethodInfo info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (info != null)
            {
                info.Invoke(this, null);
            }
        }

        internal static void Frame()
        {
            all.RemoveAll(behaviour => behaviour.destroyed);
            foreach (Behaviour behaviour in all.ToArray())
            {
                if (!behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    if (!behaviour.started)
                    {
                        behaviour.started = true;
                        behaviour.Send("Start");
                    }
                    behaviour.Send("Update");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        private static List<KeyValuePair<float, Action>> waiting = new List<KeyValuePair<float, Action>>();

        public void Invoke(string methodName, float time)
        {
            Wait(time, () => Send(methodName));
        }

        /// <summary>
        /// Runs the first step even on an inactive object, where Unity refuses to start the
        /// coroutine. Any yielded value other than WaitForSeconds counts as a zero-second wait.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                Wait(wait == null ? 0 : wait.seconds, () =>
                {
                    if (gameObject.activeInHierarchy)
                    {
                        StartCoroutine(routine);
                    }
                });
            }
        }

        private void Wait(float time, Action action)
        {
            waiting.Add(new KeyValuePair<float, Action>(Time.time + time, () =>
            {
                if (!destroyed)
                {
                    action();
                }
            }));
        }

        internal static void RunWaiting()
        {
            foreach (KeyValuePair<float, Action> due in waiting.Where(w => w.Key <= Time.time).ToArray())
            {
                waiting.Remove(due);
                due.Value();
            }
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public enum WrapMode
    {
        Loop,
        ClampForever
    }

    public class Animation : Behaviour
    {
        public WrapMode wrapMode;
        private Dictionary<string, KeyValuePair<float, string>> clips = new Dictionary<string, KeyValuePair<float, string>>();
        private string eventName;
        private float eventTime;

        /// <summary>
        /// A clip here is only a delay and an optional method name, not an AnimationClip. Play just
        /// schedules that method on the object's MonoBehaviours and animates nothing.
        /// </summary>
        public void AddClip(string clipName, float time = 0, string functionName = null)
        {
            clips[clipName] = new KeyValuePair<float, string>(time, functionName);
        }

        public void Play(string clipName)
        {
            eventTime = Time.time + clips[clipName].Key;
            eventName = clips[clipName].Value;
        }

        private void Update()
        {
            if (eventName != null && Time.time >= eventTime)
            {
                string method = eventName;
                eventName = null;
                foreach (Behaviour script in gameObject.components.OfType<MonoBehaviour>().ToArray())
                {
                    script.Send(method);
                }
            }
        }
    }

    public static class Time
    {
        public static float time { get; private set; }

        /// <summary>
        /// Unity has no Time.Run. Here time advances in steps of a thirtieth of a second, each
        /// running Start and Update and then any due Invoke calls and coroutine steps.
        /// </summary>
        public static void Run(float seconds)
        {
            float end = time + seconds;
            while (time < end)
            {
                time += 1f / 30;
                Behaviour.Frame();
                MonoBehaviour.RunWaiting();
            }
        }
    }
}
