// Stand-in for the NGUI UI kit's camera and drag-and-drop items (NGUI is not here). UICamera drives a touch
// as the host asks: OnPress(true), OnDragStart (with cloneOnDrag a clone is dragged and the original stays),
// OnDragDropStart, OnDrag -> OnDragDropMove, OnDragEnd -> StopDragging(surface) -> OnDragDropRelease(surface),
// OnPress(false).
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public GameObject pressed, dragged;
	}

	public static int currentTouchID = -1;
	public static MouseOrTouch currentTouch;
	public static RaycastHit lastHit;
	static GameObject surface;

	// the surface under the dragged item: the one the host drops it on
	public static GameObject Raycast(GameObject dragged)
	{
		return surface;
	}

	// a touch that presses the item, drags it over the surface and lets go; only an active item with its
	// collider on can be touched
	public static bool Drag(GameObject item, GameObject over)
	{
		Collider c = item.GetComponent<Collider>();
		if (!item.activeInHierarchy || c != null && !c.enabled) return false;
		currentTouch = new MouseOrTouch { pressed = item, dragged = item };
		surface = over;
		lastHit = new RaycastHit { normal = new Vector3(0f, 0f, -1f) };
		item.SendMessage("OnPress", true);
		currentTouch.dragged.SendMessage("OnDragStart");
		currentTouch.dragged.SendMessage("OnDrag", new Vector2(0f, 1f));
		currentTouch.dragged.SendMessage("OnDragEnd");
		currentTouch.pressed.SendMessage("OnPress", false);
		currentTouch = null;
		surface = null;
		return true;
	}
}

public class UIDragDropItem : MonoBehaviour
{
	public bool cloneOnDrag;
	public bool interactable = true;
	public float pressAndHoldDelay = 1f;
	public float heightOffset;

	public static List<UIDragDropItem> draggedItems = new List<UIDragDropItem>();

	protected UICamera.MouseOrTouch mTouch;
	protected bool mPressed;
	protected bool mDragging;
	protected float mDragStartTime;
	protected Transform mTrans;
	protected Transform mParent;
	protected UIRoot mRoot;
	protected UIGrid mGrid;
	protected UITable mTable;
	protected UIButton mButton;
	protected Collider mCollider;
	protected Collider2D mCollider2D;
	protected UIDragScrollView mDragScrollView;

	protected virtual void Awake()
	{
		mTrans = transform;
		mButton = GetComponent<UIButton>();
		mCollider = GetComponent<Collider>();
		mCollider2D = GetComponent<Collider2D>();
		mDragScrollView = GetComponent<UIDragScrollView>();
	}

	protected virtual void OnPress(bool isPressed)
	{
		if (!interactable || UICamera.currentTouchID == -2 || UICamera.currentTouchID == -3) return;
		if (isPressed)
		{
			if (mPressed) return;
			mTouch = UICamera.currentTouch;
			mDragStartTime = RealTime.time + pressAndHoldDelay;
			mPressed = true;
		}
		else if (mPressed && mTouch == UICamera.currentTouch)
		{
			mPressed = false;
			mTouch = null;
		}
	}

	protected virtual void OnDragStart()
	{
		if (!interactable || !mPressed || mTouch != UICamera.currentTouch || mDragging) return;
		if (!cloneOnDrag)
		{
			mDragging = true;
			OnDragDropStart();
			return;
		}
		GameObject clone = NGUITools.AddChild(mTrans.parent.gameObject, gameObject);
		clone.transform.localPosition = mTrans.localPosition;
		UIDragDropItem item = clone.GetComponent<UIDragDropItem>();
		item.cloneOnDrag = false;
		item.mTouch = mTouch;
		item.mPressed = item.mDragging = true;
		mPressed = false;
		mTouch = null;
		UICamera.currentTouch.pressed = UICamera.currentTouch.dragged = clone;
		item.OnDragDropStart();
	}

	// the item takes no touch while it is dragged
	public virtual void OnDragDropStart()
	{
		if (!draggedItems.Contains(this)) draggedItems.Add(this);
		if (mDragScrollView != null) mDragScrollView.enabled = false;
		if (mButton != null) mButton.isEnabled = false;
		else if (mCollider != null) mCollider.enabled = false;
		else if (mCollider2D != null) mCollider2D.enabled = false;
		mParent = mTrans.parent;
		if (UIDragDropRoot.root != null) mTrans.parent = UIDragDropRoot.root;
	}

	protected virtual void OnDrag(Vector2 delta)
	{
		if (mDragging) OnDragDropMove(delta);
	}

	protected virtual void OnDragDropMove(Vector2 delta)
	{
		mTrans.localPosition += new Vector3(delta.x, delta.y, 0f);
	}

	protected virtual void OnDragEnd()
	{
		if (!interactable) return;
		StopDragging(UICamera.Raycast(gameObject));
	}

	protected virtual void StopDragging(GameObject go)
	{
		if (!mDragging) return;
		mDragging = false;
		OnDragDropRelease(go);
	}

	// puts the item back under its parent and turns its collider on
	protected virtual void OnDragDropRelease(GameObject surface)
	{
		if (mButton != null) mButton.isEnabled = true;
		else if (mCollider != null) mCollider.enabled = true;
		else if (mCollider2D != null) mCollider2D.enabled = true;
		if (mDragScrollView != null) mDragScrollView.enabled = true;
		if (mParent != null) mTrans.parent = mParent;
		draggedItems.Remove(this);
	}

	// the kit's hooks while an item is held and when it comes back: nothing is drawn here, so nothing to reorder
	protected void duringDrag(GameObject go) { }

	protected void returningFromDrag(GameObject go) { }
}
