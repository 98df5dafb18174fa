// A plain stand-in for the Unity engine: the player loop, messages, copying, destruction and scene loading.
// The host (the example, the tests) drives it through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60;

        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly List<GameObject> _objects = new List<GameObject>();

        private static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();

        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();

        private static readonly List<Object> _toDestroy = new List<Object>();

        private static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();

        private static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();

        private static string _sceneToLoad;

        /// <summary>
        /// The code that builds a scene when SceneManager.LoadScene names it.
        /// </summary>
        public static void RegisterScene(string name, Action build)
        {
            _scenes[name] = build;
        }

        /// <summary>
        /// Runs one frame: Start where due, Update, coroutines, LateUpdate, then destruction and
        /// scene loading. Keys in down go down in this frame; held ones count for the axes.
        /// </summary>
        public static void Frame(IEnumerable<KeyCode> down = null, IEnumerable<KeyCode> held = null)
        {
            Input._down = new HashSet<KeyCode>(down ?? Enumerable.Empty<KeyCode>());
            Input._held = new HashSet<KeyCode>((held ?? Enumerable.Empty<KeyCode>()).Concat(Input._down));
            var behaviours = _behaviours.ToArray();
            foreach (var behaviour in behaviours.Where(b => b._live && !b._started))
            {
                behaviour._started = true;
                Send(behaviour, "Start");
            }

            SendStarted(behaviours, "Update");
            foreach (var coroutine in _coroutines.ToArray())
            {
                if (!coroutine._owner._live)
                {
                    _coroutines.Remove(coroutine);
                }
                else if ((coroutine._wait -= Time.deltaTime) <= 0)
                {
                    Advance(coroutine);
                }
            }

            SendStarted(behaviours, "LateUpdate");
            EndOfFrame();
        }

        /// <summary>
        /// Draws the scene view: OnDrawGizmos on every active behaviour, OnDrawGizmosSelected on the
        /// selected ones.
        /// </summary>
        public static void DrawGizmos(Func<GameObject, bool> selected)
        {
            foreach (var behaviour in _behaviours.Where(b => b._live).ToArray())
            {
                Send(behaviour, "OnDrawGizmos");
                if (selected(behaviour.gameObject))
                {
                    Send(behaviour, "OnDrawGizmosSelected");
                }
            }
        }

        /// <summary>
        /// Starts play at once, as pressing Play does: destroys every object and builds the named scene.
        /// </summary>
        public static void Play(string scene)
        {
            _sceneToLoad = null;
            _toDestroy.Clear();
            _coroutines.Clear();
            foreach (var root in _objects.Where(o => o.transform.parent is null).ToArray())
            {
                DestroyNow(root);
            }

            _scenes[scene]();
        }

        internal static void LoadScene(string name)
        {
            if (!_scenes.ContainsKey(name))
            {
                throw new ArgumentException("Scene '" + name + "' is not registered");
            }

            _sceneToLoad = name;
        }

        internal static void Register(GameObject gameObject) => _objects.Add(gameObject);

        internal static void Attach(GameObject gameObject, Component component)
        {
            component._gameObject = gameObject;
            gameObject._components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                _behaviours.Add(behaviour);
            }
        }

        internal static void Reparent(Transform child, Transform parent)
        {
            child._parent?._children.Remove(child);
            child._parent = parent;
            parent?._children.Add(child);
        }

        /// <summary>
        /// Brings the messages of an object and its children in line with activeInHierarchy: Awake
        /// then OnEnable on the way in, OnDisable on the way out.
        /// </summary>
        internal static void Refresh(GameObject gameObject)
        {
            foreach (var component in gameObject._components.ToArray())
            {
                if (gameObject.activeInHierarchy && !component._live)
                {
                    if (!component._awoken)
                    {
                        component._awoken = true;
                        Send(component, "Awake");
                    }

                    if (component._live || component._destroyed || !gameObject.activeInHierarchy)
                    {
                        continue;
                    }

                    component._live = true;
                    Send(component, "OnEnable");
                }
                else if (!gameObject.activeInHierarchy && component._live)
                {
                    component._live = false;
                    Send(component, "OnDisable");
                }
            }

            foreach (var child in gameObject.transform._children.ToArray())
            {
                Refresh(child.gameObject);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { _owner = owner, _routine = routine };
            _coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        internal static void Destroy(Object obj) => _toDestroy.Add(obj);

        internal static GameObject Find(string name) => _objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);

        internal static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
        {
            return _objects.SelectMany(o => o._components)
                .Where(c => includeInactive || c._live)
                .OfType<T>()
                .ToArray();
        }

        /// <summary>
        /// Copies the original's object with its children and components. Serialized fields are
        /// copied, with references into the copied tree pointing at the copies; other fields start
        /// fresh. The copy wakes when it is active in hierarchy.
        /// </summary>
        internal static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var source = original is Component component ? component.gameObject : original as GameObject;
            var copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = CopyTree(source, copies);
            copy.name = source.name + "(Clone)";

            foreach (var pair in copies.Where(p => p.Key is Component).ToArray())
            {
                CopyFields((Component)pair.Key, (Component)pair.Value, copies);
            }

            Reparent(copy.transform, parent);
            Refresh(copy);
            return (T)copies[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<object, object> copies)
        {
            var copy = new GameObject(source.name) { layer = source.layer, _activeSelf = source._activeSelf };
            copy.transform._localPosition = source.transform._localPosition;
            copies[source] = copy;
            copies[source.transform] = copy.transform;

            foreach (var component in source._components.Where(c => c is not Transform))
            {
                var componentCopy = (Component)Activator.CreateInstance(component.GetType(), true);
                Attach(copy, componentCopy);
                copies[component] = componentCopy;
            }

            foreach (var child in source.transform._children)
            {
                Reparent(CopyTree(child.gameObject, copies).transform, copy.transform);
            }

            return copy;
        }

        /// <summary>
        /// Copies the fields Unity serializes: public or [SerializeField], neither static nor
        /// readonly, and no delegates. The engine's own state is kept in such fields too.
        /// </summary>
        private static void CopyFields(Component source, Component target, Dictionary<object, object> copies)
        {
            for (var type = source.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (var field in type.GetFields(Declared))
                {
                    if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsInitOnly
                        && !typeof(Delegate).IsAssignableFrom(field.FieldType))
                    {
                        field.SetValue(target, CopyValue(field.GetValue(source), copies));
                    }
                }
            }
        }

        /// <summary>
        /// A reference into the copied tree becomes the copy's; anything else is kept as it is. No
        /// prefab here holds a [Serializable] class or a list, so those are not deep-copied.
        /// </summary>
        private static object CopyValue(object value, Dictionary<object, object> copies)
        {
            return value != null && copies.TryGetValue(value, out var copy) ? copy : value;
        }

        private static void SendStarted(MonoBehaviour[] behaviours, string message)
        {
            // Checked as each one comes, so one disabled earlier in the frame is skipped.
            foreach (var behaviour in behaviours.Where(b => b._live && b._started))
            {
                Send(behaviour, message);
            }
        }

        private static void Advance(Coroutine coroutine)
        {
            if (coroutine._routine.MoveNext())
            {
                coroutine._wait = coroutine._routine.Current is WaitForSeconds wait ? wait._seconds : 0;
            }
            else
            {
                _coroutines.Remove(coroutine);
            }
        }

        private static void EndOfFrame()
        {
            var toDestroy = _toDestroy.ToArray();
            _toDestroy.Clear();
            foreach (var obj in toDestroy)
            {
                if (obj is GameObject gameObject)
                {
                    DestroyNow(gameObject);
                }
                else if (obj is Component component)
                {
                    DestroyNow(component);
                }
            }

            if (_sceneToLoad != null)
            {
                Play(_sceneToLoad);
            }
        }

        private static void DestroyNow(GameObject gameObject)
        {
            if (gameObject._destroyed)
            {
                return;
            }

            foreach (var child in gameObject.transform._children.ToArray())
            {
                DestroyNow(child.gameObject);
            }

            foreach (var component in gameObject._components.ToArray())
            {
                DestroyNow(component);
            }

            gameObject._destroyed = true;
            Reparent(gameObject.transform, null);
            _objects.Remove(gameObject);
        }

        private static void DestroyNow(Component component)
        {
            if (component._destroyed)
            {
                return;
            }

            if (component._live)
            {
                component._live = false;
                Send(component, "OnDisable");
            }

            if (component._awoken)
            {
                Send(component, "OnDestroy");
            }

            component._destroyed = true;
            component._gameObject._components.Remove(component);
            _behaviours.Remove(component as MonoBehaviour);
        }

        /// <summary>
        /// Calls a message by name: the nearest declaration up the class chain, private or not.
        /// </summary>
        private static void Send(Component component, string message)
        {
            if (component is not MonoBehaviour)
            {
                return;
            }

            var key = (component.GetType(), message);
            if (!_messages.TryGetValue(key, out var method))
            {
                for (var type = key.Item1; method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    method = type.GetMethod(message, Declared, null, Type.EmptyTypes, null);
                }

                _messages[key] = method;
            }

            method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
