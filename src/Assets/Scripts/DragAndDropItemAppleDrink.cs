/*
 * Handles dragging and dropping the apple juice item. Picking it up plays a sound, and a drop on a
 * customer hands it over through ReciveOrder. A drop on nothing, on a surface without
 * DragAndDropSurface, or on a customer that refuses sends it back to AppleJuicePosition, where it
 * is destroyed. A drop on any other DragAndDropSurface destroys it at once.
 */
using UnityEngine;

public class DragAndDropItemAppleDrink : UIDragDropItem
{
    TweenPosition tweenPostion;

    protected override void OnPress(bool isPressed)
    {
        
        if (isPressed)
        {
            AudioSource.PlayClipAtPoint(GameManager.instance.pickUpClip, transform.position);    
        }
        base.OnPress(isPressed);
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        Debug.Log("on release called");

            if(surface != null){
            DragAndDropSurface srfcs = surface.GetComponent<DragAndDropSurface>();

            if (srfcs != null)
            {
                // Non-customer surfaces destroy the drink immediately, with no return tween, sound
                // or runInvalid call.
                if (srfcs.tag != Tags.Customer)
                {
                    NGUITools.Destroy(gameObject);
                    return;
                }

				if (surface.GetComponent<CharacterScript>().ReciveOrder(gameObject))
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

    private void onDestinationReached()
    {
        NGUITools.Destroy(gameObject);
    }

    public void returnToPostion()
    {
        // After runInvalid the drink flies back in world space for 0.2 seconds, and
        // onDestinationReached then destroys it, so a failed drop does not leave the drink in
        // place.
        GameManager.instance.runInvalid();
        tweenPostion = gameObject.AddComponent<TweenPosition>();
        tweenPostion.to = GameManager.instance.AppleJuicePosition.position;
        tweenPostion.from = transform.position;
        tweenPostion.duration = 0.2f;
        tweenPostion.worldSpace = true;
        EventDelegate.Add(tweenPostion.onFinished, onDestinationReached);
        tweenPostion.PlayForward();
        AudioSource.PlayClipAtPoint(GameManager.instance.invalidMovementClip, Vector3.one);
    }

    public void onTweenScale()
    {

        TweenScale tweenScale = gameObject.AddComponent<TweenScale>();
        tweenScale.from = new Vector3(0.2f, 0.2f, 0.2f);
        tweenScale.to = new Vector3(1f, 1f, 1f);
        tweenScale.duration = 0.5f;
        // Overshoot curve: at 60% of the time the factor is 1.1, so the scale passes about 0.2 ×
        // -0.1 + 1 × 1.1 = 1.08 before settling at 1.
        tweenScale.animationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.6f, 1.1f, 1f, 0f), new Keyframe(1f, 1f));
        tweenScale.PlayForward();
    }

    public void onTweenComplete()
    {
        Destroy(gameObject);
    }
}
