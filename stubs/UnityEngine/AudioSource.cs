// Part of the stand-in for the Unity engine: a sound source that keeps what is set and played on it.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool playOnAwake = true;
        public float time;

        public bool isPlaying { get; private set; }

        // The clip of the last PlayOneShot, since there is no device to hear it.
        public AudioClip lastOneShotClip { get; private set; }

        bool m_Paused;

        public void Play()
        {
            isPlaying = clip != null;
            m_Paused = false;
            time = 0f;
        }

        public void Stop()
        {
            isPlaying = false;
            m_Paused = false;
            time = 0f;
        }

        public void Pause()
        {
            m_Paused = isPlaying;
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            lastOneShotClip = clip;
        }
    }
}
