using UnityEngine;
using System.Collections;

/* 
This script is attached to the bullet hole decals that appear from bullets colliding with materials. 
When enabled the bullethole checks that it was spawned in the right position (see CheckPositioning below). 
After that, it figures out what material was hit by the bullet, and sets the correct bullet hole sprite. 
*/
public class BulletHole : MonoBehaviour
{
    #region Editor variables
    [Header("Position Check Variables")]
    [Tooltip("The origins from which position check rays are fired.")]
    [SerializeField]
    private Transform[] origins;
    [Tooltip("How far the rays should check for colliders.")]
    [SerializeField]
    private float distance;
    private Vector3 direction;

    [Header("Sprite Renderers")]
    [SerializeField]
    private SpriteRenderer bullethole;
    private Transform bulletholeSpriteTransform;

    [Header("Bullet Hole Sprites")]
    public Sprite bulletholeMetal;
    public Sprite bulletholeGlass;
    private Color currentHoleColor;

    [Header("Transform Properties")]
    [SerializeField]
    private float minRandomRotation;
    [SerializeField]
    private float maxRandomRotation;
    private Vector3 originalScale;

    [Header("Disable Properties")]
    [SerializeField]
    private float minStartFadeHoleAfter;
    [SerializeField]
    private float maxStartFadeHoleAfter;
    [SerializeField]
    private float bulletHoleFadeTime;
    [SerializeField]
    private float bulletHoleFadeSpeed;
 
    private Color transparent = new Color(255,255,255,0);
    private Color solid = new Color(255,255,255,1);
    #endregion

    #region MonoBehaviour Methods
    // Get references for performance.
    private void Awake()
    {
        bulletholeSpriteTransform = bullethole.transform;
        originalScale = transform.localScale;
    }

    // Reset bullethole in case bullethole is inactive. Check position of bullethole (see CheckPositioning below). 
    private void OnEnable()
    {
        ResetBullethole();
        CheckPositioning();
    }

    // Reset colour of bullethole, by making it 100% solid color (no transparency).
    private void OnDisable()
    {
        bullethole.color = solid;
    }

    // Blend the colour of the bullethole towards the current target colour, which fades it out once the disable timer has run.
    private void Update()
    {
        bullethole.color = Color.Lerp(bullethole.color, currentHoleColor, Time.deltaTime * bulletHoleFadeSpeed);
    }
    #endregion

    #region Sequences
    // This function resets the bullet hole to make it look as it did when first spawned: unparented, original scale and solid colour.
    // Called from OnEnable (this class).
    private void ResetBullethole()
    {
        transform.parent = null;
        transform.localScale = originalScale;
        currentHoleColor = solid;
    }

    // First this function gives the bullethole sprite (not the gameobject itself) a random rotation between the set minimum and maximum.
    // It then fires a ray forward from each origin. If any ray hits no collider within the distance, the gameobject is disabled.
    // This ensures that bullet holes always appear on colliders, so instantiating on thin air will disable the hole.
    // Lastly, we check materials, so we can show the right sprite for glass, metal, etc.
    // Called from OnEnable (this class).
    private void CheckPositioning()
    {
        bulletholeSpriteTransform.localRotation = Quaternion.Euler(new Vector3(bulletholeSpriteTransform.localEulerAngles.x, bulletholeSpriteTransform.localEulerAngles.y, Random.Range(minRandomRotation, maxRandomRotation)));

        direction = transform.forward;

        foreach(var t in origins)
        {
            RaycastHit hit;
            if(Physics.Raycast(t.position, direction, out hit, distance))
            {
                Debug.DrawLine(t.position, hit.point, Color.red, 20);
            }
            else
            {
                gameObject.SetActive(false);
                return;
            }
        }

        CheckMaterial();

        GlobalVariables.activeBulletholesAmount++;
    }

    // This function fires a ray forward from the position of the hole and checks the collider it hits.
    // It will parent the hole to the hit object, and then insert the correct sprite for the material hit, based on the tag of the object.
    // If the tag contains Metal or Glass, the matching sprite is used; otherwise the metal sprite is used.
    // Called from CheckPositioning, so also called from OnEnable (this class).
    private void CheckMaterial()
    {
        RaycastHit hit;

        Vector3 pos = transform.localPosition;

        direction = transform.forward;

        if (Physics.Raycast(pos, direction, out hit, distance))
        {
            ParentBulletHole(hit);

            string tag = hit.collider.tag;

            if (tag.Contains("Metal"))
            {
                bullethole.sprite = bulletholeMetal;
            }
            else if (tag.Contains("Glass"))
            {
                bullethole.sprite = bulletholeGlass;
            }
            else
            {
                bullethole.sprite = bulletholeMetal;
            }
        }

        if (gameObject.activeInHierarchy)
            StartCoroutine(DisableBullet());
    }

    // This function is called from CheckMaterial.
    // It parents the hole to the gameobject the ray hit, so that the hole moves and disappears together with that object.
    private void ParentBulletHole(RaycastHit hit)
    {
        transform.SetParent(hit.transform);
    }
    #endregion

    #region Coroutines
    // In this coroutine we wait for a random time between the set values, then start fading the hole out.
    // After the fade time the hole is unparented and disabled.
    // Called from CheckMaterial, so also called by OnEnable.
    private IEnumerator DisableBullet()
    {
        yield return new WaitForSeconds(Random.Range(minStartFadeHoleAfter, maxStartFadeHoleAfter));

        currentHoleColor = transparent;

        yield return new WaitForSeconds(bulletHoleFadeTime);

        GlobalVariables.activeBulletholesAmount--;

        transform.parent = null;
        gameObject.SetActive(false);
    }
    #endregion
}
