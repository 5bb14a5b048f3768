/*
 * Copies a shortened player name from the Text_PlayerName field to GameUIScript, then closes the
 * score input, which saves the score.
 */
using UnityEngine;
using UnityEngine.UI;

public class SendNameToUIScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SendName(){
		if (GameObject.Find("Text_PlayerName").GetComponent<Text>().text != string.Empty) {
			CheckPlayerName();
		}
		GameObject.Find("ClearNewScoreScale").GetComponent<ShowNewScoreInput>().ScaleToMin();
	}

	private void CheckPlayerName(){

		string newName = null;
		int charNum = 0;

		// Keeps the first 8 non-space characters, so "a b c" becomes "abc"; input made only of
		// spaces leaves the name unchanged.
		foreach(char c in GameObject.Find("Text_PlayerName").GetComponent<Text>().text){
			if (charNum < 8) {
				if(c != ' '){
					newName += c;
					charNum++;
				}
			}else{
				break;
			}
		}
		if (!string.IsNullOrEmpty(newName)) {
			GameUIScript.Instance.playerName = newName;
		}
	}
}
