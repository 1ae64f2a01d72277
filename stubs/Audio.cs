// Stand-in for the Unity engine (no Unity on this machine): audio sources that keep play time as
// frames pass. No sound is output.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1, panStereo, spatialBlend;
        public float time;
        float oneShotLeft;
        bool playing;

        public bool isPlaying => playing || oneShotLeft > 0;

        public void Play()
        {
            time = 0;
            playing = clip != null;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
            // volumeScale is ignored in this stub, unlike Unity, where it scales the one-shot's
            // volume.
            oneShotLeft = Math.Max(oneShotLeft, clip.length / Math.Abs(pitch));
        }

        internal void Advance(float deltaTime)
        {
            oneShotLeft -= deltaTime;
            if (!playing) return;
            time += deltaTime * Math.Abs(pitch);
            if (time >= clip.length) { playing = false; time = 0; }
        }
    }
}
