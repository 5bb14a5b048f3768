using UnityEngine;

public class SwitchMotion : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Raises Col1 by 4 and tilts Col1Mesh by -40 degrees in one second; found by name each call.
	/// </summary>
	public void SwitchITween(){
		iTween.MoveAdd (GameObject.Find ("Col1"),iTween.Hash ("y", 4, "time", 1f, "islocal", true, "easetype", iTween.EaseType.easeOutCirc));
		iTween.RotateAdd (GameObject.Find ("Col1Mesh"), iTween.Hash ("x", -40, "time", 1f, "islocal", true, "easetype", iTween.EaseType.easeOutCirc));

	}
}
