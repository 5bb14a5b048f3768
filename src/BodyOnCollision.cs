using UnityEngine;
using System.Collections.Generic;
using DarkTonic.MasterAudio;

/// <summary>
/// The truck body's collision script: turn-over time, speed-down zones, missed stunt markers and the
/// stars they cost, item pickups, springs and the finish. Instance holds whichever body ran Awake last.
/// </summary>
public class BodyOnCollision : MonoBehaviour {

	//Singleton instance
	public static BodyOnCollision Instance;

	//Time the head has been on the road, read by TruckController to turn the truck back
	public float TurnOverTime = 0;
	public bool inSpeedDown = false;

	//Stunt markers missed in this run and the stars still held
	public int CurrentEffectFailed = 0;
	public int CurrentStar = 3;

	//Item numbers picked up in this run, stored when the level is cleared
	private List<int> collectedItems = new List<int>();

	void Awake(){
		Instance = this;
	}

	/// <summary>
	/// A missed marker. Each entry of the level's failCount is the most misses that still keep that
	/// star, so [0, 2, 4] keeps 3 stars with no miss and fails the level at the fifth miss. Misses are
	/// counted in story mode only: the challenge HUD has no stars.
	/// </summary>
	public void FailOne(){
		if(GameController.Instance.GameMode != 1 || GameUIScript.Instance.GameClear || GameUIScript.Instance.GameFailed){
			return;
		}
		CurrentEffectFailed++;
		int[] failCount = GameController.Instance.GetNowLevelData().failCount;
		int stars = 0;
		for(int i = 0; i < failCount.Length; i++){
			if(CurrentEffectFailed <= failCount[i]){
				stars++;
			}
		}
		while(CurrentStar > stars){
			CurrentStar--;
			GameUIScript.Instance.StarImage[CurrentStar].SetActive(false);
		}
		if(CurrentStar == 0){
			GameUIScript.Instance.GameFailed = true;
			GameUIScript.Instance.FailedType = 1;
			GameController.Instance.GameOver();
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		//Item: its anchor's name "Item<n>" gives the item number
		if(other.tag == "Item"){
			collectedItems.Add(int.Parse(other.transform.parent.name.Substring(4)));
			GameUIScript.Instance.PlayerItemNum++;
			GameUIScript.Instance.PlayerItem.text = GameUIScript.Instance.PlayerItemNum + "/" + GameController.Instance.GetNowLevelData().itemCount;
			MasterAudio.PlaySound("GetItem");
			Destroy(other.gameObject);
		}
		if(other.tag == "SpeedDown"){
			inSpeedDown = true;
		}
		if(other.tag == "Finish" && GameController.Instance.GameMode == 1 && !GameUIScript.Instance.GameClear && !GameUIScript.Instance.GameFailed){
			LevelClear();
		}
	}

	void OnTriggerExit2D(Collider2D other){
		if(other.tag == "SpeedDown"){
			inSpeedDown = false;
		}
	}

	/// <summary>
	/// Stops play, opens the next level, keeps this run's items, swings the camera and starts the
	/// result screen.
	/// </summary>
	void LevelClear(){
		GameUIScript.Instance.GameClear = true;
		MasterAudio.StopAllOfSound("Nos");
		MasterAudio.PlaySound("Win");
		int level = GameController.Instance.LevelNum;
		PlayerPrefs.SetInt("Level" + (level + 1), 0);
		foreach(int i in collectedItems){
			PlayerPrefs.SetInt("Level" + level + "Item" + i, 0);
		}
		Camera.main.gameObject.AddComponent<WinCameraMotion>();
		GameController.Instance.StartCoroutine(GameController.Instance.ClearStarAnime());
	}

	/// <summary>
	/// Sent up from this body by a SpringPlane: throws the truck up.
	/// </summary>
	void AddImForce(float force){
		transform.parent.GetComponent<Rigidbody2D>().AddForce(Vector2.up * force, ForceMode2D.Impulse);
	}
}
