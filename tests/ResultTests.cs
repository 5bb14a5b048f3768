/*
 * Plays levels to their end and checks the result panels, the values written to the save and the
 * buttons that follow, for story levels and for the challenge with its ranking table. Player.Save
 * edits the save before a run to set up earlier stars, items or rankings. The prefs command prints
 * the save afterwards as "key = value" lines, which the checks match with a trailing newline so
 * that a longer value does not pass.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class ResultTests
{
	const string Race = "wait 3.5; ";
	/// <summary>
	/// Forty reads of Mask_Data 0.2 seconds apart, eight seconds in all, print the counting panels
	/// while their values change.
	/// </summary>
	static readonly string Watch = string.Concat(Enumerable.Repeat("wait 0.2; show Mask_Data(Clone); ", 40));

	[Fact]
	public void DrivingPastTheClickedMarkersToTheFinishStoresItsStarsOpensTheNextLevelCountsThePanelsAndNextLoadsIt()
	{
		var player = new Player();
		// Picks Item1, clicks StuntR1, StuntL2 and StuntF3 before moving past each at x = 200, 350
		// and 600, and crosses Finish.
		player.Play(Race + "trigger body Item1/ItemObj(Clone) enter; click StuntR1; move T0(Clone) 200 1; wait 0.1; click StuntL2; move T0(Clone) 350 1; wait 0.1; click StuntF3; move T0(Clone) 600 1; wait 0.1; trigger body Finish enter; wait 1; show Main Camera; wait 6.5;  " + Watch + "show; prefs; click Button_Next; wait 7; show", "Level3");
		Assert.Contains("sound: Win", player.Output);
		Assert.Matches(@"Main Camera #MainCamera at \([^)]*\) rot=", player.Output);
		foreach (string shown in new[] { "Value \"1/3\"", "Label \"STUNTS\"\n    Value \"3/3\"", "Value \"x0\"", "Label \"TIME\"\n    Value \"00:0" })
			Assert.Contains(shown, player.Output);
		// The first bare show comes after Watch, because every show in Watch and the camera show
		// carries a name.
		int at = player.Output.IndexOf("> show\n");
		string end = player.Output.Substring(at, player.Output.IndexOf("> prefs") - at);
		Assert.Contains("PlayerStar \"3\"", end);
		Assert.Contains("PlayerItem \"1\"", end);
		Assert.Equal(3, Player.Count(end, "Image_WinStar"));
		Assert.Contains("ClearTrueUIButton(Clone)\n    Button_Next [button]\n    Button_Restart [button]\n    Button_Menu [button]\n    Button_Garage [button]", end);
		// Winning Level3 with three stars writes Level4 = 0 to open it and Level3Item1 = 0 for the
		// item taken.
		foreach (string saved in new[] { "Level4 = 0", "Level3Star = 3", "PlayerStar = 3", "PlayerItem = 1", "Level3Item1 = 0" })
			Assert.Contains(saved + "\n", player.Output);
		Assert.Contains("analytics: Next Level", player.Output);
		Assert.Contains("Level4(Clone)", player.After("show"));
		Assert.DoesNotContain("Level3(Clone)", player.After("show"));
	}

	[Fact]
	public void MissesLowerTheStarsAndOnlyNewStarsAndItemsAreAdded()
	{
		var player = new Player();
		// Seeds a best of 1 star, a total of 4 stars and 6 items with Item1 taken; a 2-star run
		// raises the total by the gain only, 4 + (2 - 1) = 5, and the new Item2 makes 6 + 1 = 7.
		player.Save("Level3Star", 1, "PlayerStar", 4, "Level3Item1", 0, "PlayerItem", 6);
		player.Play(Race + "move T0(Clone) 115 1; wait 0.1; trigger body Item2/ItemObj(Clone) enter; trigger body Finish enter; wait 20; show ClearTrueUI(Clone); prefs", "Level3");
		string shown = player.After("show ClearTrueUI(Clone)");
		Assert.Contains("Image_WinStar2(Clone)", shown);
		Assert.DoesNotContain("Image_WinStar3(Clone)", shown);
		Assert.Contains("Level3Star = 2\n", player.Output);
		Assert.Contains("PlayerStar = 5\n", player.Output);
		Assert.Contains("PlayerItem = 7\n", player.Output);
	}

	[Fact]
	public void AFailedLevelShowsTheTotalsWhyItFailedAndItsButtons()
	{
		var player = new Player();
		player.Save("PlayerStar", 4);
		// Moving straight to x = 500 leaves the markers on the way unclicked, which fails the
		// level.
		player.Play(Race + "move T0(Clone) 500 1; wait 4; show Canvas_GameUI(Clone); click Button_Menu; wait 7; show", "Level3");
		string failed = player.Output.Substring(player.Output.IndexOf("> show Canvas_GameUI(Clone)"));
		Assert.Contains("ClearFailUI(Clone)\n    PlayerStar \"4\"", failed);
		Assert.Contains("ClearText \"TOO MANY STUNT POINTS MISSED!\"", failed);
		Assert.Contains("ClearFailUIButton(Clone)\n    Button_Restart [button]\n    Button_Menu [button]\n    Button_Garage [button]", failed);
		Assert.Contains("Canvas_Play(Clone)", player.After("show"));
	}

	[Fact]
	public void AChallengeRunRecyclesItsRoadAndTimeOutCountsTheScoreAndOffersSubmit()
	{
		var player = new Player();
		player.Save("ChallengeMode", 0);
		player.Play("wait 3; click Button_Challenge; wait 6; show; click Button_TruckOK; wait 6; move T0(Clone) 300 1; wait 1; show; wait 20; show Canvas_GameUIChallenge(Clone)");
		Assert.Contains("Canvas_TruckC(Clone)", player.Output);
		Assert.DoesNotContain("ShopScreen", player.Output);
		string road = player.Output.Substring(player.Output.IndexOf("> move"));
		// Collects the x of each challenge road piece printed after the move; there are five, all
		// at 250 or more, once the truck reaches 300.
		var pieces = Regex.Matches(road, @"\n(ChallengeRoad\d|l|r)\(Clone\) #Road at \((-?[\d.]+)").Select(m => double.Parse(m.Groups[2].Value)).ToList();
		Assert.Equal(5, pieces.Count);
		Assert.All(pieces, x => Assert.True(x >= 250));
		string end = player.After("show Canvas_GameUIChallenge(Clone)");
		Assert.Contains("Text_TimeUp \"TIME UP!\"", end);
		Assert.Contains("Value \"Score:   1500\"", end);
		Assert.Contains("ClearFailUIButton(Clone)", end);
		Assert.Contains("Image_SubmitBG(Clone)\n    Button_Submit [button]", end);
	}

	[Fact]
	public void AScoreThatDoesNotBeatTheTenthRowGetsNoSubmit()
	{
		var player = new Player();
		// A tenth row of 99999 is above the 1500 the run scores, so no submit box is offered.
		player.Save("S10", "Zed 99999");
		player.Play("wait 21; show Canvas_GameUIChallenge(Clone)", "ExtraLevel");
		Assert.Contains("ClearFailUIButton(Clone)", player.Output);
		Assert.DoesNotContain("Image_SubmitBG", player.Output);
	}

	[Fact]
	public void SubmittingInsertsTheScoreInOrderUnderTheTypedNameCutToEightCharacters()
	{
		var player = new Player();
		// Seeds four rows, so a 1500 run belongs between Ann 3000 and Ben 1000.
		player.Save("S1", "Ann 3000", "S2", "Ben 1000", "S9", "Ida 200", "S10", "Jay 100");
		// The typed text " Ab cdefghij k" becomes "Abcdefgh": spaces are dropped and the rest is
		// cut to eight characters.
		player.Play("wait 21; click Button_Submit; wait 1; type Text_PlayerName  Ab cdefghij k; click Button_OK; wait 1.5; show Panel_RankData; prefs", "ExtraLevel");
		string rows = player.After("show Panel_RankData");
		Assert.Contains("Text_Name(Clone) \"Ann\"\n  Text_Score(Clone) \"3000\"\n  Text_Time(Clone) \"00:30\"\n  Text_Name(Clone) \"Abcdefgh\"\n  Text_Score(Clone) \"1500\"", rows);
		// Inserting at S2 moves Ben to S3 and Ida from S9 to S10, so Jay falls off the table.
		foreach (string saved in new[] { "S2 = Abcdefgh 1500", "S3 = Ben 1000", "S10 = Ida 200" })
			Assert.Contains(saved + "\n", player.Output);
		Assert.DoesNotContain("Jay", player.Output.Substring(player.Output.IndexOf("> prefs")));
		// An empty name is saved as Player, and the second 1500 goes to S3, below the equal score
		// already at S2.
		player.Play("wait 21; click Button_Submit; wait 1; type Text_PlayerName; click Button_OK; wait 1.5; prefs", "ExtraLevel");
		Assert.Contains("S3 = Player 1500\n", player.Output);
	}
}
