// Stand-in for the Soomla store (Soomla.Store, not here): the catalog read from the game's IStoreAssets,
// balances kept with the player's preferences, the store's events, and purchases: with coins here, with
// money through Billing, which answers unpaid.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
	}

	// a value, or named fields; a value prints as itself
	public class JSONObject
	{
		readonly object value;
		readonly Dictionary<string, JSONObject> fields = new Dictionary<string, JSONObject>();

		public JSONObject(object value = null)
		{
			this.value = value;
		}

		public void AddField(string name, object field)
		{
			fields[name] = field as JSONObject ?? new JSONObject(field);
		}

		public JSONObject GetField(string name)
		{
			JSONObject field;
			return fields.TryGetValue(name, out field) ? field : null;
		}

		/// <summary>
		/// Only the value is printed and any named fields are left out, where Soomla's JSONObject
		/// prints the whole object as JSON text.
		/// </summary>
		public override string ToString()
		{
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}
	}

	public abstract class VirtualItem
	{
		public string Name;
		public string Description;
		public string ItemId;

		protected VirtualItem(string name, string description, string itemId)
		{
			Name = name;
			Description = description;
			ItemId = itemId;
		}

		public virtual JSONObject toJSONObject()
		{
			JSONObject json = new JSONObject();
			json.AddField("itemId", ItemId);
			json.AddField("name", Name);
			return json;
		}
	}

	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) { }
	}

	public abstract class PurchasableVirtualItem : VirtualItem
	{
		public PurchaseType PurchaseType;

		protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId)
		{
			PurchaseType = purchaseType;
		}

		public override JSONObject toJSONObject()
		{
			JSONObject json = base.toJSONObject();
			json.AddField("purchasableItem", PurchaseType.toJSONObject());
			return json;
		}
	}

	public class VirtualGood : PurchasableVirtualItem
	{
		public VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType) { }
	}

	// bought, it gives its amount of the currency
	public class VirtualCurrencyPack : PurchasableVirtualItem
	{
		public int CurrencyAmount;
		public string CurrencyItemId;

		public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType)
		{
			CurrencyAmount = currencyAmount;
			CurrencyItemId = currencyItemId;
		}
	}

	public abstract class PurchaseType
	{
		public abstract double GetPrice();
		internal abstract JSONObject toJSONObject();
		internal abstract void Buy(PurchasableVirtualItem item);
	}

	// bought with an amount of another item, the coins
	public class PurchaseWithVirtualItem : PurchaseType
	{
		public string TargetItemId;
		public int Amount;

		public PurchaseWithVirtualItem(string targetItemId, int amount)
		{
			TargetItemId = targetItemId;
			Amount = amount;
		}

		public override double GetPrice()
		{
			return Amount;
		}

		internal override JSONObject toJSONObject()
		{
			JSONObject json = new JSONObject();
			json.AddField("pvi_itemId", TargetItemId);
			json.AddField("pvi_amount", Amount);
			return json;
		}

		internal bool Affordable()
		{
			return StoreInventory.GetItemBalance(TargetItemId) >= Amount;
		}

		internal override void Buy(PurchasableVirtualItem item)
		{
			// When the balance of the target item is below Amount, this stub throws
			// InvalidOperationException, where Soomla throws its own InsufficientFundsException.
			if (!Affordable())
				throw new InvalidOperationException("Not enough " + TargetItemId + " to buy " + item.ItemId);
			StoreInventory.TakeItem(TargetItemId, Amount);
			StoreInventory.Purchased(item);
		}
	}

	// bought with money, through billing
	public class PurchaseWithMarket : PurchaseType
	{
		public string ProductId;
		public double Price;

		public PurchaseWithMarket(string productId, double price)
		{
			ProductId = productId;
			Price = price;
		}

		public override double GetPrice()
		{
			return Price;
		}

		internal override JSONObject toJSONObject()
		{
			JSONObject json = new JSONObject();
			json.AddField("productId", ProductId);
			json.AddField("price", Price);
			return json;
		}

		internal override void Buy(PurchasableVirtualItem item)
		{
			Billing.Purchase(item);
		}
	}

	// no app store is here: billing answers unpaid, so nothing is given, unless a test's own call sets it to pay
	public static class Billing
	{
		public static bool Pays;

		internal static void Purchase(PurchasableVirtualItem item)
		{
			Console.WriteLine("Billing: " + item.ItemId + (Pays ? " paid" : " not paid"));
			if (Pays) StoreInventory.Purchased(item);
		}
	}

	public static class StoreEvents
	{
		public static Action OnSoomlaStoreInitialized;
		public static Action<PurchasableVirtualItem, string> OnItemPurchased;
		public static Action<VirtualGood, int, int> OnGoodBalanceChanged;
		public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged;
	}

	public static class StoreInfo
	{
		static readonly Dictionary<string, VirtualItem> items = new Dictionary<string, VirtualItem>();

		public static VirtualItem GetItemByItemId(string itemId)
		{
			VirtualItem item;
			if (itemId != null && items.TryGetValue(itemId, out item)) return item;
			// An unknown or null id throws KeyNotFoundException in this stub, where Soomla throws
			// its own VirtualItemNotFoundException.
			throw new KeyNotFoundException("No item " + itemId + " in the store");
		}

		internal static void Read(IStoreAssets assets)
		{
			items.Clear();
			foreach (VirtualItem item in assets.GetCurrencies()) items[item.ItemId] = item;
			foreach (VirtualItem item in assets.GetGoods()) items[item.ItemId] = item;
			foreach (VirtualItem item in assets.GetCurrencyPacks()) items[item.ItemId] = item;
		}
	}

	public static class SoomlaStore
	{
		public static bool Initialized;

		public static void Initialize(IStoreAssets assets)
		{
			StoreInfo.Read(assets);
			Initialized = true;
			if (StoreEvents.OnSoomlaStoreInitialized != null) StoreEvents.OnSoomlaStoreInitialized();
		}
	}

	public static class StoreInventory
	{
		const string Key = "soomla.balance.";

		public static int GetItemBalance(string itemId)
		{
			return PlayerPrefs.GetInt(Key + itemId, 0);
		}

		public static void GiveItem(string itemId, int amount)
		{
			VirtualCurrencyPack pack = StoreInfo.GetItemByItemId(itemId) as VirtualCurrencyPack;
			if (pack != null) GiveItem(pack.CurrencyItemId, pack.CurrencyAmount * amount);
			else Change(itemId, amount);
		}

		public static void TakeItem(string itemId, int amount)
		{
			Change(itemId, -amount);
		}

		// raises the balance event with the new balance and the amount added, negative when taken
		static void Change(string itemId, int amount)
		{
			VirtualItem item = StoreInfo.GetItemByItemId(itemId);
			int balance = Math.Max(0, GetItemBalance(itemId) + amount);
			PlayerPrefs.SetInt(Key + itemId, balance);
			if (item is VirtualCurrency && StoreEvents.OnCurrencyBalanceChanged != null)
				StoreEvents.OnCurrencyBalanceChanged((VirtualCurrency)item, balance, amount);
			else if (item is VirtualGood && StoreEvents.OnGoodBalanceChanged != null)
				StoreEvents.OnGoodBalanceChanged((VirtualGood)item, balance, amount);
		}

		// compares the coin price with the coin balance
		public static bool CanAfford(string itemId)
		{
			PurchaseWithVirtualItem price = ((PurchasableVirtualItem)StoreInfo.GetItemByItemId(itemId)).PurchaseType as PurchaseWithVirtualItem;
			return price == null || price.Affordable();
		}

		public static void BuyItem(string itemId)
		{
			PurchasableVirtualItem item = (PurchasableVirtualItem)StoreInfo.GetItemByItemId(itemId);
			item.PurchaseType.Buy(item);
		}

		internal static void Purchased(PurchasableVirtualItem item)
		{
			GiveItem(item.ItemId, 1);
			if (StoreEvents.OnItemPurchased != null) StoreEvents.OnItemPurchased(item, "");
		}
	}
}
