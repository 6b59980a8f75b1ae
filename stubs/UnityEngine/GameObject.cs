// Stands in for UnityEngine.GameObject: a named object with a Transform and components, active or
// not, with a tag and a layer.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> _components = new List<Component>();
        [NonSerialized] internal bool _activeSelf = true;
        [NonSerialized] internal bool _activeInHierarchy;
        [NonSerialized] internal bool _inScene;
        [NonSerialized] internal string _tag = "Untagged";
        [NonSerialized] internal int _layer;
        [NonSerialized] readonly Transform _transform;

        public GameObject(string name) : this(name, true)
        {
        }

        // inScene false: a copy being built by Instantiate, entered into the scene when complete.
        internal GameObject(string name, bool inScene)
        {
            _name = name;
            _transform = new Transform();
            Attach(_transform);
            if (inScene)
                Host.EnterScene(this);
        }

        public Transform transform
        {
            get { return _transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get { return _activeInHierarchy; }
        }

        /// <summary>
        /// Any string is stored; Unity throws a UnityException when the tag is not defined in the
        /// project's tag list.
        /// </summary>
        public string tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        /// <summary>
        /// Any int is stored; Unity accepts only layers 0 to 31 and logs an error for others.
        /// </summary>
        public int layer
        {
            get { return _layer; }
            set { _layer = value; }
        }

        public bool CompareTag(string tag)
        {
            return _tag == tag;
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
                return;
            _activeSelf = value;
            Host.UpdateActive(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Every call adds a new component; Unity refuses a second component of a type marked
        /// DisallowMultipleComponent, while this adds it anyway.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            if (_inScene)
                Host.Register(c);
            if (_activeInHierarchy && c is MonoBehaviour)
                Host.Activate((MonoBehaviour)c);
            return c;
        }

        internal void Attach(Component c)
        {
            c._gameObject = this;
            _components.Add(c);
            Host.Structure++;
        }

        // Active for the searches: in the scene, active in the hierarchy; for a prefab, active along
        // its own tree.
        internal bool SearchActive()
        {
            if (_inScene)
                return _activeInHierarchy;
            for (Transform t = _transform; t != null; t = t._parent)
                if (!t.gameObject._activeSelf)
                    return false;
            return true;
        }

        public T GetComponent<T>()
        {
            for (int i = 0; i < _components.Count; i++)
                if (_components[i] is T && !_components[i]._destroyed)
                    return (T)(object)_components[i];
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            if (!includeInactive && !SearchActive())
                return default(T);
            T found = GetComponent<T>();
            if (found != null)
                return found;
            var children = _transform._children;
            for (int i = 0; i < children.Count; i++)
            {
                found = children[i].gameObject.GetComponentInChildren<T>(includeInactive);
                if (found != null)
                    return found;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }

        void Collect<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !SearchActive())
                return;
            for (int i = 0; i < _components.Count; i++)
                if (_components[i] is T && !_components[i]._destroyed)
                    list.Add((T)(object)_components[i]);
            var children = _transform._children;
            for (int i = 0; i < children.Count; i++)
                children[i].gameObject.Collect(list, includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = _transform; t != null; t = t._parent)
            {
                GameObject go = t.gameObject;
                if (!go.SearchActive())
                    continue;
                T found = go.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }
    }
}
