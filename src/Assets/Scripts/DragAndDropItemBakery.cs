/*
 * Handles dragging and dropping a bakery item served to customers. Pressing plays a pickup sound
 * and nudges the drag, and a drop on a customer that accepts it through ReciveOrder completes the
 * hand-over. Every other drop tweens the item to a fixed local spot, then shrinks it from double
 * size. When the shrink ends, the item is destroyed.
 */
using UnityEngine;

public class DragAndDropItemBakery : UIDragDropItem
{
    TweenPosition tweenPostion;
    TweenScale tweenScale;

    protected override void OnPress(bool isPressed)
    {

        if (isPressed)
        {
            AudioSource.PlayClipAtPoint(GameManager.instance.pickUpClip, transform.position);
            // Sends a one-unit drag move at press time, before base.OnPress runs.
            OnDragDropMove(new Vector2(1, 1));
        }
        base.OnPress(isPressed);
    }

    void Update()
    {
        
    }

    protected override void OnDragDropRelease(GameObject surface)
    {

        if (surface != null)
        {
            DragAndDropSurface srfcs = surface.GetComponent<DragAndDropSurface>();

            if (srfcs != null)
            {
                // Unlike the juice, a non-customer surface sends the item back instead of
                // destroying it on the spot.
                if (srfcs.tag != Tags.Customer)
                {
                    returnToPostion();
                    return;
                }

                if (srfcs.GetComponent<CharacterScript>().ReciveOrder(gameObject))
                {
                    AudioSource.PlayClipAtPoint(GameManager.instance.popClip, Vector3.one);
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
        else
        {
            returnToPostion();
        }
    }

    private void returnToPostion()
    {        
        GameManager.instance.runInvalid();
        tweenPostion = gameObject.AddComponent<TweenPosition>();
        // The return target is fixed local coordinates, not read from any scene object, and the
        // tween runs in local space to match.
        tweenPostion.to = new Vector3(-36.3f, -145.4f, 0);
        tweenPostion.from = transform.localPosition;
        tweenPostion.duration = 0.2f;
        tweenPostion.worldSpace = false;
        EventDelegate.Add(tweenPostion.onFinished, onCompleteWrong);
        AudioSource.PlayClipAtPoint(GameManager.instance.invalidMovementClip, Vector3.one);
        tweenPostion.PlayForward();

    }

    /// <summary>
    /// Chained from the position tween: scales from 2 to 1 over 0.3 seconds with the overshoot
    /// curve and removes the finished position tween; when the scale ends, removeTweenScale
    /// destroys the whole item, not only the tween.
    /// </summary>
    private void onCompleteWrong()
    {
        tweenScale = gameObject.AddComponent<TweenScale>();
        tweenScale.from = new Vector3(2f, 2f, 2f);
        tweenScale.to = new Vector3(1f, 1f, 1f);
        tweenScale.duration = 0.3f;
        EventDelegate.Add(tweenScale.onFinished,  removeTweenScale);
        tweenScale.animationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.6f, 1.1f, 1f, 0f), new Keyframe(1f, 1f));
        tweenScale.PlayForward();
        Destroy(tweenPostion);
    }

    private void removeTweenScale(){
		Destroy(gameObject);    
    }
}
