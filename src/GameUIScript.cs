/*
 * Runs the race HUD and on-screen controls for two modes. In mode 1 the clock counts up, and the
 * life bar, nitro gauge and item tally are shown. In mode 2 the clock counts down from 15 seconds
 * while the score grows by 100 per second, and the run fails at zero. Awake resets every flag with
 * GameInReady set, Start fills the displays for the current mode, and FixedUpdate refreshes life,
 * advances the clock and starts the READY countdown once loading ends. Button handlers set press
 * flags, and several of them also resume time and remove a paused overlay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

public class GameUIScript : MonoBehaviour {

    /// <summary>
    /// Set in Awake so other scripts and this class's own methods reach the HUD without a lookup;
    /// the last GameUIScript to wake wins.
    /// </summary>
    public static GameUIScript Instance;
    /// <summary>
    /// Starts true and is cleared only at the end of ReadyCountDown; while true, TimeSystem, Pause,
    /// Reset and Continue all do nothing.
    /// </summary>
    public bool GameInReady;
    public bool GameFailed;
    public int FailedType;
    public bool GameClear = false;
    /// <summary>
    /// Guards FixedUpdate so ReadyCountDown is started once per HUD.
    /// </summary>
    private bool ReadyCounted;
    public bool OnPressL;
    public bool OnPressR;
    public bool OnPressB;
    public bool OnPressNitro;
    public Text PlayerTime;
    public float PlayerTimeNum;
    public float PlayerTimeNumMinute = 0;
    public GameObject PlayerNitro;
    /// <summary>
    /// Full-tank nitro value; the gauge fill is PlayerNitroNum divided by this.
    /// </summary>
    private float PlayerNOSLimit = 5;
    public float PlayerNitroNum;
    public GameObject PlayerLife;
    public float PlayerLifeNum;
    public Text PlayerItem;
    public int PlayerItemNum;
    public Text PlayerScore;
    public float PlayerScoreNum;
    public bool isPlay;
    public bool isPause;
    public GameObject[] StarImage;
    public int oldItemNum;
    public int oldItemNumStatic;


    private TruckData nowData;
    public string playerName ="Player";

    void Awake() {
        Instance = this;
        isPlay = true;
        isPause = false;
        OnPressNitro = false;
        OnPressL = false;
        OnPressR = false;
        OnPressB = false;
        GameFailed = false;
        GameInReady = true;
        GameClear = false;
        ReadyCounted = false;
        FailedType = 0;

        // Binds the canvas to the main camera for world or camera-space rendering until
        // ChangeCameraRenderMode switches it to overlay.
        GetComponent<Canvas>().worldCamera = Camera.main;

        // Cached truck record for the selected truck; FreashHp divides by its maxLife each physics
        // step.
        nowData = Resources.Load<GameObject>("MainData").GetComponent<MainData>().truckData[GameController.Instance.TruckNum];

    }

    // Use this for initialization
    void Start () {

        if (GameController.Instance.GameMode == 1)
        {
            PlayerNitroNum = 3;
            ChangeNOSImageValue();
            PlayerTimeNum = 00;
            // The 9.5 thresholds match ToString("0") rounding, where 9.5 already prints as "10",
            // so a leading zero is added only when one digit will print; for example, 0 minutes
            // and 7.3 seconds shows "00:07".
            if (PlayerTimeNumMinute < 9.5f)
            {
                if (PlayerTimeNum < 9.5f)
                {
                    PlayerTime.text = "0" + PlayerTimeNumMinute.ToString("0") + ":0" + PlayerTimeNum.ToString("0");
                }
                else if (PlayerTimeNum >= 9.5f)
                {
                    PlayerTime.text = "0" + PlayerTimeNumMinute.ToString("0") + ":" + PlayerTimeNum.ToString("0");
                }
            }
            else if (PlayerTimeNumMinute >= 9.5f)
            {
                if (PlayerTimeNum < 9.5f)
                {
                    PlayerTime.text = PlayerTimeNumMinute.ToString("0") + ":0" + PlayerTimeNum.ToString("0");
                }
                else if (PlayerTimeNum >= 9.5f)
                {
                    PlayerTime.text = PlayerTimeNumMinute.ToString("0") + ":" + PlayerTimeNum.ToString("0");
                }
            }
            // Life starts at the truck's maximum, so the bar opens at its full width of 224.
            PlayerLifeNum = Resources.Load<GameObject>("MainData").GetComponent<MainData>().truckData[GameController.Instance.TruckNum].maxLife;
            PlayerLife.GetComponent<RectTransform>().sizeDelta = new Vector2(PlayerLifeNum / Resources.Load<GameObject>("MainData").GetComponent<MainData>().truckData[GameController.Instance.TruckNum].maxLife * 224, PlayerLife.GetComponent<RectTransform>().sizeDelta.y);
            PlayerItemNum = 0;
            // Counts item slots whose PlayerPrefs flag reads 0, which includes keys never saved,
            // and shows it as "count/itemCount"; for example, with 3 slots, one of which is stored
            // as 1, it shows "2/3".
            for (int i = 1; i <= Resources.Load<GameObject>("MainData").GetComponent<MainData>().levelData[GameController.Instance.LevelNum - 1].itemCount; i++)
            {
                if (PlayerPrefs.GetInt("Level" + GameController.Instance.LevelNum + "Item" + i) == 0)
                {
                    PlayerItemNum++;
                }
            }
            PlayerItem.text = PlayerItemNum.ToString() + "/" + Resources.Load<GameObject>("MainData").GetComponent<MainData>().levelData[GameController.Instance.LevelNum - 1].itemCount.ToString();
            oldItemNum = PlayerItemNum;
            oldItemNumStatic = oldItemNum;
            // Places an ItemObj under the scene object "Item{i}" for every slot whose flag is 1,
            // with its local transform kept at zero.
            for (int i = 1; i <= Resources.Load<GameObject>("MainData").GetComponent<MainData>().levelData[GameController.Instance.LevelNum - 1].itemCount; i++)
            {
                if (PlayerPrefs.GetInt("Level" + GameController.Instance.LevelNum + "Item" + i) == 1)
                {
                    GameObject go = Instantiate(Resources.Load<GameObject>("ItemObj"), Vector3.zero, Quaternion.identity) as GameObject;
                    go.transform.SetParent(GameObject.Find("Item" + i).transform, false);
                }
            }
        }else if (GameController.Instance.GameMode == 2)
        {

            // Challenge mode starts with a full nitro tank of 5, so the gauge fills to 1.0, a
            // score of 0, and a 15-second clock that shows "00:15".
            PlayerNitroNum = PlayerNOSLimit;
            PlayerScoreNum = 0;
            ChangeNOSImageValue();

            PlayerTimeNumMinute = 0;
            PlayerTimeNum = 15;
            if (PlayerTimeNumMinute < 9.5f)
            {
                if (PlayerTimeNum < 9.5f)
                {
                    PlayerTime.text = "0" + PlayerTimeNumMinute.ToString("0") + ":0" + PlayerTimeNum.ToString("0");
                }
                else if (PlayerTimeNum >= 9.5f)
                {
                    PlayerTime.text = "0" + PlayerTimeNumMinute.ToString("0") + ":" + PlayerTimeNum.ToString("0");
                }
            }
            else if (PlayerTimeNumMinute >= 9.5f)
            {
                if (PlayerTimeNum < 9.5f)
                {
                    PlayerTime.text = PlayerTimeNumMinute.ToString("0") + ":0" + PlayerTimeNum.ToString("0");
                }
                else if (PlayerTimeNum >= 9.5f)
                {
                    PlayerTime.text = PlayerTimeNumMinute.ToString("0") + ":" + PlayerTimeNum.ToString("0");
                }
            }
        }
    }

    // Update is called once per frame
    void Update () {
        // Nitro is applied every rendered frame while the booster button is held; downBooster and
        // upBooster toggle the flag.
        if (OnPressNitro)
        {
            TruckController.Instance.UseNitro();
        }
    }
    /// <summary>
    /// Reads the truck's current life and scales the bar width to life/maxLife*224; for example, 50
    /// of 100 gives 112.
    /// </summary>
    void FreashHp() {
        PlayerLifeNum = TruckController.Instance.nowLife;
        PlayerLife.GetComponent<RectTransform>().sizeDelta = new Vector2(PlayerLifeNum / nowData.maxLife * 224, PlayerLife.GetComponent<RectTransform>().sizeDelta.y);
    }

    /// <summary>
    /// Inside FixedUpdate Unity reports the fixed timestep as Time.deltaTime, so the clock
    /// TimeSystem advances moves in physics steps.
    /// </summary>
    void FixedUpdate() {
        if (Instance.isPlay)
        {
            if (GameController.Instance.GameMode == 1)
            {
                FreashHp();
            }
            if (!GameFailed)
            {
                TimeSystem();
            }
            else
            {
                // After failure the clock stops advancing, and the Nos sound is stopped every step
                // so it cannot keep playing over the game-over state.
                MasterAudio.StopAllOfSound("Nos");
            }
            // Waits for the loading screen to clear inLoading before starting the countdown;
            // ReadyCounted is set first, so the next step does not start a second coroutine.
            if (GameInReady && !ReadyCounted && !GameController.Instance.inLoading){
                ReadyCounted = true;
                StartCoroutine(ReadyCountDown());
            } 
        }
    }

    /// <summary>
    /// Runs only after the countdown, before a clear and outside loading, and redraws the clock
    /// text each time it runs.
    /// </summary>
    void TimeSystem()
    {
        if (!GameInReady && !GameClear && !GameController.Instance.inLoading)
        {
            if (GameController.Instance.GameMode == 1)
            {
                PlayerTimeNum += Time.deltaTime;
                // Rolls over when the rounded seconds reach 60, moving 60 into the minute count.
                if (int.Parse(PlayerTimeNum.ToString("0")) >= 60)
                {
                    PlayerTimeNum -= 60;
                    PlayerTimeNumMinute++;
                }
            }
            else if (GameController.Instance.GameMode == 2)
            {
                float f = Time.deltaTime;
                PlayerTimeNum -= f;
                PlayerScoreNum += f * 100;
                // When the last minute runs out, the clock is pinned at 0, the run is marked
                // failed so FixedUpdate stops calling this, the final score and "0.00" are
                // written, and GameController ends the game.
                if (PlayerTimeNum < 0 && PlayerTimeNumMinute == 0)
                {
                    PlayerTimeNum = 0;
                    GameFailed = true;
                    PlayerScore.text = PlayerScoreNum.ToString("0");
                    PlayerTime.text = PlayerTimeNum.ToString("0.00");
                    GameController.Instance.GameOver();
                }
                else if (int.Parse(PlayerTimeNum.ToString("0")) <= 0 && PlayerTimeNumMinute > 0)
                {
                    // Borrows a minute when the rounded seconds hit 0 and minutes remain; for
                    // example, 1:00 becomes 0:60.
                    PlayerTimeNum += 60;
                    PlayerTimeNumMinute--;
                }
            }
            if (GameController.Instance.GameMode == 2)
            {
                PlayerScore.text = PlayerScoreNum.ToString("0");
            }
            // Builds "MM:SS" from the rounded values, padding minutes and seconds below 10 with a
            // leading zero.
            if (int.Parse(PlayerTimeNumMinute.ToString("0")) < 10)
            {
                if (int.Parse(PlayerTimeNum.ToString("0")) < 10)
                {
                    PlayerTime.text = ("0" + PlayerTimeNumMinute.ToString("0") + ":0" + PlayerTimeNum.ToString("0"));
                }
                else if (int.Parse(PlayerTimeNum.ToString("0")) >= 10)
                {
                    PlayerTime.text = ("0" + PlayerTimeNumMinute.ToString("0") + ":" + PlayerTimeNum.ToString("0"));
                }
            }
            else if (int.Parse(PlayerTimeNum.ToString("0")) < 10)
            {
                PlayerTime.text = (PlayerTimeNumMinute.ToString("0") + ":0" + PlayerTimeNum.ToString("0"));
            }
            else if (int.Parse(PlayerTimeNum.ToString("0")) >= 10)
            {
                PlayerTime.text = (PlayerTimeNumMinute.ToString("0") + ":" + PlayerTimeNum.ToString("0"));
            }
        }
    }

    /// <summary>
    /// Shows "READY?", "2" and "1" for 0.8 s each with 0.2 s blanks between them, then "START!".
    /// The text object goes under the mode's HUD canvas, found by its clone name.
    /// </summary>
    IEnumerator ReadyCountDown () {
        GameObject g = Instantiate(Resources.Load<GameObject>("READYPrefab"), Resources.Load<GameObject>("READYPrefab").transform.localPosition, Quaternion.identity) as GameObject;
        if (GameController.Instance.GameMode == 1)
        {
            g.transform.SetParent(GameObject.Find("Canvas_GameUI(Clone)").transform, false);
        }
        else if (GameController.Instance.GameMode == 2)
        {
            g.transform.SetParent(GameObject.Find("Canvas_GameUIChallenge(Clone)").transform, false);
        }
        g.GetComponent<Text>().text = "READY?";
        yield return new WaitForSeconds(0.8f);
        g.GetComponent<Text>().text = string.Empty;
        yield return new WaitForSeconds(0.2f);
        g.GetComponent<Text>().text = "2";
        yield return new WaitForSeconds(0.8f);
        g.GetComponent<Text>().text = string.Empty;
        yield return new WaitForSeconds(0.2f);
        g.GetComponent<Text>().text = "1";
        yield return new WaitForSeconds(0.8f);
        g.GetComponent<Text>().text = string.Empty;
        yield return new WaitForSeconds(0.2f);
        g.GetComponent<Text>().text = "START!";
        // "START!" stays up for one more second, but play unlocks immediately, 3.0 s after the
        // countdown began.
        Destroy(g, 1.0f);
        GameInReady = false;
        ReadyCounted = true;
    }

    /// <summary>
    /// Holding starts nitro through Update. If time is frozen and t2Canvas exists, the press also
    /// resumes time and removes t2 and t2Canvas.
    /// </summary>
    public void downBooster()
    {
        OnPressNitro = true;
        if (Time.timeScale == 0 && GameObject.Find("t2Canvas"))
        {
            Time.timeScale = 1;
            Destroy(GameObject.Find("t2"));
            Destroy(GameObject.Find("t2Canvas"));
        }
    }
    /// <summary>
    /// Releasing the booster clears the truck's nitro state and stops the Nos sound and every NOS
    /// particle system on the truck.
    /// </summary>
    public void upBooster()
    {
        TruckController.Instance.NOSisPlaying = false;
        OnPressNitro = false;
        MasterAudio.StopAllOfSound("Nos");
        foreach (ParticleSystem i in TruckController.Instance.NOS)
        {
            i.Stop();
        }
    }

    /// <summary>
    /// A, B and C each first clear their own frozen overlay (t1, t3 and t5) and then trigger stunts
    /// 1, 3 and 0.
    /// </summary>
    public void A() {
        if (Time.timeScale == 0 && GameObject.Find("t1Canvas"))
        {
            Time.timeScale = 1;
            Destroy(GameObject.Find("t1"));
            Destroy(GameObject.Find("t1Canvas"));
        }
        iTweenWithFunction.Instance.DoStunt(1);
    }

    public void B() {
        if (Time.timeScale == 0 && GameObject.Find("t3Canvas"))
        {
            Time.timeScale = 1;
            Destroy(GameObject.Find("t3"));
            Destroy(GameObject.Find("t3Canvas"));
        }
        iTweenWithFunction.Instance.DoStunt(3);
    }

    public void C() {
        if (Time.timeScale == 0 && GameObject.Find("t5Canvas"))
        {
            Time.timeScale = 1;
            Destroy(GameObject.Find("t5"));
            Destroy(GameObject.Find("t5Canvas"));
        }
        iTweenWithFunction.Instance.DoStunt(0);
    }


    /// <summary>
    /// Triggers stunt 2 with no overlay check.
    /// </summary>
    public void D() {
        iTweenWithFunction.Instance.DoStunt(2);
    }

    /// <summary>
    /// Sets the press flag and clears the t4 overlay if time is frozen.
    /// </summary>
    public void downB()
    {
        OnPressB = true;
        if (Time.timeScale == 0 && GameObject.Find("t4Canvas"))
        {
            Time.timeScale = 1;
            Destroy(GameObject.Find("t4"));
            Destroy(GameObject.Find("t4Canvas"));
        }
    }
    public void upB()
    {
        OnPressB = false;
    }

    public void downL()
    {
        OnPressL = true;
        // downL and downR both clear the same t0 overlay, so either direction button resumes from
        // it.
        if (Time.timeScale == 0 && GameObject.Find("t0Canvas"))
        {
            Time.timeScale = 1;
            Destroy(GameObject.Find("t0"));
            Destroy(GameObject.Find("t0Canvas"));
        }
    }
    public void upL()
    {
        OnPressL = false;
    }

    public void downR()
    {
        OnPressR = true;
        if (Time.timeScale == 0 && GameObject.Find("t0Canvas"))
        {
            Time.timeScale = 1;
            Destroy(GameObject.Find("t0"));
            Destroy(GameObject.Find("t0Canvas"));
        }
    }
    public void upR()
    {
        OnPressR = false;
    }

    /// <summary>
    /// Pausing is allowed only during play after the countdown and before a clear. It parents
    /// PauseUI to the current HUD canvas clone and freezes time with timeScale 0.
    /// </summary>
    public void Pause()
    {
        if (Instance.isPlay && !GameInReady && !GameClear)
        {
            GameObject go = Instantiate(Resources.Load<GameObject>("PauseUI"), Vector3.zero, Quaternion.identity) as GameObject;
            go.transform.SetParent(GameObject.Find(GameController.Instance.NextUIName + "(Clone)").transform, false);
            Instance.isPause = true;
            Instance.isPlay = false;
            Time.timeScale = 0;
        }
    }

    /// <summary>
    /// Reset and Continue act only while paused and hand off to the TimeScaleZeroAnime component on
    /// "PauseUIScale".
    /// </summary>
    public void Reset()
    {

        if (Instance.isPause && !GameInReady && !GameClear)
        {
            Debug.Log("reset");
            GameObject.Find("PauseUIScale").GetComponent<TimeScaleZeroAnime>().GameReset();
        }
    }

    public void Continue()
    {

        if (Instance.isPause && !GameInReady && !GameClear)
        {
            Debug.Log("reset");
            GameObject.Find("PauseUIScale").GetComponent<TimeScaleZeroAnime>().ReturnToGame();
        }
    }
    /// <summary>
    /// Fill is nitro over the limit of 5; for example, 3 gives 0.6.
    /// </summary>
    public void ChangeNOSImageValue()
    {
        PlayerNitro.GetComponent<Image>().fillAmount = PlayerNitroNum / PlayerNOSLimit;
    }
    /// <summary>
    /// Clamps stored nitro so it never exceeds the 5-unit tank.
    /// </summary>
    public void CheckNOSTop()
    {
        if (Instance.PlayerNitroNum >= PlayerNOSLimit)
        {
            Instance.PlayerNitroNum = PlayerNOSLimit;
        }
    }
    /// <summary>
    /// Sets the gauge fill directly, bypassing the PlayerNitroNum/limit calculation.
    /// </summary>
    public void fillNOS(float v)
    {
        PlayerNitro.GetComponent<Image>().fillAmount = v;
    }

    /// <summary>
    /// Switches the HUD to screen-space overlay; LoadingABJump calls it when the loading animation
    /// finishes.
    /// </summary>
    public void ChangeCameraRenderMode()
    {
        this.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
        this.GetComponent<Canvas>().worldCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
    }
}
