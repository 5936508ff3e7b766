// Stand-in for the Unity engine: a plain scene of objects, components and transforms, with only
// the members the game's scripts call. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;

        /// <summary>Clones a GameObject with its own copies of its components and children, then
        /// runs Awake on the clone's scripts.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Unity's Instantiate also takes a component and returns the clone's matching
            // component; here anything but a GameObject fails the cast. Component copies are
            // shallow, so list fields and references stay shared with the original, unlike Unity,
            // which remaps references into the clone.
            GameObject clone = ((GameObject)(Object)original).Clone(null);
            clone.name = original.name + "(Clone)";
            clone.transform.localPosition = position;
            clone.transform.rotation = rotation;
            clone.AwakeAll();
            return (T)(Object)clone;
        }

        /// <summary>Takes the object out of its parent and the scene; it then tests false.</summary>
        public static void Destroy(Object obj)
        {
            GameObject go = (GameObject)obj;
            // Takes effect at once, unlike Unity, which destroys after the current frame's update
            // loop. A component passed here fails the cast instead of being removed.
            go.destroyed = true;
            go.components.ForEach(c => c.destroyed = true);
            go.transform.Siblings.Remove(go.transform);
        }

        internal Object Copy() => (Object)MemberwiseClone();
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform; in Unity a new GameObject has a plain Transform.
            transform = (Transform)Attach(new RectTransform());
            Transform.roots.Add(transform);
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Matches whole names only; Unity also accepts a path such as "a/b".
        /// </summary>
        public static GameObject Find(string name) => Active(Transform.roots).FirstOrDefault(g => g.name == name);
        /// <summary>
        /// An undefined tag gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Active(Transform.roots).Where(g => g.tag == tag).ToArray();

        /// <summary>Active objects only, depth first.</summary>
        internal static IEnumerable<GameObject> Active(IEnumerable<Transform> level) =>
            level.Where(t => t.gameObject.activeSelf).SelectMany(t => Active(t.children).Prepend(t.gameObject));

        /// <summary>A script's Awake runs once, when its object is first active in the scene.</summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            AwakeAll();
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Adds what RequireComponent asks for first; serialized lists and arrays start
        /// empty, as the engine makes them.</summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(required.m_Type0) == null) AddComponent(required.m_Type0);
            }
            Component component = Attach((Component)Activator.CreateInstance(type));
            foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                bool list = f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>);
                if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && f.GetValue(component) == null
                    && (list || (f.FieldType.IsArray && f.FieldType.GetArrayRank() == 1)))
                {
                    f.SetValue(component, list ? Activator.CreateInstance(f.FieldType) : Array.CreateInstance(f.FieldType.GetElementType(), 0));
                }
            }
            AwakeAll();
            return component;
        }

        Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject clone = (GameObject)Copy();
            clone.components = new List<Component>();
            foreach (Component c in components)
            {
                Component copy = clone.Attach((Component)c.Copy());
                if (copy is MonoBehaviour script) script.awoken = script.started = false;
            }
            clone.transform = clone.GetComponent<Transform>();
            clone.transform.children = new List<Transform>();
            clone.transform.parentTransform = null;
            clone.transform.parent = parent;
            foreach (Transform child in transform.children) child.gameObject.Clone(clone.transform);
            return clone;
        }

        internal void AwakeAll()
        {
            if (!activeInHierarchy) return;
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().Where(s => !s.awoken).ToList())
            {
                script.awoken = true;
                script.Call("Awake");
            }
            foreach (Transform child in transform.children.ToList()) child.gameObject.AwakeAll();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Calls the script's own Awake, Start, Update or invoked method, private ones
        /// and those of its base classes included.</summary>
        internal void Call(string method)
        {
            for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (m != null)
                {
                    m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }

        /// <summary>Runs the method once the delay has passed, at the end of a frame.</summary>
        public void Invoke(string methodName, float time) => Engine.invokes.Add((Time.time + time, this, methodName));
    }

    public class Transform : Component
    {
        internal static readonly List<Transform> roots = new List<Transform>();
        internal List<Transform> children = new List<Transform>();
        internal Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        /// <summary>
        /// A plain field that ignores the parent, unlike Unity's world-space rotation.
        /// </summary>
        public Quaternion rotation;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Siblings.Remove(this);
                parentTransform = value;
                Siblings.Add(this);
            }
        }

        internal List<Transform> Siblings => parentTransform == null ? roots : parentTransform.children;

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>A direct child by name, inactive ones included.</summary>
        public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);

        public void SetAsLastSibling()
        {
            Siblings.Remove(this);
            Siblings.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Rect rect => new Rect { width = sizeDelta.x };
    }
}
