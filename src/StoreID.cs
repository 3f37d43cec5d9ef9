/*
 * Holds a string ID set on the component in the Unity Inspector.
 */
using UnityEngine;
using Soomla.Store;

public class StoreID : MonoBehaviour 
{
	public string ID;
}
