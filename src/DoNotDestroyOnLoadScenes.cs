using UnityEngine;

public class DoNotDestroyOnLoadScenes : MonoBehaviour {

	void Awake(){
		// Passing the component keeps its whole GameObject across scene loads. This works only for
		// a root object.
		DontDestroyOnLoad(this);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
