/*
 * Shows one level button on the level-select screen and selects that level.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using UnityEngine.UI;

public class LevelSelected : MonoBehaviour {

	public int Level;
	// Use this for initialization
	void Start () {
        // Reselects the level saved under "OldLevel", which defaults to 1 when nothing is stored.
        if (PlayerPrefs.GetInt("OldLevel", 1)== Level)
        {

            SelectThisLevel();
        }
        // Level 1 is labelled TUTORIAL and later levels shift down by one; for example, Level 3
        // shows "Level 2".
        if (Level == 1)
        {
            transform.FindChild("TUTORIAL").GetComponent<Text>().text = "TUTORIAL";
        }
        else
        {
            transform.FindChild("TUTORIAL").GetComponent<Text>().text = "Level " + ( Level-1);
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}

     /// <summary>
     /// The click sound plays even when the button is already selected. An enabled Image marks the
     /// current selection, which makes repeat clicks return early.
     /// </summary>
     public void SelectThisLevel ()
    {
        MasterAudio.PlaySound("Click");
        if (transform.GetComponent<Image>().enabled )
        {
            return;
        }
        else if (!transform.GetComponent<Image>().enabled)
        {
            // Hides the previous selection's highlight and marker image before this button takes
            // over as OldSelectedLevel.
            if (GameController.Instance.OldSelectedLevel != null)
            {
                GameController.Instance.OldSelectedLevel.transform.GetComponent<Image>().enabled = false;
                GameController.Instance.OldSelectedLevel.transform.FindChild("Image_LevelSPO").GetComponent<Image>().enabled = false;
                GameController.Instance.OldSelectedLevel = gameObject;
            }
            transform.GetComponent<Image>().enabled = true;
            transform.FindChild("Image_LevelSPO").GetComponent<Image>().enabled = true;
            if (GameController.Instance.GameMode == 1)
            {
                // The level number is parsed from the object's name starting at character 21, so
                // that part of the name must be an integer or int.Parse throws. It is saved to
                // "OldLevel" only in mode 1.
                GameController.Instance.LevelNum = int.Parse(this.gameObject.name.Substring(21));
                PlayerPrefs.SetInt("OldLevel", Level);
            }
            GameController.Instance.OldSelectedLevel = gameObject;
            // Runs after the new selection is stored, so CheckLevelLockStart sees this level.
            GameController.Instance.CheckLevelLockStart();
        }
    }
    
}
