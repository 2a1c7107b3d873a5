// Stands in for the Unity engine, which can't be had here: only the members that src/ calls, plus
// the scene list and player loop (Engine) that example/ uses to build a scene and run frames. What
// Unity would show is printed as one line on standard output, after the time since the start.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Searches components on inactive objects as well, unlike Unity's default, which leaves
        /// inactive objects out.
        /// </summary>
        public static T FindAnyObjectByType<T>() where T : Object =>
            Engine.Objects.SelectMany(o => o.Components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        bool active;

        public GameObject(string name, bool active = true)
        {
            this.name = name;
            this.active = active;
            Engine.Objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this, name = name };
            Components.Add(component);
            return component;
        }

        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            if (active != value)
            {
                Engine.Show(name + (value ? " shown" : " hidden"));
            }
            active = value;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool Started;
    }

    public class Animator : Component
    {
        public void SetTrigger(string trigger) => Engine.Show(name + " trigger " + trigger);

        public void SetInteger(string parameter, int value) => Engine.Show(name + " " + parameter + " = " + value);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public static class Random
    {
        static readonly System.Random Rng = new System.Random();

        public static int Range(int min, int max) => min > max ? Rng.Next(max, min) : Rng.Next(min, max);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.Show("Quit");
            Engine.Quitted = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Show("log " + message);
    }

    /// <summary>
    /// The stand-in's player loop: the loaded scene's objects, and its frames of 1/32 s.
    /// </summary>
    public static class Engine
    {
        const float Frame = 1f / 32;
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static int? PendingScene;
        public static Action<int> BuildScene;
        public static bool Quitted;
        public static float Now;

        /// <summary>
        /// Includes behaviours on inactive objects, so Start and Update run on them here, whereas
        /// Unity runs neither on an inactive GameObject.
        /// </summary>
        public static List<MonoBehaviour> Behaviours =>
            Objects.SelectMany(o => o.Components).OfType<MonoBehaviour>().ToList();

        public static void Load(int scene)
        {
            Objects.Clear();
            Show("scene " + scene + " loaded");
            BuildScene(scene);
        }

        public static void StartPending()
        {
            foreach (var behaviour in Behaviours.Where(b => !b.Started))
            {
                behaviour.Started = true;
                Call(behaviour, "Start");
            }
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Frame) && !Quitted; i++)
            {
                Time.deltaTime = Frame;
                Now += Frame;
                StartPending();
                Behaviours.ForEach(b => Call(b, "Update"));
                if (PendingScene is int scene)
                {
                    PendingScene = null;
                    Load(scene);
                }
            }
        }

        /// <summary>
        /// Only non-public Start and Update are found, whereas Unity calls them whatever their
        /// access.
        /// </summary>
        static void Call(MonoBehaviour behaviour, string method) =>
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(behaviour, null);

        internal static void Show(string line) => Console.WriteLine($"[{Now:0.000}s] {line}");
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.PendingScene = sceneBuildIndex;
    }
}
