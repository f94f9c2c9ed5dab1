// A plain stand-in for the Unity engine, which can't be had here: the members that the scripts in
// src/ call, and Player, through which a host begins the scene and runs its frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's part: NewScene drops the objects of the scene before; Frame runs one frame.
    /// </summary>
    public static class Player
    {
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static KeyCode[] released = new KeyCode[0];

        public static void NewScene()
        {
            foreach (MonoBehaviour behaviour in behaviours)
            {
                behaviour.destroyed = true;
            }
            behaviours.Clear();
            Application.isPlaying = true;
        }

        /// <summary>
        /// Start for behaviours that have not started, then Update for all, then the coroutines.
        /// </summary>
        public static void Frame(float deltaTime, params KeyCode[] keysReleased)
        {
            Time.frameCount += 1;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            released = keysReleased;
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                behaviour.Call("Update");
            }
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                behaviour.ResumeCoroutines();
            }
        }
    }

    public class GameObject
    {
        private readonly List<MonoBehaviour> components = new List<MonoBehaviour>();

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        /// <summary>
        /// Awake runs as the component is added.
        /// </summary>
        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T();
            components.Add(component);
            Player.behaviours.Add(component);
            component.Call("Awake");
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class MonoBehaviour
    {
        private class Coroutine
        {
            public string name;
            public IEnumerator routine;
            public bool stopped;
            public int frame;
            public float until;
        }

        private const BindingFlags AnyMethod = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal bool started, destroyed;

        internal void Call(string method)
        {
            GetType().GetMethod(method, AnyMethod, Type.EmptyTypes)?.Invoke(this, null);
        }

        public void StartCoroutine(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, AnyMethod);
            Begin(new Coroutine { name = methodName, routine = (IEnumerator)method.Invoke(this, null) });
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Begin(new Coroutine { routine = routine });
        }

        /// <summary>
        /// Stops every routine started under that name, also the one that is running now.
        /// </summary>
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine coroutine in coroutines.Where(c => c.name == methodName))
            {
                coroutine.stopped = true;
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in coroutines)
            {
                coroutine.stopped = true;
            }
        }

        /// <summary>
        /// Runs the routine up to its next yield; null waits for the next frame, WaitForSeconds
        /// for that much frame time.
        /// </summary>
        private void Run(Coroutine coroutine)
        {
            if (!coroutine.stopped && coroutine.routine.MoveNext() && !coroutine.stopped)
            {
                coroutine.frame = Time.frameCount;
                coroutine.until = Time.time + ((coroutine.routine.Current as WaitForSeconds)?.seconds ?? 0);
            }
            else
            {
                coroutines.Remove(coroutine);
            }
        }

        private void Begin(Coroutine coroutine)
        {
            coroutines.Add(coroutine);
            Run(coroutine);
        }

        internal void ResumeCoroutines()
        {
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.stopped || (coroutine.frame < Time.frameCount && Time.time >= coroutine.until))
                {
                    Run(coroutine);
                }
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public enum KeyCode { Return }

    public static class Input
    {
        public static bool GetKeyUp(KeyCode key)
        {
            return Player.released.Contains(key);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>
        /// Leaves max out.
        /// </summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    /// <summary>
    /// Writes to standard error, so that standard output stays the game's screen.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Application
    {
        public static bool isPlaying { get; internal set; }

        public static void Quit()
        {
            isPlaying = false;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        /// <summary>
        /// A listener on a behaviour of a scene that was dropped is not called.
        /// </summary>
        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
            {
                if (!(call.Target is MonoBehaviour behaviour && behaviour.destroyed))
                {
                    call();
                }
            }
        }
    }
}
