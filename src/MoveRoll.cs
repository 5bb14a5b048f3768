/*
 * Scrolls this renderer's main texture left by speed per second, resetting the offset to 0 once it
 * passes 1 in magnitude. It also spins r0 and r1 about z by -rotateSpeed degrees per second.
 */
using UnityEngine;

public class MoveRoll : MonoBehaviour {

	public float nowoffset;
	public float speed = 1;
	public float rotateSpeed = 100;
	public Material ma;
	public Transform r0;
	public Transform r1;
	// Use this for initialization
	void Start ()
	{		
	}
	
	// Update is called once per frame
	void Update () 
	{
		GetComponent<Renderer>().material.SetTextureOffset("_MainTex",new Vector2(nowoffset,0));
		nowoffset -= speed*Time.deltaTime;
		
		// The reset keeps the offset within [-1, 1]; a whole-unit jump leaves a repeating texture
		// looking the same.
		if(Mathf.Abs(nowoffset) > 1){
			nowoffset = 0;
		}
		
		r0.transform.Rotate(0,0,-rotateSpeed * Time.deltaTime);
		r1.transform.Rotate(0,0,-rotateSpeed * Time.deltaTime);
	}
}
