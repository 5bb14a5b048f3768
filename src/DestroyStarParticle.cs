/*
 * Destroys its object 0.2 seconds after Awake.
 */
using UnityEngine;

public class DestroyStarParticle : MonoBehaviour {

	void Awake () {

		Destroy(gameObject,0.2f);

	}
	
	void Start () {
		
	}

	void Update () {
	
	}
}
