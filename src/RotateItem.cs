using UnityEngine;

/// <summary>
/// Spins the item around Y at 200 degrees per second.
/// </summary>
public class RotateItem : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        transform.Rotate(0, 200 * Time.deltaTime, 0);
	}
}
