/*
 * Fades a full-screen mask with an alpha tween. fadeOut takes it from transparent to opaque and
 * then runs the optional callback. fadeIn takes it from opaque to transparent over the given
 * duration, runs the callback and destroys the fader object, so one fader serves one fade-in.
 */
using UnityEngine;

public class SceneFader : MonoBehaviour
{
    public UISprite mask;
    public TweenAlpha maskTweenAlpha;
    
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

    public virtual void fadeOut(System.Action completion = null)
    {
        // fadeOut does not set a duration, so the tween keeps whatever duration it already has.
        maskTweenAlpha.enabled = true;
        maskTweenAlpha.from = 0;
        maskTweenAlpha.to = 1;

        maskTweenAlpha.SetOnFinished(new EventDelegate.Callback(() => {
            if (completion != null) {
                completion();
            }
			return;
        }));

        // Resetting first makes a tween that has already run start again from its new 'from'
        // value.
        maskTweenAlpha.ResetToBeginning();
        maskTweenAlpha.PlayForward();
    }

	public virtual void fadeIn(float duration = 0.5f, System.Action completion = null)
	{
        maskTweenAlpha.enabled = true;
        maskTweenAlpha.from = 1;
        maskTweenAlpha.to = 0;
        maskTweenAlpha.duration = duration;

        maskTweenAlpha.SetOnFinished(new EventDelegate.Callback(() => {
            if (completion != null) {
                completion();
            }
            // The fader removes itself after fading in, so a later fade needs a new fader.
            Destroy(gameObject);
			return;
        }));

        maskTweenAlpha.ResetToBeginning();
        maskTweenAlpha.PlayForward();

	}
}
