using UnityEngine;
using DarkTonic.MasterAudio;

/// <summary>
/// Placed on each wheel, and behaviour depends on the object name RF or RB. Instance holds
/// whichever wheel ran Awake last.
/// </summary>
public class WheelOnCollision : MonoBehaviour {
	
	//Singleton instance
	public static WheelOnCollision Instance;
	
	//Belt
	public bool onBeltBack = false;
	public bool onBeltForward = false;
	
	//Wheel Low Height Limit
	public float fixWheelLow = 0;	//0 represents truck.localPosition
	/// <summary>
	/// X restored when the wheel is clamped, taken once in Start.
	/// </summary>
	public float oldx;
	
	//-----------------------Built-In Function-----------------------//
	void Awake(){
		Instance = this;
	}//End of Awake()
	
	void Start(){
		oldx = transform.localPosition.x;
	}//End of Start()
	
	/// <summary>
	/// A wheel below fixWheelLow is snapped up to it, and its x goes back to the starting x.
	/// </summary>
	void FixedUpdate(){
		//Fix Wheel(Y-Axis) Position
		if(transform.localPosition.y < fixWheelLow){
			transform.localPosition = new Vector3(oldx, fixWheelLow, transform.localPosition.z);
		}
	}//End of FixedUpdate()
	
	void OnCollisionEnter2D(Collision2D collision){
		//Reset Turn Over Time
		if(collision.gameObject.tag == "Road" && transform.name == "RF"){
			TruckController.Instance.InSkyF = false;
			// A landing counts only once both wheels touch Road. Then the flip timers and streak
			// bonuses reset.
			if(TruckController.Instance.InSkyB == false){
				BodyOnCollision.Instance.TurnOverTime = 0;	//Reset Turn Over Time
				TruckController.Instance.InSkyTime = 0f;	//Reset InSky Time
				// FailEffectBonus starts at 1 and rises once per failed stunt, so more than 3
				// means at least three misses in one jump. That landing gives 5 nitro.
				if(iTweenWithFunction.Instance.FailEffectBonus > 3){
					GameUIScript.Instance.PlayerNitroNum += 5f;
					GameUIScript.Instance.CheckNOSTop();
					GameUIScript.Instance.ChangeNOSImageValue();
				}
				iTweenWithFunction.Instance.EffectBonus = 1;
				iTweenWithFunction.Instance.FailEffectBonus = 1;
			}
		}
		if(collision.gameObject.tag == "Road" && transform.name == "RB"){
			TruckController.Instance.InSkyB = false;
			if(TruckController.Instance.InSkyF == false){
				BodyOnCollision.Instance.TurnOverTime = 0;	//Reset Turn Over Time
				TruckController.Instance.InSkyTime = 0f;	//Reset InSky Time
				if(iTweenWithFunction.Instance.FailEffectBonus > 3){
					GameUIScript.Instance.PlayerNitroNum += 5f;
					GameUIScript.Instance.CheckNOSTop();
					GameUIScript.Instance.ChangeNOSImageValue();
				}
				iTweenWithFunction.Instance.EffectBonus = 1;
				iTweenWithFunction.Instance.FailEffectBonus = 1;
			}
		}
	}//End of OnCollisionEnter2D()
	
	/// <summary>
	/// Touching any Road collider resets the flag every physics step. Leaving one of two touching
	/// road pieces therefore does not leave the wheel marked airborne.
	/// </summary>
	void OnCollisionStay2D(Collision2D collision){
		//Check inSky, revise Mesh Rotation
		if(collision.gameObject.tag == "Road" && transform.name == "RF"){
			TruckController.Instance.InSkyF = false;
		}
		if(collision.gameObject.tag == "Road" && transform.name == "RB"){
			TruckController.Instance.InSkyB = false;
		}
		
		if(collision.gameObject.tag == "RotateRoad"){
			// Positive when the player is to the right of the ramp's origin.
			float distance = GameObject.FindGameObjectWithTag("Player").transform.position.x - collision.transform.position.x;
			iTweenWithFunction.Instance.RotateUpPrefab(distance);
		}
		
		//player hit the player, push truck to front side, saves players
		if(collision.gameObject.name == "m1"){
			// Applies an impulse of 5 along the truck's local right on every step the contact
			// lasts.
			transform.parent.GetComponent<Rigidbody2D>().AddRelativeForce(Vector2.right * 5, ForceMode2D.Impulse);
		}
	}
	
	//End of OnCollisionStay2D()
	
	void OnCollisionExit2D(Collision2D collision){
		//Reset InSky bool
		if(collision.gameObject.tag == "Road" && transform.name == "RF"){
			TruckController.Instance.InSkyF = true;
		}
		if(collision.gameObject.tag == "Road" && transform.name == "RB"){
			TruckController.Instance.InSkyB = true;
		}
		
		if(collision.gameObject.tag == "RotateRoad"){
			iTweenWithFunction.Instance.RotateExitPrefab();
		}
	}//End of OnCollisionExit2D()
	
	/// <summary>
	/// A bomb sets life straight to -10 and is destroyed, so it triggers only once.
	/// </summary>
	void OnTriggerEnter2D(Collider2D collision){
		//Trigger Switch
		if(collision.gameObject.tag == "Switch"){
			collision.GetComponentInChildren<SwitchMotion>().SwitchITween();
		}
		//Trigger Bomb Death
		if(collision.gameObject.tag == "Bomb"){
			//Fail Now
			TruckController.Instance.nowLife = -10;
			//Destroy Trigger
			Destroy(collision.gameObject);
		}
	}//End of OnTriggerEnter2D()
	
	void OnTriggerStay2D(Collider2D collision){
		// Flags stay true while inside a belt and are cleared only on exit.
		if(collision.gameObject.tag == "BeltBack"){
			onBeltBack = true;
		}
		if(collision.gameObject.tag == "BeltForward"){
			onBeltForward = true;
		}
	}//End of OnTriggerStay2D
	
	void OnTriggerExit2D(Collider2D collision){
		if(collision.gameObject.tag == "BeltBack"){
			onBeltBack = false;
		}
		if(collision.gameObject.tag == "BeltForward"){
			onBeltForward = false;
		}
	}//End of OnTriggerExit2D
}
