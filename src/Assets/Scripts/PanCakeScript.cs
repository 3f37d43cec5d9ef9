using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Creation Date:  31-07-2015
/// Description: Custom script attached to Pan Holder Prefab. contains the list of pancake items that are currently in the cooking pan as well as the 
/// position last used
/// </summary>
public class PanCakeScript : MonoBehaviour {
	public Transform lastUsedPostion;
	/// <summary>
	/// Item names of the pancake parts currently in this pan.
	/// </summary>
	public List<string> items=new List<string>();

	
}
