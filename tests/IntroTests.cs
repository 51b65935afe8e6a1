/*
 * Checks the timing and input of the opening scenes. BadMinions gives way to Intro between 5.8 and
 * 6.2 s, Intro's captions arrive on schedule before LoadingScreen, and tilt and taps drive the
 * camera and the skip.
 */
using UnityEngine;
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
			Assert.Contains("\"Programming / Alex Doe\"", play.Do("wait 15\nshow"));
			Assert.Contains("\"Music / Sam Roe\"", play.Do("wait 18\nshow"));
			Assert.Contains("\"Special Thanks / Jamie Poe\"", play.Do("wait 7\nshow"));
			play.Do("wait 6.8");
			// After 46.8 s, the sum of the waits so far, the switch is allowed up to 12 frames of
			// 0.034 s to happen.
			for (int frame = 0; frame < 12 && play.Scene == "Intro"; frame++) play.Do("wait 0.034");
			Assert.Equal("LoadingScreen", play.Scene);
		}
	}

	[Fact]
	public void TiltMovesTheCameraAndTwoTapsWithinASecondSkipTheIntro ()
	{
		using (Play play = new Play("Intro")) {
			Transform cam = UnityEngine.Camera.main.transform;
			play.Do("wait 1");
			Assert.Equal(0f, cam.localPosition.x);
			Assert.Equal(-150f, cam.localPosition.z);
			play.Do("tilt -1 0.5\nwait 1");
			Assert.Equal(-25f, cam.localPosition.x);
			Assert.Equal(150f, cam.localPosition.z);
			// The second tap comes 1.2 s after the first, which is too late to skip. The third
			// follows at once and does skip.
			play.Do("tilt 0 0\nwait 2\ntap 0 0\nwait 1.2\ntap 0 0");
			Assert.Equal("Intro", play.Scene);
			play.Do("tap 0 0");
			Assert.Equal("LoadingScreen", play.Scene);
		}
	}
}
