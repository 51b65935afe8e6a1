using Xunit;

public class IntroTests
{
	[Fact]
	public void LogoGivesWayToIntroAfterSixSeconds ()
	{
		using (Play play = new Play("BadMinions")) {
			play.Do("wait 5.8");
			Assert.Equal("BadMinions", play.Scene);
			play.Do("wait 0.4");
			Assert.Equal("Intro", play.Scene);
		}
	}

	[Fact]
	public void IntroCaptionsFollowTheStoryThenLoadingScreenComes ()
	{
		using (Play play = new Play("Intro")) {
			Assert.Contains("\"Art / Jane Doe\"", play.Do("wait 3\nshow"));
			Assert.Contains("\"Programming / Alex Doe\"", play.Do("wait 12\nshow"));
			Assert.Contains("\"Music / Sam Roe\"", play.Do("wait 18\nshow"));
			Assert.Contains("\"Special Thanks / Jamie Poe\"", play.Do("wait 7\nshow"));
			play.Do("wait 6.8");
			for (int frame = 0; frame < 12 && play.Scene == "Intro"; frame++) play.Do("wait 0.034");
			Assert.Equal("LoadingScreen", play.Scene);
		}
	}

	[Fact]
	public void TwoTapsWithinASecondSkipTheIntro ()
	{
		using (Play play = new Play("Intro")) {
			play.Do("wait 2\ntap 0 0\nwait 1.2\ntap 0 0");
			Assert.Equal("Intro", play.Scene);
			play.Do("tap 0 0");
			Assert.Equal("LoadingScreen", play.Scene);
		}
	}
}
