/*
 * Drives the truck garage through scripted player runs and checks the printed transcript. Each
 * test seeds saved prefs with Player.Save and plays a script of semicolon-separated commands that
 * starts at the menu. It then cuts Player.Output around the echoed "> command" lines so that each
 * check sees a single screen dump. Changes to saved state are read from the prefs command's "key =
 * value" lines.
 */
using Xunit;

public class GarageTests
{
	/// <summary>
	/// A shared script prefix: it waits out the start, presses Play and waits 6 seconds for the
	/// move into the garage to finish before any garage button is used.
	/// </summary>
	const string Garage = "wait 3; click Button_Play; wait 6; ";

	[Fact]
	public void TheStoryGarageShowsTheLastTruckTheLevelRowsTotalsAndStatBarsAndBackSavesTheTruck()
	{
		var player = new Player();
		// Arguments alternate key and value, so this seeds five prefs. They include the last
		// truck, seven stars (later shown as TruckStar "7") and two stars for level 1 (so
		// Image_LevelStar2 is listed but Image_LevelStar3 is not).
		player.Save("playoldtruck", 1, "Truck1", 0, "PlayerStar", 7, "Level1Item2", 0, "Level1Star", 2);
		player.Play(Garage + "show; click Button_TruckBack; wait 6; show; prefs");
		int at = player.Output.IndexOf("> show");
		// The slice runs from the first show up to the back click, so it holds only the garage
		// dump and none of the menu dump from the later show.
		string garage = player.Output.Substring(at, player.Output.IndexOf("> click Button_TruckBack") - at);
		Assert.Contains("Truck1(Clone)", garage);
		Assert.Contains("TruckShowPlane(Clone)", garage);
		// A count of 31 labels covers the TUTORIAL row and the level rows up to "Level 30"; the
		// next two checks find both of those labels.
		Assert.Equal(31, Player.Count(garage, "TUTORIAL \""));
		Assert.Contains("TUTORIAL \"TUTORIAL\"", garage);
		Assert.Contains("TUTORIAL \"Level 30\"", garage);
		Assert.Contains("LevelItemNum \"1/3\"", garage);
		Assert.Contains("Image_LevelStar2(Clone)", garage);
		Assert.DoesNotContain("Image_LevelStar3(Clone)", garage);
		// The exact indented text pins the dump shape of row 2: its background image is off,
		// Button_LevelFG sits nested under it and is off, and Image_LevelG is grey.
		Assert.Contains("Image_LevelSBG(Clone)2 [image off]\n      Button_LevelFG [button off]\n      Image_LevelG [image grey]", garage);
		Assert.Equal(1, Player.Count(garage, "Image_LevelItem"));
		Assert.Contains("TruckStar \"7\"", garage);
		Assert.Contains("Image_StatusBlock1 #UIStatus size=145x20", garage);
		Assert.Contains("Image_StatusBlock4 #UIStatus size=145x20", garage);
		Assert.DoesNotContain("ShopScreen", garage);
		Assert.Contains("Canvas_Play(Clone)", player.After("show"));
		// After the back click the prefs dump must still hold playoldtruck at 1.
		Assert.Contains("playoldtruck = 1\n", player.Output);
	}

	[Fact]
	public void BrowsingShowsTheLockPanelOfALockedTruckAndStopsAtTheModesEnds()
	{
		var player = new Player();
		// The script presses left and then right, waits 0.2 s for the swap and dumps the screen.
		// Two more right presses follow, and the second show dumps only the truck canvas, where
		// the right button must now be off.
		player.Play(Garage + "click Button_TruckL; click Button_TruckR; wait 0.2; show; click Button_TruckR; click Button_TruckR; wait 0.1; show Canvas_Truck(Clone)");
		// Taken from the first show onward, so these checks see the first locked truck with its x5
		// star and x10 item costs.
		string locked = player.Output.Substring(player.Output.IndexOf("> show"));
		Assert.Contains("Truck1(Clone)", locked);
		Assert.Contains("Button_TruckOK [button off]", locked);
		Assert.Contains("Text_LockStar \"x5\"", locked);
		Assert.Contains("Text_LockItem \"x10\"", locked);
		Assert.DoesNotContain("Image_CanUnluck (hidden)", locked);
		string last = player.After("show Canvas_Truck(Clone)");
		Assert.Contains("Button_TruckR [button off]", last);
		Assert.Contains("Text_LockStar \"x10\"", last);
		// A second run unlocks the challenge mode, opens its garage and walks four trucks right
		// and then four back left. That run checks the x15 cost on the way out and a disabled left
		// button with no lock panel on the way back.
		player.Play("wait 3; click ModeLock_Button; wait 2; click Button_Challenge; wait 6; click Button_TruckR; click Button_TruckR; click Button_TruckR; click Button_TruckR; wait 0.1; show Canvas_TruckC(Clone); click Button_TruckL; click Button_TruckL; click Button_TruckL; click Button_TruckL; wait 0.1; show Canvas_TruckC(Clone)");
		Assert.Contains("Text_LockStar \"x15\"", player.Output);
		Assert.Contains("Button_TruckL [button off]", player.After("show Canvas_TruckC(Clone)"));
		Assert.DoesNotContain("Image_LockBG", player.After("show Canvas_TruckC(Clone)"));
	}

	[Fact]
	public void UnlockingATruckStoresItOpenAndASecondPressDuringTheAnimationFails()
	{
		var player = new Player();
		// The second TruckLock_Button press comes 0.5 s into the unlock, before the 2.5 s wait
		// lets it finish. The failure image is dumped 0.1 s after that press.
		player.Play(Garage + "click Button_TruckR; wait 0.1; click TruckLock_Button; wait 0.5; click TruckLock_Button; wait 0.1; show Image_CanUnluckFial; wait 2.5; show Canvas_Truck(Clone); prefs");
		Assert.Contains("sound: Unlock", player.Output);
		Assert.Contains("sound: Erro", player.Output);
		Assert.DoesNotContain("(hidden)", player.After("show Image_CanUnluckFial").Split('\n')[1]);
		string after = player.After("show Canvas_Truck(Clone)");
		Assert.DoesNotContain("Image_LockBG", after);
		Assert.Contains("Button_TruckOK [button]", after);
		Assert.Contains("TruckStar \"5\"", after);
		// Both values are read from the final prefs dump, after the unlock has finished.
		Assert.Contains("Truck1 = 0\n", player.Output);
		Assert.Contains("PlayerItem = 10\n", player.Output);
	}

	[Fact]
	public void SelectingALevelMovesTheHighlightStoresItAndReopeningReselectsIt()
	{
		var player = new Player();
		// Level2 is seeded at 0 before the run. The script then clicks row 2's button and row 3's
		// lock image; row 2 must take the highlight, and the row 3 click must give the error
		// sound.
		player.Save("Level2", 0);
		// Names such as Image_LevelSBG(Clone)2/Button_LevelFG address a child under a numbered
		// level row.
		player.Play(Garage + "click Image_LevelSBG(Clone)2/Button_LevelFG; show LevelObj; click Image_LevelSBG(Clone)3/Image_LevelLock; click Button_TruckBack; wait 6; click Button_Play; wait 6; show LevelObj; prefs");
		string selected = player.Output.Substring(player.Output.IndexOf("> show LevelObj"));
		Assert.Contains("Image_LevelSBG(Clone)1 [image off]", selected);
		Assert.Contains("Image_LevelSBG(Clone)2\n", selected);
		Assert.Contains("sound: Erro", player.Output);
		// This reads the dump after leaving the garage and coming back, so the highlight on row 2
		// has to come from the stored OldLevel.
		Assert.Contains("Image_LevelSBG(Clone)2\n", player.After("show LevelObj"));
		Assert.Contains("Image_LevelSBG(Clone)1 [image off]", player.After("show LevelObj"));
		Assert.Contains("OldLevel = 2\n", player.Output);
	}

	[Fact]
	public void OkStaysOffUntilALevelIsChosen()
	{
		var player = new Player();
		// OldLevel 0 leaves no level chosen when the garage opens, so Ok must stay off until row
		// 1's button is pressed.
		player.Save("OldLevel", 0);
		player.Play(Garage + "show Button_TruckOK; click Image_LevelSBG(Clone)1/Button_LevelFG; show Button_TruckOK");
		Assert.Contains("Button_TruckOK [button off]", player.Output);
		Assert.Contains("Button_TruckOK [button]", player.After("show Button_TruckOK"));
	}

	[Fact]
	public void TheShopOpensAndClosesAndAnUnpaidPurchaseCreditsNothing()
	{
		var player = new Player();
		// Neither pack is paid in this run. The billing and log lines record the failures, stars
		// stay at 0, and no Ads key is written.
		player.Play(Garage + "click Button_OpenShop; show Shop; click Button_BuyPack1; click Button_BuyPack3; click Button_CloseShop; show Shop; prefs");
		Assert.Contains("ShopScreen", player.Output.Substring(player.Output.IndexOf("> show Shop")));
		Assert.DoesNotContain("ShopScreen", player.After("show Shop"));
		Assert.Contains("billing: 23_p1 not paid", player.Output);
		Assert.Contains("log: Purchase failed: 23_p3", player.Output);
		Assert.Contains("PlayerStar = 0\n", player.Output);
		Assert.DoesNotContain("Ads =", player.Output);
	}
}
