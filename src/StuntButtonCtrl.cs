using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds stunt button images and sprites; has no behaviour of its own.
/// </summary>
public class StuntButtonCtrl : MonoBehaviour {

    public Image[] buttonList;
    public Image back;

    public Sprite leftRotateSprite;
    public Sprite backSprite;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
