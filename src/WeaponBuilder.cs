/*
 * Spawns the weapon's sight attachment at load time. RequireComponent makes sure the weapon object
 * has its full set of weapon components. Awake reads the saved sight index, picks the iron,
 * red-dot or ACOG prefab, and instantiates it. Depending on the sight and the per-sight flags, it
 * then hides a "DetachSight" child and parents the new sight under the "SightPos" child.
 */
using System.Linq;
using UnityEngine;

[RequireComponent(typeof(WeaponAiming))]
[RequireComponent(typeof(WeaponEffects))]
[RequireComponent(typeof(WeaponSway))]
[RequireComponent(typeof(WeaponAnimations))]
[RequireComponent(typeof(WeaponAmmunition))]
[RequireComponent(typeof(WeaponRecoil))]
[RequireComponent(typeof(WeaponVariables))]
[RequireComponent(typeof(WeaponShoot))]
public class WeaponBuilder : MonoBehaviour
{       
    // ------------------------------------------------ FIELDS BELOW ------------------------------------- //

    private Transform sightPos;
    private GameObject sight;
    [SerializeField] private GameObject ironSight = null;
    [SerializeField] private GameObject redDotSight = null;
    [SerializeField] private GameObject acogSight = null;
    
    [Header("Detatching")]
    public bool detatchOnRedDot = false;
    public bool detatchOnAcog = false;
    

    private WeaponVariables variables;

    
    
    // ------------------------------------------------ METHODS BELOW ------------------------------------- //
    private void Awake()
    {
        variables = GetComponent<WeaponVariables>();
        InstantiateComponents();
    }
    
    private void InstantiateComponents()
    {
        // An unknown saved index falls back to the iron sight.
        GameObject sightToUse = ironSight;
        int sightIndex = SecPlayerPrefs.SecurePlayerPrefs.GetInt(variables.weaponName + "_SIGHT");
        switch (sightIndex)
        {
            case 0: sightToUse = ironSight; break;
            case 1: sightToUse = redDotSight; break;
            case 2: sightToUse = acogSight; break;
        }
        
        // If the chosen prefab slot is empty, nothing is spawned, and detach and attach are both
        // skipped.
        if (sightToUse != null)
        {
            sight = Instantiate(sightToUse);
            DetachComponents(sightIndex);
            AttatchComponents();
        }
    }

    private void DetachComponents(int sightIndex)
    {
        // Iron sights never hide anything; red-dot and ACOG hide the "DetachSight" child only when
        // their matching flag is set.
        if (sightIndex == 0)
            return;
        
        if ((sightIndex == 1 && !detatchOnRedDot) || (sightIndex == 2 && !detatchOnAcog))
            return;
        
        // A missing "DetachSight" child is allowed; the FirstOrDefault result is checked for null
        // before use.
        var detatchPos = transform.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name == "DetachSight");
        if (detatchPos != null)
        {
            detatchPos.gameObject.SetActive(false);
        }
    }
    
    private void AttatchComponents()
    {
        sightPos = transform.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name == "SightPos");

        // Parenting comes first so the local-transform reset that follows places the sight
        // relative to SightPos.
        sight.transform.SetParent(sightPos);
        
        Ext.ResetLocalTransforms(sight.transform);
    }
}
