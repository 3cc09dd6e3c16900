/*
 * One entry in the stage carousel, working like the skin items. On Start it shows the stage
 * sprite, snaps the scroll view to itself if it is the stage in use, and fades in once the
 * controller has a detail item. It also unlocks by coins or after a purchase, saving user data,
 * and onSelect turns its position tween on or off.
 */
using UnityEngine;
using System.Collections;

public class StageItem : MonoBehaviour 
{
	public StageSceneController ctrl;

	public UISprite stageSp;
	public StageInfo info;
    public TweenPosition tweenPos;

	// Use this for initialization
	void Start ()
	{
		// Only a missing info skips setup; there is no id-0 check here.
		if (info == null) {
			return;
		}
         
		stageSp.spriteName = info.stageId.ToString();
		if (info.stageId == UserData.current.stageInUse) {
			UICenterOnChild centerOnChild = GetComponentInParent<UICenterOnChild>();
			if (centerOnChild != null) {
				float springStrength = centerOnChild.springStrength;
				// Maximum spring strength makes the centring effectively immediate; the old value
				// is restored right after.
				centerOnChild.springStrength = float.MaxValue;

				centerOnChild.CenterOn(transform);

				centerOnChild.springStrength = springStrength;
			}
		}
        StartCoroutine(showEntryEffect());
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    IEnumerator showEntryEffect()
    {
        TweenAlpha tweenAlpha = GetComponent<TweenAlpha>();
        if (tweenAlpha != null) {
            GetComponent<UIWidget>().alpha = 0;

            yield return new WaitUntil(() => { return (ctrl.detailItem != null); });
            

            int deltaSiblingIndex = Mathf.Abs(ctrl.detailItem.transform.GetSiblingIndex() - transform.GetSiblingIndex());
            // 0.2 s per sibling step, e.g. two siblings away waits 0.4 s.
            tweenAlpha.delay = deltaSiblingIndex * 0.2f;
            tweenAlpha.enabled = true;

            tweenAlpha.ResetToBeginning();
            tweenAlpha.PlayForward();
        
        }
    }

    public bool unlockByCoin()
    {
        // An unlocked stage returns true without spending anything.
        if (info.unlock) {
            return true;
        }

        // Coins are spent, the unlock saved and the money display refreshed only when the balance
        // covers the price; otherwise only the prompt appears.
        if (UserData.current.coin >= info.unlockPrice) {
            UserData.current.coin -= info.unlockPrice;
            info.unlock = true;
            UserData.current.saveIntoFile();
            MoneyNode.refresh();
            return true;
        }
        else {
            CommonUI.createUI<CoinNotEnough>();
            return false;
        }
    }

    public bool unlockByIap()
    {
        // Unlocks unconditionally and saves; callers call it only after a successful purchase.
        info.unlock = true;
        UserData.current.saveIntoFile();
        return true;
    }

    public void onSelect(bool val)
    {
        // Enabling runs the tween; disabling stops it where it is without resetting it.
        tweenPos.enabled = val;
    }
}
