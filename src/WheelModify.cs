using UnityEngine;

public class WheelModify : MonoBehaviour {
	
	private WheelJoint2D[] ws;
	
	//-----------------------Built-In Function-----------------------//
	// Use this for initialization
	void Awake () {
		// ws[0] is paired with the RF wheel and ws[1] with RB, in component order. Fewer than two
		// joints makes Update throw.
		ws = GetComponents<WheelJoint2D>();
	}//End of Awake()
	
	void Start () {
		
	}//End of Start()
	
	// Update is called once per frame
	void Update () {
		//Set the frequency
		JointSuspension2D js1 = new JointSuspension2D();
		js1 = ws[0].suspension;
		// The spring frequency rises with the wheel's offset from local y 0. For example, y = -0.5
		// gives 2.5 + 0.5 * 2 = 3.5.
		js1.frequency = 2.5f + Mathf.Abs(transform.FindChild("RF").transform.localPosition.y) * 2;
		ws[0].suspension = js1;
		
		js1 = ws[1].suspension;
		js1.frequency = 2.5f + Mathf.Abs(transform.FindChild("RB").transform.localPosition.y) * 2;
		ws[1].suspension = js1;
	}//End of Update()
}
