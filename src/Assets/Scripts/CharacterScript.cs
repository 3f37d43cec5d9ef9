/*
 * Drives one customer in an NGUI cooking game: it places randomized orders, drains a patience bar,
 * checks what the player delivers, and then pays coins and leaves either happy or sad. placeOrder
 * starts a coroutine that picks tutorial orders or difficulty-based ones. Each place method adds
 * an order widget under orderGrid, appends its OrderType to customerOrders and increments
 * numberOfOrders. A matching delivery in ReciveOrder runs a chain of tweens (moveObjecTowards,
 * onObjectReachDestination, scaleDown, onScaleDownDone), which ends in checkForOrders. Update
 * drains the bar through decreaseValue and takes the sad exit when it empties; valueSet is shared
 * by both exits so only the first one to run takes effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Soomla.Store;

public class CharacterScript : MonoBehaviour 
{
	public CharacterGender gender;
	public GameObject body;
	public Animator animator;
	public UISprite expressionSprite;
	public string characterPrefix = "ch1";
	public CustomerHolderScript customerHolder;
	public UIGrid orderGrid;
	public UIProgressBar waitingBar;
	public GameObject orderBackground;
	/// <summary>
	/// Order types still outstanding. ReciveOrder rejects any delivery whose type is not here, and
	/// onScaleDownDone removes one matching entry after the served widget has shrunk away.
	/// </summary>
	public List<OrderTypeEnum> customerOrders = new List<OrderTypeEnum>();

	/// <summary>
	/// Holds only the most recently placed cooked or pancake widget. ReciveOrder compares plates
	/// and pancakes against its items array, and delivered items are tweened to it.
	/// </summary>
	private OrderCookedItems cookedItems;
	private OrderPanCakeItems pancakeItems;
	/// <summary>
	/// Widgets of the last placed juice and bakery orders, used as the tween targets for delivered
	/// items. Placing another order of the same kind overwrites them.
	/// </summary>
	private GameObject appleJuicePosition;
	private GameObject orangeJuicePosition;
	private GameObject bakeryPosition;

	/// <summary>
	/// calledBack is raised by decreaseValue once the bar reaches zero. valueSet marks that the
	/// customer has already left, happy or sad, so neither exit runs a second time.
	/// </summary>
	public bool calledBack;
	public bool valueSet;
	/// <summary>
	/// While true, decreaseValue stops draining the bar.
	/// </summary>
	private bool stopWaiting;
	/// <summary>
	/// These make the waiting and angry voice clips play once, even though the branches that check
	/// them run every frame.
	/// </summary>
	private bool waitngSet;
	private bool angrySet;

	/// <summary>
	/// rate is the number of seconds between drains, read once in Start. lastTime is the Time.time
	/// of the last drain.
	/// </summary>
	private float rate;
	private float lastTime;

	private TweenScale tweenScale;
	private TweenPosition tweenPosition;
	private GameObject tempCoinGameObject;
	private GameObject tempFace;

	/// <summary>
	/// Count of orders not yet served. It is incremented by every place method and decremented by
	/// ReciveOrder on a correct delivery before any tween starts, so checkForOrders sees zero only
	/// after the last order is matched.
	/// </summary>
	private int numberOfOrders;

	void Start()
	{
		// The drain interval is copied here, so later changes to GameManager.customerWaitRate do
		// not affect a customer who is already seated.
		rate = GameManager.instance.customerWaitRate;
		animator = GetComponent<Animator>();

		// On level 2 the cooking tutorial panel opens until the cookingtut preference is set.
		if(GameManager.instance.levelNo == 2 && PlayerPrefs.GetInt("cookingtut") == 0)
		{
			GameManager.instance.cookingTut1Panel.SetActive(true);
		}
	}

	// Update is called once per frame
	void Update () 
	{
		// The animation follows the bar value. For example, 0.7 sets isWaiting and 0.3 sets
		// isAngry. Neither flag is cleared here, so a customer whose bar drops from 0.7 to 0.3
		// ends with both set.
		if(waitingBar.value < 0.9f && waitingBar.value >= 0.5f)
		{
			animator.SetBool("isWaiting", true);
		}
		else if(waitingBar.value < 0.5f && waitingBar.value > 0)
		{
			animator.SetBool("isAngry", true);

			if(!waitngSet)
			{
				switch(gender)
				{
				case CharacterGender.Male:
					AudioSource.PlayClipAtPoint(GameManager.instance.waitingMale[Random.Range(0, GameManager.instance.waitingMale.Length)], transform.position);
					break;
				case CharacterGender.Female:
					AudioSource.PlayClipAtPoint(GameManager.instance.waitingFemale[Random.Range(0, GameManager.instance.waitingFemale.Length)], transform.position);
					break;
				}

				waitngSet = true;
			}
		}

		// This runs every frame, but decreaseValue itself throttles draining to once per rate
		// seconds.
		decreaseValue();

		// This is the sad exit. valueSet is set before sadCallBack so that later frames skip this
		// block even though calledBack stays true.
		if(calledBack && !valueSet)
		{
			if(!angrySet)
			{
				switch(gender)
				{
				case CharacterGender.Male:
					AudioSource.PlayClipAtPoint(GameManager.instance.angryMale[Random.Range(0, GameManager.instance.angryMale.Length)], transform.position);
					break;
				case CharacterGender.Female:
					AudioSource.PlayClipAtPoint(GameManager.instance.angryFemale[Random.Range(0, GameManager.instance.angryFemale.Length)], transform.position);
					break;
				}

				angrySet = true;
			}

			valueSet = true;
			Debug.Log(characterPrefix + " This character is creating problem");
			sadCallBack();
		}
	}

	/// <summary>
	/// Raises the bar directly, for example so the customer will wait longer. It does not reset
	/// lastTime.
	/// </summary>
	public void AddWaitingTime(float timeToAdd)
	{
		waitingBar.value+= timeToAdd;
	}

	public void stopWaitingTime()
	{
		stopWaiting = true;
	}

	public void resumeWaitingTime()
	{
		stopWaiting = false;
	}

	/// <summary>
	/// Once more than rate seconds have passed since lastTime and the bar is not paused, it
	/// subtracts customerHappinessDecreaseRate from the bar. For example, with rate 1 and a
	/// decrease of 0.05, a full bar is empty after about 20 seconds. Once the value is at or below
	/// zero, each eligible frame sets calledBack instead. Pausing does not move lastTime, so a
	/// drain can happen on the first frame after resuming.
	/// </summary>
	private void decreaseValue()
	{
		if(Time.time > rate + lastTime && !stopWaiting)
		{
			if(waitingBar.value > 0)
			{
				waitingBar.value-=GameManager.instance.customerHappinessDecreaseRate;
				lastTime = Time.time;
			}
			else
				calledBack = true;
		}
	}

	#region OrderCreation

	/// <summary>
	/// Adds, at random, a second drag-and-drop order that differs from the item passed in.
	/// Random.Range(1,11) gives 1 to 10, so each of the two other items has a 10% chance, and 80%
	/// of rolls (1 and 4 to 10) add nothing.
	/// </summary>
	private void randomlySelectDragAndDropItems(string item)
	{
		if(item == "apple")
		{
			switch(Random.Range(1,11))
			{
			case 1:
				break;
			case 2:
				placeOrangeJuiceOrder();
				break;
			case 3:
				placeBakeryOrder();
				break;
			}
		}
		else if(item == "orange")
		{
			switch(Random.Range(1,11))
			{
			case 1:
				break;
			case 2:
				placeAppleJuiceOrder();
				break;
			case 3:
				placeBakeryOrder();
				break;
			}
		}
		else if(item == "bakery")
		{
			switch(Random.Range(1,11))
			{
			case 1:
				break;
			case 2:
				placeAppleJuiceOrder();
				break;
			case 3:
				placeOrangeJuiceOrder();
				break;
			}
		}
	}

	/// <summary>
	/// Shows the order bubble, waits 0.3 s, and then places orders. Tutorial steps are checked
	/// first through PlayerPrefs flags: tut1, tut2 and tut3 on level 1, then cookingtut and
	/// pancaketut on level 2. Otherwise the order set depends on GameManager.ordersDifficulty.
	/// </summary>
	IEnumerator placeOrderRoutine()
	{
		StartCoroutine(showBackground());
		yield return new WaitForSeconds(0.3f);
		AudioSource.PlayClipAtPoint(GameManager.instance.placeOrder, Vector3.one);
		// The orange juice collider is turned on by default. The first tutorial turns it off so
		// that only apple juice can be served, and ReciveOrder turns it back on when that tutorial
		// completes.
		GameManager.instance.orangeJuiceCollider.enabled = true;
		if(GameManager.instance.levelNo == 1 && PlayerPrefs.GetInt("tut1complete") == 0)
		{
			GameManager.instance.orangeJuiceCollider.enabled = false;
			placeAppleJuiceOrder();
			// In endless mode the tutorial panels are skipped and the step is marked complete
			// right away.
			if(!GameManager.instance.isEndlessMode)
				GameManager.instance.tutorial1Panel.SetActive(true);
			else
				PlayerPrefs.SetInt("tut1complete", 1);
		}
		else if(GameManager.instance.levelNo == 1 && PlayerPrefs.GetInt("tut2complete") == 0)
		{
			placeBakeryOrder();
			if(!GameManager.instance.isEndlessMode)
				GameManager.instance.tutorial2Panel.SetActive(true);
			else
				PlayerPrefs.SetInt("tut2complete", 1);
		}
		else if(GameManager.instance.levelNo == 1 && PlayerPrefs.GetInt("tut3complete") == 0)
		{
			// Grants 200 coins through the Soomla store inventory before the third tutorial step
			// shows the buffs.
			StoreInventory.GiveItem(Assets.COINS_ITEM_ID, 200);
			placeAppleJuiceOrder();
			if(!GameManager.instance.isEndlessMode)
				GameManager.instance.showBuffs();
			else
				PlayerPrefs.SetInt("tut3complete", 1);
		}
		else if(GameManager.instance.levelNo == 2 && PlayerPrefs.GetInt("cookingtut") == 0)
		{
			tutCookedOrder();

		}
		else if(GameManager.instance.levelNo == 2 && PlayerPrefs.GetInt("pancaketut") == 0)
		{
			tutPanCakeOrder();
			GameManager.instance.pancakeTut1Panel.SetActive(true);
		}
		else
		{
			// Difficulty 1: Random.Range(1,5) gives 1 to 4. Each of the first three places one
			// item and passes the name it returns on, so the optional extra item is always a
			// different one. Roll 4 gives a cooked order, or apple juice on level 1.
			int orderDifficulty = GameManager.instance.ordersDifficulty;
			if(orderDifficulty == 1)
			{
				orderDifficulty = Random.Range(1, 5);
				if(orderDifficulty == 1)
				{
					randomlySelectDragAndDropItems(placeAppleJuiceOrder());
				}
				else if(orderDifficulty == 2)
				{
					randomlySelectDragAndDropItems(placeOrangeJuiceOrder());
				}
				else if(orderDifficulty == 3)
				{
					randomlySelectDragAndDropItems(placeBakeryOrder());
				}
				else if(orderDifficulty == 4)
				{
					if(GameManager.instance.levelNo != 1)
						placeCookedOrder();
					else
						placeAppleJuiceOrder();
				}
			}
			else if(orderDifficulty == 2)
			{
				// Difficulty 2: a cooked or a pancake order, then a roll from 1 to 3 names an
				// item. The named item is not placed itself; it only excludes itself from the
				// optional extra. For example, rolling 2 ("orange") gives a 10% chance each of
				// apple juice or bakery.
				orderDifficulty = Random.Range(1, 3);
				if(orderDifficulty == 1)
				{
					placeCookedOrder();
					orderDifficulty = Random.Range(1, 4);
					if(orderDifficulty == 1)
						randomlySelectDragAndDropItems("apple");
					else if(orderDifficulty == 2)
						randomlySelectDragAndDropItems("orange");
					else if(orderDifficulty == 3)
						randomlySelectDragAndDropItems("bakery");
				}else if(orderDifficulty == 2)
				{
					placePanCakeOrder();
					orderDifficulty = Random.Range(1, 4);
					if(orderDifficulty == 1)
						randomlySelectDragAndDropItems("apple");
					else if(orderDifficulty == 2)
						randomlySelectDragAndDropItems("orange");
					else if(orderDifficulty == 3)
						randomlySelectDragAndDropItems("bakery");
				}
			}
			else if(orderDifficulty == 3)
			{
				// Difficulty 3 always produces three orders: a pancake, a cooked dish and one of
				// the three drag-and-drop items.
				placePanCakeOrder();
				placeCookedOrder();
				orderDifficulty = Random.Range(1, 4);
				if(orderDifficulty == 1)
					placeAppleJuiceOrder();
				else if(orderDifficulty == 2)
					placeOrangeJuiceOrder();
				else if(orderDifficulty == 3)
					placeBakeryOrder();
			}
			// Lays out the grid's new children. The tutorial branches above do not reach this
			// call.
			orderGrid.Reposition();
		}
	}

	public void placeOrder()
	{
		StartCoroutine(placeOrderRoutine());
	}

	/// <summary>
	/// Fixed tutorial dish with egg and sandwichplate and no extras sprite, so ReciveOrder expects
	/// exactly these two item names.
	/// </summary>
	void tutCookedOrder()
	{
		cookedItems = NGUITools.AddChild(orderGrid.gameObject, GameManager.instance.orderCookedPrefab).GetComponent<OrderCookedItems>();
		cookedItems.extrasSprite.enabled = false;
		cookedItems.veggiExtrasSprite.spriteName = "sandwichplate";
		cookedItems.items = new string[2];
		cookedItems.items[0] = "egg";
		cookedItems.items[1] = cookedItems.veggiExtrasSprite.spriteName;
		cookedItems.veggiExtrasSprite.enabled = true;
		
		customerOrders.Add(cookedItems.GetComponent<OrderType>().Type);
		numberOfOrders++;
	}

	/// <summary>
	/// Level bands 1–10, 11–20 and 21–30 choose the extras list. Difficulty 1 asks for egg plus a
	/// veggie (two items), and any other difficulty adds an extra (three items). For a level
	/// outside 1 to 30 nothing is placed and cookedItems keeps its previous value.
	/// </summary>
	void placeCookedOrder()
	{
		if(GameManager.instance.levelNo > 0 && GameManager.instance.levelNo < 11)
		{
			if(GameManager.instance.ordersDifficulty == 1)
			{
				cookedItems = NGUITools.AddChild(orderGrid.gameObject, GameManager.instance.orderCookedPrefab).GetComponent<OrderCookedItems>();
				cookedItems.extrasSprite.enabled = false;
				cookedItems.veggiExtrasSprite.spriteName = GameManager.instance.orderCookedVeggisList[Random.Range(0,GameManager.instance.orderCookedVeggisList.Length)];
				cookedItems.items = new string[2];
				cookedItems.items[0] = "egg";
				cookedItems.items[1] = cookedItems.veggiExtrasSprite.spriteName;
				cookedItems.veggiExtrasSprite.enabled = true;
			
				customerOrders.Add(cookedItems.GetComponent<OrderType>().Type);
				numberOfOrders++;
			}
			else
			{
				cookedItems = NGUITools.AddChild(orderGrid.gameObject, GameManager.instance.orderCookedPrefab).GetComponent<OrderCookedItems>();
				cookedItems.items = new string[3];
				cookedItems.items[0] = "egg";
				cookedItems.extrasSprite.spriteName = GameManager.instance.orderCookedExtrasList[Random.Range(0,GameManager.instance.orderCookedExtrasList.Length)];
				cookedItems.veggiExtrasSprite.spriteName = GameManager.instance.orderCookedVeggisList[Random.Range(0,GameManager.instance.orderCookedVeggisList.Length)];
				cookedItems.items[1] = cookedItems.veggiExtrasSprite.spriteName;
				cookedItems.items[2] = cookedItems.extrasSprite.spriteName;
				cookedItems.veggiExtrasSprite.enabled = true;
				cookedItems.extrasSprite.enabled = true;
			
				customerOrders.Add(cookedItems.GetComponent<OrderType>().Type);
				numberOfOrders++;
			}
		}
		else if(GameManager.instance.levelNo > 10 && GameManager.instance.levelNo < 21)
		{
			if(GameManager.instance.ordersDifficulty == 1)
			{
				cookedItems = NGUITools.AddChild(orderGrid.gameObject, GameManager.instance.orderCookedPrefab).GetComponent<OrderCookedItems>();
				cookedItems.extrasSprite.enabled = false;
				cookedItems.veggiExtrasSprite.spriteName = GameManager.instance.orderCookedVeggisList[Random.Range(0,GameManager.instance.orderCookedVeggisList.Length)];
				cookedItems.items = new string[2];
				cookedItems.items[0] = "egg";
				cookedItems.items[1] = cookedItems.veggiExtrasSprite.spriteName;
				cookedItems.veggiExtrasSprite.enabled = true;
			
				customerOrders.Add(cookedItems.GetComponent<OrderType>().Type);
				numberOfOrders++;
			}
			else
			{
				cookedItems = NGUITools.AddChild(orderGrid.gameObject, GameManager.instance.orderCookedPrefab).GetComponent<OrderCookedItems>();
				cookedItems.items = new string[3];
				cookedItems.items[0] = "egg";
				cookedItems.extrasSprite.spriteName = GameManager.instance.orderCookedExtrasList2[Random.Range(0,GameManager.instance.orderCookedExtrasList2.Length)];
				cookedItems.veggiExtrasSprite.spriteName = GameManager.instance.orderCookedVeggisList[Random.Range(0,GameManager.instance.orderCookedVeggisList.Length)];
				cookedItems.items[1] = cookedItems.veggiExtrasSprite.spriteName;
				cookedItems.items[2] = cookedItems.extrasSprite.spriteName;
				cookedItems.veggiExtrasSprite.enabled = true;
				cookedItems.extrasSprite.enabled = true;
			
				customerOrders.Add(cookedItems.GetComponent<OrderType>().Type);
				numberOfOrders++;
			}
		}
		else if(GameManager.instance.levelNo > 20 && GameManager.instance.levelNo < 31)
		{
			if(GameManager.instance.ordersDifficulty == 1)
			{
				cookedItems = NGUITools.AddChild(orderGrid.gameObject, GameManager.instance.orderCookedPrefab).GetComponent<OrderCookedItems>();
				cookedItems.extrasSprite.enabled = false;
				cookedItems.veggiExtrasSprite.spriteName = GameManager.instance.orderCookedVeggisList[Random.Range(0,GameManager.instance.orderCookedVeggisList.Length)];
				cookedItems.items = new string[2];
				cookedItems.items[0] = "egg";
				cookedItems.items[1] = cookedItems.veggiExtrasSprite.spriteName;
				cookedItems.veggiExtrasSprite.enabled = true;
			
				customerOrders.Add(cookedItems.GetComponent<OrderType>().Type);
				numberOfOrders++;
			}
			else
			{
				cookedItems = NGUITools.AddChild(orderGrid.gameObject, GameManager.instance.orderCookedPrefab).GetComponent<OrderCookedItems>();
				cookedItems.items = new string[3];
				cookedItems.items[0] = "egg";
				cookedItems.extrasSprite.spriteName = GameManager.instance.orderCookedExtrasList3[Random.Range(0,GameManager.instance.orderCookedExtrasList3.Length)];
				// Sprites whose name contains "patty" are resized to 30 by 25.
				if(cookedItems.extrasSprite.spriteName.Contains("patty"))
					cookedItems.extrasSprite.SetDimensions(30,25);
				cookedItems.veggiExtrasSprite.spriteName = GameManager.instance.orderCookedVeggisList[Random.Range(0,GameManager.instance.orderCookedVeggisList.Length)];
				cookedItems.items[1] = cookedItems.veggiExtrasSprite.spriteName;
				cookedItems.items[2] = cookedItems.extrasSprite.spriteName;
				cookedItems.veggiExtrasSprite.enabled = true;
				cookedItems.extrasSprite.enabled = true;
			
				customerOrders.Add(cookedItems.GetComponent<OrderType>().Type);
				numberOfOrders++;
			}
		}
	}

	/// <summary>
	/// Writes into the items array the prefab already carries, so the prefab must provide at least
	/// two slots: slot 0 for the topping and slot 1 for the syrup.
	/// </summary>
	void tutPanCakeOrder()
	{
		pancakeItems = NGUITools.AddChild(orderGrid.gameObject, GameManager.instance.orderPanCakePrefab).GetComponent<OrderPanCakeItems>();
		pancakeItems.extrasSprite.spriteName = "pancake-pineapple";
		pancakeItems.items[0] = pancakeItems.extrasSprite.spriteName;
		pancakeItems.extrasSprite.enabled = true;
		
		pancakeItems.syrupSprite.spriteName = "choco-syrup";
		pancakeItems.items[1] = pancakeItems.syrupSprite.spriteName;
		pancakeItems.syrupSprite.enabled = true;
		
		customerOrders.Add(pancakeItems.GetComponent<OrderType>().Type);
		numberOfOrders++;
	}

	/// <summary>
	/// The topping list is chosen by level band. For a level outside 1 to 30 the extras sprite
	/// keeps the prefab's sprite name, and that name becomes the required topping.
	/// </summary>
	void placePanCakeOrder()
	{
		pancakeItems = NGUITools.AddChild(orderGrid.gameObject, GameManager.instance.orderPanCakePrefab).GetComponent<OrderPanCakeItems>();
		if(GameManager.instance.levelNo > 0 && GameManager.instance.levelNo < 11)
		{
			pancakeItems.extrasSprite.spriteName = GameManager.instance.orderPanCakeExtras[Random.Range(0,GameManager.instance.orderPanCakeExtras.Length)];
		}
		else if(GameManager.instance.levelNo > 10 && GameManager.instance.levelNo < 21)
		{
			pancakeItems.extrasSprite.spriteName = GameManager.instance.orderPanCakeExtras2[Random.Range(0,GameManager.instance.orderPanCakeExtras2.Length)];
		}
		else if(GameManager.instance.levelNo > 20 && GameManager.instance.levelNo < 31)
		{
			pancakeItems.extrasSprite.spriteName = GameManager.instance.orderPanCakeExtras3[Random.Range(0,GameManager.instance.orderPanCakeExtras3.Length)];
		}
		pancakeItems.items[0] = pancakeItems.extrasSprite.spriteName;
		pancakeItems.extrasSprite.enabled = true;

		pancakeItems.syrupSprite.spriteName = GameManager.instance.orderPanCakeSyrup[Random.Range(0,GameManager.instance.orderPanCakeSyrup.Length)];
		pancakeItems.items[1] = pancakeItems.syrupSprite.spriteName;
		pancakeItems.syrupSprite.enabled = true;

		customerOrders.Add(pancakeItems.GetComponent<OrderType>().Type);
		numberOfOrders++;
	}

	/// <summary>
	/// Each of these three methods returns a fixed name, which randomlySelectDragAndDropItems uses
	/// to avoid ordering the same item twice.
	/// </summary>
	string placeAppleJuiceOrder()
	{
		appleJuicePosition = NGUITools.AddChild(orderGrid.gameObject, GameManager.instance.orderAppleJuice);
		customerOrders.Add(appleJuicePosition.GetComponent<OrderType>().Type);
		numberOfOrders++;
		return "apple";
	}

	string placeOrangeJuiceOrder()
	{
		orangeJuicePosition = NGUITools.AddChild(orderGrid.gameObject, GameManager.instance.orderOrangeJuice);
		customerOrders.Add(orangeJuicePosition.GetComponent<OrderType>().Type);
		numberOfOrders++;
		return "orange";
	}

	string placeBakeryOrder()
	{
		bakeryPosition = NGUITools.AddChild(orderGrid.gameObject, GameManager.instance.orderBakery);
		customerOrders.Add(bakeryPosition.GetComponent<OrderType>().Type);
		numberOfOrders++;
		return "bakery";
	}

	#endregion

	/// <summary>
	/// Returns true whenever the delivery was handled here, including a plate or pancake with wrong
	/// contents that is sent back to its position. Returns false when the type was not ordered, the
	/// pancake is empty, or the tag matches no branch.
	/// </summary>
	public bool ReciveOrder(GameObject recivedOrder)
	{
		OrderType orderType = recivedOrder.GetComponent<OrderType>();
		if(customerOrders.Contains(orderType.Type))
		{

		}
		else
		{
			return false;
		}


		// Works on the plate's own list, so removing null and empty entries changes the plate
		// itself. Each required item must be present, but extra items on the plate are allowed.
		// For example, needing {egg, tomato} accepts {egg, tomato, cheese} and sends {egg} back.
		if(recivedOrder.tag == Tags.Plate)
		{
			List<string> orders = recivedOrder.GetComponent<PlateScript>().items;
			orders.Remove(null);
				orders.RemoveAll(plateItem => plateItem == string.Empty);
				foreach(string item in cookedItems.items)
				{
					if(item == string.Empty)
					{
						orders.Remove(string.Empty);
					}
				}
			orders.Sort();
			for(int i = 0;i < cookedItems.items.Length;i++)
			{
				if(!orders.Contains(cookedItems.items[i]))
				{
					recivedOrder.GetComponent<DragAndDropItemPlate>().returnToPostion();
					return true;
				}
			}
					
			// Frees the plate holder the plate came from before tweening the plate to the order
			// widget.
			numberOfOrders--;
			recivedOrder.GetComponent<DragAndDropItemPlate>().lastUsedPlateHolder.GetComponent<PlateHolderScript>().canUse = true;
			moveObjecTowards(cookedItems.gameObject, recivedOrder);
			return true;
		}
		else if(recivedOrder.tag == Tags.PanCake)
		{
			List<string> orders = recivedOrder.GetComponent<PanCakeScript>().items;
			// An empty pancake is destroyed instead of being returned.
			if(orders.Count == 0)
			{
				NGUITools.Destroy(recivedOrder);
				return false;
			}
			orders.Remove(null);

			for(int i = 0;i < pancakeItems.items.Length;i++)
			{
				if(!orders.Contains(pancakeItems.items[i]))
				{
					recivedOrder.GetComponent<DragAndDropItemPanCake>().returnToPostion();
					return true;
				}
			}

			// Serving a correct pancake during the level 2 pancake tutorial hides its last panel
			// and marks that tutorial complete.
			if(GameManager.instance.levelNo == 2 && PlayerPrefs.GetInt("cookingtut") == 1 && PlayerPrefs.GetInt("pancaketut") == 0)
			{
				GameManager.instance.pancakeTut4Panel.SetActive(false);
				PlayerPrefs.SetInt("pancaketut", 1);
			}
			numberOfOrders--;
			moveObjecTowards(pancakeItems.gameObject, recivedOrder);
			return true;
		}

		else if(recivedOrder.tag == Tags.AppleJuice)
		{
			// The first apple juice served finishes tutorial 1, restores the orange juice collider
			// and asks GameManager for the next customer.
			if(PlayerPrefs.GetInt("tut1complete") == 0)
			{
				PlayerPrefs.SetInt("tut1complete", 1);
				GameManager.instance.orangeJuiceCollider.enabled = true;
				GameManager.instance.tutorial1Panel.SetActive(false);
				GameManager.instance.sendCustomer1();
			}

			numberOfOrders--;
			moveObjecTowards(appleJuicePosition, recivedOrder);
			return true;
		}
		else if(recivedOrder.tag == Tags.OrangeJuice)
		{
			numberOfOrders--;
			moveObjecTowards(orangeJuicePosition, recivedOrder);
			return true;
		}
		else 
		{
			if(recivedOrder.tag == Tags.Bakery)
			{
				// The first bakery item served finishes tutorial 2 in the same way.
				if(PlayerPrefs.GetInt("tut2complete") == 0)
				{
					PlayerPrefs.SetInt("tut2complete", 1);
					GameManager.instance.tutorial2Panel.SetActive(false);
					GameManager.instance.sendCustomer3();
				}
				
				numberOfOrders--;
				moveObjecTowards(bakeryPosition, recivedOrder);
				return true;
			}
		}
		return false;
	}
	
	public IEnumerator showBackground()
	{
		yield return new WaitForSeconds(0.0f);
		orderBackground.SetActive(true);
	}

	/// <summary>
	/// Moves the delivered item onto its order widget over 0.1 s in world space. The delegate is
	/// bound by method name, and its parameters match onObjectReachDestination's signature: slot 0
	/// is the moved item and slot 1 is the widget.
	/// </summary>
	void moveObjecTowards(GameObject destination, GameObject objectToMove)
	{
		TweenPosition tweenPosition = objectToMove.AddComponent<TweenPosition>();
		tweenPosition.to = destination.transform.position;
		tweenPosition.from = objectToMove.transform.position;
		tweenPosition.duration = 0.1f;
		tweenPosition.worldSpace = true;
		
		EventDelegate del = new EventDelegate(this, "onObjectReachDestination");
		del.parameters[0].value = objectToMove;
		del.parameters[1].value = destination;
		EventDelegate.Add(tweenPosition.onFinished, del);
		
		tweenPosition.PlayForward();
	}
	
	/// <summary>
	/// Destroys the delivered item and, for a pancake, hides the position it was made at. It then
	/// starts shrinking the order widget it reached.
	/// </summary>
	void onObjectReachDestination(GameObject go, GameObject objectToScale)
	{
		if(go.tag == Tags.PanCake)
		{
			go.GetComponent<PanCakeScript>().lastUsedPostion.gameObject.SetActive(false);
		}
		AudioSource.PlayClipAtPoint(GameManager.instance.orderComplete, Vector3.one);
		
		NGUITools.Destroy(go);
		scaleDown(objectToScale);
	}

	/// <summary>
	/// When the tween finishes, onScaleDownDone receives the widget and destroys it.
	/// </summary>
	void scaleDown(GameObject objectToScale)
	{
		TweenScale scale = objectToScale.AddComponent<TweenScale>();
		scale.from = new Vector3(1, 1, 1);
		scale.to = new Vector3(0, 0, 0);
		scale.duration = 0.2f;
		scale.animationCurve =
			new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1.25f), new Keyframe(1, 0));
		EventDelegate del = new EventDelegate(this, "onScaleDownDone");
		del.parameters[0].value = objectToScale;
		EventDelegate.Add(scale.onFinished, del);
		
		scale.PlayForward();
	}

	/// <summary>
	/// A coin flies from the given transform to the coin counter in 0.7 s, and a random happy clip
	/// is played. tweenPosition and tempCoinGameObject are fields, so a second call before the
	/// first coin arrives replaces them.
	/// </summary>
	public void sendCoins(Transform from)
	{
		tempCoinGameObject = NGUITools.AddChild(gameObject, GameManager.instance.coinPrefab);
		
		tweenPosition = tempCoinGameObject.AddComponent<TweenPosition>();
		tweenPosition.duration = 0.7f; 
		tweenPosition.from = from.position;
		tweenPosition.to = GameManager.instance.coinTopPostion.transform.position;
		tweenPosition.worldSpace = true;
		EventDelegate.Add(tweenPosition.onFinished, new EventDelegate.Callback(onCoinsReached));
		tweenPosition.PlayForward();
		if(gender == CharacterGender.Male)
		{
			AudioSource.PlayClipAtPoint(GameManager.instance.happyMale[Random.Range(0, GameManager.instance.happyMale.Length)], Vector3.one);
		}
		else
		{
			AudioSource.PlayClipAtPoint(GameManager.instance.happyFemale[Random.Range(0, GameManager.instance.happyFemale.Length)], Vector3.one);
		}
	}

	/// <summary>
	/// Adds the earned amount to the number parsed from the coin label and writes the result back
	/// into the label's text. The cast truncates, so a level 3 customer with 3 stars gives 3*3*0.5
	/// = 4.5, which becomes 4 coins.
	/// </summary>
	void onCoinsReached()
	{
		AudioSource.PlayClipAtPoint(GameManager.instance.coinClip, transform.position);

		GameManager.instance.coinsLabel.text = (System.Convert.ToInt32(GameManager.instance.coinsLabel.text)
		                                        + (int)calculateCoins()).ToString();
		NGUITools.Destroy(tempCoinGameObject);
		NGUITools.AddChild(GameManager.instance.coinTopPostion.gameObject, GameManager.instance.coinsParticlePrfab);
		tweenScale = GameManager.instance.coinTopPostion.gameObject.AddComponent<TweenScale>();
		tweenScale.from = new Vector3(1, 1, 1);
		tweenScale.to = new Vector3(1.2f, 1.2f, 1.2f);
		tweenScale.duration = 0.3f;
		tweenScale.animationCurve =
			new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
		EventDelegate.Add(tweenScale.onFinished, new EventDelegate.Callback(onTweenScaleComplete));
		tweenScale.PlayForward();
	}

	/// <summary>
	/// Stars come from the bar when the coins arrive; the bar is frozen by then because
	/// happyCallBack sets stopWaiting. For example, a value of 0.5 is 50%, which gives 2 stars and
	/// 4 coins on level 4. A bar at 0 gives 0 stars and so 0 coins.
	/// </summary>
	float calculateCoins()
	{
		float coinsToReturn = 0;
		float percentage = (waitingBar.value / 1) * 100; 
		int star = 0;
		
		if(percentage >= 66)
		{
			star = 3;
		}
		else if(percentage >= 33 && percentage < 66)
		{
			star = 2;
		}
		else if(percentage > 0 && percentage < 33)
		{
			star = 1;
		}
		
		coinsToReturn = GameManager.instance.levelNo * star * 0.5f;
		
		return coinsToReturn;
	}

	void onTweenScaleComplete()
	{
		NGUITools.Destroy(tweenScale);
	}

	/// <summary>
	/// Removes the first matching type from customerOrders, destroys the widget, and then checks
	/// whether anything is still outstanding.
	/// </summary>
	void onScaleDownDone(GameObject go)
	{
		customerOrders.Remove(go.GetComponent<OrderType>().Type);
		NGUITools.Destroy(go);
		StartCoroutine(checkForOrders());
	}

	/// <summary>
	/// The valueSet check stops a customer who has already left sad from also being paid and sent
	/// off happy.
	/// </summary>
	IEnumerator checkForOrders()
	{
		yield return new WaitForSeconds(0.1f);
		if(numberOfOrders == 0 && !valueSet)
		{
			happyCallBack();
			sendCoins(transform);
		}
	}

	#region CallBackMeathods

	/// <summary>
	/// Sets valueSet so that Update cannot run the sad exit afterwards. It lowers the panel depth,
	/// frees the customer spot and flies a happy face to the counter.
	/// </summary>
	void happyCallBack()
	{
		stopWaiting = true;
		valueSet = true;

		GetComponent<UIPanel>().depth = -2;
	   
		GameManager.instance.callBackCustomer(gameObject);

		orderBackground.SetActive(false);
		customerHolder.isSpotFree = true;
		
		tempFace = NGUITools.AddChild(gameObject.transform.parent.gameObject, GameManager.instance.happyFacePrefab);
		TweenPosition pos = tempFace.AddComponent<TweenPosition>();
		pos.from = gameObject.transform.position;
		pos.to = GameManager.instance.happyFacePosition.transform.position;
		pos.worldSpace = true;
		pos.duration = 0.5f;
		EventDelegate.Add(pos.onFinished, new EventDelegate.Callback(onHappyFaceReached));
		pos.Play();
		waitingBar.gameObject.SetActive(false);
	}

	/// <summary>
	/// Unlike the happy exit, this also hides the order grid. It does not set valueSet itself,
	/// because Update sets it before calling here.
	/// </summary>
	void sadCallBack()
	{
		GetComponent<UIPanel>().depth = -2;
		stopWaiting = true;
		orderBackground.SetActive(false);
		orderGrid.gameObject.SetActive(false);
		customerHolder.isSpotFree = true;
		tempFace = NGUITools.AddChild(gameObject.transform.parent.gameObject, GameManager.instance.sadFacePrefab);
		TweenPosition pos = tempFace.AddComponent<TweenPosition>();
		pos.from = gameObject.transform.position;
		pos.to = GameManager.instance.sadFacePosition.transform.position;
		pos.worldSpace = true;
		pos.duration = 0.5f;
		EventDelegate.Add(pos.onFinished, new EventDelegate.Callback(onSadReached));
		pos.Play();
		waitingBar.gameObject.SetActive(false);
		
		GameManager.instance.callBackCustomer(gameObject);
	}

	/// <summary>
	/// Pulses the happy counter icon and increments the number shown on its label.
	/// </summary>
	void onHappyFaceReached()
	{
		Debug.Log("Sad face reached smilies");
		AudioSource.PlayClipAtPoint(GameManager.instance.happyClip, transform.position);

		TweenScale tweenScale = GameManager.instance.happyFacePosition.gameObject.AddComponent<TweenScale>();
		tweenScale.from = new Vector3(1, 1, 1);
		tweenScale.to = new Vector3(1.2f, 1.2f, 1.2f);
		tweenScale.duration = 0.3f;
		tweenScale.animationCurve =
			new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
		EventDelegate del = new EventDelegate(this, "happyFaceTweenScaleComplete");
		del.parameters[0].value = tweenScale;
		EventDelegate.Add(tweenScale.onFinished, del);
		tweenScale.PlayForward();

		int i = System.Convert.ToInt32(GameManager.instance.happyCustomersLabel.text);
		i++;
		GameManager.instance.happyCustomersLabel.text = i.ToString();
	}

	/// <summary>
	/// Reuses happyFaceTweenScaleComplete to remove its own scale tween once it finishes.
	/// </summary>
	void onSadReached()
	{
		TweenScale tweenScale = GameManager.instance.sadFacePosition.gameObject.AddComponent<TweenScale>();
		tweenScale.from = new Vector3(1, 1, 1);
		tweenScale.to = new Vector3(1.2f, 1.2f, 1.2f);
		tweenScale.duration = 0.3f;
		tweenScale.animationCurve =
			new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
		EventDelegate del = new EventDelegate(this, "happyFaceTweenScaleComplete");
		del.parameters[0].value = tweenScale;
		EventDelegate.Add(tweenScale.onFinished, del);
		tweenScale.PlayForward();
		
		int i = System.Convert.ToInt32(GameManager.instance.SadCustomersLabel.text);
		i++;
		GameManager.instance.SadCustomersLabel.text = i.ToString();
	}


	/// <summary>
	/// Removes the finished tween component so that repeated pulses do not stack components on the
	/// same object.
	/// </summary>
	void happyFaceTweenScaleComplete(TweenScale _tweenScale)
	{
		Destroy(_tweenScale);
	}
#endregion

	#region Backgrounds

	/// <summary>
	/// Sprite names are built as the prefix plus a suffix, so with the default prefix this gives
	/// "ch1normal".
	/// </summary>
	public void NormalSprite()
	{
		expressionSprite.spriteName = characterPrefix + "normal";
	}

	public void AngrySprite()
	{
		expressionSprite.spriteName = characterPrefix + "angry";
	}

	public void WaitingSprite()
	{
		StartCoroutine(WaitingRoutine());
	}

	/// <summary>
	/// Shows the two waiting frames once each, 0.2 s apart, and then stops on the second frame.
	/// </summary>
	IEnumerator WaitingRoutine()
	{
		expressionSprite.spriteName = characterPrefix + "waiting1";
		yield return new WaitForSeconds(0.2f);
		expressionSprite.spriteName = characterPrefix + "waiting2";
		yield return new WaitForSeconds(0.2f);
	}

	public void HappySprite()
	{
		expressionSprite.spriteName = characterPrefix + "happy";
	}

	public void SadSprite()
	{
		expressionSprite.spriteName = characterPrefix + "sad";
	}
	#endregion
}
