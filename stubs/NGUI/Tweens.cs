// Stand-in for the NGUI UI kit's tweens and event delegates (NGUI is not here). A newly added tween plays
// forward on unscaled time over its duration; style Once then ends, runs its onFinished list and disables
// itself; Loop and PingPong go on.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using Object = UnityEngine.Object;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	[SerializeField] float mFactor;
	[SerializeField] float mDirection = 1f;

	void Update()
	{
		float delta = RealTime.deltaTime;
		mFactor += duration > 0f ? mDirection * delta / duration : mDirection;
		bool finished = false;
		if (style == Style.Loop)
			mFactor -= (float)Math.Floor(mFactor);
		else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
		{
			mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
			mDirection = -mDirection;
		}
		else if (style == Style.Once && (mFactor >= 1f || mFactor <= 0f))
		{
			mFactor = mFactor >= 1f ? 1f : 0f;
			finished = true;
		}
		OnUpdate(animationCurve.Evaluate(mFactor));
		if (!finished) return;
		enabled = false;
		EventDelegate.Execute(onFinished);
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	public void Play(bool forward = true)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	public void ResetToBeginning()
	{
		mFactor = mDirection > 0f ? 0f : 1f;
		OnUpdate(animationCurve.Evaluate(mFactor));
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	public bool worldSpace;

	protected override void OnUpdate(float factor)
	{
		Vector3 value = from + (to - from) * factor;
		if (worldSpace) transform.position = value;
		else transform.localPosition = value;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;

	protected override void OnUpdate(float factor)
	{
		transform.localScale = from + (to - from) * factor;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	public float value = 1f;

	protected override void OnUpdate(float factor)
	{
		// This stub only stores value; NGUI's TweenAlpha also sets the alpha of the widget or
		// renderer it sits on.
		value = from + (to - from) * factor;
	}
}

// a call to a method, public or not, with parameters sized from it; one on an object that is gone does nothing
public class EventDelegate
{
	public delegate void Callback();

	public class Parameter
	{
		public object value;
	}

	readonly MonoBehaviour target;
	readonly MethodInfo method;
	readonly Callback callback;
	public Parameter[] parameters;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		this.target = target;
		for (Type t = target.GetType(); method == null && t != null; t = t.BaseType) method = t.GetMethod(methodName, flags);
		parameters = Array.ConvertAll(method.GetParameters(), p => new Parameter());
	}

	public EventDelegate(Callback call)
	{
		callback = call;
		parameters = new Parameter[0];
	}

	public void Execute()
	{
		if (callback != null)
		{
			if (!(callback.Target is Object) || (Object)callback.Target != null) callback();
			return;
		}
		if (target == null) return;
		try { method.Invoke(target, Array.ConvertAll(parameters, p => p.value)); }
		catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray()) d.Execute();
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		return Add(list, new EventDelegate(callback));
	}

	public static EventDelegate Add(List<EventDelegate> list, EventDelegate del)
	{
		// This stub appends even a delegate already in the list, whereas NGUI's Add returns the
		// existing equal one instead of adding a duplicate.
		list.Add(del);
		return del;
	}
}
