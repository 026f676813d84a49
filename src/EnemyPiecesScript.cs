using UnityEngine;
using System.Collections;

/// <summary>
/// On the pooled EnemyPieces object: shows the hurt or the death set of pieces, flings it, and
/// after lifeTime deactivates the whole object so the pool can reuse it.
/// </summary>
public class EnemyPiecesScript : MonoBehaviour {

	[SerializeField] EnemyDeathController hurtPieces, deathPieces;
	[SerializeField] float lifeTime = 3f;

	public void PlayHurt()
	{
		Play(hurtPieces, deathPieces);
	}

	public void PlayDeath()
	{
		Play(deathPieces, hurtPieces);
	}

	void Play(EnemyDeathController shown, EnemyDeathController hidden)
	{
		hidden.gameObject.SetActive(false);
		shown.gameObject.SetActive(true);
		shown.Death();

		StartCoroutine(Disable());
	}

	IEnumerator Disable()
	{
		yield return new WaitForSeconds(lifeTime);
		gameObject.SetActive(false);
	}
}
