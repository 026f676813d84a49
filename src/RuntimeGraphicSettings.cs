/*
 * Reads the saved particle level in Awake, publishes it globally and sets the emission rates of
 * the spark and dust systems to match.
 */
using UnityEngine;

public class RuntimeGraphicSettings : MonoBehaviour  
{
    public ParticleSystem sparks;
    public ParticleSystem dust;

    void Awake()
    {
        int particlesLevel = SecPlayerPrefs.SecurePlayerPrefs.GetInt("ParticlesLevel");
        GlobalVariables.particlesLevel = particlesLevel;
        int sparksRate = 0;
        int dustRate = 0;
        // Levels 1 to 4 give sparks/dust rates of 0/0, 10/5, 30/15 and 50/20. Any other stored
        // value leaves both at 0, the same as level 1.
        switch (particlesLevel)
        {
            case 1:
                sparksRate = 0;
                dustRate = 0;
                break;
            case 2:
                sparksRate = 10;
                dustRate = 5;
                break;
            case 3:
                sparksRate = 30;
                dustRate = 15;
                break;
            case 4:
                sparksRate = 50;
                dustRate = 20;
                break;
            default:
                {
                    break;
                }
        }
        sparks.emissionRate = sparksRate;
        dust.emissionRate = dustRate;
    }
}
