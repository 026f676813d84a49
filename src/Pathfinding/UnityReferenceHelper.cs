using UnityEngine;
namespace Pathfinding {
	/** Holds a reference to the Unity object which this object is attached to when it was scanned by a Unity Graph.
	 * This is similar to a #Pathfinding.SceneMesh but it does not process the mesh in any way.
	 * As long as this component is attached to the same object as a Unity mesh, a #Pathfinding.UnityReferenceHelper with the GUID field set to
	 * the same GUID as the Unity mesh will be created.
	 * Use GetComponent("UnityReferenceHelper") to retrieve it.
	 *
	 * \see #Pathfinding.RecastGraph.navmesh
	 */
	[ExecuteInEditMode]
	public class UnityReferenceHelper : MonoBehaviour {
		[HideInInspector][SerializeField]
		private string guid;

		public string GetGUID () {
			return guid;
		}

		public void Awake () {
			Reset ();
		}

		/// <summary>
		/// Keeps the guid unique among loaded helpers: an empty guid is generated, and one equal to
		/// another helper's, as a copied object would carry, is replaced.
		/// </summary>
		public void Reset () {
			if (string.IsNullOrEmpty(guid)) {
				guid = Pathfinding.Util.Guid.NewGuid().ToString ();
				Debug.Log ("Created new GUID - "+guid);
			} else {

				UnityReferenceHelper[] helpers = FindObjectsOfType (typeof(UnityReferenceHelper)) as UnityReferenceHelper[];

				for (int i=0;i<helpers.Length;i++) {
					if (helpers[i] != this && guid == helpers[i].guid) {
						guid = Pathfinding.Util.Guid.NewGuid().ToString ();
						Debug.Log ("Created new GUID - "+guid);
						// One new guid suffices, so the remaining helpers are not compared.
						return;
					}
				}
			}
		}
	}
}
