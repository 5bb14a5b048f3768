/*
 * Spins the truck mesh for mid-air stunts and turns each spin's outcome into nitro or time
 * rewards. DoStunt is reached from keys in Update or from outside callers; it checks that the
 * truck is airborne, upright, high enough and not already rotating, then starts a random-direction
 * 360-degree iTween spin and raises one direction flag. While the spin runs, Update latches
 * isSuccess if GameController reports the matching marker open. At the end iTween calls
 * inTruckMesh, which clears the flags and pays out through EffectSuccess or EffectFailed.
 * Rotating-road collisions reuse the same lock and completion callback.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class iTweenWithFunction : MonoBehaviour {
	
	//Singleton instance
	public static iTweenWithFunction Instance;
	/// <summary>
	/// Acts as the lock against overlapping rotations: it is set when any spin or road rotation
	/// starts and cleared only in inTruckMesh.
	/// </summary>
	public bool inTruckMeshRotate = false;
	
	/// <summary>
	/// Spin duration in seconds; EffectHeight below is the playerHeight a stunt must exceed.
	/// </summary>
	float TruckEffectTime = 0.6f;
	float EffectHeight = 1.5f;
	const int MAXEFFECTRECORD = 2;
	float[] EffectX = new float[MAXEFFECTRECORD];
	float[] EffectY = new float[MAXEFFECTRECORD];
	int UpdateCheckEffect = 0;

	//Check is Still in Stunt
	public bool Ring = false;
	public bool Ling = false;
	public bool Fing = false;
	public bool Bing = false;
	public bool isSuccess = false;
	//Effect
	public bool EffectSucceed = false;
	/// <summary>
	/// Multiplies success rewards and grows by one per success; WheelOnCollision sets it and
	/// FailEffectBonus back to 1 when a wheel touches the road while the other is not flagged
	/// airborne.
	/// </summary>
	public int EffectBonus = 1;
	public int FailEffectBonus = 1;
	public int ExtraEffect = 0;

    public float PlayerInputSensitivity;
	public GameObject PlayerHead;
	public GameObject PlayerHeadMesh;
	public bool isCanStunt;
	
	//-----------------------Built-In Function-----------------------//
	void Awake(){
		Instance = this;
		
		//Reset CheckEffect
		inTruckMeshRotate = false;
		EffectX = new float[MAXEFFECTRECORD];
		EffectY = new float[MAXEFFECTRECORD];
		UpdateCheckEffect = 0;
		
		EffectSucceed = false;
		EffectBonus = 1;
		FailEffectBonus = 1;
		ExtraEffect = 0;
	}
	// Use this for initialization
	void Start () {
		if(gameObject.name == "TruckMeshes"){
			EffectX[0] = Input.acceleration.x;
			EffectX[1] = Input.acceleration.x;
			EffectY[0] = Input.acceleration.y;
			EffectY[1] = Input.acceleration.y;
		}
	}
	
	//-----------------------Stunt-----------------------//
    //Called by PlayerInput.cs
	public void DoStunt(int index){
		if(TruckController.Instance.InSkyTime > 0.1f &&
		   TruckController.Instance.TurnOver == false &&
		   GameUIScript.Instance.GameInReady == false &&
		   GameUIScript.Instance.GameClear == false &&
		   TruckController.Instance.playerHeight > EffectHeight &&
		   inTruckMeshRotate == false){
			int direction = 1;
			// Random.Range with ints excludes 10 and gives 0 to 9, so 5 to 9 flips the spin to -1
			// with even odds.
			if(Random.Range(0,10) >= 5){
				direction = -1;
			}
			// Cleared before the index is checked, so an index outside 0 to 3 resets it without
			// starting a spin.
			isSuccess = false;
			//Left press or key
			if(index == 0){
				inTruckMeshRotate = true;
				
				MasterAudio.PlaySound("PlayerStuntSound",1f,null,0f,null,false,false);
			
				// Index 0 spins about Y, 1 about Z, and 2 and 3 about X in opposite senses; the
				// matching keys in Update are D, A, W and 4.
				iTween.RotateAdd(gameObject, iTween.Hash("amount",new Vector3(0, -360 * direction, 0), "time",TruckEffectTime, "islocal",true, 
				                                             "easetype", iTween.EaseType.easeOutSine,
					                                         "oncomplete","inTruckMesh"));
				Ring = true;
			}
			//Rotate press or key
			if(index == 1){
				inTruckMeshRotate = true;
				
				MasterAudio.PlaySound("PlayerStuntSound",1f,null,0f,null,false,false);
			
				iTween.RotateAdd(gameObject, iTween.Hash("amount",new Vector3(0,0,360 * direction), "time",TruckEffectTime, "islocal",true, 
				                                             "easetype", iTween.EaseType.easeOutSine,
					                                         "oncomplete","inTruckMesh"));
				Ling = true;
			}
			//Up press or key
			if(index == 2){
				inTruckMeshRotate = true;
				
				iTween.RotateAdd(gameObject, iTween.Hash("amount",new Vector3(-360 * direction,0,0), "time",TruckEffectTime, "islocal",true, 
				                                             "easetype", iTween.EaseType.easeOutSine,
					                                         "oncomplete","inTruckMesh"));
				MasterAudio.PlaySound("PlayerStuntSound",1f,null,0f,null,false,false);
				Fing = true;
			}
			//Down press or key
			if(index == 3){
				inTruckMeshRotate = true;
				
				MasterAudio.PlaySound("PlayerStuntSound",1f,null,0f,null,false,false);
				
				iTween.RotateAdd(gameObject, iTween.Hash("amount",new Vector3(360 * direction,0,0), "time",TruckEffectTime, "islocal",true, 
				                                             "easetype", iTween.EaseType.easeOutSine,
					                                         "oncomplete","inTruckMesh"));
				
				Bing = true;
			}
		}
	}
	
	void Update(){
		// PC control
		isCanStunt = false;
		// Same gate as DoStunt, recomputed each frame into isCanStunt.
		if(TruckController.Instance.InSkyTime > 0.1f &&
		   TruckController.Instance.TurnOver == false &&
		   GameUIScript.Instance.GameInReady == false &&
		   GameUIScript.Instance.GameClear == false &&
		   TruckController.Instance.playerHeight > EffectHeight &&
		   inTruckMeshRotate == false){
			isCanStunt = true;
		}
		
		// A spin succeeds when a marker of its direction is open while it runs.
		if((Ring && GameController.Instance.okR) || (Ling && GameController.Instance.okL) || (Fing && GameController.Instance.okF) || (Bing && GameController.Instance.okB)){
			// Latched: it stays true for the rest of the spin even if the marker closes, until a
			// later DoStunt that passes its gate clears it.
			isSuccess = true;
		}
		
		if(Input.GetKeyDown(KeyCode.D)){
			DoStunt(0);
		}
		if(Input.GetKeyDown(KeyCode.A)){
			DoStunt(1);
		}
		if(Input.GetKeyDown(KeyCode.W)){
			DoStunt(2);
		}
		if(Input.GetKeyDown(KeyCode.Alpha4)){
			DoStunt(3);
		}
	}
	
	//-----------------------Effect-----------------------//
	public void EffectSuccess(){
		EffectSucceed = true;
		
		if(GameController.Instance.GameMode == 1){
			// Rewards scale with the streak; for example, the third success in a row has
			// EffectBonus 3 and adds 1.5 nitro.
			GameUIScript.Instance.PlayerNitroNum += 0.5f * EffectBonus;
			GameUIScript.Instance.CheckNOSTop();
			GameUIScript.Instance.ChangeNOSImageValue();
		}
		else if(GameController.Instance.GameMode == 2){
			// Mode 2 adds 5 seconds per bonus step, and adds nitro without the CheckNOSTop call
			// made in mode 1.
			GameUIScript.Instance.PlayerTimeNum += 5 * EffectBonus;
			GameUIScript.Instance.PlayerNitroNum += 0.5f * EffectBonus;
		}
		
		EffectBonus++;
		
		GameUIScript.Instance.ChangeNOSImageValue();
	}
	
	private void EffectFailed(){
		if(GameController.Instance.GameMode == 1){
			// Only mode 1 counts failures; for example, FailEffectBonus 2 adds 0.4, and once it
			// passes 3, a landing in WheelOnCollision adds 5 nitro.
			GameUIScript.Instance.PlayerNitroNum += 0.2f * FailEffectBonus;
			GameUIScript.Instance.CheckNOSTop();
		
			GameUIScript.Instance.ChangeNOSImageValue();
			
			FailEffectBonus++;
			ExtraEffect++;
		}
	}
	//End of Effect()
	//-----------------------Call By iTween-----------------------//
	public void inTruckMesh(){
		// This is also the completion callback of RotateExitPrefab, so leaving a rotating road
		// pays out through whichever branch isSuccess selects.
		inTruckMeshRotate = false;
		Ling = false;
		Ring = false;
		Fing = false;
		Bing = false;
		//Check Success or not
		if(isSuccess){
			EffectSuccess();
		}
		else{
			EffectFailed();
		}
	}//End of inTruckMesh()
	
	//-----------------------PassbyPrefab BodyRotation Control-----------------------//
	public void RotateUpPrefab(float distance){
		//Prevent from circulating
		inTruckMeshRotate = true;
		// Pitch follows horizontal distance from the road piece: distance -4 gives 360, 0 gives
		// 336 and 6 gives 300 degrees.
		transform.localEulerAngles = new Vector3(360 - (distance + 4) * 6, 0,0);
	}//End of RotateUpPrefab()
	
	public void RotateExitPrefab(){
		//Prevent from circulating
		inTruckMeshRotate = true;
		print(0);
		// Turns back to -360 about X over 1.3 s; the lock set above holds until inTruckMesh runs
		// at the end.
		iTween.RotateTo(gameObject, iTween.Hash("x",-360, "time",1.3f, "islocal",true, "easetype",iTween.EaseType.linear, "oncomplete","inTruckMesh"));
	}//End of RotateExitPrefab()
}
