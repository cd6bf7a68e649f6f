// Stand-in for the Unity engine, which can't be had here: only the members that the game's scripts
// call, and Engine, which plays the engine's part for the example (scenes by name, frames, held keys
// and button taps). Nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// False for null and for a destroyed object, so `if (GameObject.Find(name))` works.
        /// </summary>
        public static implicit operator bool(Object o)
        {
            return o != null && !o.destroyed;
        }

        /// <summary>
        /// Takes a GameObject out of the scene at once, with its components, and sends them OnDestroy.
        /// A null is ignored.
        /// </summary>
        public static void Destroy(Object o)
        {
            GameObject go = o as GameObject;
            if (!go)
            {
                return;
            }
            go.destroyed = true;
            GameObject.all.Remove(go);
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                Engine.Send(c, "OnDestroy");
            }
        }

        public static void DontDestroyOnLoad(Object o)
        {
            ((GameObject)o).keep = true;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool keep;
        public string tag;
        public Transform transform;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            activeSelf = true;
            transform = new Transform { gameObject = this };
            all.Add(this);
        }

        public bool activeSelf { get; private set; }

        public GameObject gameObject
        {
            get { return this; }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        /// <summary>
        /// Awake is not sent here: the next frame sends it, once the caller has set the fields.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this, name = name };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
            {
                if (c is T)
                {
                    return c as T;
                }
            }
            return null;
        }

        public static GameObject Find(string name)
        {
            return all.Find(g => g.activeSelf && g.name == name);
        }

        public static GameObject FindWithTag(string tag)
        {
            return all.Find(g => g.activeSelf && g.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Quaternion rotation;
        public Vector3 position;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// Runs the routine to its first yield at once; Engine.Frame resumes it.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Routine r = new Engine.Routine { owner = this, body = routine };
            if (r.Step())
            {
                Engine.routines.Add(r);
            }
        }
    }

    /// <summary>
    /// The engine's part, which the example drives: the scenes by name, one frame at a time, the held
    /// key and the taps of UI buttons.
    /// </summary>
    public static class Engine
    {
        public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static string Scene;
        internal static List<Routine> routines = new List<Routine>();
        internal static AsyncOperation loading;
        internal static KeyCode? held;
        static int frame;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double wait;
            public int frame;

            /// <summary>
            /// Resumes the routine; false once it has ended. A WaitForSeconds sets the scaled time
            /// to wait, any other yield waits for the next frame (wait below 0).
            /// </summary>
            public bool Step()
            {
                if (!body.MoveNext())
                {
                    return false;
                }
                WaitForSeconds w = body.Current as WaitForSeconds;
                wait = w != null ? w.seconds : -1;
                frame = Engine.frame;
                return true;
            }
        }

        /// <summary>
        /// One frame of the given length in seconds, with the key held: the loading scene moves on,
        /// then Awake, Start and Update, then the coroutines.
        /// </summary>
        public static void Frame(double length, KeyCode? key = null)
        {
            frame++;
            held = key;
            double delta = length * Time.timeScale;
            Time.deltaTime = (float)delta;
            if (loading != null && loading.progress < 0.9f)
            {
                loading.progress = Math.Min(0.9f, loading.progress + 0.1f);
            }
            else if (loading != null && loading.allowSceneActivation)
            {
                AsyncOperation done = loading;
                loading = null;
                SceneManager.LoadScene(done.scene);
                done.progress = 1;
                done.isDone = true;
            }
            foreach (MonoBehaviour b in Active())
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
            }
            foreach (MonoBehaviour b in Active())
            {
                if (b.awoken && b.enabled && !b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (MonoBehaviour b in Active())
            {
                if (b.started && b.enabled)
                {
                    Send(b, "Update");
                }
            }
            // Routines started while resuming others wait from the next frame on.
            foreach (Routine r in routines.ToArray())
            {
                if (r.owner.destroyed)
                {
                    routines.Remove(r);
                }
                else if (r.wait >= 0 ? (r.wait -= delta) < 1e-6 : r.frame < frame)
                {
                    if (!r.Step())
                    {
                        routines.Remove(r);
                    }
                }
            }
            held = null;
        }

        /// <summary>
        /// A UI button: calls the public method on the first active component that has it.
        /// </summary>
        public static bool Tap(string method)
        {
            foreach (MonoBehaviour b in Active())
            {
                if (b.enabled && Send(b, method, BindingFlags.Public))
                {
                    return true;
                }
            }
            return false;
        }

        internal static bool Send(Component c, string message, BindingFlags access = BindingFlags.Public | BindingFlags.NonPublic)
        {
            MethodInfo m = c.GetType().GetMethod(message, BindingFlags.Instance | access, null, Type.EmptyTypes, null);
            if (m != null)
            {
                m.Invoke(c, null);
            }
            return m != null;
        }

        /// <summary>
        /// The behaviours on active objects, each checked again when its turn comes.
        /// </summary>
        static IEnumerable<MonoBehaviour> Active()
        {
            foreach (GameObject go in GameObject.all.ToArray())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour && !c.destroyed && go.activeSelf)
                    {
                        yield return (MonoBehaviour)c;
                    }
                }
            }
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

    public class AsyncOperation
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation = true;
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        /// <summary>
        /// Angles in degrees, turned about z, then x, then y.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            double h = Math.PI / 360;
            double cx = Math.Cos(x * h), sx = Math.Sin(x * h), cy = Math.Cos(y * h), sy = Math.Sin(y * h);
            double cz = Math.Cos(z * h), sz = Math.Sin(z * h);
            return new Quaternion
            {
                x = (float)(cy * sx * cz + sy * cx * sz),
                y = (float)(sy * cx * cz - cy * sx * sz),
                z = (float)(cy * cx * sz - sy * sx * cz),
                w = (float)(cy * cx * cz + sy * sx * sz)
            };
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
    }

    public static class Screen
    {
        public static int height = 1280;
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key)
        {
            return Engine.held == key;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// Kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            int value;
            ints.TryGetValue(key, out value);
            return value;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public enum TextAnchor
    {
        UpperCenter
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height)
        {
        }
    }

    public class HideInInspectorAttribute : Attribute
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Destroys every object not kept across loads, makes the scene's objects with its builder,
        /// and sends OnLevelWasLoaded to the objects that stayed.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            List<GameObject> kept = GameObject.all.FindAll(g => g.keep);
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if (!go.keep)
                {
                    Object.Destroy(go);
                }
            }
            Engine.Scene = sceneName;
            Engine.Scenes[sceneName]();
            foreach (GameObject go in kept)
            {
                foreach (Component c in go.components.ToArray())
                {
                    Engine.Send(c, "OnLevelWasLoaded");
                }
            }
        }

        /// <summary>
        /// The frames raise progress up to 0.9, and load the scene once allowSceneActivation is true.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.loading = new AsyncOperation { scene = sceneName };
            return Engine.loading;
        }
    }
}
