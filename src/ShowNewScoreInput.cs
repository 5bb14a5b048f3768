/*
 * Pops the score-entry panel open. On closing, it saves the score, shrinks the panel, then shows
 * the ranking window and reloads the scores.
 */
using UnityEngine;

public class ShowNewScoreInput : MonoBehaviour {

	// Use this for initialization
	void Start () {
		iTween.ScaleTo (gameObject,iTween.Hash("delay",0.1f,"scale", new Vector3(1,1,1),"time",0.5f,"easetype",iTween.EaseType.easeOutBack));
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ScaleToMin(){
		// The score is saved rounded to a whole number, so 123.6 becomes "124".
		GameController.Instance.SavePlayerScore(GameUIScript.Instance.PlayerScoreNum.ToString ("0"));
		// When the shrink ends, iTween calls destroySelf by name on this object.
		iTween.ScaleTo (gameObject,iTween.Hash("scale",new Vector3(0.001f,0.001f,1),"time",0.5f,"oncomplete","destroySelf"));
	}

	public void destroySelf(){
		GameObject rankingWindow = Instantiate (Resources.Load<GameObject> ("Image_Ranking"), Resources.Load<GameObject> ("Image_Ranking").transform.position, Quaternion.identity)as GameObject;
		rankingWindow.transform.SetParent(GameObject.Find(GameController.Instance.NextUIName + "(Clone)").transform,false);
		GameController.Instance.LoadPlayerScore ();
		Destroy (transform.parent.gameObject);
	}
}
