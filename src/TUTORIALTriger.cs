/*
 * Pauses the game with a tutorial canvas when something enters the trigger. A, downL and downR
 * resume time and remove the canvas and the trigger, and A also performs stunt 1.
 */
using UnityEngine;

public class TUTORIALTriger : MonoBehaviour {

	public GameObject canve;
	// Use this for initialization
	void Start () {
	}

	void OnTriggerEnter2D (Collider2D other) {
		canve.SetActive (true);
		Time.timeScale = 0;
	}

	public void A(){
		Time.timeScale = 1;
		iTweenWithFunction.Instance.DoStunt (1);
		Destroy (canve);
		Destroy (gameObject);
	}

	public void downL(){
		Destroy (canve);
		Destroy (gameObject);
		Time.timeScale = 1;
	}
	public void upL(){
	}
	public void downR(){
		Destroy (canve);
		Destroy (gameObject);
		Time.timeScale = 1;
	}
	public void upR(){
		GameUIScript.Instance.OnPressR = false;
	}


}
