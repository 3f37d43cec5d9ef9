using UnityEngine;

/// <summary>
/// Creation Date:  31-07-2015
/// Description: Script that marks the customer.
/// </summary>
public class OrderType : MonoBehaviour {
	/// <summary>
	/// Marks which kind of order this customer carries.
	/// </summary>
	public OrderTypeEnum Type;


	
}
