// Stand-in for NGUI 2's tweens: while enabled a tween moves its value from 'from' to 'to' over
// 'duration' seconds (backwards after Play(false)), then disables itself and sends callWhenFinished
// to eventReceiver. A small working replacement, not NGUI.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float mFactor;
	bool mForward = true;

	/// <summary>The tween's position, 0 at 'from' and 1 at 'to'.</summary>
	public float factor { get { return mFactor; } }

	void Update()
	{
		mFactor += (mForward ? 1 : -1) * (duration > 0 ? Time.deltaTime / duration : 1);
		mFactor = Mathf.Clamp01(mFactor);
		OnUpdate(mFactor);
		if (mForward ? mFactor >= 1 : mFactor <= 0)
		{
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void Play(bool forward)
	{
		mForward = forward;
		enabled = true;
	}

	/// <summary>Back to the start of the current direction.</summary>
	public void Reset()
	{
		mFactor = mForward ? 0 : 1;
		OnUpdate(mFactor);
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void OnUpdate(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void OnUpdate(float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }
}

public class TweenAlpha : UITweener
{
	public float from = 1, to = 1;
	protected override void OnUpdate(float factor)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.alpha = Mathf.Lerp(from, to, factor);
	}
}
