// Combine all Mesh Filters and Renderers into one of both for the object and all its children.
using UnityEngine;

public class CombineMeshes : MonoBehaviour {

	void Start () {
		// Also finds this object's own MeshFilter, so the loop deactivates this object too; it is
		// reactivated below.
		MeshFilter[] filters = GetComponentsInChildren<MeshFilter>();
		CombineInstance[] combine = new CombineInstance[filters.Length];
		for (int i = 0; i < filters.Length; i++){
			combine[i].mesh = filters[i].sharedMesh;
			combine[i].transform = filters[i].transform.localToWorldMatrix;
			filters[i].gameObject.SetActive(false); // Remove this Mesh from hierarchy.
		}

		// Attach a mesh to the object this script is attached to.
		// The Mesh Renderer is already attached if the Mesh Filter was already on this object.

		transform.GetComponent<MeshFilter>().mesh = new Mesh();
		// Child meshes are baked in world space, so this object's transform applies on top.
		transform.GetComponent<MeshFilter>().mesh.CombineMeshes(combine);
		transform.gameObject.SetActive(true); // Re-adds the Mesh to the hierarchy.
	}

}
