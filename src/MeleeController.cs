/*
 * Performs one melee swing each time it is enabled. It sets the shared melee damage, plays a
 * random attack clip and the first sound, and raises the weapon fired event. A third of the way
 * through the first clip it sphere-casts from the main camera, stores the hits sorted nearest
 * first as the shared latest player hits, raises the game hit event and fires the weapon event
 * again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class MeleeController : MonoBehaviour
{
    //Animations Variables
    [Header("Animations")]
    public Animation anim;
    public AnimationClip[] attackAnims;
    [HideInInspector]
    public float animationLength;

    //Sound Variables
    [Header("Sounds")]
    private AudioSource[] sources;

    private Transform cameraTr;

    private List<string> attackAnimNames = new List<string>();

    [Header("Basic Info")]
    public string weaponName = "MELEE_XX";

    [Range(1f, 3f)]
    [Tooltip("Which recoil level the gun should have, higher level -> more recoil.")]
    [Header("Camera Recoil")]
    public int recoilLevel = 1;

    // Damages
    [Header("Attack Varaibles")]
    public float attackDamage = 100f;
    public float raycastDist = 1f;
    public float sphereCastRadius = 0.5f;

    void Awake()
    {
        cameraTr = Camera.main.transform;
        sources = GetComponents<AudioSource>();

        // Strike timing uses only the first clip's length, whichever clip actually plays.
        animationLength = attackAnims[0].length;

        for (int i = 0; i < attackAnims.Length; i++)
        {
            attackAnimNames.Add(attackAnims[i].name);
        }
    }

    void OnEnable()
    {
        GlobalVariables.meleeDamage = attackDamage;
        StartCoroutine(Attack());
    }


    IEnumerator Attack()
    {
        yield return new WaitForSeconds(0.01f);

        anim.Play(attackAnimNames[UnityEngine.Random.Range(0, attackAnimNames.Count)]);
        sources[0].Play();

        PlayerEventHandler.FirePlayerEventWeaponFired();

        yield return new WaitForSeconds(animationLength / 3f);

        Raycast();
        PlayerEventHandler.FirePlayerEventWeaponFired();
    }

    void Raycast()
    {
        Vector3 origin = cameraTr.position;
        Vector3 dir = cameraTr.forward;
        float dist = raycastDist;
        // Selects layers 9, 12, 14 and 15 only.
        int layerMask = 1 << 9 | 1 << 12 | 1 << 14 | 1 << 15;

        // Sorting by distance matters because the hit handler treats the first entry as the impact
        // and lowers damage for each later hit.
        RaycastHit[] all = Physics.SphereCastAll(origin, sphereCastRadius, dir, dist, layerMask).OrderBy(h => h.distance).ToArray();

        // With no hits, the shared hits and the event are left untouched, so no damage is dealt.
        if (all.Length <= 0) return;

        GlobalVariables.latestPlayerHits = all;
        GameEventHandler.FireGameEventHit();

        DebugDraw(all, origin, dir, dist);
    }

    void DebugDraw(RaycastHit[] hits, Vector3 origin, Vector3 direction, float distance)
    {
        if (hits.Length > 0)
        {
            for (int i = 0; i < hits.Length; i++)
            {
                Debug.DrawLine(origin, hits[i].point, Color.cyan, 10f);
            }
        }
    }
}
