using UnityEngine;

public class TruckModeCamera : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Spins about local y at 20 degrees per second, independent of frame rate.
		transform.localEulerAngles=new Vector3(transform.localEulerAngles.x,transform.localEulerAngles.y-Time.deltaTime*20,transform.localEulerAngles.z);
	}
}
