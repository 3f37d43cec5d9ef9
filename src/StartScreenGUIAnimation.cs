/*
 * Runs the start screen: it restores the music and sound toggles from PlayerPrefs, slides the
 * main-menu buttons in, and answers the buttons that open the level selection, settings, social,
 * about, profile and Google Play panels. Each panel is a GUIAnimNGUI shown with MoveIn and hidden
 * with MoveOut, and coroutines space these calls with WaitForSeconds so the animations play one
 * after another. The level selection opens on the furthest unlocked season, read from the
 * "10completed" and "20completed" keys. lastSelectedSeason records which season panel is on
 * screen, so a tab switch moves it out before the new one comes in.
 */
using UnityEngine;
using System.Collections;

public class StartScreenGUIAnimation : MonoBehaviour {
		
	public TweenAlpha tweenAlpha;	
	
	public GUIAnimNGUI tabsHolder;	
	public GUIAnimNGUI levelsHolder;
	public GUIAnimNGUI season1Levels;
	public GUIAnimNGUI season2Levels;
	public GUIAnimNGUI season3Levels;
    public GUIAnimNGUI tab1;
    public GUIAnimNGUI tab2;
    public GUIAnimNGUI tab3;
    public GUIAnimNGUI seasonDialogue;
    public UILabel seasonDialogueLable;
	public BoxCollider homeBtn;
	/// <summary>
	/// Tab highlight sprites. activeTab indexes this array with the tab number minus one, so
	/// element 0 belongs to tab 1 and the array needs at least three entries.
	/// </summary>
	public UISprite[] seasonSprites;
	//Main Menu Buttons
	public GUIAnimNGUI moreApps;
	public GUIAnimNGUI store;
	public GUIAnimNGUI playButton;
	public GUIAnimNGUI endlessButton;
	public GUIAnimNGUI settingsBtn;
    public GUIAnimNGUI socialBtn;
	
	public GUIAnimNGUI settingsHolder;
	public GUIAnimNGUI volume;
	public GUIAnimNGUI music;
	public GUIAnimNGUI chefsProfile;
	public GUIAnimNGUI gameCenter;

    public GUIAnimNGUI playerAnim;
    /// <summary>
    /// The season level panel currently on screen. Tab handlers compare against it to skip
    /// reselecting the same season, and the tab routines move it out before showing the next one.
    /// </summary>
    public GUIAnimNGUI lastSelectedSeason;
	public UIButton musicSprite;
	public UIButton soundSprite;
	/// <summary>
	/// True while the music, volume and profile buttons are expanded; toggleSettings flips it, and
	/// openAbout, showProfile and ShowGameCenter reset it after collapsing them.
	/// </summary>
	public bool isSettignsON;
    public bool isSocialON;
	/// <summary>
	/// Despite the name, true means music is playing: Start and onMusicPressed enable the music
	/// source when it is true. isSoundOff follows the same pattern for the listener volume.
	/// </summary>
	public bool isMusicOff;
	public bool isSoundOff;	
	public AudioSource musicAudioSource;
    /// <summary>
    /// Set outside this class; Start checks it and clears it at once, so the ad call runs once per
    /// return from gameplay.
    /// </summary>
    public static bool comingFromGamePlay = false;
    public UISprite eyes;
    public GameObject aboutPanel;

    public GUIAnimNGUI chefsProfileHolder;
    public GUIAnimNGUI gameCenterHolder;

    public UILabel chefsName;
    public UILabel ordersServed;
    public UILabel levelAchieved;
    public UILabel coinsEarned;

	public static StartScreenGUIAnimation instance=null;

	void Start () 
	{		
        if (StartScreenGUIAnimation.comingFromGamePlay)
        {
            Debug.Log("True");
            StartScreenGUIAnimation.comingFromGamePlay = false;
            ConsoliGSSUtills.showAd(1);
        }

        disabletutorials();
		// Restores normal time so the WaitForSeconds delays below advance even if an earlier scene
		// left time scaled or paused.
		Time.timeScale = 1;

		// Defaults to "True", so music plays on the first launch. The stored value comes from
		// bool.ToString in onMusicPressed, which writes "True" or "False" and matches this
		// comparison.
		if(PlayerPrefs.GetString("music","True")=="True")
		{
			isMusicOff=true;
			musicAudioSource.enabled=true;
			musicSprite.normalSprite="sound";
		}
		else
		{
			isMusicOff=false;
			musicAudioSource.enabled=false;
			musicSprite.normalSprite="sound-hover";
		}
		
		if(PlayerPrefs.GetString("sound","True")=="True")
		{
			isSoundOff=true;
			AudioListener.volume=1;
			soundSprite.normalSprite="music";
		}
		else
		{			
			isSoundOff=false;
			AudioListener.volume=0;
			soundSprite.normalSprite="music-hover";
		}

		StartCoroutine(moveInMainMenuRoutine());

        StartCoroutine(blinkEyes());
	}

    /// <summary>
    /// Loops for as long as the component runs: the eyes sprite is switched on after 2 seconds and
    /// off again 0.5 seconds later, giving a 2.5 second cycle.
    /// </summary>
    IEnumerator blinkEyes()
    {
        while (true)
        {
            yield return new WaitForSeconds(2f);
            eyes.enabled = true;
            yield return new WaitForSeconds(0.5f);
            eyes.enabled = false;

        }
    }

    void disabletutorials()
    {
        // Both tutorial flags are written as 1 every time the start screen starts.
        PlayerPrefs.SetInt("cookingtut", 1);
        PlayerPrefs.SetInt("pancaketut", 1);
    }

	void Update () 
	{
		// On Android the back button arrives as KeyCode.Escape, so this also handles the hardware
		// back key.
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			ConsoliGSSUtills.showExitDialog();
			ConsoliGSSUtills.showAd(0);
		}
	}	
	IEnumerator LoadLevelSelectionUi()
	{
		tweenAlpha.PlayForward();

		// Locks the tabs and home button for 2 seconds, which covers the 1.7 seconds of waits
		// below before a season routine takes over.
		StartCoroutine(disableTabColliders(2.0f));

		yield return new WaitForSeconds(0.2f);

		levelsHolder.MoveIn();
		yield return new WaitForSeconds(1f);
		tabsHolder.MoveIn();
		yield return new WaitForSeconds(0.5f);

        // Counter defaulting to 1 and raised on every opening. Traced from a fresh install: 1, 2
        // and 3 fail the modulo test and 4 passes, so the starter screen shows on the fourth
        // opening and every fourth after, only while the starter package balance is zero.
        int showPckgTemp = PlayerPrefs.GetInt("showpckg", 1);
        if (showPckgTemp % 4 == 0 && Soomla.Store.StoreInventory.GetItemBalance(Assets.STARTER_PKG_ID) == 0)
        {
            Debug.Log("here");
            LevelLoad.instance.starterScreen.SetActive(true);
        }
        showPckgTemp++;
        PlayerPrefs.SetInt("showpckg", showPckgTemp);

        string season = null;
        // A season counts as cleared only when its key holds exactly 2. Example: "10completed" = 2
        // and "20completed" = 0 opens season 2.
        if (PlayerPrefs.GetInt("10completed", 0) != 2)
        {
            season = "season1";
        }

        else if (PlayerPrefs.GetInt("20completed", 0) != 2)
        {
            season = "season2";
        }

        else
        {
            season = "season3";
        }

        switch (season)
        {
            case "season1":
                // lastSelectedSeason is set before the routine starts, so the routine's MoveOut
                // targets the same panel it then moves in.
                lastSelectedSeason = season1Levels;
                activeTab(1);
                StartCoroutine(season1TabRoutine());
                Debug.Log(season);
                break;
            case "season2":
                lastSelectedSeason = season2Levels;
                activeTab(2);
                StartCoroutine(season2TabRoutine());
                Debug.Log(season);
                break;
            case "season3":
                lastSelectedSeason = season3Levels;
                activeTab(3);
                StartCoroutine(season3TabRoutine());
                Debug.Log(season);
                break;
        }

	}

	public void backLevelSelect()
	{
		StartCoroutine(removeLevelSelect());
	}

	IEnumerator removeLevelSelect()
	{
		// Removes season 1 and the current season panel first, then the tabs, the holder and the
		// fade, 0.2 seconds apart.
		season1Levels.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
		lastSelectedSeason.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
		
		yield return new WaitForSeconds(0.2f);
		tabsHolder.MoveOut();
		yield return new WaitForSeconds(0.2f);
		levelsHolder.MoveOut();
		yield return new WaitForSeconds(0.2f);
		tweenAlpha.PlayReverse();
    }

	public void onSeason1TabSelected()
	{
		// Season 1 has no unlock check; the guard only stops the same tab from replaying its
		// animation.
		if(lastSelectedSeason!=(season1Levels))
		{			
			activeTab(1);
			StartCoroutine(season1TabRoutine());
		}
	}

	/// <summary>
	/// Waits 0.3 seconds between moving the old panel out and the new one in. lastSelectedSeason is
	/// updated only after that wait, so a press during it still compares against the old panel.
	/// </summary>
	IEnumerator season1TabRoutine()
	{
		StartCoroutine(disableTabColliders(1.5f));		
		lastSelectedSeason.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
		yield return new WaitForSeconds(0.3f);
		season1Levels.MoveIn(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);		
		lastSelectedSeason = season1Levels;
	}

	public void onSeason2TabSelected()
	{
		if(lastSelectedSeason!=(season2Levels))
		{	
			// Season 2 needs "10completed" equal to 2; otherwise the dialogue explains the lock
			// and no tab change happens.
			if(PlayerPrefs.GetInt("10completed",0) == 2)
			{
				activeTab(2);
				StartCoroutine(season2TabRoutine());
			}
			else
			{
				seasonDialogueLable.text = "Clear Season1 to Unlock Season2";
				seasonDialogue.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);
			}
		}
	}

	IEnumerator season2TabRoutine()
	{
		StartCoroutine(disableTabColliders(1.5f));
		lastSelectedSeason.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
		yield return new WaitForSeconds(0.3f);
		season2Levels.MoveIn(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);		
		lastSelectedSeason = season2Levels;
	}

	public void onSeason3TabSelected()
	{
		if(lastSelectedSeason!=(season3Levels))
		{   
			// Only "20completed" is checked here.
			if(PlayerPrefs.GetInt("20completed",0) == 2)
			{
				activeTab(3);
				StartCoroutine(season3TabRoutine());
			}
			else
			{ 
				seasonDialogueLable.text = "Clear Season1 & Season2 to Unlock Season3";
				seasonDialogue.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);
			}		
		}
	}

	IEnumerator season3TabRoutine()
	{
		StartCoroutine(disableTabColliders(1.5f));
		lastSelectedSeason.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
		yield return new WaitForSeconds(0.3f);
		season3Levels.MoveIn(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);		
		lastSelectedSeason = season3Levels;
	}

	/// <summary>
	/// Each call turns off the three tab colliders and the home button and turns all four back on
	/// after its own delay, whether or not another call is still running.
	/// </summary>
	IEnumerator disableTabColliders(float time)
	{
		tab1.GetComponent<BoxCollider>().enabled = false;
		tab2.GetComponent<BoxCollider>().enabled = false;
		tab3.GetComponent<BoxCollider>().enabled = false;
		homeBtn.enabled = false;
		yield return new WaitForSeconds(time);
		tab1.GetComponent<BoxCollider>().enabled = true;
		tab2.GetComponent<BoxCollider>().enabled = true;
		tab3.GetComponent<BoxCollider>().enabled = true;
		homeBtn.enabled = true;
	}

	public void okButtonSeasonDialogueClicked()
	{
		seasonDialogue.MoveOut(GUIAnimSystemNGUI.eGUIMove.Self);
	}

	/// <summary>
	/// Makes every tab sprite fully transparent, then makes the chosen one opaque. no is 1-based:
	/// activeTab(2) lights seasonSprites[1].
	/// </summary>
	void activeTab(int no)
	{
		foreach(UISprite sprite in seasonSprites)
		{
			sprite.color = new Color(1f,1f,1f,0f);
		}
		seasonSprites[no-1].color = new Color(1f,1f,1f,1f);
	}

	public void LevelSelectionBack()
	{
		StartCoroutine(levelSelectionBackRoutine());
	}

	/// <summary>
	/// Moves the season panel, tabs and holder out with 0.7, 0.7 and 0.5 second gaps, 1.9 seconds
	/// in all.
	/// </summary>
	IEnumerator levelSelectionBackRoutine()
	{
		lastSelectedSeason.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
		yield return new WaitForSeconds(0.7f);
		tabsHolder.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
		yield return new WaitForSeconds(0.7f);
		levelsHolder.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
		yield return new WaitForSeconds(0.5f);
		Debug.Log("Done");
	}

	/// <summary>
	/// Waits one second after Start before the menu buttons and player animation slide in together.
	/// </summary>
	IEnumerator moveInMainMenuRoutine()
	{
		yield return new WaitForSeconds(1f);
		socialBtn.MoveIn(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
        settingsBtn.MoveIn(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
        moreApps.MoveIn(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
        store.MoveIn(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
		playButton.MoveIn(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
		endlessButton.MoveIn(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);

        playerAnim.MoveIn(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
	}

    

    public void onMusicPressed()
    {
        // The flag flips before the branch, so the branch applies and saves the new state.
        isMusicOff = !isMusicOff;
        if (isMusicOff)
        {
            PlayerPrefs.SetString("music", isMusicOff.ToString());
            musicAudioSource.enabled = true;
            musicSprite.normalSprite = "sound";
        }
        else
        {
            PlayerPrefs.SetString("music", isMusicOff.ToString());
            musicAudioSource.enabled = false;
            musicSprite.normalSprite = "sound-hover";
        }
    }



    public void onSoundPressed()
    {
        isSoundOff = !isSoundOff;

        if (isSoundOff)
        {
            PlayerPrefs.SetString("sound", isSoundOff.ToString());
            AudioListener.volume = 1;
            soundSprite.normalSprite = "music";
        }
        else
        {
            PlayerPrefs.SetString("sound", isSoundOff.ToString());
            AudioListener.volume = 0;
            soundSprite.normalSprite = "music-hover";
        }
    }


    /// <summary>
    /// One press expands the music, volume and profile buttons, the next collapses them.
    /// </summary>
    public void toggleSettings()
    {
        isSettignsON = !isSettignsON;

        if (isSettignsON)
        {
            music.MoveIn(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
            volume.MoveIn(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
            chefsProfile.MoveIn(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
        }
        else
        {
            music.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
            volume.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
            chefsProfile.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
        }
    }

    public void toggleSocial()
    {
        isSocialON = !isSocialON;

        if (isSocialON)
        {
            gameCenter.MoveIn(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
        }
        else
        {
            gameCenter.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
        }

    }

	public void onPlayPressed()
	{
        // Endless mode is written as 0 before the level selection opens.
        PlayerPrefs.SetInt(GameManager.endlessMode, 0);
		StartCoroutine(LoadLevelSelectionUi());
        // Sign-in starts after the level selection coroutine, so the menu animation is not held up
        // by it.
        if (!GooglePlayCenterWrapper.isSignedIn())
        {
            GooglePlayCenterWrapper.beginSignIn();
            Debug.Log("Unity ***  Signing In ");
        }
    }

	public void onEndlessButtonPressed()
	{
		// Both keys are written before the scene change so they are already in PlayerPrefs when
		// the loading scene starts.
		PlayerPrefs.SetInt(GameManager.endlessMode, 1);
		PlayerPrefs.SetInt("load",1);
        if (!GooglePlayCenterWrapper.isSignedIn())
        {
            GooglePlayCenterWrapper.beginSignIn();
            Debug.Log("Unity ***  Signing In ");
        }
        Application.LoadLevel("Loading");
    }

	public void onStoreButton()
	{
		// Stores 3 under "load" before switching scenes.
		PlayerPrefs.SetInt("load", 3);
		Application.LoadLevel("loading");
        ConsoliAds.Instance.LogScreen("Main Menu Store Clicked");
    }

	public void rate()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.melrovik.breakfast.cooking.madness");
    }

    public void likeFB()
    {
		Application.OpenURL("https://www.facebook.com/melrovik");
    }

    public void MoreApps()
    {
		Application.OpenURL("https://play.google.com/store/search?q=melrovik");
    }

    public void showInterAdd()
    {
    }

    public void showBannerAd()
    {
		// The banner is requested only while the no-ads item balance is zero.
		if(Soomla.Store.StoreInventory.GetItemBalance(Assets.NO_ADS_ID) == 0)
		{
			ConsoliGSSUtills.showBanner();
		}
    }

    public void hideBannerAd()
    {
		ConsoliAds.Instance.HideBanner();
    }

    // Call this function when you want to post to a user's Timeline.
    private void ShareToFacebook(string linkParameter, string nameParameter,
        string captionParameter, string descriptionParameter, string pictureParameter, string redirectParameter)
    {
        // Each parameter is URL-escaped, so spaces or ampersands inside it cannot break the query
        // string.
        Application.OpenURL("http://www.facebook.com/dialog/feed?app_id=YOUR_FACEBOOK_APP_ID&link=" + WWW.EscapeURL(linkParameter) +
                                "&name=" + WWW.EscapeURL(nameParameter) + "&caption=" +
                                WWW.EscapeURL(captionParameter) + "&description=" +
                                WWW.EscapeURL(descriptionParameter) + "&picture=" +
                                WWW.EscapeURL(pictureParameter) + "&redirect_uri=" +
                                WWW.EscapeURL(redirectParameter));
    }

    public void showTabsHolder()
    {

    }

    public void fbInvite()
    {

    }

    public void openAbout()
    {
        // Collapses any expanded settings or social buttons and clears their flags, so the next
        // toggle moves them back in.
        if (isSettignsON)
        {
            music.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
            volume.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
            chefsProfile.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
            isSettignsON = false;
        }

        if (isSocialON)
        {
            gameCenter.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
            isSocialON = false;
        }
		
		aboutPanel.SetActive(true);
		
    }

    public void closeAbout()
    {
        aboutPanel.SetActive(false);
    }

    public void showProfile()
    {
        ConsoliAds.Instance.LogScreen("Chef's Profile");
        if (isSettignsON)
        {
            music.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
            volume.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
            chefsProfile.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
            isSettignsON = false;
        }

        if (isSocialON)
        {
            gameCenter.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
            isSocialON = false;
        }

        chefsProfileHolder.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);
        // Labels are filled from PlayerPrefs with defaults: a placeholder name and 0 for each
        // counter.
        chefsName.text = PlayerPrefs.GetString(PlayerPrefsTags.chefsName, "Enter Your Name Here...");
        ordersServed.text = PlayerPrefs.GetInt(PlayerPrefsTags.ordersServed, 0).ToString();
        levelAchieved.text = PlayerPrefs.GetInt(PlayerPrefsTags.levelAchieved, 0).ToString();
        coinsEarned.text = PlayerPrefs.GetInt(PlayerPrefsTags.coinsEarned, 0).ToString();
    }

    public void CloseChefsProfile()
    {
        chefsProfileHolder.MoveOut(GUIAnimSystemNGUI.eGUIMove.Self);
        // A non-empty label text is saved as the chef's name; an empty one leaves the stored name
        // as it was.
        if(chefsName.text.Length > 0)
        {
            PlayerPrefs.SetString(PlayerPrefsTags.chefsName, chefsName.text);
        }
    }


    public void ShowGameCenter()
    {
        if (isSettignsON)
        {
            music.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
            volume.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
            chefsProfile.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
            isSettignsON = false;
        }

        if (isSocialON)
        {
            gameCenter.MoveOut(GUIAnimSystemNGUI.eGUIMove.SelfAndChildren);
            isSocialON = false;
        }

        gameCenterHolder.MoveIn(GUIAnimSystemNGUI.eGUIMove.Self);
    }

    public void CloseGameCenter()
    {
        gameCenterHolder.MoveOut(GUIAnimSystemNGUI.eGUIMove.Self);
    }

    #region GPGS calls

    public void achievementButtonOnClickListener()
    {
        // When not signed in, this press only starts sign-in; the achievements panel needs a later
        // press.
        if (GooglePlayCenterWrapper.isSignedIn())
        {
            GooglePlayCenterWrapper.showAcievements();
            Debug.Log(" Unity *** showLeaderboard   ");
        }
        else
        {
            GooglePlayCenterWrapper.beginSignIn();
            Debug.Log("Unity ***  Signing In ");
        }
    }

    

    public void leaderboardButtonOnClickListener()
    {
        if (GooglePlayCenterWrapper.isSignedIn())
            GooglePlayCenterWrapper.showLeaderboard(GooglePlayCenterWrapper.leaderboard_no_of_customers_served);
        else
        {
            GooglePlayCenterWrapper.beginSignIn();
        } 
    }

    #endregion
}
