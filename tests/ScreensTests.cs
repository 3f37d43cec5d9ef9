/*
 * Drives the in-game scene through the same harness. Play starts a level, optionally by number;
 * Run sends clicks, drags and waits; assertions read GameManager.instance, store balances,
 * PlayerPrefs and which panels are shown. Tests cover settings persisting across scenes, timed
 * buffs, the scene each exit leads to, the tutorials of levels one to three, Google Play reporting
 * and customer effects. Leave reports which scene an action ended in, Newest finds the latest
 * seated customer and checks its order, and Tutorial steps through numbered tutorial panels.
 */
using GUIAnimSystemNGUI;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class ScreensTests : GameTest
{
	[Fact]
	public void SettingsToggleAndMutingIsKeptInTheMenuAndTheNextGame()
	{
		Play();
		Run("click GuiAnimScript onSettingsClick");
		Assert.True(Get<GEAnimNGUI>("GuiAnimScript/settingsBtnHolder").isIn);
		// Both toggles are switched off in game and the settings panel is closed after its
		// animation ends.
		Run("click GameManager onMusicPressed", "click GameManager onSoundPressed", "wait 0.7", "click GuiAnimScript onSettingsClick");
		Assert.False(Get<GEAnimNGUI>("GuiAnimScript/settingsBtnHolder").isIn);
		Assert.Equal(new[] { "False", "False" }, new[] { PlayerPrefs.GetString("music"), PlayerPrefs.GetString("sound") });
		// The muted state carries into the menu and then into the next level.
		Run("click GameManager mainMenu", "wait 0.5");
		Assert.False(Get<StartScreenGUIAnimation>("StartScreenGUIAnimation").musicAudioSource.enabled);
		Assert.Equal(0f, AudioListener.volume);
		Run("click Level1 onPress", "wait 0.5");
		Assert.False(GameManager.instance.musicAudioSource.enabled);
		Assert.Equal(0f, AudioListener.volume);
		// The in-game sound toggle uses its own sprite name for the off state.
		Assert.Equal("sound-hover-01", GameManager.instance.soundSprite.normalSprite);
		Run("click GameManager onMusicPressed", "click GameManager onSoundPressed");
		Assert.Equal(new[] { "True", "True" }, new[] { PlayerPrefs.GetString("music"), PlayerPrefs.GetString("sound") });
		Assert.True(GameManager.instance.musicAudioSource.enabled);
		Assert.Equal(1f, AudioListener.volume);
	}

	[Fact]
	public void BuffsUseOneEachAndDisableTheirButtonOrOpenTheBuffsPanel()
	{
		Play();
		// One use of each buff, so each button can be tested once.
		foreach (string id in new[] { Assets.AUTO_TRASH_ID, Assets.AUTO_SHUTDOWN_ID, Assets.HAPPINESS_CHARM_ID, Assets.CLOWN_ID })
			StoreInventory.GiveItem(id, 1);
		// The wait lets the first customer arrive; each selection gets the button it should
		// disable.
		Run("click GuiAnimScript targetOkButton", "wait 4", "click GameManager onAutoTrashSelected GuiAnimScript/trashBtn",
			"click GameManager onAutoCookStopSelected GuiAnimScript/autoStopBtn", "click GameManager chefsCharmSelected GuiAnimScript/happinessBuff");
		GameManager gm = GameManager.instance;
		Assert.True(gm.isAutoTrashActivated && gm.isAutoStopActivated);
		Assert.Equal(new[] { "trash-hover", "shutdown-hover" }, new[] { Get<UISprite>("GuiAnimScript/trashBtn").spriteName, Get<UISprite>("GuiAnimScript/autoStopBtn").spriteName });
		Assert.False(Get<UIButton>("GuiAnimScript/trashBtn").enabled || Get<UIButton>("GuiAnimScript/autoStopBtn").enabled || Get<UIButton>("GuiAnimScript/happinessBuff").enabled);
		UIProgressBar bar = gm.customersOnTable[0].GetComponent<CharacterScript>().waitingBar;
		float patience = bar.value;
		Run("wait 9");
		// While the chef's charm runs, customer patience does not drain.
		Assert.Equal(patience, bar.value);
		// By 10.5 s the charm has ended and its button is enabled again; the clown charm then
		// lowers the drain rate to 0.001.
		Run("wait 1.5", "click GameManager happinessCharmSelected GuiAnimScript/clownBuff");
		Assert.True(Get<UIButton>("GuiAnimScript/happinessBuff").enabled);
		Assert.False(Get<UIButton>("GuiAnimScript/clownBuff").enabled);
		Assert.Equal(0.001f, gm.customerHappinessDecreaseRate);
		Run("wait 30.5");
		// Within 30.5 s the clown charm ends, and the rate returns to 0.003.
		Assert.Equal(0.003f, gm.customerHappinessDecreaseRate);
		Assert.True(Get<UIButton>("GuiAnimScript/clownBuff").enabled);
		// Every buff used exactly one unit.
		Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { Balance(Assets.AUTO_TRASH_ID), Balance(Assets.AUTO_SHUTDOWN_ID), Balance(Assets.HAPPINESS_CHARM_ID), Balance(Assets.CLOWN_ID) });
		// one charm used while the other is on, either way round: once both end, patience drains as before
		StoreInventory.GiveItem(Assets.HAPPINESS_CHARM_ID, 2);
		StoreInventory.GiveItem(Assets.CLOWN_ID, 2);
		Run("click GameManager chefsCharmSelected GuiAnimScript/happinessBuff", "click GameManager happinessCharmSelected GuiAnimScript/clownBuff", "wait 30.5");
		// Both orders of overlap are tried: chef's first then clown, and clown first then chef's
		// 25 s later. Each ends at the normal rate of 0.003.
		Assert.Equal(0.003f, gm.customerHappinessDecreaseRate);
		Run("click GameManager happinessCharmSelected GuiAnimScript/clownBuff", "wait 25", "click GameManager chefsCharmSelected GuiAnimScript/happinessBuff", "wait 10.5");
		Assert.Equal(0.003f, gm.customerHappinessDecreaseRate);
		// With the clown charm now at 0 (2 given, 2 used), pressing it opens the buffs panel and
		// pauses time.
		Run("click GameManager happinessCharmSelected GuiAnimScript/clownBuff");
		Assert.True(Shown("GameManager/miniBuffsPanel"));
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void LeavingALevelLoadsTheRightScene()
	{
		// From level 5: restart after completion and next level reload through load 1; plain
		// restart leaves load at 0.
		Assert.Equal("MainGame level 5, load 1", Leave("completeRestartLevel"));
		Assert.Equal("MainGame level 6, load 1", Leave("completeNextLevel"));
		Assert.Equal("MainGame level 5, load 0", Leave("restartLevel"));
		Assert.Equal("MainMenu, load 2", Leave("completemainMenu"));
		Assert.Equal("MainMenu, load 2", Leave("mainMenu"));
		Assert.Equal("MainMenu, load 2", Leave("levelFailedOk"));
		Assert.Equal("MainMenu, load 2", Leave("levelCompleteOk"));
		// The shop goes through Loading with load 3, which then reports the Store scene.
		Assert.Equal("Loading, load 3", Leave("loadShop"));
		Assert.Contains("Scene 'Store'", Printed);
	}

	string Leave(string method)
	{
		// Reset so each call reads the load value its own action wrote.
		PlayerPrefs.SetInt("load", 0);
		Play(5);
		// Kept to tell a reloaded game from the one still running.
		GameManager game = GameManager.instance;
		Run("click GameManager " + method, "wait 0.3");
		// The scene is the menu if its root exists, Loading if its script exists, or a new game
		// with its level. It is "none" when the same game is still running.
		string scene = Host.Find("StartScreenGUIAnimation") != null ? "MainMenu" : Host.Find("LoadingScript") != null ? "Loading"
			: GameManager.instance != game ? "MainGame level " + GameManager.instance.levelNo : "none";
		return scene + ", load " + PlayerPrefs.GetInt("load");
	}

	[Fact]
	public void Level1TutorialsServeJuiceAndBakeryThenBuyAndUseACharm()
	{
		Host.Launch("MainGame", 0);
		// Closes the target dialog and waits for the first customer.
		Run("click GuiAnimScript targetOkButton", "wait 4");
		Assert.True(Shown("GameManager/tutorial1Panel"));
		// Serving apple juice to the juice customer moves from panel 1 to panel 2.
		Run("drag AppleJuice " + Newest(OrderTypeEnum.AppleJuice), "wait 4");
		Assert.False(Shown("GameManager/tutorial1Panel"));
		Assert.True(Shown("GameManager/tutorial2Panel"));
		Run("drag Bakery " + Newest(OrderTypeEnum.Bakery), "wait 4");
		Assert.False(Shown("GameManager/tutorial2Panel"));
		// Checks that another juice customer has arrived before the charm tutorial shows.
		Newest(OrderTypeEnum.AppleJuice);
		Assert.True(Shown("GameManager/tutorial3Panel") && Shown("GameManager/miniBuffsPanel"));
		// The tutorial grants 200 coins, and the charm then costs 150, leaving 50.
		Assert.Equal(200, Balance(Assets.COINS_ITEM_ID));
		Run("click GameManager purchaseBuffs happiness_charm");
		Assert.False(Shown("GameManager/tutorial3Panel") || Shown("GameManager/miniBuffsPanel"));
		Assert.True(Shown("GameManager/tutorial3bPanel"));
		Run("click GameManager chefsCharmSelected GuiAnimScript/happinessBuff", "wait 2");
		Assert.False(Shown("GameManager/tutorial3bPanel"));
		// Using the bought charm completes the tutorial and spends it.
		Assert.Equal(new[] { 1, 0, 50 }, new[] { PlayerPrefs.GetInt("tut3complete"), Balance(Assets.HAPPINESS_CHARM_ID), Balance(Assets.COINS_ITEM_ID) });
		Assert.Equal("178", Text("levelTimeLabel"));
	}

	[Fact]
	public void Level2TutorialsCookAnEggAndSandwichPlateThenAPancake()
	{
		PlayerPrefs.SetInt("levelno", 2);
		Host.Launch("MainGame", 0);
		Run("click GuiAnimScript targetOkButton", "wait 4");
		string customer = Newest(OrderTypeEnum.CookedPlate);
		// The first tutorial order is an egg on a sandwich plate.
		Assert.Equal(new[] { "egg", "sandwichplate" }, Get<CharacterScript>(customer).orderGrid.transform.GetChild(0).GetComponent<OrderCookedItems>().items);
		// Five steps walk cookingTut panels 1 to 5: select egg, select plate, move the egg, add
		// the sandwich, serve.
		Tutorial("cookingTut", 1, 5, "click GameManager onEggSelected 0", "click GameManager onPlateSelected 0",
			"drag Pan1/CookedEgg PlateHolder1/Plate", "drag Sandwich PlateHolder1/Plate", "drag PlateHolder1/Plate " + customer);
		Assert.Equal(1, PlayerPrefs.GetInt("cookingtut"));
		Run("wait 4");
		customer = Newest(OrderTypeEnum.PanCake);
		// The pancake tutorial order is a pineapple pancake with chocolate syrup.
		Assert.Equal(new[] { "pancake-pineapple", "choco-syrup" }, Get<CharacterScript>(customer).orderGrid.transform.GetChild(0).GetComponent<OrderPanCakeItems>().items);
		Tutorial("pancakeTut", 1, 4, "click GameManager onPackCakeSelected 0", "drag ChocoSyrup panCakes0/PanCake",
			"drag Pineapple panCakes0/PanCake", "drag panCakes0/PanCake " + customer);
		Assert.Equal(1, PlayerPrefs.GetInt("pancaketut"));
	}

	[Fact]
	public void Level3TutorialGivesCoinsToUnlockAPanThenAPlate()
	{
		PlayerPrefs.SetInt("levelno", 3);
		Host.Launch("MainGame", 0);
		Run("click GuiAnimScript targetOkButton", "wait 1.5");
		// Level 3 grants 1200 coins, enough for both purchases; 200 remain after them.
		Assert.Equal(1200, Balance(Assets.COINS_ITEM_ID));
		Assert.True(Shown("GameManager/tutPlateUnlockPanel"));
		// The pan offer replaces the unlock panel, then buying the pan leads to the plate offer.
		Run("click GameManager showPanPurchase");
		Assert.True(Shown("GameManager/tutorial4aPanel"));
		Assert.False(Shown("GameManager/tutPlateUnlockPanel"));
		Run("click GameManager yesPurchasePan");
		Assert.True(Get<CookingPanScript>("Pan2").canUse);
		Assert.False(Shown("GameManager/tutorial4aPanel") || Shown("GameManager/purchasePanPanel"));
		Assert.True(Shown("GameManager/purchasePlatePanel") && Shown("GameManager/tutorial4bPanel"));
		// Buying the plate unlocks the second plate holder and moves on to the stove panel.
		Run("click GameManager yesPurchasePlate");
		Assert.True(Get<PlateHolderScript>("PlateHolder2").canUse);
		Assert.False(Shown("GameManager/tutorial4bPanel") || Shown("GameManager/purchasePlatePanel"));
		Assert.True(Shown("GameManager/tutStoveUnlockPanel"));
		Assert.Equal(new[] { 1, 1, 200 }, new[] { PlayerPrefs.GetInt("tut4acomplete"), PlayerPrefs.GetInt("tut4bcomplete"), Balance(Assets.COINS_ITEM_ID) });
	}

	// the customer last come, whose order holds that
	static string Newest(OrderTypeEnum order)
	{
		// The last entry of customersOnTable is the customer seated most recently.
		CharacterScript customer = GameManager.instance.customersOnTable[GameManager.instance.customersOnTable.Count - 1].GetComponent<CharacterScript>();
		// Fails the test if that customer did not order this type.
		Assert.Contains(order, customer.customerOrders);
		return customer.name;
	}

	// each step hides the tutorial's panel and shows the next one, the last step hides the last
	void Tutorial(string panels, int first, int last, params string[] steps)
	{
		// Panels are named from the prefix and number, for example cookingTut1Panel.
		int panel = first;
		foreach (string step in steps)
		{
			// Before a step its panel must show, and after the step and a 0.4 s wait it must be
			// hidden.
			if (panel <= last) Assert.True(Shown("GameManager/" + panels + panel + "Panel"), step);
			Run(step, "wait 0.4");
			Assert.False(Shown("GameManager/" + panels + panel + "Panel"), step);
			panel++;
		}
	}

	[Fact]
	public void OrdersServedAndAchievementsGoToGooglePlayOnceSignedIn()
	{
		// At 49 served, one juice order makes 50.
		PlayerPrefs.SetInt(PlayerPrefsTags.ordersServed, 49);
		PlayerPrefs.SetInt(PlayerPrefsTags.coinsEarned, 2000);
		Host.Launch("MainGame", 0);
		Run("click GuiAnimScript targetOkButton", "wait 4");
		Run("drag AppleJuice " + Newest(OrderTypeEnum.AppleJuice), "wait 2");
		// Restarting signs in and unlocks only the 50-customer achievement; the score is not
		// posted yet.
		Assert.Contains("Google Play: signed in", Run("click GameManager restartLevel", "wait 0.5"));
		Assert.Equal(new[] { GooglePlayCenterWrapper.achievement_50Customers }, GooglePlayCenterWrapper.achievements);
		Assert.Empty(GooglePlayCenterWrapper.scores);
		Run("click GameManager mainMenu");
		// Returning to the menu posts the served count of 50 to the leaderboard.
		Assert.Equal(50, GooglePlayCenterWrapper.scores[GooglePlayCenterWrapper.leaderboard_no_of_customers_served]);
	}

	[Fact]
	public void EffectsAddStarsSetTheRenderQueueAndChangeExpressions()
	{
		Play();
		// Emitting adds a stars prefab as a child of the particles script.
		Run("click StarsParticlesScript emitParticles", "click GuiAnimScript targetOkButton", "wait 4");
		Assert.NotNull(Host.Find("StarsParticlesScript/starsParticlePrfab"));
		Material material = Get<Renderer>("StarsParticles").material;
		Assert.Equal("stars", material.name);
		// The stars material is drawn at render queue 3000.
		Assert.Equal(3000, material.renderQueue);
		string customer = GameManager.instance.customersOnTable[0].name;
		UISprite face = Get<CharacterScript>(customer).expressionSprite;
		string prefix = Get<CharacterScript>(customer).characterPrefix;
		foreach (string expression in new[] { "Normal", "Angry", "Happy", "Sad" })
		{
			Run("click " + customer + " " + expression + "Sprite");
			// Each expression sets the sprite to the character's prefix followed by the lowercase
			// expression name.
			Assert.Equal(prefix + expression.ToLowerInvariant(), face.spriteName);
		}
		Run("click " + customer + " WaitingSprite");
		Assert.Equal(prefix + "waiting1", face.spriteName);
		// Waiting animates from waiting1 to waiting2 within 0.3 s.
		Run("wait 0.3");
		Assert.Equal(prefix + "waiting2", face.spriteName);
	}
}
