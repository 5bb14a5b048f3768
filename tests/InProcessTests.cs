/*
 * Runs the game inside the test process, so tests can call game classes and read engine state
 * directly instead of only reading a transcript. Start points PlayerPrefs at a Player's prefs
 * file, sends everything the engine prints to a StringWriter and starts the named scene. Each test
 * then steps the game with Host.Run commands and asserts on prefs, scene objects and the captured
 * output.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Calls that other code makes into the game, and the paid answers only a test may give, run in this process.</summary>
public class InProcessTests
{
	/// <summary>
	/// Collects the engine's printed lines (log:, sound:, open url: and so on) for the output
	/// checks.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	void Start(string scene)
	{
		// PlayerPrefs reads this variable when it reloads, so it is set before Host.Start.
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", new Player().Prefs);
		Engine.Out = output;
		Host.Start(scene);
	}

	[Fact]
	public void SaveEncryptionRoundTripsAndMd5GivesTheHexDigest()
	{
		Start("Default");
		DataEncryption encryption = new GameObject("Save").AddComponent<DataEncryption>();
		// The text mixes digits, separators and non-ASCII letters, so the round trip covers more
		// than plain ASCII.
		string cipher = encryption.Encrypt("Level 12 | stars 3 | ünïcode");
		Assert.NotEqual("Level 12 | stars 3 | ünïcode", cipher);
		Assert.Equal("Level 12 | stars 3 | ünïcode", encryption.Decrypt(cipher));
		encryption.SaveMyPrefs("Progress", "31 levels");
		// SaveMyPrefs must not store the plain value, yet LoadMyPrefs must give it back unchanged.
		Assert.NotEqual("31 levels", PlayerPrefs.GetString("Progress"));
		Assert.Equal("31 levels", encryption.LoadMyPrefs("Progress"));
		Assert.Equal("900150983cd24fb0d6963f7d28e17f72", MD5Test.Md5Sum("abc"));
		Assert.Equal("d41d8cd98f00b204e9800998ecf8427e", MD5Test.Md5Sum(""));
	}

	[Fact]
	public void APaidPackCreditsItsStarsAndItemsAndPackThreeStoresAds()
	{
		Start("Default");
		foreach (string command in new[] { "wait 3", "click Button_Play", "wait 6", "click Button_OpenShop" }) Host.Run(command);
		// Completing item 1 must give 30 stars and 60 items. Item 2 then raises the item count
		// from 60 to 180 (plus 120) and sets Ads to 1.
		Unibiller.CompletePurchase(Unibiller.AllPurchasableItems[1]);
		Assert.Equal(30, PlayerPrefs.GetInt("PlayerStar"));
		Assert.Equal(60, PlayerPrefs.GetInt("PlayerItem"));
		// The open garage's star label must update at once, not only the saved pref.
		Assert.Equal("30", GameObject.Find("TruckStar").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal(0, PlayerPrefs.GetInt("Ads"));
		Unibiller.CompletePurchase(Unibiller.AllPurchasableItems[2]);
		Assert.Equal(1, PlayerPrefs.GetInt("Ads"));
		Assert.Equal(180, PlayerPrefs.GetInt("PlayerItem"));
	}

	[Fact]
	public void AdControlGivesItsIdsAndAnAmazonBuildUsesTheAmazonAddressAndHides()
	{
		Start("Default");
		Host.Run("wait 3");
		Assert.Equal("ca-app-pub-0000000000000000/0000000000", AdControl.Instance.GetPlatformID());
		Assert.Equal("supersonic-app-key", AdControl.Instance.GetSuperSonicID());
		Assert.Equal("cross-promo-android", AdControl.Instance.GetCrossID());
		// Setting the flag switches GetPlatformID to a different key and changes the address that
		// Button_OtherGames opens.
		AdControl.Instance.IsAmazonBuild = true;
		Assert.Equal("amazon-app-key", AdControl.Instance.GetPlatformID());
		Host.Run("click Button_OtherGames");
		Assert.Contains("open url: amzn://apps/android?p=com.example.acesoftheskyairrace3d&showAll=1", output.ToString());
		Host.Run("click Button_Play");
		Host.Run("wait 6");
		Host.Run("click Button_TruckBack");
		Host.Run("wait 6");
		// After the trip to the garage and back, the other-games button is gone while Play is
		// still present.
		Assert.Null(GameObject.Find("Button_OtherGames"));
		Assert.NotNull(GameObject.Find("Button_Play"));
	}

	[Fact]
	public void TheChallengeStartStreamsTheEndlessPiecesOnceThePlayerPasses()
	{
		Start("ExtraLevel");
		Host.Run("wait 0.1");
		MEInst piece = MEInst.Instance;
		// The width is looked up in MainData's challengePrefabX by piece number minus one; it is
		// where the next piece must start.
		float width = Resources.Load<GameObject>("MainData").GetComponent<MainData>().challengePrefabX[piece.p - 1];
		Vector3 at = piece.transform.position;
		// Moving T0(Clone) 2 units past the piece's origin must bring in a new MEInst placed
		// within 0.01 of at.x + width.
		Host.Run("move T0(Clone) " + (at.x + 2) + " 1");
		Host.Run("wait 0.1");
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<MEInst>(), m => m.inited && m != piece && Math.Abs(m.transform.position.x - (at.x + width)) < 0.01f);
		// After a jump to x = 500, every loaded road piece must end at or past 500, at least one
		// MEInst must end beyond it, and no error may be printed.
		Host.Run("move T0(Clone) 500 1");
		Host.Run("wait 1");
		Assert.DoesNotContain("error", output.ToString());
		Assert.All(UnityEngine.Object.FindObjectOfType<RoadCtrl>().loadedRoad, road => Assert.True(road.transform.FindChild("End").position.x >= 500));
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<MEInst>(), m => m.transform.FindChild("End").position.x > 500);
	}

	[Fact]
	public void AChallengeSpinOverAClickedMarkerAddsFiveSecondsAndAPassedMarkerCostsNothing()
	{
		Start("ExtraLevel");
		// Waits past the start, ends the RF and RB contacts with the ground piece, drives to x =
		// 20 and waits 0.2 s so a marker exists.
		foreach (string command in new[] { "wait 3.5", "contact RF m8-e1(Clone) exit", "contact RB m8-e1(Clone) exit", "move T0(Clone) 20 3", "wait 0.2" }) Host.Run(command);
		StuntPointCtrl marker = UnityEngine.Object.FindObjectOfType<StuntPointCtrl>();
		float time = GameUIScript.Instance.PlayerTimeNum;
		Host.Run("click " + marker.name);
		// Picks the button that matches the marker's flags in order R, L, F, falling back to B
		// when none is set.
		Host.Run("click Button_" + (marker.R ? "C" : marker.L ? "A" : marker.F ? "D" : "B"));
		Host.Run("wait 0.7");
		// A range rather than exactly 5 leaves room for the time that passes during the 0.7 s
		// wait.
		Assert.InRange(GameUIScript.Instance.PlayerTimeNum - time, 4, 5);
		Host.Run("move T0(Clone) 300 1");
		Host.Run("wait 0.5");
		// A destroyed Unity object tests as false, so this checks that the marker was removed once
		// the truck passed it.
		Assert.False(marker);
		Assert.DoesNotContain("error", output.ToString());
		Assert.False(GameUIScript.Instance.GameFailed);
	}

	[Fact]
	public void ATruckOnItsHeadForOverEightTenthsOfASecondIsTurnedBack()
	{
		Start("Level4");
		Host.Run("wait 3.5");
		GameObject truck = GameObject.FindGameObjectWithTag("Player");
		// Turns the truck upside down before the head contact begins.
		truck.transform.rotation = Quaternion.Euler(0, 0, 180);
		Host.Run("contact head PartsRoad1(Clone) enter");
		// Forty stays of 0.02 s add up to 0.8 s, which must not yet turn the truck. The 41st stay,
		// at 0.82 s, must start the turn with an angular velocity of 30 to 36 in either direction
		// and reset TurnOverTime.
		for (int i = 0; i < 40; i++) { Host.Run("contact head PartsRoad1(Clone) stay"); Host.Run("wait 0.02"); }
		Assert.Equal(0, truck.GetComponent<Rigidbody2D>().angularVelocity);
		Host.Run("contact head PartsRoad1(Clone) stay");
		Host.Run("wait 0.02");
		Assert.InRange(Math.Abs(truck.GetComponent<Rigidbody2D>().angularVelocity), 30, 36);
		Assert.Equal(0, BodyOnCollision.Instance.TurnOverTime);
	}
}
