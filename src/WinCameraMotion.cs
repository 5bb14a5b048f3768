using UnityEngine;

public class WinCameraMotion : MonoBehaviour {
	private GameObject p;
	
	//-----------------------Built-In Function-----------------------//
	// Use this for initialization
	void Start () {
		p = GameObject.FindGameObjectWithTag("Player");
		// Moves the camera by (5,-1,20) over 5 s, facing the player's position as it was at Start.
		iTween.MoveAdd(gameObject, iTween.Hash("amount",new Vector3(5,-1,20), "time",5f, "looktarget",p.transform.position, "easetype",iTween.EaseType.easeOutCirc));
	}
	// Update is called once per frame
	void Update () {
		
	}//End of Update()
}
