/*
 * Opens a store page of more games, using the Amazon store link when AdControl marks an Amazon
 * build, else an Android market search.
 */
using UnityEngine;

public class MoreGames : MonoBehaviour {

	
	public void ShowMoreGames(){

        if (AdControl.Instance.IsAmazonBuild)
        {
            Debug.Log("MoreGames: Amazon URL");
            Application.OpenURL("amzn://apps/android?p=com.example.acesoftheskyairrace3d&showAll=1");
        }
        else 
        {
            Debug.Log("MoreGames: Android URL");
			Application.OpenURL("market://search?q=ExampleStudio");
        }
	}

}
