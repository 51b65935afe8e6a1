/*
 * Drives the shop, reached through ToShop, through buying, upgrading, element choices, equipping
 * and the potion shop. Gold spent is traced through the saved GA, which each test seeds. One test
 * restarts on the same saved file to show that a run's purchases carry over. Panels open and close
 * on the short waits, 0.3 or 0.6 s, that the commands keep between presses.
 */
using UnityEngine;
using Xunit;

public class ShopTests
{
	/// <summary>
	/// Waits 5.5 s for the play panel, then swipes and allows 1.5 s for the glide to the shop.
	/// </summary>
	const string ToShop = "wait 5.5\nswipe\nwait 1.5\n";

	/// <summary>
	/// Reads the Weapon script of the object the player holds in the given slot.
	/// </summary>
	static Weapon Held (int slot)
	{
		return Play.Hero.myThreeWeapons[slot].GetComponent<Weapon>();
	}

	[Fact]
	public void BuyingWeaponsChargesTheirPriceAndAGroupGrantsItsAchievement ()
	{
		using (Play play = new Play("DemoJogo", "GA=600")) {
			string screen = play.Do(ToShop + "tap ShopSign1\nshow");
			Assert.Contains("Weapon05(Clone)", screen);
			Assert.DoesNotContain("Weapon01(Clone)", screen);
			screen = play.Do("tap Weapon05(Clone)\nwait 0.6\nshow");
			Assert.Contains("WeaponName: \"Double Axe\"", screen);
			Assert.Contains("WeaponPrice: \"350\"", screen);
			// BuyWeapon asks for confirmation, and WeaponBought completes the purchase.
			Assert.Contains("Do you wish to buy it?", play.Do("press BuyWeapon\nwait 0.6\nshow"));
			string saved = play.Do("press WeaponBought\nwait 0.3\nprefs");
			// 600 less the shown price of 350 leaves GA = 250.
			Assert.Contains("GA = 250", saved);
			Assert.Contains("ws05 = 201060303", saved);
			// AiU02 is absent after one purchase and is set once Weapon04 has been bought too.
			Assert.DoesNotContain("AiU02", saved);
			play.Do("press WeaponPanelOff\nwait 0.3\ntap Weapon04(Clone)\nwait 0.6\npress BuyWeapon\nwait 0.6\npress WeaponBought\nwait 0.3");
			Assert.Contains("AiU02 = 1", play.Do("prefs"));
			// With the gold left after both purchases, Weapon02 only brings the warning, with no
			// WeaponBought button to confirm.
			screen = play.Do("press WeaponPanelOff\nwait 0.3\ntap ShopSign0\ntap Weapon02(Clone)\nwait 0.6\npress BuyWeapon\nwait 0.6\nshow");
			Assert.Contains("Not enough gold!", screen);
			Assert.DoesNotContain("WeaponBought", screen);
		}
	}

	[Fact]
	public void UpgradeWithoutGoldOnlyWarnsOfTheCost ()
	{
		using (Play play = new Play("DemoJogo", "GA=50")) {
			string screen = play.Do(ToShop + "tap Weapon00(Clone)\nwait 0.6\npress ConfirmUpgrade\nshow");
			Assert.Contains("Not enough gold !", screen);
			Assert.Contains("WarningCost: \"$ 100\"", screen);
			// The warning names the $100 cost while GA stays at 50.
			Assert.Contains("GA = 50", play.Do("prefs"));
		}
	}

	[Fact]
	public void UpgradeChargesRaisesTheStatAndChainsToTheNewElement ()
	{
		using (Play play = new Play("DemoJogo", "GA=1000", "ws04=209050501")) {
			string screen = play.Do(ToShop + "tap ShopSign1\ntap Weapon04(Clone)\nwait 0.6\npress ConfirmUpgrade\nshow");
			Assert.Contains("UpgradeLevel: \"level 10\"", screen);
			Assert.Contains("UpgradeCost: \"$ 550\"", screen);
			// The upgrade takes 550 of the 1000, leaving GA = 450, and its congratulation comes
			// with AiU07 and AiU20 set.
			screen = play.Do("press AspdUpgrade\npress UpgradeConfirmed\nwait 0.6\nshow\nprefs");
			Assert.Contains("WarningTitle: \"CONGRATULATIONS !!!\"", screen);
			Assert.Contains("GA = 450", screen);
			Assert.Contains("ws04 = 210050701", screen);
			Assert.Contains("AiU07 = 1", screen);
			Assert.Contains("AiU20 = 1", screen);
			// Closing the congratulation opens the next warning, the one for the newly unlocked
			// element.
			screen = play.Do("press CloseUpgradeWarning\nwait 0.3\nshow");
			Assert.Contains("WarningTitle: \"New element unlocked !\"", screen);
			Assert.Contains("Life Steal heals", screen);
		}
	}

	[Fact]
	public void ElementAndSkinChoicesAreSaved ()
	{
		using (Play play = new Play("DemoJogo", "ws00=204050501")) {
			string screen = play.Do(ToShop + "tap Weapon00(Clone)\nwait 0.6\npress ChooseYourDestiny\nshow");
			Assert.Contains("IceIsMaChoice", screen);
			Assert.DoesNotContain("PoisonIsMaChoice", screen);
			// ws200 follows the weapon in view: 132 after choosing Ice, 102 after NextWeapon, 132
			// again after BackWeapon, and 130 once no element is chosen.
			screen = play.Do("press IceIsMaChoice\nwait 0.3\nshow\nprefs");
			Assert.Contains("ElementName: \"Ice\"", screen);
			Assert.Contains("ws200 = 132", screen);
			Assert.Contains("ws200 = 102", play.Do("press NextWeapon\nprefs"));
			Assert.Contains("ws200 = 132", play.Do("press BackWeapon\nprefs"));
			screen = play.Do("press ChooseYourDestiny\npress NothingIsMaChoice\nwait 0.3\nshow\nprefs");
			Assert.Contains("ElementName: \"No element\"", screen);
			Assert.Contains("ws200 = 130", screen);
			screen = play.Do("press WeaponPanelOff\nwait 0.3\ntap Weapon01(Clone)\nwait 0.6\npress ChooseYourDestiny\nshow");
			Assert.Contains("Can't change the element !", screen);
		}
	}

	[Fact]
	public void EquippingTheOtherSlotSwapsTheHeldWeapons ()
	{
		using (Play play = new Play("DemoJogo")) {
			// A fresh phone holds weapon 0 in slot 0 and weapon 3 in slot 1.
			Assert.Equal(0, Held(0).myNumber);
			Assert.Equal(3, Held(1).myNumber);
			string screen = play.Do(ToShop + "tap ShopSign1\ntap Weapon03(Clone)\nwait 0.6\npress EquipWeapon\nwait 0.6\nshow");
			Assert.Contains("Slot2Mark", screen);
			Assert.DoesNotContain("Slot1Mark", screen);
			string saved = play.Do("press Slot1\npress OkLetsEquip\nwait 0.3\nprefs");
			Assert.Contains("LWU = 3", saved);
			Assert.Contains("LWU2 = 0", saved);
			play.Do("press WeaponPanelOff\nwait 0.3");
			// Once the panel is closed, the two held weapons have traded slots.
			Assert.Equal(3, Held(0).myNumber);
			Assert.Equal(0, Held(1).myNumber);
		}
	}

	[Fact]
	public void PotionShopSellsPotionsAndTheThreeUnlocks ()
	{
		using (Play play = new Play("DemoJogo", "GA=2540")) {
			string screen = play.Do(ToShop + "tap ShopSign4\nwait 0.6\nshow");
			Assert.Contains("PotionCount1: \"x 5\"", screen);
			Assert.Contains("$ 20", play.Do("press MoreFirePot\nwait 0.6\nshow"));
			screen = play.Do("press SaleConfirmed\nwait 0.3\nshow\nprefs");
			Assert.Contains("PotionCount0: \"x 10\"", screen);
			Assert.Contains("P0Qtd = 10", screen);
			Assert.Contains("LPU = 1", play.Do("press EquipIcePot\nprefs"));
			// After the $20 fire potion GA is 2520. The three unlocks then leave 20, so together
			// they cost 2500.
			screen = play.Do("press BuyLife\nwait 0.6\npress SaleConfirmed\nwait 0.3\npress BuySurvivor\nwait 0.6\npress SaleConfirmed\nwait 0.3\n"
				+ "press BuyBerserk\nwait 0.6\npress SaleConfirmed\nwait 0.3\nshow\nprefs");
			Assert.Contains("GA = 20", screen);
			Assert.Contains("LiO = 1", screen);
			Assert.Contains("SiO = 1", screen);
			Assert.Contains("BiO = 1", screen);
			Assert.Contains("AiU10 = 1", screen);
			Assert.Contains("LifeSoldOut", screen);
			Assert.DoesNotContain("BuyLife", screen);
			// The last 20 goes on another fire potion at $20, so MoreIcePot then reports too
			// little gold.
			Assert.Contains("You don't have enough gold!", play.Do("press MoreFirePot\npress SaleConfirmed\nwait 0.3\npress MoreIcePot\nshow"));
		}
	}

	[Fact]
	public void ProgressSavedInOneRunIsWhereTheNextStarts ()
	{
		using (Play play = new Play("DemoJogo", "GA=600", "WN=4")) {
			play.Do(ToShop + "tap ShopSign1\ntap Weapon04(Clone)\nwait 0.6\npress BuyWeapon\nwait 0.6\npress WeaponBought\nwait 0.3\n"
				+ "press WeaponPanelOff\nwait 0.3\ntap ShopSign4\nwait 0.6\npress MorePoisonPot\nwait 0.6\npress SaleConfirmed\nwait 0.3\npress EquipPoisonPot");
			// Start reuses the same saved-values file without writing it again, so this run begins
			// where the last one's purchases left it.
			play.Start("DemoJogo");
			Assert.Contains("RecordValue: \"0-4\"", play.Do("wait 5.5\nshow"));
			string screen = play.Do("swipe\nwait 1.5\ntap ShopSign1\ntap Weapon04(Clone)\nwait 0.6\nshow");
			Assert.Contains("GoldTotal: \"380\"", screen);
			Assert.Contains("EquipWeapon", screen);
			Assert.DoesNotContain("BuyWeapon", screen);
			screen = play.Do("press WeaponPanelOff\nwait 0.3\ntap ShopSign4\nwait 0.6\nshow");
			Assert.Contains("PotionCount2: \"x 10\"", screen);
			Assert.Contains("PotionEquipped2", screen);
		}
	}

	[Fact]
	public void AButtonWhoseColliderIsOffIgnoresPressesAndLooksDisabled ()
	{
		using (Play play = new Play("DemoJogo", "GA=1000")) {
			// Weapon00's attack upgrade costs 100, the cost that was warned of when gold was
			// short.
			play.Do(ToShop + "tap Weapon00(Clone)\nwait 0.6\npress ConfirmUpgrade\nwait 0.6\npress AtkUpgrade\nwait 0.3");
			string screen = play.Do("press UpgradeConfirmed\npress ConfirmUpgrade\npress AtkUpgrade\nshow");
			// After one upgrade, reopening and choosing AtkUpgrade again leaves UpgradeConfirmed
			// with its collider off and shown grey, and pressing it only prints disabled.
			Assert.Contains("UpgradeConfirmed(off)", screen);
			Assert.Equal(Color.grey, play.Get<UISprite>("UpgradeConfirmed").color);
			Assert.Contains("disabled", play.Do("press UpgradeConfirmed"));
			// 1000 less the single upgrade of 100; the ignored press charged nothing.
			Assert.Contains("GA = 900", play.Do("prefs"));
		}
	}
}
