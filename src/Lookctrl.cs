using UnityEngine;

public class Lookctrl : MonoBehaviour {
	public Transform target;
	public Vector3 offset;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt(target.position);
		// The offset is applied after LookAt each frame, so it tilts relative to facing the
		// target.
		transform.Rotate(offset);
	}
}
