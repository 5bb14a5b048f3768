/*
 * Animates a pause panel in and out with tweens that ignore the time scale, so they run while the
 * game is frozen. ReturnToGame resumes play after the shrink. ResetToGame first passes the next
 * UI's clone to GameController.LoadingSystem. Both clear the pause flag, restore time scale 1 and
 * destroy the PauseUI clone.
 */
using UnityEngine;

public class TimeScaleZeroAnime : MonoBehaviour
{

    void Start()
    {
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.5f, "easetype", iTween.EaseType.easeOutBack, "ignoretimescale", true));
    }

    void Update()
    {

    }

    public void ResetToGame()
    {
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(0.001f, 0.001f, 1), "time", 0.5f, "easetype", iTween.EaseType.easeOutExpo, "ignoretimescale", true, "oncomplete", "GameReset"));
    }

    public void ReturnToGame()
    {
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(0.001f, 0.001f, 1), "time", 0.5f, "easetype", iTween.EaseType.easeOutExpo, "ignoretimescale", true, "oncomplete", "gameStartAgain"));
    }

    public void gameStartAgain()
    {
        GameUIScript.Instance.isPause = false;
        GameUIScript.Instance.isPlay = true;
        Time.timeScale = 1;
        Destroy(GameObject.Find("PauseUI(Clone)").gameObject);
    }

    public void GameReset()
    {
        // The clone is found by name, so the next UI must already be instantiated.
        GameObject go = GameObject.Find(GameController.Instance.NextUIName + "(Clone)");
        GameController.Instance.LoadingSystem(go);
        GameUIScript.Instance.isPause = false;
        GameUIScript.Instance.isPlay = true;
        Time.timeScale = 1;
        Destroy(GameObject.Find("PauseUI(Clone)").gameObject);
    }

}
