/*
 * Deactivates its GameObject at start when AdControl reports an Amazon build.
 */
using UnityEngine;

public class HideOnAmazonBuild : MonoBehaviour {

	// Use this for initialization
	void Start () {
        if (AdControl.Instance.IsAmazonBuild)
        {
            this.gameObject.SetActive(false);
        }
	}
}
