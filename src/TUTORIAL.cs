using UnityEngine;

public class TUTORIAL : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Only logs a click; no tutorial action yet.
	/// </summary>
	void OnMouseDown()
	{
		Debug.Log ("dfgdfdf");
	}
}
