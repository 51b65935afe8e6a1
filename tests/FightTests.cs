/*
 * Plays the DemoJogo arena through Play, each test starting from the saved values it names. A
 * wave's enemies spawn and the wave ends back at the play screen; the player moves, switches
 * weapons, strikes, jumps and throws potions; and potion counts carry through a wave. Play.Start
 * seeds Random with 7, so counts and positions from a run, such as the peak of four slimes, come
 * out the same on every run.
 */
using UnityEngine;
using Xunit;

public class FightTests
{
	[Fact]
	public void StoryWaveSpawnsItsEnemiesAndEndsBackInTheShop ()
	{
		using (Play play = new Play("DemoJogo", "LiO=1", "GA=7")) {
			Assert.Contains("WaveLabel: \"Wave 1\"", play.Do(Play.StartWave + "\nshow"));
			int most = 0;
			// Polls at most 600 times, 0.1 s apart, so about 60 s of play, until the screen shows
			// WaveComplete.
			for (int i = 0; i < 600 && !play.Do("show").Contains("WaveComplete"); i++) {
				most = System.Math.Max(most, play.Count("Enemy001Body"));
				// They come in where the player, held in the arena's octagon, can reach them.
				foreach (GameObject go in UnityEngine.Hosting.Host.SceneObjects) {
					Vector3 at = go.transform.position;
					// The bound on |x| depends on z: at z = -3.91 it is (-3.91 + 8.56) / 1.55 =
					// 3.0, and at z = 1 it is 6.1 - 1 = 5.1.
					if (go.active && go.name == "Enemy001Body") Assert.True(System.Math.Abs(at.x) <= (at.z < 0 ? (at.z + 8.56f) / 1.55f : 6.1f - at.z), at.ToString());
				}
				play.Do("wait 0.1");
			}
			Assert.Equal(4, most);
			string screen = play.Do("show");
			Assert.Contains("fill KillBar: 1.00", screen);
			Assert.DoesNotContain("\"Wave 1\"", screen);
			Assert.Contains("WaveLabel", screen);
			// show and prefs run in one Do, so the returned text holds both the screen and the
			// saved values, 15 s after the wave ends.
			screen = play.Do("wait 15\nshow\nprefs");
			Assert.Contains("RecordValue: \"0-2\"", screen);
			Assert.Contains("Player Player at (0.00, 0.12, 0.00)", screen);
			Assert.Contains("WN = 2", screen);
			Assert.Contains("AVL06 = 15", screen);
			Assert.Contains("GA = " + GameManager.goldAmmount, screen);
		}
	}

	[Fact]
	public void PlayerSlidesWithinTheArenaChangesWeaponsAndStrikes ()
	{
		using (Play play = new Play("DemoJogo", "LiO=1")) {
			play.Do(Play.StartWave + "\ntap 1 1\nwait 0.1");
			Assert.Equal(1, play.Count("TouchEffect(Clone)"));
			Assert.Contains("Player Player at (1.00, 0.12, 1.00)", play.Do("wait 0.5\nshow"));
			// During a wave, each tap on AchievementsSign moves the held weapon on one slot: 0 to
			// 1, 1 to 2, and 2 back to 0.
			play.Do("tap AchievementsSign\nwait 0.3");
			Assert.True(Play.Hero.myThreeWeapons[1].active);
			Assert.False(Play.Hero.myThreeWeapons[0].active);
			play.Do("tap AchievementsSign\nwait 0.3");
			Assert.True(Play.Hero.myThreeWeapons[2].active);
			Assert.Equal("Potion000(Clone)", Play.Hero.myThreeWeapons[2].name);
			play.Do("tap AchievementsSign\nwait 0.3");
			Assert.True(Play.Hero.myThreeWeapons[0].active);
			Enemy slime = play.Approach("Enemy001Body", 1.2f).GetComponent<Enemy>();
			play.Do("tap Enemy001Body\nwait 0.8");
			Assert.True(Vector3.Distance(Play.Hero.transform.position, slime.transform.position) < 0.8f);
			Assert.Equal(7f, Play.Field<float>(slime, "currentHitPoints"));
			Assert.Contains("fill RageBar: 0.05", play.Do("show"));
			// The second tap lies past the octagon bound used in the wave test, which at z = 3 is
			// 6.1 - 3 = 3.1, so the player stops at x 3.10 instead of 4.2.
			Assert.Contains("Player Player at (3.10, 0.12, 3.00)", play.Do("tap 2.5 2.5\nwait 1\ntap 4.2 3\nwait 1\nshow"));
		}
	}

	[Fact]
	public void FloorTapWithAnEnemyChosenJumps ()
	{
		using (Play play = new Play("DemoJogo", "LiO=1")) {
			play.Do(Play.StartWave);
			play.Approach("Enemy001Body", 2.5f);
			play.Do("tap Enemy001Body");
			// Waits up to 50 steps of 0.02 s for the strike's atk animation to begin, so the
			// timing below counts from that moment.
			for (int i = 0; i < 50 && !Play.Hero.animation.IsPlaying("atk"); i++) play.Do("wait 0.02");
			// Tapped just before the strike's lockout ends, whose crossfade to idle must not cut the jump short.
			play.Do("wait 0.44");
			Vector3 landing = Play.Hero.transform.position + new Vector3(0.5f, 0, 0.5f);
			// InvariantCulture keeps a dot as the decimal sign whatever the machine's locale, so
			// the tap command reads the coordinates as numbers.
			play.Do(string.Format(System.Globalization.CultureInfo.InvariantCulture, "tap {0} {1}", landing.x, landing.z));
			Assert.True(Play.Hero.animation.IsPlaying("jump"));
			play.Do("wait 0.5");
			Assert.False(Play.Hero.animation.IsPlaying("jump"));
			Assert.True(Vector3.Distance(landing, Play.Hero.transform.position) < 0.01f);
		}
	}

	[Fact]
	public void ThrownPotionsFlyToTheEnemyAndBreakWithTheirElement ()
	{
		using (Play play = new Play("DemoJogo", "LiO=1", "LPU=1")) {
			play.Do(Play.StartWave + "\ntap AchievementsSign\nwait 0.3\ntap AchievementsSign\nwait 0.3");
			Assert.Equal("Potion001(Clone)", Play.Hero.myThreeWeapons[2].name);
			for (int throws = 0; throws < 2; throws++) {
				GameObject potion = Play.Hero.myThreeWeapons[2];
				Enemy target = play.Approach("Enemy001Body", 2.5f).GetComponent<Enemy>();
				play.Do("tap Enemy001Body\nwait 0.3");
				// 0.3 s after the tap the potion has no parent, so it has left the hand.
				Assert.Null(potion.transform.parent);
				play.Do("wait 1");
				// Unity's bool conversion of an object is false once the object is destroyed, so
				// the potion broke within the second.
				Assert.False(potion);
				Assert.NotSame(potion, Play.Hero.myThreeWeapons[2]);
				Assert.True(Play.Field<bool>(target, "isFrozen"));
			}
		}
	}

	[Fact]
	public void APotionTypeWithNoneLeftKeepsNoneAfterTheWave ()
	{
		using (Play play = new Play("DemoJogo", "LiO=1", "P1Qtd=0")) {
			play.Do(Play.StartWave);
			// Each poll waits 0.1 s, giving up after 90 s. The commands that follow go to the
			// shop, equip the ice potion, come back and start the next wave.
			for (int i = 0; i < 900 && !play.Do("prefs").Contains("WN = 2"); i++) play.Do("wait 0.1");
			play.Do("wait 12\nswipe\nwait 1.5\ntap ShopSign4\nwait 0.6\npress EquipIcePot\npress WeaponPanelOff\nwait 0.3\nswipe\nwait 1.5\npress PlayTheGame\nwait 4");
			for (int i = 0; i < 900 && !play.Do("prefs").Contains("WN = 3"); i++) play.Do("wait 0.1");
			string saved = play.Do("wait 1\nprefs");
			Assert.Contains("P0Qtd = 5", saved);
			Assert.Contains("P1Qtd = 0", saved);
		}
	}
}
