// Stand-in for Unity's player loop, messages, coroutines and yield instructions, scene loading, Instantiate's copies, Time, Input and KeyCode, and SceneManager.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the engine: it registers and loads scenes and steps frames.
    /// </summary>
    public static class Host
    {
        private static readonly string[] TickMessages = { "FixedUpdate", "Update", "LateUpdate" };

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        private static readonly List<Component> _ticking = new List<Component>();
        private static readonly List<Component> _pendingStart = new List<Component>();
        private static readonly List<Object> _pendingDestroy = new List<Object>();
        private static readonly List<CoroutineRun> _coroutines = new List<CoroutineRun>();
        private static readonly Dictionary<int, Action> _scenes = new Dictionary<int, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Above zero while a scene is built or an object copied: no messages are sent then.
        /// </summary>
        internal static int Suppress;
        private static int? _pendingLoad;
        private static float _fixedTimer;

        /// <summary>
        /// Exceptions thrown by the game's messages, logged and kept as the engine's console does.
        /// </summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        public static void RegisterScene(int buildIndex, Action build)
        {
            _scenes[buildIndex] = build;
        }

        /// <summary>
        /// Destroys the scene before, except objects kept with DontDestroyOnLoad, builds the new one
        /// with no messages, then wakes its active objects in the order they were made.
        /// </summary>
        public static void LoadScene(int buildIndex)
        {
            foreach (var go in Objects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
            }
            _pendingDestroy.Clear();
            int first = Objects.Count;
            Suppress++;
            try
            {
                _scenes[buildIndex]();
            }
            finally
            {
                Suppress--;
            }
            foreach (var go in Objects.Skip(first).ToArray())
            {
                foreach (var component in go.components.ToArray()) SyncComponent(component);
            }
        }

        internal static void RequestLoad(int buildIndex)
        {
            _pendingLoad = buildIndex;
        }

        /// <summary>
        /// Runs frames at 60 a second for the given scaled-or-not wall time.
        /// </summary>
        public static void Run(float seconds)
        {
            // Frames are always 1/60 s long, so Run(0.5f) steps 30 frames and any duration under
            // 1/120 s still steps one. Unity's frame length follows real time instead.
            int frames = Math.Max(1, (int)Math.Round(seconds * 60));
            for (int i = 0; i < frames; i++) Step();
        }

        /// <summary>
        /// One frame of 1/60 s: Start, FixedUpdate steps for the scaled time that passed, Update,
        /// LateUpdate, coroutines, the end of the frame, destroys.
        /// </summary>
        public static void Step()
        {
            float scaled = 1f / 60f * Time.timeScale;
            RunStarts();

            _fixedTimer += scaled;
            Time.deltaTime = Time.fixedDeltaTime;
            while (_fixedTimer >= Time.fixedDeltaTime - 0.0001f)
            {
                _fixedTimer -= Time.fixedDeltaTime;
                // Time.time is not switched to a fixed clock here, so FixedUpdate sees the time of
                // the previous frame. Inside FixedUpdate, Unity's Time.time returns
                // Time.fixedTime.
                Tick("FixedUpdate");
            }

            Time.deltaTime = scaled;
            Time.time += scaled;
            Time.frameCount++;
            RunStarts();
            Tick("Update");
            Tick("LateUpdate");
            RunCoroutines(false);
            RunCoroutines(true);

            foreach (var obj in _pendingDestroy.ToArray()) DestroyNow(obj);
            _pendingDestroy.Clear();
            Input.EndFrame();

            if (_pendingLoad.HasValue)
            {
                int index = _pendingLoad.Value;
                _pendingLoad = null;
                LoadScene(index);
            }
        }

        /// <summary>
        /// Sends a message such as OnApplicationQuit or OnApplicationPause to every live component.
        /// </summary>
        public static void SendToAll(string message, object value = null)
        {
            foreach (var go in Objects.ToArray())
            {
                foreach (var component in go.components.ToArray())
                {
                    if (component.live) Send(component, message, value, false);
                }
            }
        }

        internal static void Register(Component component)
        {
            if (TickMessages.Any(m => Find(component.GetType(), m) != null)) _ticking.Add(component);
        }

        private static void Tick(string message)
        {
            foreach (var component in _ticking.ToArray())
            {
                if (component.live && component.started && !component.destroyed) Send(component, message, null, false);
            }
        }

        private static void RunStarts()
        {
            while (_pendingStart.Count > 0)
            {
                var batch = _pendingStart.ToArray();
                _pendingStart.Clear();
                foreach (var component in batch)
                {
                    if (component.destroyed || !component.live || component.started) continue;
                    component.started = true;
                    Send(component, "Start", null, false);
                }
            }
        }

        /// <summary>
        /// Brings the messages of a subtree in line with its activation.
        /// </summary>
        internal static void Sync(GameObject root)
        {
            if (Suppress > 0 || root.destroyed) return;
            foreach (var component in root.GetComponentsInChildren<Component>()) SyncComponent(component);
        }

        internal static void SyncComponent(Component component)
        {
            if (Suppress > 0 || component.destroyed) return;
            var go = component.gameObject;
            if (go.activeInHierarchy && !component.awoken)
            {
                component.awoken = true;
                Send(component, "Awake", null, false);
            }
            bool shouldLive = !component.destroyed && go.activeInHierarchy && (!(component is Behaviour b) || b.enabled);
            if (shouldLive && !component.live)
            {
                component.live = true;
                if (!component.started) _pendingStart.Add(component);
                Send(component, "OnEnable", null, false);
            }
            else if (!shouldLive && component.live)
            {
                component.live = false;
                Send(component, "OnDisable", null, false);
            }
        }

        internal static void ScheduleDestroy(Object obj)
        {
            _pendingDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            var go = obj as GameObject;
            if (go == null)
            {
                var component = obj as Component;
                if (component != null) DestroyComponents(new[] { component });
                obj.destroyed = true;
                return;
            }

            var all = go.GetComponentsInChildren<Component>();
            DestroyComponents(all);
            foreach (var node in all.OfType<Transform>())
            {
                node.gameObject.destroyed = true;
                Objects.Remove(node.gameObject);
            }
            if (go.transform.m_Parent != null) go.transform.m_Parent.children.Remove(go.transform);
        }

        private static void DestroyComponents(Component[] components)
        {
            foreach (var component in components)
            {
                if (!component.live) continue;
                component.live = false;
                Send(component, "OnDisable", null, false);
            }
            foreach (var component in components)
            {
                if (component.awoken) Send(component, "OnDestroy", null, false);
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                _ticking.Remove(component);
            }
        }

        /// <summary>
        /// Calls a method by name, whatever its access, with the value when it takes one.
        /// </summary>
        internal static bool Send(Component component, string message, object value, bool withValue)
        {
            var method = Find(component.GetType(), message);
            if (method == null) return false;
            try
            {
                var parameters = method.GetParameters();
                object[] args = parameters.Length == 0 ? null : new[] { Convert(value, parameters[0].ParameterType) };
                method.Invoke(component, args);
            }
            catch (TargetInvocationException e)
            {
                Log(e.InnerException, component.GetType().Name + "." + message);
            }
            return true;
        }

        private static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value ?? (type.IsValueType ? Activator.CreateInstance(type) : null);
            return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        internal static MethodInfo Find(Type type, string name)
        {
            if (_methods.TryGetValue((type, name), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            }
            _methods[(type, name)] = found;
            return found;
        }

        public static void Log(Exception e, string where)
        {
            Errors.Add(e);
            Console.WriteLine("Exception in " + where + ": " + e.GetType().Name + ": " + e.Message);
            Console.WriteLine(e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var run = new CoroutineRun { Owner = owner, Routine = routine };
            if (Advance(run)) _coroutines.Add(run);
            // The returned handle is linked to nothing, so it cannot identify this run later,
            // unlike Unity's Coroutine, which can be passed to StopCoroutine.
            return new Coroutine();
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (var run in _coroutines.ToArray())
            {
                if (run.Owner.destroyed || !run.Owner.gameObject.activeInHierarchy)
                {
                    _coroutines.Remove(run);
                    continue;
                }
                if (run.EndOfFrame != endOfFrame || Time.time < run.ResumeAt || run.Frame == Time.frameCount) continue;
                if (!Advance(run)) _coroutines.Remove(run);
            }
        }

        /// <summary>
        /// Runs the routine to its next yield and notes when it resumes; false when it has ended.
        /// </summary>
        private static bool Advance(CoroutineRun run)
        {
            try
            {
                if (!run.Routine.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Log(e, run.Owner.GetType().Name + " coroutine");
                return false;
            }
            // Only WaitForSeconds and WaitForEndOfFrame are recognised. A yielded Coroutine,
            // AsyncOperation, nested IEnumerator or any other value resumes on the next frame,
            // whereas Unity waits for the nested routine or operation to finish.
            var wait = run.Routine.Current as WaitForSeconds;
            run.EndOfFrame = run.Routine.Current is WaitForEndOfFrame;
            run.ResumeAt = wait == null ? 0 : Time.time + wait.m_Seconds;
            run.Frame = run.EndOfFrame ? -1 : Time.frameCount;
            return true;
        }

        private class CoroutineRun
        {
            public MonoBehaviour Owner;
            public IEnumerator Routine;
            public bool EndOfFrame;
            public float ResumeAt;
            public int Frame;
        }
    }

    /// <summary>
    /// Copies objects as the engine serialises them: public and [SerializeField] fields, collections
    /// and [Serializable] instances copied, references into the copied hierarchy pointed at the copy.
    /// </summary>
    internal static class Cloner
    {
        public static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            var source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) throw new NotSupportedException("Instantiate copies game objects and components only");

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy;
            Host.Suppress++;
            try
            {
                copy = CopyTree(source, null, map);
                foreach (var pair in map.ToArray())
                {
                    if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
                }
            }
            finally
            {
                Host.Suppress--;
            }
            copy.name = source.name + "(Clone)";
            copy.transform.m_LocalPosition = position ?? source.transform.position;
            copy.transform.m_LocalRotation = rotation ?? source.transform.rotation;
            Host.Sync(copy);
            return (T)map[original];
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.activeSelfFlag = source.activeSelfFlag;
            map[source] = copy;
            if (source.transform is RectTransform) copy.ToRectTransform();
            map[source.transform] = copy.transform;
            if (parent != null)
            {
                copy.transform.m_Parent = parent;
                parent.children.Add(copy.transform);
            }
            foreach (var component in source.components)
            {
                if (component is Transform) continue;
                map[component] = copy.AddRaw(component.GetType());
            }
            foreach (var child in source.transform.children) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        private static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            for (var type = source.GetType(); type != null && type != typeof(Object) && type != typeof(object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(field)) continue;
                    field.SetValue(target, CopyValue(field.GetValue(source), map));
                }
            }
        }

        private static bool IsSerialized(FieldInfo field)
        {
            if (field.IsInitOnly || field.IsLiteral || field.IsNotSerialized) return false;
            if (!field.IsPublic && !field.IsDefined(typeof(SerializeField), false)) return false;
            var type = field.FieldType;
            var element = type.IsArray ? type.GetElementType() : type.IsGenericType ? type.GetGenericArguments()[0] : type;
            return !typeof(Delegate).IsAssignableFrom(type) && !type.IsInterface && !element.IsInterface;
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            if (value is Object obj) return map.TryGetValue(obj, out var mapped) ? mapped : obj;
            var type = value.GetType();
            if (type.IsValueType || value is string) return value;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value) list.Add(CopyValue(item, map));
                return list;
            }
            if (type.IsSerializable && type.Assembly != typeof(object).Assembly)
            {
                var copy = Activator.CreateInstance(type, true);
                CopyFields(value, copy, map);
                return copy;
            }
            // Other reference values, such as dictionaries and classes without [Serializable], end
            // up shared by the original and the copy. Unity does not serialise them, so its copy
            // keeps whatever the field initialiser gave.
            return value;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only these five keys exist in this stub; Unity's KeyCode has many more.
        /// </summary>
        DownArrow, RightArrow, LeftArrow, S, X
    }

    /// <summary>
    /// Touch, mouse and keys as the host feeds them; a press or release shows for one frame.
    /// </summary>
    public static class Input
    {
        private static bool _down, _up;
        private static readonly HashSet<KeyCode> _keysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButtonDown(int button)
        {
            // Only button 0 is ever fed, so any other button reads false here, while Unity also
            // reports the right and middle buttons.
            return button == 0 && _down;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && _up;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return _keysDown.Contains(key);
        }

        public static void PressMouse(Vector3 position)
        {
            mousePosition = position;
            _down = true;
        }

        public static void ReleaseMouse()
        {
            _up = true;
        }

        public static void PressKey(KeyCode key)
        {
            _keysDown.Add(key);
        }

        internal static void EndFrame()
        {
            _down = _up = false;
            _keysDown.Clear();
        }
    }

    public class YieldInstruction
    {
    }

    public class Coroutine : YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The load happens at the end of the current frame.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            Host.RequestLoad(sceneBuildIndex);
            // The operation carries no state, with no isDone, progress or allowSceneActivation as
            // Unity's has. The scene loads at the end of the current Step rather than over later
            // frames.
            return new AsyncOperation();
        }
    }
}
