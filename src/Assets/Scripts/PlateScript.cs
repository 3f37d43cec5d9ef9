using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Creation Date:  31-07-2015
/// Description: Custom script attached to gameplay screen plate Prefab, Contains information about whether or not the plate 
/// is ready to be served containing the items list 
/// </summary>
public class PlateScript : MonoBehaviour {

		public bool isReady;
		public UISprite plateSprite;
		/// <summary>
		/// Item names placed on this plate. isReady marks it as servable.
		/// </summary>
		public List<string> items=new List<string>();

}
