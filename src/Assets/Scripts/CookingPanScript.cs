/*
 * Keeps a pan's canUse flag and lock overlay in step with the player's store balance for panID.
 * Start checks the balance outside endless mode, and balance-change events keep it current
 * afterwards; any nonzero balance unlocks and zero locks. isEmpty is set by the cooked items when
 * they leave the pan.
 */
using UnityEngine;
using Soomla.Store;

public class CookingPanScript : MonoBehaviour
{
	public string panID;
    public GameObject cookMeter;
    public bool canUse;
    public bool isEmpty;
    public GameObject lockedTexture;

	/// <summary>
	/// Subscribed only while enabled, so a disabled pan ignores balance changes.
	/// </summary>
	void OnEnable ()
	{
		StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
	}

	void OnDisable ()
	{
		StoreEvents.OnGoodBalanceChanged -= onGoodBalanceChanged;
	}
	
	public void onGoodBalanceChanged (VirtualGood good, int balance, int amountAdded){		
        if (good.ItemId == panID && balance != 0)
        {
            unlockPan();
        }else if(good.ItemId == panID && balance == 0){
            lockPan();
        }
	}

    void lockPan(){
        canUse = false;
        if (lockedTexture != null)
        {
            lockedTexture.SetActive(true);
        }
    }

    void Start(){
		// In endless mode neither lock nor unlock runs, so canUse keeps its scene value.
		if (!GameManager.instance.isEndlessMode)
		{
			if (StoreInventory.GetItemBalance (panID) > 0)
			{
				unlockPan ();
			}else if (StoreInventory.GetItemBalance (panID) == 0){
				lockPan ();
			}
		}
    }

    void unlockPan(){
        canUse = true;
        if (lockedTexture != null)
        {
            lockedTexture.SetActive(false);
        }
    }
}
