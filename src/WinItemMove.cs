using UnityEngine;
using UnityEngine.UI;

public class WinItemMove : MonoBehaviour {
	
	//------------------------Built-In Function-----------------------//
	// Use this for initialization
	void Start () {
		//Setting the Ani
		iTween.MoveTo(gameObject, iTween.Hash("position",GameObject.Find("PlayerItem_Image").transform.position, "time",1f, "oncomplete","destroyObj", "easetype", iTween.EaseType.easeOutSine));
	}
	// Update is called once per frame
	void Update () {
		
	}//End of Update()
	//-----------------------Moving Motion Call Back Function-----------------------//
	public void destroyObj(){
		GameObject.Find("PlayerItem_Image").GetComponent<GetEffectExpo>().ExpoImage();
		
		// Adds only the items gained this run. For example, PlayerItemNum 7 and oldItemNumStatic 4
		// add 3.
		PlayerPrefs.SetInt("PlayerItem", PlayerPrefs.GetInt("PlayerItem") + (GameUIScript.Instance.PlayerItemNum - GameUIScript.Instance.oldItemNumStatic));
		
		GameObject.Find("PlayerItem").GetComponent<Text>().text = PlayerPrefs.GetInt("PlayerItem").ToString();
		
		// Destroyed after the counter updates. The MoveTo oncomplete calls destroyObj by name.
		Destroy(gameObject);
	}//End of destroyObj()
	
}
