/*
 * Turns every object tagged MapIcon to face a point 1.9 units above the shared player position
 * each frame. The icons are found once in Start, so icons tagged later are not picked up.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapIconController : MonoBehaviour 
{

	List<Transform> icons = new List<Transform>();
	Vector3 offset = new Vector3(0f, 1.9f, 0f);
	public float scaleMultiplier = 1f;
	public float maxScale = 1f;
	
	void Start () 
	{
		var mapIcons = GameObject.FindGameObjectsWithTag("MapIcon");
		
		for (int i = 0; i < mapIcons.Length; i++) 
		{
			icons.Add(mapIcons[i].GetComponent<Transform>());
		}
	}
	
	void Update () 
	{
		for (int i = 0; i < icons.Count; i++) 
		{
			icons[i].LookAt(GlobalVariables.playerPos + offset);
		}
	}
}
