// Stand-in for Unity (UnityEngine): the host side of the engine. Engine.Step runs one
// frame (time, pending scene load, Start, Update, coroutines, Invoke, end of frame);
// Engine.Reset empties the world; SetField plays the scene loader's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<Coroutine> _invokes = new List<Coroutine>();
        private static readonly List<Object> _toDestroy = new List<Object>();
        private static readonly Dictionary<string, Action> _sceneBuilders = new Dictionary<string, Action>();
        private static string _pendingScene;
        private static int _frame;

        private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>Registers the code that builds the objects of a scene, for SceneManager.LoadScene.</summary>
        public static void RegisterScene(string sceneName, Action build) { _sceneBuilders[sceneName] = build; }

        /// <summary>Sets a field as the scene file would, private [SerializeField] ones included.</summary>
        public static void SetField(object target, string fieldName, object value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(fieldName, AnyInstance | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    // a number for a field of an enum the host can't name, as the scene file stores it
                    field.SetValue(target, field.FieldType.IsEnum && value is int ? Enum.ToObject(field.FieldType, value) : value);
                    return;
                }
            }
            throw new MissingFieldException(target.GetType().Name, fieldName);
        }

        /// <summary>Destroys every object and forgets scenes, time and pending work.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) MarkDestroyed(go);
            objects.Clear();
            _coroutines.Clear();
            _invokes.Clear();
            _toDestroy.Clear();
            _sceneBuilders.Clear();
            _pendingScene = null;
            _frame = 0;
            Time.time = 0f;
            Time.deltaTime = 0f;
            Application.lastOpenedURL = null;
            SceneManager.Clear();
        }

        /// <summary>Runs one frame that lasts the given seconds.</summary>
        public static void Step(float seconds)
        {
            _frame++;
            Time.deltaTime = seconds;
            Time.time += seconds;

            if (_pendingScene != null) LoadPendingScene();

            // scripts enabled by a Start get their Start in this frame too
            for (bool anyStarted = true; anyStarted; )
            {
                anyStarted = false;
                foreach (MonoBehaviour mb in RunningBehaviours())
                {
                    if (!mb.started && mb.isActiveAndEnabled && !mb.destroyed)
                    {
                        mb.started = anyStarted = true;
                        CallMessage(mb, "Start", null);
                    }
                }
            }
            foreach (MonoBehaviour mb in RunningBehaviours())
            {
                if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) CallMessage(mb, "Update", null);
            }

            ResumeCoroutines(false);
            foreach (Coroutine invoke in _invokes.ToArray())
            {
                if (Time.time >= invoke.resumeAt)
                {
                    _invokes.Remove(invoke);
                    if (!invoke.owner.destroyed) CallMessage(invoke.owner, invoke.methodName, null);
                }
            }
            ResumeCoroutines(true);

            foreach (Object obj in _toDestroy.ToArray()) DestroyNow(obj);
            _toDestroy.Clear();
        }

        /// <summary>Runs frames of the given length until the seconds have passed.</summary>
        public static void Run(float seconds, float frame = 0.02f)
        {
            for (float t = 0f; t < seconds - 1e-4f; t += frame) Step(frame);
        }

        private static List<MonoBehaviour> RunningBehaviours()
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components) if (c is MonoBehaviour) found.Add((MonoBehaviour)c);
            }
            return found;
        }

        internal static void RequestScene(string sceneName) { _pendingScene = sceneName; }

        private static void LoadPendingScene()
        {
            string sceneName = _pendingScene;
            _pendingScene = null;
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.keptOnLoad) DestroyNow(go);
            }
            Action build;
            // An unregistered name throws here. Unity instead logs an error for a scene that
            // cannot be loaded.
            if (!_sceneBuilders.TryGetValue(sceneName, out build)) throw new InvalidOperationException("No scene named " + sceneName);
            build();
            SceneManager.Loaded(sceneName);
        }

        // [LIFETIME MESSAGES]

        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) Wake(c);
            foreach (Transform child in go.transform.children.ToArray()) Activate(child.gameObject);
        }

        internal static void Wake(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null || c.destroyed || !c.gameObject.activeInHierarchy) return;
            if (!b.awoken)
            {
                b.awoken = true;
                if (b is MonoBehaviour) CallMessage(b, "Awake", null);
            }
            if (b.enabled && b is MonoBehaviour && c.gameObject.activeInHierarchy) CallMessage(b, "OnEnable", null);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour && ((Behaviour)c).enabled && ((Behaviour)c).awoken) CallMessage(c, "OnDisable", null);
            }
            _coroutines.RemoveAll(co => co.owner.gameObject == go);
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
            }
        }

        internal static void DestroyAtEndOfFrame(Object obj)
        {
            if (obj != null && !_toDestroy.Contains(obj)) _toDestroy.Add(obj);
        }

        private static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                if (c is MonoBehaviour && c.gameObject.activeInHierarchy && ((Behaviour)c).enabled) CallMessage(c, "OnDisable", null);
                if (c is MonoBehaviour && ((Behaviour)c).awoken) CallMessage(c, "OnDestroy", null);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            if (go.activeInHierarchy) Deactivate(go);
            SendOnDestroy(go);
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            MarkDestroyed(go);
        }

        /// <summary>OnDestroy to the scripts of the object and its children that have woken.</summary>
        private static void SendOnDestroy(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour && ((Behaviour)c).awoken) CallMessage(c, "OnDestroy", null);
            }
            foreach (Transform child in go.transform.children.ToArray()) SendOnDestroy(child.gameObject);
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
            objects.Remove(go);
            _coroutines.RemoveAll(co => co.owner.gameObject == go);
            _invokes.RemoveAll(co => co.owner.gameObject == go);
        }

        // [MESSAGES BY NAME]

        internal static MethodInfo FindMethod(Type type, string methodName)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(AnyInstance | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == methodName) return m;
                }
            }
            return null;
        }

        internal static void CallMessage(Component target, string methodName, object value)
        {
            MethodInfo method = FindMethod(target.GetType(), methodName);
            if (method == null) return;
            object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
            object result;
            try
            {
                result = method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                // The script's own exception is rethrown, so a failing message ends the whole
                // Step. In Unity, an exception from Start or Update is logged and the frame goes
                // on.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            // a Start or message written as a coroutine runs as one
            IEnumerator routine = result as IEnumerator;
            if (routine != null) StartCoroutine((MonoBehaviour)target, routine, methodName);
        }

        // [COROUTINES AND INVOKE]

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            _coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string methodName)
        {
            _coroutines.RemoveAll(co => co.owner == (object)owner && co.methodName == methodName);
        }

        internal static void Invoke(MonoBehaviour owner, string methodName, float time)
        {
            _invokes.Add(new Coroutine { owner = owner, methodName = methodName, resumeAt = Time.time + time });
        }

        private static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in _coroutines.ToArray())
            {
                if (!_coroutines.Contains(co) || co.resumeFrame > _frame) continue;
                bool ready = endOfFrame
                    ? co.waitingFor is WaitForEndOfFrame
                    : !(co.waitingFor is WaitForEndOfFrame) && (!(co.waitingFor is WaitForSeconds) || Time.time >= co.resumeAt);
                if (ready) Advance(co);
            }
        }

        private static void Advance(Coroutine co)
        {
            if (!co.routine.MoveNext())
            {
                _coroutines.Remove(co);
                return;
            }
            co.waitingFor = co.routine.Current;
            WaitForSeconds wait = co.waitingFor as WaitForSeconds;
            if (wait != null) co.resumeAt = Time.time + wait.seconds;
            // null and WaitForSeconds resume from the next frame on; end of frame in this one
            co.resumeFrame = co.waitingFor is WaitForEndOfFrame ? _frame : _frame + 1;
        }
    }
}
