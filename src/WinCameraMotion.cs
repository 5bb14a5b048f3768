using UnityEngine;

public class WinCameraMotion : MonoBehaviour {
	private GameObject player;
	
	//-----------------------Built-In Function-----------------------//
	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
		// Moves the camera by (5,-1,20) over 5 s, facing the player's position as it was at Start.
		iTween.MoveAdd(gameObject, iTween.Hash("amount",new Vector3(5,-1,20), "time",5f, "looktarget",player.transform.position, "easetype",iTween.EaseType.easeOutCirc));
	}
	// Update is called once per frame
	void Update () {
		
	}//End of Update()
}
