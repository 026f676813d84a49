using UnityEngine;
using System.Collections;

/// <summary>
/// On each spawn point: places a pooled enemy at the point and, once its spawn time is over,
/// clears the enemy's spawning flag so it may attack.
/// </summary>
public class SpawnerController : MonoBehaviour {

	[SerializeField] float spawnTime = 1f;

	public void RequestSpawning()
	{
		GameObject enemyGO = ObjectPooler.current.GetPooledObject(ObjectPooler.ObjectType.Enemy);
		enemyGO.transform.position = transform.position;
		enemyGO.transform.rotation = transform.rotation;
		enemyGO.SetActive(true);

		StartCoroutine(EndSpawning(enemyGO.GetComponentInChildren<EnemyBehaviour>()));
	}

	IEnumerator EndSpawning(EnemyBehaviour behaviour)
	{
		yield return new WaitForSeconds(spawnTime);
		behaviour.spawning = false;
	}
}
