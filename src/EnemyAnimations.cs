/*
 * Plays a random clip from one of two serialized clip arrays through one Animation component,
 * starting with a random idle clip whenever the object is enabled.
 */
using UnityEngine;

public class EnemyAnimations : MonoBehaviour {

	#region Inspector
	[SerializeField]
	[Header("References")]
	private Animation anim;
	
	[Header("Animation Clips")]
	[SerializeField]
	private AnimationClip[] attackAnims;
	[SerializeField]
	private AnimationClip[] randomAnims;
	#endregion
	
	

	#region Functions
	private void OnEnable()
	{
		PlayRandomAnim();
	}


	public void PlayAttackAnim()
	{
		// The int Random.Range excludes its upper bound, so every index can be chosen; an empty
		// array throws.
		anim.Play(attackAnims[Random.Range(0, attackAnims.Length)].name);
	}


	public void PlayRandomAnim()
	{
		anim.Play(randomAnims[Random.Range(0, randomAnims.Length)].name);
	}
	#endregion
}
