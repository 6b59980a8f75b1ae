// Stands in for UnityEngine.Animator: it keeps its parameters; a clip added for a trigger plays when
// the trigger is set, on its layer, writes its curves and calls its events on the object's scripts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // Clips by trigger, each played while its bool is true (none: always) (host-only, see
        // AddClip); kept by Instantiate.
        List<string> _clipTriggers = new List<string>();
        List<string> _clipBools = new List<string>();
        List<AnimationClip> _clips = new List<AnimationClip>();

        [NonSerialized] readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
        [NonSerialized] readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();
        // The clips playing, one a layer.
        [NonSerialized] readonly List<Playing> _playing = new List<Playing>();

        class Playing
        {
            public AnimationClip clip;
            public float time;
            public bool fresh = true;
        }

        // Host-only: the clip that a trigger plays (while the bool whenBool is true, if given).
        public void AddClip(string trigger, AnimationClip clip, string whenBool = null)
        {
            for (int i = 0; i < _clips.Count; i++)
            {
                if (_clipTriggers[i] == trigger && _clipBools[i] == whenBool)
                {
                    _clips[i] = clip;
                    return;
                }
            }
            _clipTriggers.Add(trigger);
            _clipBools.Add(whenBool);
            _clips.Add(clip);
        }

        public void SetTrigger(string name)
        {
            int i = 0;
            while (i < _clips.Count && (_clipTriggers[i] != name || (_clipBools[i] != null && !GetBool(_clipBools[i]))))
                i++;
            if (i < _clips.Count && enabled)
            {
                _bools[name] = false;
                for (int p = _playing.Count - 1; p >= 0; p--)
                    if (_playing[p].clip.layer == _clips[i].layer)
                        Stop(_playing[p]);
                _playing.Add(new Playing { clip = _clips[i] });
                return;
            }
            _bools[name] = true;
        }

        public void ResetTrigger(string name)
        {
            _bools[name] = false;
        }

        public void SetBool(string name, bool value)
        {
            _bools[name] = value;
        }

        public bool GetBool(string name)
        {
            bool v;
            return _bools.TryGetValue(name, out v) && v;
        }

        public void SetFloat(string name, float value)
        {
            _floats[name] = value;
        }

        public float GetFloat(string name)
        {
            float v;
            return _floats.TryGetValue(name, out v) ? v : 0f;
        }

        // Disabled or deactivated, the clips stop.
        internal void StopClip()
        {
            for (int p = _playing.Count - 1; p >= 0; p--)
                Stop(_playing[p]);
        }

        // A clip that stops (replaced, or at its end) leaves its objects as its end has them, and
        // its float goes back to 0.
        void Stop(Playing playing)
        {
            _playing.Remove(playing);
            WriteObjects(playing.clip, playing.clip.length);
            if (playing.clip.curveParameter != null)
                _floats[playing.clip.curveParameter] = 0f;
        }

        void WriteObjects(AnimationClip clip, float t)
        {
            for (int i = 0; i < clip._paths.Count; i++)
            {
                Transform target = transform;
                foreach (string name in clip._paths[i].Split('/', StringSplitOptions.RemoveEmptyEntries))
                    target = target._children.Find(c => c.name == name);
                float v = AnimationClip.Step(clip._objectCurves[i], t);
                if (clip._active[i])
                    target.gameObject.SetActive(v > 0.5f);
                else
                    target.localScale = new Vector3(v, v, v);
            }
        }

        // One frame: each playing clip advances, writes its curves and calls the events it passed;
        // at its end it stops.
        internal void Advance(float dt)
        {
            if (_playing.Count == 0 || !enabled || !_gameObject._activeInHierarchy)
                return;
            foreach (Playing playing in _playing.ToArray())
            {
                if (!_playing.Contains(playing))
                    continue;
                AnimationClip clip = playing.clip;
                float prev = playing.fresh ? float.NegativeInfinity : playing.time;
                playing.fresh = false;
                playing.time += dt;
                bool ended = playing.time >= clip.length;
                float t = ended ? clip.length : playing.time;
                if (clip.curveParameter != null)
                    _floats[clip.curveParameter] = clip.Evaluate(t);
                WriteObjects(clip, t);
                for (int i = 0; clip.events != null && i < clip.events.Count && _playing.Contains(playing); i++)
                {
                    AnimationEvent e = clip.events[i];
                    if (e.time > prev && e.time <= t)
                        Host.SendAnimationEvent(this, e.functionName);
                }
                if (ended && _playing.Contains(playing))
                    Stop(playing);
            }
        }
    }
}
