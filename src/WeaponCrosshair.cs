/*
 * Drives a UI crosshair image: it shrinks and fades out while aiming, fades out on weapon change
 * or death, and tints red when a camera raycast hits something tagged as an enemy. Event handlers
 * and the raycast coroutine only set target values, currentSize and currentColor. Update then
 * eases the image size and color toward those targets each frame. The raycast runs on a fixed
 * interval rather than every frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class WeaponCrosshair : MonoBehaviour
{
    private WeaponVariables variables;
    
    [SerializeField] [Header("Color & Size Variables")]
    private Image crosshair;
    [SerializeField] private float crosshairSize = 100;
    private float clearValue;
    [SerializeField] [Range(0,1f)] private float redValue = 0.7f;
    private float fullValue = 1;

    [SerializeField]
    private LayerMask whatToSee = new LayerMask();
    [SerializeField] [Header("Sight Variables")] private float enemyViewDist = 100;
    private float sightUpdateInterval;
    [SerializeField] private float sightUpdateRate = 5;
    
    private Transform weaponCam;
    private bool seesEnemy = false;

    [SerializeField] [Header("Runtime Variables")] 
    private float shrinkSpeed = 1;
    private Vector2 originalSize;
    private Vector2 smallSize;
    private Vector2 currentSize;

    [SerializeField]
    private float fadeSpeed = 1;
    private Color currentColor;
    private float dynamicFadeSpeed;

    
    private void Awake()
    {
        weaponCam = GetComponentInChildren<Camera>().transform;
    }
    
    private void Start()
    {
        // A rate of 5 checks per second gives a 0.2 s wait between raycasts.
        sightUpdateInterval = 1 / sightUpdateRate;
        
        crosshair.rectTransform.sizeDelta = new Vector2(crosshairSize, crosshairSize);
        originalSize = crosshair.rectTransform.sizeDelta;
        // A crosshair of 100 shrinks to about 33.3 per side while aiming.
        smallSize = originalSize / 3;
        currentSize = originalSize;

        currentColor = Color.white;
        crosshair.color = new Color(crosshair.color.r, crosshair.color.g, crosshair.color.b, clearValue);

        variables = GetComponent<WeaponVariables>();
        // Read in Start so that WeaponAnimations.Awake, which stores the unequip length, has
        // already run; a fadeSpeed of 1 with a 0.5 s unequip clip gives a speed of 2.
        dynamicFadeSpeed = fadeSpeed / variables.unequipAnimLength;
    }

    private void Update()
    {
        // The frame-based lerp eases toward the targets, so size and color changes are gradual
        // instead of instant.
        crosshair.rectTransform.sizeDelta = Vector2.Lerp(crosshair.rectTransform.sizeDelta, currentSize, Time.deltaTime * shrinkSpeed);
        crosshair.color = Color.Lerp(crosshair.color, currentColor, Time.deltaTime * dynamicFadeSpeed);
    }

    private IEnumerator UpdateSight()
    {
        while (true)
        {
            // Only layers in whatToSee within enemyViewDist are tested, and only the first
            // collider hit decides the tint.
            if (Physics.Raycast(weaponCam.position, weaponCam.forward, out var hit, enemyViewDist, whatToSee))
            {
                // Matches any tag containing "Enemy", not just an exact tag.
                if (hit.collider.tag.Contains("Enemy"))
                {
                    // The alpha is kept from currentColor so the tint never overrides a fade that
                    // aiming or a weapon change started.
                    currentColor = new Color(redValue, clearValue, clearValue, currentColor.a);
                }
                else
                {
                    currentColor = new Color(fullValue, fullValue, fullValue, currentColor.a);
                }
            }
            else
            {
                currentColor = new Color(fullValue, fullValue, fullValue, currentColor.a);
            }
            yield return new WaitForSeconds(sightUpdateInterval);
        }
    }
    
    private void PlayerAiming()
    {
        // Restores the normal fade rate after ChangeWeapon may have set a rate scaled to the
        // unequip length.
        dynamicFadeSpeed = fadeSpeed;
        if (GlobalVariables.aiming)
        {
            currentSize = smallSize;
            currentColor = new Color(currentColor.r, currentColor.g, currentColor.b, clearValue);
        }
        else
        {
            currentSize = originalSize;
            currentColor = new Color(currentColor.r, currentColor.g, currentColor.b, fullValue);
        }
    }

    private void ChangeWeapon()
    {
        // Scaling by the unequip length makes the crosshair fade out over roughly the time the
        // weapon takes to leave.
        dynamicFadeSpeed = fadeSpeed / variables.unequipAnimLength;
        currentColor = new Color(currentColor.r, currentColor.g, currentColor.b, clearValue);
    }
    
    private void OnEnable()
    {
        currentSize = originalSize;
        // Resets to full size and opacity on enable so a crosshair faded by a weapon change or aim
        // becomes visible again.
        currentColor = new Color(currentColor.r, currentColor.g, currentColor.b, fullValue);
        // The loop runs until the component is disabled or destroyed; OnDisable does not stop it
        // explicitly.
        StartCoroutine(UpdateSight());
        PlayerEventHandler.onPlayerAiming += PlayerAiming;
        PlayerEventHandler.onPlayerChangeWeapon += ChangeWeapon;
        PlayerEventHandler.onPlayerDeath += ChangeWeapon;
    }

    private void OnDisable()
    {
        PlayerEventHandler.onPlayerAiming -= PlayerAiming;
        PlayerEventHandler.onPlayerChangeWeapon -= ChangeWeapon;
        PlayerEventHandler.onPlayerDeath -= ChangeWeapon;
    }
}
