using UnityEngine;

/// <summary>
/// Holds a single EffectState value; this component never changes it.
/// </summary>
public class TruckEffectStatus : MonoBehaviour {

	public int EffectState;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
