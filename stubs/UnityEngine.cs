// A stand-in for the Unity engine, UnityEngine.UI and TextMeshPro, holding only what the Localization
// scripts, the example and the tests call. It renders nothing and loads no scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's object, component and behaviour lifecycle, coroutines, saved settings,
    /// system language and UI text types, with the static RunFrame standing in for the engine's
    /// frame loop.
    /// </summary>
    public class Object
    {
        public string name;

        public static implicit operator bool(Object obj)
        {
            // Only a null reference gives false here, whereas in Unity an object that has been
            // destroyed also gives false.
            return obj != null;
        }

        /// <summary>
        /// Switches the object off.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            // Unity removes the object at the end of the frame; this stub only switches it off, so
            // the object stays non-null and still converts to true.
            obj.SetActive(false);
        }

        /// <summary>
        /// Does nothing: no scene is loaded here.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();

        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// An inactive object's component gets Awake and OnEnable when the object is switched on.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (activeSelf && component is MonoBehaviour behaviour)
            {
                behaviour.Enable();
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            if (value == activeSelf)
            {
                return;
            }
            activeSelf = value;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                if (value)
                {
                    behaviour.Enable();
                }
                else
                {
                    behaviour.Disable();
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        private static readonly List<MonoBehaviour> awakeBehaviours = new List<MonoBehaviour>();

        private readonly List<IEnumerator> coroutines = new List<IEnumerator>();
        private bool awake;
        private bool enabled;
        private bool started;

        /// <summary>
        /// Runs the routine up to its first yield at once; RunFrame takes it on from there.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                coroutines.Add(routine);
            }
        }

        /// <summary>
        /// Plays one frame: Start for each enabled behaviour that has not started, then every
        /// coroutine whose WaitWhile no longer holds goes on to its next yield.
        /// </summary>
        public static void RunFrame()
        {
            foreach (MonoBehaviour behaviour in awakeBehaviours.ToList())
            {
                if (behaviour.enabled && !behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.SendMessage("Start");
                }
            }
            foreach (MonoBehaviour behaviour in awakeBehaviours.ToList())
            {
                foreach (IEnumerator routine in behaviour.coroutines.ToList())
                {
                    if (!(routine.Current is WaitWhile wait && wait.predicate()) && !routine.MoveNext())
                    {
                        behaviour.coroutines.Remove(routine);
                    }
                }
            }
        }

        internal void Enable()
        {
            if (!awake)
            {
                awake = true;
                awakeBehaviours.Add(this);
                SendMessage("Awake");
            }
            // Awake may have switched the object off again, as Destroy does.
            if (gameObject.activeSelf && !enabled)
            {
                enabled = true;
                SendMessage("OnEnable");
            }
        }

        internal void Disable()
        {
            if (enabled)
            {
                enabled = false;
                coroutines.Clear();
                SendMessage("OnDisable");
            }
        }

        /// <summary>
        /// Calls the nearest declaration of the message up the class chain, private or not.
        /// </summary>
        private void SendMessage(string message)
        {
            for (Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (method != null)
                {
                    method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }
    }

    public sealed class WaitWhile
    {
        internal readonly Func<bool> predicate;

        public WaitWhile(Func<bool> predicate)
        {
            this.predicate = predicate;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T();
        }
    }

    public class Sprite : Object { }

    /// <summary>
    /// Saved settings, written to PlayerPrefs.txt in the working folder at every change.
    /// </summary>
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";

        public static bool HasKey(string key)
        {
            return Load().ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return Load().TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Load();
            prefs[key] = value;
            File.WriteAllLines(FileName, prefs.Select(pair => pair.Key + "=" + pair.Value));
        }

        public static void DeleteAll()
        {
            File.Delete(FileName);
        }

        private static Dictionary<string, int> Load()
        {
            if (!File.Exists(FileName))
            {
                return new Dictionary<string, int>();
            }
            return File.ReadLines(FileName).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]));
        }
    }

    public enum SystemLanguage
    {
        Unknown,
        Hungarian
    }

    public static class Application
    {
        public static SystemLanguage systemLanguage
        {
            get
            {
                // Only Hungarian or Unknown can come back here, whereas Unity reports many
                // languages, English among them.
                return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "hu" ? SystemLanguage.Hungarian : SystemLanguage.Unknown;
            }
        }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
    }

    public class HideInInspectorAttribute : Attribute { }

    public class TextAreaAttribute : Attribute
    {
        /// <summary>
        /// The line counts are ignored in this stub, unlike Unity, which keeps them in the
        /// attribute's minLines and maxLines fields.
        /// </summary>
        public TextAreaAttribute(int minLines, int maxLines) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}
