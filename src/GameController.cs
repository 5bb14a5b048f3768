/*
 * Runs the game's menus, scene loading, save data and result screens from one controller reached
 * through the static Instance. On first launch Start seeds PlayerPrefs with locked trucks and
 * levels, uncollected items and a ten-row ranking, then either loads the menu scene or sets up a
 * level scene that was opened directly. Menu buttons call a public entry method that stores a
 * UINum code and calls LoadingSystem, which lays the loading image LM over the current canvas and
 * has LoadingFunc run the matching private method ending in F. Those methods build the next canvas
 * named by NextUIName, spawn trucks or levels, and move LM onto the new canvas before the old one
 * goes. Restart, next-level and return paths use OnClearLoadLevel with a numeric flag, and pause
 * paths use OnLoadPause; both set UINum back to 0 when done.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;


public class GameController : MonoBehaviour {



	public bool okF = false;
	public bool okB = false;
	public bool okL = false;
	public bool okR = false;
	/// <summary>
	/// Base time unit for the loading tween: LoadingSystemLevelClear waits AT*6 (3 s at 0.5) and
	/// then fills over AT (0.5 s).
	/// </summary>
	public float AT = 0.5f;


	/// <summary>
	/// Set in Awake to the controller that woke last; most methods read and write state through it
	/// rather than through this.
	/// </summary>
	public static GameController Instance;

	/// <summary>
	/// Index of the selected truck, used to build resource names ("Truck"+n for the garage preview,
	/// "T"+n for the in-level truck) and the PlayerPrefs key "Truck"+n, where 1 means locked.
	/// </summary>
	public int TruckNum;
	public int TruckNumMax;
	public GameObject PreviewTruck;


	/// <summary>
	/// One-based level number: GetNowLevelData reads levelData[LevelNum-1], so the value 0 set in
	/// Awake cannot be used for that lookup.
	/// </summary>
	public int LevelNum;
	public int LevelNumMax;
	public int LevelEachNum;
	public int LevelPage;
	/// <summary>
	/// Filled in Awake by integer division, 31 / 5 = 6.
	/// </summary>
	public int LevelPageMax;

	/// <summary>
	/// Loading overlay image, created anew for each transition, filled by tween callbacks and
	/// reparented between canvases so it outlives the canvas it was created on.
	/// </summary>
	public GameObject LM;

	/// <summary>
	/// Set true when a transition starts; LoadingFunc clears it 4 seconds after dispatching.
	/// </summary>
	public bool inLoading;

	/// <summary>
	/// Name of the canvas prefab that is or will be on screen; lookups use NextUIName+"(Clone)",
	/// the name Unity gives an instantiated copy, so it has to match the canvas actually
	/// instantiated.
	/// </summary>
	public string NextUIName;
	/// <summary>
	/// Code of the pending transition (1 play, 2 back, 6 garage back, 7 start, 10 challenge, 12 to
	/// 15 pause paths); each entry method returns early while UINum already holds its own code, so
	/// repeated clicks start nothing new.
	/// </summary>
	public int UINum;

	/// <summary>
	/// 1 for the level mode, 2 for the challenge mode; it chooses canvases, truck count (3 or 4),
	/// preview position and which save keys store the last truck.
	/// </summary>
	public int GameMode;
	/// <summary>
	/// Challenge scene number 1 to 3, used both in the scene name "Time"+n and as sceneData[n-1].
	/// </summary>
	public int nowChalenge = 1;

	/// <summary>
	/// CheckLevelLockStart enables the start button only when this is not null.
	/// </summary>
	public GameObject OldSelectedLevel;




	/// <summary>
	/// The truck lock panel, looked up by CheckTruckLock and read by CheckLevelLockStart.
	/// </summary>
	public GameObject TruckLockButton;



	/// <summary>
	/// Puts counters and limits back to their defaults and publishes Instance before any Start
	/// runs.
	/// </summary>
	private void Awake()
	{
		GameMode = 1;
		inLoading = false;


		LevelNum = 0;
		LevelNumMax = 31;
		LevelEachNum = 5;
		LevelPageMax = LevelNumMax / LevelEachNum;
		LevelPage = 0;
		PreviewTruck = null;
		TruckNum = 0;
		TruckNumMax = 4;

		Instance = this;

		// Only screens at least 1280 pixels wide are switched to 1280x768 full screen; smaller
		// screens keep their resolution.
		if (Screen.width >= 1280)
		{
			Screen.SetResolution(1280, 768, true);
		}
		
	}

	public static bool isPC = false;


	/// <summary>
	/// Seeds save data once, then sets up according to which scene is loaded.
	/// </summary>
	private void Start()
	{




		// The "Init" key marks that seeding has happened, so existing progress is never
		// overwritten.
		if (PlayerPrefs.HasKey("Init"))
		{

		}
		else
		{


			PlayerPrefs.SetInt("Init", 1);

			PlayerPrefs.SetInt("PlayerStar",0);
			PlayerPrefs.SetInt("PlayerItem",0);





			// Every truck key is first set to 1 (locked), then truck 0 is set to 0 so the first
			// truck is always usable.
			for (int i = 0; i < TruckNumMax; i++)
			{
				PlayerPrefs.SetInt("Truck"+i,1);
			}
			PlayerPrefs.SetInt("Truck"+0,0);
	
			

			// Levels 1 to 31 start locked with 0 stars, and level 1 is then unlocked; the loop is
			// one-based to match the "Level"+n keys.
			for(int i=1;i<=LevelNumMax;i++)
			{
				PlayerPrefs.SetInt("Level"+i,1);
				PlayerPrefs.SetInt("Level"+i + "Star", 0);
			}
			PlayerPrefs.SetInt("Level"+1,0);

			// Each item key starts at 1, meaning not collected; UILevelStatus counts keys equal to
			// 0 as collected. MainData's levelData needs at least LevelNumMax entries.
			for (int i = 1; i <= LevelNumMax; i++)
			{
				for(int j=1;j<=Resources.Load<GameObject>("MainData").GetComponent<MainData>().levelData[i-1].itemCount;j++)
				{
					PlayerPrefs.SetInt("Level" + i + "Item" + j, 1);
				}
			}

			// Challenge reads this key and refuses to open the mode while it is 1.
			PlayerPrefs.SetInt("ChallengeMode", 1);




			// Ranking rows are stored as "name score" strings under S1 to S10; LoadPlayerScore
			// skips rows still holding these placeholder values.
			for (int i = 1; i <= 10; i++)
			{
				PlayerPrefs.SetString("S" + i, "Player 0");
			}

			
		}


		// From the start scene, the menu scene loads asynchronously and the main canvas is created
		// once it has loaded.
		if (Application.loadedLevelName ==  "Default")
		{
			
			
			NextUIName = "Canvas_Play";
			StartCoroutine(GameStartLoadUIScene("UIScene"));
		}
		else if (Application.loadedLevelName == "ExtraLevel")
		{
			GameMode = 2;
			NextUIName = "Canvas_GameUIChallenge";
			
			Instantiate(Resources.Load<GameObject>(Instance.NextUIName),Vector3.zero,Quaternion.identity);
			Instantiate(Resources.Load<GameObject>("EventSystem"), Vector3.zero, Quaternion.identity);
			
			MasterAudio.StartPlaylist("Game");
			
			LevelNum = 1;
			// The truck number is the second character of the Player-tagged object's name, e.g.
			// "T2(Clone)" gives 2; only one digit is read.
			TruckNum = int.Parse(GameObject.FindGameObjectWithTag("Player").name.Substring(1, 1));

			
			
			InitRoad();
			// Runs after InitRoad, once the player truck already exists in the scene.
			MEInst.Instance.InitAfterPlayerSpawn();
		}
		else
		{
			NextUIName = "Canvas_GameUI";
			
			Instantiate(Resources.Load<GameObject>(Instance.NextUIName),Vector3.zero,Quaternion.identity);
			Instantiate(Resources.Load<GameObject>("EventSystem"), Vector3.zero, Quaternion.identity);
			
			MasterAudio.StartPlaylist("Game");
			
			// Everything after the fifth character of the scene name is parsed as the level
			// number, e.g. "Level12" gives 12.
			LevelNum = int.Parse(Application.loadedLevelName.Substring(5));
			
			TruckNum = int.Parse(GameObject.FindGameObjectWithTag("Player").name.Substring(1, 1));

			InitRoad();
		}
		
		
		
		
		
		
	}

	/// <summary>
	/// Waits for the scene load to finish before creating the canvas, so the canvas belongs to the
	/// new scene.
	/// </summary>
	public IEnumerator GameStartLoadUIScene(string level)
	{
		yield return Application.LoadLevelAsync(level);
		
		Instantiate(Resources.Load<GameObject>(Instance.NextUIName),Vector3.zero,Quaternion.identity);
		
		MasterAudio.StartPlaylist("Cover");
		
	}

	// Update is called once per frame
	void Update ()
	{
		// Logs the current scene name whenever A is pressed.
		if (Input.GetKeyDown(KeyCode.A))
		{
			Debug.Log(Application.loadedLevelName);
		}
	}


	/// <summary>
	/// Inserts a score into the top-ten list, kept in descending order. Example: with S1=900 and
	/// S2=400, a score of 500 fails at i=1, wins at i=2, rows S2 to S9 shift down one, S10 falls
	/// off and S2 gets the new row. A tie does not displace an existing row, and a score below all
	/// ten is not stored.
	/// </summary>
	public void SavePlayerScore(string score)
	{
		for (int i = 1; i <= 10; i++)
		{

			if (int.Parse(score) > int.Parse(GetScoreInData(i)))
			{
				// Shifts from the bottom up so each row is copied before it is overwritten.
				for (int n = 10; n >i ; n--)
				{
					PlayerPrefs.SetString("S" + n, PlayerPrefs.GetString("S" + (n-1)));
				}

				PlayerPrefs.SetString("S" + i, GameUIScript.Instance.playerName + " " + score);
				break;
			}
		}
	}

	/// <summary>
	/// Builds one name, score and time row per real ranking entry under Panel_RankData, each row 34
	/// units below the previous one.
	/// </summary>
	public void LoadPlayerScore()
	{
		for (int i = 1; i <= 10; i++)
		{
			if (GetNameInData(i) == "Player" && GetScoreInData(i) == "0")
			{
				continue;
			}
			
			// The score is read as hundredths of a second: 12345 gives 123 seconds, i.e. min 2 and
			// sec 3, shown as "02:03".
			int min = int.Parse(GetScoreInData(i))/100/60;
			int sec = int.Parse(GetScoreInData(i))/100%60;

			GameObject nameText = Instantiate(Resources.Load<GameObject>("Text_Name"), Resources.Load<GameObject>("Text_Name").transform.localPosition- new Vector3(0,34*(i-1),0), Quaternion.identity) as GameObject;
			nameText.transform.SetParent(GameObject.Find("Panel_RankData").transform, false);
			nameText.GetComponent<Text>().text = GetNameInData(i);


			GameObject scoreText = Instantiate(Resources.Load<GameObject>("Text_Score"), Resources.Load<GameObject>("Text_Score").transform.localPosition- new Vector3(0,34*(i-1),0), Quaternion.identity) as GameObject;
			scoreText.transform.SetParent(GameObject.Find("Panel_RankData").transform, false);
			scoreText.GetComponent<Text>().text = GetScoreInData(i);


			GameObject timeText = Instantiate(Resources.Load<GameObject>("Text_Time"), Resources.Load<GameObject>("Text_Time").transform.localPosition- new Vector3(0,34*(i-1),0), Quaternion.identity) as GameObject;
			timeText.transform.SetParent(GameObject.Find("Panel_RankData").transform, false);

			// Pads minutes and seconds under 10 with a leading zero; minutes of 10 or more are
			// printed as they are.
			if (min < 10)
			{
				if (sec < 10)
				{
					timeText.GetComponent<Text>().text = "0"+min.ToString("0")+":0"+sec.ToString("0");
				}
				else
				{
					timeText.GetComponent<Text>().text = "0"+min.ToString("0")+":"+sec.ToString("0");
				}
			}
			else
			{
				if (sec < 10)
				{
					timeText.GetComponent<Text>().text = min.ToString("0")+":0"+sec.ToString("0");
				}
				else
				{
					timeText.GetComponent<Text>().text = min.ToString("0")+":"+sec.ToString("0");
				}
			}
			
			

		}
	}

	/// <summary>
	/// Returns the characters before the first space of row Sn; an empty row, or one starting with
	/// a space, returns null.
	/// </summary>
	private string GetNameInData(int n)
	{
		string playerName = null;
		char c;

		string row = PlayerPrefs.GetString("S" + n);

		for (int i = 0; i < row.Length; i++)
		{
			c = row[i];
			if (c == ' ')
			{
				break;
			}
			playerName += c;
		}

		return playerName;
	}

	/// <summary>
	/// Loop flag for GetScoreInData, reset to false before it returns so the next call starts
	/// clean.
	/// </summary>
	bool startGetScore = false;
	/// <summary>
	/// Returns every character after the first space of row Sn, so "Player 0" gives "0"; a row with
	/// no space or nothing after it returns null.
	/// </summary>
	public string GetScoreInData(int n)
	{
		string score = null;
		char c;
	
		string row = PlayerPrefs.GetString("S"+n);
	
		for (int i = 0; i < row.Length; i++)
		{
			c = row[i];
			if (startGetScore)
			{
				score += c;
			}
			if (c == ' ')
			{
				startGetScore = true;
			}
		}
		startGetScore = false;
		return score;
	}

	/// <summary>
	/// Starts a menu transition: the overlay is parented to the canvas currently on screen
	/// (NextUIName still names it here), an ad is queued for 0.2 s later, and LoadingFunc
	/// dispatches on UINum.
	/// </summary>
	public void LoadingSystem(GameObject b)
	{
		inLoading = true;
		
		LM = Instantiate(Resources.Load<GameObject>("Image_LoadingBG"), Resources.Load<GameObject>("Image_LoadingBG").transform.localPosition,Quaternion.identity) as GameObject;

		Invoke("ShowAd", 0.2f);
		
		LM.transform.SetParent(GameObject.Find(Instance.NextUIName+"(Clone)").transform, false);
		
		


		StartCoroutine(LoadingFunc(b));
		
	}

	/// <summary>
	/// Overlay for a cleared level, parented to the UI-tagged object; after 3 s its fill tweens
	/// from 0 to 0.99 over 0.5 s through updateLMFillClear on this controller.
	/// </summary>
	public void LoadingSystemLevelClear()
	{
		inLoading = true;
		LM = Instantiate(Resources.Load<GameObject>("Image_LoadingBG"), Resources.Load<GameObject>("Image_LoadingBG").transform.localPosition,Quaternion.identity) as GameObject;
		Invoke("ShowAd", 0.2f);
		LM.transform.SetParent(GameObject.FindGameObjectWithTag("UI").transform, false);

		iTween.ValueTo(LM,iTween.Hash("delay",AT*6f, "from", 0, "to", 0.99f, "time",AT*1f, "onupdate", "updateLMFillClear", "onupdatetarget", gameObject));
	}

	/// <summary>
	/// Hides the front panel and builds the result screen. In mode 1 it shows the fail UI with the
	/// player's totals and starts ClearFailAnime; in mode 2 it stacks ClearFailUIC, Mask_Data and
	/// Image_ClearScore, each found by its "(Clone)" name, so they have to be created in this
	/// order.
	/// </summary>
	public void GameOver()
	{
		GameObject.Find("Panel_UIFront").SetActive(false);
		if (Instance.GameMode == 1)
		{
			GameObject failUI = Instantiate(Resources.Load<GameObject>("ClearFailUI"), Resources.Load<GameObject>("ClearFailUI").transform.localPosition, Quaternion.identity) as GameObject;
			failUI.transform.SetParent(GameObject.Find(Instance.NextUIName + "(Clone)").transform, false);
			
			GameObject.Find("PlayerItem").GetComponent<Text>().text = PlayerPrefs.GetInt("PlayerItem") + "";
			GameObject.Find("PlayerStar").GetComponent<Text>().text = PlayerPrefs.GetInt("PlayerStar") + "";
			
			MasterAudio.StopAllOfSound("Nos");
			
			StartCoroutine(ClearFailAnime());
		}
		else if (Instance.GameMode == 2)
		{
			GameObject failUI = Instantiate(Resources.Load<GameObject>("ClearFailUIC"), Resources.Load<GameObject>("ClearFailUIC").transform.localPosition, Quaternion.identity) as GameObject;
			failUI.transform.SetParent(GameObject.Find(Instance.NextUIName + "(Clone)").transform, false);

			GameObject mask = Instantiate(Resources.Load<GameObject>("Mask_Data"), Resources.Load<GameObject>("Mask_Data").transform.localPosition, Quaternion.identity) as GameObject;
			mask.transform.SetParent(GameObject.Find("ClearFailUIC(Clone)").transform, false);

			GameObject scorePanel = Instantiate(Resources.Load<GameObject>("Image_ClearScore"), Resources.Load<GameObject>("Image_ClearScore").transform.localPosition, Quaternion.identity) as GameObject;
			scorePanel.transform.SetParent(GameObject.Find("Mask_Data(Clone)").transform, false);

			MasterAudio.StopAllOfSound("Nos");
		}
	}

	/// <summary>
	/// When the fill is already full it flips the overlay 180 degrees about z before applying the
	/// new fill value.
	/// </summary>
	void updateLMFill(float ValueFill)
	{
		if (LM.GetComponent<Image>().fillAmount == 1)
		{
			LM.transform.localEulerAngles += new Vector3(0, 0, 180);
		}
		LM.GetComponent<Image>().fillAmount = ValueFill;
	}

	/// <summary>
	/// Tween callback; when the value reaches the tween's end value of 0.99 it snaps the fill to 1
	/// and flips the overlay 180 degrees about z.
	/// </summary>
	private void updateLMFillClear(float ValueFill)
	{
		LM.GetComponent<Image>().fillAmount = ValueFill;

		if (LM.GetComponent<Image>().fillAmount == 0.99f)
		{
			LM.GetComponent<Image>().fillAmount = 1;
			LM.transform.localEulerAngles += new Vector3(0, 0, 180);

		}
	}

	/// <summary>
	/// Clear sequence: after 5 s it shows the clear UI, then reveals up to three stars 0.6 s apart,
	/// stopping at the first star not earned. A star above the level's stored best also gets a
	/// moving-star image; e.g. CurrentStar 2 with a stored best of 1 shows stars 1 and 2, and only
	/// star 2 moves.
	/// </summary>
	public IEnumerator ClearStarAnime()
	{
		yield return new WaitForSeconds(5f);
		GameObject.Find("Panel_UIFront").SetActive(false);
		GameObject clearUI = Instantiate(Resources.Load<GameObject>("ClearTrueUI"), Resources.Load<GameObject>("ClearTrueUI").transform.localPosition, Quaternion.identity) as GameObject;
		clearUI.transform.SetParent(GameObject.Find(Instance.NextUIName+"(Clone)").transform, false);
		
		GameObject.Find("PlayerItem").GetComponent<Text>().text = PlayerPrefs.GetInt("PlayerItem")+"";
		GameObject.Find("PlayerStar").GetComponent<Text>().text = PlayerPrefs.GetInt("PlayerStar")+"";
		
		
		
		
		
		
		
		
		// Particles are placed one unit left of the main camera.
		Instantiate(Resources.Load<GameObject>("WinParticles"),GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().transform.position+ new Vector3(-1,0,0),Resources.Load<GameObject>("WinParticles").transform.rotation);
		
		yield return new WaitForSeconds(0.4f);
		for (int i = 0; i < 3; i++)
		{
			yield return new WaitForSeconds(0.6f);
			if (i < BodyOnCollision.Instance.CurrentStar)
			{
				GameObject star = Instantiate(Resources.Load<GameObject>("Image_WinStar"+(i+1)), Resources.Load<GameObject>("Image_WinStar"+(i+1)).transform.localPosition, Quaternion.identity) as GameObject;
				star.transform.SetParent(GameObject.Find("ClearTrueUI(Clone)").transform, false);
				
				if (i + 1 > PlayerPrefs.GetInt("Level"+Instance.LevelNum+"Star"))
				{
					GameObject starMove = Instantiate(Resources.Load<GameObject>("Image_WinStarMove"+(i+1)), Resources.Load<GameObject>("Image_WinStarMove"+(i+1)).transform.localPosition, Quaternion.identity) as GameObject;
					starMove.transform.SetParent(GameObject.Find("ClearTrueUI(Clone)").transform, false);
				}
				
				Instantiate(Resources.Load<GameObject>("WinStarParticles"+(i+1)),new Vector3(-1,0,0) +GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().transform.position+Resources.Load<GameObject>("WinStarParticles"+(i+1)).transform.localPosition,Resources.Load<GameObject>("WinStarParticles"+(i+1)).transform.rotation);
				
			}
			else
			{
				break;
			}
		}
		
		// The mask goes in after the stars, and the item panel is parented to it 0.5 s later.
		GameObject mask = Instantiate(Resources.Load<GameObject>("Mask_Data"), Resources.Load<GameObject>("Mask_Data").transform.localPosition, Quaternion.identity) as GameObject;
		mask.transform.SetParent(GameObject.Find("ClearTrueUI(Clone)").transform, false);

		yield return new WaitForSeconds(0.5f);
		GameObject itemPanel = Instantiate(Resources.Load<GameObject>("Image_ClearItem"), Resources.Load<GameObject>("Image_ClearItem").transform.localPosition, Quaternion.identity) as GameObject;
		itemPanel.transform.SetParent(GameObject.Find("Mask_Data(Clone)").transform, false);
	}

	/// <summary>
	/// Same snap-and-flip callback as updateLMFillClear, for the fail path.
	/// </summary>
	private void updateLMFillFail(float ValueFill)
	{
		LM.GetComponent<Image>().fillAmount = ValueFill;

		

		if (LM.GetComponent<Image>().fillAmount == 0.99f)
		{
			LM.GetComponent<Image>().fillAmount = 1;
			LM.transform.localEulerAngles += new Vector3(0, 0, 180);

			
		}
	}

	/// <summary>
	/// After 0.5 s it adds the mask and fail panel and picks the message from FailedType 1 to 3;
	/// type 2 shows the bomb message when the truck's life is below -9.
	/// </summary>
	IEnumerator ClearFailAnime()
	{
		yield return new WaitForSeconds(0.5f);
		
		GameObject mask = Instantiate(Resources.Load<GameObject>("Mask_Data"), Resources.Load<GameObject>("Mask_Data").transform.localPosition, Quaternion.identity) as GameObject;
		mask.transform.SetParent(GameObject.Find("ClearFailUI(Clone)").transform, false);
		
		GameObject failPanel = Instantiate(Resources.Load<GameObject>("Image_ClearFail"), Resources.Load<GameObject>("Image_ClearFail").transform.localPosition, Quaternion.identity) as GameObject;
		failPanel.transform.SetParent(GameObject.Find("Mask_Data(Clone)").transform, false);

		if (GameUIScript.Instance.FailedType == 1)
		{
			failPanel.transform.FindChild("ClearText").GetComponent<Text>().text = "TOO MANY STUNT POINTS MISSED!";
		}
		else if(GameUIScript.Instance.FailedType == 2)
		{
			failPanel.transform.FindChild("ClearText").GetComponent<Text>().text = "ALL THE LIFE LOST !";

			if (TruckController.Instance.nowLife < -9f)
			{
				failPanel.transform.FindChild("ClearText").GetComponent<Text>().text = "BUGGY CAR DESTROYED BY BOMB!";
			}

		}
		else if(GameUIScript.Instance.FailedType == 3)
		{
			failPanel.transform.FindChild("ClearText").GetComponent<Text>().text = "BUGGY CAR DESTROYED BY BOMB!";
		}


	}

	/// <summary>
	/// Yields once so the dispatch runs after LoadingSystem has returned, then calls the private
	/// method for UINum; a code without a case only waits and clears inLoading.
	/// </summary>
	IEnumerator LoadingFunc(GameObject b)
	{
		yield return new WaitForSeconds(0f);

		Debug.Log(Instance.UINum);
		
		switch (Instance.UINum)
		{
			case 1:
				PlayF(b);
				break;
			
			case 2:
				BackToPlayF(b);
				break;
				
			case 6:
				TruckBackF(b);
				break;
				
			case 7:
				TruckOKF(b);
				break;
				
			case 10:
				ChallengeF(b);
				break;
				
			case 12:
				PauseToMenuF(b);
				break;
				
			case 13:
				PauseToGarageF(b);
				break;
				
			case 14:
				PauseToNextF(b);
				break;
				
			case 15:
				PauseToRestartF(b);
				break;
				
		}

		// inLoading is cleared on a fixed 4 second timer, whether or not any scene load started by
		// the dispatch has finished.
		yield return new WaitForSeconds(4f);
		inLoading = false;
	}

	/// <summary>
	/// Entry for the play button; LoadingFunc sends code 1 to PlayF.
	/// </summary>
	public void Play(GameObject b)
	{
		if (Instance.UINum == 1)
		{
			return;
		}
		Instance.UINum = 1;
		Instance.LoadingSystem(b);
	}

	/// <summary>
	/// Builds the level-mode garage: the last truck played (default 0) is previewed at (-1,1,0)
	/// over its plane, then the level list, arrow buttons and star and item totals are filled in.
	/// The canvas has to exist before UILevelStatus and the Find calls.
	/// </summary>
	private void PlayF(GameObject b)
	{
		Instance.TruckNum = PlayerPrefs.GetInt("playoldtruck",0);

		Instance.GameMode = 1;

		Instance.NextUIName = "Canvas_Truck";
		Instance.PreviewTruck = Instantiate(Resources.Load<GameObject>("Truck" + Instance.TruckNum),
			new Vector3(-1, 1, 0), Quaternion.identity) as GameObject;
		Instantiate(Resources.Load<GameObject>("TruckShowPlane"), new Vector3(-1, 0, 0), Quaternion.identity);

		Instantiate(Resources.Load<GameObject>(Instance.NextUIName), Vector3.zero, Quaternion.identity);

		UILevelStatus();

		FreashRLButton();

		GameObject.Find("TruckStar").GetComponent<Text>().text = PlayerPrefs.GetInt("PlayerStar") + "";
		GameObject.Find("TruckItem").GetComponent<Text>().text = PlayerPrefs.GetInt("PlayerItem") + "";


		// LM moves to the new canvas, keeping its world position, before b is destroyed, so the
		// overlay survives.
		LM.transform.SetParent(GameObject.Find(Instance.NextUIName + "(Clone)").transform, true);

		Destroy(b);



		ChangeTruckStatusOfUI();
		
		
		(FindObjectOfType(typeof(ShopManager)) as ShopManager).CloseShopScreen();

	}

	/// <summary>
	/// While ChallengeMode is 1 it plays the error sound and the lock tween (not restarted if still
	/// running) and stops there.
	/// </summary>
	public void Challenge(GameObject b)
	{
		if (PlayerPrefs.GetInt("ChallengeMode") == 1)
		{
			if (!UITween.GetIsTweening("LockShow"))
			{
				MasterAudio.PlaySound("Erro");
				UITween.ShowTween("LockShow");
			}
			return;
		}


		if (Instance.UINum == 10)
		{
			return;
		}

		// Time scale is put back to 1 before the transition so the timed waits used while loading
		// run at normal speed.
		Time.timeScale = 1f;

		Instance.UINum = 10;
		Instance.LoadingSystem(b);
		
		// Sets up and preloads the interstitial that ShowAd later displays.
		AdmobAd.Instance().Init("ca-app-pub-0000000000000000/0000000000");
		
		AdmobAd.Instance().LoadInterstitialAd(true);

	}

	/// <summary>
	/// Challenge garage: like PlayF but centred at x 0, restoring the last challenge truck, and
	/// with the start button enabled at once.
	/// </summary>
	private void ChallengeF(GameObject b)
	{
		Instance.GameMode = 2;

		Instance.TruckNum = PlayerPrefs.GetInt("challengeoldtruck",0);

		Instance.NextUIName = "Canvas_TruckC";
		Instance.PreviewTruck = Instantiate(Resources.Load<GameObject>("Truck" + Instance.TruckNum),
			new Vector3(0, 1, 0), Quaternion.identity) as GameObject;
		Instantiate(Resources.Load<GameObject>("TruckShowPlane"), new Vector3(0, 0, 0), Quaternion.identity);

		Instantiate(Resources.Load<GameObject>(Instance.NextUIName), Vector3.zero, Quaternion.identity);

		// Builds nothing in challenge mode, since UILevelStatus only acts when GameMode is 1.
		UILevelStatus();

		FreashRLButton();

		GameObject.Find("TruckStar").GetComponent<Text>().text = PlayerPrefs.GetInt("PlayerStar") + "";
		GameObject.Find("TruckItem").GetComponent<Text>().text = PlayerPrefs.GetInt("PlayerItem") + "";

		GameObject.Find("Button_TruckOK").GetComponent<Button>().interactable = true;

		LM.transform.SetParent(GameObject.Find(Instance.NextUIName + "(Clone)").transform, true);



		Destroy(b);



		ChangeTruckStatusOfUI();
		
		


	}

	public void BackToPlay(GameObject b)
	{
		if (Instance.UINum == 2)
		{
			return;
		}

		Instance.UINum = 2;
		Instance.LoadingSystem(b);
	}

	/// <summary>
	/// Swaps back to the main canvas, moving LM across before b is destroyed.
	/// </summary>
	private void BackToPlayF(GameObject b)
	{
		Instance.NextUIName = "Canvas_Play";
		Instantiate(Resources.Load<GameObject>(Instance.NextUIName), Vector3.zero, Quaternion.identity);

		LM.transform.SetParent(GameObject.Find(Instance.NextUIName + "(Clone)").transform, true);

		Destroy(b);
	}

	/// <summary>
	/// Opens the ranking panel on the current canvas and fills it from saved scores.
	/// </summary>
	public void Ranking()
	{
		GameObject temp = Instantiate(Resources.Load<GameObject>("Image_Ranking"),Resources.Load<GameObject>("Image_Ranking").transform.position,Quaternion.identity) as GameObject;
		temp.transform.SetParent(GameObject.Find(Instance.NextUIName+"(Clone)").transform, false);
		
		Instance.LoadPlayerScore();
	}

	/// <summary>
	/// An opaque button image marks muted audio: alpha 1 when the volume is 0, alpha 0 otherwise;
	/// the two toggle methods read this same alpha.
	/// </summary>
	public void Settings()
	{
		GameObject temp = Instantiate(Resources.Load<GameObject>("Image_Setting"),Resources.Load<GameObject>("Image_Setting").transform.position,Quaternion.identity) as GameObject;
		temp.transform.SetParent(GameObject.Find(Instance.NextUIName+"(Clone)").transform, false);


		if (PersistentAudioSettings.MusicVolume == 0)
		{
			GameObject.Find("Button_BGM").GetComponent<Image>().color = new Color(1, 1, 1, 1f);
		}
		else
		{
			GameObject.Find("Button_BGM").GetComponent<Image>().color = new Color(1, 1, 1, 0f);
		}

		if (PersistentAudioSettings.MixerVolume == 0)
		{
			GameObject.Find("Button_SE").GetComponent<Image>().color = new Color(1, 1, 1, 1f);
		}
		else
		{
			GameObject.Find("Button_SE").GetComponent<Image>().color = new Color(1, 1, 1, 0f);
		}
	}

	/// <summary>
	/// Opens the help panel on the current canvas.
	/// </summary>
	public void HowToPlay()
	{
		GameObject temp = Instantiate(Resources.Load<GameObject>("Image_How"),Resources.Load<GameObject>("Image_How").transform.position,Quaternion.identity) as GameObject;
		temp.transform.SetParent(GameObject.Find(Instance.NextUIName+"(Clone)").transform, false);
	}

	public void TruckBack(GameObject b)
	{
		if (Instance.UINum == 6)
		{
			return;
		}

		Instance.UINum = 6;
		Instance.LoadingSystem(b);
	}

	/// <summary>
	/// Saves the truck under the current mode's key, returns to the main canvas and removes the
	/// preview truck and its plane.
	/// </summary>
	private void TruckBackF(GameObject b)
	{
		if (Instance.GameMode == 1)
		{
			PlayerPrefs.SetInt("playoldtruck",Instance.TruckNum);
		}
		if (Instance.GameMode == 2)
		{
			PlayerPrefs.SetInt("challengeoldtruck", Instance.TruckNum);
		}

		Instance.NextUIName = "Canvas_Play";
		Instantiate(Resources.Load<GameObject>(Instance.NextUIName), Vector3.zero, Quaternion.identity);
		LM.transform.SetParent(GameObject.Find(Instance.NextUIName + "(Clone)").transform, true);

		Destroy(GameObject.Find("TruckShowPlane(Clone)"));
		Destroy(Instance.PreviewTruck);
		Destroy(b);
	}

	/// <summary>
	/// Reports a play event for the level stored under OldLevel (0 if none).
	/// </summary>
	public void TruckOK(GameObject b)
	{
		if (Instance.UINum == 7)
		{
			return;
		}

		Instance.UINum = 7;
		Instance.LoadingSystem(b);
		Analytics.gua.sendEventHit ("Play Level","Level "+PlayerPrefs.GetInt("OldLevel",0),null,0);
	}

	/// <summary>
	/// Level mode loads "Time"+scene of the current level, e.g. scene 2 gives "Time2"; challenge
	/// mode picks a random scene. Either way the truck is saved as that mode's last truck.
	/// </summary>
	private void TruckOKF(GameObject b)
	{
		if (Instance.GameMode == 1)
		{
			Instance.NextUIName = "Canvas_GameUI";
			StartCoroutine(OnLoadLevel("Time" + GetNowLevelData().scene, b));
			PlayerPrefs.SetInt("playoldtruck",Instance.TruckNum);
			

		}
		else if (Instance.GameMode == 2)
		{
			Instance.NextUIName = "Canvas_GameUIChallenge";
			// Random.Range with ints excludes the upper bound, so this picks scene 1 to 3, as
			// RestartLevel and PauseToRestartF do.
			Instance.nowChalenge = UnityEngine.Random.Range(1, 4);
			StartCoroutine(OnLoadLevel("Time" + Instance.nowChalenge, b));
			PlayerPrefs.SetInt("challengeoldtruck",Instance.TruckNum);
		}
	}

	/// <summary>
	/// Steps the preview one truck left if it is not already at 0, checks the truck lock (and, in
	/// level mode, the level selection) and respawns the preview at the mode's position, then
	/// refreshes the arrow buttons.
	/// </summary>
	public void TruckL()
	{
		if (Instance.TruckNum > 0)
		{
			Destroy(Instance.PreviewTruck);
			Instance.TruckNum--;

			CheckTruckLock();

			if (Instance.GameMode == 1)
			{
				CheckLevelLockStart();
			}

			Vector3 v = Vector3.zero;
			if (Instance.GameMode == 1)
			{
				v =new Vector3(-1, 1, 0);
			}
			else if (Instance.GameMode == 2)
			{
				v = new Vector3(0, 1, 0);
			}

			Instance.PreviewTruck = Instantiate(Resources.Load<GameObject>("Truck" + Instance.TruckNum),
				v, Quaternion.identity) as GameObject;
		}

		if (Instance.TruckNum == 0)
		{
			GameObject.Find("Button_TruckL").GetComponent<Button>().interactable = false;
		}
		else
		{
			GameObject.Find("Button_TruckL").GetComponent<Button>().interactable = true;
		}

		// Re-enables the right arrow below TruckNumMax-1, which is 3.
		if (Instance.TruckNum < Instance.TruckNumMax - 1)
		{
			GameObject.Find("Button_TruckR").GetComponent<Button>().interactable = true;
		}
		
		ChangeTruckStatusOfUI();
	}

	/// <summary>
	/// Sets the arrow buttons for the current truck: the right arrow is disabled at the last index
	/// (2 in level mode, 3 in challenge), and the left arrow is enabled when the index is above 0;
	/// this method never disables the left arrow.
	/// </summary>
	public void FreashRLButton()
	{
		int truckCount = 3;
		if(Instance.GameMode == 1)
		{
			truckCount = 3;
		}
		if(Instance.GameMode == 2)
		{
			truckCount = 4;
		}

		if (Instance.TruckNum == truckCount - 1)
		{
			GameObject.Find("Button_TruckR").GetComponent<Button>().interactable = false;
		}
		else
		{
			GameObject.Find("Button_TruckR").GetComponent<Button>().interactable = true;
		}

		if (Instance.TruckNum > 0)
		{
			GameObject.Find("Button_TruckL").GetComponent<Button>().interactable = true;
		}
	}

	/// <summary>
	/// Steps the preview one truck right up to the mode's last index, with the same lock checks and
	/// respawn as TruckL.
	/// </summary>
	public void TruckR()
	{
		int truckCount = 3;
		if(Instance.GameMode == 1)
		{
			truckCount = 3;
		}
		if(Instance.GameMode == 2)
		{
			truckCount = 4;
		}

		if (Instance.TruckNum < truckCount - 1)
		{
			Destroy(Instance.PreviewTruck);
			Instance.TruckNum++;

			CheckTruckLock();

			if (Instance.GameMode == 1)
			{
				CheckLevelLockStart();
			}

			Vector3 v = Vector3.zero;
			if (Instance.GameMode == 1)
			{
				v =new Vector3(-1, 1, 0);
			}
			else if (Instance.GameMode == 2)
			{
				v = new Vector3(0, 1, 0);
			}

			Instance.PreviewTruck = Instantiate(Resources.Load<GameObject>("Truck" + Instance.TruckNum),
				v, Quaternion.identity) as GameObject;
		}

		if (Instance.TruckNum == truckCount - 1)
		{
			GameObject.Find("Button_TruckR").GetComponent<Button>().interactable = false;
		}
		else
		{
			GameObject.Find("Button_TruckR").GetComponent<Button>().interactable = true;
		}

		if (Instance.TruckNum > 0)
		{
			GameObject.Find("Button_TruckL").GetComponent<Button>().interactable = true;
		}
		
		ChangeTruckStatusOfUI();
	}


	/// <summary>
	/// Every object tagged UIStatus is expected to carry a TruckUIStatus component.
	/// </summary>
	private void ChangeTruckStatusOfUI()
	{
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("UIStatus"))
		{
			go.GetComponent<TruckUIStatus>().ChangeTruckUIStatus();
		}
	}

	/// <summary>
	/// Level mode only: builds one row per level, 95 units apart, named with its level number
	/// appended and given the level's scene image. Locked rows get a disabled button, no item panel
	/// and a gray image; unlocked rows hide the lock and show collected over total items, e.g. two
	/// keys at 0 out of three gives "2/3", plus one star image per stored star.
	/// </summary>
	private void UILevelStatus()
	{
		if (Instance.GameMode == 1)
		{
			for (int i = 0; i < Instance.LevelNumMax; i++)
			{
				GameObject clone = (GameObject) GameObject.Instantiate(Resources.Load<GameObject>("Image_LevelSBG"),
					Resources.Load<GameObject>("Image_LevelSBG").transform.position - new Vector3(0, 95*i, 0),
					transform.rotation);
				clone.transform.SetParent(GameObject.Find("LevelObj").transform, false);
				clone.name += i + 1;
				clone.GetComponent<LevelSelected>().Level = i + 1;

				clone.transform.FindChild("Image_LevelG")
					.GetComponent<Image>()
					.sprite = Resources.Load<Sprite>("LevelImage/l" + Instance.GetMainData().levelData[i].scene);

				if (PlayerPrefs.GetInt("Level" + (i + 1)) == 1)
				{
					clone.transform.FindChild("Button_LevelFG").GetComponent<Button>().interactable = false;
					clone.transform.FindChild("Image_LevelItem").gameObject.SetActive(false);
					clone.transform.FindChild("Image_LevelG").GetComponent<Image>().color = Color.gray;
				}
				else
				{
					clone.transform.FindChild("Image_LevelLock").GetComponent<Image>().enabled = false;
				
					float collectedItems = 0;
					for(int j=1;j<=Resources.Load<GameObject>("MainData").GetComponent<MainData>().levelData[i].itemCount;j++)
					{
						if(PlayerPrefs.GetInt("Level"+(i+1)+"Item"+j) == 0)
						{
							collectedItems++;
						}
					}
					
					clone.transform.FindChild("Image_LevelItem").FindChild("LevelItemNum").GetComponent<Text>().text = collectedItems + "/" + Resources.Load<GameObject>("MainData").GetComponent<MainData>().levelData[i].itemCount;

					for (int a = 1; a <= PlayerPrefs.GetInt("Level" + (i+1) + "Star"); a++)
					{
						GameObject temp = Instantiate(Resources.Load<GameObject>("Image_LevelStar"+a), Resources.Load<GameObject>("Image_LevelStar"+a).transform.position, Quaternion.identity) as GameObject;
						temp.transform.SetParent(clone.transform.FindChild("Image_LevelItem").FindChild("Image_LevelStarP" + a).transform, false);
					}

				}
			}
		}
	}

	/// <summary>
	/// After the scene load it sets the shared materials' shader (Diffuse in Time3, unlit lightmap
	/// elsewhere), spawns the level in level mode, the truck, shadow and, in Time3, a light,
	/// initializes the road, then creates the canvas and moves LM onto it before b is destroyed.
	/// </summary>
	public IEnumerator OnLoadLevel(string level,GameObject b)
	{
		yield return Application.LoadLevelAsync (level);
		
		if (Application.loadedLevelName == "Time3")
		{
			// These materials are shared by every object that uses them, so the shader is chosen
			// again on each load.
			GamePrefabsMaterial.shader = Shader.Find("Diffuse");
			StartObjMaterial1.shader = Shader.Find("Diffuse");
			StartObjMaterial2.shader = Shader.Find("Diffuse");
			StartObjMaterial3.shader = Shader.Find("Diffuse");
		}
		else
		{
			GamePrefabsMaterial.shader = Shader.Find("Mobile/Unlit (Supports Lightmap)");
			StartObjMaterial1.shader = Shader.Find("Mobile/Unlit (Supports Lightmap)");
			StartObjMaterial2.shader = Shader.Find("Mobile/Unlit (Supports Lightmap)");
			StartObjMaterial3.shader = Shader.Find("Mobile/Unlit (Supports Lightmap)");
		}
		
		
		if (Instance.GameMode == 1)
		{
			LoadLevel();
		}

		Instantiate(Resources.Load<GameObject>("T"+Instance.TruckNum.ToString()),new Vector3(0,1,0),Quaternion.identity);
		Instantiate(Resources.Load<GameObject>("Shadow"),new Vector3(0,1,0),Quaternion.identity);
		if (Application.loadedLevelName == "Time3")
		{
			Instantiate(Resources.Load<GameObject>("Trucklight"),Resources.Load<GameObject>("Trucklight").transform.position,Resources.Load<GameObject>("Trucklight").transform.localRotation);
		}

		InitRoad ();

		Instantiate(Resources.Load<GameObject>(Instance.NextUIName), Vector3.zero, Quaternion.identity);
		LM.transform.SetParent(GameObject.Find(Instance.NextUIName+"(Clone)").transform, false);
		
		MasterAudio.StartPlaylist("Game");
		
		Destroy(b);
	}

	/// <summary>
	/// Called through Invoke by name, so the method name has to stay in step with those strings.
	/// </summary>
	public void ShowAd()
	{
		
		AdmobAd.Instance().ShowInterstitialAd();
	}

	/// <summary>
	/// Restarts from the in-game canvas: LM is parented to that canvas before NextUIName changes,
	/// then OnClearLoadLevel reloads with flag 1.
	/// </summary>
	public void RestartLevel()
	{


		Instance.inLoading = true;
		
		Instance.LM = Instantiate(Resources.Load<GameObject>("Image_LoadingBG"), Resources.Load<GameObject>("Image_LoadingBG").transform.localPosition,Quaternion.identity) as GameObject;
		
		Invoke("ShowAd", 0.2f);
		
		Analytics.gua.sendEventHit ("Restart Level","Level "+PlayerPrefs.GetInt("OldLevel",0),null,0);
		

		
		Instance.LM.transform.SetParent(GameObject.Find(Instance.NextUIName+"(Clone)").transform, false);
		
		GameUIScript.Instance.isPlay = true;

		

		if (Instance.GameMode == 1)
		{
			Instance.NextUIName = "Canvas_GameUI";
			
			Instance.StartCoroutine(OnClearLoadLevel("Time"+Instance.GetNowLevelData().scene,1));
		}
		else if (Instance.GameMode == 2)
		{
			Instance.NextUIName = "Canvas_GameUIChallenge";

			// The draw can return the same challenge scene that was just played.
			nowChalenge = UnityEngine.Random.Range(1, 4);
			
			Instance.StartCoroutine(OnClearLoadLevel("Time"+nowChalenge,1));
		}
	}

	/// <summary>
	/// Advances to the next level: the analytics label is built from the old OldLevel plus one,
	/// then LevelNum is incremented and saved as OldLevel before reloading with flag 2.
	/// </summary>
	public void NextLevel()
	{
		Instance.inLoading = true;

		Instance.LM = Instantiate(Resources.Load<GameObject>("Image_LoadingBG"), Resources.Load<GameObject>("Image_LoadingBG").transform.localPosition,Quaternion.identity) as GameObject;
		
		Invoke("ShowAd", 0.2f);

		Analytics.gua.sendEventHit ("Next Level","To Level"+(PlayerPrefs.GetInt("OldLevel",0)+1),null,0);
		
		Instance.LM.transform.SetParent(GameObject.Find(Instance.NextUIName+"(Clone)").transform, false);
		
		Instance.NextUIName = "Canvas_GameUI";

		Instance.LevelNum++;
		
		PlayerPrefs.SetInt("OldLevel",Instance.LevelNum);
		
		GameUIScript.Instance.isPlay = true;

		Instance.StartCoroutine(OnClearLoadLevel("Time"+Instance.GetNowLevelData().scene,2));
	}

	/// <summary>
	/// Returns from a level to the main menu canvas through flag 3.
	/// </summary>
	public void ReturnToMenu()
	{
		Instance.inLoading = true;
		
		Instance.LM = Instantiate(Resources.Load<GameObject>("Image_LoadingBG"), Resources.Load<GameObject>("Image_LoadingBG").transform.localPosition,Quaternion.identity) as GameObject;
		
		Invoke("ShowAd", 0.2f);
		
		Analytics.gua.sendEventHit ("Return to Menu","From Level "+PlayerPrefs.GetInt("OldLevel",0),null,0);
		
		Instance.LM.transform.SetParent(GameObject.Find(Instance.NextUIName+"(Clone)").transform, false);
		
		Instance.NextUIName = "Canvas_Play";
		
		GameUIScript.Instance.isPlay = true;

		Instance.StartCoroutine(OnClearLoadLevel("UIScene",3));
	}

	/// <summary>
	/// Returns from a level to the garage canvas of the current mode through flag 4.
	/// </summary>
	public void ReturnToGarage()
	{
		Instance.inLoading = true;
		
		Instance.LM = Instantiate(Resources.Load<GameObject>("Image_LoadingBG"), Resources.Load<GameObject>("Image_LoadingBG").transform.localPosition,Quaternion.identity) as GameObject;
		
		Invoke("ShowAd", 0.2f);

		Analytics.gua.sendEventHit ("Return to Garage","From Level "+PlayerPrefs.GetInt("OldLevel",0),null,0);
		
		Instance.LM.transform.SetParent(GameObject.Find(Instance.NextUIName+"(Clone)").transform, false);

		if (Instance.GameMode == 1)
		{
			Instance.NextUIName = "Canvas_Truck";

		}
		else if (Instance.GameMode == 2)
		{
			Instance.NextUIName = "Canvas_TruckC";
		}
		
		GameUIScript.Instance.isPlay = true;


		Instance.StartCoroutine(OnClearLoadLevel("UIScene",4));
	}

	/// <summary>
	/// Finishes restart (1), next level (2), menu (3) and garage (4) transitions after the scene
	/// load. Each branch detaches LM first, so destroying the old in-game canvas does not take the
	/// overlay with it, and reattaches LM to the new canvas at the end.
	/// </summary>
	public IEnumerator OnClearLoadLevel(string level,int f)
	{

	    yield return Application.LoadLevelAsync (level);
		
		// Same shader choice as OnLoadLevel.
		if (Application.loadedLevelName == "Time3")
		{
			GamePrefabsMaterial.shader = Shader.Find("Diffuse");
			StartObjMaterial1.shader = Shader.Find("Diffuse");
			StartObjMaterial2.shader = Shader.Find("Diffuse");
			StartObjMaterial3.shader = Shader.Find("Diffuse");
		}
		else
		{
			GamePrefabsMaterial.shader = Shader.Find("Mobile/Unlit (Supports Lightmap)");
			StartObjMaterial1.shader = Shader.Find("Mobile/Unlit (Supports Lightmap)");
			StartObjMaterial2.shader = Shader.Find("Mobile/Unlit (Supports Lightmap)");
			StartObjMaterial3.shader = Shader.Find("Mobile/Unlit (Supports Lightmap)");
		}

		Debug.Log(f);

		if (f == 1)
		{
			if (Instance.GameMode == 1)
			{
				GameObject oldUI = GameObject.Find("Canvas_GameUI(Clone)");
				Instance.LM.transform.SetParent(null, false);
				Destroy(oldUI);
				
				// Level mode respawns the level prefab; challenge scenes get no level prefab.
				LoadLevel();
			
			}
			else if (Instance.GameMode == 2)
			{
				GameObject oldUI = GameObject.Find("Canvas_GameUIChallenge(Clone)");
				Instance.LM.transform.SetParent(null, false);
				Destroy(oldUI);
			}
			
			MasterAudio.StartPlaylist("Game");

			GameObject newUI = Instantiate(Resources.Load<GameObject>(Instance.NextUIName), Vector3.zero, Quaternion.identity) as GameObject;
			Instantiate(Resources.Load<GameObject>("T"+Instance.TruckNum.ToString()),new Vector3(0,1,0),Quaternion.identity);
			Instantiate(Resources.Load<GameObject>("Shadow"),new Vector3(0,1,0),Quaternion.identity);
			if (Application.loadedLevelName == "Time3")
			{
				Instantiate(Resources.Load<GameObject>("Trucklight"),Resources.Load<GameObject>("Trucklight").transform.position,Resources.Load<GameObject>("Trucklight").transform.localRotation);
			}

			InitRoad ();

			Instance.LM.transform.SetParent(newUI.transform, false);
		}
		else if (f == 2)
		{
			GameObject oldUI = GameObject.Find("Canvas_GameUI(Clone)");
			Instance.LM.transform.SetParent(null, false);
			Destroy(oldUI);
			
			LoadLevel();

			GameObject newUI = Instantiate(Resources.Load<GameObject>(Instance.NextUIName), Vector3.zero, Quaternion.identity) as GameObject;
			Instantiate(Resources.Load<GameObject>("T"+Instance.TruckNum.ToString()),new Vector3(0,1,0),Quaternion.identity);
				Instantiate(Resources.Load<GameObject>("Shadow"),new Vector3(0,1,0),Quaternion.identity);
			if (Application.loadedLevelName == "Time3")
			{
				Instantiate(Resources.Load<GameObject>("Trucklight"),Resources.Load<GameObject>("Trucklight").transform.position,Resources.Load<GameObject>("Trucklight").transform.localRotation);
			}

			InitRoad ();
			
			Instance.LM.transform.SetParent(newUI.transform, false);
		}
		else if (f == 3)
		{
			if (Instance.GameMode == 1)
			{
				GameObject oldUI = GameObject.Find("Canvas_GameUI(Clone)");
				Instance.LM.transform.SetParent(null, false);
				Destroy(oldUI);
			}
			else if (Instance.GameMode == 2)
			{
				GameObject oldUI = GameObject.Find("Canvas_GameUIChallenge(Clone)");
				Instance.LM.transform.SetParent(null, false);
				Destroy(oldUI);
			}

			GameObject newUI = Instantiate(Resources.Load<GameObject>(Instance.NextUIName), Vector3.zero, Quaternion.identity) as GameObject;
			
			MasterAudio.StartPlaylist("Cover");
	
			

			Instance.LM.transform.SetParent(newUI.transform, false);


		}
		else if (f == 4)
		{

			if (Instance.GameMode == 1)
			{
				GameObject oldUI = GameObject.Find("Canvas_GameUI(Clone)");
				Instance.LM.transform.SetParent(null, false);
				Destroy(oldUI);
			}
			else if (Instance.GameMode == 2)
			{
				GameObject oldUI = GameObject.Find("Canvas_GameUIChallenge(Clone)");
				Instance.LM.transform.SetParent(null, false);
				Destroy(oldUI);
			}

			GameObject newUI = Instantiate(Resources.Load<GameObject>(Instance.NextUIName), Vector3.zero, Quaternion.identity) as GameObject;
			
			// The garage preview sits at x -1 in level mode and x 0 in challenge, with its plane
			// one unit below.
			Vector3 v = Vector3.zero;
			if (Instance.GameMode == 1)
			{
				v =new Vector3(-1, 1, 0);
			}
			else if (Instance.GameMode == 2)
			{
				v = new Vector3(0, 1, 0);
			}
			
			MasterAudio.StartPlaylist("Cover");
			
			Instance.PreviewTruck = Instantiate(Resources.Load<GameObject>("Truck" + Instance.TruckNum),
				                       v, Quaternion.identity) as GameObject;
			
			GameObject.Find("Button_TruckOK").GetComponent<Button>().interactable = true;
			
			Instantiate(Resources.Load<GameObject>("TruckShowPlane"), v-new Vector3(0,1,0), Quaternion.identity);
			UILevelStatus();
			GameObject.Find("TruckStar").GetComponent<Text>().text = PlayerPrefs.GetInt("PlayerStar") + "";
			GameObject.Find("TruckItem").GetComponent<Text>().text = PlayerPrefs.GetInt("PlayerItem") + "";
			
			Instance.LM.transform.SetParent(newUI.transform, false);
			ChangeTruckStatusOfUI();
			
			(FindObjectOfType(typeof(ShopManager)) as ShopManager).CloseShopScreen();
			
		}
		// Clearing UINum lets every entry method run again.
		Instance.UINum = 0;
	}


	/// <summary>
	/// Spawns the level prefab named "Level"+LevelNum, e.g. "Level5", at the origin.
	/// </summary>
	private void LoadLevel()
	{
		MasterAudio.StartPlaylist("Game");
		
		Instantiate(Resources.Load<GameObject>("Level" + Instance.LevelNum),
			new Vector3(0, 0, 0), Quaternion.identity);
	}

	/// <summary>
	/// Opens the developer's store page, falling back to the store app scheme if opening throws.
	/// </summary>
	public void MoreGamesButton()
	{
		Debug.Log("press");
		try
		{
			Application.OpenURL("https://play.google.com/store/apps/developer?id=WelbeVel");
		}
		catch
		{
			Application.OpenURL("market://search?q=pub:WelbeVel");
		}
	}

	/// <summary>
	/// Opens the social page.
	/// </summary>
	public void FaceBookButton()
	{
		Application.OpenURL("https://www.facebook.com/WelbeVel");
	}

	public void TwitterButton()
	{
	}

	public void RemoveAdsButton()
	{
	}

	/// <summary>
	/// Opens the first ShopManager found in the scene.
	/// </summary>
	public void OpenShop()
	{
		(FindObjectOfType(typeof(ShopManager)) as ShopManager).OpenShopScreen();
	}
	
	public void CloseShop()
	{
		(FindObjectOfType(typeof(ShopManager)) as ShopManager).CloseShopScreen();
	}

	/// <summary>
	/// Key value 1 means locked: the start button is disabled, the lock panel shows the star and
	/// item costs from truckData[TruckNum], and the CanUnluck tween is hidden and replayed.
	/// Otherwise the panel is hidden and the start button enabled.
	/// </summary>
	public void CheckTruckLock()
	{
		TruckLockButton = GameObject.Find("Image_LockBG");
		if (PlayerPrefs.GetInt("Truck" + Instance.TruckNum) == 1)
		{
			GameObject.Find("Button_TruckOK").GetComponent<Button>().interactable = false;
			Instance.TruckLockButton.SetActive(true);
			
			
			Instance.TruckLockButton.transform.FindChild("TruckLock_Button").transform.localScale = new Vector3(1, 1, 1);
			
			
			
			Instance.TruckLockButton.transform.FindChild("Text_LockStar")
				.GetComponent<Text>()
				.text = "x" + Resources.Load<GameObject>("MainData").GetComponent<MainData>().truckData[Instance.TruckNum].unlockStar;
			Instance.TruckLockButton.transform.FindChild("Text_LockItem")
				.GetComponent<Text>()
				.text = "x" + Resources.Load<GameObject>("MainData").GetComponent<MainData>().truckData[Instance.TruckNum].unlockItem;

			UITween.SetTweenHide("CanUnluck");
			UITween.ShowTween("CanUnluck");
		}
		else
		{
			GameObject.Find("Button_TruckOK").GetComponent<Button>().interactable = true;
			Instance.TruckLockButton.SetActive(false);
		}
	}

	/// <summary>
	/// Leaves the start button alone while the lock panel is active; otherwise enables it only if a
	/// level has been selected.
	/// </summary>
	public void CheckLevelLockStart()
	{
		if (Instance.TruckLockButton.activeInHierarchy)
		{
			return;
		}
		if (Instance.OldSelectedLevel == null)
		{
			GameObject.Find("Button_TruckOK").GetComponent<Button>().interactable = false;
		}
		else
		{
			GameObject.Find("Button_TruckOK").GetComponent<Button>().interactable = true;
		}
	}

	/// <summary>
	/// Resets the in-game UI and stores code 12; PauseToMenuF runs later, from LoadingFunc, once
	/// LoadingSystem is called with this code.
	/// </summary>
	public void PauseToMenu(GameObject b)
	{
		if (Instance.UINum == 12)
		{
			return;
		}

		GameUIScript.Instance.Reset();
		
		Instance.UINum = 12;
	}

	/// <summary>
	/// Loads the menu scene with the main canvas.
	/// </summary>
	private void PauseToMenuF(GameObject b)
	{
		Instance.NextUIName = "Canvas_Play";
		StartCoroutine(OnLoadPause("UIScene", b));
	}

	/// <summary>
	/// Shared finish for the pause paths, chosen by UINum after the scene load: 12 plays menu
	/// music, 13 rebuilds the garage, 14 spawns the next level, 15 respawns the current level or
	/// challenge. LM then moves to the new canvas, b is destroyed and UINum returns to 0.
	/// </summary>
	public IEnumerator OnLoadPause(string level, GameObject b)
	{
		
		yield return Application.LoadLevelAsync (level);
		Invoke("ShowAd", 0.2f);
		
		GameObject newUI = Instantiate(Resources.Load<GameObject>(Instance.NextUIName), Vector3.zero, Quaternion.identity) as GameObject;
		
		if (Application.loadedLevelName == "Time3")
		{
			GamePrefabsMaterial.shader = Shader.Find("Diffuse");
			StartObjMaterial1.shader = Shader.Find("Diffuse");
			StartObjMaterial2.shader = Shader.Find("Diffuse");
			StartObjMaterial3.shader = Shader.Find("Diffuse");
		}
		else
		{
			GamePrefabsMaterial.shader = Shader.Find("Mobile/Unlit (Supports Lightmap)");
			StartObjMaterial1.shader = Shader.Find("Mobile/Unlit (Supports Lightmap)");
			StartObjMaterial2.shader = Shader.Find("Mobile/Unlit (Supports Lightmap)");
			StartObjMaterial3.shader = Shader.Find("Mobile/Unlit (Supports Lightmap)");
		}

		if (Instance.UINum == 12)
		{
			MasterAudio.StartPlaylist("Cover");
		}
		else if (Instance.UINum == 13)
		{
			Vector3 v = Vector3.zero;
			if (Instance.GameMode == 1)
			{
				// In level mode the garage reopens on truck 0 rather than the saved truck.
				Instance.TruckNum = 0;
				v =new Vector3(-1, 1, 0);
			}
			else if (Instance.GameMode == 2)
			{
				v = new Vector3(0, 1, 0);
			}

			Instance.PreviewTruck = Instantiate(Resources.Load<GameObject>("Truck" + Instance.TruckNum),
				v, Quaternion.identity) as GameObject;
				
			Instantiate(Resources.Load<GameObject>("TruckShowPlane"), v-new Vector3(0,1,0), Quaternion.identity);
			UILevelStatus();
			GameObject.Find("TruckStar").GetComponent<Text>().text = PlayerPrefs.GetInt("PlayerStar") + "";
			GameObject.Find("TruckItem").GetComponent<Text>().text = PlayerPrefs.GetInt("PlayerItem") + "";
			ChangeTruckStatusOfUI();
			
			GameObject.Find("Button_TruckOK").GetComponent<Button>().interactable = true;

			MasterAudio.StartPlaylist("Cover");
			
			(FindObjectOfType(typeof(ShopManager)) as ShopManager).CloseShopScreen();
		}
		else if (Instance.UINum == 14)
		{
			LoadLevel();
			Instantiate(Resources.Load<GameObject>("T"+Instance.TruckNum.ToString()),new Vector3(0,1,0),Quaternion.identity);
			Instantiate(Resources.Load<GameObject>("Shadow"),new Vector3(0,1,0),Quaternion.identity);
			if (Application.loadedLevelName == "Time3")
			{
				Instantiate(Resources.Load<GameObject>("Trucklight"),Resources.Load<GameObject>("Trucklight").transform.position,Resources.Load<GameObject>("Trucklight").transform.localRotation);
			}
			InitRoad ();
			
		}
		else if (Instance.UINum == 15)
		{
			if (Instance.GameMode == 1)
			{
				LoadLevel();
				
			}
			Instantiate(Resources.Load<GameObject>("T"+Instance.TruckNum.ToString()),new Vector3(0,1,0),Quaternion.identity);
			Instantiate(Resources.Load<GameObject>("Shadow"),new Vector3(0,1,0),Quaternion.identity);
			if (Application.loadedLevelName == "Time3")
			{
				Instantiate(Resources.Load<GameObject>("Trucklight"),Resources.Load<GameObject>("Trucklight").transform.position,Resources.Load<GameObject>("Trucklight").transform.localRotation);
			}
			InitRoad ();
			
		}
		
		LM.transform.SetParent(newUI.transform, true);
		
		Destroy(b);
		Instance.UINum = 0;

	}

	/// <summary>
	/// Resets the in-game UI and stores code 13 for PauseToGarageF.
	/// </summary>
	public void PauseToGarage(GameObject b)
	{
		if (Instance.UINum == 13)
		{
			return;
		}

		GameUIScript.Instance.Reset();
		
		Instance.UINum = 13;
	}

	private void PauseToGarageF(GameObject b)
	{
		if (Instance.GameMode == 1)
		{
			Instance.NextUIName = "Canvas_Truck";
		}
		else if (Instance.GameMode == 2)
		{
			Instance.NextUIName = "Canvas_TruckC";
		}
		StartCoroutine(OnLoadPause("UIScene", b));
	}

	/// <summary>
	/// Unlike the other pause entries this calls Continue rather than Reset before storing code 14.
	/// </summary>
	public void PauseToNext(GameObject b)
	{
		if (Instance.UINum == 14)
		{
			return;
		}

		GameUIScript.Instance.Continue();
		
		Instance.UINum = 14;
	}

	/// <summary>
	/// LevelNum is incremented before GetNowLevelData, so the scene loaded is the next level's.
	/// </summary>
	private void PauseToNextF(GameObject b)
	{
		Instance.NextUIName = "Canvas_GameUI";
		
		Instance.LevelNum++;

		StartCoroutine(OnLoadPause("Time" + GetNowLevelData().scene, b));
	}

	/// <summary>
	/// Resets the in-game UI and stores code 15 for PauseToRestartF.
	/// </summary>
	public void PauseToRestart(GameObject b)
	{
		if (Instance.UINum == 15)
		{
			return;
		}

		GameUIScript.Instance.Reset();
		Instance.UINum = 15;
	}

	private void PauseToRestartF(GameObject b)
	{
		if (Instance.GameMode == 1)
		{
			Instance.NextUIName = "Canvas_GameUI";
			StartCoroutine(OnLoadPause("Time" + GetNowLevelData().scene, b));
		}
		else if (Instance.GameMode == 2)
		{
			Instance.NextUIName = "Canvas_GameUIChallenge";
			nowChalenge = UnityEngine.Random.Range(1, 4);
			StartCoroutine(OnLoadPause("Time"+nowChalenge,b));
		}
	}

	/// <summary>
	/// Disables the submit button so a score is entered once, then shows the name entry panel.
	/// </summary>
	public void SubmitScore()
	{
		GameObject.Find("Button_Submit").GetComponent<Button>().interactable = false;

		GameObject temp = Instantiate(Resources.Load<GameObject>("ClearNewScore"),Resources.Load<GameObject>("ClearNewScore").transform.localPosition,Quaternion.identity) as GameObject;
		temp.transform.SetParent(GameObject.Find(Instance.NextUIName+"(Clone)").transform, false);
	}

	/// <summary>
	/// Loads the MainData prefab from Resources on every call.
	/// </summary>
	public MainData GetMainData()
	{
		return Resources.Load<GameObject>("MainData").GetComponent<MainData>();
	}
	
	/// <summary>
	/// Maps the level to its one-based scene number, then to sceneData; e.g. LevelNum 4 with scene
	/// 2 gives sceneData[1].
	/// </summary>
	public SceneData GetNowSceneData()
	{
		return Resources.Load<GameObject>("MainData").GetComponent<MainData>().sceneData[GetMainData().levelData[LevelNum-1].scene-1];
	}
	
	/// <summary>
	/// Scene data for the current challenge, sceneData[nowChalenge-1].
	/// </summary>
	public SceneData GetNowChanlengeSceneData()
	{
		return Resources.Load<GameObject>("MainData").GetComponent<MainData>().sceneData[Instance.nowChalenge-1];
	}


	public LevelData GetNowLevelData()
	{
		return GetMainData().levelData[LevelNum-1];
	}
	
	
	/// <summary>
	/// Initializes the first RoadCtrl found in the scene, then sets up and preloads an
	/// interstitial.
	/// </summary>
	private void InitRoad()
	{
		print("sdf");
		FindObjectOfType < RoadCtrl > ().Init ();
		
		AdmobAd.Instance().Init("ca-app-pub-0000000000000000/0000000000");
		
		AdmobAd.Instance().LoadInterstitialAd(true);
	}


	/// <summary>
	/// Plays the clip loaded from Resources/BGM on the SoundController's AudioSource.
	/// </summary>
	public void PlayBGM(string bgmName)
	{
		GameObject.Find("SoundController").GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("BGM/" + bgmName);
		GameObject.Find("SoundController").GetComponent<AudioSource>().Play();
	}
	
	/// <summary>
	/// Plays a clip from Resources/SE at the origin with the current SEVolume.
	/// </summary>
	public void PlaySE(string seName)
	{
		Resources.Load<GameObject>("AudioController").GetComponent<AudioManager>().Play(Resources.Load<AudioClip>("SE/" + seName),Vector3.zero,Instance.SEVolume);
	}

	/// <summary>
	/// 0 or 1, set by the two toggle methods below.
	/// </summary>
	public float BGMVolume = 1;
	public float SEVolume = 1;
	/// <summary>
	/// Toggles music from the button's alpha: alpha 0 becomes opaque with volume 0, alpha 1 becomes
	/// clear with volume 1; any other alpha changes nothing.
	/// </summary>
	public void ChangeBGMVolume()
	{
		if (GameObject.Find("Button_BGM").GetComponent<Image>().color.a == 0)
		{
			GameObject.Find("Button_BGM").GetComponent<Image>().color = new Color(1,1,1,1);
			BGMVolume = 0;
			PersistentAudioSettings.MusicVolume = BGMVolume;
		}
		else if (GameObject.Find("Button_BGM").GetComponent<Image>().color.a == 1)
		{
			GameObject.Find("Button_BGM").GetComponent<Image>().color = new Color(1,1,1,0);
			BGMVolume = 1;
			PersistentAudioSettings.MusicVolume = BGMVolume;
		}
	}

	/// <summary>
	/// Same toggle for sound effects, setting both the mixer volume and SEVolume.
	/// </summary>
	public void ChangeSEVolume()
	{
		if (GameObject.Find("Button_SE").GetComponent<Image>().color.a == 0)
		{
			GameObject.Find("Button_SE").GetComponent<Image>().color = new Color(1,1,1,1);
			PersistentAudioSettings.MixerVolume = 0;
			SEVolume = 0;
		}
		else if (GameObject.Find("Button_SE").GetComponent<Image>().color.a == 1)
		{
			GameObject.Find("Button_SE").GetComponent<Image>().color = new Color(1,1,1,0);
			PersistentAudioSettings.MixerVolume = 1;
			SEVolume = 1;
		}
	}



	/// <summary>
	/// Materials whose shader is switched after each scene load.
	/// </summary>
	public Material GamePrefabsMaterial;
	public Material StartObjMaterial1;
	public Material StartObjMaterial2;
	public Material StartObjMaterial3;

	public GameObject ShopScreen;

}
