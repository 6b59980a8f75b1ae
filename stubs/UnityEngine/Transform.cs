// Stands in for UnityEngine.Transform: position, rotation and scale of an object, local to its
// parent, and the tree of children.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [NonSerialized] internal Transform _parent;
        [NonSerialized] internal readonly List<Transform> _children = new List<Transform>();
        [NonSerialized] internal Vector3 _localPosition = Vector3.zero;
        [NonSerialized] internal Quaternion _localRotation = Quaternion.identity;
        [NonSerialized] internal Vector3 _localScale = Vector3.one;

        // Keeps the world position, rotation and scale, as assigning parent does in Unity.
        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (ReferenceEquals(_parent, value))
                    return;
                Vector3 pos = position;
                Quaternion rot = rotation;
                Vector3 scale = LossyScale();
                if (!ReferenceEquals(_parent, null))
                    _parent._children.Remove(this);
                _parent = value;
                if (!ReferenceEquals(value, null))
                    value._children.Add(this);
                Host.Structure++;
                position = pos;
                rotation = rot;
                Vector3 ps = ReferenceEquals(value, null) ? Vector3.one : value.LossyScale();
                _localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
                Host.UpdateActive(gameObject);
            }
        }

        public Vector3 localPosition
        {
            get { return _localPosition; }
            set { _localPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return _localRotation; }
            set { _localRotation = value; }
        }

        public Vector3 localScale
        {
            get { return _localScale; }
            set { _localScale = value; }
        }

        public Vector3 position
        {
            get { return ReferenceEquals(_parent, null) ? _localPosition : _parent.TransformPoint(_localPosition); }
            set { _localPosition = ReferenceEquals(_parent, null) ? value : _parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return ReferenceEquals(_parent, null) ? _localRotation : _parent.rotation * Mirror(_localRotation, _parent.LossyScale()); }
            set { _localRotation = ReferenceEquals(_parent, null) ? value : Mirror(Quaternion.Inverse(_parent.rotation) * value, _parent.LossyScale()); }
        }

        // Under a parent mirrored on an axis (a negative scale) the local rotation turns the
        // mirrored way, as the drawn object does.
        static Quaternion Mirror(Quaternion q, Vector3 scale)
        {
            if (scale.x < 0f)
                q = new Quaternion(q.x, -q.y, -q.z, q.w);
            if (scale.y < 0f)
                q = new Quaternion(-q.x, q.y, -q.z, q.w);
            if (scale.z < 0f)
                q = new Quaternion(-q.x, -q.y, q.z, q.w);
            return q;
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        // Moves along the object's own axes (Space.Self).
        public void Translate(Vector3 translation)
        {
            position = position + rotation * translation;
        }

        // Turns by Euler angles about the object's own axes (Space.Self).
        public void Rotate(Vector3 eulers)
        {
            _localRotation = _localRotation * Quaternion.Euler(eulers);
        }

        public Transform GetChild(int index)
        {
            // An index out of range throws the List's ArgumentOutOfRangeException here, where
            // Unity throws its own out-of-bounds exception.
            return _children[index];
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 q = _localPosition + _localRotation * Vector3.Scale(_localScale, p);
            return ReferenceEquals(_parent, null) ? q : _parent.TransformPoint(q);
        }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 q = ReferenceEquals(_parent, null) ? p : _parent.InverseTransformPoint(p);
            Vector3 d = Quaternion.Inverse(_localRotation) * (q - _localPosition);
            return new Vector3(Div(d.x, _localScale.x), Div(d.y, _localScale.y), Div(d.z, _localScale.z));
        }

        internal Vector3 LossyScale()
        {
            // Local scales are multiplied axis by axis, ignoring any rotation between levels,
            // unlike Unity's lossyScale, which takes those rotations into account and so can
            // differ under a rotated, unevenly scaled parent.
            Vector3 s = _localScale;
            for (Transform t = _parent; !ReferenceEquals(t, null); t = t._parent)
                s = Vector3.Scale(s, t._localScale);
            return s;
        }

        internal void CopyLocal(Transform src)
        {
            _localPosition = src._localPosition;
            _localRotation = src._localRotation;
            _localScale = src._localScale;
        }

        // A root copy takes the original's place in the world.
        internal void CopyWorldPose(Transform src)
        {
            _localPosition = src.position;
            _localRotation = src.rotation;
        }

        static float Div(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }
    }
}
