// Stands in for UnityEngine.MonoBehaviour: the base of the game's scripts; the engine calls their
// messages (Awake, Start, Update...) and runs their coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool _awoken;
        [NonSerialized] internal bool _started;
        [NonSerialized] internal bool _live;
        [NonSerialized] internal List<Coroutine> _coroutines;
        [NonSerialized] Messages _messages;

        internal Messages messages
        {
            get
            {
                if (_messages == null)
                    _messages = Messages.Of(GetType());
                return _messages;
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!_gameObject._activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            if (_coroutines == null)
                _coroutines = new List<Coroutine>();
            _coroutines.Add(co);
            Host.StartCoroutine(co);
            return co;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            if (_coroutines == null)
                return;
            for (int i = 0; i < _coroutines.Count; i++)
                if (_coroutines[i].routine == routine)
                    _coroutines[i].done = true;
            _coroutines.RemoveAll(c => c.done);
        }

        public void StopAllCoroutines()
        {
            if (_coroutines == null)
                return;
            for (int i = 0; i < _coroutines.Count; i++)
                _coroutines[i].done = true;
            _coroutines.Clear();
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    // The messages a script type answers, found once by reflection (private ones too).
    internal sealed class Messages
    {
        static readonly Dictionary<Type, Messages> _cache = new Dictionary<Type, Messages>();

        public MethodInfo Awake, Start, Update, FixedUpdate, LateUpdate, OnEnable, OnDisable, OnDestroy,
            OnTriggerEnter, OnTriggerExit, OnApplicationPause, OnApplicationFocus, OnApplicationQuit;
        readonly Type _type;
        readonly Dictionary<string, MethodInfo> _byName = new Dictionary<string, MethodInfo>();

        Messages(Type t)
        {
            _type = t;
            Awake = Find("Awake");
            Start = Find("Start");
            Update = Find("Update");
            FixedUpdate = Find("FixedUpdate");
            LateUpdate = Find("LateUpdate");
            OnEnable = Find("OnEnable");
            OnDisable = Find("OnDisable");
            OnDestroy = Find("OnDestroy");
            OnTriggerEnter = Find("OnTriggerEnter", typeof(Collider));
            OnTriggerExit = Find("OnTriggerExit", typeof(Collider));
            OnApplicationPause = Find("OnApplicationPause", typeof(bool));
            OnApplicationFocus = Find("OnApplicationFocus", typeof(bool));
            OnApplicationQuit = Find("OnApplicationQuit");
        }

        public static Messages Of(Type t)
        {
            Messages m;
            if (!_cache.TryGetValue(t, out m))
            {
                m = new Messages(t);
                _cache[t] = m;
            }
            return m;
        }

        public bool HasTriggers
        {
            get { return OnTriggerEnter != null || OnTriggerExit != null; }
        }

        MethodInfo Find(string name, params Type[] args)
        {
            for (Type k = _type; k != null && k != typeof(MonoBehaviour); k = k.BaseType)
            {
                MethodInfo m = k.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                    null, args, null);
                if (m != null)
                    return m;
            }
            return null;
        }

        // A method named by an animation event: no parameter, public or not.
        public MethodInfo ByName(string name)
        {
            MethodInfo m;
            if (!_byName.TryGetValue(name, out m))
            {
                m = Find(name);
                _byName[name] = m;
            }
            return m;
        }
    }
}
