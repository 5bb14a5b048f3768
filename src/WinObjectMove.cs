using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each flying star adds one star to the total and to the current level's "Level{n}Star" count, so
/// three stars add 3 to each.
/// </summary>
public class WinObjectMove : MonoBehaviour {
	
	//------------------------Built-In Function-----------------------//
	// Use this for initialization
	void Start () {
		//Setting the Ani
		iTween.MoveTo(gameObject, iTween.Hash("position",GameObject.Find("PlayerStar_Image").transform.position, "time",1f, "oncomplete","destroyObj"));
	}
	// Update is called once per frame
	void Update () {
		
	}//End of Update()
	//-----------------------Moving Motion Call Back Function-----------------------//
	public void destroyObj(){
		GameObject.Find("PlayerStar_Image").GetComponent<GetEffectExpo>().ExpoImage();
		
		// Runs as the MoveTo oncomplete, called by name.
		PlayerPrefs.SetInt("PlayerStar", PlayerPrefs.GetInt("PlayerStar") + 1);
		PlayerPrefs.SetInt("Level" + GameController.Instance.LevelNum + "Star", PlayerPrefs.GetInt("Level" + GameController.Instance.LevelNum + "Star") + 1);
		
		GameObject.Find("PlayerStar").GetComponent<Text>().text = PlayerPrefs.GetInt("PlayerStar").ToString();
		
		Destroy(gameObject);
	}//End of destroyObj()
	
}
