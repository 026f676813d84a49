/*
 * Chooses which impact particles to show each time it is enabled. Both systems are hidden first. A
 * ray is then cast against the forward direction for up to distance to read the surface tag. A tag
 * containing Metal shows the metal particles and one containing Char shows the other; a tag with
 * both shows both, and a miss shows neither.
 */
using UnityEngine;

public class HitEffectsSystem : MonoBehaviour 
{
    // Misc
    [Header("Miscellaneus Variables")]
    [Tooltip ("The length of material checking rays.")]
    [SerializeField] private float distance;

	// Prefabs
	[Header ("Particle Systems")]
    [SerializeField] private GameObject metalParticleSystem;
    [SerializeField] private GameObject concreteParticleSystems;

    void OnEnable ()
    {
        ResetSystem();
        CheckEnvironment();      
    }

    void ResetSystem()
    {
        metalParticleSystem.SetActive(false);
        concreteParticleSystems.SetActive(false);
    }

    void CheckEnvironment()
    {
		RaycastHit hit;

        if (Physics.Raycast(transform.localPosition, -transform.forward, out hit, distance))
        {
            string tag = hit.collider.tag;

            if (tag.Contains("Metal"))
            {
                metalParticleSystem.SetActive(true);
            }

            if (tag.Contains("Char"))
            {
                concreteParticleSystems.SetActive(true);
            }
        }
    }
}
