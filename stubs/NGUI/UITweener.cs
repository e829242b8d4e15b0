// Stand-in for NGUI's UITweener: while enabled, plays its tween from start to end over `duration` seconds of game time, then disables itself.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	float mFactor;

	// Back to the start: the next frames play the whole tween again.
	public void ResetToBeginning()
	{
		mFactor = 0f;
		OnUpdate(0f);
	}

	void Update()
	{
		mFactor = duration > 0f ? Mathf.Clamp01(mFactor + Time.deltaTime / duration) : 1f;
		OnUpdate(mFactor);
		if (mFactor >= 1f) enabled = false;
	}

	// Applies the tween at factor 0 (from) .. 1 (to).
	protected abstract void OnUpdate(float factor);
}
