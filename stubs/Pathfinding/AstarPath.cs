// Stand-in for the A* Pathfinding Project's scene component: AstarPath.active is the scene's
// AstarPath, and Scan rebuilds nothing but counts and prints the scan.
using UnityEngine;

public class AstarPath : MonoBehaviour
{
	public static AstarPath active;

	public int scanCount;

	void Awake ()
	{
		active = this;
	}

	public void Scan ()
	{
		scanCount++;
		Debug.Log("AstarPath: scan " + scanCount);
	}
}
