using UnityEngine;
using Soomla.Store;

/// <summary>
/// Creation Date:  31-07-2015
/// Description:  Custom script attached to Plate Holder Prefab, Contains methods to lock/unlock a plate holder 
/// base upon plates owned by user
/// </summary>
public class PlateHolderScript : MonoBehaviour {
	public string plateID;
	public bool canUse;
	public GameObject lockedTexture;


	void OnEnable ()
		{
				StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
		}
		void OnDisable ()
		{
				StoreEvents.OnGoodBalanceChanged -= onGoodBalanceChanged;
		}
		/// <summary>
		/// Only events for this holder's plateID matter. Any nonzero balance unlocks it, and zero
		/// locks it.
		/// </summary>
		public void onGoodBalanceChanged (VirtualGood good, int balance, int amountAdded)
		{
				if (good.ItemId == plateID && balance != 0) {
						unlockHolder ();
				} else if (good.ItemId == plateID && balance == 0) {
						lockHolder ();
				}
		}
	void Start () {
			// The balance is read here so plates bought before this scene loaded already show as
			// unlocked.
			if(StoreInventory.GetItemBalance(plateID)> 0){
				unlockHolder ();
			}else if(StoreInventory.GetItemBalance(plateID)==0){
				lockHolder ();
			}
	}
	void unlockHolder(){
		// Without a lockedTexture, canUse is never changed and keeps its Inspector value.
		if (lockedTexture != null) {
			lockedTexture.SetActive (false);
			canUse = true;
		} 
	
	}
	void lockHolder(){
		if (lockedTexture != null) {
			lockedTexture.SetActive (true);
			canUse = false;
		} 

	}
}
