// Stand-in for the Unity engine: objects of the scene, their components and their hierarchy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Clones the object with its children, components and their public fields into the scene;
        /// references inside the clone point at the clone, arrays are copied. Awake runs at once.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<object, object> copies = new Dictionary<object, object>();
            GameObject clone = Copy(original, null, copies);
            clone.name = original.name + "(Clone)";
            // The rotation argument is ignored here, unlike Unity, which gives the clone that
            // rotation.
            clone.transform.position = position;
            foreach (KeyValuePair<object, object> pair in copies.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                // Only public fields are carried over here, unlike Unity, which also copies
                // private fields marked SerializeField.
                foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    object value = field.GetValue(pair.Key);
                    if (value is Array array)
                    {
                        Array copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                        {
                            copy.SetValue(Map(copy.GetValue(i), copies), i);
                        }
                        value = copy;
                    }
                    field.SetValue(pair.Value, Map(value, copies));
                }
            }
            foreach (MonoBehaviour behaviour in copies.Values.OfType<MonoBehaviour>().Where(s => s.gameObject.activeInHierarchy))
            {
                Engine.Call(behaviour, "Awake");
            }
            return clone;
        }

        static object Map(object value, Dictionary<object, object> copies)
        {
            return value != null && copies.TryGetValue(value, out object copy) ? copy : value;
        }

        static GameObject Copy(GameObject original, Transform parentTransform, Dictionary<object, object> copies)
        {
            GameObject copy = new GameObject(original.name);
            copy.SetActive(original.activeSelf);
            copy.transform.parent = parentTransform;
            copy.transform.position = original.transform.position;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                copies[component] = copy.AddComponent(component.GetType());
            }
            foreach (Transform child in original.transform.children.ToList())
            {
                Copy(child.gameObject, copy.transform, copies);
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string name;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>An active object of the scene with this name, or null.</summary>
        public static GameObject Find(string name)
        {
            // Only an exact name matches here; Unity also accepts a path with slashes to look down
            // the hierarchy.
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here; Unity also runs OnEnable or OnDisable, and Awake when an
            // object is activated for the first time.
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>Calls the method on every behaviour of this object that has it.</summary>
        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Call(behaviour, methodName);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 position;

        public int childCount => children.Count;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }
}
