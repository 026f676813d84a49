/*
 * Attaches an SKU string, set in the Inspector, to its GameObject.
 */
using UnityEngine;

public class SKU : MonoBehaviour {

	public string _SKU;
}
