using UnityEngine;

public class UIOptionScale : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Grows to unit scale after 0.1 s, with easeOutBack overshooting briefly.
		iTween.ScaleTo(gameObject,iTween.Hash("delay",0.1f,"scale",new Vector3(1,1,1),"time",0.5f,"easetype",iTween.EaseType.easeOutBack));

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
