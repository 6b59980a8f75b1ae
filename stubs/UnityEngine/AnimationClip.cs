// Stands in for UnityEngine.AnimationClip, Keyframe and AnimationEvent. The game's clips are art;
// the few a script or the screen leans on are kept as data: a length, a layer, one float curve,
// curves that show or hide objects, and events.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object
    {
        public float length;
        // The Animator float parameter the curve writes (null: none).
        public string curveParameter;
        public Keyframe[] curve;
        public List<AnimationEvent> events = new List<AnimationEvent>();
        // A clip replaces only the clip playing on its layer.
        public int layer;
        // Curves on objects under the animator's, by path ("" is its own): a scale, or the active
        // state (above 0.5). Each key holds until the next, so windows come and go.
        internal List<string> _paths = new List<string>();
        internal List<bool> _active = new List<bool>();
        internal List<Keyframe[]> _objectCurves = new List<Keyframe[]>();

        // Host-only: a curve that scales the object at path (all axes), or sets it active.
        public void SetObjectCurve(string path, bool active, params Keyframe[] keys)
        {
            _paths.Add(path);
            _active.Add(active);
            _objectCurves.Add(keys);
        }

        internal static float Step(Keyframe[] keys, float t)
        {
            float v = keys[0].value;
            for (int i = 1; i < keys.Length && keys[i].time <= t; i++)
                v = keys[i].value;
            return v;
        }

        // Linear between keys, held before the first and after the last.
        internal float Evaluate(float t)
        {
            if (curve == null || curve.Length == 0)
                return 0f;
            if (t <= curve[0].time)
                return curve[0].value;
            for (int i = 1; i < curve.Length; i++)
            {
                if (t <= curve[i].time)
                {
                    Keyframe a = curve[i - 1], b = curve[i];
                    float span = b.time - a.time;
                    return span <= 0f ? b.value : a.value + (b.value - a.value) * (t - a.time) / span;
                }
            }
            return curve[curve.Length - 1].value;
        }
    }
}
