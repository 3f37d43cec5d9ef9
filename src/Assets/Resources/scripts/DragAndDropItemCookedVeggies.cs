/*
 * Handles dropping a cooked vegetable onto a plate. A drop on a plate that holds no vegetable yet
 * spawns the `extra` prefab under the plate, records this item's tag in the plate's PlateScript
 * and destroys the dragged item. Any other drop goes through returnToPostion, which flags the move
 * as invalid and tweens the item back toward its tray slot. That return chains onCompleteWrong and
 * then removeTweenScale, so a rejected item is also destroyed once its animations end.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DragAndDropItemCookedVeggies : UIDragDropItem
{
	public GameObject extra;

	private TweenPosition tweenPostion;
	private TweenScale tweenScale;

	protected override void OnDragDropRelease(GameObject surface)
	{
		if (surface != null)
		{
			
			
			
			DragAndDropSurface cs = surface.GetComponent<DragAndDropSurface>();
			
			if (cs != null)
			{
				if (cs.tag != Tags.Plate)
				{
					returnToPostion();
					return;
				}else{
					// A plate child whose name contains "Veggie" blocks the drop, so each plate
					// takes at most one vegetable.
					for (int i=0; i<cs.transform.childCount; i++) {
						if(cs.transform.GetChild(i).name.Contains("Veggie")){
							returnToPostion();
							return;
						}
					}


					GameObject extraVeggie = NGUITools.AddChild(cs.gameObject, extra);
					// Copying the plate's local scale keeps the spawned vegetable sized like the
					// plate it sits on.
					extraVeggie.transform.localScale = cs.transform.localScale;
					AudioSource.PlayClipAtPoint(GameManager.instance.popClip, Vector3.one);
					Transform t = extraVeggie.transform;
					t.localPosition = new Vector3(.99f, -5, 0f);
					cs.GetComponent<DragAndDropItemPlate>().onRecivedSomething();
					cs.GetComponent<PlateScript>().items.Add(transform.tag);
					NGUITools.Destroy(this.gameObject);
					return;
				}
			}
			returnToPostion();
		}else{
			returnToPostion();
		}
			
	}

	private void onDestinationReached()
	{
		NGUITools.Destroy(this.gameObject);
	}

	public void onTweenScale(){
		TweenScale tweenScale = this.gameObject.AddComponent<TweenScale>();
		tweenScale.from = new Vector3 (0.2f, 0.2f, 0.2f);
		tweenScale.to = new Vector3 (1f, 1f, 1f);
		tweenScale.duration = 0.5f;
		tweenScale.animationCurve = new AnimationCurve (new Keyframe (0, 0), new Keyframe (0.6f, 1.1f,1f,0), new Keyframe (1, 1));
		tweenScale.PlayForward ();
	}
	void returnToPostion(){

		GameManager.instance.runInvalid();
		Debug.Log(this.name+"returning");
		
		

		tweenPostion = this.gameObject.AddComponent<TweenPosition>();
		tweenPostion.worldSpace = false;
		
		// Only the Tomato, Brocolli and Potato tags pick a target slot; any other tag leaves `to`
		// as the component had it.
		if(this.transform.tag == Tags.Tomato){
			tweenPostion.to = GameManager.instance.tomatoPosition.localPosition;
		}else if(this.transform.tag == Tags.Brocolli){
			tweenPostion.to = GameManager.instance.brocoliPosition.localPosition;
		}else if(this.transform.tag == Tags.Potato){
			tweenPostion.to = GameManager.instance.potatoPosition.localPosition;
		}

		tweenPostion.from = this.transform.localPosition;
		tweenPostion.duration = .5f;
		// The middle key reaches 1.1 at 60% of the time, so the item passes its slot by a tenth of
		// the distance before settling.
		tweenPostion.animationCurve = new AnimationCurve (new Keyframe (0, 0), new Keyframe (0.6f, 1.1f,1f,0), new Keyframe (1, 1));
		EventDelegate.Add (tweenPostion.onFinished,new EventDelegate.Callback(onCompleteWrong));
		tweenPostion.PlayForward ();
	
		AudioSource.PlayClipAtPoint(GameManager.instance.invalidMovementClip, Vector3.one);
	}

	void onCompleteWrong(){
		tweenScale = this.gameObject.AddComponent<TweenScale>();
		// With the same overshoot curve, the scale at 60% is 2 + (1 − 2) × 1.1 = 0.9 before it
		// eases back to 1.
		tweenScale.from = new Vector3(2f,2f,2f);
		tweenScale.to = new Vector3(1f,1f,1f);
		tweenScale.duration = 0.3f;
		EventDelegate.Add (tweenScale.onFinished,new EventDelegate.Callback(removeTweenScale));
		tweenScale.animationCurve = new AnimationCurve (new Keyframe (0, 0), new Keyframe (0.6f, 1.1f,1f,0), new Keyframe (1, 1));
		tweenScale.PlayForward ();
	}

	void removeTweenScale(){
		Destroy(this.gameObject);
	}


	public void onTweenComplete(){
		Destroy(this.gameObject);
	}
}
