/*
 * Animates one stat bar's width for the truck selected in GameController. ChangeTruckUIStatus
 * picks the stat by the object's name and tweens from the current width to stat × 29 over 0.5 s;
 * iTween feeds each value to updateStatus.
 */
using UnityEngine;

public class TruckUIStatus : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {}

	public void ChangeTruckUIStatus(){
		if(gameObject.name == "Image_StatusBlock1"){
			// For example, UI_HANDLING 5 targets a width of 145; objects with any other name are
			// left unchanged.
			float endValue = Resources.Load<GameObject>("MainData").GetComponent<MainData>().truckData[GameController.Instance.TruckNum].UI_HANDLING*29;
			iTween.ValueTo(gameObject, iTween.Hash("from", GetComponent<RectTransform>().rect.width, "to", endValue, "time", 0.5f, "onupdate", "updateStatus", "onupdatetarget", gameObject));
		}
		if(gameObject.name == "Image_StatusBlock2"){
			float endValue = Resources.Load<GameObject>("MainData").GetComponent<MainData>().truckData[GameController.Instance.TruckNum].UI_ACCELERATION*29;
			iTween.ValueTo(gameObject, iTween.Hash("from", GetComponent<RectTransform>().rect.width, "to", endValue, "time", 0.5f, "onupdate", "updateStatus", "onupdatetarget", gameObject));
		}
		if(gameObject.name == "Image_StatusBlock3"){
			float endValue = Resources.Load<GameObject>("MainData").GetComponent<MainData>().truckData[GameController.Instance.TruckNum].UI_MAXSPEED*29;
			iTween.ValueTo(gameObject, iTween.Hash("from", GetComponent<RectTransform>().rect.width, "to", endValue, "time", 0.5f, "onupdate", "updateStatus", "onupdatetarget", gameObject));
		}
		if(gameObject.name == "Image_StatusBlock4"){
			float endValue = Resources.Load<GameObject>("MainData").GetComponent<MainData>().truckData[GameController.Instance.TruckNum].UI_HEALTHPOINT*29;
			iTween.ValueTo(gameObject, iTween.Hash("from", GetComponent<RectTransform>().rect.width, "to", endValue, "time", 0.5f, "onupdate", "updateStatus", "onupdatetarget", gameObject));
		}
	}
	/// <summary>
	/// Only the width of sizeDelta changes; the height is kept.
	/// </summary>
	public void updateStatus(float v) {
		GetComponent<RectTransform>().sizeDelta = new Vector2(v, GetComponent<RectTransform>().sizeDelta.y);
	}
}
