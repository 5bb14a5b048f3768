/*
 * Plays scripted runs from the main menu and checks the printed transcript: the show dumps and the
 * sound:, log: and open url: lines. Each test starts with Menu, which waits out the start, then
 * presses menu buttons and reads the dumps. Some runs are followed by further runs from the menu
 * whose checks depend on the prefs the earlier run saved. One test also starts an ad server
 * process on a free local port and passes its address to the run.
 */
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

public class MenuTests
{
	const string Menu = "wait 3; ";

	[Fact]
	public void AMenuMoveShowsTheLoadingImageSwapsTheViewAndTheImageEndsAndADoublePressLoadsOnce()
	{
		var player = new Player();
		// Play is pressed twice in a row. A single "log: 1" line and a single Canvas_Truck(Clone)
		// after loading show that the second press started no second load.
		player.Play(Menu + "click Button_Play; click Button_Play; wait 1; show Image_LoadingBG(Clone); wait 6; show");
		// One second in, the loading image is still listed together with Image_LoadingRound.
		Assert.Contains("Image_LoadingRound", player.After("show Image_LoadingBG(Clone)"));
		string after = player.After("show");
		Assert.Equal(1, Player.Count(after, "Canvas_Truck(Clone)"));
		Assert.DoesNotContain("Canvas_Play(Clone)", after);
		Assert.DoesNotContain("Image_LoadingBG", after);
		Assert.Equal(1, Player.Count(player.Output, "log: 1\n"));
	}

	[Fact]
	public void RankingShowsOneRowPerRealEntryAndCloses()
	{
		var player = new Player();
		// S1 and S2 are both seeded, but only the S1 entry may appear as a row; S2 holds Player 0.
		player.Save("S1", "Bob 12345", "S2", "Player 0");
		player.Play(Menu + "click Button_Ranking; wait 1; show Panel_RankData; click Button_Close; wait 1; show");
		string rows = player.After("show Panel_RankData");
		Assert.Contains("Text_Name(Clone) \"Bob\"", rows);
		Assert.Contains("Text_Score(Clone) \"12345\"", rows);
		Assert.Contains("Text_Time(Clone) \"02:03\"", rows);
		Assert.Equal(1, Player.Count(rows, "Text_Name(Clone)"));
		Assert.DoesNotContain("Image_Ranking", player.After("show"));
	}

	[Fact]
	public void SettingsShowTheSavedStateAndAToggleSurvivesANewStart()
	{
		var player = new Player();
		// The BGM toggle is pressed once here, and later runs read the result back from the saved
		// prefs.
		player.Play(Menu + "click Button_Setting; wait 1; click Button_BGM; show Image_SettingWindow; click Button_Close; wait 1; show");
		Assert.Contains("Button_BGM [button]", player.After("show Image_SettingWindow"));
		Assert.DoesNotContain("Image_Setting", player.After("show"));
		// This run opens the settings without touching them, so what it shows comes from the prefs
		// saved by the first run.
		player.Play(Menu + "click Button_Setting; wait 1; show Image_SettingWindow");
		Assert.Contains("playlist: Cover (silent)", player.Output);
		Assert.Contains("Button_BGM [button]", player.Output);
		Assert.Contains("Button_SE [image alpha=0] [button]", player.Output);
		// Both toggles are pressed again, and the prefs dump must then hold MusicVolume 1 and
		// MixerVolume 0.
		player.Play(Menu + "click Button_Setting; wait 1; click Button_BGM; click Button_SE; show Image_SettingWindow; prefs");
		Assert.Contains("Button_BGM [image alpha=0] [button]", player.Output);
		Assert.Contains("MusicVolume = 1\n", player.Output);
		Assert.Contains("MixerVolume = 0\n", player.Output);
		player.Play(Menu + "click Button_Challenge");
		// With sound turned off, the locked challenge's error sound is printed marked silent.
		Assert.Contains("sound: Erro (silent)", player.Output);
	}

	[Fact]
	public void HowToPlayOpensAndCloses()
	{
		var player = new Player();
		player.Play(Menu + "click Button_How; wait 1; show Image_How(Clone); click Button_Close; wait 1; show");
		Assert.Contains("Text_How", player.After("show Image_How(Clone)"));
		Assert.DoesNotContain("Image_How", player.After("show"));
	}

	[Fact]
	public void ALockedChallengeShowsItsMessageOnceAndTheModeUnlockOpensIt()
	{
		var player = new Player();
		// The second press comes 0.5 s after the first, while the lock message is still up, and
		// only one error sound may play. ModeLock_Button then unlocks the mode, and the prefs must
		// show ChallengeMode 0 and PlayerStar 1.
		player.Play(Menu + "click Button_Challenge; wait 0.5; click Button_Challenge; show Image_LockShow; wait 3; show; click ModeLock_Button; wait 2; prefs");
		Assert.Equal(1, Player.Count(player.Output, "sound: Erro"));
		Assert.DoesNotContain("(hidden)", player.After("show Image_LockShow").Split('\n')[1]);
		Assert.Contains("Canvas_Play(Clone)", player.After("show"));
		Assert.DoesNotContain("log: 10", player.Output);
		Assert.Contains("ChallengeMode = 0\n", player.Output);
		Assert.Contains("PlayerStar = 1\n", player.Output);
		// A new run must no longer list ModeLock_Button and must reach the challenge garage,
		// Canvas_TruckC(Clone).
		player.Play(Menu + "show Canvas_Play(Clone); click Button_Challenge; wait 6; show");
		Assert.DoesNotContain("ModeLock_Button", player.After("show Canvas_Play(Clone)"));
		Assert.Contains("Canvas_TruckC(Clone)", player.After("show"));
	}

	[Fact]
	public void MoreGamesAndFacebookOpenTheirAddresses()
	{
		var player = new Player();
		player.Play(Menu + "click Button_MoreGames; click Button_Facebook; click Button_OtherGames");
		Assert.Contains("open url: https://play.google.com/store/apps/developer?id=WelbeVel", player.Output);
		Assert.Contains("open url: https://www.facebook.com/WelbeVel", player.Output);
		Assert.Contains("open url: market://search?q=ExampleStudio", player.Output);
	}

	[Fact]
	public void TheHouseAdShowsTheServersBannerAndAClickOpensItsLink()
	{
		// Binding port 0 makes the system choose a free port. The listener is stopped at once so
		// the ad server can bind that port.
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		var start = new ProcessStartInfo("dotnet", Path.Combine(System.AppContext.BaseDirectory, "AdServer.dll") + " " + port) { RedirectStandardOutput = true };
		using (Process server = Process.Start(start))
		{
			// Blocks until the server prints its first line, so the game makes no request before
			// the server is up.
			server.StandardOutput.ReadLine();
			var player = new Player();
			// The third argument hands the server address to the run. The press must give the
			// pressed look, alpha 0.8 and 1.1 times the 150x125 size (165x137.5), before the click
			// opens the ad's link.
			player.Play(Menu + "show HouseAd; press HouseAd; show HouseAd; release HouseAd; show HouseAd; click HouseAd; wait 6", "Default", "http://127.0.0.1:" + port);
			// The server is killed before its output is read, since ReadToEnd only returns once
			// the stream closes.
			server.Kill();
			string log = server.StandardOutput.ReadToEnd();
			Assert.Contains("HouseAd size=150x125 [button]", player.After("show HouseAd"));
			Assert.Contains("HouseAd [image alpha=0.8] size=165x137.5 [button]", player.Output);
			Assert.Contains("open url: market://details?id=com.example.stunttrucks", player.Output);
			// The server's log must record the banner request by its full address.
			Assert.Contains("GET http://mads.example/banner2.png", log);
		}
	}
}
