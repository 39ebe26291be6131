// Stand-in for Unity's UI types: canvas, sprites, events, images, texts and buttons (nothing is drawn).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour
    {
    }

    /// <summary>A rectangle of a texture; only its name is kept.</summary>
    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite();
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>A handler set in the inspector: a method named on a target, with an optional argument.</summary>
    [Serializable]
    public class PersistentCall
    {
        public Object Target;
        public string Method;
        public object Argument;
    }

    /// <summary>
    /// Persistent calls are kept by a copy (their Target remapped by the engine's copy); listeners
    /// added at run time are not.
    /// </summary>
    [Serializable]
    public class UnityEvent
    {
        public List<PersistentCall> persistentCalls = new List<PersistentCall>();

        [NonSerialized]
        private List<UnityAction> _listeners = new List<UnityAction>();

        private List<UnityAction> Listeners
        {
            get { return _listeners ?? (_listeners = new List<UnityAction>()); }
        }

        public void AddListener(UnityAction call)
        {
            Listeners.Add(call);
        }

        public void AddPersistentListener(Object target, string methodName, object argument = null)
        {
            persistentCalls.Add(new PersistentCall { Target = target, Method = methodName, Argument = argument });
        }

        /// <summary>Calls the persistent calls first, then the run-time listeners.</summary>
        public void Invoke()
        {
            foreach (PersistentCall call in persistentCalls.ToArray())
            {
                if (call.Target == null || string.IsNullOrEmpty(call.Method))
                    continue;
                MethodInfo method = FindMethod(call.Target.GetType(), call.Method, call.Argument != null ? 1 : 0);
                if (method == null)
                {
                    Debug.LogWarning("UnityEvent: no method " + call.Method + " on " + call.Target.GetType().Name);
                    continue;
                }
                method.Invoke(method.IsStatic ? null : call.Target,
                    call.Argument != null ? new[] { call.Argument } : new object[0]);
            }
            foreach (UnityAction listener in Listeners.ToArray())
                listener();
        }

        // A method of that name and parameter count on the type or its bases, whatever its access.
        private static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance
                | BindingFlags.Static | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null; t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(flags))
                {
                    if (method.Name == name && method.GetParameters().Length == parameters)
                        return method;
                }
            }
            return null;
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    [RequireComponent(typeof(RectTransform))]
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    [RequireComponent(typeof(RectTransform))]
    public class Text : Behaviour
    {
        public string text;

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Button : Behaviour
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}
