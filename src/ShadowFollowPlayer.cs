using UnityEngine;

/// <summary>
/// Keeps the shadow on the player position every frame; needs a "Player"-tagged object at Start.
/// </summary>
public class ShadowFollowPlayer : MonoBehaviour {

    private GameObject p;

	// Use this for initialization
	void Start () {
        p = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {
        transform.position = p.transform.position;
	}
}
