/*
 * Sets up the Unibill store and credits purchases. Start disables the object if the inventory
 * resource is missing; otherwise it subscribes the handlers, initialises billing and caches the
 * item list. BuyPack1–3 start purchases by list index, and onPurchased adds stars and items to
 * PlayerPrefs and refreshes two on-screen counters.
 */
using UnityEngine;
using Unibill;
using UnityEngine.UI;
public class UnibillManager : MonoBehaviour {
	
	private PurchasableItem[] items;
	// Use this for initialization
	void Start () {
		if(Resources.Load("unibillInventory.json") == null) {
			Debug.LogError("You must define your purchasable inventory within the inventory editor!");
			gameObject.SetActive(false);
			return;
		}
		Unibiller.onBillerReady += onBillerReady;
		Unibiller.onTransactionsRestored += onTransactionsRestored;
		Unibiller.onPurchaseCancelled += onCancelled;
		Unibiller.onPurchaseFailed += onFailed;
		Unibiller.onPurchaseCompleteEvent += onPurchased;
		Unibiller.Initialise(null);
		// BuyPack1–3 index this at 0–2, so the inventory needs at least three items.
		items = Unibiller.AllPurchasableItems;
	}
	
	void onBillerReady(UnibillState state) {
	}
	
	void onTransactionsRestored(bool success) {
		Debug.Log("Transactions restored.");
	}

	void onPurchased(PurchaseEvent e){
			Debug.Log("Purchase OK: " + e.PurchasedItem.Id);
			Debug.Log(string.Format("{0} has now been purchased {1} times.", e.PurchasedItem.name, Unibiller.GetPurchaseCount(e.PurchasedItem)));
		// The three known packs add 15/30, 30/60 or 60/120 stars/items, and the third also sets
		// Ads to 1. Other ids add nothing, but the counters are still refreshed.
		if(e.PurchasedItem.Id=="23_p1")
		{
			PlayerPrefs.SetInt("PlayerStar",PlayerPrefs.GetInt("PlayerStar",0)+15);
			PlayerPrefs.SetInt("PlayerItem",PlayerPrefs.GetInt("PlayerItem",0)+30);
		}
		if(e.PurchasedItem.Id=="23_p2")
		{
			PlayerPrefs.SetInt("PlayerStar",PlayerPrefs.GetInt("PlayerStar",0)+30);
			PlayerPrefs.SetInt("PlayerItem",PlayerPrefs.GetInt("PlayerItem",0)+60);
		}
		if(e.PurchasedItem.Id=="23_p3")
		{
			PlayerPrefs.SetInt("Ads",1);
			PlayerPrefs.SetInt("PlayerStar",PlayerPrefs.GetInt("PlayerStar",0)+60);
			PlayerPrefs.SetInt("PlayerItem",PlayerPrefs.GetInt("PlayerItem",0)+120);
		}
		// Needs objects named TruckStar and TruckItem with Text components in the open scene.
		GameObject.Find("TruckStar").GetComponent<Text>().text=PlayerPrefs.GetInt("PlayerStar").ToString();
		GameObject.Find("TruckItem").GetComponent<Text>().text=PlayerPrefs.GetInt("PlayerItem").ToString();

	}
	
	void onCancelled(PurchasableItem item) {
		Debug.Log("Purchase cancelled: " + item.Id);
	}
	
	void onFailed(PurchasableItem item) {
		Debug.Log("Purchase failed: " + item.Id);
	}

	public void BuyPack1() {
				Unibiller.initiatePurchase(items[0],string.Empty);
	}
	public void BuyPack2() {
				Unibiller.initiatePurchase(items[1],string.Empty);
		}
	public void BuyPack3() {
				Unibiller.initiatePurchase(items[2],string.Empty);
		}
}
