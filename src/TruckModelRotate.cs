/*
 * Spins and places the wheel meshes of a display truck. Each frame, the change in distance from
 * the world origin turns the wheels, and the mirrored wheels and meshes are offset from
 * TruckMeshes' local position. The object's x is held at its starting value.
 */
using UnityEngine;

public class TruckModelRotate : MonoBehaviour {

	//Truck Wheel Rotate Control
	private Vector2[] ShiftState;
	private float WheelRotateModify;
	public GameObject LFWheel;
	public GameObject LBWheel;
	public GameObject RFWheel;
	public GameObject RBWheel;
	public GameObject RFMesh;
	public GameObject RBMesh;
	float x;
	float y;
	float oldx;
	// Use this for initialization
	void Start () {
		oldx=transform.position.x;
		ShiftState = new Vector2 [2];
		ShiftState[0] = new Vector2(transform.position.x, transform.position.y);
	}
	
	// Update is called once per frame
	void Update () {
		ShiftState[1] = ShiftState[0];
		ShiftState[0] = new Vector2(transform.position.x, transform.position.y);
		x=GameObject.Find("TruckMeshes").transform.localPosition.x;
		y=GameObject.Find("TruckMeshes").transform.localPosition.y;
		// The angle grows with the drop in distance from the origin: a magnitude going from 5 to 4
		// adds about 182.4 degrees.
		WheelRotateModify += (ShiftState[1].magnitude - ShiftState[0].magnitude) * 360 / 1.973921f;
		RFWheel.transform.localEulerAngles = new Vector3 (0, 0, WheelRotateModify);
		RBWheel.transform.localEulerAngles = new Vector3 (0, 0, WheelRotateModify);
		LFWheel.transform.localPosition = RFWheel.transform.localPosition + new Vector3(-x, -y, 0.6f);
		LBWheel.transform.localPosition =  RBWheel.transform.localPosition + new Vector3(-x, -y, 0.6f);
		RFMesh.transform.localPosition = LFWheel.transform.localPosition - new Vector3(0f, 0f, 1.2f);
		RBMesh.transform.localPosition = LBWheel.transform.localPosition - new Vector3(0f, 0f, 1.2f);
		// Restoring the Start x every frame leaves only y and z free to change.
		transform.position=new Vector3(oldx,transform.position.y,transform.position.z);
	}
}
