/*
 * Runs the closing scenes on the timers they keep. The loading screen hands over to DemoJogo, and
 * the Final scene shows six captions 5.5 s apart and then gives way to Credits. Credits reveal
 * their stages and then return to BadMinions.
 */
using Xunit;

public class EndingTests
{
	[Fact]
	public void LoadingScreenLoadsTheGame ()
	{
		using (Play play = new Play("LoadingScreen")) {
			play.Do("wait 0.1");
			Assert.Equal("DemoJogo", play.Scene);
		}
	}

	[Fact]
	public void EndingShowsItsCaptionsInOrderThenTheCredits ()
	{
		using (Play play = new Play("Final")) {
			string[] captions = { "You may have defeated us...", "But we will rise again!", "Stronger than ever!",
				"Be prepared for more of us!", "We will have no mercy", "Welcome to Hell !!!" };
			Assert.DoesNotContain("TextLabel", play.Do("wait 1\nshow"));
			play.Do("wait 1");
			for (int i = 0; i < captions.Length; i++) {
				// The first caption is read straight away, and each later one 5.5 s after the one
				// before.
				Assert.Contains("\"" + captions[i] + "\"", play.Do((i > 0 ? "wait 5.5\n" : "") + "show"));
			}
			play.Do("wait 3.8");
			Assert.Equal("Final", play.Scene);
			play.Do("wait 0.4");
			Assert.Equal("Credits", play.Scene);
		}
	}

	[Fact]
	public void CreditsRevealTheirStagesThenTheLogo ()
	{
		using (Play play = new Play("Credits")) {
			// Adding up the waits, the stages are checked at 9, 21, 31, 41, 77 and 88 s, and
			// BadMinions follows at 91 s.
			string art = play.Do("wait 9\nshow");
			Assert.Contains("ArtLabel6", art);
			Assert.DoesNotContain("ProgrammingLabel0", art);
			Assert.Contains("\"Programming\"", play.Do("wait 12\nshow"));
			Assert.Contains("\"Music\"", play.Do("wait 10\nshow"));
			Assert.Contains("\"Special Thanks\"", play.Do("wait 10\nshow"));
			string beta = play.Do("wait 36\nshow");
			Assert.Contains("\"Beta Testers\"", beta);
			Assert.Contains("BetaTestersLabel1Names", beta);
			Assert.Contains("\"Thank you for playing!\"", play.Do("wait 11\nshow"));
			play.Do("wait 3");
			Assert.Equal("BadMinions", play.Scene);
		}
	}
}
