using UnityEngine;

/// <summary>
/// Keeps the shadow on the player position every frame; needs a "Player"-tagged object at Start.
/// </summary>
public class ShadowFollowPlayer : MonoBehaviour {

    private GameObject player;

	// Use this for initialization
	void Start () {
        player = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {
        transform.position = player.transform.position;
	}
}
