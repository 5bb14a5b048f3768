/*
 * Shows or hides the assigned shop panel by toggling its active state.
 */
using UnityEngine;

public class ShopManager : MonoBehaviour {

	public GameObject ShopScreen;

	public void OpenShopScreen(){
		ShopScreen.SetActive (true);
	}

	public void CloseShopScreen(){
		ShopScreen.SetActive (false);
	}
}
