// Stands in for the Unity player loop: the open scene, the lifecycle calls, the simulated clock,
// coroutines, trigger events, animators and the input the host feeds. Host-only API (see the
// shared contract); the scripts never call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float FRAME_TIME = 1f / 30f;
        const double EPSILON = 1e-6;
        const int MAX_FIXED_STEPS = 16;

        static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        static readonly List<GameObject> _objects = new List<GameObject>();
        static readonly List<Component> _components = new List<Component>();
        static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        static readonly List<Collider> _colliders = new List<Collider>();
        static readonly List<Animator> _animators = new List<Animator>();
        static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        static readonly List<Object> _toDestroy = new List<Object>();
        static readonly List<Collider> _liveColliders = new List<Collider>();
        static readonly List<Collider> _listeners = new List<Collider>();
        static Dictionary<long, Collider[]> _pairs = new Dictionary<long, Collider[]>();
        static bool _holding, _dirty;
        static int _frame, _fixedPhase, _endPhase, _colliderIds;
        static string _pendingScene;
        static AsyncOperation _pendingLoad;

        internal static bool InFixedStep;
        // Changes whenever components are added or removed or an object changes parent.
        internal static int Structure;
        internal static double ScaledTime, FixedTime, Realtime;
        internal static float DeltaTime, UnscaledDeltaTime;

        internal static List<Collider> Colliders
        {
            get { return _colliders; }
        }

        public static bool QuitRequested { get; private set; }

        // Drops all scenes, objects and prefabs; time to 0, input cleared, timeScale 1.
        public static void Reset()
        {
            _scenes.Clear();
            DropScene();
            _holding = false;
            _frame = _fixedPhase = _endPhase = 0;
            _pendingScene = null;
            _pendingLoad = null;
            InFixedStep = false;
            ScaledTime = FixedTime = Realtime = 0;
            DeltaTime = UnscaledDeltaTime = 0f;
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
            Input.Clear();
            QuitRequested = false;
        }

        public static void RegisterScene(string name, Action build)
        {
            _scenes[name] = build;
        }

        // Replaces the open scene: its objects get OnDisable and OnDestroy; build() runs with the
        // calls held back, then Awake and OnEnable go to every script active in the hierarchy, in
        // creation order.
        public static void OpenScene(string name)
        {
            Action build;
            if (!_scenes.TryGetValue(name, out build))
                throw new ArgumentException("No scene registered as '" + name + "'");
            for (int i = 0; i < _objects.Count; i++)
            {
                GameObject go = _objects[i];
                if (!go._destroyed && go._inScene && go.transform._parent == null)
                    DestroyGameObject(go);
            }
            DropScene();
            _holding = true;
            try
            {
                build();
            }
            finally
            {
                _holding = false;
            }
            for (int i = 0; i < _behaviours.Count; i++)
                if (_behaviours[i]._registered)
                    Activate(_behaviours[i]);
        }

        // Takes root and its tree out of the scene: an asset that gets no calls and no physics.
        public static GameObject Prefab(GameObject root)
        {
            if (root.transform._parent != null)
                root.transform.parent = null;
            SetInScene(root, false);
            UpdateActive(root);
            Unregister(root);
            return root;
        }

        // One frame of FRAME_TIME: fixed steps (FixedUpdate, triggers, WaitForFixedUpdate), Update,
        // coroutines, animators, LateUpdate, WaitForEndOfFrame; then the frame's input is cleared.
        public static void Frame()
        {
            _frame++;
            UnscaledDeltaTime = FRAME_TIME;
            Realtime += FRAME_TIME;
            DeltaTime = FRAME_TIME * Time.timeScale;
            ScaledTime += DeltaTime;

            float fdt = Time.fixedDeltaTime;
            int steps = 0;
            // Unity's frame length varies and is capped by Time.maximumDeltaTime; here every frame
            // is FRAME_TIME, and catch-up stops after MAX_FIXED_STEPS steps, dropping the rest of
            // the fixed time. At timeScale 1 and fixedDeltaTime 0.02, frames alternate between one
            // and two steps: ScaledTime 0.0333 runs the step at 0.02, then 0.0667 runs those at
            // 0.04 and 0.06.
            while (fdt > 0f && FixedTime + fdt <= ScaledTime + EPSILON)
            {
                if (++steps > MAX_FIXED_STEPS)
                {
                    FixedTime = ScaledTime;
                    break;
                }
                FixedTime += fdt;
                FixedStep();
            }

            RunStarts();
            int n = _behaviours.Count;
            for (int i = 0; i < n; i++)
            {
                MonoBehaviour mb = _behaviours[i];
                if (mb._registered && mb._live && mb._started && mb.messages.Update != null)
                    Call(mb, mb.messages.Update, null);
            }

            RunCoroutines(Coroutine.Wait.Frame);

            n = _animators.Count;
            for (int i = 0; i < n; i++)
                if (_animators[i]._registered)
                    _animators[i].Advance(DeltaTime);

            n = _behaviours.Count;
            for (int i = 0; i < n; i++)
            {
                MonoBehaviour mb = _behaviours[i];
                if (mb._registered && mb._live && mb._started && mb.messages.LateUpdate != null)
                    Call(mb, mb.messages.LateUpdate, null);
            }

            _endPhase++;
            RunCoroutines(Coroutine.Wait.EndOfFrame);

            ProcessDestroys();
            // Unity's asynchronous load runs over later frames; here the scene is swapped at the
            // end of the same frame that asked for it, and the operation is done at once.
            if (_pendingScene != null)
            {
                string scene = _pendingScene;
                AsyncOperation op = _pendingLoad;
                _pendingScene = null;
                _pendingLoad = null;
                OpenScene(scene);
                op._isDone = true;
            }
            Purge();
            Input._buttonDown = false;
            Input._buttonUp = false;
            Input._keysDown.Clear();
        }

        // Frames until that much unscaled time has passed (or the game quits).
        public static void Run(float seconds)
        {
            bool quit = QuitRequested;
            double end = Realtime + seconds;
            while (Realtime < end - EPSILON)
            {
                Frame();
                if (!quit && QuitRequested)
                    break;
            }
        }

        public static void SetMouse(Vector3 position, bool button)
        {
            Input._mousePosition = position;
            if (button != Input._button)
            {
                if (button)
                    Input._buttonDown = true;
                else
                    Input._buttonUp = true;
                Input._button = button;
            }
        }

        public static void PressKey(KeyCode key)
        {
            Input._keysDown.Add(key);
        }

        public static void SetTilt(Vector3 acceleration)
        {
            Input._acceleration = acceleration;
        }

        // OnApplicationFocus(on), then OnApplicationPause(!on), to every active script.
        public static void Focus(bool on)
        {
            int n = _behaviours.Count;
            for (int i = 0; i < n; i++)
            {
                MonoBehaviour mb = _behaviours[i];
                if (mb._registered && mb._live && mb.messages.OnApplicationFocus != null)
                    Call(mb, mb.messages.OnApplicationFocus, new object[] { on });
            }
            n = _behaviours.Count;
            for (int i = 0; i < n; i++)
            {
                MonoBehaviour mb = _behaviours[i];
                if (mb._registered && mb._live && mb.messages.OnApplicationPause != null)
                    Call(mb, mb.messages.OnApplicationPause, new object[] { !on });
            }
        }

        // Application.Quit: OnApplicationQuit to every script of an active object, then the flag.
        internal static void RequestQuit()
        {
            int n = _behaviours.Count;
            for (int i = 0; i < n; i++)
            {
                MonoBehaviour mb = _behaviours[i];
                if (mb._registered && mb._gameObject._activeInHierarchy && mb.messages.OnApplicationQuit != null)
                    Call(mb, mb.messages.OnApplicationQuit, null);
            }
            // Unity goes on to disable and destroy every object as the player shuts down; here the
            // scene stays as it is and only the flag is set.
            QuitRequested = true;
        }

        // "name: text" of each active TextMeshPro label on screen (not scaled to nothing, as a closed
        // window is), in creation order; also printed.
        public static List<string> Screen()
        {
            var lines = new List<string>();
            foreach (TMPro.TextMeshPro label in FindAll<TMPro.TextMeshPro>())
            {
                Component c = label;
                Behaviour b = c as Behaviour;
                if (!label.gameObject.activeInHierarchy || (b != null && !b.enabled) || label.transform.LossyScale().x == 0f)
                    continue;
                lines.Add(label.name + ": " + label.text);
            }
            Console.WriteLine("screen:");
            foreach (string line in lines)
                Console.WriteLine("  " + line.Replace("\n", " / "));
            return lines;
        }

        // The open scene's components of type T, active or not, in creation order.
        public static T[] FindAll<T>() where T : Component
        {
            var found = new List<T>();
            for (int i = 0; i < _components.Count; i++)
            {
                Component c = _components[i];
                if (c._registered && !c._destroyed && c is T)
                    found.Add((T)c);
            }
            return found.ToArray();
        }

        // ---- scene membership ----

        static void DropScene()
        {
            foreach (Coroutine co in _coroutines)
                co.done = true;
            _coroutines.Clear();
            _objects.Clear();
            _components.Clear();
            _behaviours.Clear();
            _colliders.Clear();
            _animators.Clear();
            _toDestroy.Clear();
            _pairs.Clear();
            _dirty = false;
        }

        internal static void EnterScene(GameObject root)
        {
            Structure++;
            SetInScene(root, true);
            RegisterTree(root);
            UpdateActive(root);
        }

        static void SetInScene(GameObject go, bool inScene)
        {
            go._inScene = inScene;
            var children = go.transform._children;
            for (int i = 0; i < children.Count; i++)
                SetInScene(children[i].gameObject, inScene);
        }

        static void RegisterTree(GameObject go)
        {
            _objects.Add(go);
            for (int i = 0; i < go._components.Count; i++)
                Register(go._components[i]);
            var children = go.transform._children;
            for (int i = 0; i < children.Count; i++)
                RegisterTree(children[i].gameObject);
        }

        internal static void Register(Component c)
        {
            if (c._registered)
                return;
            c._registered = true;
            _components.Add(c);
            if (c is MonoBehaviour)
                _behaviours.Add((MonoBehaviour)c);
            else if (c is Collider)
            {
                ((Collider)c)._id = ++_colliderIds;
                _colliders.Add((Collider)c);
            }
            else if (c is Animator)
                _animators.Add((Animator)c);
        }

        static void Unregister(GameObject go)
        {
            for (int i = 0; i < go._components.Count; i++)
                go._components[i]._registered = false;
            var children = go.transform._children;
            for (int i = 0; i < children.Count; i++)
                Unregister(children[i].gameObject);
            _dirty = true;
        }

        static void Purge()
        {
            if (!_dirty)
                return;
            _dirty = false;
            _objects.RemoveAll(go => go._destroyed || !go._inScene);
            _components.RemoveAll(c => !c._registered);
            _behaviours.RemoveAll(c => !c._registered);
            _colliders.RemoveAll(c => !c._registered);
            _animators.RemoveAll(c => !c._registered);
        }

        // ---- activity and lifecycle ----

        internal static void UpdateActive(GameObject go)
        {
            Transform parent = go.transform._parent;
            Propagate(go, parent == null || parent.gameObject._activeInHierarchy);
        }

        static void Propagate(GameObject go, bool parentActive)
        {
            bool now = go._inScene && go._activeSelf && parentActive && !go._destroyed;
            if (now == go._activeInHierarchy)
                return;
            go._activeInHierarchy = now;
            var comps = go._components;
            for (int i = 0; i < comps.Count; i++)
            {
                if (!now && comps[i] is Animator)
                    ((Animator)comps[i]).StopClip();
                var mb = comps[i] as MonoBehaviour;
                if (mb == null)
                    continue;
                if (now)
                    Activate(mb);
                else
                {
                    Deactivate(mb);
                    mb.StopAllCoroutines();
                }
            }
            var children = go.transform._children;
            for (int i = 0; i < children.Count; i++)
                Propagate(children[i].gameObject, go._activeInHierarchy);
        }

        // Awake once when first active; OnEnable when active and enabled.
        internal static void Activate(MonoBehaviour mb)
        {
            if (_holding || mb._destroyed || !mb._gameObject._activeInHierarchy)
                return;
            if (!mb._awoken)
            {
                mb._awoken = true;
                if (mb.messages.Awake != null)
                    Call(mb, mb.messages.Awake, null);
                if (!mb._gameObject._activeInHierarchy)
                    return;
            }
            if (mb._enabled && !mb._live)
            {
                mb._live = true;
                if (mb.messages.OnEnable != null)
                    Call(mb, mb.messages.OnEnable, null);
            }
        }

        internal static void Deactivate(MonoBehaviour mb)
        {
            if (!mb._live)
                return;
            mb._live = false;
            if (mb.messages.OnDisable != null)
                Call(mb, mb.messages.OnDisable, null);
        }

        static void RunStarts()
        {
            for (int i = 0; i < _behaviours.Count; i++)
            {
                MonoBehaviour mb = _behaviours[i];
                if (!mb._registered || mb._started || !mb._live)
                    continue;
                mb._started = true;
                if (mb.messages.Start == null)
                    continue;
                var routine = Call(mb, mb.messages.Start, null) as IEnumerator;
                if (routine != null && mb._gameObject._activeInHierarchy)
                    mb.StartCoroutine(routine);
            }
        }

        static void FixedStep()
        {
            InFixedStep = true;
            try
            {
                RunStarts();
                int n = _behaviours.Count;
                for (int i = 0; i < n; i++)
                {
                    MonoBehaviour mb = _behaviours[i];
                    if (mb._registered && mb._live && mb._started && mb.messages.FixedUpdate != null)
                        Call(mb, mb.messages.FixedUpdate, null);
                }
                PhysicsStep();
                _fixedPhase++;
                RunCoroutines(Coroutine.Wait.FixedStep);
            }
            finally
            {
                InFixedStep = false;
            }
        }

        // A script's exception is printed as Unity logs it, and the loop goes on.
        internal static object Call(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException ?? e);
                return null;
            }
        }

        static void LogException(Exception e)
        {
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !obj._destroyed && !_toDestroy.Contains(obj))
                _toDestroy.Add(obj);
        }

        static void ProcessDestroys()
        {
            for (int i = 0; i < _toDestroy.Count; i++)
            {
                Object obj = _toDestroy[i];
                if (obj._destroyed)
                    continue;
                // A Transform passed to Destroy is skipped without a word; Unity logs an error
                // saying that the Transform can't be destroyed and that the GameObject should be
                // destroyed instead.
                if (obj is GameObject)
                    DestroyGameObject((GameObject)obj);
                else if (obj is Component && !(obj is Transform))
                    DestroyComponent((Component)obj);
                else if (!(obj is Transform))
                    obj._destroyed = true;
            }
            _toDestroy.Clear();
        }

        static void DestroyGameObject(GameObject go)
        {
            Transform t = go.transform;
            if (t._parent != null)
            {
                t._parent._children.Remove(t);
                t._parent = null;
            }
            bool wasInScene = go._inScene;
            SetInScene(go, false);
            Propagate(go, false);
            if (wasInScene)
                SendDestroy(go);
            MarkDestroyed(go);
            _dirty = true;
        }

        static void SendDestroy(GameObject go)
        {
            for (int i = 0; i < go._components.Count; i++)
            {
                var mb = go._components[i] as MonoBehaviour;
                if (mb != null && mb._awoken && mb.messages.OnDestroy != null)
                    Call(mb, mb.messages.OnDestroy, null);
            }
            var children = go.transform._children;
            for (int i = 0; i < children.Count; i++)
                SendDestroy(children[i].gameObject);
        }

        static void MarkDestroyed(GameObject go)
        {
            go._destroyed = true;
            for (int i = 0; i < go._components.Count; i++)
            {
                go._components[i]._destroyed = true;
                go._components[i]._registered = false;
            }
            var children = go.transform._children;
            for (int i = 0; i < children.Count; i++)
                MarkDestroyed(children[i].gameObject);
        }

        static void DestroyComponent(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb != null)
            {
                Deactivate(mb);
                mb.StopAllCoroutines();
                if (mb._awoken && c._registered && mb.messages.OnDestroy != null)
                    Call(mb, mb.messages.OnDestroy, null);
            }
            c.gameObject._components.Remove(c);
            Structure++;
            c._destroyed = true;
            c._registered = false;
            _dirty = true;
        }

        // ---- scenes ----

        internal static AsyncOperation LoadSceneAsync(string name)
        {
            if (!_scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            _pendingScene = name;
            _pendingLoad = new AsyncOperation();
            return _pendingLoad;
        }

        // ---- coroutines ----

        internal static void StartCoroutine(Coroutine co)
        {
            _coroutines.Add(co);
            Step(co);
        }

        static void Step(Coroutine co)
        {
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                LogException(e);
                more = false;
            }
            if (!more || co.done)
            {
                Finish(co);
                return;
            }
            object y = co.routine.Current;
            co.waitOn = null;
            if (y is WaitForSeconds)
            {
                co.wait = Coroutine.Wait.Seconds;
                co.until = Time.time + ((WaitForSeconds)y).seconds;
                co.stamp = _frame;
            }
            else if (y is WaitForSecondsRealtime)
            {
                co.wait = Coroutine.Wait.Realtime;
                co.until = Realtime + ((WaitForSecondsRealtime)y).seconds;
                co.stamp = _frame;
            }
            else if (y is WaitForFixedUpdate)
            {
                co.wait = Coroutine.Wait.FixedStep;
                co.stamp = _fixedPhase;
            }
            else if (y is WaitForEndOfFrame)
            {
                co.wait = Coroutine.Wait.EndOfFrame;
                co.stamp = _endPhase;
            }
            else if (y is Coroutine)
            {
                co.wait = Coroutine.Wait.Coroutine;
                co.waitOn = y;
            }
            else if (y is AsyncOperation)
            {
                co.wait = Coroutine.Wait.Operation;
                co.waitOn = y;
            }
            else if (y is IEnumerator)
            {
                co.wait = Coroutine.Wait.Coroutine;
                co.waitOn = co.owner.StartCoroutine((IEnumerator)y);
            }
            else
            {
                co.wait = Coroutine.Wait.Frame;
                co.stamp = _frame;
            }
        }

        static void Finish(Coroutine co)
        {
            co.done = true;
            if (co.owner._coroutines != null)
                co.owner._coroutines.Remove(co);
        }

        static bool Ready(Coroutine co, Coroutine.Wait phase)
        {
            switch (co.wait)
            {
                case Coroutine.Wait.FixedStep:
                    return phase == Coroutine.Wait.FixedStep && _fixedPhase > co.stamp;
                case Coroutine.Wait.EndOfFrame:
                    return phase == Coroutine.Wait.EndOfFrame && _endPhase > co.stamp;
                case Coroutine.Wait.Seconds:
                    return phase == Coroutine.Wait.Frame && _frame > co.stamp && ScaledTime >= co.until - EPSILON;
                case Coroutine.Wait.Realtime:
                    return phase == Coroutine.Wait.Frame && _frame > co.stamp && Realtime >= co.until - EPSILON;
                case Coroutine.Wait.Coroutine:
                    return phase == Coroutine.Wait.Frame && (co.waitOn == null || ((Coroutine)co.waitOn).done);
                case Coroutine.Wait.Operation:
                    return phase == Coroutine.Wait.Frame && ((AsyncOperation)co.waitOn).isDone;
                default:
                    return phase == Coroutine.Wait.Frame && _frame > co.stamp;
            }
        }

        static void RunCoroutines(Coroutine.Wait phase)
        {
            int n = _coroutines.Count;
            for (int i = 0; i < n && i < _coroutines.Count; i++)
            {
                Coroutine co = _coroutines[i];
                if (co.done)
                    continue;
                if (co.owner._destroyed)
                {
                    Finish(co);
                    continue;
                }
                if (Ready(co, phase))
                    Step(co);
            }
            _coroutines.RemoveAll(c => c.done);
        }

        // ---- triggers ----

        // After each fixed step: enter and exit between every enabled collider and every enabled
        // trigger of active objects (pairs whose side no script listens to are not tracked). A
        // pair that ends because a side was disabled or deactivated ends silently, as in Unity.
        static void PhysicsStep()
        {
            _liveColliders.Clear();
            _listeners.Clear();
            for (int i = 0; i < _colliders.Count; i++)
            {
                Collider c = _colliders[i];
                if (!c._registered || !c.Live)
                    continue;
                c.ComputeBounds();
                _liveColliders.Add(c);
                if (c.Listens())
                    _listeners.Add(c);
            }

            var current = new Dictionary<long, Collider[]>();
            var order = new List<long>();
            for (int i = 0; i < _listeners.Count; i++)
            {
                Collider a = _listeners[i];
                Rigidbody ra = a.AttachedRigidbody();
                for (int j = 0; j < _liveColliders.Count; j++)
                {
                    Collider b = _liveColliders[j];
                    // Unlike Unity, neither collider needs a Rigidbody here: two colliders without
                    // one, one of them a trigger, still exchange enter and exit.
                    if (ReferenceEquals(a, b) || (!a.isTrigger && !b.isTrigger) || ReferenceEquals(a.gameObject, b.gameObject))
                        continue;
                    if (!a.Overlaps(b))
                        continue;
                    if (!ReferenceEquals(ra, null) && ReferenceEquals(ra, b.AttachedRigidbody()))
                        continue;
                    long key = Key(a, b);
                    if (current.ContainsKey(key))
                        continue;
                    current[key] = a._id < b._id ? new[] { a, b } : new[] { b, a };
                    order.Add(key);
                }
            }

            var old = _pairs;
            _pairs = current;
            foreach (var kv in old)
            {
                if (current.ContainsKey(kv.Key))
                    continue;
                Collider a = kv.Value[0], b = kv.Value[1];
                if (a.Live && b.Live)
                    SendPair(a, b, false);
            }
            foreach (long key in order)
            {
                if (old.ContainsKey(key))
                    continue;
                Collider a = current[key][0], b = current[key][1];
                if (a.Live && b.Live)
                    SendPair(a, b, true);
                else
                    current.Remove(key);
            }
        }

        static long Key(Collider a, Collider b)
        {
            long lo = Math.Min(a._id, b._id), hi = Math.Max(a._id, b._id);
            return (lo << 32) | hi;
        }

        internal static bool Listens(Collider c, Rigidbody rb)
        {
            if (HasTriggerScripts(c.gameObject))
                return true;
            return !ReferenceEquals(rb, null) && !ReferenceEquals(rb.gameObject, c.gameObject) && HasTriggerScripts(rb.gameObject);
        }

        static bool HasTriggerScripts(GameObject go)
        {
            for (int i = 0; i < go._components.Count; i++)
            {
                var mb = go._components[i] as MonoBehaviour;
                if (mb != null && mb.messages.HasTriggers)
                    return true;
            }
            return false;
        }

        static void SendPair(Collider a, Collider b, bool enter)
        {
            SendTrigger(a, b, enter);
            SendTrigger(b, a, enter);
        }

        // To the scripts (enabled or not, as Unity does) on the collider's object and on its
        // Rigidbody's object.
        static void SendTrigger(Collider self, Collider other, bool enter)
        {
            GameObject go = self.gameObject;
            SendTriggerTo(go, other, enter);
            Rigidbody rb = self.AttachedRigidbody();
            if (!ReferenceEquals(rb, null) && !ReferenceEquals(rb.gameObject, go))
                SendTriggerTo(rb.gameObject, other, enter);
        }

        static void SendTriggerTo(GameObject go, Collider other, bool enter)
        {
            if (!go._activeInHierarchy)
                return;
            var comps = go._components;
            for (int i = 0; i < comps.Count; i++)
            {
                var mb = comps[i] as MonoBehaviour;
                if (mb == null)
                    continue;
                // Only enter and exit are sent; Unity also sends OnTriggerStay each fixed step
                // while a pair overlaps.
                MethodInfo m = enter ? mb.messages.OnTriggerEnter : mb.messages.OnTriggerExit;
                if (m != null)
                    Call(mb, m, new object[] { other });
            }
        }

        // ---- animation events ----

        internal static void SendAnimationEvent(Animator animator, string functionName)
        {
            bool received = false;
            var comps = animator.gameObject._components;
            for (int i = 0; i < comps.Count; i++)
            {
                var mb = comps[i] as MonoBehaviour;
                if (mb == null)
                    continue;
                MethodInfo m = mb.messages.ByName(functionName);
                if (m == null)
                    continue;
                received = true;
                Call(mb, m, null);
            }
            if (!received)
                Debug.LogError("AnimationEvent '" + functionName + "' on '" + animator.name + "' has no receiver! Are you missing a component?");
        }
    }
}
