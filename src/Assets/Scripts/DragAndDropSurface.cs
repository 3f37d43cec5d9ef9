/*
 * Marks an object as a drop target; plates check its tag.
 */
using UnityEngine;

public class DragAndDropSurface : MonoBehaviour {

	public bool rotatePlacedObject = false;
}
