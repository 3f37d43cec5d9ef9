/*
 * Drives a syrup bottle that pours onto a pancake and always returns to its tray slot. It replaces
 * NGUI's press and drag-start handling so that isDragging is set when a drag begins and cleared
 * only in onComplete, after the bottle is back. OnPress uses that flag to tell a plain tap, which
 * shrinks the bottle from 2 back to 1 at once, from a drag, whose shrink waits for the return
 * tween. A drop on a pancake without syrup records this tag, spawns the `extra` prefab on it and
 * pulses it, and every drop ends in returnToPostion.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DragAndDropItemPanCakeSyrup : UIDragDropItem
{
	public GameObject extra;
	/// <summary>
	/// True from OnDragDropStart until onComplete runs at the end of the return tween.
	/// </summary>
	public bool isDragging = false;
	private TweenPosition tweenposition;
	private TweenScale tweenScale;
	protected override void OnPress (bool isPressed)
	{
		if (!interactable || UICamera.currentTouchID == -2 || UICamera.currentTouchID == -3) return;
		

		// This check runs before the release branch below clears mPressed, so it still sees that
		// this touch pressed the item. A release after a drag is skipped here because isDragging
		// is still true.
		if (!isPressed && mPressed && !isDragging){
			Destroy (tweenScale);
			tweenScale = this.gameObject.AddComponent<TweenScale>();
			tweenScale.from = new Vector3(2f,2f,2f);
			tweenScale.to = new Vector3(1f,1f,1f);
			tweenScale.duration = 0.1f;
			EventDelegate.Add (tweenScale.onFinished,new EventDelegate.Callback(removeTweenScale));
			tweenScale.animationCurve = new AnimationCurve (new Keyframe (0, 0), new Keyframe (0.6f, 1.1f,1f,0), new Keyframe (1, 1));
			tweenScale.PlayForward ();
			transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y - heightOffset,transform.localPosition.z);
		}
		if (isPressed)
		{
			if (!mPressed)
			{
				mTouch = UICamera.currentTouch;
				mDragStartTime = RealTime.time + pressAndHoldDelay;
				mPressed = true;
			}
			Destroy (tweenScale);
			tweenScale = this.gameObject.AddComponent<TweenScale>();
			tweenScale.from = new Vector3(1f,1f,1f);
			tweenScale.to = new Vector3(2f,2f,2f);
			tweenScale.duration = 0.3f;
			EventDelegate.Add (tweenScale.onFinished,new EventDelegate.Callback(removeTweenScale));
			tweenScale.animationCurve = new AnimationCurve (new Keyframe (0, 0), new Keyframe (0.6f, 1.1f,1f,0), new Keyframe (1, 1));
			tweenScale.PlayForward ();
			// The bottle is lifted by heightOffset while held; the tap-release branch above lowers
			// it by the same amount.
			transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y + heightOffset,transform.localPosition.z);
		}
		else if (mPressed && (mTouch == UICamera.currentTouch))
		{
			mPressed = false;
			mTouch = null;
		}
	}

	protected virtual void OnDragDropMove (Vector2 delta) { mTrans.localPosition += new Vector3(delta.x, delta.y, 0f); }
	
	/// <summary>
	/// Notification sent when dragging stars.
	/// </summary>
	
	public override void OnDragDropStart ()
	{
		// Set first so that a release arriving after the drag began does not run the tap shrink in
		// OnPress.
		isDragging = true;
		if (!draggedItems.Contains(this))
			draggedItems.Add(this);

		// Disable drag scroll views
		if (mDragScrollView != null) mDragScrollView.enabled = false;

		// Disable the button that would have been used to drag this object
		if (mButton != null)
		{
			mButton.isEnabled = false;
		}
		else if (mCollider != null)
		{
			// Only one input component is disabled, in this order of preference; onComplete
			// re-enables the BoxCollider once the bottle is back.
			mCollider.enabled = false;
		}
		else if (mCollider2D != null)
		{
			mCollider2D.enabled = false;
		}

		// Parent the object to the root so it won't get clipped
		mParent = mTrans.parent;
		mRoot = NGUITools.FindInParents<UIRoot>(mParent);
		mGrid = NGUITools.FindInParents<UIGrid>(mParent);
		mTable = NGUITools.FindInParents<UITable>(mParent);
		
		if (UIDragDropRoot.root != null) mTrans.parent = UIDragDropRoot.root;

		// Fix the position and physics
		Vector3 pos = mTrans.localPosition;
		pos.z = 0f;
		mTrans.localPosition = pos;
		TweenPosition tp = GetComponent<TweenPosition>();
		// A return tween still running from an earlier drop is paused so it does not pull the
		// bottle while it is being dragged.
		if (tp != null) tp.enabled = false;

		SpringPosition sp = GetComponent<SpringPosition>();
		if (sp != null) sp.enabled = false;

		// Notify everything that the parent has changed
		NGUITools.MarkParentAsChanged(gameObject);
		if (mTable != null) mTable.repositionNow = true;
		if (mGrid != null) mGrid.repositionNow = true;
	}
	protected virtual void OnDragEnd ()
	{
		if (!interactable)
			return;
		
		StopDragging(UICamera.Raycast(gameObject));
	}
	protected override void OnDragDropRelease(GameObject surface)
	{
		if (surface != null)
		{
			DragAndDropSurface cs = surface.GetComponent<DragAndDropSurface>();
			
			if (cs != null)
			{
				if (cs.tag != Tags.PanCake){
					returnToPostion();
					// returnToPostion plays no invalid feedback itself, so each rejecting path
					// adds runInvalid and the clip.
					GameManager.instance.runInvalid();
                    AudioSource.PlayClipAtPoint(GameManager.instance.invalidMovementClip, Vector3.one);
					return;
				}
				else{
					
						foreach(Transform child in cs.transform){
							
							// A child whose tag contains "syrup" blocks the pour, so each pancake
							// takes syrup once.
							if(child.gameObject.tag.Contains("syrup")){
								GameManager.instance.runInvalid();
                                AudioSource.PlayClipAtPoint(GameManager.instance.invalidMovementClip, Vector3.one);
								returnToPostion();
								return;
							}
						}
							AudioSource.PlayClipAtPoint(GameManager.instance.syrpPourClip, this.transform.position);

						cs.GetComponent<PanCakeScript>().items.Add(this.transform.tag);


						GameObject extraSyrup = NGUITools.AddChild(cs.gameObject, extra);
                        extraSyrup.transform.localScale = cs.transform.localScale;
						Transform t = extraSyrup.transform;
						t.localPosition = new Vector3(0f, 0f, 0f);
						AudioSource.PlayClipAtPoint(GameManager.instance.popClip, Vector3.one);
						cs.GetComponent<DragAndDropItemPanCake>().onRecivedSomething();

						// On level 2, with cookingtut 1 and pancaketut 0, a pour swaps tutorial
						// panel 2 for panel 3, the step before the topping panel in
						// DragAndDropItemPanCakeExtras.
						if (GameManager.instance.levelNo == 2) {
							if (PlayerPrefs.GetInt ("cookingtut", 0) == 1) 
							{
								if (PlayerPrefs.GetInt ("pancaketut", 0) == 0) {
									GameManager.instance.pancakeTut2Panel.SetActive (false);
									GameManager.instance.pancakeTut3Panel.SetActive (true);
								}
							
							}
						}

						// (https://forum.unity3d.com/threads/rotate-by-center-of-bounds-or-renderer.984337/)

						if (cs.rotatePlacedObject)
						{
							// Turns the syrup to face along the normal of the last UI raycast hit,
							// then tilts it 90 degrees about X.
							t.rotation = Quaternion.LookRotation(UICamera.lastHit.normal) * Quaternion.Euler(90, 0, 0);
						}
						// A successful pour also sends the bottle back; only the invalid paths
						// call runInvalid.
						returnToPostion();
				}
				return;
			}
			GameManager.instance.runInvalid();
            AudioSource.PlayClipAtPoint(GameManager.instance.invalidMovementClip, Vector3.one);
			returnToPostion();
		}else{
			GameManager.instance.runInvalid();
            AudioSource.PlayClipAtPoint(GameManager.instance.invalidMovementClip, Vector3.one);
			returnToPostion();
		}
			
	}
	private void returnToPostion(){

		tweenposition = this.gameObject.AddComponent<TweenPosition>();
		if(this.transform.tag == Tags.ChocoSyrup){
			tweenposition.to = GameManager.instance.chocoSyrupPosition.localPosition;
		}else if(this.transform.tag == Tags.HoneySyrup){
				tweenposition.to = GameManager.instance.honeySyrupPosition.localPosition;
		}
		
		tweenposition.from = this.transform.localPosition;
		tweenposition.worldSpace = false;
		tweenposition.duration = .5f;
		tweenposition.animationCurve = new AnimationCurve (new Keyframe (0, 0), new Keyframe (0.6f, 1.1f,1f,0), new Keyframe (1, 1));
		EventDelegate.Add (tweenposition.onFinished,new EventDelegate.Callback(onComplete));

		tweenposition.PlayForward ();
	}

	void onComplete(){
		
		
		
		tweenScale = this.gameObject.AddComponent<TweenScale>();
		tweenScale.from = new Vector3(2f,2f,2f);
		tweenScale.to = new Vector3(1f,1f,1f);
		tweenScale.animationCurve = new AnimationCurve (new Keyframe (0, 0), new Keyframe (0.6f, 1.1f,1f,0), new Keyframe (1, 1));
		tweenScale.duration = 0.2f;
		EventDelegate.Add (tweenScale.onFinished,new EventDelegate.Callback(removeTweenScale));
		tweenScale.PlayForward ();

		
		// Restores the collider that OnDragDropStart may have disabled, so the bottle can be
		// picked up again.
		this.GetComponent<BoxCollider>().enabled = true;

	 	// Removing the spent tween means the next return adds a fresh TweenPosition and
	 	// OnDragDropStart finds none to pause.
	 	DestroyObject(tweenposition);

		isDragging = false;
	}

	private void removeTweenScale(){
		// Only the tween component is removed here; the bottle itself stays in the scene.
		Destroy(tweenScale);
	}

}
