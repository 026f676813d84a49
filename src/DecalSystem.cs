/*
 * Places a sprite decal each time it is enabled and removes it later. Enabling makes it opaque and
 * randomizes its rotation, scale and sprite. Every origin must then find a surface within
 * raycastDistance along the forward direction, or the decal deactivates at once. A placed blood
 * splatter that reports activity raises the shared splatter count; when disabling is on, the decal
 * waits a random time, fades and lowers the count, while Update eases the color toward
 * currentColor.
 */
using UnityEngine;
using System.Collections;

public class DecalSystem : MonoBehaviour 
{
	//Essential Variables
	[Header("Essential Properties")]
	[SerializeField] private Transform[] origins;
	[SerializeField] private float raycastDistance;

	[Range (1f, 2f)]
	[Header("Reporting Properties 1 = BULLETHOLE || 2 = BLOODSPLATTER")]
	[SerializeField] private int decalType;
	[SerializeField] private bool reportActivity;

	private SpriteRenderer decal;
	private Transform decalTransform;

	//Rotation Variables
	[Header("Rotation Properties")]
	[SerializeField] private bool useRandomRotation;
	[SerializeField] private float minRandomRotation;
	[SerializeField] private float maxRandomRotation;

	//Variables
	[Header("Scale Properties")]
	[SerializeField] private bool useRandomScale;
	[SerializeField] private float minRandomScale;
	[SerializeField] private float maxRandomScale;

	//Variables
	[Header("Graphic Properties")]
	[SerializeField] private bool useRandomGraphic;
	[SerializeField] private Sprite[] graphics;

	//Variables
	[Header("Disabling Properties")]
	[SerializeField] private bool disableDecal;

	[SerializeField] private float minDisableTime;
	[SerializeField] private float maxDisableTime;

	[SerializeField] private float fadeTime;
	[SerializeField] private float colorFadeMultiplier;

	private Color solid;
	private Color transparent;
	private Color currentColor;

	void Awake ()
	{
		decal = GetComponentInChildren<SpriteRenderer>();
		decalTransform = decal.transform;

		// Opaque and clear versions keep the renderer's starting RGB, so the fade changes alpha
		// only.
		solid = new Color( decal.color.r, decal.color.g, decal.color.b , 1f);
		transparent = new Color( decal.color.r, decal.color.g, decal.color.b , 0f);
	}

	void OnEnable ()
	{
		currentColor = solid;
		decal.color = solid;

		SetTransforms();
		SetGraphic();

		if (CheckPositioning())
		{
			if (reportActivity && decalType == 2) GlobalVariables.activeBloodSplatterAmount++;

			if (disableDecal)
			{
				StartCoroutine(DisableDecal());
			}
		}
	}

	void Update()
	{
		decal.color = Color.Lerp(decal.color, currentColor, Time.deltaTime * colorFadeMultiplier);
	}

	void SetTransforms()
	{
		if(useRandomRotation)
		{
			// Only the local Z angle is randomized, which spins the sprite within its own plane.
			decalTransform.localRotation = Quaternion.Euler(new Vector3(decalTransform.localEulerAngles.x, decalTransform.localEulerAngles.y, UnityEngine.Random.Range(minRandomRotation, maxRandomRotation)));
		}

		if (useRandomScale)
		{
			float scale = Random.Range(minRandomScale, maxRandomScale);
			transform.localScale = new Vector3(scale, scale, scale);
		}
	}

	void SetGraphic()
	{
		if (useRandomGraphic)
		{
			// Integer Random.Range excludes the upper bound, so any index from 0 to Length - 1 can
			// be picked.
			decal.sprite = graphics[UnityEngine.Random.Range(0, graphics.Length)];
		}
	}

	bool CheckPositioning()
	{
		for (int i = 0; i < origins.Length; i++)
		{
			// A single origin with no surface in reach fails the whole decal, for example when it
			// hangs over an edge.
			if (!Physics.Raycast(origins[i].position, transform.forward, raycastDistance))
			{
				gameObject.SetActive(false);
				return false;
			}
		}

		return true;
	}

	IEnumerator DisableDecal()
	{
		yield return new WaitForSeconds(UnityEngine.Random.Range(minDisableTime, maxDisableTime));

		// Switching the target to transparent lets Update fade the sprite out during the fadeTime
		// wait.
		currentColor = transparent;

		yield return new WaitForSeconds(fadeTime);

        // Pairs with the increment in OnEnable, which also required a passed position check.
        if (reportActivity && decalType == 2) GlobalVariables.activeBloodSplatterAmount--;

		gameObject.SetActive(false);
	}
}
