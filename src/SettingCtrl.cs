using UnityEngine;

/// <summary>
/// Placeholder component for the settings screen; has no behaviour yet.
/// </summary>
public class SettingCtrl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
