// Stands in for UnityEngine.AudioSource: the sound device. Playing prints the clip's name.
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
            Print(clip);
        }

        public void Stop()
        {
            _bPlaying = false;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            Print(oneShot);
        }

        public void PlayOneShot(AudioClip oneShot, float volumeScale)
        {
            Print(oneShot);
        }

        static void Print(AudioClip c)
        {
            Console.WriteLine("sound: " + (c ? c.name : "(none)"));
        }
    }
}
