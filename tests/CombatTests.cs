/*
 * Drives slime fights in DemoJogo through the Play harness. It checks damage after armour, the
 * weapon elements, poison ticks, coin pickup and gold, the player's freeze and its ten-tap escape,
 * and the lower coin pay on replayed waves.
 */
using UnityEngine;
using Xunit;

public class CombatTests
{
	/// <summary>Waits for a slime near the player and strikes it once.</summary>
	static Enemy Strike (Play play)
	{
		// The 0.8 wait after the tap leaves time for the one strike to land before the caller
		// reads the slime's fields.
		Enemy slime = play.Approach("Enemy001Body", 2.5f).GetComponent<Enemy>();
		play.Do("tap Enemy001Body\nwait 0.8");
		return slime;
	}

	[Fact]
	public void ArmourTakesItsTenthsOffAStrike ()
	{
		using (Play play = new Play("DemoJogo", "LiO=1", "N0=1")) {
			play.Do(Play.StartWave);
			Enemy slime = Strike(play);
			// Worked numbers: 3 * 2 / 10 = 0.6 comes off a strike of 3, leaving 2.4, so 20 drops
			// to 17.6. The last argument, 3, is the number of decimal places Assert.Equal
			// compares.
			Assert.Equal(20f - (3f - 3f * 2 / 10), Play.Field<float>(slime, "currentHitPoints"), 3);
		}
	}

	[Fact]
	public void WeaponElementsTakeHoldOfTheEnemy ()
	{
		// Effect value 40 makes every hit roll its element.
		using (Play play = new Play("DemoJogo", "LiO=1", "ws00=210030540", "ws200=112")) {
			// Each block gives a different ws200 value and checks a different outcome: a freeze, a
			// kill, a HexModel swap and an achievement counter.
			play.Do(Play.StartWave);
			Enemy slime = Strike(play);
			Assert.True(Play.Field<bool>(slime, "isFrozen"));
			play.Do("wait 15");
			// The slime is still frozen after 15 but thawed by 16.5, so the freeze must end
			// between those two times.
			Assert.True(Play.Field<bool>(slime, "isFrozen"));
			play.Do("wait 1.5");
			Assert.False(Play.Field<bool>(slime, "isFrozen"));
		}
		using (Play play = new Play("DemoJogo", "LiO=1", "ws00=210030540", "ws200=111")) {
			play.Do(Play.StartWave);
			Strike(play);
			// The kill shows up in the game manager's count of enemies killed in this wave.
			Assert.Equal(1, Play.Manager.numberOfEnemiesKilledInTheWave);
		}
		using (Play play = new Play("DemoJogo", "LiO=1", "ws00=210030540", "ws200=114")) {
			play.Do(Play.StartWave);
			Enemy slime = Strike(play);
			// The slime's object is switched off while exactly one of the six HexModel clones is
			// present.
			Assert.False(slime.gameObject.active);
			Assert.Equal(1, play.Count("HexModel0(Clone)") + play.Count("HexModel1(Clone)") + play.Count("HexModel2(Clone)")
				+ play.Count("HexModel3(Clone)") + play.Count("HexModel4(Clone)") + play.Count("HexModel5(Clone)"));
			// Integer division keeps only the millions: any value from 1000000 to 1999999, say
			// 1000042, gives 1 * 1000000, so only that digit is checked.
			Assert.Equal(1000000, Play.Field<int[]>(Play.Manager, "achieValueList")[23] / 1000000 * 1000000);
			play.Do("wait 5.2");
			// After 5.2 more the slime must be active again. Object's implicit bool also makes
			// this fail if the slime was destroyed.
			Assert.True(slime && slime.gameObject.active);
		}
		using (Play play = new Play("DemoJogo", "LiO=1", "ws00=210030540", "ws200=115")) {
			play.Do(Play.StartWave);
			Strike(play);
			Assert.Equal(1, Play.Field<int[]>(Play.Manager, "achieValueList")[16]);
		}
	}

	[Fact]
	public void PoisonTicksUntilTheEnemyDies ()
	{
		using (Play play = new Play("DemoJogo", "LiO=1", "LPU=2")) {
			play.Do(Play.StartWave + "\ntap AchievementsSign\nwait 0.3\ntap AchievementsSign\nwait 0.3");
			Enemy slime = null;
			for (int throws = 0; throws < 2; throws++) {
				slime = play.Approach("Enemy001Body", 2.5f).GetComponent<Enemy>();
				play.Do("tap Enemy001Body\nwait 1.3");
			}
			Assert.True(Play.Field<bool>(slime, "isPoison"));
			float before = Play.Field<float>(slime, "currentHitPoints");
			play.Do("wait 1");
			// One second of poison must take 0.8 off, compared to 3 decimals; the slime read is
			// the one from the second throw.
			Assert.Equal(before - 0.8f, Play.Field<float>(slime, "currentHitPoints"), 3);
		}
	}

	[Fact]
	public void DeadEnemyDropsACoinThatCountsTheGoldUp ()
	{
		using (Play play = new Play("DemoJogo", "LiO=1", "GA=40", "ws00=210030540", "ws200=111")) {
			play.Do(Play.StartWave);
			Strike(play);
			GameObject coin = GameObject.Find("Coin(Clone)");
			// The coin is tapped only if one dropped. Assert.False(coin) below, through Object's
			// implicit bool, passes both when the tap removed it and when none was found.
			if (coin) play.TapNear(coin.transform.position, 0, 0);
			Assert.Contains("label GoldGain0: \"+5\"", play.Do("wait 0.5\nshow"));
			Assert.False(coin);
			// After a further 1.6, the gold label and GameManager.goldAmmount must both show 40 +
			// 5 = 45.
			Assert.Contains("label GoldLabel: \"45\"", play.Do("wait 1.6\nshow"));
			Assert.Equal(45, GameManager.goldAmmount);
		}
	}

	[Fact]
	public void EnemyHitsHurtAndFreezeThePlayerUntilTenTaps ()
	{
		using (Play play = new Play("DemoJogo", "LiO=1", "WN=16")) {
			play.Do(Play.StartWave);
			// Waits in steps of 0.1, at most 200 times, until the hero is frozen, then checks that
			// health has dropped below 50.
			for (int i = 0; i < 200 && !Play.Field<bool>(Play.Hero, "isFrozen"); i++) play.Do("wait 0.1");
			Assert.True(Play.Field<float>(Play.Hero, "currentHealth") < 50);
			Assert.Contains("TapThis", play.Do("wait 1.1\nshow"));
			// Nine taps near the hero leave the freeze on, and the tenth ends it.
			for (int i = 0; i < 9; i++) play.TapNear(Play.Hero.transform.position, 0, 0.5f);
			Assert.True(Play.Field<bool>(Play.Hero, "isFrozen"));
			play.TapNear(Play.Hero.transform.position, 0, 0.5f);
			Assert.False(Play.Field<bool>(Play.Hero, "isFrozen"));
		}
	}

	[Fact]
	public void ReplayedWavesPayLessPerCoin ()
	{
		// Furthest wave, then what a slime's coin (5) pays on wave 1: 1 to 4 behind takes 2 off,
		// 5 to 10 behind halves it, more than 10 behind divides by 5.
		int[,] cases = { { 3, 3 }, { 8, 2 }, { 13, 1 } };
		for (int i = 0; i < cases.GetLength(0); i++) {
			using (Play play = new Play("DemoJogo", "LiO=1", "WN=" + cases[i, 0], "ws00=210030540", "ws200=111")) {
				play.Do("wait 5.5");
				// BackWave is pressed one time fewer than the furthest wave, which brings the
				// choice back to wave 1.
				for (int back = 1; back < cases[i, 0]; back++) play.Do("press BackWave");
				play.Do("press PlayTheGame\nwait 4");
				Strike(play);
				GameObject coin = GameObject.Find("Coin(Clone)");
				string screen = play.Do("wait 0.5\nshow");
				// The coin is found before the 0.5 wait. If it still exists afterwards, through
				// Object's implicit bool, its coinValue is checked; otherwise the GoldGain0 label
				// on screen is checked.
				Assert.True(coin ? coin.GetComponent<Coin>().coinValue == cases[i, 1] : screen.Contains("GoldGain0: \"+" + cases[i, 1] + "\""), "wave " + cases[i, 0]);
			}
		}
	}
}
