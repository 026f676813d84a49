/*
 * Casts a forward ray against one layer every interactionRate seconds, and also whenever the
 * interaction update event fires, to see what the player faces. The collider's tag chooses
 * GlobalVariables.typeOfStore. An SKU component on the collider or its root supplies lookAtSKU.
 * isInteracting and the interaction event change only when the facing state flips.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PlayerInteraction : MonoBehaviour {

	[Tooltip("The length of the ray.")]
	[SerializeField] private float dist = 2f;
	private Transform tr;
	[Tooltip("The index at which interation objects exist.")]
	[SerializeField] private int interactionLayer;
	[Tooltip("How often should we check for interaction?")]
	[SerializeField] private float interactionRate = 0.1f;

	private bool hitting;

	void Start()
	{
		tr = transform;
		hitting = false;
		StartCoroutine(_UpdateInteraction());
	}

	void OnEnable()
	{
		PlayerEventHandler.onPlayerUpdateInteraction += UpdateInteraction;
	}

	void OnDisable()
	{
		PlayerEventHandler.onPlayerUpdateInteraction -= UpdateInteraction;
	}

	IEnumerator _UpdateInteraction()
	{
		while(true)
		{
			UpdateInteraction();
			yield return new WaitForSeconds(interactionRate);
		}
	}

	void UpdateInteraction()
	{
		RaycastHit hit;
		// Turns the layer index into a bitmask so only that layer is hit; for example, layer 8
		// gives 256.
		int layerMask = 1 << interactionLayer;
		if(Physics.Raycast(tr.position, tr.forward, out hit, dist, layerMask))
		{
			hitting = true;
			string tag = hit.collider.tag;
			// Tags are matched by substring in this order, and the first match wins. A tag
			// matching none of them leaves typeOfStore as it was.
			if(tag.Contains("Store"))
			{
				GlobalVariables.typeOfStore = GlobalVariables.WEAPON;
			}
			else if(tag.Contains("Box"))
			{
				GlobalVariables.typeOfStore = GlobalVariables.BOX;
			}
			else if(tag.Contains("Ammo"))
			{
				GlobalVariables.typeOfStore = GlobalVariables.AMMO;
			}
			else if(tag.Contains("Obstacle"))
			{
				GlobalVariables.typeOfStore = GlobalVariables.OBSTACLE;
			}
			// The collider is checked first, then the hierarchy root, so child colliders of one
			// object still resolve. A null SKU counts as not hitting.
			if(hit.collider.GetComponent<SKU>()!=null)
			{
				string SKU = hit.collider.GetComponent<SKU>()._SKU;
				GlobalVariables.lookAtSKU = SKU;
				if(SKU==null)
				{
					hitting = false;
				}
			}
			else if(hit.collider.transform.root.GetComponent<SKU>()!=null)
			{
				string SKU = hit.collider.transform.root.GetComponent<SKU>()._SKU;
				GlobalVariables.lookAtSKU = SKU;
				if(SKU==null)
				{
					hitting = false;
				}
			}
			else
			{
				hitting = false;
				GlobalVariables.lookAtSKU = null;
			}
		}
		else
		{
			// A miss clears only the hitting flag; lookAtSKU keeps its last value.
			hitting = false;
		}
		// Firing only on a change keeps the event from being raised on every poll.
		if(GlobalVariables.isInteracting != hitting)
		{
			GlobalVariables.isInteracting = hitting;
			PlayerEventHandler.FirePlayerEventInteraction();
		}
	}

}
