/*
 * Tracks player health: damage arrives through the player damage event, and after a delay health
 * regenerates one point per tick back to maxHealth. Every change goes to
 * GlobalVariables.currentHealth and raises the UI and health events. Reaching zero announces death
 * once and stops following.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PlayerBehaviour : MonoBehaviour {

	[Header("Health")]
	[SerializeField] private float maxHealth = 100;
	[SerializeField] private float initialRegenDelay = 1;
	[SerializeField] private float regenTime = 0.05f;
	private float health;

	private AudioSource source;

	void OnEnable()
	{
		GlobalVariables.dead = false;
		health = maxHealth;
		UpdateUI();
		PlayerEventHandler.onPlayerTakeDamage += TakeDamage;
	}

	void OnDisable()
	{
		PlayerEventHandler.onPlayerTakeDamage -= TakeDamage;
	}

	void Start()
	{
		PlayerEventHandler.FirePlayerEventUpdateHealth();
		source = GetComponent<AudioSource>();
	}

	IEnumerator Regen()
	{
		yield return new WaitForSeconds(initialRegenDelay);
		while(health < maxHealth)
		{
			health++;
			// Clamp, because fractional damage can leave a non-integer value: 99.5 would step to
			// 100.5 without it.
			if(health >= maxHealth)
			{
				health = maxHealth;
			}
			UpdateUI();
			yield return new WaitForSeconds(regenTime);
		}
	}

	void TakeDamage(float dmg)
	{
		// Halting any running regen makes each hit restart the delay. A hit of 30 from 100 leaves
		// 70, and after initialRegenDelay health counts 71, 72 and so on.
		StopAllCoroutines();
		health -= dmg;
		if(health <= 0f)
		{
			health = 0f;
			Death();
		}
		else
		{
			StartCoroutine(Regen());
		}
		UpdateUI();
		source.Play();
	}

	void UpdateUI()
	{
		GlobalVariables.currentHealth = health;
		GameEventHandler.FireGameEventUpdateUI();
		PlayerEventHandler.FirePlayerEventUpdateHealth();
	}

	void Death()
	{
		// This guard makes repeated hits at zero announce death only once. OnEnable clears the
		// flag.
		if(!GlobalVariables.dead)
		{
			PlayerEventHandler.FirePlayerEventDeath();
			GlobalVariables.shouldFollow = false;
			GlobalVariables.dead = true;
		}
	}

}
