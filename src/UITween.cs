using UnityEngine;

/// <summary>
/// A named show/hide UI tween. The object rests hidden at a tiny scale; Show pops it in, holds it
/// for showTime, then hides it again, and isTweening stays true until it is hidden.
/// </summary>
public class UITween : MonoBehaviour {

	public string tweenName;
	public float showTime = 1f;
	public bool isTweening = false;

	public static void ShowTween(string name){
		foreach(UITween t in FindObjectsOfType<UITween>()){
			if(t.tweenName == name){
				t.Show();
			}
		}
	}

	public static void SetTweenHide(string name){
		foreach(UITween t in FindObjectsOfType<UITween>()){
			if(t.tweenName == name){
				iTween.Stop(t.gameObject);
				t.Hidden();
			}
		}
	}

	public static bool GetIsTweening(string name){
		foreach(UITween t in FindObjectsOfType<UITween>()){
			if(t.tweenName == name && t.isTweening){
				return true;
			}
		}
		return false;
	}

	public void Show(){
		isTweening = true;
		iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "time", 0.3f, "easetype", iTween.EaseType.easeOutBack, "oncomplete", "Hold"));
	}

	void Hold(){
		iTween.ScaleTo(gameObject, iTween.Hash("delay", showTime, "scale", new Vector3(0.001f, 0.001f, 1), "time", 0.3f, "easetype", iTween.EaseType.easeInExpo, "oncomplete", "Hidden"));
	}

	void Hidden(){
		transform.localScale = new Vector3(0.001f, 0.001f, 1);
		isTweening = false;
	}
}
