// Stands in for UnityEngine.AudioSource: the sound device. Playing prints the clip's name, with the
// source's volume when it is below full; a muted source (volume 0) prints nothing.
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;

        bool _bPlaying;

        // Playing from Play until Stop (clips have no length here).
        public bool isPlaying { get { return _bPlaying; } }

        public void Play()
        {
            _bPlaying = true;
            Print(clip, volume);
        }

        public void Stop()
        {
            _bPlaying = false;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            Print(oneShot, volume);
        }

        public void PlayOneShot(AudioClip oneShot, float volumeScale)
        {
            Print(oneShot, volume * volumeScale);
        }

        static void Print(AudioClip c, float v)
        {
            if (v > 0f)
                Console.WriteLine("sound: " + (c ? c.name : "(none)") + (v < 1f ? " (volume " + v.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + ")" : ""));
        }
    }
}
