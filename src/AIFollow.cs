using UnityEngine;

/// <summary>
/// On an enemy's root: while following is on and it is not stopped, turns to face the player
/// (horizontally) and moves toward the player at the current enemy speed, halting within
/// endReachedDistance. A hurt enemy moves slower.
/// </summary>
public class AIFollow : MonoBehaviour {

	[SerializeField] float endReachedDistance = 1.2f;
	[SerializeField] float hurtSpeedMultiplier = 0.5f;

	Transform tr;
	bool stopped;
	bool hurt;

	void Awake()
	{
		tr = transform;
	}

	void OnEnable()
	{
		// Pooled enemies are reused, so each life starts following at full speed.
		stopped = false;
		hurt = false;
	}

	void Update()
	{
		if (!GlobalVariables.shouldFollow || stopped)
			return;

		Vector3 pos = tr.position;
		Vector3 toPlayer = new Vector3(GlobalVariables.playerPos.x - pos.x, 0, GlobalVariables.playerPos.z - pos.z);
		float dist = Mathf.Sqrt(toPlayer.x * toPlayer.x + toPlayer.z * toPlayer.z);

		if (dist > 0)
			tr.rotation = Quaternion.LookRotation(toPlayer);

		if (dist <= endReachedDistance)
			return;

		float speed = GlobalVariables.currentEnemySpeed;
		if (hurt)
			speed *= hurtSpeedMultiplier;

		float step = speed * Time.deltaTime;
		if (step > dist - endReachedDistance)
			step = dist - endReachedDistance;

		tr.position = pos + toPlayer * (step / dist);
	}

	public void Stop()
	{
		stopped = true;
	}

	public void Resume()
	{
		stopped = false;
	}

	public void Hurt()
	{
		hurt = true;
	}
}
