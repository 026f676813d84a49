/*
 * A pooled pickup that shows one of several power-up meshes, spins it, blinks it near the end of
 * its life and applies it on contact. OnEnable picks the type: either a preferred type queued by
 * PowerUpController, which marks this as the santa pickup, or a random one. It then starts
 * LifeLoop, which spins steadily for two thirds of List.powerUpLifeTime and blinks for the last
 * third before deactivating.
 */
using UnityEngine;
using System.Collections;

public class PowerUp : MonoBehaviour 
{
	[SerializeField] Transform[] meshes;
	Transform mesh;
	int thisPowerUp;
	[SerializeField] float speed = 1f;
	int amountOfPowerUps = 5;
	bool santaPowerUp;
    public float shimmerRate = 0.2f;

	MeshRenderer mr;
    public Transform shimmerParent;
    public SpriteRenderer shimmerSr;
    Transform shimmerSrTr;
    public Color normalColor;
    public Color santaColor;

    void Start()
    {
        shimmerSrTr = shimmerSr.transform;
    }

	void OnEnable ()
	{
		for (int i = 0; i < meshes.Length; i++)
		{
			meshes[i].gameObject.SetActive(false);
		}

		if (GlobalVariables.preferredPowerUp != 0)
		{
			thisPowerUp = GlobalVariables.preferredPowerUp;
			GlobalVariables.preferredPowerUp = 0;
			santaPowerUp = true;
            shimmerSr.color = santaColor;
		}
		else
		{
			// Integer Range excludes the maximum, giving 1 to 5. thisPowerUp - 1 then indexes
			// meshes, so meshes needs at least five entries.
			thisPowerUp = UnityEngine.Random.Range(1,amountOfPowerUps+1);
			santaPowerUp = false;
            shimmerSr.color = normalColor;
		}

		mesh = meshes[thisPowerUp-1];
		mesh.gameObject.SetActive(true);
		mr = mesh.GetComponent<MeshRenderer>();
		mr.enabled = true;
        shimmerSr.enabled = true;

		StartCoroutine(LifeLoop());
	}

	IEnumerator LifeLoop ()
	{
		// For example, a lifetime of 15 gives 10 seconds of steady spin followed by 5 seconds of
		// blinking.
		float timeStamp = Time.time + (List.powerUpLifeTime/3f)*2f;

		while (Time.time < timeStamp)
		{
			mesh.Rotate(Vector3.up,Time.deltaTime * speed);
			yield return null;
		}

		float ttimeStamp = Time.time + (List.powerUpLifeTime/3f);
		int c = 0;

		while (Time.time < ttimeStamp)
		{
			mesh.Rotate(Vector3.up, Time.deltaTime * speed);
			c++;
			// The mesh and sprite toggle every 20 frames, so the blink speed depends on frame
			// rate: at 60 fps that is three toggles a second.
			if (c >= 20)
			{
				mr.enabled = !mr.enabled;
                shimmerSr.enabled = !shimmerSr.enabled;
				c = 0;
			}
			yield return null;
		}
		DisablePowerUp();
		yield return null;
	}

    void Update()
    {
        shimmerParent.LookAt(Camera.main.transform.position);
        shimmerSrTr.Rotate(new Vector3(0,0,60) * Time.deltaTime, Space.Self);
        // The scale swings between -0.3 and 0.3 with a period of about 3.14 s; negative values
        // mirror the sprite.
        float s = Mathf.Sin(Time.time * 2) * 0.3f;
        shimmerSrTr.localScale = new Vector3(s, s, 1);
    }

	void OnTriggerStay(Collider col)
	{
		// Only colliders on layer 10 collect the pickup.
		if (col.gameObject.layer == 10)
		{
			// While the same type is still active, the pickup stays in place. OnTriggerStay keeps
			// firing, so it is taken once that effect ends.
			if (GlobalVariables.powerUpsActive[thisPowerUp])
			{
				return;
			}
			PlayerEventHandler.FirePlayerEventPoweredUp(thisPowerUp);
			// Max ammo is never flagged active, so it is never blocked this way.
			if (thisPowerUp != List.PUMaxAmmo)
			{
				GlobalVariables.powerUpsActive[thisPowerUp] = true;
			}
			if (santaPowerUp)
			{
				// The santa pickup charges the player's entire current points through the
				// remove-funds event.
				StoreEventHandler.FireStoreEventRemoveFunds(GlobalVariables.points);
			}
			// Stops LifeLoop so that it cannot run on after this pickup is disabled.
			StopAllCoroutines();
			DisablePowerUp();
		}
	}

	void DisablePowerUp()
	{
		// Clearing this flag allows PowerUpController to queue another santa pickup.
		if(santaPowerUp)
		{
			GlobalVariables.santaPowerUpActive = false;
		}
		gameObject.SetActive(false);
	}
}
