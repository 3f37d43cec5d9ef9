/*
 * Drives a plate the player drags between holders, customers and the trash. Pressing scales it up
 * with a tween and lifts it by heightOffset; releasing undoes the lift. On drop, a customer
 * surface receives it through ReciveOrder. A trash-can surface frees its holder and destroys it.
 * Any other drop tweens it back to lastUsedPlateHolder, then scales it down and re-enables its
 * collider. Each finished scale tween is removed by removeTweenScale, which reports
 * returningFromDrag, so lastUsedPlateHolder must be set before any drop.
 */
using System.Linq;
using UnityEngine;

public class DragAndDropItemPlate : UIDragDropItem
{
	/// <summary>
	/// Kept so onCompleteWrong can destroy the return tween once it has played.
	/// </summary>
	TweenPosition tweenPostion;
	TweenScale tweenScale;

	public Transform lastUsedPlateHolder;

	void Start()
	{
		
	}

	protected override void OnPress(bool isPressed)
	{
		
		// Touch IDs -2 and -3 are NGUI's right and middle mouse buttons, so only left clicks and
		// touches move the plate.
		if (interactable && UICamera.currentTouchID != -2 && UICamera.currentTouchID != -3)
		{
			if (isPressed)
			{
				// The touch is stored once so the release branch can match the same finger;
				// dragging starts only after pressAndHoldDelay.
				if (!mPressed)
				{
					mTouch = UICamera.currentTouch;
					mDragStartTime = RealTime.time + pressAndHoldDelay;
					mPressed = true;
				}


				// ADD TWEEN SCALE
				Destroy(tweenScale);
				// The previous scale tween is destroyed first so two never fight; this one grows
				// the plate from 1 to 2 over 0.3 s.
				tweenScale = gameObject.AddComponent<TweenScale>();
				tweenScale.from = new Vector3(1, 1, 1);
				tweenScale.to = new Vector3(2f, 2f, 2f);
				tweenScale.duration = 0.3f;
				EventDelegate.Add(tweenScale.onFinished, removeTweenScale);
				// Overshoot curve: at 60% of the time it reads 1.1, giving scale 1 + 1.1 × (2 − 1)
				// = 2.1 before settling at 2.
				tweenScale.animationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.6f, 1.1f, 1, 0), new Keyframe(1, 1));
				tweenScale.PlayForward();

				// ADD HEIGHT OFSET
				transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + heightOffset, transform.localPosition.z);



				// CALLBACK
				duringDrag(this.gameObject);
			}
			else if (mPressed && mTouch == UICamera.currentTouch)
			{
				// Reverses the lift added on press; a press without a matching release would leave
				// the offset applied.
				transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - heightOffset, transform.localPosition.z);
				mPressed = false;
				mTouch = null;
			}
		}
	}

	protected override void OnDragDropRelease(GameObject surface)
	{
		
		if (surface != null)
		{
			DragAndDropSurface ds = surface.GetComponent<DragAndDropSurface>();

			if (ds != null)
			{
				if (ds.transform.tag == Tags.Customer)
				{
					// A false result means the customer refused the plate, so it bounces back.
					if (ds.GetComponent<CharacterScript>().ReciveOrder(this.gameObject))
					{
						// FIRST TIME COOKING TUTORIAL
						if (GameManager.instance.levelNo == 2 && PlayerPrefs.GetInt("cookingtut", 0) == 0)
						{
							// Closes the tutorial panel only on level 2 the first time; the saved
							// flag stops it from reappearing.
							GameManager.instance.cookingTut5Panel.SetActive(false);
							PlayerPrefs.SetInt("cookingtut", 1);
						}
						
						// SFX - POP
						AudioSource.PlayClipAtPoint(GameManager.instance.popClip, Vector3.one);
					}
					else
					{


						returnToPostion();
					}
				}
				else
				{

					if (ds.transform.tag == Tags.TrashCan)
					{
						// DISABLE COLLIDER
						GetComponent<BoxCollider>().enabled = false;

						// SFX - TRASH
						AudioSource.PlayClipAtPoint(GameManager.instance.trashClip, Vector3.one);

						// ENABLE LAST USED HOLDER
						lastUsedPlateHolder.GetComponent<PlateHolderScript>().canUse = true;

						// The holder was marked usable just before, so a new plate can be placed
						// there.
						NGUITools.Destroy(gameObject);


					}
					else
					{

						returnToPostion();
					}

				}




			}
			else
			{
				returnToPostion();
			}


		}
		else
		{
			returnToPostion();
		}
	}


	public void returnToPostion()
	{

		// Every bounce-back reports an invalid move to the game manager.
		GameManager.instance.runInvalid();

		// A fresh tween is added on each call, and onCompleteWrong removes it afterwards.
		tweenPostion = gameObject.AddComponent<TweenPosition>();
		tweenPostion.worldSpace = true;
		// World-space positions let the plate return even if it and the holder have different
		// parents.
		tweenPostion.to = lastUsedPlateHolder.position;
		tweenPostion.from = transform.position;
		tweenPostion.duration = 0.5f;
		tweenPostion.animationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.6f, 1.1f, 1, 0), new Keyframe(1, 1));
	
		EventDelegate.Add(tweenPostion.onFinished, onCompleteWrong);
		tweenPostion.PlayForward();


		// SFX - CANT
		AudioSource.PlayClipAtPoint(GameManager.instance.invalidMovementClip, Vector3.one);
		
	}

	void onTrashScale()
	{
		Destroy(gameObject);
		GameManager.instance.trashCan.spriteName = "trash-close";
	}

	void onCompleteWrong()
	{
		// TWEEN SCALE BACK TO NORMAL
		tweenScale = gameObject.AddComponent<TweenScale>();
		// Starts from 2 because the press left the plate at double size.
		tweenScale.from = new Vector3(2, 2, 2);
		tweenScale.to = new Vector3(1f, 1f, 1f);
		tweenScale.duration = 0.3f;
		EventDelegate.Add(tweenScale.onFinished, removeTweenScale);
		tweenScale.animationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.6f, 1.1f, 1, 0), new Keyframe(1, 1));
		tweenScale.PlayForward();

		// ENABLE COLLIDER
		GetComponent<BoxCollider>().enabled = true;
	
		Destroy(tweenPostion);
	}

	public void onRecivedSomething()
	{
		
		Destroy(tweenScale);
		tweenScale = gameObject.AddComponent<TweenScale>();
		tweenScale.from = new Vector3(1, 1, 1);
		tweenScale.to = new Vector3(1.2f, 1.2f, 1.2f);
		tweenScale.duration = 0.3f;
		// Curve goes 0 → 1 → 0, so the plate pulses 1 → 1.2 → 1 and ends at normal size.
		tweenScale.animationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
		EventDelegate.Add(tweenScale.onFinished, removeTweenScale);
		tweenScale.PlayForward();


	}

	void removeTweenScale()
	{
		Destroy(tweenScale);
		// Runs after every scale tween, including the pulse, not only at the end of a drag.
		returningFromDrag(this.gameObject);
	}


}
