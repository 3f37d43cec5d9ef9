using UnityEngine;

/// <summary>
/// One spot where a customer waits; see isSpotFree.
/// </summary>
public class CustomerHolderScript : MonoBehaviour
{
    public bool isSpotFree; // if false, it has a customer waiting for an order
}
