/*
 * Exercises the main menu scene end to end through the shared GameTest harness. Each test launches
 * a scene with Host.Launch and drives it with Run command strings such as "click Object method",
 * "type", "key" and "wait seconds". It then checks PlayerPrefs, store balances, printed log lines,
 * and whether GUI animation elements have moved in. Prefs are seeded before a launch because the
 * menu reads them when it starts. Some tests relaunch the same scene to see what persists, and
 * reset SoomlaStore.Initialized to mimic a fresh app start.
 */
using GUIAnimSystemNGUI;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Root object of the menu; In and Screen build their lookup paths from it.
	/// </summary>
	const string Menu = "StartScreenGUIAnimation";

	/// <summary>
	/// Reads the isIn flag of the GEAnimNGUI under Menu/element, which tells whether that button or
	/// panel has animated into view.
	/// </summary>
	static bool In(string element)
	{
		return Get<GEAnimNGUI>(Menu + "/" + element).isIn;
	}

	/// <summary>
	/// Presence of a named object is how the tests tell which scene is currently loaded.
	/// </summary>
	static bool Has(string name)
	{
		return Host.Find(name) != null;
	}

	/// <summary>
	/// Resolved again on every access, so after each Host.Launch it returns the new scene's
	/// component rather than one from an earlier launch.
	/// </summary>
	static StartScreenGUIAnimation Screen
	{
		get { return Host.Find(Menu).GetComponent<StartScreenGUIAnimation>(); }
	}

	[Fact]
	public void OpeningRestoresSoundMovesTheButtonsInAndShowsAnAdBackFromAGame()
	{
		// Seeded before launch so the menu restores a muted sound setting on start.
		PlayerPrefs.SetString("sound", "False");
		Host.Launch("MainMenu", 0);
		// As named, musicSprite shows "sound" and soundSprite shows "music-hover", the latter
		// being the same sprite the sound toggle gets when switched off in the next test.
		Assert.Equal(new[] { "sound", "music-hover" }, new[] { Screen.musicSprite.normalSprite, Screen.soundSprite.normalSprite });
		// Music stays on while the sound setting mutes the listener, so the two settings are
		// independent.
		Assert.True(Screen.musicAudioSource.enabled);
		Assert.Equal(0f, AudioListener.volume);
		// Opening the menu marks both tutorials as seen.
		Assert.Equal(new[] { 1, 1 }, new[] { PlayerPrefs.GetInt("cookingtut"), PlayerPrefs.GetInt("pancaketut") });
		// Buttons start out of view and need about a second of animation to come in.
		Assert.False(In("playButton"));
		Run("wait 1");
		foreach (string b in new[] { "playButton", "endlessButton", "store", "moreApps", "settingsBtn", "socialBtn" }) Assert.True(In(b), b);
		// A first open shows no ad at placement 1; only a return from a game does.
		Assert.DoesNotContain("placement 1", Printed);
		Host.Launch("MainGame", 0);
		Run("click GameManager mainMenu");
		Assert.Contains("Ads: ad shown at placement 1", Run("wait 0.2"));
		Assert.True(Has(Menu));
	}

	[Fact]
	public void MusicAndSoundTogglesFlipAndAreSaved()
	{
		Host.Launch("MainMenu", 0);
		// Two clicks in one Run; each toggle flips independently.
		Run("click " + Menu + " onMusicPressed", "click " + Menu + " onSoundPressed");
		Assert.False(Screen.musicAudioSource.enabled);
		Assert.Equal(0f, AudioListener.volume);
		// Both settings are written as the strings "False", not as ints.
		Assert.Equal(new[] { "sound-hover", "music-hover", "False", "False" }, new[] { Screen.musicSprite.normalSprite, Screen.soundSprite.normalSprite, PlayerPrefs.GetString("music"), PlayerPrefs.GetString("sound") });
		// A second press of each toggle restores music, full listener volume and "True" in both
		// prefs.
		Run("click " + Menu + " onMusicPressed", "click " + Menu + " onSoundPressed");
		Assert.True(Screen.musicAudioSource.enabled);
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal(new[] { "sound", "music", "True", "True" }, new[] { Screen.musicSprite.normalSprite, Screen.soundSprite.normalSprite, PlayerPrefs.GetString("music"), PlayerPrefs.GetString("sound") });
	}

	[Fact]
	public void SettingsAndSocialToggleTheirButtonsAndAboutClosesThem()
	{
		Host.Launch("MainMenu", 0);
		// Settings reveals music and volume; social reveals chefsProfile and gameCenter.
		Run("click " + Menu + " toggleSettings", "click " + Menu + " toggleSocial");
		Assert.True(In("music") && In("volume") && In("chefsProfile") && In("gameCenter"));
		Run("click " + Menu + " toggleSettings", "click " + Menu + " toggleSocial");
		Assert.False(In("music") || In("volume") || In("chefsProfile") || In("gameCenter"));
		// Opening About moves out every open settings and social button.
		Run("click " + Menu + " toggleSettings", "click " + Menu + " toggleSocial", "click " + Menu + " openAbout");
		Assert.False(In("music") || In("volume") || In("chefsProfile") || In("gameCenter"));
		Assert.True(Shown(Menu + "/aboutPanel"));
		Run("click " + Menu + " closeAbout");
		Assert.False(Shown(Menu + "/aboutPanel"));
		// After About closes, the settings toggle still opens on one click, so its open state was
		// reset along with the buttons.
		Run("click " + Menu + " toggleSettings");
		Assert.True(In("music"));
	}

	[Fact]
	public void ChefsProfileShowsTheStatsAndSavesATypedNameButNotAnEmptyOne()
	{
		// Stats are seeded before launch because the profile copies them into its labels.
		PlayerPrefs.SetInt("ordersServed", 42);
		PlayerPrefs.SetInt("levelAchieved", 7);
		PlayerPrefs.SetInt("coinsEarned", 950);
		Host.Launch("MainMenu", 0);
		// Showing the profile moves the settings buttons back out.
		Run("click " + Menu + " toggleSettings", "click " + Menu + " showProfile");
		Assert.True(In("chefsProfileHolder"));
		Assert.False(In("music"));
		// With no saved name the label shows its placeholder text.
		Assert.Equal(new[] { "Enter Your Name Here...", "42", "7", "950" }, new[] { Screen.chefsName.text, Screen.ordersServed.text, Screen.levelAchieved.text, Screen.coinsEarned.text });
		Run("type " + Menu + "/chefsName Gordon", "click " + Menu + " CloseChefsProfile");
		Assert.False(In("chefsProfileHolder"));
		Assert.Equal("Gordon", PlayerPrefs.GetString("chefsName"));
		// Typing nothing and closing must not overwrite the saved name, so reopening still shows
		// it.
		Run("click " + Menu + " showProfile", "type " + Menu + "/chefsName", "click " + Menu + " CloseChefsProfile", "click " + Menu + " showProfile");
		Assert.Equal("Gordon", Screen.chefsName.text);
	}

	[Fact]
	public void PlaySignsInAndOpensTheLevelSelectWhichBackMovesOut()
	{
		// Seeded to 1 to prove that pressing Play clears endless mode.
		PlayerPrefs.SetInt("EndlessModeGame", 1);
		Host.Launch("MainMenu", 0);
		// The first Play signs in to Google Play and after 2.5 s the level select is fully in.
		Assert.Contains("Google Play: signed in", Run("click " + Menu + " onPlayPressed", "wait 2.5"));
		Assert.Equal(0, PlayerPrefs.GetInt("EndlessModeGame"));
		Assert.True(In("levelsHolder") && In("tabsHolder") && In("season1Levels"));
		// One visit to the level select from unseeded prefs leaves the starter-offer counter at 2.
		Assert.Equal(2, PlayerPrefs.GetInt("showpckg"));
		Run("click " + Menu + " backLevelSelect", "wait 1");
		Assert.False(In("levelsHolder") || In("tabsHolder") || In("season1Levels"));
		// A second Play in the same session does not sign in again.
		Assert.DoesNotContain("signed in", Run("click " + Menu + " onPlayPressed", "wait 2.5"));
		Assert.True(In("levelsHolder") && In("season1Levels"));
		// Both backLevelSelect and LevelSelectionBack close the level select.
		Run("click " + Menu + " LevelSelectionBack", "wait 2");
		Assert.False(In("levelsHolder") || In("tabsHolder") || In("season1Levels"));
	}

	[Fact]
	public void SeasonTabsSwitchWhenUnlockedElseTellWhatToClear()
	{
		Host.Launch("MainMenu", 0);
		// With nothing completed, season 2 is locked: the dialogue appears and season 1 stays in
		// view.
		Run("click " + Menu + " onPlayPressed", "wait 2.5", "click " + Menu + " onSeason2TabSelected", "wait 0.5");
		Assert.True(In("seasonDialogue") && In("season1Levels") && !In("season2Levels"));
		Assert.Equal("Clear Season1 to Unlock Season2", Text(Menu + "/seasonDialogueLable"));
		Run("click " + Menu + " okButtonSeasonDialogueClicked");
		Assert.False(In("seasonDialogue"));
		Run("click " + Menu + " onSeason3TabSelected");
		Assert.Equal("Clear Season1 & Season2 to Unlock Season3", Text(Menu + "/seasonDialogueLable"));
		// A value of 2 marks a season completed; relaunching makes the menu read it.
		PlayerPrefs.SetInt("10completed", 2);
		PlayerPrefs.SetInt("20completed", 2);
		Host.Launch("MainMenu", 0);
		Run("click " + Menu + " onPlayPressed", "wait 2.5", "click " + Menu + " onSeason2TabSelected", "wait 0.5");
		Assert.True(In("season2Levels") && !In("season3Levels"));
		Run("click " + Menu + " onSeason1TabSelected", "wait 0.5");
		Assert.True(In("season1Levels") && !In("season2Levels"));
		Run("click " + Menu + " onSeason3TabSelected", "wait 0.5");
		// With both seasons cleared, every tab switches and no dialogue appears.
		Assert.True(In("season3Levels") && !In("season1Levels") && !In("seasonDialogue"));
	}

	[Fact]
	public void AnOpenLevelButtonLoadsItsLevelThroughLoading()
	{
		Host.Launch("MainMenu", 0);
		// On a fresh start level 1 is open but not completed.
		Assert.True(Shown("Level1/notCompleted"));
		Assert.Contains("Ads: banner hidden", Run("click Level1 onPress"));
		// Pressing the level stores its number and load 1, which the Loading scene turns into
		// MainGame.
		Assert.Equal(new[] { 1, 1 }, new[] { PlayerPrefs.GetInt("levelno"), PlayerPrefs.GetInt("load") });
		Assert.True(Has("LoadingScript"));
		Run("wait 0.2");
		// Within 0.2 s the game has started at the chosen level.
		Assert.Equal(1, GameManager.instance.levelNo);
	}

	[Fact]
	public void EndlessSignsInAndStartsAnEndlessGame()
	{
		Host.Launch("MainMenu", 0);
		// Endless mode signs in, sets EndlessModeGame and load 1, then the game starts in endless
		// mode.
		Assert.Contains("Google Play: signed in", Run("click " + Menu + " onEndlessButtonPressed"));
		Assert.Equal(new[] { 1, 1 }, new[] { PlayerPrefs.GetInt("EndlessModeGame"), PlayerPrefs.GetInt("load") });
		Assert.True(Has("LoadingScript"));
		Run("wait 0.2");
		Assert.True(GameManager.instance.isEndlessMode);
	}

	[Fact]
	public void StoreButtonGoesThroughLoadingToTheStore()
	{
		Host.Launch("MainMenu", 0);
		Run("click " + Menu + " onStoreButton");
		// Load 3 names the Store scene.
		Assert.Equal(3, PlayerPrefs.GetInt("load"));
		Assert.True(Has("LoadingScript"));
		// The harness reports that Store cannot be loaded, so only the attempt through Loading is
		// checked.
		Assert.Contains("Scene 'Store' couldn't be loaded", Run("wait 0.1"));
	}

	[Fact]
	public void LinksOpenTheirUrls()
	{
		Host.Launch("MainMenu", 0);
		// Three menu links plus the separate OpenLinkScript each print the URL they open.
		string urls = Run("click " + Menu + " rate", "click " + Menu + " likeFB", "click " + Menu + " MoreApps", "click OpenLinkScript openLink");
		Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=com.melrovik.breakfast.cooking.madness", urls);
		Assert.Contains("Open URL: https://www.facebook.com/melrovik", urls);
		Assert.Contains("Open URL: https://play.google.com/store/search?q=melrovik", urls);
		Assert.Contains("Open URL: https://play.google.com/store/apps/developer?id=Melrovik", urls);
	}

	[Fact]
	public void BannerShowsAndHidesAndEscapeAsksToExit()
	{
		Host.Launch("MainMenu", 0);
		Assert.Contains("Ads: banner shown", Run("click " + Menu + " showBannerAd"));
		Assert.Contains("Ads: banner hidden", Run("click " + Menu + " hideBannerAd"));
		// Escape shows the exit dialog together with an ad at placement 0.
		string exit = Run("key Escape");
		Assert.Contains("Ads: exit dialog shown", exit);
		Assert.Contains("Ads: ad shown at placement 0", exit);
	}

	[Fact]
	public void GameCenterSignsInFirstThenShowsAchievementsAndLeaderboard()
	{
		Host.Launch("MainMenu", 0);
		// Opening game center moves the holder in and the gameCenter button out.
		Run("click " + Menu + " toggleSocial", "click " + Menu + " ShowGameCenter");
		Assert.True(In("gameCenterHolder") && !In("gameCenter"));
		// Without a session the first press only signs in and shows nothing.
		string first = Run("click " + Menu + " achievementButtonOnClickListener");
		Assert.Contains("Google Play: signed in", first);
		Assert.DoesNotContain("achievements shown", first);
		// Once signed in, both buttons go straight to Google Play.
		string shown = Run("click " + Menu + " achievementButtonOnClickListener", "click " + Menu + " leaderboardButtonOnClickListener");
		Assert.Contains("Google Play: achievements shown", shown);
		Assert.Contains("Google Play: leaderboard shown: leaderboard_no_of_customers_served", shown);
		Run("click " + Menu + " CloseGameCenter");
		Assert.False(In("gameCenterHolder"));
	}

	[Fact]
	public void StoreStartsOnceGivesTheFirstPlateThenOffersTheStarterPackUntilOwned()
	{
		Host.Launch("MainMenu", 0);
		// The first launch starts the store and gives one plate.
		Assert.True(SoomlaStore.Initialized);
		Assert.Equal(1, Balance(Assets.PLATE_ID));
		Assert.False(Shown("LevelLoad/starterScreen"));
		// A relaunch within the same app run does not show the starter offer.
		Host.Launch("MainMenu", 0);
		Assert.False(Shown("LevelLoad/starterScreen"));
		// Resetting Initialized makes the next launch behave like a new app start, which shows the
		// offer.
		SoomlaStore.Initialized = false; // the app starts again
		Host.Launch("MainMenu", 0);
		Assert.True(Shown("LevelLoad/starterScreen") && Shown("LevelLoad/packageBtn"));
		// Restarting does not give the first plate a second time.
		Assert.Equal(1, Balance(Assets.PLATE_ID));
		StoreInventory.GiveItem(Assets.STARTER_PKG_ID, 1);
		// Owning the starter pack hides its button, also after a restart.
		Host.Launch("MainMenu", 0);
		Assert.False(Shown("LevelLoad/packageBtn"));
		SoomlaStore.Initialized = false;
		Host.Launch("MainMenu", 0);
		Assert.False(Shown("LevelLoad/packageBtn") || Shown("LevelLoad/starterScreen"));
	}

	[Fact]
	public void StarterPackBoughtGivesCoinsBuffsAndTheNextPanAndPlate()
	{
		Host.Launch("MainMenu", 0);
		// The starter screen can be opened and closed by hand.
		Run("click LevelLoad showStarterScreen", "click LevelLoad closeStartScreen");
		Assert.False(Shown("LevelLoad/starterScreen"));
		Run("click LevelLoad showStarterScreen");
		Assert.True(Shown("LevelLoad/starterScreen"));
		// Makes the test billing succeed.
		Billing.Pays = true;
		Assert.Contains("Billing: starter_pkg paid", Run("click LevelLoad buyStarterPkg"));
		// In order: pack 1, coins 500, pan 2 and plate 2 given, pan 3 not, plate 1 still at 1,
		// plate 3 not.
		Assert.Equal(new[] { 1, 500, 1, 1, 0, 1, 0 }, new[] { Balance(Assets.STARTER_PKG_ID), Balance(Assets.COINS_ITEM_ID), Balance(Assets.PAN2_ITEM_ID), Balance(Assets.PLATE2_ITEM_ID), Balance(Assets.PAN3_ITEM_ID), Balance(Assets.PLATE1_ITEM_ID), Balance(Assets.PLATE3_ITEM_ID) });
		// Each of the four buffs arrives with 3 uses.
		foreach (string buff in new[] { Assets.AUTO_TRASH_ID, Assets.AUTO_SHUTDOWN_ID, Assets.CLOWN_ID, Assets.HAPPINESS_CHARM_ID }) Assert.Equal(3, Balance(buff));
		Assert.False(Shown("LevelLoad/starterScreen") || Shown("LevelLoad/packageBtn"));
		// A second buy with the pack owned does not reach billing.
		Assert.DoesNotContain("Billing", Run("click LevelLoad buyStarterPkg"));
		// The dialog is activated by hand to test that its OK button closes it.
		Host.Find("LevelLoad/purchasedDialog").SetActive(true);
		Run("click LevelLoad okBtnClicked");
		Assert.False(Shown("LevelLoad/purchasedDialog"));
	}

	[Fact]
	public void LoadLevelLoadsTheGame()
	{
		Host.Launch("MainMenu", 0);
		// loadLevel goes straight to the game; the menu object is gone after 0.1 s.
		Run("click LevelLoad loadLevel", "wait 0.1");
		Assert.True(Has("GameManager") && !Has(Menu));
	}

	[Fact]
	public void LoadingLoadsTheSceneThatLoadNames()
	{
		// Each value of load selects a scene: 1 the game, 2 the menu, 3 the store.
		PlayerPrefs.SetInt("load", 1);
		Host.Launch("Loading", 0);
		Assert.True(Has("GameManager"));
		PlayerPrefs.SetInt("load", 2);
		Host.Launch("Loading", 0);
		Assert.True(Has(Menu));
		PlayerPrefs.SetInt("load", 3);
		Host.Launch("Loading", 0);
		Assert.Contains("Scene 'Store' couldn't be loaded", Printed);
	}

	[Fact]
	public void PlayOpensTheFurthestSeasonWhoseSeasonBeforeIsCompleted()
	{
		// Each row is 10completed, 20completed and the expected season. For example, 1,2,1 stays
		// on season 1 because season 1 is not cleared, 2,2,3 opens season 3, and 2,1,2 opens
		// season 2.
		foreach (int[] c in new[] { new[] { 1, 2, 1 }, new[] { 2, 2, 3 }, new[] { 2, 1, 2 } })
		{
			PlayerPrefs.SetInt("10completed", c[0]);
			PlayerPrefs.SetInt("20completed", c[1]);
			Host.Launch("MainMenu", 0);
			Run("click " + Menu + " onPlayPressed", "wait 2.5");
			Assert.Equal(c[2] == 1, In("season1Levels"));
			Assert.Equal(c[2] == 2, In("season2Levels"));
			Assert.Equal(c[2] == 3, In("season3Levels"));
			// The opened season's tab sprite is fully opaque.
			Assert.Equal(1f, Screen.seasonSprites[c[2] - 1].color.a);
		}
		// In the last case, 2,1,2, season 3 is still locked, so its tab shows the dialogue and
		// season 2 stays in view.
		Run("click " + Menu + " onSeason3TabSelected", "wait 0.5");
		Assert.True(In("seasonDialogue") && In("season2Levels") && !In("season3Levels"));
	}

	[Fact]
	public void LevelButtonsShowStateAndStarsFromPrefsAndLockedOnesDoNothing()
	{
		// Level 1 is completed with 2 stars, level 2 has value 1, and level 3 is unset.
		PlayerPrefs.SetInt("1completed", 2);
		PlayerPrefs.SetInt("1stars", 2);
		PlayerPrefs.SetInt("2completed", 1);
		Host.Launch("MainMenu", 0);
		// Exactly the first two star objects show for 2 stars.
		Assert.Equal(new[] { true, false, false, true, true, false }, new[] { Shown("Level1/completed"), Shown("Level1/notCompleted"), Shown("Level1/locked"), Shown("Level1/starsobjects0"), Shown("Level1/starsobjects1"), Shown("Level1/starsobjects2") });
		Assert.Equal(new[] { false, true, false, false }, new[] { Shown("Level2/completed"), Shown("Level2/notCompleted"), Shown("Level2/locked"), Shown("Level2/starsobjects0") });
		Assert.Equal(new[] { false, false, true }, new[] { Shown("Level3/completed"), Shown("Level3/notCompleted"), Shown("Level3/locked") });
		// Launching the menu leaves the saved completion untouched.
		Assert.Equal(2, PlayerPrefs.GetInt("1completed"));
		// A locked level prints nothing, writes no prefs and stays on the menu.
		Assert.Equal("", Run("click Level3 onPress", "wait 0.2"));
		Assert.False(PlayerPrefs.HasKey("levelno") || PlayerPrefs.HasKey("load"));
		Assert.True(Has("Level3"));
	}

	[Fact]
	public void TheStarterOfferShowsOnEveryFourthVisitWhileNotOwned()
	{
		// From 3, the first visit reaches 4 with no offer; the second reaches 5 and shows it.
		PlayerPrefs.SetInt("showpckg", 3);
		Host.Launch("MainMenu", 0);
		Run("click " + Menu + " onPlayPressed", "wait 2.5");
		Assert.False(Shown("LevelLoad/starterScreen"));
		Run("click " + Menu + " backLevelSelect", "wait 1", "click " + Menu + " onPlayPressed", "wait 2.5");
		Assert.True(Shown("LevelLoad/starterScreen"));
		Assert.Equal(5, PlayerPrefs.GetInt("showpckg"));
		StoreInventory.GiveItem(Assets.STARTER_PKG_ID, 1);
		// While owned, the counter still advances (8 to 9) but the offer stays hidden.
		PlayerPrefs.SetInt("showpckg", 8);
		Host.Launch("MainMenu", 0);
		Run("click " + Menu + " onPlayPressed", "wait 2.5");
		Assert.False(Shown("LevelLoad/starterScreen"));
		Assert.Equal(9, PlayerPrefs.GetInt("showpckg"));
	}

	[Fact]
	public void UnpaidBillingGivesNothingAndNoAdsOwnedHidesTheBanner()
	{
		Host.Launch("MainMenu", 0);
		Run("click LevelLoad showStarterScreen");
		// Unpaid billing grants nothing.
		Assert.Contains("Billing: starter_pkg not paid", Run("click LevelLoad buyStarterPkg"));
		// The grant method cannot be clicked on its own because no button calls it.
		Assert.Contains("No button calls starterPkgPurchased", Run("click LevelLoad starterPkgPurchased"));
		Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { Balance(Assets.STARTER_PKG_ID), Balance(Assets.COINS_ITEM_ID), Balance(Assets.PAN2_ITEM_ID), Balance(Assets.AUTO_TRASH_ID) });
		Assert.True(Shown("LevelLoad/starterScreen") && Shown("LevelLoad/packageBtn"));
		// Owning NoAds suppresses the banner entirely.
		StoreInventory.GiveItem(Assets.NO_ADS_ID, 1);
		Assert.DoesNotContain("banner", Run("click " + Menu + " showBannerAd"));
	}
}
