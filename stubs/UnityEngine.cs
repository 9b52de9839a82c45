// Stand-in for the Unity 4 engine: only the members that the scripts and the host call. It is no
// renderer; Engine plays frames as the engine does: Start once, then Update, coroutines and
// delayed destroys, and Application.LoadLevel builds the scenes that the host registers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// This stub has only the fields, a constructor and ToString, and compares vectors exactly,
    /// field by field. Unity's Vector3 also has arithmetic operators and an == that treats nearly
    /// equal vectors as equal.
    /// </summary>
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        // The maximum is excluded.
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }

    /// <summary>
    /// Unity overloads == and the bool conversion on Object so that a destroyed object compares
    /// equal to null. This stub has neither, so a removed object only carries the destroyed flag
    /// and is still not null.
    /// </summary>
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }

        /// <summary>
        /// Unity calls Awake and OnEnable on the new component inside AddComponent. This stub calls
        /// nothing, and the component's first message is Start on the next Engine.PlayFrame.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T)
                    return (T)component;
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    // No parents here, so local and world coordinates are the same.
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Vector3 position { get { return localPosition; } set { localPosition = value; } }
    }

    public class Texture2D : Object
    {
    }

    public class Material : Object
    {
        public Texture2D mainTexture;
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        Material instance;

        // The first read gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (instance == null)
                {
                    instance = new Material { name = sharedMaterial.name + " (Instance)", mainTexture = sharedMaterial.mainTexture };
                    sharedMaterial = instance;
                }
                return instance;
            }
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>
        /// Unity's StartCoroutine returns a Coroutine handle; this one returns nothing.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Step(new Engine.Coroutine { owner = this, routine = routine });
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; private set; }

        // Ends the current scene and builds the one registered under that name.
        public static void LoadLevel(string name)
        {
            Action build;
            if (!Engine.scenes.TryGetValue(name, out build))
            {
                Console.WriteLine("Level '" + name + "' couldn't be loaded: it is not in the build settings.");
                return;
            }
            Engine.Clear();
            loadedLevelName = name;
            build();
        }

        // There is no browser here: the address is printed.
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }
    }

    // The host's part of the engine: the build settings, the scene's objects and the frame loop.
    public static class Engine
    {
        internal sealed class Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public float due;
            public int frame;
        }

        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static int frameCount;

        public static IList<GameObject> sceneObjects { get { return objects.AsReadOnly(); } }

        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        // Forgets the scenes, the objects and the clock.
        public static void Reset()
        {
            Clear();
            scenes.Clear();
            Time.time = 0f;
            frameCount = 0;
        }

        // Ends the scene: its objects, their coroutines and pending destroys.
        internal static void Clear()
        {
            foreach (GameObject obj in objects.ToArray())
                Remove(obj);
            coroutines.Clear();
            destroys.Clear();
        }

        public static void PlayFrame(float seconds)
        {
            frameCount++;
            Time.deltaTime = seconds;
            Time.time += seconds;
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (!behaviour.started && !behaviour.destroyed)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.started && !behaviour.destroyed)
                    Send(behaviour, "Update");
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.frame < frameCount && coroutine.due <= Time.time && coroutines.Remove(coroutine))
                    Step(coroutine);
            }
            foreach (KeyValuePair<Object, float> destroy in destroys.ToArray())
            {
                if (destroy.Value <= Time.time && destroys.Remove(destroy))
                    Remove(destroy.Key);
            }
        }

        // Runs the routine up to its next yield and schedules the one after.
        internal static void Step(Coroutine coroutine)
        {
            if (coroutine.owner.destroyed || !coroutine.routine.MoveNext())
                return;
            WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
            coroutine.due = Time.time + (wait == null ? 0f : wait.seconds);
            coroutine.frame = frameCount;
            coroutines.Add(coroutine);
        }

        internal static void Remove(Object obj)
        {
            obj.destroyed = true;
            GameObject gameObject = obj as GameObject;
            if (gameObject == null)
            {
                ((Component)obj).gameObject.components.Remove((Component)obj);
                return;
            }
            objects.Remove(gameObject);
            foreach (Component component in gameObject.components)
                component.destroyed = true;
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject obj in objects)
            {
                foreach (Component component in obj.components)
                {
                    if (component is MonoBehaviour)
                        behaviours.Add((MonoBehaviour)component);
                }
            }
            return behaviours;
        }

        // The engine calls Start and Update by name, private as they are.
        static void Send(MonoBehaviour behaviour, string message)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
                method.Invoke(behaviour, null);
        }
    }
}
