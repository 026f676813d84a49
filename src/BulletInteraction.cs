/*
 * Turns the latest player hit into impact effects and enemy damage. It listens for the game hit
 * event and reads the shared hits array. When the first hit is near enough, it places a
 * bullethole, a metal sound and a hit effect there. It then walks the hits in order, lowering
 * damage with distance and after each enemy hit, and hands what remains to each enemy's health.
 * The power-up event opens a timed window of boosted damage, and Start caps decals from the saved
 * decals level and resets the shared decal counters.
 */
using UnityEngine;
using System.Collections;
using System;

public class BulletInteraction : MonoBehaviour 
{       
    // Misc
    [Header("Misc Variables")]
    [SerializeField] private float maxEffectDist = 30f;
    
    // Damage multiplier
    [Header("Damage Multipliers")]
    [SerializeField] private float headMultiplier = 1.8f;
    [SerializeField] private float bodyMultiplier = 1.0f;

    [Header("Decal Variables")]
    // Used for offset the hit effects from the surface.
    [SerializeField] private float decalOffset;

    [SerializeField]
    [Header("Particle System Variables")]
    private float randomParticleSystemRotation;

    //Blood Splatter
    [Header("Blood Splatter Variables")]
    [SerializeField] private float bloodSplatterAmount;
    [SerializeField] private float bloodSplatterRaycastDistance;

    /// <summary>
    /// Caps compared against the shared active counters before a bullethole or splatter is spawned;
    /// set only in Start.
    /// </summary>
    private int bloodSplatterLimit;
    private int bulletholeLimit;

    private bool doubleDmg;
    private int dmgUpgrade;

    private AudioSource[] sources;

    private void OnEnable()
    {
        GameEventHandler.onGameHit += HandleonHit;
        PlayerEventHandler.onPlayerPoweredUp += PoweredUp;
    }

    private void OnDisable()
    {
        GameEventHandler.onGameHit -= HandleonHit;
        PlayerEventHandler.onPlayerPoweredUp -= PoweredUp;
    }

    void Start()
    {
        // Level 1 turns decals off; any saved value outside 1 to 4 leaves both limits at zero,
        // which also blocks every bullethole and splatter, since the counters start at zero.
        switch (SecPlayerPrefs.SecurePlayerPrefs.GetInt("DecalsLevel"))
        {
            case 1:
                bloodSplatterLimit = 0;
                bulletholeLimit = 0;
                break;
            case 2:
                bloodSplatterLimit = 5;
                bulletholeLimit = 10;
                break;
            case 3:
                bloodSplatterLimit = 10;
                bulletholeLimit = 30;
                break;
            case 4:
                bloodSplatterLimit = 30;
                bulletholeLimit = 100;
                break;
        }

        GlobalVariables.activeBulletholesAmount = 0;
        GlobalVariables.activeBloodSplatterAmount = 0;
        sources = GetComponents<AudioSource>();
        // Damage perk level, used only to scale the double damage factor in HandleEnemyHit.
        dmgUpgrade = SecPlayerPrefs.SecurePlayerPrefs.GetInt("PERK_DAMAGE");
    }

    private void PoweredUp(int powerUp)
    {
        if (powerUp == List.PUDoubleDamage)
        {
            StartCoroutine(DoubleDmg());
        }
    }

    /// <summary>
    /// Holds double damage for List.doubleDmgTime seconds, then clears the flag and the power-up's
    /// entry in the shared active table. If the power-up arrives again while active, a second
    /// coroutine runs, and the flag goes false when the earlier one ends.
    /// </summary>
    private IEnumerator DoubleDmg()
    {
        doubleDmg = true;
        yield return new WaitForSeconds(List.doubleDmgTime);
        doubleDmg = false;
        GlobalVariables.powerUpsActive[List.PUDoubleDamage] = false;
    }

    private void HandleonHit()
    {
        RaycastHit[] hits = GlobalVariables.latestPlayerHits;

        if (hits.Length <= 0) return;

        if (Vector3.Distance(GlobalVariables.playerPos, hits[0].point) < maxEffectDist)
        {
            // Only the first hit gets effects: layer 9 surfaces get a bullethole (except while
            // meleeing) and a pooled metal sound, and any first hit in range gets the hit effect.
            if (hits[0].transform.gameObject.layer == 9)
            {
                if (!GlobalVariables.isMeleeing) SpawnBullethole(hits[0]);
                GameObject go = SoundPooler.current.GetPooledObject(SoundPooler.ObjectType.HitMetalSound);
                go.transform.position = hits[0].point;
                go.SetActive(true);
            }

            SpawnHitEffect(hits[0]);
        }

        float damage = 0f;

        if (!GlobalVariables.isMeleeing)
        { 
            damage = GlobalVariables.bulletDamage;
        }
        else
        {
            damage = GlobalVariables.meleeDamage;
        }


        // Each hit applies the distance falloff again to the running damage. Example: damage 50
        // and dropoff 10, with the hit past range one only, leave 40; an enemy hit drops that to
        // 30, and the next hit loses another 10 if it is also past range one. Past the final
        // range, which is checked only beyond range two, damage becomes zero.
        for (int i = 0; i < hits.Length; i++)
        {
            float dist = Vector3.Distance(GlobalVariables.playerPos, hits[i].point);

            if (dist >= GlobalVariables.damageDropoffRangeOne)
            {
                damage -= GlobalVariables.damageDropoff;

                if (dist >= GlobalVariables.damageDropoffRangeTwo)
                {
                    damage -= GlobalVariables.damageDropoff;

                    if (dist >= GlobalVariables.damageDropoffFinal)
                    {
                        damage = 0f;
                    }
                }
            }

            damage = Mathf.Clamp(damage, 0f, Mathf.Infinity);

            // Once damage reaches zero, all remaining hits are skipped.
            if (damage <= 0f) return;

            if (hits[i].collider.tag == null) return;

            string tag = hits[i].collider.tag;

            // Only tags containing Enemy take damage; other hits pass the damage on with only the
            // distance loss.
            if (tag.Contains("Enemy"))
            {
                HandleEnemyHit(hits[i], damage, tag);
                // Each enemy hit removes one more dropoff from what later hits receive.
                if (damage > 0f) damage -= GlobalVariables.damageDropoff;
                else damage = 0f;
            }
        }
    }

    void SpawnBullethole(RaycastHit hit)
    {
        // Counter is shared, so the cap applies across all bulletholes, not per shot.
        if (GlobalVariables.activeBulletholesAmount >= bulletholeLimit) return;

        GameObject go = ObjectPooler.current.GetPooledObject(ObjectPooler.ObjectType.Bullethole);

        go.transform.position = hit.point + hit.normal * decalOffset;
        // Pushed out from the surface by decalOffset and turned to face into it.
        go.transform.rotation = Quaternion.LookRotation(-hit.normal);
        go.SetActive(true);
        return;
    }

    void SpawnHitEffect(RaycastHit hit)
    {
        GameObject go = ObjectPooler.current.GetPooledObject(ObjectPooler.ObjectType.HitEffect);

        go.transform.position = hit.point + (hit.normal * decalOffset);
        // The normal is jittered by a random vector up to randomParticleSystemRotation long, which
        // tilts the effect's direction.
        go.transform.rotation = Quaternion.LookRotation(hit.normal + UnityEngine.Random.insideUnitSphere * randomParticleSystemRotation);
        go.SetActive(true);
    }

    void HitCharacter(RaycastHit hit)
    {
        // The limit is checked once per call, so a single call can still place up to
        // bloodSplatterAmount splatters.
        if (GlobalVariables.activeBloodSplatterAmount >= bloodSplatterLimit) return;

        Vector3 point = hit.point;

        // Casts rays from the hit point in random directions against layer 9 only. Each ray that
        // lands within bloodSplatterRaycastDistance places a pooled splatter facing into that
        // surface.
        for (int i = 0; i < bloodSplatterAmount; i++)
        {
            Vector3 dir = UnityEngine.Random.insideUnitSphere;
            int layerMask = 1 << 9;
            RaycastHit splatterHit;
            if (Physics.Raycast(point, dir, out splatterHit, bloodSplatterRaycastDistance, layerMask))
            {
                GameObject go = ObjectPooler.current.GetPooledObject(ObjectPooler.ObjectType.BloodSplatter);

                go.transform.position = splatterHit.point + splatterHit.normal * decalOffset;
                go.transform.rotation = Quaternion.LookRotation(-splatterHit.normal);
                go.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Plays the bullet sound from the first AudioSource or the melee sound from the second, sprays
    /// blood, then scales damage by hit zone before handing it to the enemy.
    /// </summary>
    void HandleEnemyHit(RaycastHit hit, float damage, string tag)
    {
        if (!GlobalVariables.isMeleeing)
        {
            if (sources[0] != null) sources[0].Play();
        }
        else
        {
            if (sources[1] != null) sources[1].Play();
        }

        HitCharacter(hit);

        bool isHeadshot;

        // Head is checked first, so a tag containing both Head and Body counts as a headshot.
        // Example: 40 damage becomes 72 with the 1.8 multiplier.
        if (tag.Contains("Head"))
        {
            damage *= headMultiplier;
            isHeadshot = true;
        }

        else if (tag.Contains("Body"))
        {
            damage *= bodyMultiplier;
            isHeadshot = false;
        }
        else
        {
            isHeadshot = false;
        }

        // With double damage and perk level 3, the factor is 2 × 1.3 = 2.6.
        if (doubleDmg) damage *= 2f * (1f + dmgUpgrade * 0.1f);

        // Searches from the root of the hit object downward, so colliders on child parts still
        // reach the enemy's health component.
        EnemyHealth e = hit.transform.root.GetComponentInChildren<EnemyHealth>();

        if (e != null)
        {
            e.TakeDamage(damage, isHeadshot);
        }
    }
}
