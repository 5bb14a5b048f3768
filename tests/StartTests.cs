/*
 * Checks the first start against a new save file, then edits that file and confirms that a second
 * start prints the edited value rather than seeding it again.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstStartSeedsTheSaveAndShowsTheMenuAndASecondStartKeepsIt()
	{
		var player = new Player();
		string first = player.Play("wait 3; show; prefs");
		Assert.Contains("Canvas_Play(Clone)", first);
		Assert.Contains("  Button_Play [button]", first);
		Assert.Contains("playlist: Cover", first);
		foreach (string seeded in new[] { "Truck0 = 0", "Truck1 = 1", "Truck3 = 1", "Level1 = 0", "Level2 = 1", "Level31Star = 0", "Level31Item1 = 1", "ChallengeMode = 1", "S1 = Player 0", "S10 = Player 0", "PlayerStar = 0" })
			Assert.Contains(seeded + "\n", first);
		Assert.DoesNotContain("error", first);
		// The replacement only matches if the save is written with a space after each colon.
		System.IO.File.WriteAllText(player.Prefs, System.IO.File.ReadAllText(player.Prefs).Replace("\"Truck1\": 1", "\"Truck1\": 0"));
		Assert.Contains("Truck1 = 0\n", player.Play("wait 1; prefs"));
	}
}
