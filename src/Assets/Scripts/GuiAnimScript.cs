/*
 * Drives the gameplay scene's NGUI animations and the screens around a level: the start target
 * screen, the HUD buttons, the settings menu, pause, and the win and fail panels. Start chooses
 * the entry path. In endless mode the HUD slides in at once; otherwise the target screen shows
 * first, and targetOkButton hides it, brings in the HUD and then calls GameManager.startLevel.
 * Pausing sets Time.timeScale to 0 and resuming sets it back to 1. On a win the coin label is
 * turned into one to three stars and a coin bonus, and stars and unlock state are saved in
 * PlayerPrefs under keys built from the level number.
 */
using GUIAnimSystemNGUI;
using Soomla.Store;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Creation Date:  31-07-2015
/// Description: Script attached to GuiAnimationSystem GameObject in GamePlay Scene.
/// Handles GUI animations
/// </summary>
public class GuiAnimScript : MonoBehaviour
{

		public GEAnimNGUI primarySettingsBtn;								//primary settings button
        public GEAnimNGUI settingsBtnHolder;
        
		public GEAnimNGUI levelTime;                                      //level time                                   
        public GEAnimNGUI customersLabel;
        public GEAnimNGUI trashBtn;
        public GEAnimNGUI autoStopBtn;
        public GEAnimNGUI happinessBuff;
        public GEAnimNGUI clownBuff;

		public GEAnimNGUI coinsLabelHolder;                                //coins label
        public GEAnimNGUI pauseBtn;                                      //pause anim
        public GEAnimNGUI musicBtn;
        public GEAnimNGUI soundBtn;

        
		public GEAnimNGUI storeBtn;
        public GEAnimNGUI levelCompleteBase;
        public TweenAlpha levelCompletebackground;
        public GEAnimNGUI LevelFailedBase;
        public TweenAlpha levelFailedbackground;
		public GEAnimNGUI star1;                                          //end level star 1
        public GEAnimNGUI star2;                                          //end level star 2
        public GEAnimNGUI star3;                                          //end level star 3
        

		public GEAnimNGUI pauseMenu;                                      //pause screen components
        /// <summary>
        /// Played forward to fade in when the pause menu opens, and in reverse when it closes.
        /// </summary>
        public TweenAlpha pauseBackground;

		public GEAnimNGUI startTargetUI;                                  //start game target screen components
        public TweenAlpha startBackground;

		public bool isSettignsON;                                         //if settings screen is on or off
		private static GuiAnimScript _instance;

		/// <summary>
		/// Assigned only in Start, so it is null for any caller that runs before this object's
		/// Start.
		/// </summary>
		[HideInInspector]
		public static GuiAnimScript instance{
				get{
						return _instance;
				}
		}

		public GameObject targetScreen;
		void Start ()
		{
				// Endless mode is the value 1 stored under GameManager.endlessMode; in any other
				// case the HUD waits for the target screen's OK button.
				if(PlayerPrefs.GetInt(GameManager.endlessMode,0)==1){
						StartCoroutine(MoveInPrimaryButtons());
				}else{
						targetScreen.SetActive(true);
						StartCoroutine(startTargetUiRoutine());
				}
				_instance=this;
		}
		IEnumerator startTargetUiRoutine(){
					
				// The target screen's fade and slide-in start after a 0.2 s delay.
				yield return new WaitForSeconds(0.2f);
				startBackground.PlayForward ();
				startTargetUI.MoveIn (eGUIMove.Self);
				yield return new WaitForSeconds (0);
		}
		public void pauseBtnPress ()
		{
				// Time is frozen before the menu coroutine starts, so scaled-time gameplay stops
				// while the menu animates in.
				Time.timeScale = 0;																		//stop the game
				StartCoroutine (showPauseMenu ());
				GameManager.instance.pauseBackground.SetActive (true);
		}

		public void resumeBtnPress ()
		{
				StartCoroutine (hidePauseMenu ());
				Time.timeScale = 1;
				GameManager.instance.pauseBackground.SetActive (false);
		}

		IEnumerator showPauseMenu ()
		{
				ConsoliAds.Instance.LogScreen("Pause "+GameManager.instance.levelNo);
             // The live happy and sad counts are copied into the pause panel. Time and level are
             // shown only outside endless mode and are replaced by dashes inside it.
             GameManager.instance.pauseHappyLabel.text = GameManager.instance.happyCustomersLabel.text;
				GameManager.instance.pauseSadLabel.text = GameManager.instance.SadCustomersLabel.text;
				if (PlayerPrefs.GetInt (GameManager.endlessMode, 0) == 0) {
						GameManager.instance.pauseTimeLabel.text = GameManager.instance.levelTimeLabel.text;
						GameManager.instance.pauseLevelLabel.text = PlayerPrefs.GetInt ("levelno").ToString ();
				} else {
						GameManager.instance.pauseTimeLabel.text = "--";
						GameManager.instance.pauseLevelLabel.text = "--";
				}
				pauseBackground.PlayForward ();
				yield return new WaitForSeconds (0);
				pauseMenu.MoveIn (eGUIMove.Self);
				ConsoliGSSUtills.showAd (3);
				StartCoroutine (GameManager.instance.loadad (0));
		}

		IEnumerator hidePauseMenu ()
		{
				pauseBackground.PlayReverse ();
				yield return new WaitForSeconds (0);
				pauseMenu.MoveOut (eGUIMove.Self);
		}

		public void targetOkButton ()
		{
				StartCoroutine (hideTargetAndShowGameplayUI ());
		}

		IEnumerator hideTargetAndShowGameplayUI ()
		{
				// From OK to level start takes about 1 s. The target screen leaves, and after 0.5
				// s the HUD coroutine starts; its own 0.3 s delay puts the HUD at about 0.8 s.
				// After another 0.5 s startLevel runs.
				startBackground.PlayReverse ();
				startTargetUI.MoveOut (eGUIMove.Self);
				yield return new WaitForSeconds (0.5f);
				StartCoroutine (MoveInPrimaryButtons ());
				yield return new WaitForSeconds (0.5f);
				GameManager.instance.startLevel ();
		}

		IEnumerator MoveInPrimaryButtons ()
		{
				yield return new WaitForSeconds (0.3f);
				primarySettingsBtn.MoveIn (eGUIMove.Self);
				customersLabel.MoveIn (eGUIMove.Self);
                coinsLabelHolder.MoveIn(eGUIMove.Self);
                pauseBtn.MoveIn(eGUIMove.Self);
                levelTime.MoveIn(eGUIMove.Self);
                happinessBuff.MoveIn(eGUIMove.Self);
                autoStopBtn.MoveIn(eGUIMove.Self);
                trashBtn.MoveIn(eGUIMove.Self);
                clownBuff.MoveIn(eGUIMove.Self);
                
						
		}
		void HideAllGUIs ()
		{
		
				// The settings holder and its children slide out only while the menu is open, and
				// isSettignsON is left as it is.
				if (isSettignsON) {
            
						settingsBtnHolder.MoveOut (eGUIMove.SelfAndChildren);
                
				}
        
		}
		public void onSettingsClick ()
		{
				Debug.Log ("settings clicked");

				// The three menu buttons and the toggle itself are disabled for 0.6 s, so a second
				// tap cannot toggle the menu during that time.
				StartCoroutine (DisableButtonForSeconds (musicBtn.gameObject, 0.6f));
				StartCoroutine (DisableButtonForSeconds (soundBtn.gameObject, 0.6f));
				StartCoroutine (DisableButtonForSeconds (storeBtn.gameObject, 0.6f));
				StartCoroutine (DisableButtonForSeconds (primarySettingsBtn.gameObject, 0.6f));
		
				toggleSettings ();
				ConsoliAds.Instance.LogScreen("Settings "+GameManager.instance.levelNo);
		}

		void toggleSettings ()
		{
				// The flag flips first, so MoveIn runs when the menu becomes open; only the
				// holder's children move, not the holder.
				isSettignsON = !isSettignsON;
				Debug.Log (isSettignsON);
				if (isSettignsON) {
						settingsBtnHolder.MoveIn (eGUIMove.Children);
				} else {
						Debug.Log ("in false");
						settingsBtnHolder.MoveOut (eGUIMove.Children);
				}
		}

		public void playLevelCompleteAanimations ()
		{
			
			StartCoroutine(levelCompleteRoutine());
		}
        public void playLevelFailAnimations()
        {
				
            StartCoroutine(levelFailRoutine());
		}
		IEnumerator levelCompleteRoutine(){
				levelCompletebackground.PlayForward ();
				yield return new WaitForSeconds(0f);
				GameManager.instance.winPanel.SetActive(true);
			
			yield return new WaitForSeconds (0f);
			// The coin total is parsed from the label text. Non-numeric text makes Convert.ToInt32
			// throw, which ends the routine before stars and unlock keys are written.
			int coins=System.Convert.ToInt32 (GameManager.instance.coinsLabel.text);
			StartCoroutine (ShowStarsBasedOnScore (coins));
			// The "<n>completed" keys hold 0 for locked, 1 for playable and 2 for completed, as
			// LevelsInfoScript reads them. For level 4, "5completed" is set to 1 and "4completed"
			// to 2.
			int level = GameManager.instance.levelNo;
						level++;
						PlayerPrefs.SetInt (level + "completed", 1);
						PlayerPrefs.SetInt (GameManager.instance.levelNo + "completed", 2);
		}
        IEnumerator levelFailRoutine()
        {
				GameManager.instance.failPanel.SetActive(true);
				levelFailedbackground.PlayForward ();
			yield return new WaitForSeconds (0f);
        }
		IEnumerator ShowStarsBasedOnScore (int coins)
		{
			#region Stars
				// Each case passes that level's min and avg coin thresholds to showStars. A level
				// number with no case shows no stars, pays no bonus and saves no star count, and
				// the routine still waits 1 s.
				switch (GameManager.instance.levelNo) {
				case 1:
						showStars (1, 2, coins);
						break;
				case 2:
						showStars (1, 2, coins);
						break;
				case 3:
						showStars (7, 15, coins);
						break;
				case 4:
						showStars (10, 20, coins);
						break;
				case 5:
						showStars (15, 30, coins);
						break;
				case 6:
						showStars (18, 36, coins);
						break;
				case 7:
						showStars (21, 42, coins);
						break;
				case 8:
						showStars (24, 48, coins);
						break;
				case 9:
						showStars (36, 72, coins);
						break;
				case 10:
						showStars (40, 80, coins);
						break;
				case 11:
						showStars (49, 99, coins);
						break;
				case 12:
						showStars (54, 108, coins);
						break;
				case 13:
						showStars (65, 130, coins);
						break;
				case 14:
						showStars (70, 140, coins);
						break;
				case 15:
						showStars (90, 180, coins);
						break;
				case 16:
						showStars (96, 192, coins);
						break;
				case 17:
						showStars (102, 204, coins);
						break;
				case 18:
						showStars (126, 252, coins);
						break;
				case 19:
						showStars (133, 266, coins);
						break;
				case 20:
						showStars (150, 300, coins);
						break;
				case 21:
						showStars (157, 315, coins);
						break;
				case 22:
						showStars (176, 352, coins);
						break;
				case 23:
						showStars (195, 391, coins);
						break;
				case 24:
						showStars (150, 300, coins);
						break;
				case 25:
						showStars (237, 475, coins);
						break;
				case 26:
						showStars (260, 520, coins);
						break;
				case 27:
						showStars (270, 540, coins);
						break;
				case 28:
						showStars (308, 616, coins);
						break;
				case 29:
						showStars (319, 638, coins);
						break;
				

				case 30:
						showStars (330, 660, coins);
						break;
				}
			#endregion
				
			yield return new WaitForSeconds (1f);
				
		}

		/// <summary>
		/// Keeps a running total of bonus coins in PlayerPrefs, apart from the store balance that
		/// GiveItem raises.
		/// </summary>
		void coinsEarned (int coinsEarned)
		{
				
				PlayerPrefs.SetInt (PlayerPrefsTags.coinsEarned, PlayerPrefs.GetInt (PlayerPrefsTags.coinsEarned, 0) + coinsEarned);
		}

		/// <summary>
		/// Coins at or below min give one star, coins between min and avg give two, and coins at or
		/// above avg give three. For example, level 3 (7, 15) with 10 coins gives two stars. With
		/// min 1 and avg 2, no integer falls in the two-star band.
		/// </summary>
		void showStars (int min, int avg, int coins)
		{
				Debug.Log (coins + " " + min + " " + avg);
				if (coins <= min) {
						star1.MoveIn (eGUIMove.Self);
						PlayerPrefs.SetInt (GameManager.instance.levelNo + "stars", 1);
						if (GameManager.instance.levelNo == 2) {
								// Level 2 pays a fixed amount minus the coins: 1000 for one star,
								// 700 for two and 1500 for three. So 5 coins at three stars gives
								// 1495.
								GameManager.instance.bonusLabel.text = (1000 - coins).ToString ();
								StoreInventory.GiveItem (Assets.COINS_ITEM_ID, 1000 - coins);
								coinsEarned (1000 - coins);

						} else {
								// Other levels pay half the coins using integer division: 7 coins
								// gives 350 / 100 = 3.
								GameManager.instance.bonusLabel.text = ((coins * 50) / 100).ToString ();
								Debug.Log ((coins * 3 / 100));
								StoreInventory.GiveItem (Assets.COINS_ITEM_ID, (coins * 50) / 100);
								coinsEarned ((coins * 50) / 100);
						}
						ConsoliAds.Instance.LogScreen("One Star "+GameManager.instance.levelNo);
			
				} else if (coins > min && coins < avg) {
						star1.MoveIn (eGUIMove.Self);
						star2.MoveIn (eGUIMove.Self);
						PlayerPrefs.SetInt (GameManager.instance.levelNo + "stars", 2);
						if (GameManager.instance.levelNo == 2) {
								GameManager.instance.bonusLabel.text = (700 - coins).ToString ();
								StoreInventory.GiveItem (Assets.COINS_ITEM_ID, 700 - coins);
								coinsEarned (700 - coins);

						} else {
								GameManager.instance.bonusLabel.text = ((coins * 50) / 100).ToString ();
								Debug.Log ((coins * 7 / 100));
								StoreInventory.GiveItem (Assets.COINS_ITEM_ID, (coins * 50) / 100);
								coinsEarned ((coins * 50) / 100);
						}	

						ConsoliAds.Instance.LogScreen("Two Star "+GameManager.instance.levelNo);
				} else if (coins >= avg) {
						star1.MoveIn (eGUIMove.Self);
						star2.MoveIn (eGUIMove.Self);
						star3.MoveIn (eGUIMove.Self);
						PlayerPrefs.SetInt (GameManager.instance.levelNo + "stars", 3);
						if (GameManager.instance.levelNo == 2) {
								GameManager.instance.bonusLabel.text = (1500 - coins).ToString ();
								StoreInventory.GiveItem (Assets.COINS_ITEM_ID, 1500 - coins);
								coinsEarned (1500 - coins);
						} else {
								GameManager.instance.bonusLabel.text = ((coins * 50) / 100).ToString ();

								Debug.Log ((coins * 10 / 100));
								StoreInventory.GiveItem (Assets.COINS_ITEM_ID, (coins * 50) / 100);
								coinsEarned ((coins * 50) / 100);
						}

						ConsoliAds.Instance.LogScreen("Three Star "+GameManager.instance.levelNo);

				}
				
		}
		
		/// <summary>
		/// WaitForSeconds uses scaled time, so while Time.timeScale is 0 the button stays disabled
		/// until time resumes.
		/// </summary>
		IEnumerator DisableButtonForSeconds (GameObject GO, float DisableTime)
		{
				GUIAnimSystemNGUI.GUIAnimSystemNGUI.Instance.EnableButton (GO.transform, false);
				yield return new WaitForSeconds (DisableTime);
				GUIAnimSystemNGUI.GUIAnimSystemNGUI.Instance.EnableButton (GO.transform, true);
		}
}
