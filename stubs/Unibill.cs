// Stand-in for the Unibill billing service. It reads the inventory from the text asset unibillInventory.json
// and answers every purchase unpaid (onPurchaseFailed); only a test's own call to CompletePurchase completes one.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Unibill
{
	public enum UnibillState { SUCCESS }

	public class PurchasableItem
	{
		public string Id { get; set; }
		public string name { get; set; }
	}

	public class PurchaseEvent
	{
		public PurchasableItem PurchasedItem { get; set; }
	}
}

public static class Unibiller
{
	static Dictionary<string, int> purchases = new Dictionary<string, int>();
	public static event Action<Unibill.UnibillState> onBillerReady;
	public static event Action<bool> onTransactionsRestored;
	public static event Action<Unibill.PurchasableItem> onPurchaseCancelled;
	public static event Action<Unibill.PurchasableItem> onPurchaseFailed;
	public static event Action<Unibill.PurchaseEvent> onPurchaseCompleteEvent;

	public static Unibill.PurchasableItem[] AllPurchasableItems { get; private set; } = new Unibill.PurchasableItem[0];

	public static void Initialise(object config)
	{
		using (JsonDocument doc = JsonDocument.Parse(Resources.Load<TextAsset>("unibillInventory.json").text))
			AllPurchasableItems = doc.RootElement.GetProperty("items").EnumerateArray()
				.Select(i => new Unibill.PurchasableItem { Id = i.GetProperty("id").GetString(), name = i.GetProperty("name").GetString() }).ToArray();
		onBillerReady?.Invoke(Unibill.UnibillState.SUCCESS);
	}

	public static void initiatePurchase(Unibill.PurchasableItem item, string developerPayload)
	{
		Engine.Print("billing: " + item.Id + " not paid");
		onPurchaseFailed?.Invoke(item);
	}

	/// <summary>Completes a purchase as a paid store answer would; only tests call it.</summary>
	public static void CompletePurchase(Unibill.PurchasableItem item)
	{
		purchases[item.Id] = GetPurchaseCount(item) + 1;
		Engine.Print("billing: " + item.Id + " paid");
		onPurchaseCompleteEvent?.Invoke(new Unibill.PurchaseEvent { PurchasedItem = item });
	}

	/// <summary>Drops the subscribers to its answers and the purchases, as a new start of the program does.</summary>
	internal static void Reset()
	{
		onBillerReady = null; onPurchaseFailed = null; onPurchaseCompleteEvent = null;
		purchases.Clear();
	}

	public static int GetPurchaseCount(Unibill.PurchasableItem item) { return purchases.TryGetValue(item.Id, out int n) ? n : 0; }
}
