// Stand-in for the Unity engine's player loop, clock, keyboard and console (Time, Input, KeyCode, Debug), with
// Engine, the host's side of it: it plays frames at a fixed step, keeps prefabs out of the scene and clears it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> doomed = new List<Object>();
        static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static List<(MonoBehaviour owner, IEnumerator routine, float wake)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
        static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Takes an object and its children out of the scene: it is never updated, found or touched by physics,
        /// and serves as a prefab for Instantiate.
        /// </summary>
        public static GameObject Prefab(GameObject original)
        {
            objects.Remove(original);
            foreach (Transform child in original.transform.children)
                Prefab(child.gameObject);
            return original;
        }

        public static void Clear()
        {
            objects.Clear();
            doomed.Clear();
            started.Clear();
            routines.Clear();
            Physics.touching.Clear();
            Input.held.Clear();
            Time.time = 0;
        }

        /// <summary>
        /// One frame: Awake then Start for the new components, FixedUpdate, the physics step, Update, the
        /// coroutines that are due, and last the objects destroyed during the frame.
        /// </summary>
        public static void Frame()
        {
            Time.time += Time.deltaTime;
            List<MonoBehaviour> fresh = Live<MonoBehaviour>().Where(b => !started.Contains(b)).ToList();
            foreach (MonoBehaviour behaviour in fresh)
                Send(behaviour, "Awake");
            foreach (MonoBehaviour behaviour in fresh)
            {
                started.Add(behaviour);
                Send(behaviour, "Start");
            }

            List<MonoBehaviour> live = Live<MonoBehaviour>().Where(started.Contains).ToList();
            foreach (MonoBehaviour behaviour in live)
                Send(behaviour, "FixedUpdate");
            Physics.Step();
            foreach (MonoBehaviour behaviour in live)
                Send(behaviour, "Update");

            foreach (var entry in routines.ToList())
            {
                // As in the engine, a coroutine stops with its object.
                if (!entry.owner || !entry.owner.gameObject.activeInHierarchy)
                    routines.Remove(entry);
                else if (entry.wake < Time.time)
                {
                    routines.Remove(entry);
                    Resume(entry.owner, entry.routine);
                }
            }

            foreach (Object obj in doomed)
                Remove(obj);
            doomed.Clear();
        }

        internal static IEnumerable<T> Live<T>()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>();
        }

        /// <summary>
        /// Runs the routine up to its next yield, a WaitForSeconds or null.
        /// </summary>
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        /// <summary>
        /// Calls the method of that name, whatever its access, on a live behaviour of an active object.
        /// </summary>
        internal static void Send(MonoBehaviour target, string message, params object[] args)
        {
            if (target.doomed || !target.gameObject.activeInHierarchy)
                return;
            Type type = target.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
                messages[(type, message)] = method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        static void Remove(Object obj)
        {
            obj.destroyed = true;
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                return;
            }
            GameObject gameObject = (GameObject)obj;
            objects.Remove(gameObject);
            gameObject.transform.SetParent(null);
            foreach (Transform child in gameObject.transform.children.ToList())
                Remove(child.gameObject);
            foreach (Component part in gameObject.components)
                part.destroyed = true;
        }
    }

    public static class Time
    {
        public const float deltaTime = 0.02f;
        public const float fixedDeltaTime = 0.02f;

        public static float time { get; internal set; }
    }

    public enum KeyCode { Space, UpArrow, DownArrow, RightArrow, LeftArrow, E, Q, Z, D, S }

    public static class Input
    {
        /// <summary>
        /// The keys the host holds down.
        /// </summary>
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }
}
