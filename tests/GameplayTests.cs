/*
 * Plays the MainGame scene through the example's command host and checks level setup, customers
 * and their orders, cooking, plates, pancakes, serving, trash, pause, endless mode and the level's
 * end. Each test starts from GameTest's fresh install and launches a level with Play, mostly
 * through FirstCustomer. It then drives the level with Run commands (click, drag and wait) and
 * reads labels, PlayerPrefs, store balances and GameManager fields. Some tests write GameManager
 * fields or labels directly to reach a state quickly. The game's state is shared statically, which
 * is why GameTest turns off parallel test runs.
 */
using System.Linq;
using GUIAnimSystemNGUI;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class GameplayTests : GameTest
{
	/// <summary>
	/// Read on every use rather than stored, since some tests launch the scene more than once.
	/// </summary>
	static GameManager GM { get { return GameManager.instance; } }

	// ordinary play up to the first customer's order
	CharacterScript FirstCustomer(int level, int seed = 1, bool endless = false)
	{
		Play(level, seed, endless);
		// In a level, the target screen's OK button starts play. Endless mode shows no target
		// screen, so it only waits. The four seconds give the first customer time to reach
		// customersOnTable.
		Run(endless ? "wait 1" : "click GuiAnimScript targetOkButton", "wait 4");
		return Customer(0);
	}

	static CharacterScript Customer(int i)
	{
		// i must be below customersOnTable's count; customers are indexed in the order the list
		// holds them.
		return GM.customersOnTable[i].GetComponent<CharacterScript>();
	}

	static OrderCookedItems Cooked(CharacterScript customer)
	{
		// The icon's path goes through the customer's object name. Item gives null when the
		// customer has no cooked order.
		return Item<OrderCookedItems>(customer.name + "/orderGrid/OrderCooked");
	}

	static bool In(string path)
	{
		// isIn is the element's last MoveIn or MoveOut, not its visibility; Shown checks
		// activeInHierarchy instead.
		return Get<GEAnimNGUI>(path).isIn;
	}

	static string Sound()
	{
		// Name of the clip most recently passed to AudioSource.PlayClipAtPoint.
		return AudioSource.lastPlayed.name;
	}

	static T Item<T>(string path) where T : Component
	{
		// Host.Find gives null for a path with no object, and so does Item, which lets tests check
		// that something is gone.
		GameObject go = Host.Find(path);
		return go == null ? null : go.GetComponent<T>();
	}

	// an item with a height offset, tapped twice (pressed and let go without a drag): how far it moved; no scale tween is left
	float Tap(string path)
	{
		UIDragDropItem item = Item<UIDragDropItem>(path);
		item.heightOffset = 10;
		float y = item.transform.localPosition.y;
		// Press and release are sent straight to the object with no OnDragStart between them, so
		// no drag starts and any movement comes from the press handling alone.
		foreach (bool pressed in new[] { true, false, true, false }) item.gameObject.SendMessage("OnPress", pressed);
		Run("wait 0.5");
		Assert.Empty(item.gameObject.GetComponents<TweenScale>());
		// Every caller expects 0, meaning a tap leaves the item where it was.
		return item.transform.localPosition.y - y;
	}

	// drinks and bakery dragged to each customer who orders them, once a second, until that many are happy
	void ServeDrinks(int happy)
	{
		// With the one-second wait below, this allows about 300 seconds of play. It stops once the
		// happy label, compared as text, reads the target.
		for (int i = 0; i < 300 && Text("happyCustomersLabel") != happy.ToString(); i++)
		{
			// Both lists are copied first because a drag can remove orders and customers leave,
			// which would break a foreach over the live lists.
			foreach (GameObject c in GM.customersOnTable.ToArray())
				foreach (OrderTypeEnum order in c.GetComponent<CharacterScript>().customerOrders.ToArray())
					Run("drag " + order + " " + c.name);
			Run("wait 1");
		}
	}

	// level end by time, with the happy customers and coins a longer play would have earned
	void EndLevel(int level, int happy, int coins)
	{
		FirstCustomer(level);
		// The end of the level takes its totals from these labels. For example, a coins label of
		// 40 at level 10 ends with a balance of 40 plus the 20 bonus.
		GM.happyCustomersLabel.text = happy.ToString();
		GM.coinsLabel.text = coins.ToString();
		// With one second left, the two-second wait runs the clock out.
		GM.levelTotalTime = 1;
		Run("wait 2");
	}

	[Fact]
	public void LevelSetupShowsTargetStoreAndSeason()
	{
		// With music and sound stored as "False", the listener volume ends at 0 and the menu music
		// source is off, while the game's music source still plays.
		PlayerPrefs.SetString("music", "False");
		PlayerPrefs.SetString("sound", "False");
		Play(12, 1);
		Run("wait 0.5");
		// targetLevelCustomers shows the happy-customer target, 9 at level 12, and the clock shows
		// the full 180 seconds before OK is pressed.
		Assert.Equal(new[] { "12", "180", "9", "180" }, new[] { Text("targetlevelNumber"), Text("targetLevelTime"), Text("targetLevelCustomers"), Text("levelTimeLabel") });
		Assert.True(Shown("GuiAnimScript/targetScreen") && In("GuiAnimScript/startTargetUI"));
		// A fresh install owns only pan 1 and plate 1, so only those are usable and pan 2 shows
		// its lock.
		Assert.Equal(new[] { 1, 1 }, new[] { Balance(Assets.PAN1_ITEM_ID), Balance(Assets.PLATE1_ITEM_ID) });
		Assert.True(GM.cookingPans[0].canUse && GM.plateHolder[0].canUse);
		Assert.False(GM.cookingPans[1].canUse || GM.plateHolder[1].canUse);
		Assert.True(Shown("Pan2/lockedTexture"));
		// Level 12 picks the sausage extra and the season-2 music.
		Assert.Equal("sausageAll", GM.cookedExtraSprite.normalSprite);
		Assert.Same(GM.season2Music, GM.mainGameMusicSource.clip);
		Assert.True(GM.mainGameMusicSource.isPlaying);
		Assert.False(GM.musicAudioSource.enabled);
		Assert.Equal(0f, AudioListener.volume);
		// The checks follow the gifts with no wait between, so pans, locks and labels must update
		// as the balances change.
		StoreInventory.GiveItem(Assets.PAN2_ITEM_ID, 1);
		StoreInventory.GiveItem(Assets.AUTO_TRASH_ID, 2);
		StoreInventory.GiveItem(Assets.COINS_ITEM_ID, 40);
		Assert.True(GM.cookingPans[1].canUse);
		Assert.False(Shown("Pan2/lockedTexture"));
		Assert.Equal(new[] { "2", "40" }, new[] { Text("gamePlayTrashLabel"), Text("showCoinsLabel") });
	}

	[Fact]
	public void StartRunsTheClockAndSendsCustomersToFreeSpots()
	{
		Play(1, 1);
		Run("wait 1");
		Assert.False(In("GuiAnimScript/pauseBtn"));
		// OK moves the pause button and clock in and the target panel out; no customer has arrived
		// 0.9 seconds later.
		Run("click GuiAnimScript targetOkButton", "wait 0.9");
		Assert.True(In("GuiAnimScript/pauseBtn") && In("GuiAnimScript/levelTime"));
		Assert.False(In("GuiAnimScript/startTargetUI"));
		Assert.Empty(GM.customersOnTable);
		// At 5.1 seconds after OK, the clock reads 176.
		Run("wait 4.2");
		Assert.Equal("176", Text("levelTimeLabel"));
		Assert.Equal(OrderTypeEnum.AppleJuice, Customer(0).customerOrders.Single());
		// After 30 more seconds all four holders are taken. Level 1 sends 7 customers in all, so 3
		// remain to send.
		Run("wait 30");
		Assert.Equal(4, GM.customersOnTable.Count);
		Assert.All(GM.customerHolder, h => Assert.False(h.isSpotFree));
		Assert.Equal(3, GM.totalCustomersToSend);
		Assert.All(GM.customersOnTable, c => Assert.NotEmpty(c.GetComponent<CharacterScript>().customerOrders));
	}

	[Fact]
	public void OrdersShowTheirIconsWithTheSeasonsItems()
	{
		// Seed 1 at level 21 orders a pancake, a cooked plate and bakery, and the order grid shows
		// one icon each in that same order.
		CharacterScript customer = FirstCustomer(21, 1);
		Assert.Equal(new[] { OrderTypeEnum.PanCake, OrderTypeEnum.CookedPlate, OrderTypeEnum.Bakery }, customer.customerOrders);
		Assert.Equal(new[] { "OrderPanCake", "OrderCooked", "OrderBakery" }, customer.orderGrid.transform.Cast<Transform>().Select(t => t.name));
		Assert.True(customer.orderBackground.activeSelf);
		OrderCookedItems cooked = Cooked(customer);
		Assert.Equal(new[] { "egg", "broccoli", "patty-plate" }, cooked.items);
		Assert.Equal("patty-plate", cooked.extrasSprite.spriteName);
		Assert.Equal(new[] { "pancake-orangelayer", "honey-syrup" }, Item<OrderPanCakeItems>(customer.name + "/orderGrid/OrderPanCake").items);
	}

	[Fact]
	public void WaitingCustomerGetsAngryThenLeavesSad()
	{
		CharacterScript customer = FirstCustomer(1, 1);
		Run("wait 10");
		// About ten seconds into the wait, the bar has fallen from full to between 0.65 and 0.7.
		Assert.InRange(customer.waitingBar.value, 0.65f, 0.7f);
		Assert.True(customer.animator.GetBool("isWaiting"));
		Assert.False(customer.animator.GetBool("isAngry"));
		Run("wait 9");
		// By 19 seconds the customer is angry and a male waiting voice has played.
		Assert.True(customer.animator.GetBool("isAngry"));
		Assert.StartsWith("waitingMale", Sound());
		Run("wait 22");
		// By 41 seconds the customer has given up: the spot is free and counted sad, but the
		// customer stays in customersOnTable until the next 3 seconds pass.
		Assert.True(customer.customerHolder.isSpotFree);
		Assert.StartsWith("angryMale", Sound());
		Assert.Equal("1", Text("SadCustomersLabel"));
		Assert.Contains(customer.gameObject, GM.customersOnTable);
		Run("wait 3");
		Assert.DoesNotContain(customer.gameObject, GM.customersOnTable);
		Assert.Equal("0", Text("happyCustomersLabel"));
	}

	[Fact]
	public void EggCooksThenBurns()
	{
		FirstCustomer(1);
		Run("click GameManager onEggSelected 0", "click GameManager onPlateSelected 0");
		CookedScript egg = Item<CookedScript>("Pan1/CookedEgg");
		Assert.False(GM.cookingPans[0].isEmpty);
		// The egg is dragged before it is ready, so it is refused and the plate stays empty. It is
		// not ready at 4.5 seconds but is at 5.1, and it is burnt by 10.1.
		Run("drag Pan1/CookedEgg PlateHolder1/Plate", "wait 4.5");
		Assert.False(egg.isReady);
		Assert.Empty(Item<PlateScript>("PlateHolder1/Plate").items);
		Run("wait 0.6");
		Assert.True(egg.isReady && egg.fryEgg.activeSelf && !egg.rawEgg.activeSelf);
		Assert.NotNull(Host.Find("Pan1/CookedEgg/cookedText"));
		Assert.Equal(0f, Tap("Pan1/CookedEgg"));
		Run("wait 5");
		Assert.True(egg.isBurn && egg.burnEgg.activeSelf && !egg.fryEgg.activeSelf);
		Assert.Equal("overCookedClip", Sound());
	}

	[Fact]
	public void PlateTakesReadyPiecesAndSendsBackBurntOrMisplacedOnes()
	{
		FirstCustomer(6);
		StoreInventory.GiveItem(Assets.PAN2_ITEM_ID, 1);
		Run("click GameManager onEggSelected 0", "click GameManager onBaconSelected 0", "click GameManager onPlateSelected 0", "wait 5.5");
		// Level 6 offers tomato and bacon. Each piece adds its own item name, so bacon adds
		// "bacon-plate".
		Run("drag Pan1/CookedEgg PlateHolder1/Plate", "drag Pan2/Bacon PlateHolder1/Plate", "drag Tomato PlateHolder1/Plate", "wait 1");
		PlateScript plate = Item<PlateScript>("PlateHolder1/Plate");
		Assert.Equal(new[] { "egg", "bacon-plate", "tomato" }, plate.items);
		Assert.Empty(plate.gameObject.GetComponents<TweenScale>());
		Assert.Equal(0f, Tap("PlateHolder1/Plate"));
		// The pieces leave their pans empty, while the filled plate keeps its holder in use.
		Assert.True(GM.cookingPans[0].isEmpty && GM.cookingPans[1].isEmpty);
		Assert.False(GM.plateHolder[0].canUse);
		// After 10.5 seconds both pieces are burnt, so the egg is refused with the invalid sound.
		Run("click GameManager onEggSelected 0", "click GameManager onBaconSelected 0", "wait 10.5", "drag Pan1/CookedEgg PlateHolder1/Plate");
		Assert.Equal("invalidMovementClip", Sound());
		Assert.Equal(0f, Tap("Pan2/Bacon"));
		// Pan 2 is moved so the check below shows that the refused bacon returns to where the pan
		// is now.
		GM.cookingPans[1].transform.localPosition = new Vector3(100, 50, 0);
		// The trash refuses broccoli, which stays a single object under Stations.
		Run("drag Broccoli TrashCan");
		Assert.Equal("invalidMovementClip", Sound());
		// The plate already holds bacon, so the second bacon is refused and the plate keeps 3
		// items.
		Run("drag Pan2/Bacon PlateHolder1/Plate", "wait 2");
		Assert.Equal(3, plate.items.Count);
		Assert.NotNull(Host.Find("Pan1/CookedEgg"));
		Assert.True(Host.Find("Pan2/Bacon").transform.position == GM.cookingPans[1].transform.position);
		Assert.Single(Host.Find("Stations").transform.Cast<Transform>(), t => t.name == "Broccoli");
		Run("drag Pan2/Bacon TrashCan", "wait 1");
		Assert.True(Host.Find("Pan2/Bacon") == null && GM.cookingPans[1].isEmpty);
	}

	[Fact]
	public void PancakeTakesOneToppingAndOneSyrup()
	{
		FirstCustomer(1);
		Run("click GameManager onPackCakeSelected 0", "click GameManager onPackCakeSelected 0");
		Assert.True(Shown("panCakes0/PanCake") && Shown("panCakes1/PanCake"));
		// Strawberry adds "pancake-strawberry" plus a topping object, and choco syrup adds
		// "choco-syrup".
		Run("drag Strawberry panCakes0/PanCake", "drag ChocoSyrup panCakes0/PanCake", "wait 1");
		Assert.Equal(new[] { "pancake-strawberry", "choco-syrup" }, Item<PanCakeScript>("panCakes0/PanCake").items);
		Assert.NotNull(Host.Find("panCakes0/PanCake/StrawberryTopping1"));
		Assert.Empty(Host.Find("panCakes0/PanCake").GetComponents<TweenScale>());
		Assert.Equal(0f, Tap("ChocoSyrup") + Tap("panCakes1/PanCake"));
		// The syrup station stays after use, and the second pancake, only tapped, gets nothing.
		Assert.NotNull(Host.Find("Stations/ChocoSyrup"));
		Assert.Empty(Item<PanCakeScript>("panCakes1/PanCake").items);
	}

	[Fact]
	public void ServedPlatePaysAndFreesSpotAndHolder()
	{
		CharacterScript customer = FirstCustomer(5, 1);
		Assert.Equal(new[] { "egg", "broccoli" }, Cooked(customer).items);
		// Apple juice is not in this customer's order, so it is refused with the invalid sound.
		Run("drag AppleJuice " + customer.name, "wait 1");
		Assert.Equal("invalidMovementClip", Sound());
		// The bakery is let go over no object (a null surface), so it must return, leaving one
		// Bakery under Stations.
		Engine.Frame(Host.FrameTime, () => UICamera.Drag(Host.Find("Bakery"), null));
		Run("wait 1");
		Assert.Single(Host.Find("Stations").transform.Cast<Transform>(), t => t.name == "Bakery");
		Run("click GameManager onEggSelected 0", "click GameManager onPlateSelected 0", "wait 5.5");
		Run("drag Pan1/CookedEgg PlateHolder1/Plate", "drag Broccoli PlateHolder1/Plate", "drag PlateHolder1/Plate " + customer.name, "wait 2");
		Assert.Empty(customer.customerOrders);
		Assert.Equal(0, customer.orderGrid.transform.childCount);
		Assert.Null(Host.Find("PlateHolder1/Plate"));
		Assert.True(GM.plateHolder[0].canUse && customer.customerHolder.isSpotFree);
		// Serving the last order pays 7 coins, counts one happy customer, and frees both the plate
		// holder and the spot.
		Assert.Equal(new[] { "1", "7" }, new[] { Text("happyCustomersLabel"), Text("coinsLabel") });
		Run("wait 3.5");
		Assert.DoesNotContain(customer.gameObject, GM.customersOnTable);
	}

	[Fact]
	public void TrashTakesPlateCookedItemAndPancake()
	{
		FirstCustomer(1);
		Run("click GameManager onEggSelected 0", "click GameManager onPlateSelected 0", "click GameManager onPackCakeSelected 0", "wait 5.5");
		Run("drag Pan1/CookedEgg TrashCan", "drag PlateHolder1/Plate TrashCan", "drag panCakes0/PanCake TrashCan", "wait 1");
		Assert.Null(Host.Find("Pan1/CookedEgg"));
		Assert.Null(Host.Find("PlateHolder1/Plate"));
		Assert.Null(Host.Find("panCakes0/PanCake"));
		// Trashing frees the pan and plate holder at once, so the selects below create new ones,
		// while the pancake slot is hidden.
		Assert.True(GM.cookingPans[0].isEmpty && GM.plateHolder[0].canUse);
		Assert.False(Shown("panCakes0"));
		Run("click GameManager onEggSelected 0", "click GameManager onPlateSelected 0");
		Assert.NotNull(Host.Find("Pan1/CookedEgg"));
		Assert.NotNull(Host.Find("PlateHolder1/Plate"));
	}

	[Fact]
	public void LevelCompletesWhenTheLastCustomerLeaves()
	{
		FirstCustomer(1);
		// Serving drinks and bakery alone is enough here, because level 1 orders nothing else.
		ServeDrinks(7);
		Run("wait 4");
		Assert.True(Shown("GameManager/winPanel"));
		Assert.Equal(0f, Time.timeScale);
		// 7 coins earned plus a bonus of 3 give the balance of 10, at three stars.
		Assert.Equal(new[] { "7", "7", "0", "1", "3" }, new[] { Text("levelCompleteEarnings"), Text("levelCompleteHappyLabel"), Text("levelCompleteSadLabel"), Text("levelCompleteLabel"), Text("bonusLabel") });
		Assert.Equal(10, Balance(Assets.COINS_ITEM_ID));
		Assert.True(Shown("GameManager/levelCompleteTotalEarnings") && Text("levelCompleteTotalEarnings") == "10");
		// Keys after level 1: "2completed" is 1, "1completed" is 2, "1stars" is 3, and the running
		// totals are 7 orders and 10 coins.
		Assert.Equal(new[] { 1, 2, 3, 7, 10 }, new[] { "2completed", "1completed", "1stars", PlayerPrefsTags.ordersServed, PlayerPrefsTags.coinsEarned }.Select(k => PlayerPrefs.GetInt(k)));
		Assert.Equal("season1", PlayerPrefs.GetString("season"));
		Assert.True(In("GuiAnimScript/star3"));
		Assert.Contains("Google Play: signed in", Printed);
	}

	[Fact]
	public void EndlessHasEveryPanAndPlateNoClockAndKeepsSendingCustomers()
	{
		// Endless mode starts straight away, with every pan and plate usable and the pause button
		// already in.
		CharacterScript first = FirstCustomer(1, 1, true);
		Assert.True(GM.isEndlessMode);
		Assert.All(GM.cookingPans, p => Assert.True(p.canUse));
		Assert.All(GM.plateHolder, p => Assert.True(p.canUse));
		Assert.False(Shown("Pan6/lockedTexture") || Shown("GuiAnimScript/targetScreen"));
		Assert.True(In("GuiAnimScript/pauseBtn"));
		foreach (OrderTypeEnum order in first.customerOrders.ToArray()) Run("drag " + order + " " + first.name);
		Run("wait 15");
		// Fifteen seconds after the first customer is served, one customer is happy, and the time
		// label reads 0 because endless mode runs no clock.
		Assert.Equal(new[] { "1", "0" }, new[] { Text("happyCustomersLabel"), Text("levelTimeLabel") });
		Assert.Contains("Customer to come ", Printed);
		Assert.InRange(GM.ordersDifficulty, 1, 3);
		Assert.NotEmpty(Customer(0).customerOrders);
		Assert.False(Shown("GameManager/winPanel") || Shown("GameManager/failPanel"));
	}

	[Fact]
	public void PauseStopsTimeAndShowsTheScore()
	{
		CharacterScript customer = FirstCustomer(1);
		// Three seconds into the pause, the bar and the clock are read and must not change over
		// the next three seconds.
		Run("click GuiAnimScript pauseBtnPress", "wait 3");
		float bar = customer.waitingBar.value;
		string time = Text("levelTimeLabel");
		Run("wait 3");
		Assert.Equal(new[] { time, time, "0", "0", "1" }, new[] { Text("levelTimeLabel"), Text("pauseTimeLabel"), Text("pauseHappyLabel"), Text("pauseSadLabel"), Text("pauseLevelLabel") });
		Assert.Equal(bar, customer.waitingBar.value);
		Assert.True(In("GuiAnimScript/pauseMenu") && Shown("GameManager/pauseBackground"));
		Assert.Contains("Ads: ad shown at placement 3", Printed);
		Run("click GuiAnimScript resumeBtnPress", "wait 2.1");
		Assert.False(In("GuiAnimScript/pauseMenu") || Shown("GameManager/pauseBackground"));
		// After resuming, 2.1 seconds take exactly two whole seconds off the clock.
		Assert.Equal((int.Parse(time) - 2).ToString(), Text("levelTimeLabel"));
		Assert.True(customer.waitingBar.value < bar);
		FirstCustomer(1, 1, true);
		Run("click GuiAnimScript pauseBtnPress", "wait 1");
		// In endless mode, the pause shows "--" for time and level.
		Assert.Equal(new[] { "--", "--" }, new[] { Text("pauseTimeLabel"), Text("pauseLevelLabel") });
	}

	[Fact]
	public void LevelTableGivesTimeCustomersTargetAndDifficulty()
	{
		// Each row is level, levelTotalTime, totalCustomersToSend, targetHappyCustomers and
		// ordersDifficulty, read right after Play. For example, level 29 has 240 seconds, sends 25
		// customers, needs 22 happy and has difficulty 3.
		foreach (int[] row in new[] { new[] { 7, 180, 9, 6, 2 }, new[] { 19, 180, 17, 15, 2 }, new[] { 29, 240, 25, 22, 3 } })
		{
			Play(row[0], 1);
			Assert.Equal(row.Skip(1), new[] { GM.levelTotalTime, GM.totalCustomersToSend, GM.targetHappyCustomers, GM.ordersDifficulty });
			Assert.Equal(new[] { row[1].ToString(), row[3].ToString() }, new[] { Text("targetLevelTime"), Text("targetLevelCustomers") });
		}
	}

	[Fact]
	public void OrdersFollowTheDifficulty()
	{
		OrderTypeEnum[] side = { OrderTypeEnum.AppleJuice, OrderTypeEnum.OrangeJuice, OrderTypeEnum.Bakery };
		// Each seed relaunches each level, so the random orders vary across the twelve runs.
		for (int seed = 0; seed < 12; seed++)
		{
			var easy = FirstCustomer(1, seed).customerOrders;
			Assert.InRange(easy.Count, 1, 2);
			Assert.All(easy, o => Assert.Contains(o, side));
			CharacterScript customer = FirstCustomer(4, seed);
			var one = customer.customerOrders;
			Assert.InRange(one.Count, 1, 2);
			// At level 4 a cooked plate holds 2 items, and at level 8 it holds 3.
			if (one[0] == OrderTypeEnum.CookedPlate) Assert.Equal(2, Cooked(customer).items.Length);
			Assert.All(one.Skip(1), o => Assert.Contains(o, side));
			Assert.DoesNotContain(OrderTypeEnum.PanCake, one);
			customer = FirstCustomer(8, seed);
			var two = customer.customerOrders;
			Assert.InRange(two.Count, 1, 2);
			if (two[0] == OrderTypeEnum.CookedPlate) Assert.Equal(3, Cooked(customer).items.Length);
			Assert.Contains(two[0], new[] { OrderTypeEnum.CookedPlate, OrderTypeEnum.PanCake });
			Assert.All(two.Skip(1), o => Assert.Contains(o, side));
			// At level 25 every order is a pancake, then a cooked plate, then one drink or bakery.
			var three = FirstCustomer(25, seed).customerOrders;
			Assert.Equal(new[] { OrderTypeEnum.PanCake, OrderTypeEnum.CookedPlate }, three.Take(2));
			Assert.Contains(three.Last(), side);
			Assert.Equal(3, three.Count);
		}
	}

	[Fact]
	public void PansAndPlatesGoToTheFirstFreeUnlockedOne()
	{
		FirstCustomer(1);
		StoreInventory.GiveItem(Assets.PAN2_ITEM_ID, 1);
		// Plate 3 is owned but plate 2 is not, so plates skip holder 2. The third egg finds no
		// free pan and adds no second egg.
		StoreInventory.GiveItem(Assets.PLATE3_ITEM_ID, 1);
		Run("click GameManager onEggSelected 0", "click GameManager onBaconSelected 0", "click GameManager onEggSelected 0");
		Assert.NotNull(Host.Find("Pan1/CookedEgg"));
		Assert.NotNull(Host.Find("Pan2/Bacon"));
		Assert.Single(Engine.Objects, o => o.name == "CookedEgg" && o.transform.parent.name.StartsWith("Pan"));
		Run("click GameManager onPlateSelected 0", "click GameManager onPlateSelected 0", "click GameManager onPlateSelected 0");
		// After holders 1 and 3 are filled, the third select makes no plate.
		Assert.Equal(new[] { true, false, true, false }, new[] { 1, 2, 3, 4 }.Select(i => Host.Find("PlateHolder" + i + "/Plate") != null));
		Run("wait 5.5", "drag Pan1/CookedEgg TrashCan", "drag PlateHolder1/Plate TrashCan", "wait 1");
		Run("click GameManager onBaconSelected 0", "click GameManager onPlateSelected 0");
		Assert.NotNull(Host.Find("Pan1/Bacon"));
		Assert.NotNull(Host.Find("PlateHolder1/Plate"));
	}

	[Fact]
	public void PlateTakesOnePieceOfEachKind()
	{
		FirstCustomer(6);
		StoreInventory.GiveItem(Assets.PAN2_ITEM_ID, 1);
		Run("click GameManager onEggSelected 0", "click GameManager onEggSelected 0", "click GameManager onPlateSelected 0", "wait 5.5");
		// Only the first egg, the first sandwich and tomato are taken. The second egg, second
		// sandwich and broccoli are refused, and the second egg stays in pan 2.
		foreach (string piece in new[] { "Pan1/CookedEgg", "Pan2/CookedEgg", "Sandwich", "Sandwich", "Tomato", "Broccoli" }) Run("drag " + piece + " PlateHolder1/Plate", "wait 1");
		Assert.Equal(new[] { "egg", "sandwichplate", "tomato" }, Item<PlateScript>("PlateHolder1/Plate").items);
		Assert.NotNull(Host.Find("Pan2/CookedEgg"));
	}

	[Fact]
	public void OrderMatchingSendsBackAPlateOrPancakeMissingAnItem()
	{
		CharacterScript customer = FirstCustomer(21, 0);
		Run("click GameManager onEggSelected 0", "click GameManager onPlateSelected 0", "click GameManager onPackCakeSelected 0", "wait 5.5");
		// Seed 0 at level 21 orders a pancake, a cooked plate and an orange juice. The plate lacks
		// the sandwich and the pancake lacks the syrup, so both are sent back and nothing is
		// struck off.
		Run("drag Pan1/CookedEgg PlateHolder1/Plate", "drag Potato PlateHolder1/Plate", "drag Blueberry panCakes0/PanCake", "wait 1");
		Run("drag PlateHolder1/Plate " + customer.name, "drag panCakes0/PanCake " + customer.name, "drag AppleJuice " + customer.name, "wait 2");
		Assert.Equal(new[] { OrderTypeEnum.PanCake, OrderTypeEnum.CookedPlate, OrderTypeEnum.OrangeJuice }, customer.customerOrders);
		Assert.NotNull(Host.Find("PlateHolder1/Plate"));
		Assert.NotNull(Host.Find("panCakes0/PanCake"));
		Run("drag Sandwich PlateHolder1/Plate", "drag ChocoSyrup panCakes0/PanCake", "wait 1");
		Run("drag PlateHolder1/Plate " + customer.name, "drag panCakes0/PanCake " + customer.name, "wait 1");
		Assert.Equal(new[] { OrderTypeEnum.OrangeJuice }, customer.customerOrders);
		// Both accepted, yet the customer is not happy until the orange juice is served.
		Assert.Equal("0", Text("happyCustomersLabel"));
		Run("drag OrangeJuice " + customer.name, "wait 2");
		Assert.Equal("1", Text("happyCustomersLabel"));
	}

	[Fact]
	public void CoinsFollowTheWaitingBar()
	{
		// the bar held still at each threshold: 3, 2, 2 and 1 star × level 4 × 0.5
		foreach (float[] row in new[] { new[] { 0.66f, 6 }, new[] { 0.65f, 4 }, new[] { 0.33f, 4 }, new[] { 0.32f, 2 } })
		{
			CharacterScript customer = FirstCustomer(4, 3);
			// A rate of 0 holds the bar at the set value, so the juice is paid at exactly that
			// value.
			GM.customerHappinessDecreaseRate = 0;
			customer.waitingBar.value = row[0];
			Run("drag AppleJuice " + customer.name, "wait 2");
			Assert.Equal(((int)row[1]).ToString(), Text("coinsLabel"));
		}
	}

	[Fact]
	public void AutoTrashTakesBurntFoodAndAutoStopKeepsItReady()
	{
		FirstCustomer(1);
		StoreInventory.GiveItem(Assets.AUTO_TRASH_ID, 1);
		// With auto trash on, the egg burns by 10.2 seconds and is thrown out within 2 more,
		// freeing pan 1.
		Run("click GameManager onAutoTrashSelected GuiAnimScript/trashBtn", "click GameManager onEggSelected 0", "wait 10.2");
		Assert.True(GM.isAutoTrashActivated);
		Assert.True(Item<CookedScript>("Pan1/CookedEgg").isBurn);
		Run("wait 2");
		Assert.Null(Host.Find("Pan1/CookedEgg"));
		Assert.True(GM.cookingPans[0].isEmpty);
		StoreInventory.GiveItem(Assets.AUTO_SHUTDOWN_ID, 1);
		// Auto shutdown spends the one bought (balance 1 to 0) and keeps the egg ready, not burnt,
		// at 12 seconds.
		Run("click GameManager onAutoCookStopSelected GuiAnimScript/autoStopBtn", "click GameManager onEggSelected 0", "wait 12");
		Assert.True(GM.isAutoStopActivated);
		Assert.Equal(0, Balance(Assets.AUTO_SHUTDOWN_ID));
		CookedScript egg = Item<CookedScript>("Pan1/CookedEgg");
		Assert.True(egg.isReady && !egg.isBurn);
		Assert.NotNull(Host.Find("Pan1/CookedEgg/autoStopText"));
	}

	[Fact]
	public void StarsAndBonusFollowTheLevelsThresholds()
	{
		// Each row is level, coins label, stars and bonus, with 8 happy customers. At level 10, 40
		// coins give one star and 41 give two, with a bonus of 20; 80 give three and a bonus of
		// 40. At level 2 the bonus tops the balance up to 1000 at one star and to 1500 at three (3
		// + 1497).
		foreach (int[] row in new[] { new[] { 10, 40, 1, 20 }, new[] { 10, 41, 2, 20 }, new[] { 10, 80, 3, 40 }, new[] { 2, 0, 1, 1000 }, new[] { 2, 3, 3, 1497 } })
		{
			EndLevel(row[0], 8, row[1]);
			Assert.Equal(row[2], PlayerPrefs.GetInt(row[0] + "stars"));
			Assert.Equal(new[] { true, row[2] > 1, row[2] > 2 }, new[] { "star1", "star2", "star3" }.Select(s => In("GuiAnimScript/" + s)));
			Assert.Equal(row[3].ToString(), Text("bonusLabel"));
			Assert.Equal(row[1] + row[3], Balance(Assets.COINS_ITEM_ID));
			// The coins are taken back so that each row starts from an empty balance.
			StoreInventory.TakeItem(Assets.COINS_ITEM_ID, Balance(Assets.COINS_ITEM_ID));
		}
	}

	[Fact]
	public void LevelFailsBelowTheTargetAndCompletesAtIt()
	{
		// Level 1's target is 4 happy customers: 3 fails and shows the 5 coins earned without
		// unlocking level 2, while 4 completes it.
		EndLevel(1, 3, 5);
		Assert.True(Shown("GameManager/failPanel"));
		Assert.False(Shown("GameManager/winPanel"));
		Assert.Equal(new[] { "5", "5", "3" }, new[] { Text("levelFailedEarnings"), Text("levelFailedTotalEarnings"), Text("levelFailedHappyLabel") });
		Assert.False(PlayerPrefs.HasKey("2completed"));
		EndLevel(1, 4, 0);
		Assert.True(Shown("GameManager/winPanel"));
		Assert.False(Shown("GameManager/failPanel"));
		Assert.Equal(1, PlayerPrefs.GetInt("2completed"));
	}

	[Fact]
	public void EndlessFailsAtThreeSadCustomers()
	{
		// a customer leaving checks the label, which the sad face raises when it arrives: once it reads 3, the next one to leave ends the game
		FirstCustomer(1, 1, true);
		for (int i = 0; i < 120 && !Shown("GameManager/failPanel"); i++)
		{
			// Emptying every bar each half second makes customers leave sad quickly.
			foreach (GameObject c in GM.customersOnTable) c.GetComponent<CharacterScript>().waitingBar.value = 0;
			Run("wait 0.5");
			// The fail panel may appear only once the sad label reads 3.
			Assert.False(Shown("GameManager/failPanel") && Text("SadCustomersLabel") != "3");
		}
		Assert.Equal(new[] { "3", "3" }, new[] { Text("SadCustomersLabel"), Text("levelFailedSadLabel") });
		Assert.Contains("Ads: ad shown at placement 1", Printed);
	}
}
