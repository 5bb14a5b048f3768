using UnityEngine;

/// <summary>
/// One result panel: it slides in and starts its ClearInfoValue count; MoveOutDestroy slides it out,
/// removes it and brings nextPanel, which after the last panel is the clear buttons.
/// </summary>
public class ClearInfoMove : MonoBehaviour {

	public string nextPanel;

	void Start(){
		iTween.MoveTo(gameObject, iTween.Hash("position", Vector3.zero, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeOutCubic, "oncomplete", "MoveIn"));
	}

	void MoveIn(){
		GetComponentInChildren<ClearInfoValue>().calcNum();
	}

	public void MoveOutDestroy(){
		iTween.MoveTo(gameObject, iTween.Hash("delay", 0.5f, "position", new Vector3(-600, 0, 0), "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeInCubic, "oncomplete", "NextPanel"));
	}

	void NextPanel(){
		// The buttons go on the game canvas; the other panels go under the result mask.
		string parent = nextPanel == "ClearTrueUIButton" ? GameController.Instance.NextUIName + "(Clone)" : "Mask_Data(Clone)";
		GameObject next = Instantiate(Resources.Load<GameObject>(nextPanel), Resources.Load<GameObject>(nextPanel).transform.localPosition, Quaternion.identity) as GameObject;
		next.transform.SetParent(GameObject.Find(parent).transform, false);
		Destroy(gameObject);
	}
}
