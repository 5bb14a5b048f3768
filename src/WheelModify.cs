using UnityEngine;

public class WheelModify : MonoBehaviour {
	
	private WheelJoint2D[] wheelJoints;
	
	//-----------------------Built-In Function-----------------------//
	// Use this for initialization
	void Awake () {
		// wheelJoints[0] is paired with the RF wheel and wheelJoints[1] with RB, in component order.
		// Fewer than two joints makes Update throw.
		wheelJoints = GetComponents<WheelJoint2D>();
	}//End of Awake()
	
	void Start () {
		
	}//End of Start()
	
	// Update is called once per frame
	void Update () {
		//Set the frequency
		JointSuspension2D suspension = wheelJoints[0].suspension;
		// The spring frequency rises with the wheel's offset from local y 0. For example, y = -0.5
		// gives 2.5 + 0.5 * 2 = 3.5.
		suspension.frequency = 2.5f + Mathf.Abs(transform.FindChild("RF").transform.localPosition.y) * 2;
		wheelJoints[0].suspension = suspension;
		
		suspension = wheelJoints[1].suspension;
		suspension.frequency = 2.5f + Mathf.Abs(transform.FindChild("RB").transform.localPosition.y) * 2;
		wheelJoints[1].suspension = suspension;
	}//End of Update()
}
