/*
 * After Death is called, waits a random 5 to 15 seconds, then freezes the piece's rigidbody, turns
 * off its collider and sinks it one unit at 0.002 units per frame. OnEnable turns the collider
 * back on.
 */
using UnityEngine;
using System.Collections;

public class EnemyPhysicsPieces : MonoBehaviour 
{

	private Collider col;
	private Rigidbody body;
	private Transform trans;
	private float minWaitTime = 5f;
	private float maxWaitTime = 15f;
	private Vector3 vecSpeed = new Vector3(0f, 0.002f, 0f);

	void Awake () 
	{
		col = GetComponent<Collider>();
		body = GetComponent<Rigidbody>();
		trans = transform;
	}
	
	void OnEnable()
	{
		col.enabled = true;
	}
	
	public void Death () 
	{
		StartCoroutine(DisablePiece());
	}
	
	private IEnumerator DisablePiece () 
	{
		yield return new WaitForSeconds(Random.Range(minWaitTime, maxWaitTime));
		body.isKinematic = true;
		col.enabled = false;
		var target = trans.position.y - 1f;
		while (trans.position.y > target) 
		{
			trans.position -= vecSpeed;
			yield return null;
		}
		yield return null;
	}
}
