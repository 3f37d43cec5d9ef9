using UnityEngine;

/// <summary>
/// Creation Date:  31-07-2015
/// Description: Custom script responsible for setting order textures(to represent pan cake items) in the customer order box
/// It contains all the information about the pancake items
/// </summary>
public class OrderPanCakeItems : MonoBehaviour {
public UISprite extrasSprite;
public UISprite syrupSprite;
/// <summary>
/// Three slots by default, but a serialized Inspector array replaces it.
/// </summary>
public string[] items=new string[3];
}
