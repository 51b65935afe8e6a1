/*
 * Drives the DemoJogo scene through scripted Play sessions and checks events during a wave: the
 * rage power tapped on the player, the spectators' healing potion, death and reload, pause, and
 * the first-wave hints. Each test wraps its Play in a using block, so the session is disposed when
 * the block ends. Input is sent as text commands to Do, assertions read the text Do returns after
 * show, and private fields are read through Play.Field.
 */
using UnityEngine;
using Xunit;

public class WaveEventsTests
{
	[Fact]
	public void FullRageTappedOnThePlayerKeepsHimWholeForItsTime ()
	{
		using (Play play = new Play("DemoJogo", "LiO=1", "BV=20.0", "WN=16")) {
			Assert.Contains("fill RageBar: 1.00", play.Do(Play.StartWave + "\nshow"));
			play.Do("tap Player");
			Assert.True(Play.Field<bool>(Play.Hero, "berserkTime"));
			Assert.Contains("WahShout", play.Do("show"));
			// Berserk still holds at 7.8 s and is gone by 8.2 s, which bounds its length in this
			// first setup.
			play.Do("wait 7.8");
			Assert.True(Play.Field<bool>(Play.Hero, "berserkTime"));
			Assert.Equal(50f, Play.Field<float>(Play.Hero, "currentHealth"));
			play.Do("wait 0.4");
			Assert.False(Play.Field<bool>(Play.Hero, "berserkTime"));
		}
		// This session passes BiO=1 instead of WN=16, and the bounds here are 13.8 and 14.2 s.
		using (Play play = new Play("DemoJogo", "LiO=1", "BV=20.0", "BiO=1")) {
			play.Do(Play.StartWave + "\ntap Player\nwait 13.8");
			Assert.True(Play.Field<bool>(Play.Hero, "berserkTime"));
			play.Do("wait 0.4");
			Assert.False(Play.Field<bool>(Play.Hero, "berserkTime"));
		}
	}

	[Fact]
	public void SpectatorsThrowAPotionThatHealsTheHurtPlayer ()
	{
		using (Play play = new Play("DemoJogo", "LiO=1")) {
			play.Do(Play.StartWave);
			// Polls in 0.1 s steps, at most 600 times (60 s of game time), until a potion clone
			// exists.
			for (int i = 0; i < 600 && play.Count("SpectatorPotion(Clone)") == 0; i++) play.Do("wait 0.1");
			GameObject pot = GameObject.Find("SpectatorPotion(Clone)");
			play.Do("wait 2.1");
			float hurt = Play.Field<float>(Play.Hero, "currentHealth");
			// Stops 0.2 units short of the potion along negative z.
			play.WalkTo(pot.transform.position + new Vector3(0, 0, -0.2f));
			// A destroyed Unity object compares as false, so this checks that the potion was
			// picked up.
			Assert.False(pot);
			Assert.True(Play.Field<float>(Play.Hero, "currentHealth") > hurt);
		}
	}

	[Fact]
	public void DeathShowsItsMessageThenTheSceneReloads ()
	{
		using (Play play = new Play("DemoJogo", "WN=16", "GA=30")) {
			play.Do(Play.StartWave);
			// Taps at most 900 times, stopping as soon as the static death flag is set.
			for (int i = 0; i < 900 && !Player.playerIsDead; i++) play.TapNear(Play.Hero.transform.position, 0, 0.5f);
			Assert.True(Player.playerIsDead);
			Assert.Contains("fill HealthBar: 0.00", play.Do("show"));
			Assert.Contains("DeathMessage: \"You died!\"", play.Do("wait 2.2\nshow"));
			play.Do("wait 5");
			Assert.False(Player.playerIsDead);
			// At 12.7 s after death, the reloaded scene shows the record and a full health bar.
			string screen = play.Do("wait 5.5\nshow");
			Assert.Contains("RecordValue: \"0-16\"", screen);
			Assert.Contains("HealthBar: 1.00", screen);
			Assert.Equal(30, GameManager.goldAmmount);
		}
	}

	[Fact]
	public void PauseStopsTimeAndDimsTheScreenUntilResumed ()
	{
		using (Play play = new Play("DemoJogo", "LiO=1")) {
			play.Do(Play.StartWave + "\nwait 2\npress PauseButton\nwait 0.5");
			Assert.Equal(0f, Time.timeScale);
			GameObject fade = GameObject.Find("FadeOut");
			Assert.Equal(0.5f, fade.renderer.material.color.a);
			Vector3 enemy = GameObject.Find("Enemy001Body").transform.position;
			Assert.Contains("ResumeButton", play.Do("wait 2\nshow"));
			// The enemy has not moved over the 2 s wait while timeScale is 0.
			Assert.Equal(enemy, GameObject.Find("Enemy001Body").transform.position);
			play.Do("press ResumeButton\nwait 0.5");
			Assert.Equal(1f, Time.timeScale);
			// The same fade object, found while paused, is now inactive.
			Assert.False(fade.active);
			Assert.NotEqual(enemy, GameObject.Find("Enemy001Body").transform.position);
		}
	}

	[Fact]
	public void FirstWaveHintsLastUntilThePlayerMovesAndStrikes ()
	{
		using (Play play = new Play("DemoJogo", "LiO=1", Play.Strong)) {
			play.Do(Play.StartWave + "\nwait 1.5");
			Assert.Equal(1, play.Count("HelpTap(Clone)"));
			GameObject hint = GameObject.Find("HelpTapAttack(Clone)");
			// The attack hint sits at the enemy body's parent, not at the body itself.
			Assert.Equal(GameObject.Find("Enemy001Body").transform.parent.position, hint.transform.position);
			play.TapNear(Play.Hero.transform.position, 0, 1);
			play.Do("wait 4.5");
			Assert.Equal(0, play.Count("HelpTap(Clone)"));
			play.Approach("Enemy001Body", 2.5f);
			GameManager manager = Play.Manager;
			// Takes the hint and spawn counts before the strike so the loop below can tell when a
			// new slime appears.
			int hints = play.Count("HelpTapAttack(Clone)"), spawned = Play.Field<int>(manager, "numberOfEnemiesSpawnedInTheWave");
			play.Do("tap Enemy001Body");
			Assert.True(Play.Field<bool>(manager, "helpAtkOk"));
			// The struck slime's hint goes with it, and the slime that takes its place comes without one.
			for (int i = 0; i < 50 && Play.Field<int>(manager, "numberOfEnemiesSpawnedInTheWave") == spawned; i++) play.Do("wait 0.1");
			Assert.Equal(hints - 1, play.Count("HelpTapAttack(Clone)"));
		}
	}
}
