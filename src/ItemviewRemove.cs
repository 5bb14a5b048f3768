using UnityEngine;

public class ItemviewRemove : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Only the renderer is hidden; the object and its colliders stay active.
		GetComponent<Renderer>().enabled = false;
	}
}
