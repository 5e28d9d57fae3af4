// Stands in for Unity, the host that runs the game: only the members that the game and its example call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        private bool _destroyed;

        public static implicit operator bool(Object target)
        {
            return !ReferenceEquals(target, null) && !target._destroyed;
        }

        /// <summary>
        /// The flag is set at once in this stub, while Unity destroys the object after the current
        /// frame's update.
        /// </summary>
        public static void Destroy(Object target)
        {
            target._destroyed = true;
        }

        /// <summary>
        /// Only a GameObject original works here; Unity also clones a component and returns the
        /// copy's matching component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var copies = new Dictionary<Object, Object>();
            var copy = (original as GameObject).Copy(copies);
            foreach (var pair in copies.Where(pair => pair.Key is Component && !(pair.Key is Transform)))
            {
                for (var type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    // Every field is copied here, non-serialized ones included, while Unity copies
                    // only serialized state.
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var value = field.GetValue(pair.Key);
                        field.SetValue(pair.Value, value is Object && copies.ContainsKey((Object)value) ? copies[(Object)value] : value);
                    }
                }
            }
            foreach (var pair in copies.Where(pair => pair.Key is GameObject))
            {
                ((GameObject)pair.Value).SetActive(((GameObject)pair.Key).activeSelf);
            }
            return copy as T;
        }
    }

    public sealed class GameObject : Object
    {
        private readonly List<Component> _components = new List<Component>();

        public GameObject()
        {
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        private Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            _components.Add(component);
            if (activeSelf)
            {
                Enable(component);
            }
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return _components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return GetComponent<T>() ?? transform.children.Select(child => child.gameObject.GetComponentInChildren<T>()).FirstOrDefault(found => found);
        }

        /// <summary>
        /// Children are left untouched here, whereas in Unity a parent's state also turns its
        /// children's components on or off.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            activeSelf = value;
            foreach (var component in _components.ToList())
            {
                if (value)
                {
                    Enable(component);
                }
                else
                {
                    Call(component, "OnDisable");
                }
            }
        }

        /// <summary>
        /// Awake and OnEnable run even when the enabled flag is false, unlike Unity.
        /// </summary>
        private static void Enable(Component component)
        {
            if (!component.awoken)
            {
                component.awoken = true;
                Call(component, "Awake");
            }
            Call(component, "OnEnable");
        }

        private static void Call(Component component, string message)
        {
            component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
        }

        internal GameObject Copy(Dictionary<Object, Object> copies)
        {
            var copy = new GameObject { activeSelf = false };
            copies[this] = copy;
            copies[transform] = copy.transform;
            foreach (var component in _components.Where(component => component != transform))
            {
                copies[component] = copy.AddComponent(component.GetType());
            }
            foreach (var child in transform.children)
            {
                child.gameObject.Copy(copies).transform.SetParent(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        internal bool awoken;

        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;

        /// <summary>
        /// An earlier parent keeps the child in its list, unlike Unity, which moves it.
        /// </summary>
        public void SetParent(Transform parent)
        {
            parent.children.Add(this);
        }
    }

    public struct Vector3
    {
        public float x;

        public static readonly Vector3 zero;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class ScriptableObject : Object
    {
    }

    public class Texture : Object
    {
    }

    public class Material : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Animator : Behaviour
    {
        public string Trigger { get; private set; }

        public void SetTrigger(string name)
        {
            Trigger = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip LastPlayed { get; private set; }

        public void PlayOneShot(AudioClip clip)
        {
            LastPlayed = clip;
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class RawImage : MonoBehaviour
    {
        public Texture texture;
        public Material material;
    }

    public class Image : MonoBehaviour
    {
        public float fillAmount = 1;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }
}
