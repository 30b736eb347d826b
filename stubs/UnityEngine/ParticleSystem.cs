// Stand-in for the Unity engine's ParticleSystem: emits nothing; remembers whether it plays, its
// duration and its simulation speed. main returns a MainModule that writes through to the system.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        [SerializeField] float m_Duration = 5f;
        [SerializeField] float m_SimulationSpeed = 1f;

        public bool isPlaying { get; private set; }
        public float duration { get { return m_Duration; } }
        public MainModule main { get { return new MainModule(this); } }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }

        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system) { this.system = system; }

            public float simulationSpeed
            {
                get { return system.m_SimulationSpeed; }
                set { system.m_SimulationSpeed = value; }
            }
        }
    }
}
