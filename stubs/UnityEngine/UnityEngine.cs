// Stands in for the Unity engine: only what the scripts in src/ and the example host call, and the player loop that runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Component
    {
        public GameObject gameObject;
    }

    public class GameObject
    {
        // the objects of the scene that is loaded
        internal static List<GameObject> scene = new List<GameObject>();
        public string name;
        public Transform transform = new Transform();
        public bool activeSelf = true;
        private List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            scene.Add(this);
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public static GameObject Find(string name)
        {
            return scene.FirstOrDefault(o => o.activeSelf && o.name == name);
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return scene.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToArray();
        }

        public override string ToString()
        {
            return name;
        }
    }

    // nothing sets a parent, so local and world space are one
    public class Transform
    {
        public Vector3 position;
        public Quaternion rotation = new Quaternion(0, 0, 0, 1);

        public Vector3 localPosition
        {
            get { return position; }
            set { position = value; }
        }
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
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            Quaternion q = new Quaternion(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t), Mathf.Lerp(a.w, b.w, t));
            float length = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
        }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }
    }

    public static class Time
    {
        public static int frameCount { get; internal set; }
        /// <summary>
        /// Fixed at 0.02 seconds a frame in this stub, where Unity measures the real time since the
        /// last frame; so time is always frameCount times 0.02, and 50 frames make one second.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float time => frameCount * deltaTime;
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class Sprite
    {
    }

    public class Animation : Component
    {
        // nothing is drawn here, so there is nothing to animate
        public void Play()
        {
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            // Returns nothing in this stub, where Unity returns a Coroutine handle that
            // StopCoroutine can take.
            PlayerLoop.Resume(routine);
        }

        internal void Call(string method)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }
    }

    // What the engine does each frame: Start once, Update, then the coroutines whose wait is over.
    public static class PlayerLoop
    {
        internal static List<(IEnumerator routine, float at)> waiting = new List<(IEnumerator, float)>();

        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                // Any yielded value other than WaitForSeconds, null included, counts here as a
                // wait of zero seconds, so a coroutine started from Update resumes later in that
                // same frame; Unity resumes after null on the next frame and runs a yielded
                // IEnumerator as a nested coroutine.
                waiting.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }

        public static void Frame()
        {
            Time.frameCount++;
            MonoBehaviour[] behaviours = GameObject.FindObjectsOfType<MonoBehaviour>();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                behaviour.Call("Update");
            }
            foreach (var wait in waiting.Where(w => w.at <= Time.time).ToList())
            {
                waiting.Remove(wait);
                Resume(wait.routine);
            }
        }

        public static void Run(float seconds)
        {
            for (int frames = (int)MathF.Round(seconds / Time.deltaTime); frames > 0; frames--)
            {
                Frame();
            }
        }
    }
}
