/*
 * Handles fruit toppings dragged onto a pancake, along with the juice tags that use this script.
 * Start and the drop both choose by level band (1–10, 11–20, 21–30): Start picks the sprite the
 * tray item shows, and the drop picks which of extra, extra1 or extra2 is spawned. A topping
 * dropped on a pancake with no topping yet becomes a child prefab, is recorded in
 * PanCakeScript.items by its sprite name and pulses the pancake. A topping dropped elsewhere is
 * destroyed, while juices go to a customer through ReciveOrder.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DragAndDropItemPanCakeExtras : UIDragDropItem
{
	public GameObject extra;
	public GameObject extra1;
	public GameObject extra2;
	private TweenPosition tweenPostion;
	void Start ()
	{
        // A levelNo outside 1–30 leaves the sprite as it was set in the scene.
        if(GameManager.instance.levelNo>0 && GameManager.instance.levelNo<11){
            if(this.tag==Tags.StrawberryExtra){
                this.GetComponent<UISprite>().spriteName = "pancake-strawberry";
            }else if(this.tag==Tags.BlueberryExtra){
                                this.GetComponent<UISprite>().spriteName = "pancake-blueberry";
            }else if(this.tag==Tags.PineappleExtra){
                                this.GetComponent<UISprite>().spriteName = "pancake-pineapple";
            }
        }else if(GameManager.instance.levelNo>10 && GameManager.instance.levelNo<21){
            if(this.tag==Tags.StrawberryExtra){
                this.GetComponent<UISprite>().spriteName = "pancake-applelayer";
            }else if(this.tag==Tags.BlueberryExtra){
                                this.GetComponent<UISprite>().spriteName = "pancake-kiwilayer";
            }else if(this.tag==Tags.PineappleExtra){
                                this.GetComponent<UISprite>().spriteName = "pancake-cherrylayer";
            }
        }else if(GameManager.instance.levelNo>20 && GameManager.instance.levelNo<31){
            if(this.tag==Tags.StrawberryExtra){
                this.GetComponent<UISprite>().spriteName = "pancake-cherry-creamlayer";
            }else if(this.tag==Tags.BlueberryExtra){
                                this.GetComponent<UISprite>().spriteName = "pancake-icecream";
            }else if(this.tag==Tags.PineappleExtra){
                                this.GetComponent<UISprite>().spriteName = "pancake-orangelayer";
            }
        }
	}
	protected override void OnPress(bool isPressed){
		if(isPressed){
			AudioSource.PlayClipAtPoint(GameManager.instance.pickUpClip, this.transform.position);
		}
		// The pickup sound is the only addition; the base press handling still runs.
		base.OnPress(isPressed);
	}
	protected override void OnDragDropRelease(GameObject surface)
	{
		if (surface != null)
		{
			DragAndDropSurface cs = surface.GetComponent<DragAndDropSurface>();
			
			if (cs != null)
			{
				// Apple and orange juice tags take the customer branch below; every other tag is
				// handled as a topping.
				if (tag != Tags.AppleJuice && tag != Tags.OrangeJuice)
				{
					if (cs.tag != Tags.PanCake)
					{
						Debug.Log ("Not Pancake");
						NGUITools.Destroy(this.gameObject);
						return;
					}else{
						
						
						
						// The pop clip plays for each child visited, so it sounds once per child
						// up to the first one whose tag contains "pancake".
						foreach (Transform child in cs.transform)
						{
							
							AudioSource.PlayClipAtPoint(GameManager.instance.popClip, Vector3.one);
							// A child whose tag contains "pancake" blocks the drop and sends the
							// topping back.
							if(child.gameObject.tag.Contains("pancake")){
								returnToPostion();
								return;
							}
						}
						
							AudioSource.PlayClipAtPoint(GameManager.instance.pickUpClip, this.transform.position);
						GameObject extraTopping = null;
						
						// levelNo must fall in 1–30 here, because extraTopping is dereferenced
						// next and stays null outside those bands.
						if(GameManager.instance.levelNo>0 && GameManager.instance.levelNo<11){
							extraTopping = NGUITools.AddChild(cs.gameObject, extra);
						}else if(GameManager.instance.levelNo>10 && GameManager.instance.levelNo<21){
							extraTopping = NGUITools.AddChild(cs.gameObject, extra1);
						}else if(GameManager.instance.levelNo>20 && GameManager.instance.levelNo<31){
							extraTopping = NGUITools.AddChild(cs.gameObject, extra2);
						}
						// The pancake records the spawned prefab's sprite name, not this item's
						// tag.
						cs.GetComponent<PanCakeScript>().items.Add(extraTopping.GetComponent<UISprite>().spriteName);
						extraTopping.transform.localScale = cs.transform.localScale;
						Transform t = extraTopping.transform;
						t.localPosition = new Vector3(0f, 0f, 0f);
						cs.GetComponent<DragAndDropItemPanCake>().onRecivedSomething();
						// On level 2, once the cooking tutorial is done (cookingtut 1) and the
						// pancake tutorial is not (pancaketut 0), placing a topping swaps tutorial
						// panel 3 for panel 4.
						if (GameManager.instance.levelNo == 2) {
							if (PlayerPrefs.GetInt ("cookingtut", 0) == 1) 
							{
								if (PlayerPrefs.GetInt ("pancaketut", 0) == 0) {
									GameManager.instance.pancakeTut3Panel.SetActive (false);
									GameManager.instance.pancakeTut4Panel.SetActive (true);
								}
							
							}
						}
						NGUITools.Destroy(this.gameObject);
						return;
					}
				}else{
					
					if(cs.tag != Tags.Customer){
						NGUITools.Destroy(this.gameObject);
						return;
					}else{
						if(cs.GetComponent<CharacterScript>().ReciveOrder(this.gameObject)){
							return;
						}
					}
					// Reached only when the customer's ReciveOrder returns false.
					returnToPostion();
				}
				
			}
			else
			{
				returnToPostion();
			}
		}	
		// Runs for the paths that did not return above: no surface, a surface without
		// DragAndDropSurface, or a refused juice. When there is no surface, no return tween is
		// started.
		base.OnDragDropRelease(surface);
			
	}

	private void onDestinationReached()
	{
		NGUITools.Destroy(this.gameObject);
	}
	private void returnToPostion(){

		
		GameManager.instance.runInvalid();
		tweenPostion = this.gameObject.AddComponent<TweenPosition>();
		// Only the three fruit tags set a target; juice tags leave `to` as the component had it.
		if(this.transform.tag == Tags.StrawberryExtra){
			tweenPostion.to = GameManager.instance.strawberryPostion.localPosition;
		}else if(this.transform.tag == Tags.BlueberryExtra){
				tweenPostion.to = GameManager.instance.blueberryPostion.localPosition;
		}else if(this.transform.tag == Tags.PineappleExtra){
				tweenPostion.to = GameManager.instance.pineApplePostion.localPosition;
		}

		tweenPostion.from = this.transform.localPosition;
		tweenPostion.duration = .2f;
		tweenPostion.worldSpace = false;
		
		// The item is destroyed when the 0.2 second tween arrives, so a sent-back topping is not
		// reused.
		EventDelegate.Add (tweenPostion.onFinished,new EventDelegate.Callback(onDestinationReached));
			AudioSource.PlayClipAtPoint(GameManager.instance.invalidMovementClip, Vector3.one);
		tweenPostion.PlayForward ();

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
