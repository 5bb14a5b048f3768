/*
 * Drives a 2D physics truck. While GameUIScript reports play, FixedUpdate measures the height
 * above the road and updates the damage state from nowLife. It then has GetLocomotionInput write
 * speed and torque into the WheelJoint2D motors, run drive particles, spin and align the visible
 * wheels, and apply air-roll or righting torque, before adding up airborne time. LateUpdate moves
 * the main camera after the truck, maps arrow and space keys onto GameUIScript flags and handlers,
 * and sets engine pitch. Tuning comes from a TruckData entry in the MainData resource, chosen by a
 * character of the object's name in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class TruckController : MonoBehaviour {
	/// <summary>
	/// Current health, starting at the truck's maxLife. SetRed lowers it by hurtOneTime, and
	/// TruckBodyState compares it against fractions of maxLife.
	/// </summary>
	public float nowLife;
	/// <summary>
	/// Motor speed written to both wheel joints each physics step. It is negated when reversing,
	/// shifted by 2500 on belts and kept at or above -3000 in slowdown zones.
	/// </summary>
	public float speed;
	/// <summary>
	/// Maximum motor torque for both wheel joints; while it is nonzero, AudioCtrl raises the engine
	/// pitch toward its ceiling.
	/// </summary>
	public float motorTorque;
	/// <summary>
	/// Distance from the truck's origin down to the nearest Road-tagged hit; it keeps its last
	/// value when no road is below.
	/// </summary>
	public float playerHeight;
	public ParticleSystem[] NOS;
	/// <summary>
	/// Set while UseNitro still has nitro left; it switches GetLocomotionInput to boosted speed and
	/// boostMoto torque.
	/// </summary>
	public bool NOSisPlaying;
	public Material carMaterial;
	public Material playerMaterial;
	/// <summary>
	/// carbodys are thrown off by ExpoCar; part1, part2 and part3 are thrown off by Destory1CarBody
	/// as life falls.
	/// </summary>
	public GameObject[] carbodys;
	public GameObject[] part1;
	public GameObject[] part2;
	public GameObject[] part3;
	public AudioSource motoaudio;
	public AudioSource engineaudio;
	public float enginePitch;
	public ParticleSystem[] DriveEffect;
	public GameObject body;
	public Rigidbody2D rigidFrontWheel;
	public Rigidbody2D rigidRearWheel;
	/// <summary>
	/// GetLocomotionInput drives indices 0 and 1, so at least two joints must be found in Awake.
	/// </summary>
	public WheelJoint2D[] wjWheel;
	public static TruckController Instance;
	public GameObject LFWheel;
	public GameObject LBWheel;
	public GameObject RFWheel;
	public GameObject RBWheel;
	public GameObject RFMesh;
	public GameObject RBMesh;
	public GameObject FrontBikeWheel;
	public GameObject BackBikeWheel;
	//Car Mesh Position and Rotate Control
	public Vector3 fPositionOffset;
	/// <summary>
	/// Together with fPositionOffset, this places the mirrored wheels: LF/LB sit at the RF/RB
	/// position plus the offset, and RFMesh/RBMesh at minus the offset.
	/// </summary>
	public Vector3 bPositionOffset;
	public bool InSkyF;
	public bool InSkyB;
	//Check Truck Turn Over
	public bool TurnOver;
	public float[] RotateState;
	/// <summary>
	/// [0] holds this step's speed and [1] the previous step's; GetLocomotionInput shifts them each
	/// step.
	/// </summary>
	private float[] ShiftState;
	public int Roll;
	public float RotateAngle;
	//Truck Wheel Rotate Control
	private float WheelRotateSpeed;
	/// <summary>
	/// Accumulated wheel spin in degrees, written to the z rotation of every visible wheel.
	/// </summary>
	private float WheelRotateModify;
	//Camera Smooth Follow Value
	private Vector3 CameraPosModify;
	private Vector3 CameraRotModify;
	/// <summary>
	/// SmoothDamp velocity state for the camera's z, paired with C_Timez as the smoothing time (0.8
	/// s).
	/// </summary>
	private float cVelz;
	private float C_Timez;
	//TruckBody Rotate in Sky Time
	public float InSkyTime;
	public GameObject BodyChildObj;

	private float bVel;
	private float b_Smooth;
	private float bVelR;
	private float b_SmoothR;

	private float TruckDamageType;
	private float RotateForce;
	private TruckData nowData;
	/// <summary>
	/// Damage cooldown; stays true for 2 s after a hit so further hits are ignored.
	/// </summary>
	private bool ishurting;


	private Rigidbody2D myRig;//Truck Rigidboybody
	void Awake()
	{
		NOSisPlaying=false;
		InSkyTime = 0;
		//Init Truck CenterPoint 
		myRig = GetComponent<Rigidbody2D>();
		Vector2 tmpCenter = myRig.centerOfMass;
		// Moving the centre of mass down to y = -0.3 makes the body resist tipping.
		tmpCenter.y = -0.3f;
		myRig.centerOfMass = tmpCenter;
		//Init Truck Rotate State
		cVelz = 0; C_Timez = 0.8f;
		RotateState = new float[2];
		RotateState[0] = transform.rotation.eulerAngles.z;
		RotateState[1] = transform.rotation.eulerAngles.z;
		ShiftState = new float[2];
		ShiftState[0] = myRig.velocity.magnitude;
		ShiftState[1] = myRig.velocity.magnitude;
		Roll = 0;
		RotateAngle = 0;
		InSkyB = true;
		InSkyF = true;
		TurnOver = false;
		Instance = this;
		//Init Wheel Rotate Effect
		WheelRotateModify = 0;
		//Init Camera Position
		CameraPosModify = Vector3.zero;
		//Init Truck Health Point
				nowData=Resources.Load<GameObject>("MainData").GetComponent<MainData>().truckData[int.Parse(name.Substring(1,1))];
				// The truck index is the single character at position 1 of the object name, so a
				// name whose second character is 2 reads truckData[2]. A non-digit there makes
				// int.Parse throw.
				nowLife=Resources.Load<GameObject>("MainData").GetComponent<MainData>().truckData[int.Parse(name.Substring(1,1))].maxLife;
				TruckDamageType = 0;
		// Indices follow component order on this object, and indices 0 and 1 are driven as the two
		// wheels.
		wjWheel = GetComponents<WheelJoint2D>();
	}
	void Start() {
	}
	// Update before Physics
	void FixedUpdate()
	{
		// Z moves the truck to (0, 2, 0) whether or not play is active.
		if (Input.GetKeyDown (KeyCode.Z)) {
			transform.position = new Vector3 (0, 2, 0);
		}
		if (GameUIScript.Instance.isPlay) {
			CheckTruckHeight ();
							// Once the game has failed the damage check is skipped, which keeps
							// ExpoCar and the game-over Invoke from repeating every step.
							if (!GameUIScript.Instance.GameFailed) {
									TruckBodyState ();
							}
			
				//Check Player Control	
			GetLocomotionInput ();		
			//Check InSky Time to Control the trunk body
			WheelInSkyTime ();
		}
	}
	//After Physics
	void LateUpdate()
	{
		//Player Camera Control
		if (GameUIScript.Instance.isPlay && !GameUIScript.Instance.GameClear && !GameUIScript.Instance.GameFailed) {
			// Clamping x into [0, 0] always zeroes the horizontal offset.
			CameraPosModify = new Vector3 (Mathf.Clamp (CameraPosModify.x, 0, 0), 
		                               CameraPosModify.y, CameraPosModify.z);
			// The target is 4 left and 4 up of the truck, with z = -2 × height clamped to [-15,
			// -10]. For example, y = 6 gives -12, while y = 2 gives -4, which clamps to -10.
			Vector3 CameraPos=gameObject.transform.position + CameraPosModify + new Vector3 (-4, 4, 
			    Mathf.Clamp (-transform.position.y*2.0f, -15, -10));

			// x and y snap to the target; only z is smoothed.
			Camera.main.transform.position=new Vector3(CameraPos.x,CameraPos.y,Mathf.SmoothDamp (Camera.main.transform.position.z, CameraPos.z, ref cVelz, C_Timez));
		}

		// Key down sets and key up clears the left/right press flags that GetLocomotionInput reads
		// for air-roll; space and down arrow call GameUIScript's press and release handlers.
		if(Input.GetKeyDown(KeyCode.RightArrow))
		{
			GameUIScript.Instance.OnPressR=true;
		}
		if(Input.GetKeyDown(KeyCode.LeftArrow))
		{
			GameUIScript.Instance.OnPressL=true;
		}
		if(Input.GetKeyUp(KeyCode.RightArrow))
		{
			GameUIScript.Instance.OnPressR=false;
		}
		if(Input.GetKeyUp(KeyCode.LeftArrow))
		{
			GameUIScript.Instance.OnPressL=false;
		}
		if(Input.GetKeyDown(KeyCode.Space))
		{
			GameUIScript.Instance.downBooster();
		}
		if(Input.GetKeyUp(KeyCode.Space))
		{
			GameUIScript.Instance.upBooster();
		}
		if(Input.GetKeyDown(KeyCode.DownArrow))
		{
			GameUIScript.Instance.downB();
		}
		if(Input.GetKeyUp(KeyCode.DownArrow))
		{
			GameUIScript.Instance.upB();
		}
		AudioCtrl ();
	}

	void CheckTruckHeight()
	{
		// RaycastAll returns hits ordered by distance, so the loop stops at the nearest
		// Road-tagged collider and skips others above it.
		RaycastHit2D[] hitOut=Physics2D.RaycastAll(transform.position,-Vector2.up);
		foreach(RaycastHit2D hit in hitOut)
		{
			if(hit.transform.tag=="Road")
			{
				playerHeight=transform.position.y-hit.point.y;
				break;
			}
		}
	}

	void CloseAudio()
	{
		motoaudio.volume=0;
		engineaudio.volume=0;
	}

	void AudioCtrl()
	{
		// The pitch ceiling is 0.8 on the ground and 0.5 when either wheel flag says airborne.
		float enginePitchMax=0.8f;
		if(InSkyB||InSkyF){
			enginePitchMax=0.5f;
		}else{
		}
		// Outside active play the pitch is zeroed first; with torque still nonzero it then rises
		// by one frame's deltaTime.
		if (!GameUIScript.Instance.isPlay || GameUIScript.Instance.GameClear || GameUIScript.Instance.GameFailed) {
						enginePitch = 0;
		}
		// Pitch moves 1 unit per second, so going from 0 to 0.8 takes 0.8 s.
		if(motorTorque!=0){
			enginePitch=Mathf.MoveTowards(enginePitch,enginePitchMax,Time.deltaTime);
		}else{
			enginePitch=Mathf.MoveTowards(enginePitch,0,Time.deltaTime);
		}
		engineaudio.pitch=enginePitch;
		// With timeScale 0, deltaTime is 0 and the pitch would freeze; this sets it to zero
		// instead.
		if(Time.timeScale==0){
			engineaudio.pitch=0;
		}
	}
	//When Truck in Sky   InSkyTime++
	void WheelInSkyTime()
	{
		if(InSkyB && InSkyF)
		{
			InSkyTime += Time.deltaTime;
		}
	}
	
	void TruckBodyState()
	{
		// Above 50% up to 80% of maxLife is type 1, and above 0 up to 50% is type 2. For example,
		// maxLife 10 with nowLife 4 gives type 2.
		if(nowLife<=nowData.maxLife*0.8f&&nowLife>nowData.maxLife*0.5f&&TruckDamageType!=1)
		{
			TruckDamageType=1;
		}else
		if(nowLife<=nowData.maxLife*0.5f&&nowLife>0&&TruckDamageType!=2){
			TruckDamageType=2;
		}else
		if(nowLife<=0)
		{
			ExpoCar();
			GameUIScript.Instance.GameFailed=true;
			GameUIScript.Instance.FailedType=2;
			// Game over follows the explosion after 2 seconds.
			Invoke("ShowGameOver",2);
		}
	}
	
	void ShowGameOver()
	{
		GameController.Instance.GameOver();
	}
	
	//Check Player Input Control
	void GetLocomotionInput()
	{
		// Outside normal driving, speed is zeroed; after a clear, a torque of 150 holds the wheels
		// at that zero speed.
		if (!GameUIScript.Instance.GameInReady && !GameUIScript.Instance.GameClear && !GameUIScript.Instance.GameFailed&&!GameController.Instance.inLoading) {
						motorTorque = nowData.maxAcceSpeed;
						
						if (!NOSisPlaying) {
								// Normal drive runs at full maxMoveSpeed, negated while OnPressB
								// is set.
								speed = nowData.maxMoveSpeed;

								if (GameUIScript.Instance.OnPressB) {
										speed = -speed;
								}
						} else {
								// Nitro adds maxBoostedSpeed on top and ignores the reverse flag.
								speed = nowData.maxMoveSpeed + nowData.maxBoostedSpeed;
								motorTorque = nowData.boostMoto;
						}
			// Belts apply after the nitro and reverse logic, so their ±2500 stacks on either.
			if(WheelOnCollision.Instance.onBeltBack)
			{
				speed+=2500;
				motorTorque=nowData.suebSpeedmoto;
			}
			if(WheelOnCollision.Instance.onBeltForward)
			{
				speed-=2500;
				motorTorque=nowData.suebSpeedmoto;
				motorTorque=100;
			}
				} else {
						if (GameUIScript.Instance.GameClear) {
								motorTorque = 150;
						} 
						speed = 0;
				}
		
		// Only speeds below -3000 are raised to -3000; positive speeds pass unchanged.
		if(BodyOnCollision.Instance.inSpeedDown&&speed<-3000)
		{
			speed=-3000;
		}
		// JointMotor2D is a struct, so each motor is copied, edited and assigned back; editing
		// wjWheel[i].motor in place would not reach the joint.
		JointMotor2D jmWheel=wjWheel[0].motor;
		jmWheel.motorSpeed=speed;
		jmWheel.maxMotorTorque=motorTorque;
		wjWheel [0].motor = jmWheel;
		jmWheel=wjWheel[1].motor;
		jmWheel.motorSpeed=speed;
		jmWheel.maxMotorTorque=motorTorque;
		wjWheel [1].motor = jmWheel;
		
		//Truck Drive Effect
		ShiftState[1] = ShiftState[0];
		ShiftState[0] = myRig.velocity.magnitude;
		// Particles run above speed 0.02 while at least one wheel flag is grounded. Exactly six
		// DriveEffect entries are indexed.
		if(ShiftState[0] > 0.02f && (!InSkyF||!InSkyB))
		{
			for(int i=0; i<6; i++)
			{
				if(DriveEffect[i].isStopped)
				{
					DriveEffect[i].Play();
				}
			}
		}else{
			for(int i=0; i<6; i++)
			{
				if(DriveEffect[i].isPlaying)
				{
					DriveEffect[i].Stop();
				}
			}
		}
		//Truck Wheel Rotate
		WheelRotateModify -= ShiftState [0] * 360 /(1.973921f)*0.005f;
		RFWheel.transform.localEulerAngles = new Vector3 (0, 0, WheelRotateModify);
		RBWheel.transform.localEulerAngles = new Vector3 (0, 0, WheelRotateModify);
		// Bike wheels are optional and keep their x and y angles.
		if(FrontBikeWheel!=null) FrontBikeWheel.transform.localEulerAngles =new Vector3 (FrontBikeWheel.transform.localEulerAngles.x, FrontBikeWheel.transform.localEulerAngles.y, WheelRotateModify);
		if(BackBikeWheel!=null) BackBikeWheel.transform.localEulerAngles = new Vector3 (BackBikeWheel.transform.localEulerAngles.x, BackBikeWheel.transform.localEulerAngles.y, WheelRotateModify);
		
		//Fake Truck Mesh Set first Wheel Position
		if(!iTweenWithFunction.Instance.inTruckMeshRotate)
		{
			LFWheel.transform.position = RFWheel.transform.position + fPositionOffset;
			LBWheel.transform.position = RBWheel.transform.position + bPositionOffset;
			RFMesh.transform.position = RFWheel.transform.position - fPositionOffset;
			RBMesh.transform.position = RBWheel.transform.position - bPositionOffset;
		}
		LFWheel.transform.localRotation = RFWheel.transform.localRotation;
		LBWheel.transform.localRotation = RBWheel.transform.localRotation;
		// Looked up by object name; when no object has that name, the copy is skipped.
		if(GameObject.Find("RFMesh"))
			GameObject.Find("RFMesh").transform.localRotation = LFWheel.transform.localRotation;
		if(GameObject.Find("RBMesh"))
			GameObject.Find("RBMesh").transform.localRotation = LBWheel.transform.localRotation;

		// The timer is reset even when no impulse is applied. When the tilt exceeds 90°, the
		// torque is -2 × DeltaAngle: z = 150 gives -150 and thus +300.
		if (BodyOnCollision.Instance.TurnOverTime > 0.8f && TurnOver && !GameController.Instance.inLoading) {
						float angleToZero = Mathf.DeltaAngle (transform.eulerAngles.z, 0);
						BodyOnCollision.Instance.TurnOverTime = 0;
						if (Mathf.Abs (angleToZero) > 90.0f) {
				myRig.AddTorque (-angleToZero * 2.0f, ForceMode2D.Impulse);
								
						}
				}
		// After 0.1 s airborne, right spins with -rotateMoto and left with +rotateMoto; right wins
		// when both are held.
		if(InSkyTime > 0.1f && !TurnOver && GameUIScript.Instance.OnPressR)
	{
		myRig.AddTorque (-nowData.rotateMoto);
	}else if(InSkyTime > 0.1f && !TurnOver && GameUIScript.Instance.OnPressL)
	{
			myRig.AddTorque (nowData.rotateMoto);
	}else{
			// With no input and both wheels airborne, each step keeps (1 - 5·deltaTime) of the
			// spin, so 90% at deltaTime 0.02.
			RotateForce = 0;
			if(Instance.InSkyB && Instance.InSkyF)
				myRig.angularVelocity = Mathf.Lerp(myRig.angularVelocity, 0, 5 * Time.deltaTime);
	}
		
	}

	/// <summary>
	/// Applies one hit: lowers life, tints both materials red for 0.5 s, throws off parts and
	/// blocks further hits for 2 s. Death is detected on the next TruckBodyState step.
	/// </summary>
	public void SetRed(){
		if(!ishurting){

			MasterAudio.PlaySound("PlayerHurt");
			MasterAudio.PlaySound("HitRoad");
			nowLife-=nowData.hurtOneTime;
			ishurting=true;
			carMaterial.SetColor("_Color",Color.red);
			playerMaterial.SetColor("_Color",Color.red);
			// This runs after the life drop, so a hit taking life from 4 to 3 already throws off
			// part1.
			Destory1CarBody();
			Invoke("SetWhite",0.5f);
			Invoke ("SetCanHurt",2);
		}
	}


	/// <summary>
	/// Each active carbody is replaced by a copy with a 3D Rigidbody and BoxCollider, pushed by an
	/// impulse of 10 from the truck within radius 10, with upward modifier 1.
	/// </summary>
	public void ExpoCar(){
		MasterAudio.PlaySound("Explo");
		iTween.ShakePosition(Camera.main.gameObject,Vector3.one,1);
		Instantiate(Resources.Load("Car_Explosion"),transform.position, Quaternion.Euler(0,0,0));
		for(int i=0;i<carbodys.Length;i++){
			if(carbodys[i].activeSelf){
				GameObject a = (GameObject) Instantiate(carbodys[i],carbodys[i].transform.position, carbodys[i].transform.rotation);
				a.AddComponent<Rigidbody>();
				a.AddComponent<BoxCollider>();
				carbodys[i].SetActive(false);
				a.GetComponent<Rigidbody>().AddExplosionForce(10,transform.position,10,1,ForceMode.Impulse);
			}
		}
	}


	/// <summary>
	/// Thresholds are absolute life values, not fractions of maxLife. Inactive pieces are skipped,
	/// so each piece is thrown off only once.
	/// </summary>
	private void Destory1CarBody(){
		if(nowLife<=3){
			for(int i=0;i<part1.Length;i++){
				if(part1[i].activeSelf){
					GameObject a = (GameObject) Instantiate(part1[i],part1[i].transform.position, part1[i].transform.rotation);
					a.AddComponent<Rigidbody>();
					a.AddComponent<BoxCollider>();
					part1[i].SetActive(false);
					a.GetComponent<Rigidbody>().AddExplosionForce(10,transform.position,10,1,ForceMode.Impulse);
				}
			}
		}
		if(nowLife<=2){
			for(int j=0;j<part2.Length;j++){
				if(part2[j].activeSelf){
					GameObject a = (GameObject) Instantiate(part2[j],part2[j].transform.position, part2[j].transform.rotation);
					a.AddComponent<Rigidbody>();
					a.AddComponent<BoxCollider>();
					part2[j].SetActive(false);
					a.GetComponent<Rigidbody>().AddExplosionForce(10,transform.position,10,1,ForceMode.Impulse);
				}
			}
		}
		if(nowLife<=1){
			for(int k=0;k<part3.Length;k++){
				if(part3[k].activeSelf){
					GameObject a = (GameObject) Instantiate(part3[k],part3[k].transform.position, part3[k].transform.rotation);
					a.AddComponent<Rigidbody>();
					a.AddComponent<BoxCollider>();
					part3[k].SetActive(false);
					a.GetComponent<Rigidbody>().AddExplosionForce(10,transform.position,10,1,ForceMode.Impulse);
				}
			}
		}
	}

	void SetCanHurt(){
		ishurting=false;
	}
	void SetWhite()
	{
		carMaterial.SetColor("_Color",Color.white);
		playerMaterial.SetColor("_Color",Color.white);
	}
	
	/// <summary>
	/// Each call with nitro left plays the effects and sound and drains PlayerNitroNum by one
	/// frame's deltaTime. The first call after it runs out stops the effects, sets the count to 0
	/// and clears NOSisPlaying.
	/// </summary>
	public void UseNitro()
	{
				if( GameUIScript.Instance.PlayerNitroNum > 0)
				{
						foreach(ParticleSystem NOSeffect in Instance.NOS)
						{
							NOSeffect.Play();
						}
						
						
						
						GameUIScript.Instance.PlayerNitroNum -= Time.deltaTime;
						GameUIScript.Instance.ChangeNOSImageValue();
						
						NOSisPlaying=true;
			MasterAudio.PlaySound("Nos");
				}
				else if(NOSisPlaying)
				{
						foreach(ParticleSystem NOSeffect in Instance.NOS)
						{
							NOSeffect.Stop();
						}
						GameUIScript.Instance.PlayerNitroNum = 0;
						GameUIScript.Instance.ChangeNOSImageValue();
						
						NOSisPlaying=false;
			MasterAudio.StopAllOfSound("Nos");
				}
	}
}

/// <summary>
/// Serializable so that MainData's truckData entries can be stored with it. The UI_ values scale
/// TruckUIStatus bars.
/// </summary>
[System.Serializable]
public class TruckData
{
	public string truckName;
	public float maxMoveSpeed;
	public float maxAcceSpeed;
	public float maxBoostedSpeed;
	public float maxRotateSpeed;
	public float maxLife;
	/// <summary>
	/// Life lost per hit in SetRed.
	/// </summary>
	public float hurtOneTime;
	public int UI_HANDLING;
	public int UI_ACCELERATION;
	public int UI_MAXSPEED;
	public int UI_HEALTHPOINT;
	public int unlockStar;
	public int unlockItem;
	/// <summary>
	/// These three torques default to 100 unless the data sets them.
	/// </summary>
	public float rotateMoto=100;
	public float boostMoto=100;
	public float suebSpeedmoto=100;
}
