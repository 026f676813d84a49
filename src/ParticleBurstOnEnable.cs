/*
 * Emits a random burst of particles each time it is enabled, with the range chosen once in Awake
 * from the saved particles level. Level 1, and any value outside 1 to 4, gives a zero to zero
 * range, so nothing is emitted.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class ParticleBurstOnEnable : MonoBehaviour 
{
    [Header("Burst Variables")]
    [SerializeField] private int minBurstCountLow;
    [SerializeField] private int maxBurstCountLow;

    [SerializeField] private int minBurstCountMedium;
    [SerializeField] private int maxBurstCountMedium;

    [SerializeField] private int minBurstCountHigh;
    [SerializeField] private int maxBurstCountHigh;

    private int minBurstCount;
    private int maxBurstCount;

    private ParticleSystem particles;

	void Awake ()
    {
        particles = GetComponent<ParticleSystem>();
        int particlesLevel = SecPlayerPrefs.SecurePlayerPrefs.GetInt("ParticlesLevel");

        switch (particlesLevel)
        {
            case 1:
                minBurstCount = 0;
                maxBurstCount = 0;
                break;
            case 2:
                minBurstCount = minBurstCountLow;
                maxBurstCount = maxBurstCountLow;
                break;
            case 3:
                minBurstCount = minBurstCountMedium;
                maxBurstCount = maxBurstCountMedium;
                break;
            case 4:
                minBurstCount = minBurstCountHigh;
                maxBurstCount = maxBurstCountHigh;
                break;
        }
    }

    void OnEnable ()
    {
        // Integer Random.Range excludes the maximum, so min 5 and max 10 emit 5 to 9 particles,
        // while equal bounds emit exactly that count.
        particles.Emit(UnityEngine.Random.Range(minBurstCount, maxBurstCount));
    }
}
