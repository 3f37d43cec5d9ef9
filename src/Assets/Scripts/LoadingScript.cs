using UnityEngine;

/// <summary>
/// Description: Script of the Loading scene. Loads the scene that the player prefs "load" names:
/// 1 the game, 2 the main menu, 3 the store.
/// </summary>
public class LoadingScript : MonoBehaviour
{
	void Start ()
	{
		// Any other value, such as 0 for an unset key, loads no scene.
		switch (PlayerPrefs.GetInt ("load")) {
		case 1:
			Application.LoadLevel ("MainGame");
			break;
		case 2:
			Application.LoadLevel ("MainMenu");
			break;
		case 3:
			Application.LoadLevel ("Store");
			break;
		}
	}
}
