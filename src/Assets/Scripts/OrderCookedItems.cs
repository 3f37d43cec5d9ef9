using UnityEngine;

/// <summary>
/// Creation Date:  31-07-2015
/// Description: Custom script responsible for setting order textures(to represent cooked items) in the customer order box
/// It contains all the information about the cooked items
/// </summary>

public class OrderCookedItems : MonoBehaviour {
	/// <summary>
	/// Names of this order's cooked items. The two sprites show its extras.
	/// </summary>
	public string[] items;	
	public UISprite extrasSprite;
	public UISprite veggiExtrasSprite;

}
