// Stand-in for NGUI's UITweener: plays a value from `from` to `to` over duration (after delay) in its Update, then disables itself and runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour {

	public enum Style {
		Once,
		Loop,
		PingPong,
	}

	// The tweener whose onFinished is running.
	public static UITweener current;

	public Style style = Style.Once;
	public float delay = 0f;
	public float duration = 1f;
	// Real time (Time.unscaledDeltaTime) unless turned off.
	public bool ignoreTimeScale = true;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool mStarted = false;
	float mStartTime = 0f;
	float mDuration = 0f;
	float mAmountPerDelta = 1000f;
	float mFactor = 0f;

	public float amountPerDelta {
		get {
			if (duration == 0f) {
				return 1000f;
			}
			if (mDuration != duration) {
				mDuration = duration;
				mAmountPerDelta = Mathf.Abs(1f / duration) * Mathf.Sign(mAmountPerDelta);
			}
			return mAmountPerDelta;
		}
	}

	protected virtual void Start() {
		DoUpdate();
	}

	protected virtual void Update() {
		DoUpdate();
	}

	protected virtual void OnDisable() {
		mStarted = false;
	}

	protected void DoUpdate() {
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		float time = ignoreTimeScale ? Time.unscaledTime : Time.time;

		if (!mStarted) {
			delta = 0f;
			mStarted = true;
			mStartTime = time + delay;
		}
		if (time < mStartTime) {
			return;
		}

		mFactor += (duration == 0f) ? 1f : amountPerDelta * delta;

		if (style == Style.Loop) {
			if (mFactor > 1f) {
				mFactor -= Mathf.Floor(mFactor);
			}
		} else if (style == Style.PingPong) {
			if (mFactor > 1f) {
				mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
				mAmountPerDelta = -mAmountPerDelta;
			} else if (mFactor < 0f) {
				mFactor = -mFactor;
				mFactor -= Mathf.Floor(mFactor);
				mAmountPerDelta = -mAmountPerDelta;
			}
		}

		if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f)) {
			// Finished: apply the end value, disable, then run the callbacks (which may start the tween again).
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			if (current != this) {
				UITweener before = current;
				current = this;
				List<EventDelegate> list = onFinished;
				onFinished = new List<EventDelegate>();
				EventDelegate.Execute(list);
				// Keep the callbacks that are not one-shot, after any added while they ran.
				for (int i = 0; i < list.Count; ++i) {
					EventDelegate ed = list[i];
					if (ed != null && !ed.oneShot) {
						EventDelegate.Add(onFinished, ed);
					}
				}
				current = before;
			}
		} else {
			Sample(mFactor, false);
		}
	}

	public void SetOnFinished(EventDelegate.Callback del) {
		EventDelegate.Set(onFinished, del);
	}

	public void Sample(float factor, bool isFinished) {
		OnUpdate(Mathf.Clamp01(factor), isFinished);
	}

	public void PlayForward() {
		Play(true);
	}

	public virtual void Play(bool forward) {
		mAmountPerDelta = Mathf.Abs(amountPerDelta);
		if (!forward) {
			mAmountPerDelta = -mAmountPerDelta;
		}
		if (!enabled) {
			enabled = true;
			mStarted = false;
		}
		DoUpdate();
	}

	// Back to the start of the current direction, applied at once.
	public void ResetToBeginning() {
		mStarted = false;
		mFactor = (amountPerDelta < 0f) ? 1f : 0f;
		Sample(mFactor, false);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);
}
