using UnityEngine;

public class Cover : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ShowMode(){
		// All of the work is done by UITween's "Mode" tween.
		UITween.ShowTween ("Mode");
	}
}
