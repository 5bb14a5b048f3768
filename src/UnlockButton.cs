/*
 * Runs the menu's lock buttons. The truck lock button plays a shake, grow and shrink animation,
 * and its iTween completion callback writes the unlock to PlayerPrefs and refreshes lock state
 * through GameController. The challenge-mode button is shown or hidden from a saved flag and plays
 * its own animation, which ends in a callback. The inUnlocking flag links a truck press to its
 * callback, so a second press before the callback runs only gives error feedback.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

public class UnlockButton : MonoBehaviour {
	//Singleton instance
	public static UnlockButton Instance;
	/// <summary>
	/// This flag is cleared only at the end of unlockFunc; if that callback never runs, every later
	/// truck press takes the error branch.
	/// </summary>
	private bool inUnlocking = false;
	
	//-----------------------Built-In Function-----------------------//
	void Awake(){
		Instance = this;
	}//End of Awake()
	
	// Use this for initialization
	void Start () {
		// Start-up behaviour is chosen by the object's name, so a renamed button skips its
		// start-up refresh.
		if(transform.name == "TruckLock_Button"){
			GameController.Instance.CheckTruckLock();	//Refresh Truck Lock Status
			if(GameController.Instance.GameMode == 1){
				GameController.Instance.CheckLevelLockStart();
			}
		}
		if(transform.name == "ModeLock_Button"){
			CheckModeLock();
		}
	}//End of Start()
	
	// Update is called once per frame
	void Update () {
		
	}//End of Update()
	
	//Change the Button state
	public void HideLockButton(){
		gameObject.SetActive(false);
	}
	public void ShowLockButton(){
		gameObject.SetActive(true);
	}
	//-----------------------Unlock-Truck-Function-----------------------//
	public void UnlockTruck(){
		if(PlayerPrefs.GetInt("PlayerStar") >= Resources.Load<GameObject>("MainData").GetComponent<MainData>().truckData[GameController.Instance.TruckNum].unlockStar){
			//明星夠 do nothing 假按鈕
			
		}
		if(PlayerPrefs.GetInt("PlayerItem") >= Resources.Load<GameObject>("MainData").GetComponent<MainData>().truckData[GameController.Instance.TruckNum].unlockItem){
			//道具夠 do nothing 假按鈕
		}
		
		if(inUnlocking == false){
			
			MasterAudio.PlaySound("Unlock",1f,null,0f,null,false,false);
			inUnlocking = true;
			//Ani
			iTween.ShakePosition(gameObject,iTween.Hash("time",1f, "amount",new Vector3(5f,5f,0f)));
			// Timeline: shake from 0 to 1 s, grow to 1.5 scale from 1 to 1.5 s, then shrink to
			// 0.001 from 1.5 to 2 s; iTween calls unlockFunc on this object when the shrink ends.
			iTween.ScaleTo(gameObject, iTween.Hash("delay",1f,"time",0.5f, "islocal", true, "scale", new Vector3(1.5f,1.5f,1), "easetype", iTween.EaseType.easeOutExpo));
			iTween.ScaleTo(gameObject, iTween.Hash("delay",1.5f,"time",0.5f, "islocal", true, "scale", new Vector3(0.001f,0.001f,1), "oncomplete", "unlockFunc", "easetype", iTween.EaseType.easeInExpo));
		}
		else{
			//Erro Sound
			MasterAudio.PlaySound("Erro",1f,null,0f,null,false,false);
			
			//失敗條條
			if(UITween.GetIsTweening("CanUnluckFial") == false){
				// The failure banner tween is restarted only when it is not already running, so
				// repeated presses don't stack it.
				UITween.ShowTween("CanUnluckFial");
			}
		}
	}//End of UnlockTruck()
	
	public void unlockFunc(){
		//Data
		PlayerPrefs.SetInt("PlayerStar", PlayerPrefs.GetInt("PlayerStar") + Resources.Load<GameObject>("MainData").GetComponent<MainData>().truckData[GameController.Instance.TruckNum].unlockStar);
		PlayerPrefs.SetInt("PlayerItem", PlayerPrefs.GetInt("PlayerItem") + Resources.Load<GameObject>("MainData").GetComponent<MainData>().truckData[GameController.Instance.TruckNum].unlockItem);
		
		//Update Main Menu
		GameObject.Find("TruckStar").GetComponent<Text>().text = PlayerPrefs.GetInt("PlayerStar").ToString();
		GameObject.Find("TruckItem").GetComponent<Text>().text = PlayerPrefs.GetInt("PlayerItem").ToString();	
		
		//Unlock
		PlayerPrefs.SetInt("Truck" + GameController.Instance.TruckNum, 0);
		GameController.Instance.CheckTruckLock();	//Refresh Truck Lock Status
		if(GameController.Instance.GameMode == 1){
			GameController.Instance.CheckLevelLockStart();
		}
		
		inUnlocking = false;
	}//End of unlockFunc
	//-----------------------Unlock-Challange-Mode(Level 30 cleared)-Function-----------------------//
	private void CheckModeLock(){
		// Only 1 shows and 0 hides; any other stored value leaves the button's active state
		// unchanged.
		if(PlayerPrefs.GetInt("ChallengeMode") == 1){
			ShowLockButton();
		}
		else if(PlayerPrefs.GetInt("ChallengeMode") == 0){
			HideLockButton();
		}
	}//End of CheckModeLock()
	
	public void UnlockMode(){
		if(PlayerPrefs.GetInt("Level31") == 0){
			//Level 30 not cleared
		}
		if(PlayerPrefs.GetInt("PlayerStar") >= 75){
			//已有足夠的明星
		}
		if(PlayerPrefs.GetInt("PlayerItem") >= 1){
			//已有足夠的道具
		}
		
		//Ani
		iTween.ShakePosition(gameObject,iTween.Hash("time",1f, "amount",new Vector3(3f,3f,0f)));
		// The lock pin shrinks from 1 s to 1.5 s, and the button slides 60 local units down from
		// 1.2 s to 1.7 s, so the two overlap; unlockModeFunc runs when the slide ends.
		iTween.ScaleTo(GameObject.Find("Image_LockPin"), iTween.Hash("delay",1f,"time",0.5f, "islocal", true, "scale", new Vector3(0.001f,0.001f,1), "easetype", iTween.EaseType.easeOutExpo));
		iTween.MoveAdd(gameObject, iTween.Hash("delay",1.2f,"time",0.5f, "islocal", true, "y",-60, "oncomplete", "unlockModeFunc", "easetype", iTween.EaseType.easeInExpo));
	}//end of UnlockMode()
	
	public void unlockModeFunc(){
		PlayerPrefs.SetInt("PlayerStar", PlayerPrefs.GetInt("PlayerStar") + 1);
		PlayerPrefs.SetInt("PlayerItem", PlayerPrefs.GetInt("PlayerItem") + 1);
		PlayerPrefs.SetInt("ChallengeMode", 0);
	}//End of unlockModeFunc()
}
