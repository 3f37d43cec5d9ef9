/*
 * Handles dropping an orange drink. A drop on a customer whose CharacterScript accepts it through
 * ReciveOrder plays the pop sound and leaves the object to that script. Every other outcome,
 * including a customer that refuses, flags an invalid move, tweens the drink back to the orange
 * juice slot over 0.2 seconds and destroys it on arrival.
 */
using UnityEngine;
using UnityEngine.UI;

public class DragAndDropItemOrangeDrink : UIDragDropItem
{

	private TweenPosition tweenPostion;
	protected override void OnDragDropRelease(GameObject surface)
	{
		if (surface != null)
		{
			DragAndDropSurface cs = surface.GetComponent<DragAndDropSurface>();
			
			if (cs != null)
			{
				if (cs.tag != Tags.Customer)
				{
					returnToPostion();
					return;
				}else{
					
							if(cs.GetComponent<CharacterScript>().ReciveOrder(this.gameObject)){
								AudioSource.PlayClipAtPoint(GameManager.instance.popClip, Vector3.one);
								return;
							}
				}
			}
			// A customer that refuses the order falls through to here as well, since only
			// acceptance returns early.
			returnToPostion();
		}else{
			returnToPostion();
		}
	}

	
	private void onDestinationReached(){
		
		NGUITools.Destroy(this.gameObject);
	}
	public void returnToPostion(){
		
		GameManager.instance.runInvalid();

		tweenPostion = this.gameObject.AddComponent<TweenPosition>();
		tweenPostion.to = GameManager.instance.OrangeJuicePosition.position;
		tweenPostion.from = this.transform.position;
		tweenPostion.duration = .2f;
		// `to` and `from` both come from Transform.position, so the tween must run in world space
		// to match them.
		tweenPostion.worldSpace = true;
		EventDelegate.Add (tweenPostion.onFinished,new EventDelegate.Callback(onDestinationReached));
		tweenPostion.PlayForward ();

		AudioSource.PlayClipAtPoint(GameManager.instance.invalidMovementClip, Vector3.one);

		
	}

	public void onTweenScale(){
		TweenScale tweenScale = this.gameObject.AddComponent<TweenScale>();
		tweenScale.from = new Vector3 (.2f, .2f, .2f);
		tweenScale.to = new Vector3 (1f, 1f, 1f);
		tweenScale.duration = 0.5f;
		tweenScale.animationCurve = new AnimationCurve (new Keyframe (0, 0), new Keyframe (0.6f, 1.1f,1f,0), new Keyframe (1, 1));
		tweenScale.PlayForward ();
	}
	public void onTweenComplete(){
		Destroy(this.gameObject);
	}
}
