/*
 * Drives a cooked pancake that can be served to a customer or thrown away. The OnPress override
 * grows the pancake from 1 to 2 and lifts it by heightOffset on press, then lowers it again when
 * the same touch releases. A drop on anything other than an accepting customer or the trash can
 * sends it back to the parent recorded in Start. The return chains onCompleteWrong, which shrinks
 * the pancake, re-enables its collider and removes the position tween. The extras and syrup
 * scripts call onRecivedSomething to pulse the pancake when a topping lands.
 */
using UnityEngine;
using UnityEngine.UI;

public class DragAndDropItemPanCake : UIDragDropItem
{

	public GameObject extra;
	public LayerMask layerMask;
	public Transform parentPostion;
	private TweenScale tweenScale;
	private TweenPosition tweenPostion;

	void Start ()
	{
		// Captured at Start, before any drag can move the pancake, so it keeps pointing at the
		// home slot.
		parentPostion = this.transform.parent;
	}
	protected override void OnPress (bool isPressed)
	{
		// Base OnPress is not called, so this method alone sets mPressed, mTouch and the
		// press-and-hold start time.
		if (!interactable || UICamera.currentTouchID == -2 || UICamera.currentTouchID == -3) return;
		
		if (isPressed)
		{
			if (!mPressed)
			{
				mTouch = UICamera.currentTouch;
				mDragStartTime = RealTime.time + pressAndHoldDelay;
				mPressed = true;
			}

			// The previous scale tween is removed first so that two tweens never drive the scale
			// at once.
			Destroy (tweenScale);
			tweenScale = this.gameObject.AddComponent<TweenScale>();
			tweenScale.from = new Vector3(1f,1f,1f);
			tweenScale.to = new Vector3(2f,2f,2f);
			tweenScale.duration = 0.3f;
			EventDelegate.Add (tweenScale.onFinished,new EventDelegate.Callback(removeTweenScale));
			tweenScale.animationCurve = new AnimationCurve (new Keyframe (0, 0), new Keyframe (0.6f, 1.1f,1f,0), new Keyframe (1, 1));
			tweenScale.PlayForward ();
			transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y + heightOffset,transform.localPosition.z);
		}
		else if (mPressed && (mTouch == UICamera.currentTouch))
		{
			transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y - heightOffset,transform.localPosition.z);
			mPressed = false;
			mTouch = null;
			return;
		}
	}
	protected override void OnDragDropRelease(GameObject surface)
	{
		if (surface != null)
		{
			DragAndDropSurface cs = surface.GetComponent<DragAndDropSurface>();
			
			if (cs != null)
			{
				if (cs.tag == Tags.Customer)
				{
					if(cs.GetComponent<CharacterScript>().ReciveOrder(this.gameObject)){
					AudioSource.PlayClipAtPoint(GameManager.instance.popClip, Vector3.one);
						return;
					}else{
						returnToPostion();
						return;
					}

				}else if(cs.tag == Tags.TrashCan){
					AudioSource.PlayClipAtPoint(GameManager.instance.trashClip, Vector3.one);

					this.GetComponent<PanCakeScript>().lastUsedPostion.gameObject.SetActive(false);
					Destroy(this.gameObject);
					return;
				}else{

					Debug.Log ("Not Customer");
					returnToPostion();
					return;
					
				}
			}
			returnToPostion();
		}else{
			returnToPostion();
		}
	}
	private void removeTweenScale(){
		Destroy (tweenScale);
		// Every scale tween on this pancake ends here, including the press grow, the return shrink
		// and the receive pulse, so returningFromDrag runs after each of them.
		returningFromDrag(this.gameObject);
	}


	public void returnToPostion(){

		
		GameManager.instance.runInvalid();
		Debug.Log(this.name+"returning");



		tweenPostion = this.gameObject.AddComponent<TweenPosition>();
		tweenPostion.worldSpace = true;
		tweenPostion.to = parentPostion.position;
		tweenPostion.from = this.transform.position;
		tweenPostion.duration = .5f;
		tweenPostion.animationCurve = new AnimationCurve (new Keyframe (0, 0), new Keyframe (0.6f, 1.1f,1f,0), new Keyframe (1, 1));
		EventDelegate.Add (tweenPostion.onFinished,new EventDelegate.Callback(onCompleteWrong));
		tweenPostion.PlayForward ();

		AudioSource.PlayClipAtPoint(GameManager.instance.invalidMovementClip, Vector3.one);
	}

	void onCompleteWrong(){
		tweenScale = this.gameObject.AddComponent<TweenScale>();
		tweenScale.from = new Vector3(2f,2f,2f);
		tweenScale.to = new Vector3(1f,1f,1f);
		tweenScale.duration = 0.3f;
		EventDelegate.Add (tweenScale.onFinished,new EventDelegate.Callback(removeTweenScale));
		tweenScale.animationCurve = new AnimationCurve (new Keyframe (0, 0), new Keyframe (0.6f, 1.1f,1f,0), new Keyframe (1, 1));
		tweenScale.PlayForward ();
		
		this.GetComponent<Collider>().enabled = true;

	 	// Removing the finished position tween lets the next return add a fresh component instead
	 	// of stacking old ones.
	 	DestroyObject(tweenPostion);
	}

	private void onTrashScale(){

		this.gameObject.transform.parent.gameObject.SetActive(false);
		Destroy(this.gameObject);
		GameManager.instance.trashCan.spriteName = "trash-close";
	}

	public void onRecivedSomething(){
		Destroy (tweenScale);
		tweenScale = this.gameObject.AddComponent<TweenScale>();
		tweenScale.from = new Vector3(1f,1f,1f);
		tweenScale.to = new Vector3(1.2f,1.2f,1.2f);
		tweenScale.duration = 0.3f;
		// The curve rises to 1 and falls back to 0, so the scale goes 1 → 1.2 at the midpoint
		// (0.15 s) and ends at 1 again.
		tweenScale.animationCurve = new AnimationCurve (new Keyframe (0, 0), new Keyframe (0.5f, 1f), new Keyframe (1f, 0));
		EventDelegate.Add (tweenScale.onFinished,new EventDelegate.Callback(removeTweenScale));
		tweenScale.PlayForward ();
	}

}
