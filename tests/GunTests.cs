/*
 * Drives the gun selection screen with taps on named UI paths, then checks what it shows and the
 * money, level, stamina and trial rules behind its purchases. Every test starts from the new save
 * made in the constructor. Open sets the coins and diamonds and starts the UI controller. Reopen
 * then points the current map at a database record and enters SelectGunsUIState. Gun looks a model
 * up in the items database by type and ID, so a test can read or change purchase, equip and unlock
 * state without going through the screen.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The gun selection screen of the UI prefab, driven by taps, and the rules its purchases rest on.
public class GunTests : GameTest
{
	/// <summary>
	/// Set in Open; Reopen uses it, so a test must call Open before Reopen.
	/// </summary>
	UIController ui;

	public GunTests()
	{
		// Items and trial start fresh.
		NewSave();
	}

	// The screen on a map, entered as the mission screen enters it, with this much money.
	void Open(string map, int coins = 100, int diamonds = 10)
	{
		SetMoney(coins, diamonds);
		ui = UIController.Instance;
		// Half a second lets the controller start before its state machine is asked to change
		// state.
		Engine.Run(0.5f);
		Reopen(map);
	}

	void Reopen(string map)
	{
		// Array.Find leaves the current map null when no record has that ID.
		GameController.CurrentPlayingGameMap = Array.Find(DatabaseManager.GetAllByTable<GameMapModel>("GameMap"), m => m.ID == map);
		// The one-second run lets the screen finish opening before the first tap.
		ui.StateMachine.changeState<SelectGunsUIState>(true);
		Engine.Run(1f);
	}

	static void SetMoney(int coins, int diamonds)
	{
		// Sets a balance by adding the difference: with 250 coins held and 100 wanted, it adds 100
		// - 250 = -150. The uint balance is cast to int so that the difference can be negative.
		GameController.PlusOrMinusPlayerCash(coins - (int)GameController.PlayerCash);
		GameController.PlusOrMinusPlayerDiamond(diamonds - (int)GameController.PlayerDiamond);
	}

	static GunModel Gun(ItemTypes type, string id)
	{
		// Returns null when no gun of that type has the ID.
		return Array.Find(ItemsDataBase.Instance.GetAllGunsByType(type), g => g.ID == id);
	}

	[Fact]
	public void TabsShowTheirItemsAndNextAndPreviousStopAtTheEnds()
	{
		Open("Map01");
		Assert.Equal("Pistol", Shown("SelectGuns/Name"));
		Assert.Equal("0", Shown("SelectGuns/Level"));
		// The label reads current >> next level, with the next value in colored markup: the pistol
		// has 12 rounds at level 0 and would have 14 at level 1, two more per level for secondary
		// guns.
		Assert.Equal("12 >> [FFD701]14[-]", Shown("SelectGuns/Ammo/Value"));
		// Previous on the first gun stays there; five taps on Next from the pistol reach the sixth
		// gun on the tab, M249.
		Tap("SelectGuns/Previous");
		Assert.Equal("Pistol", Shown("SelectGuns/Name"));
		Tap("SelectGuns/Next", times: 5);
		Assert.Equal("M249", Shown("SelectGuns/Name"));
		Tap("SelectGuns/Tabs/SniperRifles");
		Assert.Equal("Hunting Rifle", Shown("SelectGuns/Name"));
		Tap("SelectGuns/Tabs/RPGs");
		Assert.Equal("RPG-7", Shown("SelectGuns/Name"));
		// On the tullet tab the row shows fire rate per minute rather than ammo.
		Tap("SelectGuns/Tabs/Tullets");
		Assert.Equal("120 >> [FFD701]130[-]", Shown("SelectGuns/Frequency/Value"));
		Tap("SelectGuns/Tabs/Items");
		Tap("SelectGuns/Next", times: 3);
		Assert.Equal("Revive", Shown("SelectGuns/Name"));
	}

	[Fact]
	public void BuyingWithCoinsAsksTakesTheCoinsAndOffersToEquip()
	{
		Open("Map01");
		Tap("SelectGuns/Next");
		Tap("SelectGuns/Purchase/BuyWithCoins");
		// UZI, the second gun on the secondary tab, costs 60 coins; Cancel must leave both the gun
		// and the 100 coins untouched.
		Assert.Equal("Buy UZI for 60 coins?", Shown("Message/Conform/Label"));
		Tap("Message/Conform/Cancel");
		Assert.False(Gun(ItemTypes.SecondaryGun, "cfq01").IsPurchased);
		Assert.Equal(100u, GameController.PlayerCash);

		Tap("SelectGuns/Purchase/BuyWithCoins");
		// OK takes the price, 100 - 60 = 40 coins, and then asks a second question about equipping
		// the gun.
		Tap("Message/Conform/OK");
		Assert.Equal(40u, GameController.PlayerCash);
		Assert.True(Gun(ItemTypes.SecondaryGun, "cfq01").IsPurchased);
		Assert.Equal("Equip it now?", Shown("Message/Conform/Label"));
		Tap("Message/Conform/OK");
		Assert.Equal("Equipped", Shown("SelectGuns/Equiped"));
	}

	[Fact]
	public void BuyingWithDiamondsAndTheWarningForAGunAboveThePlayersLevel()
	{
		// With no coins and 120 diamonds, UZI is bought for 1 diamond, which leaves 119.
		Open("Map01", 0, 120);
		Tap("SelectGuns/Next");
		Tap("SelectGuns/Purchase/BuyWithDiamonds");
		Assert.Equal("Buy UZI for 1 diamonds?", Shown("Message/Conform/Label"));
		Tap("Message/Conform/OK");
		Assert.Equal(119u, GameController.PlayerDiamond);
		// Cancel declines the equip question that follows the purchase.
		Tap("Message/Conform/Cancel");

		// Above the player's level, the coin button asks for diamonds, with the warning first.
		int unlock = (int)GameController.PlayerLevel + 1;
		// Setting the unlock level one above the player's puts the gun out of reach for coins.
		Gun(ItemTypes.SniperRifle, "jjq08").UnlockLevel = unlock;
		Tap("SelectGuns/Tabs/SniperRifles");
		Tap("SelectGuns/Next", times: 3);
		Tap("SelectGuns/Purchase/BuyWithCoins");
		// The message gives the unlock warning first and then the diamond price; paying 100 of the
		// 119 diamonds leaves 19.
		Assert.Equal("Buy M200 unlocks at level " + unlock + ". Buy M200 for 100 diamonds?", Shown("Message/Conform/Label"));
		Tap("Message/Conform/OK");
		Assert.Equal(19u, GameController.PlayerDiamond);
		Assert.True(Gun(ItemTypes.SniperRifle, "jjq08").IsPurchased);
	}

	[Fact]
	public void UpgradingRaisesTheLevelAndShowsTheNextPrice()
	{
		// 150 coins cover the 100-coin first upgrade. Afterwards the pistol is at level 1, the
		// next upgrade costs 400 and the ammo row moves on to 14 >> 16.
		Open("Map01", 150);
		Assert.Equal("100", Shown("SelectGuns/Upgrade"));
		Tap("SelectGuns/Upgrade");
		Assert.Equal("Upgrade Pistol to level 1 for 100 coins?", Shown("Message/Conform/Label"));
		Tap("Message/Conform/OK");
		Assert.Equal(1, Gun(ItemTypes.SecondaryGun, "sq01").CurrentLevel);
		Assert.Equal("1", Shown("SelectGuns/Level"));
		Assert.Equal("400", Shown("SelectGuns/Upgrade"));
		Assert.Equal("14 >> [FFD701]16[-]", Shown("SelectGuns/Ammo/Value"));
	}

	[Fact]
	public void EquippingABoughtGunMakesItTheOneOfItsType()
	{
		// A save with no turret equipped.
		xDataPrefs.Set("Items", "pt01IsEquiped", false);
		Open("Map01");
		Gun(ItemTypes.SecondaryGun, "cfq01").IsPurchased = true;
		Tap("SelectGuns/Next");
		Tap("SelectGuns/Equip");
		// GetEquipedGuns is indexed by the item type's integer value; equipping cfq01 must unequip
		// sq01, the pistol that held that slot.
		Assert.Equal("cfq01", ItemsDataBase.Instance.GetEquipedGuns()[(int)ItemTypes.SecondaryGun].ID);
		Assert.False(Gun(ItemTypes.SecondaryGun, "sq01").IsEquiped);
		Assert.Equal("Equipped", Shown("SelectGuns/Equiped"));
		Tap("SelectGuns/Tabs/Tullets");
		// pt01 was unflagged before the screen opened, so no tullet is equipped until Equip is
		// tapped on the tab's first one.
		Assert.Null(ItemsDataBase.Instance.GetEquipedTullet());
		Tap("SelectGuns/Equip");
		Assert.Equal("pt01", ItemsDataBase.Instance.GetEquipedTullet().ID);
	}

	[Fact]
	public void BuyingAnItemAddsOneToItsStock()
	{
		Open("Map01");
		Tap("SelectGuns/Tabs/Items");
		Tap("SelectGuns/Purchase/BuyWithCoins");
		Tap("Message/Conform/OK");
		// Buying the first item on the Items tab raises Xhp02's stock from 3 to 4, and the stock
		// label follows.
		Assert.Equal(4, ItemsDataBase.Instance.GetItem("Xhp02").ItemsStock);
		Assert.Equal("4", Shown("SelectGuns/Stock"));
	}

	[Fact]
	public void TrialGunIsOfferedLaterTriedForItsRoundsThenTheOldGunAndTheSaleComeBack()
	{
		Open("Map01");
		TrialGunModel trial = TrialGunManager.Instance.TrialGun;
		GunModel before = ItemsDataBase.Instance.GetEquipedGuns()[(int)trial.Type];
		// No offer appears the first time the screen opens; it appears after leaving and coming
		// back.
		Assert.Null(Shown("Message/WemonConform/Label"));
		Tap("SelectGuns/Back");
		Reopen("Map01");
		Assert.Equal("Try the " + Localization.Get(trial.ID) + " for free in your next levels?", Shown("Message/WemonConform/Label"));

		Tap("Message/WemonConform/OK");
		Assert.Equal(Localization.Get(trial.ID), Shown("SelectGuns/Name"));
		// During the trial the coin button shows half of the gun's CashPrice, formatted with group
		// separators.
		Assert.Equal((Gun(trial.Type, trial.ID).CashPrice / 2).ToString("N0"), Shown("SelectGuns/Purchase/BuyWithCoins/Price"));
		// Accepting the offer equips the trial gun without buying it.
		Assert.True(trial.IsEquiped);
		Assert.False(trial.IsPurchased);

		// What a finished level does.
		TrialGunManager.Instance.TrialGun.RemainCount--;
		// Once the last round is spent, the gun that was equipped before the trial is back in its
		// slot. The six-second run gives the half-price offer time to appear.
		Assert.Same(before, ItemsDataBase.Instance.GetEquipedGuns()[(int)trial.Type]);
		Engine.Run(6f);
		Assert.Equal("Your trial of the " + Localization.Get(trial.ID) + " is over. Get it now at half price!", Shown("Message/WemonConform/Label"));
	}

	[Fact]
	public void StartingUnderARecommendedGunAsksFirst()
	{
		Open("Map02");
		Tap("SelectGuns/Start");
		// Map02's recommendation is AWP. Button2 brings that gun up on the screen, and Button1
		// starts anyway and leads to the chat.
		Assert.Equal("AWP", Shown("Message/TwoButton/Label"));
		Tap("Message/TwoButton/Button2");
		Assert.Equal("AWP", Shown("SelectGuns/Name"));
		Tap("SelectGuns/Start");
		Tap("Message/TwoButton/Button1");
		Assert.IsType<ChatUIState>(Screen);
	}

	[Fact]
	public void StartingSpendsOneStaminaOrTwoOnInfinityThenShowsTheChat()
	{
		Open("Map01");
		Tap("SelectGuns/Start");
		Engine.Run(3f);
		// Map01 costs 1 stamina, so a new save drops to 9.
		Assert.Equal(9, StaminaManager.Instance.Stamina);
		Assert.Equal("Hold on, help is coming. Keep them away from the door!", Shown("Chat/Text"));

		// First pass: Infinity01 takes 2, so 9 becomes 7, and using 6 more leaves 1. Second pass:
		// 1 is short of the 2 needed, so Start spends nothing and the warning appears on this
		// screen. The loop variable then drops to -5 and the loop ends.
		for (int stamina = 7; stamina >= 1; stamina -= 6)
		{
			Reopen("Infinity01");
			Tap("SelectGuns/Start");
			Assert.Equal(stamina, StaminaManager.Instance.Stamina);
			StaminaManager.Instance.UseStamina(6);
		}
		Assert.IsType<SelectGunsUIState>(Screen);
		Assert.Contains("Not enough stamina.", Shown("Message/Conform/Label"));
	}

	[Fact]
	public void CoinsFallShortToDiamondsAtFiftyEachAndDiamondsShortToTheStore()
	{
		Open("Map01", 120, 10);
		bool paid = false;
		// A 200-coin price with 120 coins held is 80 short. At 50 coins a diamond (the pairs 60 →
		// 1 and 80 → 2 below) that shortfall costs 2 of the 10 diamonds. The callback runs only
		// after OK.
		GameController.PurchaseActionWithCash("Buy", 200, () => paid = true);
		Engine.Run(1f);
		Assert.Equal("Buy for all your 120 coins and 2 diamonds?", Shown("Message/Conform/Label"));
		Tap("Message/Conform/OK");
		Assert.True(paid);
		Assert.Equal(0u, GameController.PlayerCash);
		// Stored as the value shifted left 8 bits plus 1.
		Assert.Equal((8UL << 8) + 1, xDataPrefs.Get<ulong>("UserDocument", "PlayerDiamond", 0UL));
		Assert.Equal(1UL, xDataPrefs.Get<ulong>("UserDocument", "PlayerCash", 0UL));
		Assert.Equal(new[] { 1, 2, 150 }, new[] { GameController.ConverCashToDiamond(60), GameController.ConverCashToDiamond(80), GameController.ConverDiamondToCash(3) });

		// With 8 diamonds held, a price of 50 and an unlock level of 99, the message gives the
		// level warning and a shortfall of 50 - 8 = 42, then offers the store. The null action is
		// accepted.
		GameController.PurchaseActionWithDiamond("Buy", 50, null, 99);
		Engine.Run(1f);
		Assert.Equal("Buy unlocks at level 99. Buy: you need 42 more diamonds. Open the store?", Shown("Message/Conform/Label"));
		Tap("Message/Conform/Cancel");
		// 1000 coins with none held comes to 20 diamonds at 50 coins each, so 20 - 8 = 12 are
		// missing. OK opens the store screen without taking any diamonds.
		GameController.PurchaseActionWithCash("Buy", 1000, null);
		Engine.Run(1f);
		Assert.Equal("Buy: you need 12 more diamonds. Open the store?", Shown("Message/Conform/Label"));
		Tap("Message/Conform/OK");
		Assert.IsType<IAPUIState>(Screen);
		Assert.Equal(8u, GameController.PlayerDiamond);
	}

	[Fact]
	public void CashNeverGoesBelowZero()
	{
		SetMoney(30, 0);
		// A charge above the balance returns false and changes nothing; a charge of exactly the
		// balance succeeds and reaches zero.
		Assert.False(GameController.PlusOrMinusPlayerCash(-31));
		Assert.Equal(30u, GameController.PlayerCash);
		Assert.True(GameController.PlusOrMinusPlayerCash(-30));
		Assert.Equal(0u, GameController.PlayerCash);
	}

	[Fact]
	public void ExpCrossingALevelsThresholdRaisesTheLevelAndGivesDiamonds()
	{
		// Reaching levels 1, 2 and 3 takes 200, 500 and 1000 experience in total.
		Assert.Equal(new uint[] { 0, 200, 500, 1000 }, new[] { GameController.LevelExp(0), GameController.LevelExp(1), GameController.LevelExp(2), GameController.LevelExp(3) });
		Open("Map01");
		uint level = GameController.PlayerLevel;
		// Adding one point less than the gap to the next level must not level up; the last point
		// then crosses the threshold.
		GameController.PlusPlayerExp((int)(GameController.LevelExp(level + 1) - GameController.PlayerExp) - 1);
		Assert.Equal(level, GameController.PlayerLevel);
		GameController.PlusPlayerExp(1);
		Assert.Equal(level + 1, GameController.PlayerLevel);
		Engine.Run(1f);
		// The level-up alert grants as many diamonds as the new level, paid on OK, on top of
		// Open's default 10.
		Assert.Equal("Level up! You get " + (level + 1) + " diamonds.", Shown("Message/Alert/Label"));
		Tap("Message/Alert/OK");
		Assert.Equal(10 + level + 1, GameController.PlayerDiamond);
	}

	[Fact]
	public void GunPropertiesFollowTheirLevelFormulas()
	{
		// Damage grows 5% per level for these types: 100 × (1 + 0.05 × 4) = 120. Plain items have
		// no damage.
		Assert.Equal(120f, CaculateGunProperties.CaculateDamage(4, 100, ItemTypes.RPG), 3);
		Assert.Equal(120f, CaculateGunProperties.CaculateDamage(4, 100, ItemTypes.Tullet), 3);
		Assert.Equal(0f, CaculateGunProperties.CaculateDamage(4, 100, ItemTypes.Item));
		// Fire rate rises by 10 a minute per level: 600 + 5 × 10 = 650.
		Assert.Equal(650f, CaculateGunProperties.CaculateTulletFrequencyPerMin(5, 600));
		// From a base of 10 at level 3, max ammo grows by 1 per level for sniper rifles and 2 for
		// secondary guns. It does not grow for RPGs and is 0 for items.
		Assert.Equal(new[] { 13, 16, 10, 0 }, new[] { ItemTypes.SniperRifle, ItemTypes.SecondaryGun, ItemTypes.RPG, ItemTypes.Item }
			.Select(t => CaculateGunProperties.CaculateMaxAmmo(3, 10, t)));
		// Reload time shrinks 5% per level for sniper rifles, 2 × (1 - 0.2) = 1.6, and 2.5% per
		// level for RPGs, 2 × (1 - 0.1) = 1.8.
		Assert.Equal(1.6f, CaculateGunProperties.CaculateReloadDuration(4, 2, ItemTypes.SniperRifle), 3);
		Assert.Equal(1.8f, CaculateGunProperties.CaculateReloadDuration(4, 2, ItemTypes.RPG), 3);
		Assert.Equal(1350, CaculateGunProperties.CaculateUpgradeProce(2, 5));
	}

	[Fact]
	public void ModelsGiveNextLevelValuesBelowTheMaxAndZeroAtIt()
	{
		// At level 9 of 10 the next-level values are those of level 10: damage 100 × 1.5 = 150,
		// ammo 30 + 2 × 10 = 50, reload 2 × 0.5 = 1.
		GunModel gun = new GunModel { Type = ItemTypes.SecondaryGun, Damage = 100, MaxAmmo = 30, ReloadDuration = 2, FrequencyPerMin = 600, MaxLevel = 10, CurrentLevel = 9 };
		Assert.Equal(new[] { 150f, 50f, 1f }, new[] { gun.NextLevelDamage, gun.NextLevelMaxAmmo, gun.NextLevelReloadDuration });
		// At the max level the NextLevel values drop to 0 while the MaxLevel values stay.
		gun.CurrentLevel = 10;
		Assert.Equal(new[] { 0f, 0f, 0f }, new[] { gun.NextLevelDamage, gun.NextLevelMaxAmmo, gun.NextLevelReloadDuration });
		Assert.Equal(new[] { 150f, 50f, 1f }, new[] { gun.MaxLevelDamage, gun.MaxLevelMaxAmmo, gun.MaxLevelReloadDuration });
		Assert.Equal(12100, gun.CurrentUpgradePrice);

		// A TulletModel given the RPG type still reads back as Tullet. FrequencyPerMin reads with
		// the level applied: 100 + 10 = 110 at level 1, and 120 at the max of 2.
		TulletModel tullet = new TulletModel { Type = ItemTypes.RPG, FrequencyPerMin = 100, MaxLevel = 2, CurrentLevel = 1 };
		Assert.Equal(ItemTypes.Tullet, tullet.Type);
		Assert.Equal(new[] { 110f, 120f, 120f }, new[] { tullet.FrequencyPerMin, tullet.NextLevelFrequencyPerMin, tullet.MaxLevelFrequencyPerMin });
		tullet.CurrentLevel = 2;
		Assert.Equal(0f, tullet.NextLevelFrequencyPerMin);
	}

	[Fact]
	public void TrialRoundsAreSpentOnlyWhileTheTrialGunStandsInForAnother()
	{
		// A new trial starts with one round and a date about a day ahead.
		GunModel awp = Gun(ItemTypes.SniperRifle, "jjq06");
		TrialGunModel trial = new TrialGunModel(awp);
		Assert.Equal(1, trial.RemainCount);
		Assert.True(trial.Date > DateTime.UtcNow.AddHours(23));
		// With no previous gun recorded, spending a round leaves the count at 1, even while the
		// trial gun is equipped.
		trial.RemainCount--;
		Assert.Equal(1, trial.RemainCount);
		ItemsDataBase.Instance.Equip(awp);
		trial.RemainCount--;
		Assert.Equal(1, trial.RemainCount);

		// Once the gun is bought, ending the trial clears the recorded previous gun instead of
		// equipping it again.
		trial.RemainCount = 2;
		trial.PreviousEquiedID = "jjq01";
		awp.IsPurchased = true;
		trial.RemainCount = 0;
		Assert.Equal(0, trial.RemainCount);
		Assert.Null(trial.PreviousEquiedID);
		// Bought during the trial, it stays equipped.
		Assert.True(awp.IsEquiped);
	}

	[Fact]
	public void TrialGunIsATrialAbleGunNotBoughtKeptAcrossARestartAndEndedOnceItsDayIsOver()
	{
		// With jjq06 bought, the trial goes to the next trial-able gun that is not bought, cfq02.
		Gun(ItemTypes.SniperRifle, "jjq06").IsPurchased = true;
		TrialGunModel trial = TrialGunManager.Instance.TrialGun;
		Assert.Equal("cfq02", trial.ID);
		trial.RemainCount = 3;
		// Quitting saves the trial, and after Reset the manager reads back the same rounds and
		// date.
		Engine.Broadcast("OnApplicationQuit", null);
		Engine.Reset();
		Assert.Equal(3, TrialGunManager.Instance.TrialGun.RemainCount);
		Assert.Equal(trial.Date, TrialGunManager.Instance.TrialGun.Date);

		// Tried and not bought: once its day is over, the gun equipped before it comes back.
		GunModel before = ItemsDataBase.Instance.GetEquipedGuns()[(int)trial.Type];
		TrialGunManager.Instance.TrialGun.PreviousEquiedID = before.ID;
		ItemsDataBase.Instance.Equip(Gun(trial.Type, "cfq02"));
		// A date one minute in the past ends the trial at the next read: the rounds go back to 1,
		// a new date is set ahead, and the recorded gun returns to its slot.
		TrialGunManager.Instance.TrialGun.Date = DateTime.UtcNow.AddMinutes(-1);
		Assert.Equal(1, TrialGunManager.Instance.TrialGun.RemainCount);
		Assert.True(TrialGunManager.Instance.TrialGun.Date > DateTime.UtcNow);
		Assert.Same(before, ItemsDataBase.Instance.GetEquipedGuns()[(int)trial.Type]);
	}
}
