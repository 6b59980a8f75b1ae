// Stands in for UnityEngine.AnimationClip, Keyframe and AnimationEvent. The game's clips are art;
// the few a script leans on are kept as data: a length, one float curve and events.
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
