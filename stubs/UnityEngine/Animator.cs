// Stands in for UnityEngine.Animator: it keeps its parameters; a clip added for a trigger plays when
// the trigger is set, writes its curve and calls its events on the object's scripts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // Clips by trigger (host-only, see AddClip); kept by Instantiate.
        List<string> _clipTriggers = new List<string>();
        List<AnimationClip> _clips = new List<AnimationClip>();

        [NonSerialized] readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
        [NonSerialized] readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();
        [NonSerialized] AnimationClip _playing;
        [NonSerialized] float _clipTime;
        [NonSerialized] bool _clipFresh;
        [NonSerialized] int _playId;

        // Host-only: the clip that a trigger plays.
        public void AddClip(string trigger, AnimationClip clip)
        {
            int i = _clipTriggers.IndexOf(trigger);
            if (i >= 0)
            {
                _clips[i] = clip;
                return;
            }
            _clipTriggers.Add(trigger);
            _clips.Add(clip);
        }

        public void SetTrigger(string name)
        {
            int i = _clipTriggers.IndexOf(name);
            if (i >= 0 && enabled)
            {
                _bools[name] = false;
                StopClip();
                _playing = _clips[i];
                _clipTime = 0f;
                _clipFresh = true;
                _playId++;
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

        // Disabled, deactivated or replaced by another clip, the clip stops and its float goes back to 0.
        internal void StopClip()
        {
            if (_playing != null && _playing.curveParameter != null)
                _floats[_playing.curveParameter] = 0f;
            _playing = null;
        }

        // One frame: the playing clip advances, writes its curve and calls the events it passed;
        // at its end its float goes back to 0 and it stops.
        internal void Advance(float dt)
        {
            if (_playing == null || !enabled || !_gameObject._activeInHierarchy)
                return;
            AnimationClip clip = _playing;
            int id = _playId;
            float prev = _clipFresh ? float.NegativeInfinity : _clipTime;
            _clipFresh = false;
            _clipTime += dt;
            bool ended = _clipTime >= clip.length;
            float t = ended ? clip.length : _clipTime;
            if (clip.curveParameter != null)
                _floats[clip.curveParameter] = clip.Evaluate(t);
            if (clip.events != null)
            {
                for (int i = 0; i < clip.events.Count; i++)
                {
                    AnimationEvent e = clip.events[i];
                    if (e.time > prev && e.time <= t)
                    {
                        Host.SendAnimationEvent(this, e.functionName);
                        if (_playId != id)
                            return;
                    }
                }
            }
            if (ended)
            {
                if (clip.curveParameter != null)
                    _floats[clip.curveParameter] = 0f;
                _playing = null;
            }
        }
    }
}
