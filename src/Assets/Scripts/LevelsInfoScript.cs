using UnityEngine;
using Soomla.Store;

/// <summary>
/// Creation Date:  31-07-2015
/// Description: Custom script that handles level information on the levelSelection Scene.
/// this prefab is instantiated on the level selection screen 
/// </summary>
public class LevelsInfoScript : MonoBehaviour
{
	public int levelToLoad;						   //the level to load when this button is pressed.
	int stars;									   // number of stars scored in that level
	int levelState;								   //enum state
	
	public GameObject completed;				   //three possible renderers
	public GameObject notCompleted;
	public GameObject locked;
	public GameObject[] starsobjects = new GameObject[3]; 	  //stars renderers
	
	
	void Start ()
	{
		
		// Keys join the level number and a suffix, so level 3 reads "3completed". States are 0
		// locked, 1 playable, 2 completed.
		levelState = PlayerPrefs.GetInt (levelToLoad + "completed", 0);		//get current level state
		// Level 1 is unlocked and saved the first time its button appears.
		if (levelToLoad == 1 && levelState == 0) {
			PlayerPrefs.SetInt (levelToLoad + "completed", 1);				// unlock the first level
			levelState = 1;
		}
		
		stars = PlayerPrefs.GetInt (levelToLoad + "stars", 0);				//see if user has scored any stars
		
		if (levelState == 1) {
			completed.SetActive (false);
			notCompleted.SetActive (true);
			locked.SetActive (false);
		} else if (levelState == 2) {
			completed.SetActive (true);
			notCompleted.SetActive (false);
			locked.SetActive (false);
		} else if (levelState == 0) {
			completed.SetActive (false);
			notCompleted.SetActive (false);
			locked.SetActive (true);
		}
		
		if (stars > 0) {
			
			// The stored star count indexes starsobjects, so it must not exceed that array's
			// length.
			for (int i = 0; i < stars; i++) {
				starsobjects [i].SetActive (true);						//activate as many stars as were scored
			}
			
		}
		
		
	}
	
	void Update ()
	{
		
	}
	
	
	public void onPress ()												// press method, the level to load is informed to the information class using player prefs
	{
			// Locked levels ignore presses. The Loading scene learns the chosen level through the
			// "levelno" and "load" keys.
			if (levelState >= 1 && levelState <= 2) {
				PlayerPrefs.SetInt ("levelno", levelToLoad);
				PlayerPrefs.SetInt ("load", 1);
				ConsoliAds.Instance.LogScreen("Level Selection : load level "+levelToLoad);
				ConsoliAds.Instance.HideBanner();
				Application.LoadLevel ("Loading");
			}
		
	}
}
