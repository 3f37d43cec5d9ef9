/*
 * Runs the starter-package offer and first-run store setup on the menu scene, and loads the game
 * scene. Start initializes the store if needed. Once the store reports ready, onStoreIntitialized
 * grants the first plate on a fresh install, or otherwise opens the offer if the package is not
 * owned. Buying goes through the store, and the purchase event, not buyStarterPkg, grants the
 * package contents.
 */
using UnityEngine;
using Soomla.Store;

public class LevelLoad : MonoBehaviour
{
	
		public GameObject starterScreen;
		public GameObject purchasedDialog;
		public GameObject packageBtn;
		public static LevelLoad instance;

		/// <summary>
		/// Handlers are added on enable and removed on disable, so store events reach this object
		/// only while it is active.
		/// </summary>
		void OnEnable ()
		{
				StoreEvents.OnSoomlaStoreInitialized += onStoreIntitialized;
				StoreEvents.OnItemPurchased += onItemPurchased;
		}
		void OnDisable ()
		{
				StoreEvents.OnSoomlaStoreInitialized -= onStoreIntitialized;
				StoreEvents.OnItemPurchased -= onItemPurchased;
		}
		void onStoreIntitialized ()
		{
				// On a first run the plate grant takes the place of the else-if branch, so the
				// offer screen does not open on that run.
				if (StoreInventory.GetItemBalance (Assets.PLATE_ID) == 0) {
						StoreInventory.GiveItem (Assets.PLATE_ID, 1);
				} else if (StoreInventory.GetItemBalance (Assets.STARTER_PKG_ID) == 0) {
						starterScreen.SetActive (true);
				}
				if (StoreInventory.GetItemBalance (Assets.STARTER_PKG_ID) >= 1) {
						packageBtn.SetActive (false);
				}
		}

		void onItemPurchased (PurchasableVirtualItem pvi, string s)
		{
				if (pvi.ItemId == Assets.STARTER_PKG_ID) {
						starterPkgPurchased ();
				}
		}
		
		/// <summary>
		/// Requests a purchase of only the first pan slot with zero balance, checking 2 to 6 in
		/// order; if all are owned, it does nothing.
		/// </summary>
		void purchaseStovePos ()
		{

				if (StoreInventory.GetItemBalance (Assets.PAN2_ITEM_ID) == 0) {
						StoreInventory.BuyItem (Assets.PAN2_ITEM_ID);
				} else if (StoreInventory.GetItemBalance (Assets.PAN3_ITEM_ID) == 0) {
						StoreInventory.BuyItem (Assets.PAN3_ITEM_ID);
				} else if (StoreInventory.GetItemBalance (Assets.PAN4_ITEM_ID) == 0) {
						StoreInventory.BuyItem (Assets.PAN4_ITEM_ID);

				} else if (StoreInventory.GetItemBalance (Assets.PAN5_ITEM_ID) == 0) {
						StoreInventory.BuyItem (Assets.PAN5_ITEM_ID);
				} else if (StoreInventory.GetItemBalance (Assets.PAN6_ITEM_ID) == 0) {
						StoreInventory.BuyItem (Assets.PAN6_ITEM_ID);
				}
		}

		/// <summary>
		/// Same first-missing pattern for plate slots 1 to 5.
		/// </summary>
		void purchasePlatePos ()
		{
				if (StoreInventory.GetItemBalance (Assets.PLATE1_ITEM_ID) == 0) {
						StoreInventory.BuyItem (Assets.PLATE1_ITEM_ID);
				} else if (StoreInventory.GetItemBalance (Assets.PLATE2_ITEM_ID) == 0) {
						StoreInventory.BuyItem (Assets.PLATE2_ITEM_ID);
				} else if (StoreInventory.GetItemBalance (Assets.PLATE3_ITEM_ID) == 0) {
						StoreInventory.BuyItem (Assets.PLATE3_ITEM_ID);
				} else if (StoreInventory.GetItemBalance (Assets.PLATE4_ITEM_ID) == 0) {
						StoreInventory.BuyItem (Assets.PLATE4_ITEM_ID);
				} else if (StoreInventory.GetItemBalance (Assets.PLATE5_ITEM_ID) == 0) {
						StoreInventory.BuyItem (Assets.PLATE5_ITEM_ID);
				}
		}
	
		/// <summary>
		/// Called from the purchase event. It closes the offer UI, grants coins and three of each
		/// boost, then requests the next pan and plate slot.
		/// </summary>
		void starterPkgPurchased ()
		{
				packageBtn.SetActive (false);
				purchasedDialog.SetActive (false);
				starterScreen.SetActive (false);
				StoreInventory.GiveItem (Assets.COINS_ITEM_ID, 1500);
				StoreInventory.GiveItem (Assets.AUTO_TRASH_ID, 3);
				StoreInventory.GiveItem (Assets.AUTO_SHUTDOWN_ID, 3);
				StoreInventory.GiveItem (Assets.CLOWN_ID, 3);
				StoreInventory.GiveItem (Assets.HAPPINESS_CHARM_ID, 3);
				purchaseStovePos ();
				purchasePlatePos ();
		}

		public void buyStarterPkg ()
		{
				if (StoreInventory.GetItemBalance (Assets.STARTER_PKG_ID) == 0) {
						StoreInventory.BuyItem (Assets.STARTER_PKG_ID);
						ConsoliAds.Instance.LogScreen("OfferBuyButtonClicked");
				}
		}
		
		
		public void okBtnClicked ()
		{
				purchasedDialog.SetActive (false);
		}
		
		public void showStarterScreen ()
		{
				ConsoliAds.Instance.LogScreen("OfferStarterScreenDisplayed");
				starterScreen.SetActive (true);
		}
		public void closeStartScreen ()
		{
				starterScreen.SetActive (false);
		}
		void Start ()
		{
				instance = this;
		
				// If the store was already initialized, the package button is hidden here when the
				// package is owned.
				if (SoomlaStore.Initialized) {
						if (StoreInventory.GetItemBalance (Assets.STARTER_PKG_ID) == 0) {
						} else {
								packageBtn.SetActive (false);
						}
				}
				if (!SoomlaStore.Initialized) {
						SoomlaStore.Initialize (new Assets ());
				}
			
		}
	
		public void loadLevel ()
		{
				Application.LoadLevel ("MainGame");
		}
		void Update ()
		{

		}
}
