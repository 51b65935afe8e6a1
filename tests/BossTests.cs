/*
 * Plays the DemoJogo scene through the Play harness, setting preference strings and sending script
 * commands, and checks boss waves. A boss wave must show its label, spawn one boss, finish once it
 * dies and pay out a coin. Each of the five bosses must also show one of its attacks.
 */
using System;
using UnityEngine;
using Xunit;

public class BossTests
{
	[Fact]
	public void BossWaveEndsOnceTheBossAndItsMinionsAreDead ()
	{
		using (Play play = new Play("DemoJogo", "LiO=1", "WN=5", Play.Strong)) {
			Assert.Contains("WaveLabel: \"Boss Wave !\"", play.Do(Play.StartWave + "\nshow"));
			play.Do("wait 2.5");
			// After 2.5 of waiting, exactly one Boss01 clone must be present.
			Assert.Equal(1, play.Count("Boss01(Clone)"));
			Assert.True(play.Fight(() => play.Count("Boss01(Clone)") == 0, 60));
			Assert.True(Play.Field<bool>(Play.Manager, "finishBossWave"));
			// Coin and CoinSound clones together must number exactly one, so the drop is counted
			// in either form.
			Assert.Equal(1, play.Count("Coin(Clone)") + play.Count("CoinSound(Clone)"));
			Assert.True(play.Fight(() => play.Do("prefs").Contains("WN = 6"), 60));
		}
	}

	/// <summary>
	/// True only when an object of that name exists and its AudioSource holds a lastOneShot.
	/// </summary>
	static bool Played (string sound)
	{
		GameObject go = GameObject.Find(sound);
		return go != null && go.GetComponent<AudioSource>().lastOneShot != null;
	}

	[Fact]
	public void EachBossAttacksThroughItsScript ()
	{
		// Whichever of its two attacks a boss chooses, its script's handler leaves a mark.
		Func<Play, bool>[] attacked = {
			play => play.Count("VomitPlane(Clone)") > 0 || Played("Boss01AttackSound"),
			play => play.Count("BrokenFloorPlane(Clone)") > 0 || Played("Boss02Attack1Sound"),
			play => GameObject.Find("Boss03Attack2") != null || Played("Boss03AttackSound"),
			play => (GameObject.Find("Boss04Trail") != null && GameObject.Find("Boss04Trail").GetComponent<TrailRenderer>().enabled) || Played("Boss04AttackSound"),
			play => play.Count("Fireball(Clone)") > 0 || play.Count("HellParticle(Clone)") > 0
		};
		// Bosses 1 to 5 are met on waves 5, 10, 15, 20 and 25, from WN = boss * 5, and each boss
		// gets a fresh Play.
		for (int boss = 1; boss <= 5; boss++) {
			using (Play play = new Play("DemoJogo", "LiO=1", "WN=" + boss * 5)) {
				play.Do(Play.StartWave + "\nwait 2.5");
				Assert.Equal(1, play.Count("Boss0" + boss + "(Clone)"));
				// Its second attack's trigger is off until that attack, and the Demon has none.
				Assert.Null(GameObject.Find("Boss0" + boss + "Attack2"));
				bool seen = false;
				// Polls in steps of 0.1, at most 600 times, and stops early once the attack's mark
				// is seen or the player has died. The assertion names the boss that failed.
				for (int i = 0; i < 600 && !seen && !Player.playerIsDead; i++) {
					play.Do("wait 0.1");
					seen = attacked[boss - 1](play);
				}
				Assert.True(seen, "boss " + boss);
			}
		}
	}
}
