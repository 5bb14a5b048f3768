/*
 * Plays the loading screen. The letters Image_LoadingL through Image_LoadingG each hop up 20 units
 * and drop back, each starting 0.3 s after the one before. When G lands, the parent spins once,
 * then the Image_LoadingCar child slides out, and finally loading is marked over. This depends on
 * the hierarchy, with the letters and the car as children of one LoadingABJump container.
 */
using UnityEngine;

public class LoadingABJump : MonoBehaviour {

	// Use this for initialization
	void Start () {
        if (transform.name == "Image_LoadingL")
        {
            iTween.MoveAdd(this.gameObject, iTween.Hash("delay", 0f, "y", 20, "time", 0.6f, "easetype", iTween.EaseType.easeOutCubic, "oncomplete", "downTo"));
        }
        else if (transform.name == "Image_LoadingO")
        {
            iTween.MoveAdd(this.gameObject, iTween.Hash("delay", 0.3f, "y", 20, "time", 0.6f, "easetype", iTween.EaseType.easeOutCubic, "oncomplete", "downTo"));
        }
        else if (transform.name == "Image_LoadingA")
        {
            iTween.MoveAdd(this.gameObject, iTween.Hash("delay", 0.6f, "y", 20, "time", 0.6f, "easetype", iTween.EaseType.easeOutCubic, "oncomplete", "downTo"));
        }
        else if (transform.name == "Image_LoadingD")
        {
            iTween.MoveAdd(this.gameObject, iTween.Hash("delay", 0.9f, "y", 20, "time", 0.6f, "easetype", iTween.EaseType.easeOutCubic, "oncomplete", "downTo"));
        }
        else if (transform.name == "Image_LoadingI")
        {
            iTween.MoveAdd(this.gameObject, iTween.Hash("delay", 1.2f, "y", 20, "time", 0.6f, "easetype", iTween.EaseType.easeOutCubic, "oncomplete", "downTo"));
        }
        else if (transform.name == "Image_LoadingN")
        {
            iTween.MoveAdd(this.gameObject, iTween.Hash("delay", 1.5f, "y", 20, "time", 0.6f, "easetype", iTween.EaseType.easeOutCubic, "oncomplete", "downTo"));
        }
        else if (transform.name == "Image_LoadingG")
        {
            // G starts last at 1.8 s, peaks at 2.4 s and lands at 3.0 s, which triggers the spin.
            iTween.MoveAdd(this.gameObject, iTween.Hash("delay", 1.8f, "y", 20, "time", 0.6f, "easetype", iTween.EaseType.easeOutCubic, "oncomplete", "downTo"));
        }
        else if (transform.name == "Image_LoadingCar")
        {
        }
	}

    // Update is called once per frame
    void Update () {
		
	}
    /// <summary>
    /// Each other letter gets an empty oncomplete, so it stops after one hop.
    /// </summary>
    public void downTo ()
    {
        // G lands last and starts the spin.
        iTween.MoveAdd(this.gameObject, iTween.Hash("y", -20, "time", 0.6f, "easetype", iTween.EaseType.easeInCubic, "oncomplete", transform.name == "Image_LoadingG" ? "RotateOneRound" : ""));
    }
    public void upTo ()
    {
        iTween.MoveAdd(this.gameObject, iTween.Hash("delay", 2f, "y", 20, "time", 0.6f, "easetype", iTween.EaseType.easeOutCubic, "oncomplete", "downTo"));
    }
    /// <summary>
    /// Runs on G, but the rotation is applied to its parent container.
    /// </summary>
    public void RotateOneRound ()
    {
        transform.parent.GetComponent<LoadingABJump>().RotateOneRoundFunc();
    }
    public void RotateOneRoundFunc ()
    {
        // The container turns 360 degrees about z over 1 s; it ends around 4.0 s and then calls
        // MoveOut on the container.
        iTween.RotateAdd(this.gameObject, iTween.Hash("z", 360, "time", 1f, "easetype", iTween.EaseType.linear, "oncomplete", "MoveOut"));
    }
    public void MoveOut ()
    {
        transform.FindChild("Image_LoadingCar").GetComponent<LoadingABJump>().MoveOutFunc();
    }
    public void MoveOutFunc ()
    {

        // Slides the car 200 local units right over 1.4 s, finishing near 5.4 s.
        iTween.MoveAdd(this.gameObject, iTween.Hash("x", 200, "time", 1.4f, "islocal", true, "easetype" ,iTween.EaseType.easeOutCubic, "oncomplete", "CameraRenderMode"));
    }
    /// <summary>
    /// Runs on the car. If the next UI is a race HUD, that HUD switches to overlay mode. Clearing
    /// inLoading lets the HUD start its READY countdown and clock, and destroying the car's
    /// grandparent removes the whole loading screen.
    /// </summary>
    public void CameraRenderMode ()
    {
        if (GameController.Instance.NextUIName == "Canvas_GameUI" || GameController.Instance.NextUIName == "Canvas_GameUIChallenge")
        {
            GameObject.Find(GameController.Instance.NextUIName + "(Clone)").GetComponent<GameUIScript>().ChangeCameraRenderMode();
        }
        GameController.Instance.inLoading = false;
        Destroy(transform.parent.parent.gameObject);
    }
}
