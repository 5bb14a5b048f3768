using UnityEngine;

public class CloseOptionTab : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void CloseTab(){
		// Shrinks the parent to nearly zero, then calls destroySelf on this object.
		iTween.ScaleTo (transform.parent.gameObject, iTween.Hash ("delay",0.1f, "scale", new Vector3(0.001f, 0.001f, 1f), "time", 0.5f,"easetype",iTween.EaseType.easeOutExpo,"oncompletetarget",gameObject,"oncomplete","destroySelf"));
	
	}

	public void destroySelf(){
		// Removes the grandparent, so the whole tab container goes.
		Destroy (transform.parent.parent.gameObject);
	}
}
