/*
 * Exercises the store flows by scripted clicks on the game manager and checks store inventory
 * balances, labels, shown panels and the time scale. Coins are granted with
 * StoreInventory.GiveItem, so each price shows up as the drop in the coin balance. Each test
 * starts a game with Play, some with the argument 4. The rate prompt is checked by letting a level
 * with a shortened clock fail.
 */
using Soomla.Store;
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
	const string Coins = Assets.COINS_ITEM_ID;

	[Fact]
	public void ConfirmedBuffsAreBoughtWithCoinsAndThePanelsShowAndHide()
	{
		Play();
		StoreInventory.GiveItem(Coins, 300);
		Run("click GameManager showConfirmationPanel happiness_charm");
		Assert.True(Shown("GameManager/purchaseConfirmation"));
		Assert.Equal("Do you want to purchase Chef's Charm with 150 Coins?", Text("GameManager/confirmationText"));
		Run("click GameManager purchaseConfirmationYes", "click GameManager purchaseBuffs auto_trash");
		Assert.False(Shown("GameManager/purchaseConfirmation"));
		// Worked: 300 coins minus 150 for the charm leaves 150, and the asserted 50 means the auto
		// trash buff took 100.
		Assert.Equal(new[] { 1, 1, 50 }, new[] { Balance(Assets.HAPPINESS_CHARM_ID), Balance(Assets.AUTO_TRASH_ID), Balance(Coins) });
		Assert.Equal(new[] { "1", "1", "50" }, new[] { Text("gamePlayChefsLabel"), Text("gamePlayTrashLabel"), Text("showCoinsLabel") });
		Run("click GameManager showCoins");
		Assert.True(Shown("GameManager/miniCoinsPanel"));
		Run("click GameManager hideCoins", "click GameManager showBuffs");
		Assert.False(Shown("GameManager/miniCoinsPanel"));
		Assert.True(Shown("GameManager/miniBuffsPanel"));
		// The buffs panel holds the time scale at zero, and hiding it restores 1.
		Assert.Equal(0f, Time.timeScale);
		Run("click GameManager hideBuffs");
		Assert.False(Shown("GameManager/miniBuffsPanel"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void PansAndPlatesAreUnlockedWithCoins()
	{
		Play(4);
		StoreInventory.GiveItem(Coins, 1000);
		Run("click GameManager showPanPurchase");
		Assert.True(Shown("GameManager/purchasePanPanel"));
		Assert.Equal("Do You Want To Unlock One Pan For 500 Coins ?", Text("purchasePanLabel"));
		Run("click GameManager yesPurchasePan", "click GameManager showPlatePurchase");
		Assert.False(Shown("GameManager/purchasePanPanel"));
		Assert.True(Get<CookingPanScript>("Pan2").canUse);
		Assert.Equal("Do You Want To Unlock One Plate For 500 Coins ?", Text("purchasePlateLabel"));
		Run("click GameManager yesPurchasePlate", "click GameManager showPanPurchase");
		Assert.True(Get<PlateHolderScript>("PlateHolder2").canUse);
		Assert.False(Shown("PlateHolder2/lockedTexture"));
		// 1000 coins less 500 for the pan and 500 for the plate leaves exactly 0.
		Assert.Equal(0, Balance(Coins));
		// With one extra pan owned, the next pan's price rises from 500 to 550.
		Assert.Equal("Do You Want To Unlock One Pan For 550 Coins ?", Text("purchasePanLabel"));
		// Owning plates 3 to 5 as well raises the next plate's price to 700, which shows once the
		// plate panel is reopened.
		foreach (string plate in new[] { Assets.PLATE3_ITEM_ID, Assets.PLATE4_ITEM_ID, Assets.PLATE5_ITEM_ID })
			StoreInventory.GiveItem(plate, 1);
		Run("click GameManager hidePanPurchase", "click GameManager showPlatePurchase");
		Assert.Equal("Do You Want To Unlock One Plate For 700 Coins ?", Text("purchasePlateLabel"));
		Run("click GameManager hidePlatePurchase");
		Assert.False(Shown("GameManager/purchasePanPanel") || Shown("GameManager/purchasePlatePanel"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void CoinPacksForMoneyAreUnpaid()
	{
		Play();
		// A coin pack bought with money goes through billing, which reports it as not paid and
		// leaves the coins at 0.
		Assert.Contains("Billing: " + Assets.COINS_PACK_1000_ID + " not paid", Run("click GameManager purchaseCoins " + Assets.COINS_PACK_1000_ID));
		Assert.Equal(0, Balance(Coins));
		Assert.Equal("0", Text("showCoinsLabel"));
	}

	[Fact]
	public void RewardedVideoPaysOnceAlsoAfterASecondGame()
	{
		Play();
		Run("click GameManager showRewardVideo");
		// Each rewarded video credits 300 coins, and after a restart a second video adds 300 more,
		// giving 600.
		Assert.Equal(300, Balance(Coins));
		Assert.True(Shown("GameManager/videoSuccess"));
		Run("click GameManager closeSuccess");
		Assert.False(Shown("GameManager/videoSuccess"));
		Run("click GameManager restartLevel", "wait 0.5", "click GameManager showRewardVideo");
		Assert.Equal(600, Balance(Coins));
	}

	[Fact]
	public void RateFeedbackAndShareLinks()
	{
		Play(4);
		Run("click GameManager openRateLikePanel");
		Assert.True(Shown("GameManager/rateLikePanel"));
		// The feedback click logs an email entry and closes the rate panel.
		Assert.Contains("Ads: email: Feedback Email BreakFast Cooking", Run("click GameManager feedBack"));
		Assert.False(Shown("GameManager/rateLikePanel"));
		// The joined output of the four clicks is searched for each URL that was opened.
		string links = Run("click GameManager likeFB", "click GameManager MoreApps", "click GameManager openRateLikePanel", "click GameManager rate");
		Assert.Contains("Open URL: https://www.facebook.com/melrovik", links);
		Assert.Contains("Open URL: https://play.google.com/store/search?q=melroviks", links);
		Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=com.melrovik.breakfast.cooking.madness", links);
		Assert.False(Shown("GameManager/rateLikePanel"));
		// Rating stores 1 under the rate key in PlayerPrefs.
		Assert.Equal(1, PlayerPrefs.GetInt("rate"));
		Run("click GameManager showCoins", "click GameManager hidePanel miniCoinsPanel");
		Assert.False(Shown("GameManager/miniCoinsPanel"));
	}

	[Fact]
	public void RateIsAskedAtTheEndUntilRatedOrNever()
	{
		Play(4);
		Assert.True(AskedToRateAtTheEnd());
		// Answering no keeps the prompt for the next failed level, while never stops it.
		Run("click GameManager rateNo", "click GameManager completeRestartLevel", "wait 0.2");
		Assert.True(AskedToRateAtTheEnd());
		Run("click GameManager rateNever");
		Assert.False(Shown("GameManager/ratePanel"));
		Run("click GameManager completeRestartLevel", "wait 0.2");
		Assert.False(AskedToRateAtTheEnd());
		// After the stored rate flag is cleared, rating from the rate and like panel must also
		// stop the prompt at the end.
		PlayerPrefs.SetInt("rate", 0);
		Play(4);
		Run("click GameManager openRateLikePanel", "click GameManager rate");
		Assert.False(AskedToRateAtTheEnd());
	}

	[Fact]
	public void TooFewCoinsOpenTheCoinsPanelAndChangeNoBalance()
	{
		Play(4);
		// 149 coins is one below the charm's price of 150, and each purchase attempt below must
		// show the coins panel instead.
		StoreInventory.GiveItem(Coins, 149);
		Run("click GameManager showPanPurchase", "click GameManager showPlatePurchase", "click GameManager showConfirmationPanel clown");
		foreach (string buy in new[] { "purchaseBuffs happiness_charm", "yesPurchasePan", "yesPurchasePlate", "purchaseConfirmationYes" })
		{
			// The coins panel is hidden first, so the assert sees it reopened by this purchase
			// alone.
			Run("click GameManager hideCoins", "click GameManager " + buy);
			Assert.True(Shown("GameManager/miniCoinsPanel"), buy);
		}
		// No balance changed and neither holder unlocked, so no failed attempt took coins or gave
		// items.
		Assert.Equal(new[] { 149, 0, 0, 0, 0 }, new[] { Balance(Coins), Balance(Assets.HAPPINESS_CHARM_ID), Balance(Assets.CLOWN_ID), Balance(Assets.PAN2_ITEM_ID), Balance(Assets.PLATE2_ITEM_ID) });
		Assert.False(Get<CookingPanScript>("Pan2").canUse || Get<PlateHolderScript>("PlateHolder2").canUse);
		// One more coin reaches exactly 150, enough for the charm, which leaves 0.
		StoreInventory.GiveItem(Coins, 1);
		Run("click GameManager hideCoins", "click GameManager purchaseBuffs happiness_charm");
		Assert.False(Shown("GameManager/miniCoinsPanel"));
		Assert.Equal(new[] { 0, 1 }, new[] { Balance(Coins), Balance(Assets.HAPPINESS_CHARM_ID) });
	}

	[Fact]
	public void ConfirmationNoBuysNothingAndYesBuysTheItemLastShown()
	{
		Play(4);
		StoreInventory.GiveItem(Coins, 1000);
		// No closes the panel without buying the clown.
		Run("click GameManager showConfirmationPanel clown", "click GameManager purchaseConfirmationNo");
		Assert.False(Shown("GameManager/purchaseConfirmation"));
		Assert.Equal(0, Balance(Assets.CLOWN_ID));
		// Showing a second item replaces the first, so Yes buys only Pan 3 at 550, which leaves
		// 450 of the 1000.
		Run("click GameManager showConfirmationPanel auto_shutdown", "click GameManager showConfirmationPanel pan3");
		Assert.Equal("Do you want to purchase Pan 3 with 550 Coins?", Text("GameManager/confirmationText"));
		Run("click GameManager purchaseConfirmationYes");
		Assert.Equal(new[] { 450, 0, 1 }, new[] { Balance(Coins), Balance(Assets.AUTO_SHUTDOWN_ID), Balance(Assets.PAN3_ITEM_ID) });
	}

	// the level's clock cut to a second: it ends failed, perhaps asking to rate
	bool AskedToRateAtTheEnd()
	{
		GameManager.instance.levelTotalTime = 1;
		// Pressing OK on the target panel lets the shortened level run past its end within the 2.5
		// second wait.
		Run("click GuiAnimScript targetOkButton", "wait 2.5");
		Assert.True(Shown("GameManager/failPanel"));
		// A rate panel shown together with the fail panel counts as being asked.
		return Shown("GameManager/ratePanel");
	}
}
