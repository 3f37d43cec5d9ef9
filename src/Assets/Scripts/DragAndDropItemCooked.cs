/*
 * Handles dragging a cooked egg out of a pan. Pickup is blocked until its CookedScript reports the
 * egg ready, and starting a drag stops the cook timer. A drop on the trash can shrinks and
 * destroys the egg. A fried egg dropped on a plate with no egg builds the extra prefab there,
 * records it in the plate's items and frees the pan, while other drops tween it back to
 * lastUsedPan. The trash, plate and return paths all read lastUsedPan, so it must be set before
 * the egg is dropped.
 */
using UnityEngine;

public class DragAndDropItemCooked : UIDragDropItem
{
    public CookedScript cookedScript;
    public CookingPanScript lastUsedPan;
    public GameObject extra;

    TweenPosition tweenposition;
    TweenScale tweenScale;
    /// <summary>
    /// Replaces the base press handler entirely: nothing happens until the egg is ready, and the
    /// base bookkeeping (mTouch, mDragStartTime from pressAndHoldDelay, mPressed) is repeated here.
    /// </summary>
    protected override void OnPress(bool isPressed)
    {
        if (!cookedScript.isReady)
            return;

        // Lifts the egg by heightOffset on press and lowers it by the same amount on release, so a
        // press and release pair leaves the height unchanged; the shift runs before the
        // interactable check.
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + (isPressed ? heightOffset : -heightOffset), transform.localPosition.z);

        Debug.Log("OnPress");
        if (!interactable || UICamera.currentTouchID == -2 || UICamera.currentTouchID == -3) return;

        if (isPressed)
        {
            if (!mPressed)
            {
                mTouch = UICamera.currentTouch;
                mDragStartTime = RealTime.time + pressAndHoldDelay;
                mPressed = true;
            }


            // Grows to double size unless the scale is already exactly 2, destroying any earlier
            // scale tween first so two do not run at once; with the overshoot curve the scale
            // peaks near 1 × -0.1 + 2 × 1.1 = 2.1 at 60% of the 0.3 seconds.
            if (transform.localScale != new Vector3(2f, 2f, 2f))
            {
                Destroy(tweenScale);
                tweenScale = gameObject.AddComponent<TweenScale>();
                tweenScale.from = new Vector3(1f, 1f, 1f);
                tweenScale.to = new Vector3(2f, 2f, 2f);
                tweenScale.duration = 0.3f;
                EventDelegate.Add(tweenScale.onFinished, removeTweenScale);
                tweenScale.animationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.6f, 1.1f, 1f, 0f), new Keyframe(1f, 1f));
                tweenScale.PlayForward();
            }
        }
        else if (mPressed && mTouch == UICamera.currentTouch)
        {
            mPressed = false;
            mTouch = null;
        }

    }
    protected override void OnDragStart()
    {
        if (!cookedScript.isReady)
            return;

        // A burnt egg opens the trash lid; returnToPostion and onTrashScale close it again.
        if (cookedScript.isReady && cookedScript.isBurn)
        {
            GameManager.instance.trashCan.spriteName = "trash-open";
        }
        else if (cookedScript.isReady && !cookedScript.isBurn)
        {
        }

        // Stopping the timer here keeps the egg from burning or being auto-trashed while held.
        cookedScript.StopCooking();

        base.OnDragStart();
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        if (surface != null)
        {
            DragAndDropSurface srfcs = surface.GetComponent<DragAndDropSurface>();

            if (srfcs != null)
            {
                if (srfcs.tag == Tags.TrashCan)
                {                    
                    AudioSource.PlayClipAtPoint(GameManager.instance.trashClip, Vector3.one);

                    // Trash drop: shrink to 0.2 over 0.2 seconds, then onTrashScale frees the pan
                    // and destroys the egg.
                    tweenScale = gameObject.AddComponent<TweenScale>();
                    tweenScale.from = new Vector3(1f, 1f, 1f);
                    tweenScale.to = new Vector3(0.2f, 0.2f, 1f);
                    tweenScale.duration = 0.2f;
                    EventDelegate.Add(tweenScale.onFinished, onTrashScale);
                    tweenScale.PlayForward();
                    return;
                }

                if (srfcs.tag != Tags.Plate)
                {
                    Debug.Log("Not Plate");
                    returnToPostion();
                    return;
                }

                // Only a fried, unburnt egg may go on a plate; a burnt one can only be trashed.
                if (cookedScript.isBurn)
                {
                    returnToPostion();
                    return;
                }

                // One egg per plate: any child whose name contains "Egg" rejects the drop.
                for (int i = 0; i < srfcs.transform.childCount; i++)
                {
                    if (srfcs.transform.GetChild(i).name.Contains("Egg"))
                    {
                        returnToPostion();
                        base.OnDragDropRelease(surface);
                        return;
                    }
                }

                // The plate gets a new child built from the extra prefab, and this dragged object
                // is destroyed at the end.
                GameObject go = NGUITools.AddChild(srfcs.gameObject, extra);
                go.transform.localScale = srfcs.transform.localScale;
                Transform child = go.transform;

                AudioSource.PlayClipAtPoint(GameManager.instance.popClip, Vector3.one);

                // this statement is needed for hot tutorial
                if (GameManager.instance.levelNo == 2 && PlayerPrefs.GetInt("cookingtut", 0) == 0)
                {
                    GameManager.instance.cookingTut3Panel.SetActive(false);
                    GameManager.instance.cookingTut4Panel.SetActive(true);
                }

                // Records this object's tag in the plate's items, whereas the extras script
                // records the new child's sprite name.
                surface.GetComponent<PlateScript>().items.Add(gameObject.tag);
                lastUsedPan.isEmpty = true;
                // The collider is turned off so the egg cannot be grabbed again before Unity
                // destroys it at the end of the frame.
                GetComponent<BoxCollider>().enabled = false;
                srfcs.GetComponent<DragAndDropItemPlate>().onRecivedSomething();
                child.localPosition = new Vector3(9F, 17F, 0F);
                NGUITools.Destroy(gameObject);                
                return;
            }
            else
            {
                returnToPostion();
            }
        }
        // A null surface skips every branch and only runs the base release, with no return tween.
        base.OnDragDropRelease(surface);
    }

    public void onTweenScale()
    {

        tweenScale = gameObject.AddComponent<TweenScale>();
        tweenScale.from = new Vector3(0.2f, 0.2f, 0.2f);
        tweenScale.to = new Vector3(1f, 1f, 1f);
        tweenScale.duration = 0.5f;
        EventDelegate.Add(tweenScale.onFinished, removeTweenScale);
        tweenScale.animationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.6f, 1.1f, 1f, 0f), new Keyframe(1f, 1f));
        tweenScale.PlayForward();

    }

    /// <summary>
    /// Flies back to the pan's world position over 0.5 seconds; onCompleteWrong then scales it from
    /// 2 to 1, re-enables the collider and removes this tween. The trash lid is closed in case the
    /// drag opened it.
    /// </summary>
    private void returnToPostion()
    {
        Debug.Log(name + "returning");
        tweenposition = gameObject.AddComponent<TweenPosition>();
        tweenposition.worldSpace = true;
        tweenposition.to = lastUsedPan.transform.position;
        tweenposition.from = transform.position;
        tweenposition.duration = 0.5f;
        tweenposition.animationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.6f, 1.1f, 1f, 0f), new Keyframe(1f, 1f));
        EventDelegate.Add(tweenposition.onFinished, onCompleteWrong);
        tweenposition.PlayForward();
        AudioSource.PlayClipAtPoint(GameManager.instance.invalidMovementClip, Vector3.one);
        GameManager.instance.trashCan.spriteName = "trash-close";
    }

    /// <summary>
    /// Removes only the tween component, so the egg stays in the scene after the press and return
    /// animations.
    /// </summary>
    private void removeTweenScale()
    {
        Destroy(tweenScale);
    }

    private void onTrashScale(){
        lastUsedPan.isEmpty = true;
        Destroy(gameObject);
        GameManager.instance.trashCan.spriteName = "trash-close";
    }

    private void onCompleteWrong()
    {
        tweenScale = gameObject.AddComponent<TweenScale>();
        tweenScale.from = new Vector3(2f, 2f, 2f);
        tweenScale.to = new Vector3(1f, 1f, 1f);
        tweenScale.duration = 0.3f;
        EventDelegate.Add(tweenScale.onFinished, removeTweenScale);
        tweenScale.animationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.6f, 1.1f, 1f, 0f), new Keyframe(1f, 1f));
        tweenScale.PlayForward();
        GetComponent<BoxCollider>().enabled = true;
        Destroy(tweenposition);
    }
}
