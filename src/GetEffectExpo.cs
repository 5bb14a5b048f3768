/*
 * Pops a HUD icon out and back with iTween. ExpoImage scales PlayerItem_Image to 1.7 or
 * PlayerStar_Image to 1.4 over 0.2 s. Its oncomplete callback, returnToOrigin, then shrinks the
 * icon over 0.2 s back to 1 or 0.7. Objects with any other name are left as they are.
 */
using UnityEngine;

public class GetEffectExpo : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ExpoImage(){
		if(transform.name == "PlayerItem_Image"){
			iTween.ScaleTo(this.gameObject, iTween.Hash("time", 0.2f, "islocal",true , "scale",new Vector3(1.7f,1.7f,1), "oncomplete","returnToOrigin", "easetype", iTween.EaseType.easeOutExpo));
		}
		else if(transform.name == "PlayerStar_Image"){
			iTween.ScaleTo(this.gameObject, iTween.Hash("time", 0.2f, "islocal",true , "scale",new Vector3(1.4f,1.4f,1), "oncomplete","returnToOrigin", "easetype", iTween.EaseType.easeOutExpo));
		}
	}
	public void returnToOrigin ()
	{
		if (transform.name == "PlayerItem_Image")
		{
			iTween.ScaleTo(this.gameObject, iTween.Hash("time", 0.2f, "islocal",true , "scale",new Vector3(1f,1f,1), "easetype", iTween.EaseType.easeInExpo));
		}
		else if(transform.name == "PlayerStar_Image"){
			iTween.ScaleTo(this.gameObject, iTween.Hash("time", 0.2f, "islocal",true , "scale",new Vector3(0.7f,0.7f,1), "easetype", iTween.EaseType.easeInExpo));
		}
	}
}
