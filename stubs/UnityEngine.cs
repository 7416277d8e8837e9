// Stand-in for the Unity engine: only what the game's scripts, the example and the tests call.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine.UI { }
namespace UnityEngine.EventSystems { }

namespace UnityEngine
{
#pragma warning disable 660, 661
    public class Object
    {
        bool destroyed;

        /// <summary>
        /// Destruction takes effect at once here, while Unity delays it until the current frame's
        /// update loop has ended.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                GameObject.all.Remove(gameObject);
                gameObject.components.ForEach(Destroy);
            }
        }

        /// <summary>
        /// Does nothing here; in Unity it keeps the object alive when a new scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return GameObject.Live().OfType<T>().FirstOrDefault();
        }

        public static implicit operator bool(Object obj) => !(obj is null) && !obj.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public GameObject()
        {
            all.Add(this);
        }

        internal static List<Component> Live() => all.SelectMany(g => g.components).Where(c => c).ToList();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            component.Call("Awake");
            component.Call("OnEnable");
            return component;
        }

        public void SendMessage(string methodName)
        {
            // Components without the method are skipped silently, while Unity by default logs an
            // error when no receiver is found.
            components.Where(c => c).ToList().ForEach(c => c.Call(methodName));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        internal void Call(string methodName)
        {
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        bool started;

        public static void Frame()
        {
            var behaviours = GameObject.Live().OfType<MonoBehaviour>().ToList();
            foreach (var behaviour in behaviours.Where(b => b && !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            // Update runs even on behaviours whose enabled is false, which Unity skips.
            behaviours.Where(b => b).ToList().ForEach(b => b.Call("Update"));
        }
    }

    public class Canvas : Behaviour
    {
    }

    public enum TextAnchor
    {
        UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight
    }

    public static class PlayerPrefs
    {
        const string path = "PlayerPrefs.txt";
        static Dictionary<string, string> prefs;

        static Dictionary<string, string> Prefs => prefs ??= File.Exists(path)
            ? File.ReadLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key) => Prefs.TryGetValue(key, out var value) ? int.Parse(value) : 0;
        public static string GetString(string key) => Prefs.GetValueOrDefault(key, "");
        public static void SetInt(string key, int value) => SetString(key, value.ToString());
        public static void SetFloat(string key, float value) => SetString(key, value.ToString());

        public static void SetString(string key, string value)
        {
            Prefs[key] = value;
            File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
        }

        public static void DeleteAll()
        {
            prefs = new Dictionary<string, string>();
            File.Delete(path);
        }
    }

    public static class Application
    {
        public static void OpenURL(string url) => System.Console.WriteLine(url);
    }
}
