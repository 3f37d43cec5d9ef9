/*
 * Runs one play session of a restaurant cooking game and acts as the scene-wide singleton. Start
 * reads the saved level or endless-mode flag from PlayerPrefs, fills in the level's time, customer
 * count and happy-customer target, and restores the sound and music settings. Customers are
 * tweened in from the left into free seats. When a tween finishes the customer places an order
 * and, once the tutorial flags allow, the next arrival is scheduled with Invoke. Player taps put
 * pancakes, eggs, extras and plates into the first free slot, and spent buffs either change the
 * shared customerHappinessDecreaseRate or set the auto flags. A normal level ends in TimeUp,
 * either when the one-second countdown reaches zero or when every customer has been sent and has
 * left; TimeUp compares the happy-customer label with the target, pays coins into the Soomla store
 * inventory, records totals and achievements in PlayerPrefs, and pauses with Time.timeScale = 0.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Soomla.Store;

public class GameManager : MonoBehaviour {

	/// <summary>
	/// Enabled and disabled by the music toggle and by checkMusic. The per-season track plays
	/// through mainGameMusicSource, a separate field that the toggle does not touch.
	/// </summary>
	public AudioSource musicAudioSource;
	public AudioSource mainGameMusicSource;
	/// <summary>
	/// replaceItemsAccordingToLevel chooses the track: season 1 for levels 1–10, season 2 for 11–20
	/// and season 3 for 21–30.
	/// </summary>
	public AudioClip season1Music;
	public AudioClip season2Music;
	public AudioClip season3Music;


	//store audio clips
	public AudioClip coinClip;
	public AudioClip sadClip;
	public AudioClip happyClip;
	public AudioClip fryingPanClip;

	public AudioClip cookedClip;
	public AudioClip overCookedClip;
	public AudioClip eggCrackingClip;
	public AudioClip syrpPourClip;

	public AudioClip levelCompleteClip;
	public AudioClip levelFailClip;

	public AudioClip invalidMovementClip; 
	public AudioClip platePlacementClip;
	public AudioClip coffeeClip;
	public AudioClip juiceClip;

	public AudioClip pickUpClip;
	public AudioClip trashClip;
	public AudioClip popClip;
	public AudioClip menuWaveSound;



	public AudioClip clownClip;
	public AudioClip ChefsCharmClip;
	public AudioClip placeOrder;
	public AudioClip orderComplete;
	public AudioClip customerApear;

	public AudioClip[] waitingMale;
	public AudioClip[] angryMale;
	public AudioClip[] happyMale;

	public AudioClip[] waitingFemale;
	public AudioClip[] angryFemale;
	public AudioClip[] happyFemale;

	//inherited gameobjects
	public GameObject customersPanel;
	public GameObject dragHolderPanel;
	public GameObject tempParentHolder;

	//creator stations transforms
	public Transform strawberryPostion;
	public Transform blueberryPostion;
	public Transform pineApplePostion;
	public Transform chocoSyrupPosition;
	public Transform honeySyrupPosition;
	public Transform tomatoPosition;
	public Transform brocoliPosition;
	public Transform potatoPosition;
	public Transform sandwichPosition;
	public Transform AppleJuicePosition;
	public Transform OrangeJuicePosition;
	public Transform coffeePostion;


	//transform for dotting and dotted
	public Transform coinTopPostion;
	public Transform happyFacePosition;
	public Transform sadFacePosition;	

	//game particle system
	public GameObject pauseBackground;
	public GameObject coinsParticlePrfab;
	public GameObject starsParticlePrfab;

	//prefabs to make the panCake
	public GameObject eggPrefab;

	//extras
	public GameObject baconPrefab;
	public GameObject sausagePrefab;
	public GameObject pattyPrefab;

	public GameObject platePrefab;
	public GameObject panCakeBasePrefab;
	public GameObject blueBerryPrefab;
	public GameObject pineApplePrefab;
	public GameObject strawBerryPrefab;

	public GameObject chocoSyrupPrefab;
	public GameObject honeySyrupPrefab;

	/// <summary>
	/// Its world position is where moveItemScaleFinished sends a trashed item.
	/// </summary>
	public UISprite trashCan;           
	public UIButton soundSprite;
	public UIButton musicSprite;

	/// <summary>
	/// Played forward when a panel is shown and in reverse when it is hidden; runInvalid rewinds
	/// invalidAlpha first so the flash can replay on every invalid move.
	/// </summary>
	public TweenAlpha coinsAlpha;
	public TweenAlpha buffsAlpha;
	public TweenAlpha invalidAlpha;

	public GameObject miniCoinsPanel;
	public GameObject failPanel;
	public GameObject winPanel;
	public GameObject miniBuffsPanel;
	public GameObject purchaseConfirmation;

	public GameObject buffsParent;
	public GameObject coinPrefab;
	public GameObject happyFacePrefab;
	public GameObject sadFacePrefab;

	public GameObject orderCookedPrefab;
	public GameObject orderPanCakePrefab;
	public GameObject orderAppleJuice;
	public GameObject orderOrangeJuice;
	public GameObject orderCoffee;
	public GameObject orderBakery;

	public GameObject cookedText;
	public GameObject burnedText;
	/// <summary>
	/// Three pancake slots. An inactive slot counts as free, and onPackCakeSelected stops searching
	/// at index 3, so exactly three entries are expected.
	/// </summary>
	public GameObject[] panCakes = new GameObject[3];
	/// <summary>
	/// The egg and extras handlers search these pans up to index 5. In endless mode Start indexes
	/// this array with plateHolder's length, so it needs at least as many entries as plateHolder.
	/// </summary>
	public CookingPanScript[] cookingPans = new CookingPanScript[6];
	/// <summary>
	/// Here canUse means "unlocked and empty": onPlateSelected clears it as soon as it places a
	/// plate on a holder.
	/// </summary>
	public PlateHolderScript[] plateHolder = new PlateHolderScript[6];

	public UILabel autoTrashText;
	public UILabel autoStopText;
	public UILabel happinessBuff;
	public UILabel cooksCharm;

	// Label 
	public UILabel bonusLabel;
	public UILabel happyCustomersLabel;
	public UILabel SadCustomersLabel;
	public UILabel coinsLabel;
	public UILabel levelTimeLabel;


	//label level complete
	public UILabel levelCompleteEarnings;
	public UILabel levelCompleteTotalEarnings;
	public UILabel levelCompleteHappyLabel;
	public UILabel levelCompleteSadLabel;

	//label level failed
	public UILabel levelFailedEarnings;
	public UILabel levelFailedTotalEarnings;
	public UILabel levelFailedHappyLabel;
	public UILabel levelFailedSadLabel;
	public UILabel levelFailCurrentBalance;



	//target panel
	public UILabel targetlevelNumber;
	public UILabel targetLevelTime;
	public UILabel levelCompleteLabel;
	public UILabel targetLevelCustomers;

	//pause panel
	public UILabel pauseHappyLabel;
	public UILabel pauseSadLabel;
	public UILabel pauseTimeLabel;
	public UILabel pauseLevelLabel;

	//coins and buffs labels
	public UILabel showCoinsLabel;
	public UILabel showBuffsLabel;
	public UILabel showBuffsTrashLabel;
	public UILabel showBuffsCookLabel;
	public UILabel showBuffsChefsLabel;
	public UILabel showBuffsClownLabel;

	public UILabel gamePlayTrashLabel;
	public UILabel gamePlayStopCookingLabel;
	public UILabel gamePlayChefsLabel;
	public UILabel gamePlayClownLabel;


	//buff panels
	public GameObject purchasePanPanel;
	public UILabel purchasePanLabel;
	public UILabel purchasePanCurrentLabel;
	/// <summary>
	/// Set by showPanPurchase to the first pan id (2 to 6) whose balance is zero, and read by
	/// yesPurchasePan. If every pan is owned, it keeps whatever value it had before.
	/// </summary>
	public string panID;

	public GameObject purchasePlatePanel;
	public UILabel purchasePlateLabel;
	public UILabel purchasePlateCurrentLabel;
	/// <summary>
	/// Set by showPlatePurchase to the first plate id (1 to 6) whose balance is zero, and read by
	/// yesPurchasePlate. If every plate is owned, it keeps its previous value.
	/// </summary>
	public string plateID;

	//effects
	public GameObject clownBuff;
	public GameObject chefsBuff;
	public GameObject chefsBuffPanel;

	public GameObject smokeSimple;
	public GameObject smokeLoop;

	//customers
	public GameObject[] customers = new GameObject[8];
	/// <summary>
	/// Four seats. The arrival tween time comes from a switch on the seat index (0 → 1 s, 1 → 1.25
	/// s, 2 → 1.5 s, 3 → 2 s); a seat past index 3 would get a zero-length tween.
	/// </summary>
	public CustomerHolderScript[] customerHolder = new CustomerHolderScript[4];

	/// <summary>
	/// Every spawned customer is added here and removed 3.1 s after it starts to leave. In a normal
	/// level, an empty list together with totalCustomersToSend == 0 triggers TimeUp.
	/// </summary>
	public List<GameObject> customersOnTable = new List<GameObject>();



	public UIButton cookedExtraSprite;
	public GameObject panCakeExtra1;
	public GameObject panCakeExtra2;
	public GameObject panCakeExtra3;

	public string[] orderCookedVeggisList = new string[3];
	public string[] orderCookedExtrasList = new string[2];
	public string[] orderCookedExtrasList2 = new string[2];
	public string[] orderCookedExtrasList3 = new string[2];

	public string[] orderDrinksList = new string[3];

	public string[] orderPanCakeExtras = new string[3];
	public string[] orderPanCakeExtras2 = new string[3];
	public string[] orderPanCakeExtras3 = new string[3];
	public string[] orderPanCakeSyrup = new string[2];
	public GameObject ratePanel;
	public GameObject rateLikePanel;
	//tuturial panels
	public GameObject tutorial1Panel;
	public GameObject tutorial2Panel;
	public GameObject tutorial3Panel;
	public GameObject tutorial3bPanel;
	public GameObject tutorial4aPanel;
	public GameObject tutorial4bPanel;

	public GameObject tut4bHand;
	public GameObject tut4aHand;


	public GameObject tutPlateUnlockPanel;
	public GameObject tutStoveUnlockPanel;

	public GameObject cookingTut1Panel;
	public GameObject cookingTut2Panel;
	public GameObject cookingTut3Panel;
	public GameObject cookingTut4Panel;
	public GameObject cookingTut5Panel;

	public GameObject pancakeTut1Panel;
	public GameObject pancakeTut2Panel;
	public GameObject pancakeTut3Panel;
	public GameObject pancakeTut4Panel;

	public UILabel tipsLabel;
	/// <summary>
	/// Start shows one random entry. Random.Range(0, tips.Length) never returns tips.Length, but an
	/// empty array makes the lookup throw.
	/// </summary>
	public string[] tips = new string[4];


	public int earnedCoins; //how many coins the player earned until the level ends

	/// <summary>
	/// Shared by all buffs. Start lowers it to .0001 in endless mode, and startSendingCustomers
	/// raises it to .001 once an endless run has more than 30 happy customers. The two charms
	/// change it for a while and then restore it with +=.
	/// </summary>
	public float customerHappinessDecreaseRate= .003f; //how much the SmileFaceProgresBar will decrease every second

	//game date	

	public int levelNo;
	/// <summary>
	/// Overwritten from the per-level table in Start, then reduced by one on each decreeseTime
	/// tick. Endless mode sets it to 0 and never counts it down.
	/// </summary>
	public int	levelTotalTime; //total time of the level in seconds
	public int 	targetHappyCustomers; //how many happy customers the player need to complete the level
	public float customerWaitRate;
	/// <summary>
	/// Decremented on every spawn; each send method returns early only when the value is exactly
	/// zero.
	/// </summary>
	public int totalCustomersToSend; //how many customers to come in the level
	public int burnTime = 5;
	public int cookTime = 5;
	/// <summary>
	/// Set by the level table: 1 for levels 1–5, 2 for levels 6–20 and 3 for levels 21–30. In
	/// endless mode it is re-rolled to 1–3 each time a customer leaves.
	/// </summary>
	[Range(1,3)]
	public int ordersDifficulty =1;

	/// <summary>
	/// Used as the exclusive upper bound of an int Random.Range when the next customer is
	/// scheduled. For example, 12 gives a wait of 7–11 s after an arrival and 5–11 s after a
	/// departure.
	/// </summary>
	[Range (5, 15)]
	public int customerDelay;

	/// <summary>
	/// Set once the countdown reaches zero. After that, decreeseTime does nothing, so the timer
	/// cannot call TimeUp a second time.
	/// </summary>
	public bool levelCompleted = false;

	/// <summary>
	/// Stored by showConfirmationPanel and spent by purchaseConfirmationYes.
	/// </summary>
	public string currentBuffID;

	/// <summary>
	/// Turned on when one unit is spent, either directly in the select handlers or when the store
	/// reports a balance change of −1.
	/// </summary>
	public bool isAutoTrashActivated;
	public bool isAutoStopActivated;
	public bool isBuffsActivated;

	/// <summary>
	/// These hold the "off" state. The PlayerPrefs keys store the opposite, so "True" means the
	/// sound or music is on.
	/// </summary>
	bool isSoundOff; 
	bool isMusicOff; 




	/// <summary>
	/// Both are enabled at the start of an endless run. The orange one is also enabled every time
	/// sendCustomer1 runs.
	/// </summary>
	public Collider appleJuiceCollider;
	public Collider orangeJuiceCollider;
	public  GameObject videoSuccess;

	/// <summary>
	/// Assigned only as the last step of Start, so instance does not return this object until Start
	/// has finished.
	/// </summary>
	private static GameManager _instance;
	[HideInInspector]
	public static GameManager instance {
		get {
			return _instance;
		}
	}

	/// <summary>
	/// Cycles 1 → 2 → 3 → 1 each time a level-end ad is shown, and is saved under "levelads".
	/// </summary>
	private int levelads = 0;
	/// <summary>
	/// Refreshed from the sad-customer label only in endless mode when a customer leaves; a value
	/// of three or more ends the run.
	/// </summary>
	public int  numberOfsadFaces = 0;
	string achievement;

	/// <summary>
	/// A PlayerPrefs key; a stored value of 1 makes Start take the endless-mode branch.
	/// </summary>
	public static  string endlessMode="EndlessModeGame";
	public bool isEndlessMode;


	//Unity Basic Methods


	void OnEnable(){
		// The rewarded-video handler is attached in Start rather than here, but OnDisable removes
		// it together with these two.
		StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
		StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
	}
	void OnDisable(){
		StoreEvents.OnGoodBalanceChanged -= onGoodBalanceChanged;
		StoreEvents.OnCurrencyBalanceChanged -= onCurrencyBalanceChanged;
		ConsoliAds.onRewardedVideoAdShownEvent -= rewardOnRewardedVideo;
	}
	/// <summary>
	/// Any currency change, such as coins granted at the end of a level or for a video, refreshes
	/// every count label through updateBuffs.
	/// </summary>
	public void onCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded) {
		updateBuffs ();
	}
	/// <summary>
	/// Season theming. Levels 1–10, 11–20 and 21–30 each set the extras sprites and start their
	/// season track. Any other levelNo changes nothing and starts no music. For example, levelNo 15
	/// selects the sausage sprite, the apple/kiwi/cherry bases and season2Music. Start calls this
	/// only in the normal-level branch.
	/// </summary>
	public void replaceItemsAccordingToLevel(){
		if (levelNo > 0 && levelNo < 11) {
			cookedExtraSprite.normalSprite = "bacon";
			panCakeExtra1.GetComponent<UISprite> ().spriteName = "strawberry";
			panCakeExtra2.GetComponent<UISprite> ().spriteName = "blueberry";
			panCakeExtra3.GetComponent<UISprite> ().spriteName = "pinapple";
			mainGameMusicSource.clip = season1Music;
			mainGameMusicSource.Play ();
		} else if(levelNo >10 && levelNo < 21) {
			cookedExtraSprite.normalSprite = "sausageAll";
			panCakeExtra1.GetComponent<UISprite> ().spriteName = "appleBase";
			panCakeExtra2.GetComponent<UISprite> ().spriteName = "kiwiBase";
			panCakeExtra3.GetComponent<UISprite> ().spriteName = "cherryBase";
			mainGameMusicSource.clip = season2Music;
			mainGameMusicSource.Play ();

		}else if(levelNo >20 && levelNo < 31) {
			cookedExtraSprite.normalSprite = "pattyAll";
			panCakeExtra1.GetComponent<UISprite> ().spriteName = "cherry-creamBase";
			panCakeExtra2.GetComponent<UISprite> ().spriteName = "pancake-icecreamBase";
			panCakeExtra3.GetComponent<UISprite> ().spriteName = "orangeBase";
			mainGameMusicSource.clip = season3Music;
			mainGameMusicSource.Play ();
		}

	}

	public void onGoodBalanceChanged(VirtualGood good, int balance, int amountAdded)	{

		// The store reports an amountAdded of −1 when one unit is used up, so spending a buff
		// through any store path turns on its flag. Purchases and grants only refresh the labels
		// below.
		if(good.ItemId == Assets.AUTO_SHUTDOWN_ID && amountAdded == -1) {
			isAutoStopActivated = true;
		}
		if(good.ItemId == Assets.AUTO_TRASH_ID && amountAdded == -1) {
			isAutoTrashActivated = true;
		}


		updateBuffs (); //when a buff is changed we need to update its counts everywhere.

	}

	/// <summary>
	/// Flips the off flag, saves the inverse as a bool string and mutes or unmutes every sound
	/// through the global AudioListener.volume. Example: with sound on, one tap sets isSoundOff to
	/// true, saves "False", sets the volume to 0 and shows the hover sprite.
	/// </summary>
	public void onSoundPressed(){
		
		
		Debug.Log ("on sound pressed");
		isSoundOff = !isSoundOff;
		if (isSoundOff) {
			PlayerPrefs.SetString ("sound", (!isSoundOff).ToString ());
			AudioListener.volume = 0;
			soundSprite.normalSprite = "sound-hover-01";
		} else {
			PlayerPrefs.SetString ("sound", (!isSoundOff).ToString ());
			AudioListener.volume = 1;
			soundSprite.normalSprite = "sound-01";
		}
	}

	//method called when music pressed
	public void onMusicPressed(){
		

		Debug.Log ("on music pressed");
		// Same pattern as the sound toggle, except that it disables the musicAudioSource component
		// instead of changing the listener volume, so sound effects keep playing.
		isMusicOff = !isMusicOff;
		if (isMusicOff) {
			PlayerPrefs.SetString ("music", (!isMusicOff).ToString ());
			musicAudioSource.enabled = false;
			musicSprite.normalSprite = "music-hover-01";
		} else {
			PlayerPrefs.SetString ("music", (!isMusicOff).ToString ());
			musicAudioSource.enabled = true;
			musicSprite.normalSprite = "music-01";
		}
	
	}

	/// <summary>
	/// A missing key defaults to "True", so music starts on. Only the exact string "False" turns it
	/// off, which matches what bool.ToString writes in the toggle.
	/// </summary>
	void checkMusic(){
		if(PlayerPrefs.GetString ("music", "True") == "False") {
			isMusicOff = true;
			musicAudioSource.enabled = false;
			musicSprite.normalSprite = "music-hover-01";
		}else{
			isMusicOff = false;
			musicAudioSource.enabled = true;
			musicSprite.normalSprite = "music-01";
		}
	}

	/// <summary>
	/// The same restore logic as checkMusic, applied to the global listener volume and the sound
	/// button sprite.
	/// </summary>
	void checkSound(){
		if(PlayerPrefs.GetString ("sound", "True") == "False") {
			isSoundOff = true;
			AudioListener.volume = 0;
			soundSprite.normalSprite = "sound-hover-01";
		}else{
			isSoundOff = false;
			AudioListener.volume = 1; 
			soundSprite.normalSprite = "sound-01";
		}
	}


	void Start() {
		// The handler is added here and removed in OnDisable; the video's reward arrives through
		// this event, not through showRewardVideo.
		ConsoliAds.onRewardedVideoAdShownEvent += rewardOnRewardedVideo; 
		

		// A static flag for the start screen, set as soon as a gameplay scene starts.
		StartScreenGUIAnimation.comingFromGamePlay = true;
		tipsLabel.text = tips [UnityEngine.Random.Range (0, tips.Length)];
		checkMusic ();
		checkSound ();
		// Level-end and pause screens leave Time.timeScale at 0, and that value carries over
		// between scene loads, so it is reset here.
		Time.timeScale = 1;

		// Endless branch: unlocks every plate and pan, skips the level table, giveInitialStuff,
		// updateBuffs and theming, and sends the first customer at once without starting the
		// countdown.
		if(PlayerPrefs.GetInt(endlessMode,0)==1){
			isEndlessMode=true;
			customerHappinessDecreaseRate = .0001f;
			int count  = plateHolder.Length;
		
			// The same index walks both arrays, bounded by plateHolder's length.
			for(int i = 0 ; i < count; i ++) {
				plateHolder [i].canUse = true;
				plateHolder [i].lockedTexture.SetActive(false);
				cookingPans [i].canUse = true;
				cookingPans [i].isEmpty = true;
				cookingPans [i].lockedTexture.SetActive (false);
			}


			ordersDifficulty=1;
			// A time of 0 is only shown on the label; decreeseTime skips endless mode, so it never
			// goes negative.
			levelTotalTime =0;
			appleJuiceCollider.enabled = true;
			orangeJuiceCollider.enabled = true;

			levelTimeLabel.text = levelTotalTime.ToString ();
		

			sendCustomer1 ();
		}else{
			isEndlessMode=false;
			// completeNextLevel writes this key; with no saved value the game starts at level 1.
			levelNo = PlayerPrefs.GetInt ("levelno", 1);
			// Each case sets the time in seconds, the customers to send, the happy-customer target
			// and the order difficulty. For example, level 9 gives 180 s, 11 customers and a
			// target of 8. A level outside 1–30 hits the default case and keeps the Inspector
			// values.
			switch (levelNo) {

			case 1:
				{
					levelTotalTime = 180;
					totalCustomersToSend = 7;
					targetHappyCustomers = 4;
					ordersDifficulty=1;
					break;

				}

			case 2:
				{
					levelTotalTime = 240; 
					totalCustomersToSend = 8; 
					targetHappyCustomers = 5; 
					ordersDifficulty=1;
					break;
				}

			case 3:
				{
					levelTotalTime = 240; 
					totalCustomersToSend = 8; 
					targetHappyCustomers = 5;
					ordersDifficulty=1;
					break;

				}

			case 4:
				{
					levelTotalTime = 180; 
					totalCustomersToSend = 10; 
					targetHappyCustomers = 5;
					ordersDifficulty=1;
					break;
				}

			case 5:
				{
					levelTotalTime = 240; 
					totalCustomersToSend = 9; 
					targetHappyCustomers = 6;
					ordersDifficulty=1;
					break;
				}

			case 6:
				{
					levelTotalTime = 240; 
					totalCustomersToSend = 9; 
					targetHappyCustomers = 6;
					ordersDifficulty=2;
					break;
				}

			case 7:
				{
					levelTotalTime = 180; 
					totalCustomersToSend = 9; 
					targetHappyCustomers = 6;
					ordersDifficulty=2;
					break;
				}

			case 8:
				{
					levelTotalTime = 180; 
					totalCustomersToSend = 9; 
					targetHappyCustomers = 6;
					ordersDifficulty=2;
					break;
				}

			case 9:
				{
					levelTotalTime = 180; 
					totalCustomersToSend = 11; 
					targetHappyCustomers = 8;
					ordersDifficulty=2;
					break;
				}

			case 10:
				{
					levelTotalTime = 120; 
					totalCustomersToSend = 11; 
					targetHappyCustomers = 8;
					ordersDifficulty=2;
					break;
				}
			case 11:
				{
					levelTotalTime = 120; 
					totalCustomersToSend = 12; 
					targetHappyCustomers = 9;
					ordersDifficulty=2;
					break;
				}
			case 12:
				{
					levelTotalTime = 180; 
					totalCustomersToSend = 12; 
					targetHappyCustomers = 9;
					ordersDifficulty=2;
					break;
				}
			case 13:
				{
					levelTotalTime = 180; 
					totalCustomersToSend = 13; 
					targetHappyCustomers = 10;
					ordersDifficulty=2;
					break;
				}
			case 14:
				{
					levelTotalTime = 180; 
					totalCustomersToSend = 13; 
					targetHappyCustomers = 10;
					ordersDifficulty=2;
					break;
				}
			case 15:
				{
					levelTotalTime = 180; 
					totalCustomersToSend = 15; 
					targetHappyCustomers = 12;
					ordersDifficulty=2;
					break;
				}
			case 16:
				{
					levelTotalTime = 180; 
					totalCustomersToSend = 15; 
					targetHappyCustomers = 12;
					ordersDifficulty=2;
					break;
				}
			case 17:
				{
					levelTotalTime = 180; 
					totalCustomersToSend = 15; 
					targetHappyCustomers = 12;
					ordersDifficulty=2;
					break;
				}
			case 18:
				{
					levelTotalTime = 180; 
					totalCustomersToSend = 17; 
					targetHappyCustomers = 14;
					ordersDifficulty=2;
					break;
				}
			case 19:
				{
					levelTotalTime = 180; 
					totalCustomersToSend = 17; 
					targetHappyCustomers = 15;
					ordersDifficulty=2;
					break;
				}
			case 20:
				{
					levelTotalTime = 120; 
					totalCustomersToSend = 18; 
					targetHappyCustomers = 15;
					ordersDifficulty=2;
					break;
				}
			case 21:
				{
					levelTotalTime = 300; 
					totalCustomersToSend = 18; 
					targetHappyCustomers = 15;
					ordersDifficulty=3;
					break;
				}	
			case 22:
				{
					levelTotalTime = 300; 
					totalCustomersToSend = 19; 
					targetHappyCustomers = 16;
					ordersDifficulty=3;
					break;
				}
			case 23:
				{
					levelTotalTime = 360; 
					totalCustomersToSend = 20; 
					targetHappyCustomers = 17;
					ordersDifficulty=3;
					break;
				}
			case 24:
				{
					levelTotalTime = 360; 
					totalCustomersToSend = 21; 
					targetHappyCustomers = 18;
					ordersDifficulty=3;
					break;
				}
			case 25:
				{
					levelTotalTime = 360; 
					totalCustomersToSend = 22; 
					targetHappyCustomers = 19;
					ordersDifficulty=3;
					break;
				}
			case 26:
				{
					levelTotalTime = 360; 
					totalCustomersToSend = 23; 
					targetHappyCustomers = 20;
					ordersDifficulty=3;
					break;
				}
			case 27:
				{
					levelTotalTime = 300; 
					totalCustomersToSend = 23; 
					targetHappyCustomers = 20;
					ordersDifficulty=3;
					break;
				}
			case 28:
				{
					levelTotalTime = 300; 
					totalCustomersToSend = 23; 
					targetHappyCustomers = 20;
					ordersDifficulty=3;
					break;
				}
			case 29:
				{
					levelTotalTime = 240; 
					totalCustomersToSend = 25; 
					targetHappyCustomers = 22;
					ordersDifficulty=3;
					break;
				}
			case 30:
				{
					levelTotalTime = 180; 
					totalCustomersToSend = 25; 
					targetHappyCustomers = 22;
					ordersDifficulty=3;
					break;
				}
			default:
				break;

			}
		// Fills the target panel before play begins, using the values just chosen.
		targetlevelNumber.text = levelNo.ToString ();
		targetLevelCustomers.text = targetHappyCustomers.ToString ();
		targetLevelTime.text = levelTotalTime.ToString ();


			// Grants the starting pan and plate before the labels are refreshed and the season
			// theme is applied.
			giveInitialStuff();
		
			// Shows the full time. The countdown itself only starts later, in startLevel.
			levelTimeLabel.text = levelTotalTime.ToString ();
			updateBuffs ();
			replaceItemsAccordingToLevel ();
		}
		//Singleton Class
		_instance = this;
	}


	// Here's a helper method to update all buff buttons
	public void updateBuffs(){
		
		// Update the Auto Trash and Auto Stop buttons to reflect quantity they already have in the game
		int buffQuantityTrash = StoreInventory.GetItemBalance(Assets.AUTO_TRASH_ID);
		// updateBuffs does one inventory read per item and writes the result to every label that
		// shows it: three labels per buff and four for coins, including the pan and plate purchase
		// panels. Start calls it, and so do both store balance events.
		string buffQuantityValueTrash = buffQuantityTrash.ToString(); 
		autoTrashText.text = buffQuantityValueTrash; 
		showBuffsTrashLabel.text = buffQuantityValueTrash;
		gamePlayTrashLabel.text = buffQuantityValueTrash ;
		

		string buffQuantityValueStop = StoreInventory.GetItemBalance(Assets.AUTO_SHUTDOWN_ID).ToString(); 
		autoStopText.text = buffQuantityValueStop; 
		showBuffsCookLabel.text = buffQuantityValueStop;
		gamePlayStopCookingLabel.text = buffQuantityValueStop ;


		string buffQuantityValueClown = StoreInventory.GetItemBalance(Assets.CLOWN_ID).ToString(); 
		happinessBuff.text = buffQuantityValueClown; 
		showBuffsClownLabel.text = buffQuantityValueClown;
		gamePlayClownLabel.text = buffQuantityValueClown ;

		string buffQuantityValueHappiness = StoreInventory.GetItemBalance(Assets.HAPPINESS_CHARM_ID).ToString(); 
		cooksCharm.text = buffQuantityValueHappiness; 
		showBuffsChefsLabel.text = buffQuantityValueHappiness;
		gamePlayChefsLabel.text = buffQuantityValueHappiness ;

		//pan and plate purchase panel. quantity to show
		string coinsBalances = StoreInventory.GetItemBalance(Assets.COINS_ITEM_ID).ToString();
		showCoinsLabel.text = coinsBalances;
		showBuffsLabel.text = coinsBalances;
		purchasePanCurrentLabel.text = coinsBalances;
		purchasePlateCurrentLabel.text = coinsBalances;


	}
	//method called on Frame Update
	void Update() {
	
	}


	//method call to start the Level ie. start sending Customers and decrese levelTime
	public void startLevel() {
		// Until tut4acomplete is set, every start of level 3 grants 1200 coins and opens the
		// plate-unlock tutorial. This method reads instance, so it must run after Start has
		// finished.
		if(instance.levelNo==3 && PlayerPrefs.GetInt ("tut4acomplete", 0)==0)
		{
			StoreInventory.GiveItem (Assets.COINS_ITEM_ID, 1200);
			tutPlateUnlockPanel.SetActive (true);
		}
		// Level 2 before its cooking tutorial: one scripted customer and no timer.
		if (instance.levelNo == 2 && PlayerPrefs.GetInt ("cookingtut", 0) == 0) {
			sendCustomer1 ();
		} else if (PlayerPrefs.GetInt ("tut3complete", 0) == 1) {
			// The normal path once tutorial 3 is done: a one-second countdown plus the
			// self-scheduling customer stream.
			InvokeRepeating ("decreeseTime", 1.0f, 1.0f);
			//send customers till the totalNumber of customers to sendis reached or unless level time reaches zero
			startSendingCustomers ();
		} else {
			// Any other tutorial state: one customer, with any running countdown cancelled.
			sendCustomer1 ();
			stopTime ();
		}
	}

	/// <summary>
	/// sendCustomer1 sends one customer for tutorials and the first endless arrival. Unlike the
	/// stream, its arrival callback does not schedule another customer. It also gives the body a
	/// ping-pong bob from −5 to 5 every 0.5 s, which onCustomerReachedDestination1 stops on
	/// arrival. The orange-juice collider is enabled even when no customer is left to send.
	/// </summary>
	public void sendCustomer1() {
		orangeJuiceCollider.enabled =true;
		if (totalCustomersToSend == 0) {
			return;
		}
		AudioSource.PlayClipAtPoint (customerApear, Vector3.one);
		
		// Takes the first free seat. The break limits each call to one customer; if every seat is
		// taken, only the appearance sound plays.
		for(int i = 0; i < customerHolder.Length; i++) {
			if(customerHolder[i].isSpotFree) {
				float delay=0f;


				switch(i){
				case 0:
					delay = 1f;
					break;
				case 1:
					delay =1.25f;
					break;
				case 2:
					delay =1.50f;
					break;
				case 3:
					delay = 2f;
					break;
				};



				// The seat is marked taken before the spawn, so a call arriving during the walk-in
				// picks a different seat.
				customerHolder[i].isSpotFree = false;
				GameObject _customer = NGUITools.AddChild(customersPanel, customers[UnityEngine.Random.Range(0,8)]);
				_customer.GetComponent<CharacterScript>().customerHolder = customerHolder[i];


				GameObject body = _customer.GetComponent<CharacterScript> ().body;
					// AddComponent returns a new tween each time, so the bob lives on the body
					// while the walk-in tween is added separately to the customer root.
					TweenPosition body_tween = body.AddComponent<TweenPosition> ();
					body_tween.from = new Vector3 (0, -5, 0);
					body_tween.to = new Vector3 (0, 5, 0);
					body_tween.duration = .5f;
					body_tween.worldSpace = false;
					body_tween.style = UITweener.Style.PingPong;



					body_tween.PlayForward ();

				

				customersOnTable.Add(_customer);
				TweenPosition tween =  _customer.AddComponent<TweenPosition>();
				// Starts off-screen on the left at (-750, 153) and walks to the seat's local
				// position within customersPanel.
				tween.from = new Vector3(-750,153,0);
				tween.to = customerHolder[i].transform.localPosition;
				tween.duration = delay;
				// NGUI resolves the callback by method name. The single parameter slot carries the
				// spawned customer, so the named method must take one GameObject.
				EventDelegate eventDelegate = new EventDelegate(this , "onCustomerReachedDestination1");
				eventDelegate.parameters[0].value = _customer;
				EventDelegate.Add(tween.onFinished, eventDelegate);
				tween.PlayForward();
				totalCustomersToSend--;
				// Destroys the arrival tween 0.1 s after it should finish, so the exit tween that
				// callBackCustomer adds later is the only TweenPosition left on the customer root.
				StartCoroutine (onCustomerReachedDestinationRoutine (tween, delay));
				break;
			}
		}
	}
		

	/// <summary>
	/// The same single send as the stream but without the body bob and without scheduling the next
	/// arrival. Its callback disables a TweenPosition found on the body, so the body must already
	/// carry one.
	/// </summary>
	public void sendCustomer2() {
		if (totalCustomersToSend == 0) {
			return;
		}

		AudioSource.PlayClipAtPoint (customerApear, Vector3.one);
		for(int i = 0; i < customerHolder.Length; i++) {
			if(customerHolder[i].isSpotFree) {
				float delay=0f;


				switch(i){
				case 0:
					delay = 1f;
					break;
				case 1:
					delay =1.25f;
					break;
				case 2:
					delay =1.50f;
					break;
				case 3:
					delay = 2f;
					break;
				};

				customerHolder[i].isSpotFree = false;
				GameObject _customer = NGUITools.AddChild(customersPanel, customers[UnityEngine.Random.Range(0,8)]);
				_customer.GetComponent<CharacterScript>().customerHolder = customerHolder[i];
				customersOnTable.Add(_customer);
				TweenPosition tween =  _customer.AddComponent<TweenPosition>();
				tween.from = new Vector3(-750,153,0);
				tween.to = customerHolder[i].transform.localPosition;
				tween.duration = delay;
				EventDelegate eventDelegate = new EventDelegate(this , "onCustomerReachedDestination2");
				eventDelegate.parameters[0].value = _customer;
				EventDelegate.Add(tween.onFinished, eventDelegate);
				tween.PlayForward();
				totalCustomersToSend--;
				StartCoroutine (onCustomerReachedDestinationRoutine (tween, delay));
				break;
			}
		}
	}
	/// <summary>
	/// Identical to sendCustomer2 except for the arrival callback name.
	/// </summary>
	public void sendCustomer3() {
		if (totalCustomersToSend == 0) {
			return;
		}

		AudioSource.PlayClipAtPoint (customerApear, Vector3.one);
		for(int i = 0; i < customerHolder.Length; i++) {
			if(customerHolder[i].isSpotFree) {
				float delay=0f;


				switch(i){
				case 0:
					delay = 1f;
					break;
				case 1:
					delay =1.25f;
					break;
				case 2:
					delay =1.50f;
					break;
				case 3:
					delay = 2f;
					break;
				};

				customerHolder[i].isSpotFree = false;
				GameObject _customer = NGUITools.AddChild(customersPanel, customers[UnityEngine.Random.Range(0,8)]);
				_customer.GetComponent<CharacterScript>().customerHolder = customerHolder[i];
				customersOnTable.Add(_customer);
				TweenPosition tween =  _customer.AddComponent<TweenPosition>();
				tween.from = new Vector3(-750,153,0);
				tween.to = customerHolder[i].transform.localPosition;
				tween.duration = delay;
				EventDelegate eventDelegate = new EventDelegate(this , "onCustomerReachedDestination3");
				eventDelegate.parameters[0].value = _customer;
				EventDelegate.Add(tween.onFinished, eventDelegate);
				tween.PlayForward();
				totalCustomersToSend--;
				StartCoroutine (onCustomerReachedDestinationRoutine (tween, delay));
				break;
			}
		}
	}
	//stop and resume the level timer
	public void stopTime() {
		// CancelInvoke removes every pending decreeseTime repeat at once.
		CancelInvoke ("decreeseTime");
	}

	public void resumeTime() {
		// Calls must alternate with stopTime. Each call adds a separate one-second repeat, and two
		// active repeats would take two seconds off per second.
		InvokeRepeating ("decreeseTime", 1.0f, 1.0f);
	}

	/// <summary>
	/// Invoked once per second. Example: 180 becomes 0 after 180 ticks; levelCompleted is then set
	/// and TimeUp runs once. Invoke follows scaled time, so nothing is counted while Time.timeScale
	/// is 0.
	/// </summary>
	void decreeseTime() {
		if (isEndlessMode == false) {
			if(levelCompleted == false){
				levelTotalTime = levelTotalTime - 1;
				levelTimeLabel.text = levelTotalTime.ToString ();
				if (levelTotalTime <= 0) {
					levelCompleted = true;
					TimeUp ();
				}
			}
		}
	}
		

	/// <summary>
	/// Reads an int flag, with 0 for a missing key.
	/// </summary>
	int getPrefs(string value){
	return PlayerPrefs.GetInt (value, 0);
	}

	/// <summary>
	/// Levels 10, 20 and 30 each log their season screen only once, guarded by a saved flag. The
	/// result then depends on the happy-customer label compared with the target. Endless runs never
	/// reach this method; they end through callBackCustomer instead.
	/// </summary>
	void TimeUp() {
		if(levelNo==10 &&  getPrefs("Season1Goal")==0  )
			{
				ConsoliAds.Instance.LogScreen ("GamePlay Season1");
				PlayerPrefs.SetInt ("Season1Goal", 1);
			}
			if(levelNo==20 &&  getPrefs("Season2Goal")==0)
			{
				ConsoliAds.Instance.LogScreen ("GamePlay Season2");
				PlayerPrefs.SetInt ("Season2Goal", 1);
			}
			if(levelNo==30 && getPrefs("Season3Goal")==0)
			{
				ConsoliAds.Instance.LogScreen ("GamePlay Season3");
				PlayerPrefs.SetInt ("Season3Goal", 1);
			}
		// The label is the only place the happy count is read from. Convert.ToInt32 throws if its
		// text is not an integer.
		int _happyCustomers = Convert.ToInt32(instance.happyCustomersLabel.text);
		if(_happyCustomers >= targetHappyCustomers) {
			levelCompleteAnim();
		}
		else {
			levelFailedCompleteAnim();
		}
	}

	//methods called on interactions
	public void completeRestartLevel() {
		// Stores a load code before switching to the Loading scene: 1 here and in
		// completeNextLevel, 2 for the menu paths, 3 for the shop.
		PlayerPrefs.SetInt ("load", 1);
		Application.LoadLevel("Loading");
	}
	public void completemainMenu() {
		PlayerPrefs.SetInt ("load", 2);
		ConsoliGSSUtills.showAd (1);
		Application.LoadLevel("Loading");
	}
	/// <summary>
	/// Advances the saved level by one. For example, 30 becomes 31, which falls to the default case
	/// of Start's table on the next load.
	/// </summary>
	public void completeNextLevel() {
		int currentLevel = instance.levelNo;
		currentLevel++;
		PlayerPrefs.SetInt ("levelno", currentLevel);
		PlayerPrefs.SetInt ("load", 1);
		Application.LoadLevel ("Loading");


	}
	/// <summary>
	/// Records happy customers and coins before leaving, so a restart mid-level still counts what
	/// the labels show. It then resets the time scale that pausing set to 0 and reloads MainGame
	/// directly.
	/// </summary>
	public void restartLevel() {
		//makes sure total orders served are updated as level is restarted
		OrdersServed ();
		coinsEarned ();
		checkAchievementForCoins ();
		checkAchievementForCustomers ();
		Time.timeScale = 1f;
		Application.LoadLevel ("MainGame");



	}
	/// <summary>
	/// The same bookkeeping as restartLevel, followed by an ad and the Loading scene with code 2.
	/// </summary>
	public void mainMenu() {
		//makes sure total orders served are updated as mainMenu is called
		OrdersServed ();
		coinsEarned ();
		checkAchievementForCoins ();
		checkAchievementForCustomers ();
		Time.timeScale = 1f;
		PlayerPrefs.SetInt ("load", 2);
		ConsoliGSSUtills.showAd (1);
		Application.LoadLevel ("Loading");
	}

	/// <summary>
	/// Resets the time scale before loading, since the shop can be reached from a paused panel.
	/// </summary>
	public void loadShop(){
		Time.timeScale = 1f;
		PlayerPrefs.SetInt ("load", 3);
		Application.LoadLevel ("Loading");

	}
	//coll level completed animation
	void levelCompleteAnim() {
		

		// Hidden until UpdateCoinsToLabel shows it with the balance after the payout below.
		levelCompleteTotalEarnings.gameObject.SetActive (false);

		mainGameMusicSource.enabled = false;
		AudioSource.PlayClipAtPoint (instance.levelCompleteClip, Vector3.one);


		levelCompleteEarnings.text = instance.coinsLabel.text;
		// Pays exactly what the coin label shows into the store; the currency event then refreshes
		// every coin label.
		StoreInventory.GiveItem(Assets.COINS_ITEM_ID, Convert.ToInt32(instance.coinsLabel.text));


		levelCompleteHappyLabel.text = happyCustomersLabel.text;
		levelCompleteSadLabel.text = SadCustomersLabel.text;
		levelCompleteLabel.text = instance.levelNo.ToString ();


		GuiAnimScript.instance.playLevelCompleteAanimations ();
		// Pauses the game. Later waits in this method use real time for that reason.
		Time.timeScale = 0;
		int nextlvl = levelNo;
		nextlvl++;
		// The season is saved for the next level. For example, levelNo 10 gives next level 11,
		// which saves "season2"; 30 gives 31, which saves "season3", because the last branch has
		// no upper bound.
		if(nextlvl>0 && nextlvl<11){
			PlayerPrefs.SetString ("season","season1");
		
		}else if(nextlvl >10 && nextlvl < 21) {
			PlayerPrefs.SetString ("season","season2");
		
		}else if(nextlvl >20) {
			PlayerPrefs.SetString ("season","season3");
		
		}

		// The ad check runs after one real second, since WaitForSeconds would not advance while
		// the game is paused.
		StartCoroutine (loadad (1f));

		askForRate ();
		ConsoliAds.Instance.LogScreen ("level complete "+ levelNo);
		//makes sure total orders served are updated as level is completed
		OrdersServed ();
		//every three levels completed achievement
		if (levelNo % 3 == 0) {
			// Runs only after levels 3, 6, 9 … 30.
			computeLevelAchieved ();
		}
		coinsEarned ();
		checkAchievementForCoins ();
		checkAchievementForCustomers ();
		firstLevelAchievement ();
		checkAchievementForSeasons ();
		checkAchievementYouArePerfect ();
	}

/// <summary>
/// Reads the balance after the payout and only then shows the label that levelCompleteAnim hid.
/// </summary>
public	void UpdateCoinsToLabel(){
	
		levelCompleteTotalEarnings.text =StoreInventory.GetItemBalance(Assets.COINS_ITEM_ID).ToString();

		levelCompleteTotalEarnings.gameObject.SetActive (true);
	}
	// total number of customers served
	void OrdersServed(){
		// Adds this level's happy customers to a running total and submits that total to the
		// leaderboard. restartLevel, mainMenu and both level-end methods call it.
		int customers = Convert.ToInt32(instance.happyCustomersLabel.text);
		PlayerPrefs.SetInt (PlayerPrefsTags.ordersServed, PlayerPrefs.GetInt (PlayerPrefsTags.ordersServed, 0) + customers);
		saveLeaderBoardScore ();
	}
	//call to save score of total customers served to the leaderboard
	void saveLeaderBoardScore(){
		// Nothing is submitted while signed out; the total stays saved and goes with a later
		// submission.
		if(GooglePlayCenterWrapper.isSignedIn()){
			GooglePlayCenterWrapper.SubmitScore (GooglePlayCenterWrapper.leaderboard_no_of_customers_served,PlayerPrefs.GetInt (PlayerPrefsTags.ordersServed, 0) );
		}
	}
	//call to compute the number of completed level
	void computeLevelAchieved(){
		// Uses the key for the next level. For example, levelNo 6 checks "7completed" and raises
		// the saved count by one only while that key is still 0.
		string currentLevel = (levelNo + 1) + "completed";
		int levelAchieved = PlayerPrefs.GetInt (PlayerPrefsTags.levelAchieved, 0);
		if(PlayerPrefs.GetInt(currentLevel,0) == 0){
			levelAchieved++;
			PlayerPrefs.SetInt (PlayerPrefsTags.levelAchieved, levelAchieved);
			Debug.Log ("computeLevelAchieved => "+PlayerPrefs.GetInt (PlayerPrefsTags.levelAchieved, 0));
		}
	}
	//call to add earned coins to PlayerPref.
	void coinsEarned(){
		// Adds the coins on the label to a lifetime total, which checkAchievementForCoins reads.
		PlayerPrefs.SetInt (PlayerPrefsTags.coinsEarned, PlayerPrefs.GetInt (PlayerPrefsTags.coinsEarned, 0) + Convert.ToInt32(instance.coinsLabel.text));
	}
	//call to check which season achievement to check
	void checkAchievementForSeasons(){
		// Each season's achievement is flagged in PlayerPrefs before unlocking, so it is attempted
		// at most once.
		if(levelNo ==10 && PlayerPrefs.GetInt(PlayerPrefsTags.newChefAchievement,0)==0){
			PlayerPrefs.SetInt (PlayerPrefsTags.newChefAchievement, 1);
			achievement = GooglePlayCenterWrapper.achievement_newChef;
			UnlockAchievement ();
		}else if(levelNo ==20 && PlayerPrefs.GetInt(PlayerPrefsTags.trainedChefAchievement,0)==0){
			PlayerPrefs.SetInt (PlayerPrefsTags.trainedChefAchievement, 1);
			achievement = GooglePlayCenterWrapper.achievement_trainedChef;
			UnlockAchievement ();
		}else if(levelNo ==30 && PlayerPrefs.GetInt(PlayerPrefsTags.masterChefAchievement,0)==0){
			PlayerPrefs.SetInt (PlayerPrefsTags.masterChefAchievement, 1);
			achievement = GooglePlayCenterWrapper.achievement_masterChef;
			UnlockAchievement ();
		}
	}
	//call to check for youArePerfect achievement
	void checkAchievementYouArePerfect(){
		// Requires every key from "1completed" to "30completed" to equal 2. The loop stops at the
		// first key that does not.
		if (PlayerPrefs.GetInt (PlayerPrefsTags.youArePerfectAchievement,0) == 0) {
			bool achieved = true;
			// The condition includes achieved, so one mismatch ends the loop early.
			for (int i = 0; i < 30 && achieved ; i++) {
				if (PlayerPrefs.GetInt ((i+1)+"completed", 0) != 2) {
					achieved = false;
				}
			}
			if (achieved) {
				PlayerPrefs.SetInt (PlayerPrefsTags.youArePerfectAchievement, 1);
				achievement = GooglePlayCenterWrapper.achievement_youre_perfect;
				UnlockAchievement ();
			}
		}
	}
	//call to check achievement for coins
	void checkAchievementForCoins(){
		// An else-if chain unlocks at most one tier per call. For example, a total that jumps from
		// 0 to 6000 unlocks the 2000 tier now and the 5500 tier on the next call.
		int coins = PlayerPrefs.GetInt (PlayerPrefsTags.coinsEarned, 0);
		// Thresholds are 2000, 5500 and 10000 coins.
		if (coins >= 2000 && PlayerPrefs.GetInt (PlayerPrefsTags.beginnerAchievement, 0)==0) {
			PlayerPrefs.SetInt (PlayerPrefsTags.beginnerAchievement, 1);
			achievement = GooglePlayCenterWrapper.achievement_beginner;
			UnlockAchievement ();
		} else if (coins >= 5500 && PlayerPrefs.GetInt (PlayerPrefsTags.experienceAchievement, 0) == 0) {
			PlayerPrefs.SetInt (PlayerPrefsTags.experienceAchievement, 1);
			achievement = GooglePlayCenterWrapper.achievement_experience;
			UnlockAchievement ();
		} else if (coins >= 10000 && PlayerPrefs.GetInt (PlayerPrefsTags.proAchievement, 0) == 0) {
			PlayerPrefs.SetInt (PlayerPrefsTags.proAchievement, 1);
			achievement = GooglePlayCenterWrapper.achievement_professional;
			UnlockAchievement ();
		}
	}
	//call to check achievement for Customers served
	void checkAchievementForCustomers(){
		// The same one-tier-per-call chain, using the lifetime happy-customer total with
		// thresholds of 50, 100, 150, 200 and 300.
		int customers = PlayerPrefs.GetInt (PlayerPrefsTags.ordersServed, 0);
	
		if (customers >= 50 && PlayerPrefs.GetInt (PlayerPrefsTags.customers50Achievement, 0)==0) {
			PlayerPrefs.SetInt (PlayerPrefsTags.customers50Achievement, 1);
			achievement = GooglePlayCenterWrapper.achievement_50Customers;
			UnlockAchievement ();
		} else if (customers >= 100 && PlayerPrefs.GetInt (PlayerPrefsTags.customers100Achievement, 0) == 0) {
			PlayerPrefs.SetInt (PlayerPrefsTags.customers100Achievement, 1);
			achievement = GooglePlayCenterWrapper.achievement_100Customers;
			UnlockAchievement ();
		} else if (customers >= 150 && PlayerPrefs.GetInt (PlayerPrefsTags.customers150Achievement, 0) == 0) {
			PlayerPrefs.SetInt (PlayerPrefsTags.customers150Achievement, 1);
			achievement = GooglePlayCenterWrapper.achievement_150Customers;
			UnlockAchievement ();
		} else if (customers >= 200 && PlayerPrefs.GetInt (PlayerPrefsTags.customers200Achievement, 0) == 0) {
			PlayerPrefs.SetInt (PlayerPrefsTags.customers200Achievement, 1);
			achievement = GooglePlayCenterWrapper.achievement_200Customers;
			UnlockAchievement ();
		} else if (customers >= 300 && PlayerPrefs.GetInt (PlayerPrefsTags.customers300Achievement, 0) == 0) {
			PlayerPrefs.SetInt (PlayerPrefsTags.customers300Achievement, 1);
			achievement = GooglePlayCenterWrapper.achievement_300Customers;
			UnlockAchievement ();
		}
	}
	//call to check achievement for first Level
	void firstLevelAchievement(){
		// Unlocks only when level 1 itself is completed, and only once.
		if (PlayerPrefs.GetInt (PlayerPrefsTags.firstLevelAchievement, 0) == 0 && levelNo == 1) {
			PlayerPrefs.SetInt (PlayerPrefsTags.firstLevelAchievement, 1);
			achievement = GooglePlayCenterWrapper.achievement_firstLevel;
			UnlockAchievement ();
		}
	}
	//metho to unlock achievenment from the achievement String
	void UnlockAchievement() {
		// Uses the shared achievement field, which the caller sets just before. While signed out,
		// only a sign-in is begun and no unlock is sent.
		if (GooglePlayCenterWrapper.isSignedIn ()) {
			GooglePlayCenterWrapper.unlockAchievement (achievement);
		} else {
			GooglePlayCenterWrapper.beginSignIn ();
		}
	}

	//level complete ads
	public void levelCompleteAds(){
		Debug.Log ("levelCompleteAds");
		// Counts level ends, starting at 1. Counts 1–3 show nothing; from the fourth level end on,
		// an ad is shown unless the player owns the no-ads item. For example, the first four calls
		// give: none, none, none, ad.
		int levelcompleteads = PlayerPrefs.GetInt ("levelcompleteads", 1);
		if (levelcompleteads <= 3) {

		} else {
			// A nonzero no-ads balance skips the ad but still lets the counter below advance.
			if (StoreInventory.GetItemBalance (Assets.NO_ADS_ID) == 0) {
				//ad
				levelads = PlayerPrefs.GetInt ("levelads", 1);
				// Uses the same ad call as the menu paths.
				ConsoliGSSUtills.showAd (2);
				// Example: a saved value of 3 becomes 4, wraps to 1 and is saved.
				levelads++;
				if (levelads > 3) { 
					levelads = 1;
				} 

				PlayerPrefs.SetInt ("levelads", levelads);
			}
		}
		// Incremented on every call, whether or not an ad was shown.
		levelcompleteads++;
		PlayerPrefs.SetInt ("levelcompleteads", levelcompleteads);
	}

	/// <summary>
	/// Also reached from an endless run once three sad customers are shown. In that case no coins
	/// are paid and no failure is logged.
	/// </summary>
	void levelFailedCompleteAnim() {
		Debug.Log ("Level fail animation");
		mainGameMusicSource.enabled = false;
		AudioSource.PlayClipAtPoint (instance.levelFailClip, Vector3.one);

		levelFailedEarnings.text = instance.coinsLabel.text;

		// Normal levels pay the coins on the label even on failure.
		if (isEndlessMode == false) {
			StoreInventory.GiveItem (Assets.COINS_ITEM_ID, Convert.ToInt32(instance.coinsLabel.text));
			ConsoliAds.Instance.LogScreen ("level failed " + levelNo.ToString ());
		} 

		levelFailedHappyLabel.text = happyCustomersLabel.text;
		levelFailedSadLabel.text = SadCustomersLabel.text;
		GuiAnimScript.instance.playLevelFailAnimations ();
		Time.timeScale = 0;
		StartCoroutine (loadad (1f));
		// Read after the payout above, so the total includes this level's coins.
		levelFailedTotalEarnings.text = StoreInventory.GetItemBalance (Assets.COINS_ITEM_ID).ToString (); 
		askForRate ();

		OrdersServed ();
		coinsEarned ();
		checkAchievementForCoins ();
		checkAchievementForCustomers ();
	}
	/// <summary>
	/// Started right after Time.timeScale is set to 0, so it must wait in real time.
	/// </summary>
	public IEnumerator loadad(float delay){
		yield return StartCoroutine(WaitForRealSeconds(delay));
		levelCompleteAds ();
	}
	/// <summary>
	/// Polls realtimeSinceStartup once per frame until the delay has passed. This clock ignores
	/// Time.timeScale, unlike WaitForSeconds.
	/// </summary>
	private IEnumerator WaitForRealSeconds(float time){
		float start = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup < start + time){
			yield return null;
		}
	}
	/// <summary>
	/// Only requests the video; the 300-coin reward comes from rewardOnRewardedVideo when the ad's
	/// event fires.
	/// </summary>
	public void showRewardVideo(){
		ConsoliGSSUtills.showAd (4);
	}


	/// <summary>
	/// Makes sure pan 1 and plate 1 each have a balance of at least one. Owning pan 2 or plate 2
	/// marks both tutorial-4 steps done, so level 3 skips those tutorials and the 1200-coin grant
	/// in startLevel.
	/// </summary>
	void giveInitialStuff() {
		//this is done to make sure that player always have the first pan available
		if(StoreInventory.GetItemBalance(Assets.PAN1_ITEM_ID) == 0) {
			StoreInventory.GiveItem(Assets.PAN1_ITEM_ID, 1);
		}
		//this is done to make sure that if tut4 is done or if the second pan is unclocked and stove is unlocked then mark tut4 complete
		if(StoreInventory.GetItemBalance(Assets.PAN2_ITEM_ID)!=0)
		{
			// Either purchase sets both flags.
			PlayerPrefs.SetInt("tut4bcomplete",1);
			PlayerPrefs.SetInt("tut4acomplete",1);
		}
		//this is done to make sure that if tut4 is done or if the second plate is unclocked and stove is unlocked then mark tut4 complete
		if(StoreInventory.GetItemBalance(Assets.PLATE2_ITEM_ID)!=0) 
		{
			PlayerPrefs.SetInt ("tut4bcomplete",1);
			PlayerPrefs.SetInt ("tut4acomplete",1);

		}
		//this is done to make sure that player always have the first plate available
		if(StoreInventory.GetItemBalance(Assets.PLATE1_ITEM_ID)==0) 
		{
			StoreInventory.GiveItem(Assets.PLATE1_ITEM_ID, 1);
		}
		 

	}


	//methods to create food and drinks


	//method called when pan pack click to create a panckae prefab.there are only 3 pan pack unit so the only upper limit of this enum or number of inputs is 3
	public void onPackCakeSelected(int _index) {

		// A negative argument reads slot 0, but the recursion and the stop check use _index
		// itself.
		int index = 0;
		if(_index >0) {
			index = _index;
		}

		//start from the index 0 then increse the value of the index if the panceck unit is not avaiable or active
		if(_index == 3) {
			// The end of the search: all three slots are taken. Example: with slots 0 and 1
			// active, a call with 0 recurses to 1 and then 2, and activates slot 2.
			return;
		}
		Debug.Log (index + " Pancake index");
		// An inactive slot is free. It is activated and gets a new pancake base that remembers
		// this slot as its home.
		if(panCakes[index].activeSelf == false) {
			panCakes[index].SetActive (true);
			GameObject panCake = NGUITools.AddChild(panCakes[index], panCakeBasePrefab);
			panCake.GetComponent<PanCakeScript>().lastUsedPostion = panCakes[index].transform;
			panCake.layer =  LayerMask.NameToLayer("pancake");
			// Moves the level 2 pancake tutorial from step 1 to step 2 once the cooking tutorial
			// is done.
			if(instance.levelNo==2 && PlayerPrefs.GetInt("cookingtut",0)==1 && PlayerPrefs.GetInt("pancaketut",0)==0)
			{
				instance.pancakeTut1Panel.SetActive (false);
				instance.pancakeTut2Panel.SetActive (true);
			}
		} else {
			//if called callBack again as use already applied
			onPackCakeSelected (_index = _index+1);
		}
	}

	//method call when egg enough clicked.
	//there are only two packs for egg production are active.value of the index should be 2 or less
	public void onEggSelected(int _index) {
		// Searches from _index upward for an empty pan and stops at 6. A pan whose canUse is false
		// ends the search, so pans after it are not tried.
		int index = 0;
		
		if(_index > 0) {
			index = _index;
		}


		// Example: pans 0–2 usable and pan 0 busy; a call with 0 recurses with 1 and cracks the
		// egg into pan 1.
		if(_index == 6) {
			return;
		}
		
		//if the selected is free then the egg will be in  that cooking pan
		//if not call baco callback
		if(cookingPans[index].canUse) {
			// isEmpty is cleared below, so a second tap moves on to the next pan.
			if(cookingPans[index].isEmpty) {
				GameObject egg = NGUITools.AddChild(cookingPans[index].gameObject, eggPrefab);
				egg.GetComponent<DragAndDropItemCooked>().lastUsedPan = cookingPans[index];
				//smoke emitions on start
				GameObject smoke_loop2 = NGUITools.AddChild (egg, instance.smokeLoop);
				// Raises the smoke 45 units above the prefab's own position.
				smoke_loop2.transform.localPosition = new Vector3 (smoke_loop2.transform.localPosition.x, smoke_loop2.transform.localPosition.y + 45, smoke_loop2.transform.localPosition.z);
				cookingPans[index].isEmpty = false;
				AudioSource.PlayClipAtPoint (instance.eggCrackingClip, Vector3.one);
				if(instance.levelNo==2 && PlayerPrefs.GetInt("cookingtut",0)==0)
				{
					cookingTut1Panel.SetActive (false);
					// The next cooking tutorial step appears after 0.3 s through Invoke, which
					// follows scaled time.
					Invoke ("showCookTutb", .3f);
				}
			} else {
				// The assignment inside the argument only passes _index + 1.
				onEggSelected (_index = _index+1);
			}
		} 
		
		
	}
	void showCookTutb()
	{
		cookingTut2Panel.SetActive (true);
	}

	//methods called when one of the food extra clicked.

	public void onBaconSelected(int _index) {
		// The same empty-pan search as onEggSelected, stopping at 6.
		int index = 0;
		if(_index > 0) {
			index = _index;
		}
		
		if(_index == 6) {
			return;
		}
		//same as egg
		if(cookingPans[index].canUse) {
			if(cookingPans[index].isEmpty) {
				// The prefab follows the same level ranges as replaceItemsAccordingToLevel: bacon
				// for 1–10, sausage for 11–20 and patty for 21–30, so the item matches the button
				// sprite.
				if (levelNo>0 && levelNo<11)
				{
				GameObject bacon = NGUITools.AddChild(cookingPans[index].gameObject, baconPrefab);
				bacon.GetComponent<DragAndDropItemCookedExtras>().lastUsedPan = cookingPans[index];
				//smoke emitions on start
				GameObject smoke_loop1 = NGUITools.AddChild(bacon, instance.smokeLoop);
					smoke_loop1.transform.localPosition = new Vector3 (smoke_loop1.transform.localPosition.x, smoke_loop1.transform.localPosition.y + 45, smoke_loop1.transform.localPosition.z);
				}else if(levelNo>10 && levelNo<21)
				{
					GameObject sausage = NGUITools.AddChild(cookingPans[index].gameObject, sausagePrefab);
					sausage.GetComponent<DragAndDropItemCookedExtras>().lastUsedPan = cookingPans[index];
					//smoke emitions on start
					GameObject smoke_loop1 = NGUITools.AddChild(sausage, instance.smokeLoop);
					smoke_loop1.transform.localPosition = new Vector3 (smoke_loop1.transform.localPosition.x, smoke_loop1.transform.localPosition.y + 45, smoke_loop1.transform.localPosition.z);
				}else if(levelNo>20 && levelNo<31)
				{
					GameObject patty = NGUITools.AddChild(cookingPans[index].gameObject, pattyPrefab);
					patty.GetComponent<DragAndDropItemCookedExtras>().lastUsedPan = cookingPans[index];
					//smoke emitions on start
					GameObject smoke_loop2 = NGUITools.AddChild(patty, instance.smokeLoop);
					smoke_loop2.transform.localPosition = new Vector3 (smoke_loop2.transform.localPosition.x, smoke_loop2.transform.localPosition.y + 45, smoke_loop2.transform.localPosition.z);
				}
				cookingPans[index].isEmpty = false;
				AudioSource.PlayClipAtPoint(instance.fryingPanClip, Vector3.one);
			} else {
				onBaconSelected (_index = _index+1);
			}
		}
	}

	//methods called when the plate clicked
	//value of the index should be 2 or less


	public void onPlateSelected(int _index) {
		// Searches from _index upward for a holder with canUse set and stops at 6. Example: holder
		// 0 busy and holder 1 free gives a plate on holder 1.
		int index = 0;
		if(_index > 0) {
			index = _index;
		}
	
		if(_index == 6) {
			return;
		}
		// Unlike the pan search, a holder that cannot be used does not end the search; the method
		// moves on to the next index.
		if(plateHolder[index].canUse) {
			GameObject plate = NGUITools.AddChild(plateHolder[index].gameObject, platePrefab);
			plate.GetComponent<DragAndDropItemPlate>().lastUsedPlateHolder = plateHolder[index].transform;
			AudioSource.PlayClipAtPoint (instance.platePlacementClip, Vector3.one);
			// Marks the holder busy; other code must set it back once the plate leaves.
			plateHolder[index].canUse = false;

			if(instance.levelNo==2 && PlayerPrefs.GetInt("cookingtut",0)==0)
			{
				cookingTut2Panel.SetActive (false);
				Invoke ("tutCookedC", .3f);
			}
		} else {
			// The assignment inside the argument only passes _index + 1.
			onPlateSelected (_index = _index+1);
		}
	}
	void tutCookedC()
	{
		cookingTut3Panel.SetActive (true);
	}

	//methods to call customers to come and mesuring happiness
	//a continous stream of customers coming at random time.
	public void startSendingCustomers() {
		
		// The main customer stream. Each arrival schedules the next through
		// onCustomerReachedDestination, and each departure does so through
		// CustomerReachedDestinationExit. Normal levels stop at zero customers left. Endless mode
		// ignores the count.
		if (isEndlessMode == false) {
			if (totalCustomersToSend == 0) {
				return;
			}
		} else {
			// Endless runs get a faster happiness drain once more than 30 customers have been
			// served happily.
			if (Convert.ToInt32 (happyCustomersLabel.text) > 30) {
				customerHappinessDecreaseRate = .001f;
			}
		}
		AudioSource.PlayClipAtPoint (customerApear, Vector3.one);
		// If every seat is full, nothing spawns and nothing is scheduled here; the next send then
		// comes from a customer leaving.
		for (int i = 0; i < customerHolder.Length; i++) {
			if (customerHolder[i].isSpotFree) {
				float delay = 0f;


				switch (i) {
				case 0:
					delay = 1f;
					break;
				case 1:
					delay = 1.25f;
					break;
				case 2:
					delay = 1.50f;
					break;
				case 3:
					delay = 2f;
					break; 
				};



				
				customerHolder [i].isSpotFree = false;
				Debug.Log ("customer " + customerHolder [i] + "is coming");
				GameObject _customer = NGUITools.AddChild (customersPanel, customers [UnityEngine.Random.Range (0, 8)]);
				_customer.GetComponent<CharacterScript> ().customerHolder = customerHolder [i];
				customersOnTable.Add (_customer);
				TweenPosition tween = _customer.AddComponent<TweenPosition> ();
				tween.from = new Vector3 (-750, 153, 0);
				tween.to = customerHolder [i].transform.localPosition;
				tween.duration = delay;

				EventDelegate eventDelegate = new EventDelegate (this, "onCustomerReachedDestination");
				eventDelegate.parameters [0].value = _customer;
				EventDelegate.Add (tween.onFinished, eventDelegate);
				tween.PlayForward ();
				totalCustomersToSend--;
				StartCoroutine (onCustomerReachedDestinationRoutine (tween, delay));
				break;
			}
		}
	}


	//methods to determine levelCompeted or failed
	public void levelFailedOk() {
		// Both result-panel buttons store load code 2 before the Loading scene.
		PlayerPrefs.SetInt ("load", 2);
		Application.LoadLevel("Loading");
	}

	public void levelCompleteOk() {
		PlayerPrefs.SetInt ("load", 2);
		Application.LoadLevel("Loading");
	}

	//methods when the customer reach the destination
	void onCustomerReachedDestination1(GameObject _customer) {
		// Stops the body bob and resets the body to the seat before ordering. Bodies of customers
		// sent by sendCustomer2 or sendCustomer3 need their own TweenPosition here.
		_customer.GetComponent<CharacterScript>().body.GetComponent<TweenPosition> ().enabled = false;
		_customer.GetComponent<CharacterScript> ().body.transform.localPosition = new Vector3 (0, 0, 0);
		_customer.GetComponent<CharacterScript>().placeOrder();
	}
	/// <summary>
	/// The same as onCustomerReachedDestination1.
	/// </summary>
	void onCustomerReachedDestination2(GameObject _customer) {
		_customer.GetComponent<CharacterScript>().body.GetComponent<TweenPosition> ().enabled = false;
		_customer.GetComponent<CharacterScript> ().body.transform.localPosition = new Vector3 (0, 0, 0);
		_customer.GetComponent<CharacterScript>().placeOrder();
	}
	/// <summary>
	/// The same as onCustomerReachedDestination1.
	/// </summary>
	void onCustomerReachedDestination3(GameObject _customer) {
		_customer.GetComponent<CharacterScript>().body.GetComponent<TweenPosition> ().enabled = false;
		_customer.GetComponent<CharacterScript> ().body.transform.localPosition = new Vector3 (0, 0, 0);
		_customer.GetComponent<CharacterScript>().placeOrder();
	}

	/// <summary>
	/// The stream's arrival callback: orders first, then stops the bob.
	/// </summary>
	void onCustomerReachedDestination(GameObject _customer) {
		_customer.GetComponent<CharacterScript>().placeOrder();
		_customer.GetComponent<CharacterScript> ().body.GetComponent<TweenPosition> ().enabled = false;
		_customer.GetComponent<CharacterScript> ().body.transform.localPosition = new Vector3 (0, 0, 0);
		// Schedules the next customer 7 to customerDelay − 1 seconds later, but only after
		// tutorial 3. Before that, arrivals do not chain.
		if (PlayerPrefs.GetInt ("tut3complete", 0) == 1) {
			Invoke ("startSendingCustomers", UnityEngine.Random.Range (7, customerDelay));
		}
	}
	/// <summary>
	/// Restarts the stream through Invoke; chefsCharmSelected uses it at the end of tutorial 3.
	/// </summary>
	public void resumeSendingCustomers(){
		Invoke ("startSendingCustomers", 0);
	}
	/// <summary>
	/// Waits in scaled time, so a pause delays the removal of the tween.
	/// </summary>
	IEnumerator onCustomerReachedDestinationRoutine(TweenPosition _tweenPostion, float delay) {
		yield return new WaitForSeconds(delay + .1f);
		Destroy(_tweenPostion);
	}

	//call back when customer ready to leave.
	public void callBackCustomer(GameObject _customer) {
		
		//if mode is endless and player has got 3 or more sad customers then game is over
		if (isEndlessMode == true) {
			// In endless mode the sad label decides the run. At three or more, an ad and the
			// failure screen are shown and this customer is not walked out.
			numberOfsadFaces = Convert.ToInt32 (SadCustomersLabel.text);
			if (numberOfsadFaces >= 3) {
				Debug.Log ("Level failed");
				ConsoliGSSUtills.showAd (1);
				levelFailedCompleteAnim ();
			} else {
				// Walks the customer to (750, 120) over 3 s and restarts the body bob for the
				// walk.
				TweenPosition tween = _customer.AddComponent<TweenPosition> ();
				_customer.GetComponent<CharacterScript> ().body.GetComponent<TweenPosition> ().enabled = true;
				tween.from = _customer.transform.localPosition;
				tween.to = new Vector3 (750, 120, 0);
				tween.duration = 3f;
				tween.Play ();
				StartCoroutine (CustomerReachedDestinationExit (_customer));
			}
		} else {
			// The normal-level exit, the same walk as in endless mode.
			TweenPosition tween = _customer.AddComponent<TweenPosition> ();
			_customer.GetComponent<CharacterScript> ().body.GetComponent<TweenPosition> ().enabled = true;
			tween.from = _customer.transform.localPosition;
			tween.to = new Vector3 (750, 120, 0);
			tween.duration = 3f;
			tween.Play ();
			StartCoroutine (CustomerReachedDestinationExit (_customer));
		}

	}
	/// <summary>
	/// Normal levels schedule the next customer at once and then wait for the 3 s walk to finish.
	/// </summary>
	IEnumerator CustomerReachedDestinationExit(GameObject _customer) {
		if(isEndlessMode==false){
			
		if (instance.levelNo == 2 && PlayerPrefs.GetInt ("cookingtut", 0) == 1 && PlayerPrefs.GetInt ("pancaketut", 0) == 0) {
			sendCustomer1 ();
		} else if (PlayerPrefs.GetInt ("tut3complete", 0) == 1) {
			// The wait is 5 to customerDelay − 1 seconds; the level 2 pancake tutorial instead
			// sends its scripted customer directly.
			Invoke ("startSendingCustomers", UnityEngine.Random.Range (5, customerDelay));
		}
		// 3.1 s covers the 3 s exit tween before the object is removed and destroyed.
		yield return new WaitForSeconds(3.1f);
		customersOnTable.Remove (_customer);
		NGUITools.Destroy(_customer);

		//check whetn all customers have left.
		if (totalCustomersToSend == 0 && customersOnTable.Count == 0) {
			// The last departure, with nothing left to send, ends the level. This can happen
			// before the countdown reaches zero.
			TimeUp ();
		
		}
		}else{
		// The int Range excludes 4, so the new difficulty is 1, 2 or 3.
		ordersDifficulty = UnityEngine.Random.Range (1,4);
		Invoke ("startSendingCustomers", UnityEngine.Random.Range (5, customerDelay));
		Debug.Log("Customer to come "+ordersDifficulty);
		yield return new WaitForSeconds(3.1f);
		customersOnTable.Remove (_customer);
		NGUITools.Destroy(_customer);
		}
	}

	//method to move items to the trash can and call callbacks for invalid movement.
	public void moveItemToTrash(GameObject go) {
		// Two stages: the item grows from 1 to 1.2 over 0.3 s, then moveItemScaleFinished flies it
		// to the trash can.
		TweenScale tweenScale = go.AddComponent<TweenScale>();
		tweenScale.from = new Vector3(1,1,1);
		tweenScale.to =  new Vector3(1.2f, 1.2f, 1.2f);
		tweenScale.duration = .3f;

		// The parameter slots follow moveItemScaleFinished's signature: slot 0 is the item and
		// slot 1 is the scale tween.
		EventDelegate eventDelegate = new EventDelegate (this, "moveItemScaleFinished");
		eventDelegate.parameters[0].value = go;
		eventDelegate.parameters[1].value = tweenScale;
		EventDelegate.Add(tweenScale.onFinished, eventDelegate);
		tweenScale.PlayForward();

	}

	/// <summary>
	/// Tweens in world space from the item's current position to the trash can; autoTrashReached
	/// then finishes the job.
	/// </summary>
	void moveItemScaleFinished(GameObject go, TweenScale tweenScale) {

		TweenPosition tween = go.AddComponent<TweenPosition>();
		tween.from =  go.transform.position;
		tween.to = trashCan.transform.position;
		tween.worldSpace = true;
		tween.PlayForward();

		EventDelegate eventDelegate = new EventDelegate (this, "autoTrashReached");
		eventDelegate.parameters[0].value = go;
		EventDelegate.Add(tween.onFinished, eventDelegate);
	}

	/// <summary>
	/// Plays the trash sound and destroys the item once it arrives.
	/// </summary>
	void autoTrashReached(GameObject go) {
		AudioSource.PlayClipAtPoint (trashClip, Vector3.one);
		NGUITools.Destroy(go);
	}

	/// <summary>
	/// Rewinds the alpha tween before playing, so repeated invalid moves each flash again.
	/// </summary>
	public void runInvalid() {
		AudioSource.PlayClipAtPoint (invalidMovementClip, Vector3.one);
		invalidAlpha.ResetToBeginning ();
		invalidAlpha.PlayForward ();
	}



	/// buffs,Effects and purchase sections
	/// 

	//method called when auto trash buff is used
	public void onAutoTrashSelected(GameObject go) {
		// Spends one unit, turns on the flag and locks the button with the hover sprite.
		if(StoreInventory.GetItemBalance(Assets.AUTO_TRASH_ID)>0){
			StoreInventory.TakeItem(Assets.AUTO_TRASH_ID, 1);
			isAutoTrashActivated = true; 
			go.GetComponent<UIButton>().enabled = false;
			go.GetComponent<UISprite>().spriteName = "trash-hover";

			ConsoliAds.Instance.LogScreen("Auto Trash Used "+instance.levelNo);
		}else {
			// With no units left, opens the buff shop, which pauses the game.
			showBuffs ();
		}
	}

	//method called when auto cook stop is used
	public void onAutoCookStopSelected(GameObject go) {
		// The same flow as auto trash, using the auto-shutdown item.
		if(StoreInventory.GetItemBalance(Assets.AUTO_SHUTDOWN_ID)>0){
			StoreInventory.TakeItem(Assets.AUTO_SHUTDOWN_ID, 1);
			isAutoStopActivated = true; 

			go.GetComponent<UIButton>().enabled = false;
			go.GetComponent<UISprite>().spriteName = "shutdown-hover";

			ConsoliAds.Instance.LogScreen("Auto ShutDown Used "+instance.levelNo);
		}else {
			showBuffs ();
		}
	}

	//method called when chefs charm is used
	public void chefsCharmSelected(GameObject go) {
		// Requires one happiness-charm unit; otherwise the buff shop opens.
		if(StoreInventory.GetItemBalance(Assets.HAPPINESS_CHARM_ID) > 0) {

			// Using the charm during tutorial 3 finishes that tutorial: customers and the
			// countdown resume and the flag is saved.
			if(PlayerPrefs.GetInt("tut3complete",0)==0){
				resumeSendingCustomers ();
				tutorial3bPanel.SetActive (false);
				resumeTime ();
				PlayerPrefs.SetInt("tut3complete",1);
			}
			StoreInventory.TakeItem(Assets.HAPPINESS_CHARM_ID, 1);

			//disable button to avoid multiple click calls.
			go.GetComponent<UIButton>().enabled = false;

			AudioSource.PlayClipAtPoint (ChefsCharmClip, Vector3.one);
			//stop the happiness decrease while the charm lasts
			float rate = customerHappinessDecreaseRate;
			// Stops happiness drain for 10 s. The current rate is kept and added back later by
			// resumeChefsCharm.
			customerHappinessDecreaseRate = 0;
			GameObject effects = Instantiate (chefsBuff);
			effects.transform.parent = chefsBuffPanel.transform;
			effects.transform.localPosition = new Vector3 (0, 0, 10);
			StartCoroutine (resumeChefsCharm (go, effects, rate));

			ConsoliAds.Instance.LogScreen("Chefs Charm Used "+instance.levelNo);
		}else {
			showBuffs ();
		}
	}

	/// <summary>
	/// Waits 10 s of scaled time, so paused time does not count.
	/// </summary>
	IEnumerator resumeChefsCharm(GameObject button, GameObject effects, float rate) {
		yield return new WaitForSeconds (10f);

		//reset button to enable users to click on it later
		button.GetComponent<UIButton>().enabled = true;

		Destroy (effects);
		// Adds rather than assigns, so overlapping buffs still return to the start value. Example:
		// the clown takes .003 to .001, the charm saves .001 and sets 0, the charm ends and gives
		// .001, and the clown ends, adding .002 to give .003.
		customerHappinessDecreaseRate += rate;


	}

	public void happinessCharmSelected(GameObject go) {
		// Requires one clown unit; otherwise the buff shop opens.
		if(StoreInventory.GetItemBalance(Assets.CLOWN_ID) > 0) {
			StoreInventory.TakeItem(Assets.CLOWN_ID, 1);

			// disable the button to make sure users do not abuse the buffs by clicking on 10 buttons in one secs
			go.GetComponent<UIButton>().enabled = false;

			//show an effect of clown that makes the customers less angry for 30 secs
			GameObject effects = NGUITools.AddChild(buffsParent, clownBuff);
			float rate = customerHappinessDecreaseRate;
			// Cuts the drain to a third for 30 s. For example, .003 becomes .001.
			customerHappinessDecreaseRate = rate / 3;

			AudioSource.PlayClipAtPoint (clownClip, Vector3.one);
			StartCoroutine (resumeWaitingTime (go, rate));

			ConsoliAds.Instance.LogScreen("Happiness Charm Used "+instance.levelNo);
			Destroy (effects, 1.5f);
		}else{
			showBuffs ();
		}
	}

	IEnumerator resumeWaitingTime(GameObject button, float rate) {
		yield return new WaitForSeconds (30f);
		// Adds back the removed two thirds. For example, .001 + (.003 − .001) = .003.
		customerHappinessDecreaseRate += rate - rate / 3;
		//reset the button to enable users to click on it later
		button.GetComponent<UIButton>().enabled = true;
	}





	/// <summary>
	/// Buys with in-game currency only after CanAfford passes; otherwise the coin panel opens. The
	/// store's balance events then refresh the labels.
	/// </summary>
	public void purchaseBuffs(string buffID) {
		//any item that can b purchased with game item currency.
		if(StoreInventory.CanAfford(buffID)) {

			// Buying during tutorial 3 closes the buff shop and moves on to the next tutorial
			// step.
			if(PlayerPrefs.GetInt("tut2complete",0)==1 && PlayerPrefs.GetInt("tut3complete",0)==0)
			{
				tutorial3Panel.SetActive (false);
				hideBuffs ();
				tutorial3bPanel.SetActive (true);
			}
			StoreInventory.BuyItem(buffID);


		
			ConsoliAds.Instance.LogScreen("Target Screen Purchased "+buffID+" "+instance.levelNo);

		}else {
			showCoins ();
		}

	}


	//purchase object with real money
	public void purchaseCoins(string buffID) {
		
		// No CanAfford check is made here; the result comes back through the store events.
		StoreInventory.BuyItem(buffID);


		ConsoliAds.Instance.LogScreen("Purchased "+buffID+" "+instance.levelNo);

	}

	//on call back from button click buffs and coins panel will be shown and hid
	public void showCoins() {

		// Shows the coin panel and fades it in.
		miniCoinsPanel.SetActive(true);
		coinsAlpha.PlayForward ();
	}

	/// <summary>
	/// Hides the coin panel and plays the fade in reverse.
	/// </summary>
	public void hideCoins() { 
		miniCoinsPanel.SetActive(false);
		coinsAlpha.PlayReverse ();
	}

	/// <summary>
	/// Opens the buff shop; during tutorial 3 the tutorial panel opens with it.
	/// </summary>
	public void showBuffs() {
		if(	PlayerPrefs.GetInt("tut3complete",0)==0)
		{
			
		tutorial3Panel.SetActive (true);
		}
		// Pauses the game while the shop is open.
		Time.timeScale = 0;
		isBuffsActivated = true;
		miniBuffsPanel.SetActive(true);
		buffsAlpha.PlayForward ();
	}

	/// <summary>
	/// Sets the time scale to 1 whether or not anything else had paused the game.
	/// </summary>
	public void hideBuffs() {
		Time.timeScale = 1;
		isBuffsActivated = false;
		miniBuffsPanel.SetActive(false);
		buffsAlpha.PlayReverse ();
	}


	/// <summary>
	/// Offers the first pan from 2 to 6 with a zero balance and shows its price. The level 3
	/// tutorial panels are switched here, and the game pauses until the panel closes.
	/// </summary>
	public void showPanPurchase() {
		if(StoreInventory.GetItemBalance(Assets.PAN2_ITEM_ID) == 0) {
			purchasePanLabel.text = "Do You Want To Unlock One Pan For "+Assets.PAN2.PurchaseType.GetPrice()+" Coins ?";
			panID = Assets.PAN2_ITEM_ID;
		} else if(StoreInventory.GetItemBalance(Assets.PAN3_ITEM_ID) == 0) {
			purchasePanLabel.text = "Do You Want To Unlock One Pan For "+Assets.PAN3.PurchaseType.GetPrice()+" Coins ?";
			panID = Assets.PAN3_ITEM_ID;
		} else if(StoreInventory.GetItemBalance(Assets.PAN4_ITEM_ID) == 0) {
			purchasePanLabel.text = "Do You Want To Unlock One Pan For "+Assets.PAN4.PurchaseType.GetPrice()+" Coins ?";
			panID = Assets.PAN4_ITEM_ID;
		}else if(StoreInventory.GetItemBalance(Assets.PAN5_ITEM_ID) == 0) {
			purchasePanLabel.text = "Do You Want To Unlock One Pan For "+Assets.PAN5.PurchaseType.GetPrice()+" Coins ?";
			panID = Assets.PAN5_ITEM_ID;
		} else if(StoreInventory.GetItemBalance(Assets.PAN6_ITEM_ID) == 0) {
			purchasePanLabel.text = "Do You Want To Unlock One Pan For "+Assets.PAN6.PurchaseType.GetPrice()+" Coins ?";
			panID = Assets.PAN6_ITEM_ID;
		}
		purchasePanPanel.SetActive(true);

		tutStoveUnlockPanel.SetActive(false);
		// During level 3, before tut4acomplete is set, the pan tutorial panel is shown.
		if( PlayerPrefs.GetInt("tut4acomplete",0)==0 && instance.levelNo==3 ){
			tutorial4aPanel.SetActive (true);
			tutPlateUnlockPanel.SetActive(false);
			tutStoveUnlockPanel.SetActive(false);
		}else if(instance.levelNo==3){
		tutorial4aPanel.SetActive (false);
		}
		// Pauses the game while the purchase panel is open.
		Time.timeScale=0;
	}

	public void yesPurchasePan() {
		// Buys only when the coins cover the price; otherwise the coin panel opens.
		if(StoreInventory.CanAfford(panID)) {
			StoreInventory.BuyItem(panID);


			tutorial4aPanel.SetActive (false);

			// The first pan bought before tut4acomplete saves that flag and goes straight to the
			// plate purchase panel.
			if(PlayerPrefs.GetInt("tut4acomplete",0)==0)
			{
				PlayerPrefs.SetInt ("tut4acomplete",1);

				hidePanPurchase ();
				tutorial4aPanel.SetActive (false);
				showPlatePurchase ();

			}

			ConsoliAds.Instance.LogScreen("Stove "+panID+" "+instance.levelNo);


			purchasePanPanel.SetActive(false);
			Time.timeScale=1;
		} else {
			showCoins ();
		}
	}

	/// <summary>
	/// Closes the pan panel and resumes the game.
	/// </summary>
	public void hidePanPurchase() {

		purchasePanPanel.SetActive(false);
		Time.timeScale = 1;
	}


	/// <summary>
	/// Offers the first plate from 1 to 6 with a zero balance. Plate 1 is granted by
	/// giveInitialStuff, so the search normally starts paying off at plate 2.
	/// </summary>
	public void showPlatePurchase() {
		if(StoreInventory.GetItemBalance(Assets.PLATE1_ITEM_ID) == 0) {
			purchasePlateLabel.text = "Do You Want To Unlock One Plate For "+Assets.PLATE1.PurchaseType.GetPrice()+" Coins ?";
			plateID = Assets.PLATE1_ITEM_ID;
		} else if(StoreInventory.GetItemBalance(Assets.PLATE2_ITEM_ID) == 0) {
			purchasePlateLabel.text = "Do You Want To Unlock One Plate For "+Assets.PLATE2.PurchaseType.GetPrice()+" Coins ?";
			plateID = Assets.PLATE2_ITEM_ID;
		} else if(StoreInventory.GetItemBalance(Assets.PLATE3_ITEM_ID) == 0) {
			purchasePlateLabel.text = "Do You Want To Unlock One Plate For "+Assets.PLATE3.PurchaseType.GetPrice()+" Coins ?";
			plateID = Assets.PLATE3_ITEM_ID;
		}else if(StoreInventory.GetItemBalance(Assets.PLATE4_ITEM_ID) == 0) {
			purchasePlateLabel.text = "Do You Want To Unlock One Plate For "+Assets.PLATE4.PurchaseType.GetPrice()+" Coins ?";
			plateID = Assets.PLATE4_ITEM_ID;
		} else if(StoreInventory.GetItemBalance(Assets.PLATE5_ITEM_ID) == 0) {
			purchasePlateLabel.text = "Do You Want To Unlock One Plate For "+Assets.PLATE5.PurchaseType.GetPrice()+" Coins ?";
			plateID = Assets.PLATE5_ITEM_ID;
		}else if(StoreInventory.GetItemBalance(Assets.PLATE6_ITEM_ID) == 0) {
			purchasePlateLabel.text = "Do You Want To Unlock One Plate For "+Assets.PLATE6.PurchaseType.GetPrice()+" Coins ?";
			plateID = Assets.PLATE6_ITEM_ID;
		}
		purchasePlatePanel.SetActive(true);
		// During level 3, before tut4bcomplete is set, the plate tutorial panel is shown.
		if( PlayerPrefs.GetInt("tut4bcomplete",0)==0 && instance.levelNo==3 ){
			tutorial4bPanel.SetActive (true);
			tutPlateUnlockPanel.SetActive(false);
		}else if(instance.levelNo==3){
			tutorial4bPanel.SetActive (false);
		}
		Time.timeScale=0;
	}

	/// <summary>
	/// Buys only when the coins cover the price; otherwise the coin panel opens.
	/// </summary>
	public void yesPurchasePlate() {
		if(StoreInventory.CanAfford(plateID)) {

			StoreInventory.BuyItem(plateID);

			tutorial4bPanel.SetActive (false);


			
			// The first plate bought before tut4bcomplete saves both tutorial-4 flags and opens
			// the stove-unlock hint.
			if(PlayerPrefs.GetInt("tut4bcomplete",0)==0)
			{
				PlayerPrefs.SetInt ("tut4bcomplete",1);
				PlayerPrefs.SetInt ("tut4acomplete",1);
				tutStoveUnlockPanel.SetActive(true);
			}
			
	
			ConsoliAds.Instance.LogScreen("Plate "+plateID+" "+instance.levelNo);
			

			purchasePlatePanel.SetActive(false);
			Time.timeScale=1;
		} else {
			showCoins ();
		}
	}

	/// <summary>
	/// Closes the plate panel and resumes the game.
	/// </summary>
	public void hidePlatePurchase() {
		
		purchasePlatePanel.SetActive(false);
		Time.timeScale=1;
	}
	//method called to rate app on google play
	public void rate(){
		// Saving "rate" as 1 stops askForRate from opening the panel again.
		PlayerPrefs.SetInt ("rate",1);
		rateLikePanel.SetActive (false);
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.melrovik.breakfast.cooking.madness");
		ConsoliAds.Instance.LogScreen("Rate Yes");
	}
	//method called to open the rate panel if user would like the app
	public void openRateLikePanel(){
		// Swaps the first rating prompt for the follow-up panel.
		rateLikePanel.SetActive (true);
		ratePanel.SetActive (false);
	}

	/// <summary>
	/// Closes the prompt without saving anything, so it comes back on later eligible levels.
	/// </summary>
	public void rateNo(){
		ratePanel.SetActive (false);
		ConsoliAds.Instance.LogScreen("Rate No");
	}
	/// <summary>
	/// Saves the same flag as rate, so the prompt stops for good.
	/// </summary>
	public void rateNever(){
		ConsoliAds.Instance.LogScreen("Rate Never");
		PlayerPrefs.SetInt ("rate",1);
		ratePanel.SetActive (false);
	}

	//method called to share the game
	public void share(){
	}

	public void likeFB(){
		Application.OpenURL ("https://www.facebook.com/melrovik");
	}
	public void MoreApps(){
		Application.OpenURL ("https://play.google.com/store/search?q=melroviks");
	}
	//call to share on facebook
	void ShareToFacebook(string linkParameter, string nameParameter, string captionParameter, string descriptionParameter, string pictureParameter, string redirectParameter)
	{
		

		Application.OpenURL("http://www.facebook.com/dialog/feed?app_id=" + "YOUR_FACEBOOK_APP_ID" + 
			"&link=" + WWW.EscapeURL(linkParameter) +
			"&name=" + WWW.EscapeURL(nameParameter) +
			"&caption=" + WWW.EscapeURL(captionParameter) +
			"&description=" + WWW.EscapeURL(descriptionParameter) +
			"&picture=" + WWW.EscapeURL(pictureParameter) +
			"&redirect_uri=" + WWW.EscapeURL(redirectParameter));



	}
	//call rewardVideo is successfull.
	public void rewardOnRewardedVideo(){
		// Grants 300 coins; the currency event refreshes the coin labels.
		StoreInventory.GiveItem(Assets.COINS_ITEM_ID, 300);
		videoSuccess.SetActive (true);
	}
	//every two levels from level 4 the rate panel is shown until the user has rated
	void askForRate(){
		// Shown after even levels from 4 on (4, 6, 8 …) until the "rate" flag is set. For example,
		// level 5 never shows it.
		if (levelNo >= 4 && levelNo % 2 == 0) {
			int noOfRate = PlayerPrefs.GetInt ("rate", 0);
				if(noOfRate == 0){
					ratePanel.SetActive (true);
				}
		}
	}
	/// <summary>
	/// Hides the panel that rewardOnRewardedVideo opens.
	/// </summary>
	public void closeSuccess(){
		videoSuccess.SetActive (false);
	}
	//email for feeback support
	public void feedBack(){
		rateLikePanel.SetActive (false);
		ConsoliGSSUtills.SendEmail ("Feedback Email BreakFast Cooking");
	}


	//purchase panel prompt before even purchasing anything
	public void showConfirmationPanel(string buffID){
		// Fills the confirmation text from the item's JSON, using its "name" and the "pvi_amount"
		// under "purchasableItem", and remembers the id for the Yes button.
		purchaseConfirmation.SetActive (true);
		VirtualItem item = StoreInfo.GetItemByItemId (buffID);
		currentBuffID = buffID;
		confirmationText.text ="Do you want to purchase "+item.toJSONObject().GetField("name")+" with "+item.toJSONObject().GetField("purchasableItem").GetField("pvi_amount")+" Coins?";
	}

	public UILabel confirmationText;
	/// <summary>
	/// Goes through purchaseBuffs, so an unaffordable item opens the coin panel after this panel
	/// closes.
	/// </summary>
	public  void purchaseConfirmationYes(){
		purchaseBuffs (currentBuffID);
		purchaseConfirmation.SetActive (false);
	}
	public void purchaseConfirmationNo(){
		purchaseConfirmation.SetActive (false);
	}
	/// <summary>
	/// A general close handler for any panel passed in by a button.
	/// </summary>
	public void hidePanel(GameObject go){
		go.SetActive (false);
	}
}
