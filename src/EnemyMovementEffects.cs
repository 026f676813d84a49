/*
 * Tilts the child named Feet toward the ground normal and scrolls the Tracks texture while the
 * enemy moves. A coroutine samples the normal by raycast and a moved-or-not flag every updateRate
 * seconds. Update eases toward that normal each frame and applies it on top of the body's current
 * rotation.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class EnemyMovementEffects : MonoBehaviour {
	
	Transform feet;
	Transform tr;
	Vector3 lastPos;
	private Renderer tracksRend;
	private float scrollSpeed = 0.5f;
	private float moveSpeed;
	private float _vel;
	[SerializeField] float updateRate;
	[SerializeField] private float raycastLength = 2f;
	public LayerMask layerMask;
	private Vector3 normalVec;
	private Vector3 originOffset = new Vector3(0, 1, 0.5f);
	[SerializeField] private float turnSpeed = 4f;
	private Quaternion iniRot;
	private Vector3 curNormal = Vector3.up;
	
	private void Awake () 
	{
		tr = transform;
		feet = tr.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name == "Feet");
		tracksRend = tr.GetComponentsInChildren<Renderer>().FirstOrDefault(t => t.name == "Tracks");
		iniRot = feet.rotation;
	}
	
	private void OnEnable () 
	{
		StartCoroutine(_Update());
	}
	
	private IEnumerator _Update () 
	{
		RaycastHit hit;
		while (true) 
		{
			// A missed raycast leaves normalVec at its previous value.
			if (Physics.Raycast(tr.position + originOffset, -tr.up, out hit, raycastLength, layerMask))
			{
				normalVec = hit.normal;
			}
			lastPos = tr.position;
			yield return new WaitForSeconds(updateRate);
			// The position change over the wait is divided by the last frame's deltaTime, and the
			// result is only tested against zero below.
			var currentVel = (lastPos - tr.position)/Time.deltaTime;
			_vel = Mathf.Abs(currentVel.x) + Mathf.Abs(currentVel.z);
			if (_vel > 0)
			{
				moveSpeed = GlobalVariables.currentEnemySpeed;
			}
			else
			{
				moveSpeed = 0;
			}
		}
	}
	
	private void Update () 
	{
		iniRot = tr.rotation;
		// At 60 frames per second with turnSpeed 4, each frame closes about 4/60, roughly 7
		// percent, of the remaining gap to the sampled normal.
		curNormal = Vector3.Lerp(curNormal, normalVec, Time.deltaTime * turnSpeed);
		Quaternion rotation = Quaternion.FromToRotation(Vector3.up, curNormal);
		feet.rotation = rotation * iniRot;
		// The offset is rebuilt from Time.time every frame, so it scrolls at moveSpeed times
		// scrollSpeed per second and snaps back to 0 when moveSpeed is 0.
		float step = Time.time * moveSpeed * scrollSpeed;
		tracksRend.material.mainTextureOffset = new Vector2(0, step);
	}
}
