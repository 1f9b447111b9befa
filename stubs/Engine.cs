// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform) and, in StandIn.Host, for the host's part: it sets inspector values,
// loads the scene, runs frames with their messages, physics and triggers, and delivers taps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;

namespace UnityEngine {
    public class Object {
        public string name;
        internal bool destroyed;

        public static void Destroy(Object obj) {
            StandIn.Host.Destroy(obj);
        }

        /// <summary>
        /// Does nothing here, unlike Unity, where it keeps the object through scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) {
        }

        /// <summary>
        /// Includes components on inactive objects, unlike Unity's FindObjectsOfType, which skips
        /// them.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type) {
            return StandIn.Host.components.Where(type.IsInstanceOfType).ToArray();
        }
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public bool activeInHierarchy {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component {
            T component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            components.Add(component);
            StandIn.Host.components.Add(component);
            return component;
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Includes inactive children, unlike Unity's overload without includeInactive, which
        /// leaves them out.
        /// </summary>
        public T[] GetComponentsInChildren<T>() {
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        /// <summary>
        /// Only sets the flag, unlike Unity, which also sends OnEnable or OnDisable and, on first
        /// activation, Awake.
        /// </summary>
        public void SetActive(bool value) {
            activeSelf = value;
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        public void StartCoroutine(string methodName) {
            StandIn.Host.StartCoroutine(this, methodName, (IEnumerator)StandIn.Host.Find(GetType(), methodName).Invoke(this, null));
        }

        public void StartCoroutine(IEnumerator routine) {
            StandIn.Host.StartCoroutine(this, null, routine);
        }

        public void StopCoroutine(string methodName) {
            StandIn.Host.routines.RemoveAll(r => r.owner == this && r.name == methodName);
        }

        public void Invoke(string methodName, float time) {
            StandIn.Host.invokes.Add((this, methodName, Time.time + time));
        }

        public static void print(object message) {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// Positions only: the world position is the parent's plus the local one.
    /// </summary>
    public class Transform : Component {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        /// <summary>
        /// A fixed field, unlike Unity, which computes up from the rotation; this Transform has no
        /// rotation.
        /// </summary>
        public Vector3 up = new Vector3(0, 1, 0);
        Transform parentTransform;

        public Transform parent {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public Vector3 position {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void SetParent(Transform newParent, bool worldPositionStays) {
            Vector3 world = position;
            parent?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
                position = world;
        }
    }

    public class WaitForEndOfFrame {
    }

    public class SerializeField : Attribute {
    }

    public class HideInInspector : Attribute {
    }

    public class HeaderAttribute : Attribute {
        public HeaderAttribute(string header) {
        }
    }

    public class RangeAttribute : Attribute {
        public RangeAttribute(float min, float max) {
        }
    }
}

namespace StandIn {
    /// <summary>
    /// The host's part, as the engine plays it: the scene is every object made since the last Reset.
    /// </summary>
    public static class Host {
        internal class Routine {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator steps;
        }

        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly HashSet<Component> started = new HashSet<Component>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static int queuedTouches;
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>
        /// Sets a field by name, private ones included, as a scene file does.
        /// </summary>
        public static void Set(object target, string field, object value) {
            for (Type type = target.GetType(); type != null; type = type.BaseType) {
                FieldInfo info = type.GetField(field, All);
                if (info != null) {
                    info.SetValue(target, value);
                    return;
                }
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        /// <summary>
        /// Fills unset serialized arrays and lists, sends Awake to every component in the order of
        /// creation, then Start.
        /// </summary>
        public static void Load() {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>()) {
                for (Type type = script.GetType(); type != null; type = type.BaseType) {
                    foreach (FieldInfo info in type.GetFields(All)) {
                        Type fieldType = info.FieldType;
                        bool serialized = info.IsPublic || info.IsDefined(typeof(SerializeField));
                        bool list = fieldType.IsGenericType && fieldType.GetGenericTypeDefinition() == typeof(List<>);
                        if (serialized && info.GetValue(script) == null && (fieldType.IsArray || list))
                            info.SetValue(script, fieldType.IsArray ? Array.CreateInstance(fieldType.GetElementType(), 0) : Activator.CreateInstance(fieldType));
                    }
                }
            }
            // Awake reaches components on inactive objects too, unlike Unity, which delays Awake
            // until an object is first active.
            foreach (Component component in components.ToArray())
                Send(component, "Awake");
            StartNew();
        }

        /// <summary>
        /// Runs frames of 1/50 s each.
        /// </summary>
        public static void Frame(int count = 1) {
            for (int i = 0; i < count; i++) {
                Input.touchCount = queuedTouches > 0 ? 1 : 0;
                queuedTouches = Math.Max(0, queuedTouches - 1);
                Time.time += Time.deltaTime;
                StartNew();
                // Exactly one FixedUpdate runs per frame, unlike Unity, which may run several or
                // none depending on the time step.
                SendAll("FixedUpdate");
                Physics();
                SendAll("Update");
                foreach (var invoke in invokes.Where(v => v.time <= Time.time).ToArray()) {
                    invokes.Remove(invoke);
                    Send(invoke.owner, invoke.method);
                }
                foreach (Routine routine in routines.ToArray()) {
                    // Each routine advances one step per frame whatever it yielded, so
                    // WaitForEndOfFrame resumes here before LateUpdate, unlike Unity, which waits
                    // for the yielded instruction.
                    if (routines.Contains(routine) && (routine.owner.destroyed || !routine.steps.MoveNext()))
                        routines.Remove(routine);
                }
                foreach (Animation animation in components.OfType<Animation>())
                    animation.Step(Time.deltaTime);
                foreach (AudioSource source in components.OfType<AudioSource>())
                    source.Step(Time.deltaTime);
                SendAll("LateUpdate");
                Input.touchCount = 0;
            }
        }

        /// <summary>
        /// Queues a touch that begins in the next frame; several queued touches begin one a frame.
        /// </summary>
        public static void Touch() {
            queuedTouches++;
        }

        /// <summary>
        /// Forgets the whole scene, time and touches, and the ad SDK's state.
        /// </summary>
        public static void Reset() {
            components.Clear();
            routines.Clear();
            invokes.Clear();
            started.Clear();
            touching.Clear();
            queuedTouches = 0;
            Time.time = 0;
            Advertisement.initialized = false;
        }

        internal static void Destroy(UnityEngine.Object obj) {
            // Takes effect at once, with OnDestroy sent now, unlike Unity, which defers
            // destruction to the end of the frame.
            obj.destroyed = true;
            if (obj is GameObject gameObject) {
                foreach (Component component in gameObject.GetComponentsInChildren<Component>())
                    Destroy(component);
            } else if (components.Remove((Component)obj)) {
                Send((Component)obj, "OnDestroy");
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, string name, IEnumerator steps) {
            if (steps.MoveNext())
                routines.Add(new Routine { owner = owner, name = name, steps = steps });
        }

        internal static MethodInfo Find(Type type, string name) {
            for (; type != null; type = type.BaseType) {
                MethodInfo method = type.GetMethod(name, All);
                if (method != null)
                    return method;
            }
            return null;
        }

        static void Send(Component component, string message, params object[] args) {
            MethodInfo method = component is MonoBehaviour ? Find(component.GetType(), message) : null;
            // An exception from a message stops the whole frame, unlike Unity, which logs it and
            // goes on with the other scripts.
            method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        static bool Runs(Behaviour behaviour) {
            return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        static void StartNew() {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray()) {
                if (Runs(script) && started.Add(script))
                    Send(script, "Start");
            }
        }

        static void SendAll(string message) {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray()) {
                if (Runs(script))
                    Send(script, message);
            }
        }

        /// <summary>
        /// Moves bodies by gravity and velocity, then sends trigger messages to the scripts of both
        /// objects when two boxes, one of them a trigger, start or stop overlapping.
        /// </summary>
        static void Physics() {
            foreach (Rigidbody2D body in components.OfType<Rigidbody2D>().Where(b => b.gameObject.activeInHierarchy))
                body.Step(Time.fixedDeltaTime);

            BoxCollider2D[] boxes = components.OfType<BoxCollider2D>().Where(b => b.enabled && b.gameObject.activeInHierarchy).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < boxes.Length; i++) {
                for (int j = i + 1; j < boxes.Length; j++) {
                    // Trigger pairs need no Rigidbody2D, and non-trigger boxes never collide or
                    // block each other, unlike Unity, which needs a Rigidbody2D on one side and
                    // resolves solid contacts.
                    if ((boxes[i].isTrigger || boxes[j].isTrigger) && boxes[i].Overlaps(boxes[j]))
                        now.Add((boxes[i], boxes[j]));
                }
            }
            foreach (var pair in now.Except(touching).ToArray())
                Trigger("OnTriggerEnter2D", pair);
            foreach (var pair in touching.Except(now).Where(p => !p.Item1.destroyed && !p.Item2.destroyed).ToArray())
                Trigger("OnTriggerExit2D", pair);
            touching = now;
        }

        static void Trigger(string message, (Collider2D first, Collider2D second) pair) {
            foreach (Component component in pair.first.gameObject.components.ToArray())
                Send(component, message, pair.second);
            foreach (Component component in pair.second.gameObject.components.ToArray())
                Send(component, message, pair.first);
        }
    }
}
