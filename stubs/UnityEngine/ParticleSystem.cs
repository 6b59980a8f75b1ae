// Stands in for UnityEngine.ParticleSystem: an effect that is played or stopped and keeps its start
// colour (nothing is drawn).
using System;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        Color _startColor = Color.white;
        [NonSerialized] bool _isPlaying;

        public Color startColor
        {
            get { return _startColor; }
            set { _startColor = value; }
        }

        public bool isPlaying
        {
            get { return _isPlaying; }
        }

        public void Play()
        {
            _isPlaying = true;
        }

        public void Stop()
        {
            _isPlaying = false;
        }
    }
}
