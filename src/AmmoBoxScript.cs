/*
 * Listens for ammo-box purchases while enabled. When the purchased SKU matches its own, it plays
 * the box animation and sound and swaps which collider is active.
 */
using UnityEngine;
using System.Collections;

public class AmmoBoxScript : MonoBehaviour 
{
	Collider ammoBoxBG;
	public Collider ammoBox;
	string sku;
	AudioSource source;
	public Animation boxAnim;

	void Start () 
	{
		ammoBoxBG = GetComponent<Collider>();
		source = GetComponent<AudioSource>();
		sku = GetComponent<SKU>()._SKU;
		ammoBox.enabled = false;
	}
	
	void BoughtBox (string _sku) 
	{
		// Every enabled box receives every ammo-box purchase, so only the box whose SKU matches
		// goes on.
		if (_sku != sku) return;
		StartCoroutine(Delay());
		boxAnim.Play();
		source.Play();
	}
	
	private IEnumerator Delay () 
	{
		ammoBoxBG.enabled = false;
		yield return new WaitForSeconds(.1f);
		ammoBox.enabled = true;
	}

	void OnEnable()
	{
		StoreEventHandler.onAmmoBoxPurchaseSuccess += BoughtBox;
	}
	
	void OnDisable()
	{
		StoreEventHandler.onAmmoBoxPurchaseSuccess -= BoughtBox;
	}
}
