using UnityEngine;

public class LightPos : MonoBehaviour {

    private GameObject player;

	// Use this for initialization
	void Start () {
        player = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {
        // Stays 5 units above the Player-tagged object, which must exist at Start.
        transform.position = player.transform.position + new Vector3(0, 5, 0);
	}
}
