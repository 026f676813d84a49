using UnityEngine;

public class RuntimeGraphicSettings : MonoBehaviour  
{
    public ParticleSystem sparks;
    public ParticleSystem dust;

    void Awake()
    {
        int s = SecPlayerPrefs.SecurePlayerPrefs.GetInt("ParticlesLevel");
        GlobalVariables.particlesLevel = s;
        int em = 0;
        int dm = 0;
        switch (s)
        {
            case 1:
                em = 0;
                dm = 0;
                break;
            case 2:
                em = 10;
                dm = 5;
                break;
            case 3:
                em = 30;
                dm = 15;
                break;
            case 4:
                em = 50;
                dm = 20;
                break;
            default:
                {
                    break;
                }
        }
        sparks.emissionRate = em;
        dust.emissionRate = dm;
    }
}
