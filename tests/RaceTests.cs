/*
 * Drives the example host through Player, starting one fresh process per Play call. Commands wait,
 * press, click and move objects, fake physics contacts and triggers, and the tests check the
 * printed scene tree and the sound, log and analytics lines. Each test builds its own Player, so
 * its save file belongs to that test, and successive Play calls on one Player share it.
 * Player.Output holds only the last run, and After takes the text from the last echo of a command,
 * so checks on an earlier show split the output on "> show" instead.
 */
using Xunit;

public class RaceTests
{
	/// <summary>
	/// Prefixed to race scripts so the commands after it run 3.5 seconds into the scene.
	/// </summary>
	const string Race = "wait 3.5; ";
	/// <summary>
	/// Reports RF and RB entering contact with the road piece; tests use it to put the truck on the
	/// ground before reading motors or ending a jump.
	/// </summary>
	const string Land = "contact RF PartsRoad1(Clone) enter; contact RB PartsRoad1(Clone) enter; ";
	/// <summary>
	/// Ends both of those contacts, lifts T0(Clone) to (20, 3) and waits 0.2 seconds to take the
	/// truck into the air; the stunt test swaps the height 3 for 1.4.
	/// </summary>
	const string Fly = "contact RF PartsRoad1(Clone) exit; contact RB PartsRoad1(Clone) exit; move T0(Clone) 20 3; wait 0.2; ";

	[Fact]
	public void DirectStartsRunAStoryLevelAndChallengePlayWithItsEndlessPieces()
	{
		var player = new Player();
		player.Play(Race + "show", "Level3");
		Assert.Contains("Level3(Clone)", player.Output);
		Assert.Contains("Canvas_GameUI(Clone)", player.Output);
		// A story level is counted by its 20 PartsRoad names, while the challenge scene is counted
		// by its 26 "#Road at" lines.
		Assert.Equal(20, Player.Count(player.Output, "PartsRoad"));
		player.Play("wait 1; show", "ExtraLevel");
		Assert.Contains("Canvas_GameUIChallenge(Clone)", player.Output);
		Assert.Contains("T0(Clone) #Player", player.Output);
		Assert.Equal(26, Player.Count(player.Output, "#Road at"));
	}

	[Fact]
	public void OkFromTheGarageLoadsTheLevelWithItsTruckRoadItemsAndCountdown()
	{
		var player = new Player();
		// Sets Level3 to 0, the value a win writes to open the next level, and marks Item2 as
		// taken, so the tree later shows Item2 with no child and only two ItemObj(Clone).
		player.Save("Level3", 0, "OldLevel", 3, "Level3Item2", 0);
		// The waits cover the menu, the garage and loading; the named show catches the countdown,
		// and the bare final show is the one After("show") returns.
		player.Play("wait 3; click Button_Play; wait 6; click Button_TruckOK; wait 4.3; show Canvas_GameUI(Clone); wait 4.5; show");
		Assert.Contains("analytics: Play Level / Level 3", player.Output);
		Assert.Contains("READYPrefab(Clone) \"READY?\"", player.Output);
		string race = player.After("show");
		foreach (string part in new[] { "Level3(Clone)", "T0(Clone) #Player", "Shadow(Clone)", "Trucklight(Clone)", "Canvas_GameUI(Clone)", "#Road at (140, 0)", "#Road at (2660, 0)" })
			Assert.Contains(part, race);
		Assert.Equal(2, Player.Count(race, "ItemObj(Clone)"));
		Assert.Contains("  Item2\n  Item3\n    ItemObj(Clone)", race);
		Assert.DoesNotContain("Canvas_Truck", race);
	}

	[Fact]
	public void TheHudCountsTheStoryClockUpAndTheChallengeClockDownWithTheScore()
	{
		var player = new Player();
		// The story clock reads 01:01 after 3.5 plus 61 seconds, so it does not count the opening
		// 3.5 seconds; the challenge clock counts down to 00:13 after 5 seconds.
		player.Play(Race + "wait 61; show Panel_UIFront", "Level3");
		Assert.Contains("Text_Time \"01:01\"", player.Output);
		Assert.Contains("Image_Nitro [image fill=0.60]", player.Output);
		Assert.Contains("Image_Life size=224x20", player.Output);
		Assert.Contains("Text_Item \"0/3\"", player.Output);
		player.Play("wait 5; show Panel_UIFront", "ExtraLevel");
		Assert.Contains("Text_Time \"00:13\"", player.Output);
		// Reads the digits of the Text_Score line; the range of 150 to 200 leaves room for frame
		// timing.
		int score = int.Parse(System.Text.RegularExpressions.Regex.Match(player.Output, "Text_Score \"(\\d+)\"").Groups[1].Value);
		Assert.InRange(score, 150, 200);
	}

	[Fact]
	public void ButtonsAndKeysSetTheMotorsFromTheTrucksDataAndNitroDrains()
	{
		var player = new Player();
		// Each show is one step: grounded, Back held, Nitro held 0.5 s, nitro bar, Nitro released,
		// DownArrow held, Space held 3.2 s, nitro bar, Left held in the air, camera.
		player.Play(Race + Land + "wait 0.1; show T0(Clone); press Button_Back; wait 0.1; show T0(Clone); release Button_Back; press Button_Nitro; wait 0.5; show T0(Clone); show Image_Nitro; release Button_Nitro; wait 0.1; show T0(Clone); key DownArrow down; wait 0.1; show T0(Clone); key DownArrow up; key Space down; wait 3.2; show T0(Clone); show Image_Nitro; key Space up; " + Fly + "press Button_Left; wait 0.1; show T0(Clone); show Main Camera", "Level3");
		// Splitting on "> show" makes shows[n] the output after the n-th show command, with
		// shows[0] holding everything before the first.
		string[] shows = player.Output.Split("> show");
		Assert.Contains("motor=-1800/800 motor=-1800/800", shows[1]);
		Assert.Contains("motor=1800/800", shows[2]);
		// Nitro takes the motors from -1800/800 to -3300/1200 and starts NOS1 with the engine
		// pitch at 0.8.
		Assert.Contains("motor=-3300/1200", shows[3]);
		Assert.Contains("NOS1 (playing)", shows[3]);
		Assert.Contains("Engine pitch=0.8", shows[3]);
		Assert.Contains("sound: Nos", player.Output);
		Assert.Contains("fill=0.50", shows[4]);
		// NOSBar is cut out first, so only another effect still marked as playing, such as NOS1,
		// fails this check.
		Assert.DoesNotContain("(playing)", shows[5].Replace("NOSBar", ""));
		Assert.Contains("motor=1800/800", shows[6]);
		Assert.Contains("motor=-1800/800", shows[7]);
		// Holding Space for 3.2 seconds empties the bar, which stood at 0.50 after the earlier
		// 0.5-second boost.
		Assert.Contains("Image_Nitro [image fill=0.00]", shows[8]);
		// The trailing space stops spin=1 from also matching a longer value such as spin=10.
		Assert.Contains("spin=1 ", shows[9]);
		Assert.Contains("Main Camera #MainCamera at (16, 7)", shows[10]);
	}

	[Fact]
	public void AStuntStartsOnlyHighInTheAirAndSucceedsOnAnOpenMarkerOfItsDirection()
	{
		var player = new Player();
		// Button_C is pressed on the ground, then at height 1.4, then at height 3; StuntR1 is
		// clicked before each of the three later reads of the nitro bar.
		player.Play(Race + Land + "wait 0.2; click Button_C; " + Fly.Replace("20 3", "20 1.4") + "click Button_C; move T0(Clone) 20 3; wait 0.1; click Button_C; click StuntR1; wait 0.7; show Image_Nitro; click StuntR1; click Button_A; wait 0.7; show Image_Nitro; key D down; wait 0.1; key D up; click StuntR1; wait 0.7; show Image_Nitro", "Level3");
		Assert.Equal(3, Player.Count(player.Output, "sound: PlayerStuntSound"));
		Assert.Contains("sound: stuntclick at volume 1", player.Output);
		string[] shows = player.Output.Split("> show");
		// Between reads the bar gains 0.04 and then 0.20, so the Button_A stunt and the key D
		// stunt add different amounts.
		Assert.Contains("fill=0.70", shows[1]);
		Assert.Contains("fill=0.74", shows[2]);
		Assert.Contains("fill=0.94", shows[3]);
	}

	[Fact]
	public void MissesGrowTheirRewardAndThreeInOneJumpGiveFiveNitroOnLanding()
	{
		var player = new Player();
		// A swipe from (100, 100) to (400, 120) logs Right; with no marker clicked the bar reads
		// 0.64, then 0.84 after B and D.
		player.Play(Race + Fly + "swipe 100 100 400 120; wait 0.7; show Image_Nitro; click Button_B; wait 0.7; click Button_D; wait 0.7; show Image_Nitro; " + Land + "wait 0.1; show Image_Nitro", "Level3");
		Assert.Contains("log: Right", player.Output);
		string[] shows = player.Output.Split("> show");
		Assert.Contains("fill=0.64", shows[1]);
		Assert.Contains("fill=0.84", shows[2]);
		// Matching the name followed by a newline checks that nothing, not even a fill, is printed
		// after Image_Nitro once the truck lands.
		Assert.Contains("Image_Nitro\n", shows[3]);
	}

	[Fact]
	public void AClickedMarkerSoundsOpensItsFlagBrieflyAndIsDoneWhileOneLeftBehindUnclickedCostsAStar()
	{
		var player = new Player();
		player.Play(Race + Fly + "click StuntR1; wait 0.4; click Button_C; wait 0.7; show Image_Nitro; click StuntR1; move T0(Clone) 115 3; wait 0.4; click Button_C; wait 0.7; show Image_Nitro; move T0(Clone) 115 1; wait 0.1; show Panel_UIFront; move T0(Clone) 265 1; wait 0.1; show Panel_UIFront", "Level3");
		Assert.Contains("sound: stuntclick at volume 1", player.Output);
		Assert.Contains("fill=0.64", player.Output);
		// Index 2 is the output after the second show Image_Nitro, taken after the marker was
		// clicked and the truck moved to x = 115.
		Assert.Contains("fill=0.72", player.Output.Split("> show Image_Nitro")[2]);
		// The first HUD read, at x = 115, still has Image_Star3; the last, at x = 265, has
		// Image_Star2 but no Image_Star3.
		Assert.Contains("Image_Star3", player.Output.Split("> show Panel_UIFront")[1]);
		string hud = player.After("show Panel_UIFront");
		Assert.Contains("Image_Star2", hud);
		Assert.DoesNotContain("Image_Star3", hud);
	}

	[Fact]
	public void TheHeadOnTheRoadHurtsOnceEveryTwoSecondsAndLosingAllLifeExplodesTheTruck()
	{
		var player = new Player();
		string hit = "contact head PartsRoad1(Clone) stay; ";
		// Each hit is a stay contact, and the 2.1-second waits put each following stay past the
		// two-second gap.
		player.Play(Race + "contact head PartsRoad1(Clone) enter; " + hit + "wait 0.1; " + hit + "show Image_Life; wait 2.1; " + hit + "wait 0.1; show TruckMeshes; wait 2.1; " + hit + "wait 2.1; " + hit + "wait 2.1; " + hit + "wait 2.1; " + hit + "wait 4; show Canvas_GameUI(Clone)", "Level4");
		// 179.2 is 0.8 of the 224 width that the Level3 HUD shows, so the enter and the stays in
		// the first 0.1 seconds take one fifth of the bar only once.
		Assert.Contains("Image_Life size=179.2x20", player.Output);
		Assert.Equal(5, Player.Count(player.Output, "sound: PlayerHurt"));
		string meshes = player.After("show TruckMeshes");
		// Cutting at the next "> wait" keeps the check to the lines printed by that show.
		Assert.DoesNotContain("Part1", meshes.Substring(0, meshes.IndexOf("> wait")));
		Assert.Contains("Part2", meshes);
		Assert.Contains("sound: Explo", player.Output);
		Assert.Contains("ClearText \"ALL THE LIFE LOST !\"", player.Output);
	}

	[Fact]
	public void ABombDestroysTheTruckAndTheSwitchRampBeltsAndM1Act()
	{
		var player = new Player();
		// A stay contact between RB and m1 gives a velocity of (0.5, 0) before the bomb trigger.
		player.Play(Race + "contact RB m1 stay; show T0(Clone); trigger RB Bomb enter; wait 3; show ClearText", "Level4");
		Assert.Contains("velocity=(0.5, 0)", player.Output);
		Assert.Contains("ClearText \"BUGGY CAR DESTROYED BY BOMB!\"", player.Output);
		player.Play(Race + "trigger RB Switch enter; wait 1.2; show Col1", "Level3");
		// 1.2 seconds after the switch, Col1 sits at (320, 0) and its mesh is turned 320 about x.
		Assert.Contains("Col1 at (320, 0)\n  Col1Mesh rot=(320, 0, 0)", player.Output);
		player.Play(Race + "trigger RB BeltBack enter; trigger RB BeltBack stay; wait 0.1; show T0(Clone); trigger RB BeltBack exit; trigger RB BeltForward stay; wait 0.1; show T0(Clone); contact RB Ramp stay; wait 0.1; show TruckMeshes; contact RB Ramp exit; wait 1.5; show TruckMeshes", "Level6");
		Assert.Contains("motor=700/300", player.Output);
		Assert.Contains("motor=-4300/100", player.Output);
		// Taking the text from the first "> show TruckMeshes" sees the tilted mesh on the ramp,
		// while After gives the last show, 1.5 seconds off the ramp, where no rot is printed.
		Assert.Contains("TruckMeshes rot=(", player.Output.Substring(player.Output.IndexOf("> show TruckMeshes")));
		Assert.Contains("TruckMeshes\n", player.After("show TruckMeshes"));
	}

	[Fact]
	public void ASpringThrowsTheTruckUpAndWaitsBeforeFiringAgain()
	{
		var player = new Player();
		// The second enter, straight after the first, adds nothing: one Jump sound and a velocity
		// of (0, 20); after 0.6 seconds another enter sounds Jump again and the last show reads
		// (0, 40).
		player.Play(Race + "trigger body Spring enter; trigger body Spring enter; show T0(Clone); wait 0.6; trigger body Spring enter; show T0(Clone)", "Level5");
		Assert.Contains("velocity=(0, 20)", player.Output);
		Assert.Contains("velocity=(0, 40)", player.After("show T0(Clone)"));
		Assert.Equal(2, Player.Count(player.Output, "sound: Jump"));
	}

	[Fact]
	public void ASpeedDownZoneCapsTheBoostedSpeed()
	{
		var player = new Player();
		player.Play(Race + "trigger body SlowZone enter; press Button_Nitro; wait 0.1; show T0(Clone); trigger body SlowZone exit; wait 0.1; show T0(Clone)", "Level5");
		// Inside SlowZone the boosted motor is held at -3000, below the -3300 it reaches after
		// exit.
		Assert.Contains("motor=-3000/1200", player.Output);
		Assert.Contains("motor=-3300/1200", player.After("show T0(Clone)"));
	}

	[Fact]
	public void AnItemCountsOnTheHudAndStaysCollectedOnceTheLevelIsCleared()
	{
		var player = new Player();
		// Collects Item2, then waits 16 seconds past Finish before prefs prints the save.
		player.Play(Race + "trigger body Item2/ItemObj(Clone) enter; wait 0.1; show Text_Item; trigger body Finish enter; wait 16; prefs", "Level3");
		Assert.Contains("Text_Item \"1/3\"", player.Output);
		// A collected item is saved as 0 and an untouched one as 1, the value a first start seeds.
		Assert.Contains("Level3Item2 = 0\n", player.Output);
		Assert.Contains("Level3Item1 = 1\n", player.Output);
		Assert.Contains("PlayerItem = 1\n", player.Output);
		player.Play(Race + "show Level3(Clone); show Text_Item", "Level3");
		// On replay Item2 is printed with no ItemObj child and the HUD starts at 1/3.
		Assert.Contains("Item2\n  Item3", player.Output);
		Assert.Contains("Text_Item \"1/3\"", player.Output);
	}

	[Fact]
	public void TutorialTriggersFreezeTimeUntilTheirButtonIsPressed()
	{
		var player = new Player();
		// t0 holds the clock at 00:00 for a second until its Left button is pressed; after t1,
		// only t2 is left in the level.
		player.Play(Race + "trigger body t0 enter; wait 1; show Text_Time; show t0Canvas; press Canvas_GameUI(Clone)/Panel_UIFront/Button_Left; wait 1; show Text_Time; " + Fly + "trigger body t1 enter; click t1Canvas/Button_A; wait 0.1; show Level1(Clone)", "Level1");
		Assert.Contains("Text_Time \"00:00\"", player.Output);
		Assert.Contains("HOLD LEFT OR RIGHT TO DRIVE", player.Output);
		Assert.Contains("Text_Time \"00:01\"", player.After("show Text_Time"));
		string level = player.After("show Level1(Clone)");
		Assert.DoesNotContain("t0", level);
		Assert.DoesNotContain("t1", level);
		Assert.Contains("t2", level);
		Assert.Contains("sound: PlayerStuntSound", player.Output);
	}

	[Fact]
	public void PauseFreezesTheRaceContinueResumesAndThePauseMenuLoadsItsTarget()
	{
		var player = new Player();
		player.Save("PlayerStar", 4);
		player.Play("wait 1; click Button_Pause; wait 0.1; show Canvas_GameUI(Clone); wait 2.4; click Button_Pause; wait 2; show PauseUI(Clone); show Text_Time; click Button_Continue; wait 1.6; show Text_Time; click Button_Pause; wait 0.6; click Button_Garage; wait 7; show", "Level3");
		// The text before the 2.4-second wait covers the first pause click and its show, which
		// must not contain the pause menu yet.
		Assert.DoesNotContain("PauseUI", player.Output.Substring(0, player.Output.IndexOf("> wait 2.4")));
		Assert.Contains("\nPauseUI(Clone)\n  PauseUIScale", player.Output);
		Assert.Contains("Text_Time \"00:00\"", player.Output);
		Assert.Contains("Text_Time \"00:01\"", player.After("show Text_Time"));
		Assert.Contains("Canvas_Truck(Clone)", player.After("show"));
		// The PlayerStar of 4 saved before the run appears as TruckStar in the garage.
		Assert.Contains("TruckStar \"4\"", player.After("show"));
		Assert.DoesNotContain("Canvas_GameUI", player.After("show"));
		player.Play("wait 4; click Button_Pause; wait 0.6; click Button_Restart; wait 7; show", "Level3");
		Assert.Contains("log: 15", player.Output);
		Assert.Contains("Level3(Clone)", player.After("show"));
		// Exactly one Canvas_GameUI(Clone) after Restart means the reload does not keep the old
		// HUD beside the new one.
		Assert.Equal(1, Player.Count(player.After("show"), "Canvas_GameUI(Clone)"));
	}
}

public class DecorationTests
{
	[Fact]
	public void DecorationsTurnWhereTheirViewsPutThem()
	{
		var player = new Player();
		player.Play("wait 4; press Button_Nitro; wait 0.5; show", "Level3");
		foreach (string turned in new[] { "Image_Arrow rot=(0, 0,", "ItemObj(Clone) #Item at (150, 3) rot=(0,", "Mark rot=(0, 0,", "RotateObj1 rot=(0, 0,", "RotateX rot=(0, 0,", "510 rot=(0,", "NOSBar #NOSBar (playing)" })
			Assert.Contains(turned, player.Output);
		// Level3 shows twenty scenery objects, none of them named Rock.
		Assert.Equal(20, Player.Count(player.Output, "Scenery\n"));
		Assert.DoesNotContain("Rock", player.Output);
		// With no scene given, Play uses Default, which opens on the menu.
		player.Play("wait 3; show Image_Light; click Button_Play; wait 6; show TruckShowPlane(Clone)");
		Assert.Contains("Image_Light rot=(0, 0,", player.Output);
		Assert.Contains("TruckShowPlane(Clone) rot=(0,", player.Output);
		Assert.Contains("Spot rot=(", player.Output);
	}
}
