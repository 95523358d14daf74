/*
 * Exercises the store and sale flows through the menus and SaleAddition: the catalogue, failed and
 * paid purchases, restore, trading diamonds for coins, the stamina offer and the sale packs. A
 * purchase fails unless OpenIAB.PayNextPurchase is called first, so each paid case arms exactly
 * one payment before it buys. The constructor fixes the sale pack order, so the queue's turns are
 * predictable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using IAP;
using OnePF;
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
	// A new save, with the sale pack queue that SaleAddition makes for one.
	public StoreTests()
	{
		NewSave();
		// The queue is private and static, so it is set through reflection; its order decides
		// which pack ShowPack returns.
		typeof(SaleAddition).GetField("PackQueue", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null,
			new Queue<IAPSKU>(new[] { IAPSKU.SalePack1, IAPSKU.SalePack2, IAPSKU.SaleNewPack, IAPSKU.SaleEpicPack }));
	}

	static bool Bought(string id)
	{
		// Searches sniper rifles, secondary guns and RPGs; Single throws if the id is missing or
		// appears twice.
		return new[] { ItemTypes.SniperRifle, ItemTypes.SecondaryGun, ItemTypes.RPG }.SelectMany(t => ItemsDataBase.Instance.GetAllGunsByType(t)).Single(g => g.ID == id).IsPurchased;
	}

	[Fact]
	public void StoreOpensFromMainMenuAndPlayerBarWithTheCatalogueAndBackReturns()
	{
		Boot();
		Tap("MainMenu/Store");
		Assert.IsType<IAPUIState>(Screen);
		Assert.Equal("¥6.00", Text("Store/IAPItems/Grid/Diamonds2/Price"));
		Assert.StartsWith("200 Diamonds", Text("Store/IAPItems/Grid/Diamonds2/Description"));
		Tap("Store/Back");
		Assert.IsType<MainMenuUIState>(Screen);
		Assert.False(Find("Store").activeSelf);

		// With the tutorial off, Single Player opens the map, and a store opened from the player
		// bar returns there rather than to the main menu.
		GameController.ShowToturial = false;
		Tap("MainMenu/SinglePlayer");
		Tap("PlayerBar/Diamonds");
		Assert.IsType<IAPUIState>(Screen);
		Tap("Store/Back");
		Assert.IsType<MapUIState>(Screen);
	}

	[Fact]
	public void UnpaidPurchaseShowsProgressThenTheFailureAndAddsNoDiamonds()
	{
		Boot();
		Tap("MainMenu/Store");
		uint diamonds = GameController.PlayerDiamond;
		// A delay of 0 lets the progress overlay be checked right after the tap, before the
		// failure is reported.
		Tap("Store/IAPItems/Grid/Diamonds1", 0f);
		Assert.True(UIMessage.Instance.Progressing.activeSelf);
		Engine.Run(1f);
		Assert.False(UIMessage.Instance.Progressing.activeSelf);
		Assert.Equal(Localization.Get("IAPPurchaseFailed"), Shown("Message/Alert/Label"));
		Assert.Equal(diamonds, GameController.PlayerDiamond);
	}

	[Fact]
	public void RestoreShowsTheRestoreMessage()
	{
		Boot();
		Tap("MainMenu/Store");
		Tap("Store/Restore", 1.5f);
		Assert.Equal(Localization.Get("msg-restore-succeed"), Shown("Message/DropDown/Label"));
	}

	[Fact]
	public void CoinsItemTradesDiamondsForCoinsOnlyWhenThereAreEnough()
	{
		Boot();
		// Sets diamonds to exactly 10 by adding the difference; from 25 it adds -15.
		GameController.PlusOrMinusPlayerDiamond(10 - (int)GameController.PlayerDiamond);
		uint cash = GameController.PlayerCash;
		Tap("MainMenu/Store");
		Tap("Store/CoinsItem");
		// Answer confirms the dialog; the ten diamonds buy 500 coins.
		Answer();
		Assert.Equal(0u, GameController.PlayerDiamond);
		Assert.Equal(cash + 500, GameController.PlayerCash);

		Tap("Store/CoinsItem");
		Answer();
		// With no diamonds left, the confirmation reads NotEnoughDiamons and cash stays as it was.
		Assert.Equal(Localization.Get("NotEnoughDiamons"), Shown("Message/Conform/Label"));
		Assert.Equal(cash + 500, GameController.PlayerCash);
	}

	[Fact]
	public void StaminaItemOffersTheRefillWithTheTimeLeft()
	{
		Boot();
		StaminaManager.Instance.UseStamina(1);
		Tap("MainMenu/Store");
		Tap("Store/StaminaItem");
		string timeLeft = Localization.Get("msg-stamina-time-left");
		// Only the part of the format before its {1} placeholder is compared, filled with 19, so
		// the rest of the message is not checked.
		Assert.StartsWith(string.Format(timeLeft.Substring(0, timeLeft.IndexOf("{1}")), 19), Shown("Message/Conform/Label"));
	}

	[Fact]
	public void SalePopupShowsOnTheSecondLaunchOnceBillingIsReadyFailsUnpaidClosesAndTheQueueTurns()
	{
		Boot();
		// The popup stays closed on the first launch and appears on the second.
		Assert.False(Find("Sale/Popup").activeSelf);
		Engine.Reset();
		Boot();
		Assert.True(Find("Sale/Popup/Weapons/Pack1").activeInHierarchy);
		Tap("Sale/Popup/Weapons/Pack1/BuyPack1");
		// With no payment armed, buying the pack fails, the popup closes and the pack's gun stays
		// unbought.
		Assert.Equal(Localization.Get("Sale-PayFailed"), Shown("Message/Alert/Label"));
		AlertOK();
		Assert.False(Find("Sale/Popup").activeSelf);
		Assert.False(Bought("cfq01"));

		SaleAddition.ChangePack();
		SaleAddition.ChangePack();
		// Two turns of the queue set in the constructor leave SalePack2 on show.
		Assert.Equal(IAPSKU.SalePack2, SaleAddition.ShowPack());
		// A tap on each sale button is logged.
		Assert.Contains("Click Button {Button Name=Sale Package}", Log(() => Tap("Sale/Monitor")));
		Assert.Contains("Click Button {Button Name=SaleAWPPack}", Log(() => Tap("Sale/SaleAWP/AWPButton")));
	}

	[Fact]
	public void WithoutStockC4GatlingAndReviveAreOfferedAndRefused()
	{
		Boot();
		int[] stock = { Stock("Xhp02"), Stock("Xhp03"), Stock("Xhp07") };
		// Nullable results tell a callback that was never called (null) from a refusal (false).
		bool?[] paid = new bool?[3];
		SaleAddition.PayForC4(ok => paid[0] = ok);
		Engine.Run(1f);
		SaleAddition.PayForGatling(ok => paid[1] = ok);
		Engine.Run(1f);
		SaleAddition.PayForRevive(ok => paid[2] = ok);
		Engine.Run(1f);
		// One AlertOK at the end is enough, and none of the three offers changes the stock of its
		// item.
		AlertOK();
		Assert.Equal(new bool?[] { false, false, false }, paid);
		Assert.Equal(stock, new[] { Stock("Xhp02"), Stock("Xhp03"), Stock("Xhp07") });
	}

	[Fact]
	public void PaidDiamondPackIsDoubledBeforeTheFirstPayment()
	{
		Boot();
		// Before the first payment Diamonds1 gives 120 diamonds; the second purchase gives 60,
		// bringing the total gain to 180.
		SaleAddition.IsPaid = false;
		Tap("MainMenu/Store");
		uint diamonds = GameController.PlayerDiamond;
		OpenIAB.PayNextPurchase();
		Tap("Store/IAPItems/Grid/Diamonds1");
		AlertOK();
		Assert.Equal(diamonds + 120, GameController.PlayerDiamond);
		OpenIAB.PayNextPurchase();
		Tap("Store/IAPItems/Grid/Diamonds1");
		AlertOK();
		Assert.Equal(diamonds + 180, GameController.PlayerDiamond);
	}

	[Fact]
	public void PaidDoubleCoinsAndRemoveAdsAreSetAndTheAdGoes()
	{
		Boot();
		Tap("MainMenu/Store");
		Assert.NotNull(AdManager.instance);
		foreach (string sku in new[] { "DoubleCoins", "RemoveAds" })
		{
			OpenIAB.PayNextPurchase();
			Tap("Store/IAPItems/Grid/" + sku);
			AlertOK();
			// A bought DoubleCoins or RemoveAds item is hidden from the grid; RemoveAds also
			// clears AdManager.instance.
			Assert.False(Find("Store/IAPItems/Grid/" + sku).activeSelf);
		}
		Assert.True(GameController.DoubleCoins);
		Assert.True(GameController.RemoveAds);
		Assert.Null(AdManager.instance);
	}

	[Fact]
	public void EachPaidSalePackGivesItsContentsLeavesTheQueueAndIsNotRestoredTwice()
	{
		Boot();
		// Each row lists a pack, its buy method and what it must add: items go to both Xhp02 and
		// Xhp07, diamonds to the balance, and the gun becomes bought. The AWP pack is outside the
		// queue, so only the first four are checked against ShowPack, in order.
		var packs = new (IAPSKU sku, Action<Action<bool>> buy, int items, int diamonds, string gun)[] {
			(IAPSKU.SalePack1, SaleAddition.BuyPack1, 1, 0, "cfq01"), (IAPSKU.SalePack2, SaleAddition.BuyPack2, 2, 0, "cfq02"),
			(IAPSKU.SaleNewPack, SaleAddition.BuyNewPack, 5, 100, "jjq03"), (IAPSKU.SaleEpicPack, SaleAddition.BuyEpicPack, 10, 500, "hjt04"),
			(IAPSKU.SaleAWPPack, SaleAddition.BuyAWPPack, 0, 0, "jjq06") };
		foreach (var pack in packs)
		{
			Assert.True(pack.sku == IAPSKU.SaleAWPPack || SaleAddition.ShowPack() == pack.sku);
			int c4 = Stock("Xhp02"), revive = Stock("Xhp07");
			uint diamonds = GameController.PlayerDiamond;
			OpenIAB.PayNextPurchase();
			pack.buy(null);
			Engine.Run(1f);
			AlertOK();
			Assert.Equal(new[] { c4 + pack.items, revive + pack.items }, new[] { Stock("Xhp02"), Stock("Xhp07") });
			Assert.Equal(diamonds + (uint)pack.diamonds, GameController.PlayerDiamond);
			Assert.True(Bought(pack.gun));
		}
		// Once all packs are bought, no sale pack remains and AWPPack reads -1.
		Assert.False(SaleAddition.HasSalePack);
		Assert.Equal(-1, SaleAddition.AWPPack);

		int stock = Stock("Xhp02");
		Tap("MainMenu/Store");
		// Restoring afterwards must not hand out the packs' items again.
		Tap("Store/Restore", 1.5f);
		Assert.Equal(stock, Stock("Xhp02"));
	}
}
