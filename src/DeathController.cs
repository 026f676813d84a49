/*
 * When the player dies, waits switchCamTime seconds and starts each death camera's animation. It
 * then loops forever, enabling one randomly chosen camera at a time for 5 to 15 seconds. The
 * cameras are the objects tagged DeathCam, gathered and disabled in Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DeathController : MonoBehaviour 
{
	GameObject[] deathCams;
	List<Camera> cams = new List<Camera>();
	[SerializeField] float switchCamTime = 4f;
	float minSwitchTime = 5f;
	float maxSwitchTime = 15f;

	void Start () 
	{
		deathCams = GameObject.FindGameObjectsWithTag("DeathCam");
		
		for (int i = 0; i < deathCams.Length; i++) 
		{
			var cam = deathCams[i].GetComponent<Camera>();
			cams.Add(cam);
			cam.enabled = false;
		}
	}
	
	void OnEnable()
	{
		PlayerEventHandler.onPlayerDeath += Death;
	}
	
	void OnDisable()
	{
		PlayerEventHandler.onPlayerDeath -= Death;
	}
	
	void Death () 
	{
		StartCoroutine(DeathSeq());
	}
	
	private IEnumerator DeathSeq () 
	{
		yield return new WaitForSeconds(switchCamTime);
		foreach (var cam in cams) 
		{
			cam.GetComponent<Animation>().Play();
		}
		while (true) 
		{
			foreach (var cam in cams) 
			{
				cam.enabled = false;
			}
			// The integer overload of Random.Range excludes its upper bound, so with 3 cameras the
			// index is 0, 1 or 2.
			cams[Random.Range(0, cams.Count)].enabled = true;
			yield return new WaitForSeconds(Random.Range(minSwitchTime, maxSwitchTime));
		}
	}
}
