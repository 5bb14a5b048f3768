/*
 * Animates its object by name: an object named 499 shakes along x, and one named 510 spins about y
 * at 500 degrees per second.
 */
using UnityEngine;

public class FaniTween : MonoBehaviour {

	Transform obj510;
	// Use this for initialization
	void Start () {

		if (transform.name == "499") {
			iTween.ShakePosition (gameObject, iTween.Hash ("x", 0.1f, "time", 100000,"oncomplete","shakemove"));
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if (transform.name == "510") {
			transform.Rotate (new Vector3 (0, 1, 0), 500 * Time.deltaTime); 
		}
	}

	public void shakemove(){
		// Each one-second shake calls this method again when it ends, so the shaking never stops.
		iTween.ShakePosition (gameObject, iTween.Hash ("x", 0.1f, "time", 1,"oncomplete","shakemove"));
	}
}
