/*
 * Exercises the DemoJogo play screen after its opening glide: the record panel and its wave
 * arrows, the swipe to the shop and back, the achievements window, the survival switch, the
 * language popup, the music and the exit button. Each test reads the screen through show and the
 * saved values through prefs. The survival test runs twice, each time on a new Play with its own
 * saved values.
 */
using UnityEngine;
using Xunit;

public class PlayScreenTests
{
	[Fact]
	public void PlayPanelOpensAfterTheGlideAndASwipeGoesToTheShop ()
	{
		using (Play play = new Play("DemoJogo")) {
			// The panel is still hidden at 4.8 s and is shown by 5.3 s.
			Assert.DoesNotContain("RecordType", play.Do("wait 4.8\nshow"));
			string screen = play.Do("wait 0.5\nshow");
			Assert.Contains("label RecordType: \"Wave\"", screen);
			Assert.Contains("label RecordValue: \"0-1\"", screen);
			Assert.DoesNotContain("NextWave", screen);
			Assert.Contains("WahSprite", play.Do("tap WahSign\nshow"));
			Assert.Contains("fill SlideHint: 1.00", play.Do("wait 3\nshow"));
			screen = play.Do("swipe\nwait 1.5\nshow");
			Assert.Contains("Sign ShopSign4", screen);
			Assert.Contains("PotionHintHand", screen);
			Assert.DoesNotContain("RecordType", screen);
			// A second swipe glides back from the shop to the record panel.
			Assert.Contains("RecordType", play.Do("swipe\nwait 1.5\nshow"));
		}
	}

	[Fact]
	public void TheFairyInSmoothModeGoesOnPastEachPosition ()
	{
		using (Play play = new Play("DemoJogo")) {
			Achievs fairy = play.Get<Achievs>("Fairy");
			fairy.smoothMove = true;
			bool reached = false;
			// Waits up to 6 s, in steps of 0.1 s, for the fairy to come within 0.05 of its third
			// position.
			for (int i = 0; i < 60 && !reached; i++) {
				play.Do("wait 0.1");
				reached = Vector3.Distance(fairy.transform.position, fairy.positions[2].transform.position) < 0.05f;
			}
			Assert.True(reached);
		}
	}

	[Fact]
	public void WaveArrowsStayBetweenOneAndTheFurthestWave ()
	{
		using (Play play = new Play("DemoJogo", "WN=3", "N0=1")) {
			// With WN=3, the arrows hold the number after the dash between 1 and 3: three presses
			// of BackWave stop at 1, and three of NextWave stop at 3.
			Assert.Contains("\"1-1\"", play.Do("wait 5.5\npress BackWave\npress BackWave\npress BackWave\nshow"));
			Assert.Contains("\"1-3\"", play.Do("press NextWave\npress NextWave\npress NextWave\nshow"));
		}
	}

	[Fact]
	public void AchievementsWindowGrantsTheFirstAndClosingClearsTheNotice ()
	{
		using (Play play = new Play("DemoJogo", "NewAchievs=1", "AVL24=250")) {
			Assert.DoesNotContain("CloseAchievWindow", play.Do("wait 1\nshow"));
			Assert.Contains("New achievement!", play.Do("wait 4.5\nshow"));
			string screen = play.Do("tap AchievementsSign\nshow");
			Assert.Contains("\"Shhh!!! It's a Secret!\"", screen);
			Assert.Contains("AchievProgress: \"Completed\"", screen);
			// BackAchiev from the opening page reaches 25 / 25, and NextAchiev from there wraps
			// round to 1 / 25.
			screen = play.Do("press BackAchiev\nshow");
			Assert.Contains("\"25 / 25\"", screen);
			// The progress shows the saved AVL24=250 out of 10000.
			Assert.Contains("AchievProgress: \"250 / 10000\"", screen);
			Assert.Contains("\"1 / 25\"", play.Do("press NextAchiev\nshow"));
			screen = play.Do("press NextAchiev\nshow");
			Assert.Contains("\"Swordmaster\"", screen);
			Assert.Contains("AchievProgress: \"1 / 3\"", screen);
			Assert.Contains("NewAchievs = 0", play.Do("press CloseAchievWindow\nwait 0.3\nprefs"));
			// After leaving for the shop and coming back, the notice stays gone.
			Assert.DoesNotContain("New achievement!", play.Do("swipe\nwait 1.5\nswipe\nwait 1.5\nshow"));
		}
	}

	[Fact]
	public void SurvivalSwitchWaitsUntilSurvivalIsBought ()
	{
		using (Play play = new Play("DemoJogo", "NoB=4")) {
			Assert.Contains("\"Wave\"", play.Do("wait 5.5\npress StoryToSurvival\nwait 0.5\nshow"));
			// Without SiO=1 the switch is ignored: the label stays Wave and gameMode stays 0.
			Assert.Equal(0, GameManager.gameMode);
		}
		using (Play play = new Play("DemoJogo", "SiO=1", "NoB=4")) {
			string screen = play.Do("wait 5.5\npress StoryToSurvival\nwait 0.5\nshow");
			Assert.Contains("RecordType: \"Bosses\"", screen);
			// Once in survival, the record shows the saved NoB=4.
			Assert.Contains("RecordValue: \"4\"", screen);
			Assert.Equal(1, GameManager.gameMode);
			Assert.Contains("SurvMode = 1", play.Do("prefs"));
			Assert.Contains("\"Wave\"", play.Do("press SurvivalToStory\nwait 0.5\nshow"));
			Assert.Equal(0, GameManager.gameMode);
		}
	}

	[Fact]
	public void LanguagePopupSetsTheCurrentLanguage ()
	{
		using (Play play = new Play("DemoJogo")) {
			play.Do("wait 5.5");
			Assert.Equal(new[] { "English", "Portuguese", "French" }, play.Get<UIPopupList>("LanguagePopup").items);
			Assert.Contains("popup LanguagePopup: French", play.Do("select LanguagePopup French\nshow"));
			Assert.Equal("French", Localization.instance.currentLanguage);
		}
	}

	[Fact]
	public void MusicFollowsTheViewAndStopsWithTheSound ()
	{
		using (Play play = new Play("DemoJogo")) {
			Assert.Contains("music: Music0 (volume 0.25)", play.Do("wait 5.5\nshow"));
			// 0.6 s into the swipe the volume has reached 0, and a second later Music3 plays at
			// 0.25.
			Assert.Contains("(volume 0.00)", play.Do("swipe\nwait 0.6\nshow"));
			Assert.Contains("music: Music3 (volume 0.25)", play.Do("wait 1\nshow"));
			// Pressing SoundOnButton in the shop stops the music. It stays stopped back on the
			// play screen until SoundOffButton brings Music0 back. Play.Start sets soundIsActive
			// to true, so every run begins with sound.
			Assert.Contains("music: none", play.Do("swipe\nwait 1.5\npress SoundOnButton\nshow"));
			Assert.Contains("music: none", play.Do("swipe\nwait 1.5\nshow"));
			Assert.Contains("music: Music0", play.Do("swipe\nwait 1.5\npress SoundOffButton\nshow"));
		}
	}

	[Fact]
	public void ExitEndsTheProgram ()
	{
		using (Play play = new Play("DemoJogo")) {
			play.Do("wait 5.5\npress ExitTheGame");
			Assert.True(play.Host.QuitRequested);
		}
	}
}
