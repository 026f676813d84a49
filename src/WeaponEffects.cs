/*
 * Plays firing effects for a weapon: muzzle flash, muzzle smoke, an ejected cartridge and an
 * occasional bullet tracer. Start finds the muzzle and cartridge anchor children by name, moves
 * the effect objects under the muzzle, and applies the saved particle quality level to the flash
 * and smoke switches. Firing events trigger the muzzle and cartridge effects. Hit events may show
 * a tracer from the muzzle to the first point in GlobalVariables.latestPlayerHits.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class WeaponEffects : MonoBehaviour
{
    // ------------------------------------------------ FIELDS BELOW ------------------------------------- //

    private Transform muzzlePos;
    private Transform cartridgePos;

    [Header("Effect Components")]
    [SerializeField] private ParticleSystem muzzleFlash = null;
    [SerializeField] private ParticleSystem muzzleSmoke = null;
    [SerializeField] private LineRenderer bulletTracer = null;

    [Header("Miscellaneus")]
    [SerializeField] private float bulletTracerTime;
    [SerializeField] private float minTracerDist;
    [SerializeField] private int tracerRandomAmount;

    

    [Header("Should we use certain effect?")] 
    [SerializeField] private bool useMuzzleFlash = true;
    [SerializeField] private bool useMuzzleSmoke = true;
    [SerializeField] private bool useBulletTraces = true;
    [SerializeField] private bool useCartridge = true;
    
    // ------------------------------------------------ METHODS BELOW ------------------------------------- //
    
    private void OnEnable()
    {
        PlayerEventHandler.onPlayerWeaponFired += WeaponFired;
        GameEventHandler.onGameHit += HandleOnHit;
    }

    private void OnDisable()
    {
        PlayerEventHandler.onPlayerWeaponFired -= WeaponFired;
        GameEventHandler.onGameHit -= HandleOnHit;
    }

    private void Start()
    {
        //Set local references to positions to make spawning effects much simpler.
        muzzlePos = transform.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name == "MuzzlePos");
        cartridgePos = transform.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name == "CartridgePos");
        
        //Hierarchical reasons
        muzzleFlash.transform.SetParent(muzzlePos);
        muzzleSmoke.transform.SetParent(muzzlePos);
        bulletTracer.transform.SetParent(muzzlePos);
        
        // Reset after reparenting so each effect sits relative to the muzzle anchor.
        Ext.ResetLocalTransforms(muzzleFlash.transform);
        Ext.ResetLocalTransforms(muzzleSmoke.transform);
        Ext.ResetLocalTransforms(bulletTracer.transform);
        
        //Set particles level
        int particlesLevel = SecPlayerPrefs.SecurePlayerPrefs.GetInt("ParticlesLevel");

        // Level 1 turns off flash and smoke, levels 2 and 3 show flash only, and level 4 shows
        // both; any other value keeps the inspector settings.
        switch (particlesLevel)
        {
            case 1:
                useMuzzleFlash = false;
                useMuzzleSmoke = false;
                break;
            case 2:
                useMuzzleFlash = true;
                useMuzzleSmoke = false;
                break;
            case 3:
                useMuzzleFlash = true;
                useMuzzleSmoke = false;
                break;
            case 4:
                useMuzzleFlash = true;
                useMuzzleSmoke = true;
                break;
        }
        
    }

    // Play all the effects
    private void WeaponFired()
    {
        if (useMuzzleFlash)
        {
            muzzleFlash.Play();
        }

        if (useMuzzleSmoke)
        {
            muzzleSmoke.Play();
        }

        if (useCartridge)
        {
            SpawnCartridge();
        }
    }

    private void SpawnCartridge()
    {
        // Takes a cartridge from the shared pool and activates it only after its pose is set, so
        // it appears at the ejection point.
        GameObject cartridge = ObjectPooler.current.GetPooledObject(ObjectPooler.ObjectType.Cartridge);
        cartridge.transform.position = cartridgePos.position;
        cartridge.transform.rotation = cartridgePos.rotation;
        cartridge.SetActive(true);
    }
    
    
    private void HandleOnHit()
    {
        // Random.Range with integers excludes the upper bound, so a value of 3 gives a
        // one-in-three chance of a tracer and a value of 1 gives a tracer every time.
        if (useBulletTraces && Random.Range(0, tracerRandomAmount) == 0)
        {
            // The hit array is passed when the hit happens, so the coroutine works with that array
            // rather than reading the global again later.
            StartCoroutine(ShowBulletTracers(GlobalVariables.latestPlayerHits));
        }
    }
    
    private IEnumerator ShowBulletTracers(RaycastHit[] hits)
    {
        if (hits.Length == 0)
        {
            yield break;
        }

        // Only the first hit in the array is used, giving a two-point line from the muzzle.
        Vector3[] pathNodes = {muzzlePos.position, hits[0].point};

        // Hits closer than minTracerDist show no tracer at all.
        if (Vector3.Distance(pathNodes[0], pathNodes[1]) < minTracerDist)
        {
            yield break;
        }
            
        for (int i = 0; i < pathNodes.Length; i++)
        {
                
            bulletTracer.SetPosition(i, pathNodes[i]);
        }

        bulletTracer.enabled = true;
            
        // All tracers share one LineRenderer, so a newer tracer repositions the same line, and the
        // earlier coroutine's disable can hide it early.
        yield return new WaitForSeconds(bulletTracerTime);
            
        bulletTracer.enabled = false;
    }
}
