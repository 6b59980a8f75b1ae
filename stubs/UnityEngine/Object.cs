// Stands in for UnityEngine.Object: the base of everything the engine keeps (objects, components,
// assets), Instantiate with Unity's copy of serialized fields, Destroy, and the null-when-destroyed
// comparisons the scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal string _name = "";
        [NonSerialized] internal bool _destroyed;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o._destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a._destroyed;
            bool bNull = ReferenceEquals(b, null) || b._destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return this == (other as Object);
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.Instantiate(original);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Instantiate(original);
        }

        // Removes the object (or component) at the end of the frame, as Unity does.
        public static void Destroy(Object obj)
        {
            Host.QueueDestroy(obj);
        }

        // Copy of an asset (a material, a clip...): Unity copies it whole.
        internal virtual Object CloneAsset()
        {
            return (Object)MemberwiseClone();
        }
    }

    // Instantiate: a copy of the object tree and of each component's serialized fields.
    internal static class Cloner
    {
        const int MAX_DEPTH = 10;
        static readonly Dictionary<Type, FieldInfo[]> _fields = new Dictionary<Type, FieldInfo[]>();

        public static Object Instantiate(Object original)
        {
            if (ReferenceEquals(original, null) || original._destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject root = original as GameObject;
            Component comp = original as Component;
            if (comp != null)
                root = comp.gameObject;
            if (root == null)
            {
                Object asset = original.CloneAsset();
                asset._destroyed = false;
                asset._name = original.name + "(Clone)";
                return asset;
            }

            var map = new Dictionary<Object, Object>();
            var pairs = new List<Component>();
            GameObject copy = CloneTree(root, map, pairs);
            copy._name = root.name + "(Clone)";
            copy.transform.CopyWorldPose(root.transform);
            for (int i = 0; i < pairs.Count; i += 2)
                CopyFields(pairs[i], pairs[i + 1], map, 0);
            Host.EnterScene(copy);
            if (comp != null)
                return map[comp];
            return copy;
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<Component> pairs)
        {
            var go = new GameObject(src.name, false);
            go._activeSelf = src._activeSelf;
            go._tag = src._tag;
            go._layer = src._layer;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.CopyLocal(src.transform);
            for (int i = 0; i < src._components.Count; i++)
            {
                Component c = src._components[i];
                if (c is Transform || c._destroyed)
                    continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(nc);
                map[c] = nc;
                pairs.Add(c);
                pairs.Add(nc);
            }
            var children = src.transform._children;
            for (int i = 0; i < children.Count; i++)
            {
                GameObject child = CloneTree(children[i].gameObject, map, pairs);
                child.transform._parent = go.transform;
                go.transform._children.Add(child.transform);
            }
            return go;
        }

        // Serialized: public or [SerializeField] fields of the scripts; every field of the engine's
        // own stand-ins (the engine keeps their state natively); never static, readonly or
        // [NonSerialized] ones.
        static FieldInfo[] FieldsOf(Type t)
        {
            FieldInfo[] found;
            if (_fields.TryGetValue(t, out found))
                return found;
            var list = new List<FieldInfo>();
            for (Type k = t; k != null && k != typeof(object); k = k.BaseType)
            {
                bool standIn = IsStandIn(k);
                foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || f.IsLiteral)
                        continue;
                    if (standIn)
                    {
                        list.Add(f);
                        continue;
                    }
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
                        continue;
                    if (IsSerializable(f.FieldType))
                        list.Add(f);
                }
            }
            found = list.ToArray();
            _fields[t] = found;
            return found;
        }

        static bool IsStandIn(Type k)
        {
            string ns = k.Namespace ?? "";
            return ns == "UnityEngine" || ns.StartsWith("UnityEngine.") || ns.StartsWith("TMPro")
                || ns.StartsWith("Assets.SimpleAndroidNotifications") || k.Name.StartsWith("tk2d");
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsArray)
                return t.GetArrayRank() == 1 && IsElement(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return IsElement(t.GetGenericArguments()[0]);
            return IsElement(t);
        }

        static bool IsElement(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string))
                return true;
            if (typeof(Object).IsAssignableFrom(t))
                return true;
            if (t.IsValueType)
                return t.IsSerializable || (t.Namespace ?? "").StartsWith("UnityEngine");
            return SerializableClass(t);
        }

        static bool SerializableClass(Type t)
        {
            return t.IsClass && t.IsSerializable && !t.IsAbstract && !t.IsGenericType
                && !typeof(Delegate).IsAssignableFrom(t) && t.Namespace != "System" && !t.IsArray;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in FieldsOf(dst.GetType()))
                f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map, depth, !IsStandIn(f.DeclaringType)));
        }

        static object CopyValue(object v, Type type, Dictionary<Object, Object> map, int depth, bool script)
        {
            if (type.IsArray)
            {
                Type et = type.GetElementType();
                var a = v as Array;
                if (a == null)
                    return script ? Array.CreateInstance(et, 0) : null;
                Array na = Array.CreateInstance(et, a.Length);
                for (int i = 0; i < a.Length; i++)
                    na.SetValue(CopyValue(a.GetValue(i), et, map, depth, script), i);
                return na;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = type.GetGenericArguments()[0];
                var l = v as IList;
                if (l == null)
                    return script ? Activator.CreateInstance(type) : null;
                var nl = (IList)Activator.CreateInstance(type);
                for (int i = 0; i < l.Count; i++)
                    nl.Add(CopyValue(l[i], et, map, depth, script));
                return nl;
            }
            if (typeof(Object).IsAssignableFrom(type) || v is Object)
            {
                Object o = v as Object;
                Object m;
                if (!ReferenceEquals(o, null) && map.TryGetValue(o, out m))
                    return m;
                return v;
            }
            if (type == typeof(string))
                return v ?? (script ? "" : null);
            if (script && SerializableClass(type))
            {
                if (depth >= MAX_DEPTH)
                    return null;
                object n = NewInstance(type);
                if (v != null)
                    CopyFields(v, n, map, depth + 1);
                return n;
            }
            return v;
        }

        static object NewInstance(Type t)
        {
            try
            {
                return Activator.CreateInstance(t, true);
            }
            catch (MissingMethodException)
            {
                return RuntimeHelpers.GetUninitializedObject(t);
            }
        }
    }
}
