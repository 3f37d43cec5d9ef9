/*
 * Defines the Soomla store catalog: one coins currency, eighteen goods and three coin packs. Goods
 * sold for coins go through withCoins, which prices them in COINS_ITEM_ID. The starter package,
 * no-ads and the packs use PurchaseWithMarket, each with its own item ID as the market product ID.
 * The static items are built once, before first use, and each time the store asks, the three Get
 * methods return new arrays holding those same objects. The ID constants are the keys that balance
 * queries and gifts use.
 */
using Soomla.Store;

/// <summary>
/// Description: The store's catalog. Coins are the currency; pans, plates and buffs are bought with coins
/// (the first pan and plate are given, not sold); the starter package, no-ads and the coin packs with money.
/// The starter package's 1500 coins buy any next pan and plate.
/// </summary>
public class Assets : IStoreAssets
{
	public const string COINS_ITEM_ID = "coins";

	public const string PAN1_ITEM_ID = "pan1";
	public const string PAN2_ITEM_ID = "pan2";
	public const string PAN3_ITEM_ID = "pan3";
	public const string PAN4_ITEM_ID = "pan4";
	public const string PAN5_ITEM_ID = "pan5";
	public const string PAN6_ITEM_ID = "pan6";

	public const string PLATE1_ITEM_ID = "plate1";
	public const string PLATE2_ITEM_ID = "plate2";
	public const string PLATE3_ITEM_ID = "plate3";
	public const string PLATE4_ITEM_ID = "plate4";
	public const string PLATE5_ITEM_ID = "plate5";
	public const string PLATE6_ITEM_ID = "plate6";
	public const string PLATE_ID = PLATE1_ITEM_ID;										//the first plate

	public const string AUTO_TRASH_ID = "auto_trash";
	public const string AUTO_SHUTDOWN_ID = "auto_shutdown";
	public const string CLOWN_ID = "clown";
	public const string HAPPINESS_CHARM_ID = "happiness_charm";

	public const string STARTER_PKG_ID = "starter_pkg";
	public const string NO_ADS_ID = "no_ads";

	public const string COINS_PACK_1000_ID = "coins_1000";
	public const string COINS_PACK_3000_ID = "coins_3000";
	public const string COINS_PACK_10000_ID = "coins_10000";

	/// <summary>
	/// Its ID, COINS_ITEM_ID, is also what withCoins charges and what coinsPack credits, so all
	/// priced goods and packs share one balance.
	/// </summary>
	public static VirtualCurrency COINS = new VirtualCurrency ("Coins", "The currency of the kitchen", COINS_ITEM_ID);

	/// <summary>
	/// Pan 1 and Plate 1 cost 0 coins. From the second on, each costs 50 more, from 500 up to 700,
	/// so the dearest pair, Pan 6 and Plate 6, comes to 1400.
	/// </summary>
	public static VirtualGood PAN1 = withCoins ("Pan 1", "The first stove", PAN1_ITEM_ID, 0);
	public static VirtualGood PAN2 = withCoins ("Pan 2", "One more stove", PAN2_ITEM_ID, 500);
	public static VirtualGood PAN3 = withCoins ("Pan 3", "One more stove", PAN3_ITEM_ID, 550);
	public static VirtualGood PAN4 = withCoins ("Pan 4", "One more stove", PAN4_ITEM_ID, 600);
	public static VirtualGood PAN5 = withCoins ("Pan 5", "One more stove", PAN5_ITEM_ID, 650);
	public static VirtualGood PAN6 = withCoins ("Pan 6", "One more stove", PAN6_ITEM_ID, 700);

	public static VirtualGood PLATE1 = withCoins ("Plate 1", "The first plate", PLATE1_ITEM_ID, 0);
	public static VirtualGood PLATE2 = withCoins ("Plate 2", "One more plate", PLATE2_ITEM_ID, 500);
	public static VirtualGood PLATE3 = withCoins ("Plate 3", "One more plate", PLATE3_ITEM_ID, 550);
	public static VirtualGood PLATE4 = withCoins ("Plate 4", "One more plate", PLATE4_ITEM_ID, 600);
	public static VirtualGood PLATE5 = withCoins ("Plate 5", "One more plate", PLATE5_ITEM_ID, 650);
	public static VirtualGood PLATE6 = withCoins ("Plate 6", "One more plate", PLATE6_ITEM_ID, 700);

	public static VirtualGood AUTO_TRASH = withCoins ("Auto Trash", "Burnt food goes to the trash by itself", AUTO_TRASH_ID, 100);
	public static VirtualGood AUTO_SHUTDOWN = withCoins ("Auto Shutdown", "The stoves stop before the food burns", AUTO_SHUTDOWN_ID, 100);
	public static VirtualGood CLOWN = withCoins ("Clown", "Customers lose patience slower for 30 seconds", CLOWN_ID, 150);
	public static VirtualGood HAPPINESS_CHARM = withCoins ("Chef's Charm", "Customers keep their patience for 10 seconds", HAPPINESS_CHARM_ID, 150);

	/// <summary>
	/// These are sold for 2.99 and 1.99 in market money, not coins, and use their item ID as the
	/// market product ID.
	/// </summary>
	public static VirtualGood STARTER_PKG = new VirtualGood ("Starter Package", "1500 coins, 3 of each buff, a stove and a plate", STARTER_PKG_ID, new PurchaseWithMarket (STARTER_PKG_ID, 2.99));
	public static VirtualGood NO_ADS = new VirtualGood ("No Ads", "No more ads", NO_ADS_ID, new PurchaseWithMarket (NO_ADS_ID, 1.99));

	public static VirtualCurrencyPack COINS_PACK_1000 = coinsPack ("1000 Coins", COINS_PACK_1000_ID, 1000, 0.99);
	public static VirtualCurrencyPack COINS_PACK_3000 = coinsPack ("3000 Coins", COINS_PACK_3000_ID, 3000, 1.99);
	public static VirtualCurrencyPack COINS_PACK_10000 = coinsPack ("10000 Coins", COINS_PACK_10000_ID, 10000, 4.99);

	static VirtualGood withCoins (string name, string description, string itemId, int price)
	{
		// The price is counted in units of the COINS_ITEM_ID item, so buying Pan 2 takes 500 from
		// the coins balance.
		return new VirtualGood (name, description, itemId, new PurchaseWithVirtualItem (COINS_ITEM_ID, price));
	}

	static VirtualCurrencyPack coinsPack (string name, string itemId, int amount, double price)
	{
		// The pack credits amount coins to COINS_ITEM_ID, and its description is built from the
		// amount, so 3000 gives "3000 coins".
		return new VirtualCurrencyPack (name, amount + " coins", itemId, amount, COINS_ITEM_ID, new PurchaseWithMarket (itemId, price));
	}

	public VirtualCurrency[] GetCurrencies ()
	{
		return new VirtualCurrency[] { COINS };
	}

	public VirtualGood[] GetGoods ()
	{
		// Lists all 18 goods: six pans, six plates, four buffs, the starter package and no-ads. A
		// good left off this list is not in the catalog the store is given.
		return new VirtualGood[] { PAN1, PAN2, PAN3, PAN4, PAN5, PAN6, PLATE1, PLATE2, PLATE3, PLATE4, PLATE5, PLATE6,
			AUTO_TRASH, AUTO_SHUTDOWN, CLOWN, HAPPINESS_CHARM, STARTER_PKG, NO_ADS };
	}

	public VirtualCurrencyPack[] GetCurrencyPacks ()
	{
		return new VirtualCurrencyPack[] { COINS_PACK_1000, COINS_PACK_3000, COINS_PACK_10000 };
	}
}
