using UnityEngine;

public class LightPos : MonoBehaviour {

    private GameObject pp;

	// Use this for initialization
	void Start () {
        pp = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {
        // Stays 5 units above the Player-tagged object, which must exist at Start.
        transform.position = pp.transform.position + new Vector3(0, 5, 0);
	}
}
