using UnityEngine;

public class NOSBarSwitch : MonoBehaviour {
	public ParticleSystem nos;
	public GameObject NOS;
	// Use this for initialization
	void Start () {
		// Both fields use the NOSBar-tagged object, which must exist at Start. Stop halts the
		// particles; Hide deactivates the object.
		nos = GameObject.FindGameObjectWithTag("NOSBar").GetComponent<ParticleSystem>();
		NOS = GameObject.FindGameObjectWithTag("NOSBar");
		nos.Play ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	 public void StopNOSbar(){
		nos.Stop ();
	}
	
	public void HideNOSbar ()
	{
		NOS.SetActive (false);
	}

	public void ShowNOSbar ()
	{
		NOS.SetActive (true);
	}
}
