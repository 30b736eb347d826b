// Stand-in for the Unity engine's AudioClip and AudioSource: a device that plays nothing and only
// remembers what it was told to play (clip, volume, isPlaying).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1f;

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public float volume { get { return m_Volume; } set { m_Volume = value; } }
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
    }
}
