/*
 * Turns a scene name into an action that creates that scene's objects and wires their public
 * fields. Obj and Add create named objects. Fill then gives each public field still null a
 * placeholder from Blank, so explicit wiring must come before a component's Fill call, and
 * anything read from a placeholder must come after it. MainGame keeps its templates under an
 * inactive Prefabs root and the draggable station items under Stations. Several helpers read
 * GameManager fields set earlier in MainGame, so its steps run in a fixed order.
 */
using System;
using System.Reflection;
using GUIAnimSystemNGUI;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The game's scenes, built in code: each script on an object named after its class, with the data the scene
/// holds; a public reference field left empty gets a blank placeholder named after the field (array elements:
/// name and index), an object that the code shows starting hidden; prefabs live under an inactive root, so
/// that they run only once cloned.
/// </summary>
static class Scenes
{
	public static Action Builder(string name)
	{
		// Matching ignores case, so "MAINGAME" works; an unknown name gives null, which Launch
		// turns into an ArgumentException.
		switch (name.ToLowerInvariant())
		{
		case "mainmenu": return MainMenu;
		case "loading": return () => Add<LoadingScript>("LoadingScript");
		case "maingame": return MainGame;
		}
		return null;
	}

	/// <summary>
	/// The tag defaults to Untagged, which Host's show command leaves out.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, bool active = true, string tag = "Untagged")
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.SetActive(active);
		go.tag = tag;
		return go;
	}

	static T Add<T>(string name, Transform parent = null) where T : Component
	{
		return Obj(name, parent).AddComponent<T>();
	}

	static void Fill(Component owner)
	{
		// Only fields declared on the component's own class are visited, not inherited ones.
		// Value-type fields are never null and are skipped; a null string or array field stays
		// null, since Blank makes nothing for those types.
		foreach (FieldInfo f in owner.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
		{
			Array array = f.GetValue(owner) as Array;
			if (array != null)
			{
				for (int i = 0; i < array.Length; i++)
					if (array.GetValue(i) == null) array.SetValue(Blank(f.FieldType.GetElementType(), f.Name + i, owner.transform), i);
			}
			else if (f.GetValue(owner) == null) f.SetValue(owner, Blank(f.FieldType, f.Name, owner.transform));
		}
	}

	static object Blank(Type type, string name, Transform parent)
	{
		// A GameObject placeholder starts inactive, while those for a Transform or a component are
		// active; all three are children of the owner.
		if (type == typeof(GameObject)) return Obj(name, parent, false);
		if (type == typeof(AudioClip)) return new AudioClip { name = name };
		if (type == typeof(Transform)) return Obj(name, parent).transform;
		return typeof(Component).IsAssignableFrom(type) ? Obj(name, parent).AddComponent(type) : null;
	}

	static void MainMenu()
	{
		StartScreenGUIAnimation menu = Add<StartScreenGUIAnimation>("StartScreenGUIAnimation");
		menu.lastSelectedSeason = menu.season1Levels = Add<GUIAnimNGUI>("season1Levels", menu.transform);
		menu.seasonSprites = new UISprite[3];
		// Each tab object carries a BoxCollider and a GUIAnimNGUI; Add returns the collider, hence
		// the step through gameObject.
		menu.tab1 = Add<BoxCollider>("tab1", menu.transform).gameObject.AddComponent<GUIAnimNGUI>();
		menu.tab2 = Add<BoxCollider>("tab2", menu.transform).gameObject.AddComponent<GUIAnimNGUI>();
		menu.tab3 = Add<BoxCollider>("tab3", menu.transform).gameObject.AddComponent<GUIAnimNGUI>();
		Fill(menu);
		LevelLoad levelLoad = Add<LevelLoad>("LevelLoad");
		// Set here, it is an active object, unlike the inactive GameObject placeholder Fill would
		// give.
		levelLoad.packageBtn = Obj("packageBtn", levelLoad.transform);
		Fill(levelLoad);
		// Level1 to Level30, each with levelToLoad equal to its number.
		for (int i = 1; i <= 30; i++)
		{
			LevelsInfoScript level = Add<LevelsInfoScript>("Level" + i);
			level.levelToLoad = i;
			Fill(level);
		}
		Add<OpenLinkScript>("OpenLinkScript").link = "https://play.google.com/store/apps/developer?id=Melrovik";
	}

	static void MainGame()
	{
		// Because the root is inactive, every template below it is inactive in the hierarchy even
		// when active itself.
		Transform prefabs = Obj("Prefabs", null, false).transform;
		GameObject customersPanel = Obj("customersPanel");
		CustomerHolderScript[] customerHolders = new CustomerHolderScript[4];
		for (int i = 0; i < customerHolders.Length; i++)
		{
			customerHolders[i] = Add<CustomerHolderScript>("CustomerHolder" + (i + 1));
			customerHolders[i].isSpotFree = true;
			// x = -300 + 200 i places the four holders at -300, -100, 100 and 300, all at y 153.
			customerHolders[i].transform.localPosition = new Vector3(-300 + 200 * i, 153, 0);
		}
		string[] plates = { Assets.PLATE1_ITEM_ID, Assets.PLATE2_ITEM_ID, Assets.PLATE3_ITEM_ID, Assets.PLATE4_ITEM_ID, Assets.PLATE5_ITEM_ID, Assets.PLATE6_ITEM_ID };
		PlateHolderScript[] plateHolders = new PlateHolderScript[plates.Length];
		for (int i = 0; i < plates.Length; i++)
		{
			plateHolders[i] = Add<PlateHolderScript>("PlateHolder" + (i + 1));
			plateHolders[i].plateID = plates[i];
			// Plate holders never go through Fill; only these three fields are wired.
			plateHolders[i].lockedTexture = Obj("lockedTexture", plateHolders[i].transform);
		}

		GameManager gm = Add<GameManager>("GameManager");
		gm.customersPanel = customersPanel;
		gm.customerHolder = customerHolders;
		gm.plateHolder = plateHolders;
		gm.levelNo = 1;
		gm.totalCustomersToSend = 10;
		gm.customerWaitRate = 0.1f;
		gm.customerDelay = 10;
		foreach (string field in new[] { "dragHolderPanel", "tempParentHolder", "buffsParent", "chefsBuffPanel" })
			typeof(GameManager).GetField(field).SetValue(gm, Obj(field, gm.transform));
		foreach (string field in new[] { "coinsParticlePrfab", "starsParticlePrfab", "coinPrefab", "happyFacePrefab", "sadFacePrefab", "cookedText", "burnedText", "smokeSimple", "smokeLoop", "clownBuff", "chefsBuff" })
			typeof(GameManager).GetField(field).SetValue(gm, Obj(field, prefabs));
		gm.panCakeExtra1 = Add<UISprite>("panCakeExtra1", gm.transform).gameObject;
		gm.panCakeExtra2 = Add<UISprite>("panCakeExtra2", gm.transform).gameObject;
		gm.panCakeExtra3 = Add<UISprite>("panCakeExtra3", gm.transform).gameObject;
		// Two empty slots per voice list; Fill(gm) later fills them with AudioClips named e.g.
		// waitingMale0 and waitingMale1.
		gm.waitingMale = new AudioClip[2];
		gm.angryMale = new AudioClip[2];
		gm.happyMale = new AudioClip[2];
		gm.waitingFemale = new AudioClip[2];
		gm.angryFemale = new AudioClip[2];
		gm.happyFemale = new AudioClip[2];
		gm.tips = new[] { "Serve the drinks first: they are ready at once.", "A burnt egg goes to the trash can.",
			"Buy more pans and plates to cook faster.", "The chef's charm keeps the customers patient." };
		// These equal the sprite names Vegetable gives its pieces.
		gm.orderCookedVeggisList = new[] { Tags.Tomato, Tags.Brocolli, Tags.Potato };
		// Each list pairs a CookedExtra piece's sprite (bacon, sausage, patty) with the sandwich
		// piece's sprite.
		gm.orderCookedExtrasList = new[] { "bacon-plate", "sandwichplate" };
		gm.orderCookedExtrasList2 = new[] { "sausage-plate", "sandwichplate" };
		gm.orderCookedExtrasList3 = new[] { "patty-plate", "sandwichplate" };
		// Topping reads index 0, 1 and 2 of each season list for strawberry, blueberry and
		// pineapple, so these lists must be set before the Topping calls below.
		gm.orderPanCakeExtras = new[] { "pancake-strawberry", "pancake-blueberry", "pancake-pineapple" };
		gm.orderPanCakeExtras2 = new[] { "pancake-applelayer", "pancake-kiwilayer", "pancake-cherrylayer" };
		gm.orderPanCakeExtras3 = new[] { "pancake-cherry-creamlayer", "pancake-icecream", "pancake-orangelayer" };
		gm.orderPanCakeSyrup = new[] { Tags.ChocoSyrup, Tags.HoneySyrup };

		// Fills every slot of GameManager's customers array; Customer numbers them from 1.
		for (int i = 0; i < gm.customers.Length; i++) gm.customers[i] = Customer(prefabs, i + 1);
		gm.orderCookedPrefab = OrderIcon<OrderCookedItems>(prefabs, "OrderCooked", OrderTypeEnum.CookedPlate).gameObject;
		OrderPanCakeItems pancakeOrder = OrderIcon<OrderPanCakeItems>(prefabs, "OrderPanCake", OrderTypeEnum.PanCake);
		// Fill makes nothing for a string array, so the two empty slots are made here.
		pancakeOrder.items = new string[2];
		gm.orderPanCakePrefab = pancakeOrder.gameObject;
		gm.orderAppleJuice = OrderIcon<UISprite>(prefabs, "OrderAppleJuice", OrderTypeEnum.AppleJuice).gameObject;
		gm.orderOrangeJuice = OrderIcon<UISprite>(prefabs, "OrderOrangeJuice", OrderTypeEnum.OrangeJuice).gameObject;
		gm.orderBakery = OrderIcon<UISprite>(prefabs, "OrderBakery", OrderTypeEnum.Bakery).gameObject;

		DragAndDropItemCooked egg = Cooked<DragAndDropItemCooked>(prefabs, "CookedEgg", "egg");
		// Cooked has already added the CookedScript, so the item points at that one.
		egg.cookedScript = egg.GetComponent<CookedScript>();
		// Its piece's sprite is "egg", the same as the item's tag.
		egg.extra = Piece(prefabs, "PlateEgg", "egg");
		gm.eggPrefab = egg.gameObject;
		gm.baconPrefab = CookedExtra(prefabs, "Bacon", "bacon-plate");
		gm.sausagePrefab = CookedExtra(prefabs, "Sausage", "sausage-plate");
		gm.pattyPrefab = CookedExtra(prefabs, "Patty", "patty-plate");
		gm.platePrefab = Dish<PlateScript, DragAndDropItemPlate>(prefabs, "Plate", Tags.Plate, OrderTypeEnum.CookedPlate);
		gm.panCakeBasePrefab = Dish<PanCakeScript, DragAndDropItemPanCake>(prefabs, "PanCake", Tags.PanCake, OrderTypeEnum.PanCake);

		GuiAnimScript gui = Add<GuiAnimScript>("GuiAnimScript");
		// Fill must come first: the four buttons below are read from fields that Fill fills with
		// placeholders when they are left null.
		Fill(gui);
		// the buff buttons, whose clicks pass themselves to GameManager: NGUI buttons with their sprite
		foreach (GEAnimNGUI button in new[] { gui.trashBtn, gui.autoStopBtn, gui.happinessBuff, gui.clownBuff })
		{
			button.gameObject.AddComponent<UIButton>();
			button.gameObject.AddComponent<UISprite>();
		}
		// the win panel's fade rests until a level is won; when it ends, its On Finished shows the total coins
		gui.levelCompletebackground.enabled = false;
		EventDelegate.Add(gui.levelCompletebackground.onFinished, gm.UpdateCoinsToLabel);
		string[] pans = { Assets.PAN1_ITEM_ID, Assets.PAN2_ITEM_ID, Assets.PAN3_ITEM_ID, Assets.PAN4_ITEM_ID, Assets.PAN5_ITEM_ID, Assets.PAN6_ITEM_ID };
		for (int i = 0; i < pans.Length; i++)
		{
			// GameManager's cookingPans array must already have six slots; panID pairs each pan
			// with one store item ID, as with the plates above.
			gm.cookingPans[i] = Add<CookingPanScript>("Pan" + (i + 1));
			gm.cookingPans[i].panID = pans[i];
			gm.cookingPans[i].isEmpty = true;
			gm.cookingPans[i].lockedTexture = Obj("lockedTexture", gm.cookingPans[i].transform);
			// lockedTexture is set before Fill, so Fill keeps this active object instead of making
			// an inactive placeholder.
			Fill(gm.cookingPans[i]);
		}

		Transform stations = Obj("Stations").transform;
		DragAndDropItemAppleDrink apple = Item<DragAndDropItemAppleDrink>("AppleJuice", Tags.AppleJuice, stations);
		// Uses the same OrderType values as the order icons.
		apple.gameObject.AddComponent<OrderType>().Type = OrderTypeEnum.AppleJuice;
		gm.AppleJuicePosition = apple.transform;
		gm.appleJuiceCollider = apple.GetComponent<BoxCollider>();
		DragAndDropItemOrangeDrink orange = Item<DragAndDropItemOrangeDrink>("OrangeJuice", Tags.OrangeJuice, stations);
		orange.gameObject.AddComponent<OrderType>().Type = OrderTypeEnum.OrangeJuice;
		gm.OrangeJuicePosition = orange.transform;
		gm.orangeJuiceCollider = orange.GetComponent<BoxCollider>();
		Item<DragAndDropItemBakery>("Bakery", Tags.Bakery, stations).gameObject.AddComponent<OrderType>().Type = OrderTypeEnum.Bakery;
		gm.tomatoPosition = Vegetable(stations, prefabs, "Tomato", Tags.Tomato);
		gm.brocoliPosition = Vegetable(stations, prefabs, "Broccoli", Tags.Brocolli);
		gm.potatoPosition = Vegetable(stations, prefabs, "Potato", Tags.Potato);
		DragAndDropItemCookedExtras sandwich = Item<DragAndDropItemCookedExtras>("Sandwich", Tags.Sandwich, stations);
		sandwich.extra = Piece(prefabs, "SandwichExtra", "sandwichplate");
		gm.sandwichPosition = sandwich.transform;
		gm.strawberryPostion = Topping(stations, prefabs, "Strawberry", Tags.StrawberryExtra, 0, gm);
		gm.blueberryPostion = Topping(stations, prefabs, "Blueberry", Tags.BlueberryExtra, 1, gm);
		gm.pineApplePostion = Topping(stations, prefabs, "Pineapple", Tags.PineappleExtra, 2, gm);
		gm.chocoSyrupPosition = Syrup(stations, prefabs, "ChocoSyrup", Tags.ChocoSyrup);
		gm.honeySyrupPosition = Syrup(stations, prefabs, "HoneySyrup", Tags.HoneySyrup);
		GameObject trash = Obj("TrashCan", stations, true, Tags.TrashCan);
		trash.AddComponent<BoxCollider>();
		trash.AddComponent<DragAndDropSurface>();
		// The can is tagged TrashCan and carries a collider and a DragAndDropSurface, like the
		// customers and dishes.
		gm.trashCan = trash.AddComponent<UISprite>();
		// Runs last, after all explicit wiring, so it touches only what is still null.
		Fill(gm);
		// One chained assignment sets all three labels to "0"; it needs Fill(gm) first in case
		// they are placeholders.
		gm.happyCustomersLabel.text = gm.SadCustomersLabel.text = gm.coinsLabel.text = "0";

		Add<StarsParticlesScript>("StarsParticlesScript");
		GameObject particles = Obj("StarsParticles");
		particles.AddComponent<Renderer>().sharedMaterial = new Material("stars");
		particles.AddComponent<SetRenderQueue>();
	}

	// a customer: the surface its orders are dropped on; its body bobs as it walks
	static GameObject Customer(Transform prefabs, int n)
	{
		GameObject go = Obj("Customer" + n, prefabs, true, Tags.Customer);
		go.AddComponent<Animator>();
		go.AddComponent<UIPanel>();
		go.AddComponent<BoxCollider>();
		go.AddComponent<DragAndDropSurface>();
		CharacterScript character = go.AddComponent<CharacterScript>();
		// Odd numbers are male and even numbers female: Customer1 is male, Customer2 female.
		character.gender = n % 2 == 1 ? CharacterGender.Male : CharacterGender.Female;
		character.characterPrefix = "ch" + n;
		character.body = Obj("body", go.transform);
		// Ping-pongs localPosition between zero and (0, 5, 0) every half second.
		TweenPosition bob = character.body.AddComponent<TweenPosition>();
		bob.to = new Vector3(0, 5, 0);
		bob.duration = 0.5f;
		bob.style = UITweener.Style.PingPong;
		character.expressionSprite = Add<UISprite>("expressionSprite", go.transform);
		character.orderGrid = Add<UIGrid>("orderGrid", go.transform);
		character.waitingBar = Add<UIProgressBar>("waitingBar", go.transform);
		character.orderBackground = Obj("orderBackground", go.transform, false);
		return go;
	}

	static T OrderIcon<T>(Transform prefabs, string name, OrderTypeEnum type) where T : Component
	{
		GameObject go = Obj(name, prefabs);
		// OrderType goes on before T, and Fill runs only on T.
		go.AddComponent<OrderType>().Type = type;
		T icon = go.AddComponent<T>();
		Fill(icon);
		return icon;
	}

	// what an item adds to a plate or a pancake: its sprite names it in the plate's items
	static GameObject Piece(Transform prefabs, string name, string sprite, string tag = "Untagged")
	{
		GameObject go = Obj(name, prefabs, true, tag);
		go.AddComponent<UISprite>().spriteName = sprite;
		return go;
	}

	static T Cooked<T>(Transform prefabs, string name, string tag) where T : UIDragDropItem
	{
		GameObject go = Obj(name, prefabs, true, tag);
		go.AddComponent<BoxCollider>();
		CookedScript cooked = go.AddComponent<CookedScript>();
		Fill(cooked);
		// Fill gives a null rawEgg an inactive placeholder, so it is switched on here; the item
		// script T is added after CookedScript.
		cooked.rawEgg.SetActive(true);
		return go.AddComponent<T>();
	}

	static GameObject CookedExtra(Transform prefabs, string name, string sprite)
	{
		// Every cooked extra takes the Bacon tag whatever its name; only the name and the piece's
		// sprite differ.
		DragAndDropItemCookedExtras item = Cooked<DragAndDropItemCookedExtras>(prefabs, name, Tags.Bacon);
		item.cookedScript = item.GetComponent<CookedScript>();
		item.extra = Piece(prefabs, name + "Extra", sprite);
		return item.gameObject;
	}

	// a plate or a pancake: dragged to a customer, and the surface that pieces are dropped on
	static GameObject Dish<TItems, TItem>(Transform prefabs, string name, string tag, OrderTypeEnum type) where TItems : Component where TItem : UIDragDropItem
	{
		GameObject go = Obj(name, prefabs, true, tag);
		go.AddComponent<BoxCollider>();
		go.AddComponent<UISprite>();
		go.AddComponent<DragAndDropSurface>();
		go.AddComponent<OrderType>().Type = type;
		// TItems is PlateScript or PanCakeScript and TItem the matching drag item; both sit on the
		// same object as the surface, so pieces are dropped on the very object that is dragged.
		go.AddComponent<TItems>();
		go.AddComponent<TItem>();
		return go;
	}

	// a station item: dragged, a clone leaves and the item stays
	static T Item<T>(string name, string tag, Transform stations, bool cloneOnDrag = true) where T : UIDragDropItem
	{
		GameObject go = Obj(name, stations, true, tag);
		go.AddComponent<BoxCollider>();
		go.AddComponent<UISprite>().spriteName = name;
		T item = go.AddComponent<T>();
		// True by default, so the NGUI drag moves a clone and the station item stays.
		item.cloneOnDrag = cloneOnDrag;
		return item;
	}

	static Transform Vegetable(Transform stations, Transform prefabs, string name, string tag)
	{
		DragAndDropItemCookedVeggies vegetable = Item<DragAndDropItemCookedVeggies>(name, tag, stations);
		vegetable.extra = Piece(prefabs, name + "Veggie", tag);
		return vegetable.transform;
	}

	// the topping's piece of each season, named as the orders of that season name it
	static Transform Topping(Transform stations, Transform prefabs, string name, string tag, int index, GameManager gm)
	{
		DragAndDropItemPanCakeExtras topping = Item<DragAndDropItemPanCakeExtras>(name, tag, stations);
		// StrawberryTopping1 to 3 take the season lists' sprites at this index, e.g.
		// pancake-strawberry, pancake-applelayer and pancake-cherry-creamlayer for index 0; all
		// are tagged pancake-topping.
		topping.extra = Piece(prefabs, name + "Topping1", gm.orderPanCakeExtras[index], "pancake-topping");
		topping.extra1 = Piece(prefabs, name + "Topping2", gm.orderPanCakeExtras2[index], "pancake-topping");
		topping.extra2 = Piece(prefabs, name + "Topping3", gm.orderPanCakeExtras3[index], "pancake-topping");
		return topping.transform;
	}

	// a syrup bottle is dragged itself and comes back after pouring
	static Transform Syrup(Transform stations, Transform prefabs, string name, string tag)
	{
		DragAndDropItemPanCakeSyrup syrup = Item<DragAndDropItemPanCakeSyrup>(name, tag, stations, false);
		// The layer's sprite is the syrup's tag, e.g. choco-syrup, matching orderPanCakeSyrup; it
		// is tagged syrup-layer.
		syrup.extra = Piece(prefabs, name + "Layer", tag, "syrup-layer");
		return syrup.transform;
	}
}
