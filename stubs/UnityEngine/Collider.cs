// Stands in for UnityEngine.Collider, BoxCollider and CapsuleCollider: shapes whose world bounds
// meet triggers and rays (no physics solver).
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        bool _enabled = true;
        bool _isTrigger;
        [NonSerialized] internal int _id;
        [NonSerialized] internal Vector3 _min, _max;
        [NonSerialized] int _cacheVersion = -1;
        [NonSerialized] Rigidbody _rigidbody;
        [NonSerialized] bool _listens;

        public bool enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public bool isTrigger
        {
            get { return _isTrigger; }
            set { _isTrigger = value; }
        }

        // Enabled, on an object active in the scene.
        internal bool Live
        {
            get { return _enabled && !_destroyed && _gameObject._activeInHierarchy; }
        }

        // The Rigidbody the collider moves with: on its object or the nearest parent. Kept until
        // the object tree or its components change.
        internal Rigidbody AttachedRigidbody()
        {
            if (_cacheVersion != Host.Structure)
            {
                _cacheVersion = Host.Structure;
                _rigidbody = null;
                for (Transform t = transform; !ReferenceEquals(t, null); t = t._parent)
                {
                    Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
                    if (!ReferenceEquals(rb, null))
                    {
                        _rigidbody = rb;
                        break;
                    }
                }
                _listens = Host.Listens(this, _rigidbody);
            }
            return _rigidbody;
        }

        // Some script hears this collider's trigger events.
        internal bool Listens()
        {
            AttachedRigidbody();
            return _listens;
        }

        internal virtual void LocalBox(out Vector3 center, out Vector3 halfSize)
        {
            center = Vector3.zero;
            halfSize = Vector3.zero;
        }

        // World axis-aligned bounds of the local box under position, rotation and scale.
        internal void ComputeBounds()
        {
            Vector3 c, h;
            LocalBox(out c, out h);
            float px = c.x, py = c.y, pz = c.z;
            float sx = 1f, sy = 1f, sz = 1f;
            Quaternion r = Quaternion.identity;
            bool rotated = false;
            for (Transform t = transform; !ReferenceEquals(t, null); t = t._parent)
            {
                Vector3 ls = t._localScale;
                Quaternion lr = t._localRotation;
                Vector3 p = new Vector3(px * ls.x, py * ls.y, pz * ls.z);
                if (lr.w < 1f)
                {
                    p = lr * p;
                    r = lr * r;
                    rotated = true;
                }
                Vector3 lp = t._localPosition;
                px = p.x + lp.x;
                py = p.y + lp.y;
                pz = p.z + lp.z;
                sx *= ls.x;
                sy *= ls.y;
                sz *= ls.z;
            }
            float hx = Math.Abs(h.x * sx), hy = Math.Abs(h.y * sy), hz = Math.Abs(h.z * sz);
            float ex = hx, ey = hy, ez = hz;
            if (rotated)
            {
                Vector3 ax = r * new Vector3(hx, 0, 0);
                Vector3 ay = r * new Vector3(0, hy, 0);
                Vector3 az = r * new Vector3(0, 0, hz);
                ex = Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x);
                ey = Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y);
                ez = Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z);
            }
            _min = new Vector3(px - ex, py - ey, pz - ez);
            _max = new Vector3(px + ex, py + ey, pz + ez);
        }

        /// <summary>
        /// Touching faces count as overlapping. Unity tests the colliders' real shapes, but this
        /// compares only the world axis-aligned boxes from ComputeBounds, so a rotated box or a
        /// capsule meets others wherever its enclosing box does.
        /// </summary>
        internal bool Overlaps(Collider o)
        {
            return _min.x <= o._max.x && _max.x >= o._min.x
                && _min.y <= o._max.y && _max.y >= o._min.y
                && _min.z <= o._max.z && _max.z >= o._min.z;
        }
    }

    public class BoxCollider : Collider
    {
        Vector3 _center = Vector3.zero;
        Vector3 _size = Vector3.one;

        public Vector3 center
        {
            get { return _center; }
            set { _center = value; }
        }

        public Vector3 size
        {
            get { return _size; }
            set { _size = value; }
        }

        internal override void LocalBox(out Vector3 center, out Vector3 halfSize)
        {
            center = _center;
            halfSize = _size * 0.5f;
        }
    }

    // Its axis runs along the object's y.
    public class CapsuleCollider : Collider
    {
        Vector3 _center = Vector3.zero;
        float _radius = 0.5f;
        float _height = 2f;

        public Vector3 center
        {
            get { return _center; }
            set { _center = value; }
        }

        public float radius
        {
            get { return _radius; }
            set { _radius = value; }
        }

        public float height
        {
            get { return _height; }
            set { _height = value; }
        }

        /// <summary>
        /// Unity gives a capsule rounded ends; here it is a plain box whose half-height is at least
        /// the radius, so radius 0.5 and height 0.6 give half-size (0.5, 0.5, 0.5), a cube.
        /// </summary>
        internal override void LocalBox(out Vector3 center, out Vector3 halfSize)
        {
            center = _center;
            halfSize = new Vector3(_radius, Math.Max(_height * 0.5f, _radius), _radius);
        }
    }
}
