/*
 * Counts up one figure on a level-clear screen, with the figure chosen by the name of the parent
 * clone: items, effects, extra effects, time or score. calcNum starts an iTween value tween that
 * calls showValue with each integer step and, when done, calls moveOut, or showButton for the
 * score row. The fail row does not tween; it only adds the fail button. Level totals come from the
 * MainData prefab's levelData entry for the current level.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClearInfoValue : MonoBehaviour {

	/// <summary>
	/// minutes and seconds carry the time display from one showValue call to the next, so they must
	/// be zero when a count-up starts.
	/// </summary>
	public int minutes;
	public int seconds;
	private float delayTime;
	private bool ItemInsted;

	void Start(){
		
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void calcNum(){	
		MasterAudio.PlaySound("Score");
		if(transform.parent.name=="Image_ClearItem(Clone)"){
			// The tween lasts 0.1 s per collected item, so 5 items count up over 0.5 s.
			iTween.ValueTo (gameObject, iTween.Hash ("delay", delayTime, "from", (0), "to", (GameUIScript.Instance.PlayerItemNum), "time", (0.1f * GameUIScript.Instance.PlayerItemNum),"onupdate","showValue","onupdatetarget",gameObject,"oncomplete","moveOut"));
		}
		if(transform.parent.name=="Image_ClearEffect(Clone)"){

			int charge = BodyOnCollision.Instance.CurrentEffectFailed;
			// LevelNum - 1 maps level numbers that start at 1 onto the zero-based levelData array.
			int all = Resources.Load<GameObject>("MainData").GetComponent<MainData>().levelData[GameController.Instance.LevelNum-1].effectCount;
			// Shows the effects that did not fail: 8 effects with 3 failed counts up to 5.
			int count = all-charge;

			iTween.ValueTo (gameObject, iTween.Hash ("delay", delayTime, "from", (0), "to", (count), "time", 0.3f,"onupdate","showValue","onupdatetarget",gameObject,"oncomplete","moveOut"));
		}
		if(transform.parent.name=="Image_ClearExtraEffect(Clone)"){
			iTween.ValueTo (gameObject, iTween.Hash ("delay", delayTime, "from", (0), "to", iTweenWithFunction.Instance.ExtraEffect, "time", (0.3f),"onupdate","showValue","onupdatetarget",gameObject,"oncomplete","moveOut"));
		}
		if(transform.parent.name=="Image_ClearTime(Clone)"){
			// The target is total whole seconds: 2 minutes and 7.6 s round through ToString("0")
			// to 8, giving 128.
			iTween.ValueTo (gameObject, iTween.Hash ("delay", delayTime, "from", (0), "to", (GameUIScript.Instance.PlayerTimeNumMinute*60f) + int.Parse(GameUIScript.Instance.PlayerTimeNum.ToString("0")), "time", 1.0f,"onupdate","showValue","onupdatetarget",gameObject,"oncomplete","moveOut"));
		}
		if (transform.parent.name == "Image_ClearFail(Clone)") {
			MasterAudio.StopAllOfSound("Score");
			// The fail row does not count; it stops the score sound and adds the button under the
			// current next-UI clone.
			GameObject MyClone = Instantiate(Resources.Load<GameObject>("ClearFailUIButton"),Resources.Load<GameObject>("ClearFailUIButton").transform.localPosition,Quaternion.identity) as GameObject;
			MyClone.transform.SetParent(GameObject.Find(GameController.Instance.NextUIName+"(Clone)").transform,false);
		} 
		if(transform.parent.name=="Image_ClearScore(Clone)"){
			// The score row has no delay and ends in showButton instead of moveOut.
			iTween.ValueTo (gameObject, iTween.Hash ("from", (0), "to",  (int.Parse(GameUIScript.Instance.PlayerScoreNum.ToString("0"))), "time", 1.0f,"onupdate","showValue","onupdatetarget",gameObject,"oncomplete","showButton"));
		} 
	}


	public void showValue(int v){
		if(transform.parent.name=="Image_ClearItem(Clone)"){

			GetComponent<Text>().text = v.ToString() + "/" + Resources.Load<GameObject>("MainData").GetComponent<MainData>().levelData[GameController.Instance.LevelNum-1].itemCount;

			// oldItemNum steps up once for each new value above it, keeping a shared record of how
			// far the item count has risen.
			if (v > GameUIScript.Instance.oldItemNum) {
					GameUIScript.Instance.oldItemNum++;

				// ItemInsted makes sure only one win-item image is added, when the count reaches
				// the player's item total.
				if (ItemInsted == false && GameUIScript.Instance.PlayerItemNum == v) {
					ItemInsted = true;

					GameObject MyClone = Instantiate (Resources.Load<GameObject>("Image_WinItem"),Resources.Load<GameObject>("Image_WinItem").transform.localPosition, Quaternion.identity) as GameObject;
					MyClone.transform.SetParent (GameObject.Find ("ClearTrueUI(Clone)").transform, false);
				}
			}
		}
		if(transform.parent.name=="Image_ClearEffect(Clone)"){
			GetComponent<Text>().text = v.ToString() + "/" + Resources.Load<GameObject>("MainData").GetComponent<MainData>().levelData[GameController.Instance.LevelNum-1].effectCount;
		} 
		if (transform.parent.name == "Image_ClearExtraEffect(Clone)") {
			GetComponent<Text>().text = "x" + v;
		}
		if(transform.parent.name=="Image_ClearTime(Clone)"){
			// Carries into the next minute when v passes the current minute's end: minutes 0 and v
			// 75 give seconds 15 and minutes 1.
			if (v >= 60 * (minutes +1)) {
				seconds = v-60*(minutes +1);
				minutes++;
			} else {
				seconds = v-60*minutes;
			}
			// Pads minutes and seconds under 10 with a leading zero, so 1 minute 5 seconds shows
			// as 01:05.
			if(minutes<10){
				if (seconds < 10) {
					GetComponent<Text> ().text = "0" + minutes + ":0" + seconds;
				} else {
					GetComponent<Text> ().text = "0" + minutes + ":" + seconds;
				}
			}else{
				if(seconds<10){
					GetComponent<Text> ().text = minutes + ":0" + seconds;
				}else{
					GetComponent<Text> ().text = minutes + ":" + seconds;
				}
			}
		}
		if(transform.parent.name=="Image_ClearScore(Clone)"){
			GetComponent<Text>().text = "Score:   " + v;
		}
	
	}

	public void moveOut(){
		MasterAudio.StopAllOfSound("Score");
		transform.parent.GetComponent<ClearInfoMove>().MoveOutDestroy();
	}

	public void showButton(){
		MasterAudio.StopAllOfSound("Score");

		if(transform.parent.name == "Image_ClearScore(Clone)"){
			
			// Adds the ClearFailUIButton prefab at the ClearTrueUIButton prefab's local position.
			GameObject MyClone = Instantiate(Resources.Load<GameObject>("ClearFailUIButton"),Resources.Load<GameObject>("ClearTrueUIButton").transform.localPosition,Quaternion.identity) as GameObject; 
			MyClone.transform.SetParent(GameObject.Find(GameController.Instance.NextUIName+"(Clone)").transform,false);
		
			// Compares the rounded score with the entry GetScoreInData(10) returns and adds the
			// submit panel only when the new score is higher.
			if(int.Parse(GameUIScript.Instance.PlayerScoreNum.ToString("0"))>int.Parse(GameController.Instance.GetScoreInData(10))){
		
				GameObject MyClone2 = Instantiate(Resources.Load<GameObject>("Image_SubmitBG"),Resources.Load<GameObject>("Image_SubmitBG").transform.localPosition,Quaternion.identity) as GameObject; 
				MyClone2.transform.SetParent(GameObject.Find(GameController.Instance.NextUIName+"(Clone)").transform,false);
			}
		}

		// After 0.8 s the row slides down to local y -120.
		iTween.MoveTo (transform.parent.gameObject, iTween.Hash ("delay", 0.8f, "islocal", true, "position", new Vector3(0,-120,0), "time",0.3f));
	}
}
