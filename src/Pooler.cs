using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The form ObjectPooler and SoundPooler share: makes each pool's instances ahead from its prefab
/// (kept inactive, so the instances are inactive too) and hands out a free one; the caller places
/// and activates it.
/// </summary>
public class Pooler<TType> : MonoBehaviour {

	[System.Serializable]
	public class Pool {
		public TType type;
		public GameObject prefab;
		public int amount;
	}

	public Pool[] pools;

	List<GameObject>[] pooledObjects;

	protected virtual void Awake()
	{
		pooledObjects = new List<GameObject>[pools.Length];
		for (int i = 0; i < pools.Length; i++)
		{
			pooledObjects[i] = new List<GameObject>();
			for (int j = 0; j < pools[i].amount; j++)
			{
				pooledObjects[i].Add(Instantiate(pools[i].prefab));
			}
		}
	}

	public GameObject GetPooledObject(TType type)
	{
		for (int i = 0; i < pools.Length; i++)
		{
			if (!EqualityComparer<TType>.Default.Equals(pools[i].type, type))
				continue;

			for (int j = 0; j < pooledObjects[i].Count; j++)
			{
				if (!pooledObjects[i][j].activeInHierarchy)
				{
					return pooledObjects[i][j];
				}
			}

			// None is free: the pool grows by one.
			GameObject go = Instantiate(pools[i].prefab);
			pooledObjects[i].Add(go);
			return go;
		}
		return null;
	}
}
