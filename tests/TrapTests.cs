/*
 * Checks the arena's towers from WN=7 on. They stand tagged Enemy, swell and blast zones that hurt
 * the player in steps of 2, and fall to -2 when struck or when the wave ends; with N0=1 they rise
 * again. Health reads the player's private currentHealth by reflection.
 */
using UnityEngine;
using Xunit;

public class TrapTests
{
	static float Health { get { return Play.Field<float>(Play.Hero, "currentHealth"); } }

	[Fact]
	public void TowersRiseHurtInTheirZonesBlastNearbyAndFallToStrikes ()
	{
		using (Play play = new Play("DemoJogo", "LiO=1", "WN=7", Play.Strong)) {
			play.Do(Play.StartWave + "\nwait 1");
			GameObject tower = GameObject.Find("Tower1");
			Assert.Equal(0f, tower.transform.position.y, 2);
			Assert.Equal("Enemy", tower.tag);
			// Beside the tower, where its zones pass and its detector reaches, and it doesn't hide the floor.
			play.WalkTo(new Vector3(1.6f, 0, -1.51f));
			bool swelled = false, blasted = false;
			// Polls up to 60 times at 0.05 s, 3 s in all, for the tower to swell past 1.05 and for
			// TowerZone1_4 to exist.
			for (int i = 0; i < 60 && !(swelled && blasted); i++) {
				play.Do("wait 0.05");
				swelled |= tower.transform.localScale.x > 1.05f;
				blasted |= GameObject.Find("TowerZone1_4") != null;
			}
			Assert.True(swelled && blasted);
			play.Do("wait 2");
			Assert.True(Health < 50);
			// Each zone hit takes 2, so the loss from 50 is a multiple of 2.
			Assert.Equal(0f, (50 - Health) % 2);
			// One strike of the Strong sword fells the tower. It is retagged as scenery and has
			// sunk to -2 within 5 s, while Tower0 stays up.
			play.Do("tap Tower1\nwait 1");
			Assert.Contains("AiU08 = 1", play.Do("prefs"));
			Assert.Equal("ColliderScenery", tower.tag);
			play.Do("wait 4");
			Assert.Equal(-2f, tower.transform.position.y, 2);
			Assert.Equal(0f, GameObject.Find("Tower0").transform.position.y, 2);
		}
	}

	[Fact]
	public void AZoneEnteredAgainWithinASecondStillHurtsOnceASecond ()
	{
		using (Play play = new Play("DemoJogo")) {
			play.Do("wait 5.5");
			GameObject zone = GameObject.Find("Tower1").GetComponent<Trap>().trapColliders[0];
			// Once detached from its tower and switched on, the zone can be moved onto and off the
			// player by hand.
			zone.transform.parent = null;
			zone.active = true;
			Vector3 player = Play.Hero.transform.position;
			float before = Health;
			zone.transform.position = player;
			play.Do("wait 0.1");
			zone.transform.position = player + new Vector3(2, 0, 0);
			play.Do("wait 0.1");
			zone.transform.position = player;
			play.Do("wait 1.5");
			// Hurt as it enters, as it enters again, and a second later: three fire hits of 2.
			Assert.Equal(6f, before - Health);
		}
	}

	[Fact]
	public void InLaterLoopsAFallenTowerRisesAgain ()
	{
		// BV=20.0 has a point, so Play saves it as a float.
		using (Play play = new Play("DemoJogo", "LiO=1", "WN=7", "N0=1", "BV=20.0", "BiO=1", Play.Strong)) {
			play.Do(Play.StartWave + "\nwait 1");
			GameObject tower = GameObject.Find("Tower1");
			play.WalkTo(new Vector3(1.6f, 0, -1.51f));
			play.Do("tap Tower1");
			for (int i = 0; i < 100 && tower.transform.position.y > -1.999f; i++) play.Do("wait 0.1");
			// Taps the player, as Fight does when the rage bar is full. The fallen tower then
			// stays down for 14 s and is back up by 16.6 s.
			play.Do("tap Player\nwait 14");
			Assert.Equal(-2f, tower.transform.position.y, 2);
			play.Do("wait 2.6");
			Assert.Equal(0f, tower.transform.position.y, 2);
			Assert.Equal("Enemy", tower.tag);
		}
	}

	[Fact]
	public void AllTowersFallAtTheWavesEnd ()
	{
		using (Play play = new Play("DemoJogo", "LiO=1", "WN=7", "BV=20.0", "BiO=1", Play.Strong)) {
			play.Do(Play.StartWave + "\nwait 1\ntap Player");
			Assert.Equal(0f, GameObject.Find("Tower2").transform.position.y, 2);
			Assert.True(play.Fight(() => play.Do("prefs").Contains("WN = 8"), 200));
			play.Do("wait 4");
			for (int i = 0; i < 4; i++) Assert.Equal(-2f, GameObject.Find("Tower" + i).transform.position.y, 2);
		}
	}
}
