/*
 * Handles dragging bacon and other sandwich extras, branching on the object's tag. Bacon behaves
 * like the cooked egg: it waits for its CookedScript, stops the timer on drag start, can be
 * trashed and returns to lastUsedPan without being removed. Other tags use the base press and
 * drag, can only go on a plate, and after a failed drop fly to the sandwich position and are
 * destroyed once scaled down. A successful plate drop builds the extra prefab on the plate,
 * notifies the plate and records the new child's sprite name.
 */
using UnityEngine;

public class DragAndDropItemCookedExtras : UIDragDropItem
{
    public CookedScript cookedScript;
    public CookingPanScript lastUsedPan;
    public GameObject extra;

    TweenPosition tweenPostion;
    TweenScale tweenScale;

    // Use this for initialization
    void Start()
    {
        
    }

    /// <summary>
    /// For bacon the base press is replaced by the same code as the cooked egg: ignored until
    /// ready, lifted by heightOffset and grown to double size; other tags get the base press only.
    /// </summary>
    protected override void OnPress(bool isPressed)
    {
        if (tag == Tags.Bacon)
        {
            if (!cookedScript.isReady)
                return;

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
        else
        {
            base.OnPress(isPressed);
        }
    }

    protected override void OnDragStart()
    {

        // Only bacon has a cook timer to wait for and stop; other extras go straight to the base
        // drag start.
        if (tag == Tags.Bacon)
        {
            if (!cookedScript.isReady)
                return;

            if (cookedScript.isReady && cookedScript.isBurn)
            {
                GameManager.instance.trashCan.spriteName = "trash-open";
            }
            else if (cookedScript.isReady && !cookedScript.isBurn)
            {
            }

            cookedScript.StopCooking();
        }

        base.OnDragStart();
    }


    protected override void OnDragDropRelease(GameObject surface)
    {
        if (surface != null)
        {
            DragAndDropSurface srfcs = surface.GetComponent<DragAndDropSurface>();

			if (srfcs != null)
            {

                // Trash and burn checks apply only to bacon; any other extra dropped on the trash
                // can fails the plate test below and is sent back.
                if (tag == Tags.Bacon)
                {
                    if (srfcs.tag == Tags.TrashCan)
                    {
                        AudioSource.PlayClipAtPoint(GameManager.instance.trashClip, Vector3.one);

                        tweenScale = gameObject.AddComponent<TweenScale>();
                        tweenScale.from = new Vector3(1f, 1f, 1f);
                        tweenScale.to = new Vector3(0.2f, 0.2f, 1f);
                        tweenScale.duration = 0.2f;
                        EventDelegate.Add(tweenScale.onFinished, onTrashScale);
                        tweenScale.PlayForward();
                        return;
                    }

                    if (cookedScript.isBurn)
                    {
                        returnToPostion();
                        return;
                    }
                }
                if (srfcs.tag != Tags.Plate)
                {
                    returnToPostion();
                    return;
                }

                // One extra per plate: a child whose name contains "Sandwich" or "Extra" rejects
                // the drop, while the egg script checks only for "Egg".
                for (int i = 0; i < srfcs.transform.childCount; i++)
                {
                    if (srfcs.transform.GetChild(i).name.Contains("Sandwich") || srfcs.transform.GetChild(i).name.Contains("Extra"))
                    {
                        returnToPostion();
                        base.OnDragDropRelease(surface);
                        return;
                    }
                }

                AudioSource.PlayClipAtPoint(GameManager.instance.popClip, Vector3.one);

                GameObject go = NGUITools.AddChild(srfcs.gameObject, extra);
                go.transform.localScale = srfcs.transform.localScale;

                Transform child = go.transform;

                // Bacon frees its pan; both kinds get a fixed spot on the plate at y 9, bacon at x
                // -22.7 and other extras at x -26.2.
                if (tag == Tags.Bacon)
                {
                    lastUsedPan.isEmpty = true;
					child.localPosition = new Vector3(-22.7f, 9, 0);
                    child.localScale = new Vector3(1, 1, 1);
                    
                } else {
                    child.localPosition = new Vector3(-26.2f, 9, 0);
                    child.localScale = new Vector3(1, 1, 1);
                }
				srfcs.GetComponent<DragAndDropItemPlate>().onRecivedSomething();
                // Stores the new child's sprite name rather than a tag, unlike the egg script.
                srfcs.GetComponent<PlateScript>().items.Add(go.GetComponent<UISprite>().spriteName);
                // The child ends at scale 1 whatever value was copied from the plate above.
                child.localScale = new Vector3(1, 1, 1);

                // On surfaces marked rotatePlacedObject the extra is turned to face the normal of
                // the last UI hit, then tilted 90 degrees about x.
                if (srfcs.rotatePlacedObject)
                    child.rotation = Quaternion.LookRotation(UICamera.lastHit.normal) * Quaternion.Euler(90f, 0f, 0f);

                // this statement is needed for hot tutorial
                if (GameManager.instance.levelNo == 2 && PlayerPrefs.GetInt("cookingtut", 0) == 0)
                {
                    // Advances the level 2 tutorial from panel 4 to panel 5 while the "cookingtut"
                    // preference is still 0.
                    GameManager.instance.cookingTut4Panel.SetActive(false);
                    GameManager.instance.cookingTut5Panel.SetActive(true);
                }
                Destroy(gameObject);
                return;
            }
            else
            {
                returnToPostion();
            }
        }

        // As in the egg script, a null surface gets only the base release.
        base.OnDragDropRelease(surface);
    }

    /// <summary>
    /// Pop-in from 0.2 to 1 over 0.5 seconds; the tween is held in a local variable and no finish
    /// callback removes it.
    /// </summary>
    public void onTweenScale()
    {

        TweenScale tweenScale = gameObject.AddComponent<TweenScale>();
        tweenScale.from = new Vector3(0.2f, 0.2f, 0.2f);
        tweenScale.to = new Vector3(1f, 1f, 1f);
        tweenScale.duration = 0.5f;
        tweenScale.animationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.6f, 1.1f, 1f, 0f), new Keyframe(1f, 1f));
        tweenScale.PlayForward();

    }

    private void onDestinationReached()
    {
        NGUITools.Destroy(gameObject);
    }

    /// <summary>
    /// Bacon moves in world space to its pan, and a Sandwich-tagged item moves in local space to
    /// sandwichPosition's local position; from is read in the same space so the tween starts where
    /// the item is.
    /// </summary>
    private void returnToPostion()
    {

        GameManager.instance.runInvalid();
        Debug.Log(name + "returning");
        tweenPostion = gameObject.AddComponent<TweenPosition>();
        tweenPostion.worldSpace = transform.tag == Tags.Bacon;
        if (transform.tag == Tags.Sandwich)
            tweenPostion.to = GameManager.instance.sandwichPosition.localPosition;
        else if (transform.tag == Tags.Bacon)
            tweenPostion.to = lastUsedPan.transform.position;
        tweenPostion.from = tweenPostion.worldSpace ? transform.position : transform.localPosition;
        tweenPostion.duration = 0.5f;
        tweenPostion.animationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.6f, 1.1f, 1f, 0f), new Keyframe(1f, 1f));
        EventDelegate.Add(tweenPostion.onFinished, onCompleteWrong);
        AudioSource.PlayClipAtPoint(GameManager.instance.invalidMovementClip, Vector3.one);
        tweenPostion.PlayForward();

    }

    /// <summary>
    /// Scales back from 2 to 1 and re-enables the collider; unlike the egg script, the position
    /// tween stays on the object.
    /// </summary>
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

    }

    /// <summary>
    /// Decides how a return or press scale ends: bacon keeps the object and drops the tween, while
    /// any other extra is destroyed, so a failed sandwich drop removes the dragged object.
    /// </summary>
    private void removeTweenScale()
    {
        if (tag == Tags.Bacon)
        {
            Destroy(tweenScale);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Trash end for bacon: frees the pan, destroys the object and closes the trash lid.
    /// </summary>
    private void onTrashScale()
    {
        lastUsedPan.isEmpty = true;
        Destroy(gameObject);
        GameManager.instance.trashCan.spriteName = "trash-close";
    }

    public void onTweenComplete()
    {
        Destroy(gameObject);
    }
}
