// Stand-in for the Unity engine, which can't be had here: only the members that the menu scripts
// call, and the little of the player loop that they rely on (messages sent by name, Invoke, scene
// loads, key presses), driven by the console start in example/ through EngineLoop.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static implicit operator bool(Object o) => o is not null;
    }

    public class Component : Object
    {
        public GameObject gameObject;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message) => Debug.Log(message);

        public void Invoke(string methodName, float time) => EngineLoop.invokes.Add((EngineLoop.time + time, this, methodName));

        internal bool Send(string message, BindingFlags visibility = BindingFlags.Public | BindingFlags.NonPublic)
        {
            var method = GetType().GetMethod(message, visibility | BindingFlags.Instance, Type.EmptyTypes);
            method?.Invoke(this, null);
            return method != null;
        }
    }

    public class GameObject : Object
    {
        bool active = true;
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        /// <summary>A new object belongs to the scene that is being built.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            EngineLoop.building.Add(this);
        }

        public bool activeSelf => active;

        /// <summary>The stand-in has no parenting, so every object is a root.</summary>
        public bool activeInHierarchy => active;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this, name = name };
            components.Add(component);
            return component;
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (EngineLoop.scene.Contains(this)) EngineLoop.Enable(this, value);
        }

        public static GameObject Find(string name) => EngineLoop.scene.FirstOrDefault(g => g.active && g.name == name);
    }

    public class Transform : Component
    {
        public Vector3 position;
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

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>A disabled source stays silent, as in Unity.</summary>
        public void Play()
        {
            if (enabled) Debug.Log("(sound) " + name);
        }
    }

    public enum KeyCode { Escape }

    public enum RuntimePlatform { Android }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => EngineLoop.pressed == key;
    }

    public static class Application
    {
        /// <summary>The game's build target.</summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;

        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Kept in memory; once Load names a file, read from it and saved to it on each change.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        static readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        static string file;

        public static void Load(string path)
        {
            file = path;
            if (!File.Exists(path)) return;
            foreach (var fields in File.ReadAllLines(path).Select(line => line.Split('\t')))
            {
                if (fields[0] == "int") ints[fields[1]] = int.Parse(fields[2], CultureInfo.InvariantCulture);
                else floats[fields[1]] = float.Parse(fields[2], CultureInfo.InvariantCulture);
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var value) ? value : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0) => floats.TryGetValue(key, out var value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
            Save();
        }

        public static void SetFloat(string key, float value)
        {
            floats[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            ints.Clear();
            floats.Clear();
            Save();
        }

        static void Save()
        {
            if (file == null) return;
            File.WriteAllLines(file, ints.Select(p => FormattableString.Invariant($"int\t{p.Key}\t{p.Value}"))
                .Concat(floats.Select(p => FormattableString.Invariant($"float\t{p.Key}\t{p.Value}"))));
        }
    }

    /// <summary>
    /// The part of the player loop that the start drives: it registers how a build index is built,
    /// then clicks buttons, presses keys, advances time and runs frames.
    /// </summary>
    public static class EngineLoop
    {
        public static Action<int> BuildScene;
        internal static List<GameObject> scene = new List<GameObject>(), building = new List<GameObject>();
        internal static int sceneIndex = -1, pendingScene = -1;
        internal static float time;
        internal static KeyCode? pressed;
        internal static readonly List<(float at, MonoBehaviour target, string method)> invokes = new List<(float, MonoBehaviour, string)>();

        static List<MonoBehaviour> Scripts(GameObject g) => g.components.OfType<MonoBehaviour>().ToList();

        static List<MonoBehaviour> LiveScripts() => scene.Where(g => g.activeSelf).SelectMany(Scripts).ToList();

        /// <summary>Sends Awake the first time, then OnEnable or OnDisable.</summary>
        internal static void Enable(GameObject g, bool on)
        {
            foreach (var script in Scripts(g))
            {
                if (on && !script.awoken)
                {
                    script.awoken = true;
                    script.Send("Awake");
                }
                script.Send(on ? "OnEnable" : "OnDisable");
            }
        }

        static void StartScripts()
        {
            foreach (var script in LiveScripts().Where(s => !s.started))
            {
                script.started = true;
                script.Send("Start");
            }
        }

        /// <summary>Disables and drops the current scene, then builds the one of that build index.</summary>
        static void Load(int index)
        {
            foreach (var g in scene.Where(g => g.activeSelf).ToList()) Enable(g, false);
            invokes.Clear();
            pendingScene = -1;
            BuildScene(index);
            scene = building;
            building = new List<GameObject>();
            sceneIndex = index;
            foreach (var g in scene.Where(g => g.activeSelf).ToList()) Enable(g, true);
        }

        /// <summary>Sends a button's click: the public method of that name on the scene's active scripts.</summary>
        public static bool Click(string handler)
        {
            var received = false;
            foreach (var script in LiveScripts()) received |= script.Send(handler, BindingFlags.Public);
            return received;
        }

        /// <summary>The key reads as pressed during the next frame.</summary>
        public static void Press(KeyCode key) => pressed = key;

        /// <summary>Advances time and runs what Invoke scheduled by then.</summary>
        public static void Wait(float seconds)
        {
            time += seconds;
            foreach (var due in invokes.Where(i => i.at <= time).OrderBy(i => i.at).ToList())
            {
                invokes.Remove(due);
                due.target.Send(due.method);
            }
        }

        /// <summary>Loads a scene that was asked for, then runs Start where it is due and Update.</summary>
        public static void Frame()
        {
            if (pendingScene >= 0) Load(pendingScene);
            StartScripts();
            foreach (var script in LiveScripts()) script.Send("Update");
            pressed = null;
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;

        /// <summary>Every object of the scene, as the stand-in has no parenting.</summary>
        public GameObject[] GetRootGameObjects() => EngineLoop.scene.ToArray();
    }

    /// <summary>As in Unity, a scene asked for loads at the end of the frame.</summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => EngineLoop.pendingScene = sceneBuildIndex;

        public static Scene GetActiveScene() => new Scene { buildIndex = EngineLoop.sceneIndex };
    }
}

namespace UnityEngine.Advertisements
{
}

namespace EasyMobile
{
}
