// Stands in for UnityEngine.Physics, RaycastHit and LayerMask: rays against the world bounds of
// the enabled colliders, and the named layers.
using System;

namespace UnityEngine
{
    public struct RaycastHit
    {
        internal Vector3 _point;
        internal float _distance;
        internal Collider _collider;

        public Vector3 point
        {
            get { return _point; }
        }

        public float distance
        {
            get { return _distance; }
        }

        public Collider collider
        {
            get { return _collider; }
        }

        public Transform transform
        {
            // The hit's transform here is always the collider's own, unlike Unity, which gives the
            // transform of the Rigidbody the collider is attached to when there is one.
            get { return _collider == null ? null : _collider.transform; }
        }
    }

    public struct LayerMask
    {
        int _mask;

        public int value
        {
            get { return _mask; }
            set { _mask = value; }
        }

        public static implicit operator int(LayerMask mask)
        {
            return mask._mask;
        }

        public static implicit operator LayerMask(int mask)
        {
            LayerMask m = new LayerMask();
            m._mask = mask;
            return m;
        }

        /// <summary>
        /// Layer names come from this fixed table here, unlike Unity, which reads the layers set in
        /// the project.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            switch (layerName)
            {
                case "Default": return 0;
                case "TransparentFX": return 1;
                case "Ignore Raycast": return 2;
                case "Water": return 4;
                case "UI": return 5;
                case "Walkable": return 8;
            }
            return -1;
        }
    }

    public static class Physics
    {
        // The nearest enabled collider on the mask's layers, triggers included, hit within
        // maxDistance; a ray starting inside a collider does not hit it.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float len = direction.magnitude;
            if (len == 0f)
                return false;
            Vector3 d = direction / len;
            float best = float.PositiveInfinity;
            Collider bestCollider = null;
            var colliders = Host.Colliders;
            for (int i = 0; i < colliders.Count; i++)
            {
                Collider c = colliders[i];
                if (!c._registered || ((1 << c.gameObject._layer) & layerMask) == 0 || !c.Live)
                    continue;
                // The ray is tested against the collider's axis-aligned world bounds, not its real
                // shape as in Unity, so a sphere or a rotated box is hit at its bounding box.
                c.ComputeBounds();
                float t;
                if (Hit(c, origin, d, out t) && t <= maxDistance && t < best)
                {
                    best = t;
                    bestCollider = c;
                }
            }
            if (bestCollider == null)
                return false;
            hitInfo._collider = bestCollider;
            hitInfo._distance = best;
            hitInfo._point = origin + d * best;
            return true;
        }

        static bool Hit(Collider c, Vector3 o, Vector3 d, out float t)
        {
            double tmin = double.NegativeInfinity, tmax = double.PositiveInfinity;
            t = 0f;
            if (!Slab(o.x, d.x, c._min.x, c._max.x, ref tmin, ref tmax)) return false;
            if (!Slab(o.y, d.y, c._min.y, c._max.y, ref tmin, ref tmax)) return false;
            if (!Slab(o.z, d.z, c._min.z, c._max.z, ref tmin, ref tmax)) return false;
            if (tmin < 0 || tmax < tmin)
                return false;
            t = (float)tmin;
            return true;
        }

        static bool Slab(float o, float d, float min, float max, ref double tmin, ref double tmax)
        {
            if (d == 0f)
                return o >= min && o <= max;
            double t1 = (min - o) / (double)d, t2 = (max - o) / (double)d;
            if (t1 > t2)
            {
                double s = t1;
                t1 = t2;
                t2 = s;
            }
            tmin = Math.Max(tmin, t1);
            tmax = Math.Min(tmax, t2);
            return tmin <= tmax;
        }
    }
}
