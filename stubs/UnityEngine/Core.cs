// Stand-in for Unity's object model: Object, GameObject, components, behaviours and the inspector attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private string _name;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        internal bool destroyed;

        /// <summary>
        /// A destroyed object compares equal to null and tests false, as in the engine.
        /// </summary>
        public static implicit operator bool(Object obj)
        {
            return !IsNull(obj);
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        private static bool IsNull(Object obj)
        {
            return ReferenceEquals(obj, null) || obj.destroyed;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Cloner.Clone(original, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Cloner.Clone(original, position, rotation);
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null)) Host.ScheduleDestroy(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!ReferenceEquals(obj, null)) Host.DestroyNow(obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Components of type T on active objects, in the order the objects were made.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (var go in Host.Objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (var component in go.components)
                {
                    if (component is T t && !component.destroyed) found.Add(t);
                }
            }
            return found.ToArray();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool keepOnLoad;

        /// <summary>
        /// This is a plain field, so any string is accepted. Unity throws when a tag that is not
        /// defined is set.
        /// </summary>
        public string tag = "Untagged";

        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            Host.Objects.Add(this);
            transform = (Transform)AddRaw(typeof(Transform));
        }

        public bool activeSelf
        {
            get { return activeSelfFlag; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !activeSelfFlag) return false;
                var parent = transform.parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        /// <summary>
        /// Marks the object, then sends Awake, OnEnable or OnDisable through the subtree whose
        /// state changed.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            activeSelfFlag = value;
            Host.Sync(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds the [RequireComponent] types first; on an active object the new component gets
        /// Awake and OnEnable at once.
        /// </summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(require.m_Type) == null) AddComponent(require.m_Type);
            }
            if (typeof(Transform).IsAssignableFrom(type)) return ToRectTransform();
            var component = AddRaw(type);
            Host.SyncComponent(component);
            return component;
        }

        internal Component AddRaw(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.m_GameObject = this;
            components.Add(component);
            Host.Register(component);
            return component;
        }

        /// <summary>
        /// A UI object's transform becomes a RectTransform, keeping its place and children.
        /// </summary>
        internal RectTransform ToRectTransform()
        {
            if (transform is RectTransform rect) return rect;
            var old = transform;
            rect = new RectTransform { m_GameObject = this };
            rect.m_LocalPosition = old.m_LocalPosition;
            rect.m_LocalRotation = old.m_LocalRotation;
            rect.m_LocalScale = old.m_LocalScale;
            rect.m_Parent = old.m_Parent;
            rect.children.AddRange(old.children);
            foreach (var child in rect.children) child.m_Parent = rect;
            if (old.m_Parent != null) old.m_Parent.children[old.m_Parent.children.IndexOf(old)] = rect;
            components[components.IndexOf(old)] = rect;
            old.destroyed = true;
            transform = rect;
            return rect;
        }

        public T GetComponent<T>()
        {
            foreach (var component in components)
            {
                if (component is T t && !component.destroyed) return t;
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        }

        /// <summary>
        /// The object itself first, then its subtree, active or not.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        /// <summary>
        /// This collects components from inactive objects too. Unity's overload without
        /// includeInactive leaves out components on inactive objects.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }

        private static void Collect<T>(Transform node, List<T> found)
        {
            foreach (var component in node.gameObject.components)
            {
                if (component is T t && !component.destroyed) found.Add(t);
            }
            foreach (var child in node.children.ToArray()) Collect(child, found);
        }

        public static GameObject Find(string name)
        {
            // This matches the whole name only. Unity's Find also reads a name containing '/' as a
            // hierarchy path, which this stub does not.
            return Host.Objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        /// <summary>
        /// Calls the named method, whatever its access, on every component that has it.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (var component in components.ToArray())
            {
                if (component.destroyed) continue;
                received |= Host.Send(component, methodName, value, true);
            }
            // With no receiver, this stub prints a warning to the console, whereas Unity by
            // default logs an error.
            if (!received) Console.WriteLine("Warning: SendMessage " + methodName + " has no receiver on " + name);
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool awoken, live, started;

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        /// <summary>
        /// A component goes by its object's name.
        /// </summary>
        public override string name
        {
            get { return m_GameObject.name; }
            set { m_GameObject.name = value; }
        }

        public Transform transform
        {
            get { return m_GameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return m_GameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return m_GameObject.GetComponentsInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        [SerializeField]
        private bool m_Enabled = true;

        /// <summary>
        /// Switching it on an active object sends OnEnable or OnDisable.
        /// </summary>
        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                Host.SyncComponent(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the routine at once to its first yield; the frame loop resumes it.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Host.StartCoroutine(this, routine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type;

        public RequireComponent(Type requiredComponent)
        {
            m_Type = requiredComponent;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public readonly float min, max;

        public RangeAttribute(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        public readonly string menuItem;

        public ContextMenu(string itemName)
        {
            menuItem = itemName;
        }
    }
}
