/*
 * Plays survival and the story's last wave with the Strong sword. Play.Fight strikes nearby
 * enemies until a boss or a scene appears.
 */
using UnityEngine;
using Xunit;

public class SurvivalTests
{
	[Fact]
	public void SurvivalRaisesTheBossTierAndKeepsTheBestCountAtDeath ()
	{
		using (Play play = new Play("DemoJogo", "SiO=1", "LiO=1", "NoB=1", Play.Strong)) {
			play.Do("wait 5.5\npress StoryToSurvival\nwait 0.5\npress PlayTheGame\nwait 4");
			Assert.Equal(1, play.Count("Boss01(Clone)"));
			play.Do("wait 3");
			Assert.True(play.Count("Enemy001(Clone)") + play.Count("Enemy002(Clone)") > 0);
			// Fight gives up after 60 s. When Boss02 appears, the label counts 1 Boss.
			Assert.True(play.Fight(() => play.Count("Boss02(Clone)") == 1, 60));
			Coin coin = GameObject.Find("Coin(Clone)").GetComponent<Coin>();
			Assert.Contains("WaveLabel: \"1 Boss\"", play.Do("wait 0.6\nshow"));
			Assert.Equal(100, coin.coinValue);
			Assert.True(play.Fight(() => play.Count("Boss03(Clone)") == 1, 90));
			Assert.Contains("WaveLabel: \"2 Bosses\"", play.Do("wait 0.6\nshow"));
			for (int i = 0; i < 1200 && !Player.playerIsDead; i++) play.Do("wait 0.1");
			Assert.True(Player.playerIsDead);
			string saved = play.Do("prefs");
			// The best count, 2, is saved over the starting NoB=1.
			Assert.Contains("NoB = 2", saved);
			Assert.Contains("GA = " + GameManager.goldAmmount, saved);
		}
	}

	[Fact]
	public void ClearingWaveTwentyFiveLoopsTheStoryAndShowsTheEnding ()
	{
		using (Play play = new Play("DemoJogo", "LiO=1", "WN=25", "AVL22=2", Play.Strong)) {
			play.Do("wait 5.5\npress PlayTheGame\nwait 4");
			Assert.True(play.Fight(() => play.Scene == "Final", 200));
			string saved = play.Do("prefs");
			Assert.Contains("N0 = 1", saved);
			Assert.Contains("WN = 1", saved);
			Assert.Contains("AiU09 = 1", saved);
			Assert.Contains("AiU22 = 1", saved);
			// The Final scene runs 1 + 1 + 5 × 5.5 + 3.8 + 0.4 = 33.7 s before Credits, which fits
			// within this 34 s wait.
			play.Do("wait 34");
			Assert.Equal("Credits", play.Scene);
		}
	}
}
