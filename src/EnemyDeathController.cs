using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reassembles its pieces whenever enabled; on Death it flings the first activeAmount pieces with
/// random force and hides the rest.
/// </summary>
public class EnemyDeathController : MonoBehaviour {

	#region Varibles
	[SerializeField]
	private GameObject[] pieces;
	private List<Vector3> piecesOriginalPos;
	private List<Quaternion> piecesOriginalRot;
	private List<EnemyPhysicsPieces> physicsScript;

	#region Layers
	public int enabledLayerIndex;
	public int disabledLayerIndex;
	#endregion

	#region Active/inactive bodys
	private List<Rigidbody> bodys;
	private List<Rigidbody> activeBodys;
	private List<Rigidbody> inactiveBodys;
	#endregion

	#region Inspector
	[SerializeField]
	private float minForce = -100;
    [SerializeField]
    private float maxForce = 100;
    [SerializeField]
    private float minTorque = -100;
    [SerializeField]
    private float maxTorque = 100;
	#endregion


	#region Private
	/// <summary>
	/// The first 3 entries of pieces get physics, so inspector order matters; fewer than 3 pieces
	/// makes SetupBodys throw.
	/// </summary>
	private int activeAmount = 3;
	#endregion
	
	#endregion


	#region Functions

	#region Core
	void Awake()
	{
		// Local poses are recorded here, before any explosion moves them, so AssemblePieces can
		// restore them.
		SetupPieces();
		SetupBodys();
	}


	void OnEnable()
	{
		ChangeLayer(enabledLayerIndex);
		// Kinematic bodies are not moved by physics while they are put back in place.
		ChangeBodyState(true);
		AssemblePieces();
	}
	#endregion





	#region Setup	
	/// <summary>
	/// Set original position and rotation of the pieces.
	/// </summary>
	void SetupPieces()
	{
		piecesOriginalPos = new List<Vector3>();
		piecesOriginalRot = new List<Quaternion>();

		// Set positions and rotations
		for (int i = 0; i < pieces.Length; i++)
		{
			piecesOriginalPos.Add(pieces[i].transform.localPosition);
			piecesOriginalRot.Add(pieces[i].transform.localRotation);
		}
	}

	/// <summary>
	/// Set all rigidbodies for all parts, and a set with the active ones.
	/// </summary>
	void SetupBodys()
	{
		// All bodys
		bodys = new List<Rigidbody>();
		for (int i = 0; i < pieces.Length; i++)
		{
			bodys.Add(pieces[i].GetComponent<Rigidbody>());
		}


		// Active bodys
		activeBodys = new List<Rigidbody>();
		physicsScript = new List<EnemyPhysicsPieces>();

		for (int i = 0; i < activeAmount; i++)
		{
			activeBodys.Add(bodys[i]);
			physicsScript.Add(pieces[i].GetComponent<EnemyPhysicsPieces>());
		}


		// Inactive bodys
		inactiveBodys = new List<Rigidbody>();
		for (int i = activeAmount; i < bodys.Count; i++)
		{
			inactiveBodys.Add(bodys[i]);
		}
	}
	#endregion




	#region Death Routine
	/// <summary>
	/// Changes to ignore player.
	/// </summary>
	public void Death()
	{
		ChangeLayer(disabledLayerIndex);
		Explode();
	}


	/// <summary>
	/// Change layer on given pieces.
	/// </summary>
	/// <param name="layer"></param>
	void ChangeLayer(int layer)
	{
		for (int i = 0; i < pieces.Length; i++)
		{
			pieces[i].layer = layer;
		}
	}

	/// <summary>
	/// Set the kinematic state of all pieces.
	/// </summary>
	/// <param name="isKinematic"></param>
	void ChangeBodyState(bool isKinematic)
	{
		for (int i = 0; i < bodys.Count; i++)
		{
			bodys[i].isKinematic = isKinematic;
		}
	}
	#endregion




	#region Spawn and assemble
	/// <summary>
	/// Explode active pieces.
	/// </summary>
	void Explode()
	{
		// Bodies must be non-kinematic first, or the force and torque below have no effect.
		ChangeBodyState(false);

        for (int i = 0; i < activeBodys.Count; i++)
		{
			// Each axis is drawn separately, from -100 to 100 with the defaults.
			Vector3 force = new Vector3(Random.Range(minForce, maxForce), Random.Range(minForce, maxForce), Random.Range(minForce, maxForce));
			Vector3 torque = new Vector3(Random.Range(minTorque, maxTorque), Random.Range(minTorque, maxTorque), Random.Range(minTorque, maxTorque));

			activeBodys[i].AddForce(force);
			activeBodys[i].AddTorque(torque);
			
			// physicsScript[i] matches activeBodys[i], since both come from the first activeAmount
			// pieces.
			physicsScript[i].Death();
		}

		// Disable inactive pieces from being on the scene with physics
		for (int i = 0; i < inactiveBodys.Count; i++)
		{
			// AssemblePieces reactivates these on the next enable.
			inactiveBodys[i].gameObject.SetActive(false);
		}
	}

	void AssemblePieces()
	{
		for (int i = 0; i < piecesOriginalPos.Count; i++)
		{
			pieces[i].transform.localPosition = piecesOriginalPos[i];
			pieces[i].transform.localRotation = piecesOriginalRot[i];
			pieces[i].SetActive(true);
		}
	}
	#endregion
	#endregion

}
