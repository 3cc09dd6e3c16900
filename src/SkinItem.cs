/*
 * One entry in the skin carousel. On Start it shows the skin sprite, snaps the scroll view to
 * itself if it is the skin in use, and fades in after a delay that grows with its distance from
 * the item the controller is showing details for. It also unlocks its skin by spending coins or
 * directly after a purchase, saving user data each time.
 */
using UnityEngine;
using System.Collections;

public class SkinItem : MonoBehaviour 
{
	public UISprite skinSp;
    public SkinInfo info;

    public SkinSceneController ctrl;

	// Use this for initialization
	void Start ()
	{
        // Skin id 0 counts as no skin: no sprite, no centring and no fade.
        if (info == null || info.skinId == 0) {
            return;
        }
         
        skinSp.spriteName = info.skinId.ToString();
        if (info.skinId == UserData.current.skinInUse) {
            UICenterOnChild centerOnChild = GetComponentInParent<UICenterOnChild>();
            if (centerOnChild != null) {
                float springStrength = centerOnChild.springStrength;
                // Maximum spring strength makes the centring effectively immediate; restoring the
                // old value keeps later scrolling animated.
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
            // Stays hidden until the controller has a detail item, which is set when the scroll
            // view starts centring.
            GetComponent<UIWidget>().alpha = 0;

            yield return new WaitUntil(() => { return (ctrl.detailItem != null); });
            

            int deltaSiblingIndex = Mathf.Abs(ctrl.detailItem.transform.GetSiblingIndex() - transform.GetSiblingIndex());
            // For example, an item three siblings away from the detailed one waits 0.3 s, so items
            // fade in outward.
            tweenAlpha.delay = deltaSiblingIndex * 0.1f;
            tweenAlpha.enabled = true;

            tweenAlpha.ResetToBeginning();
            tweenAlpha.PlayForward();
        
        }
    }

    public bool unlockByCoin()
    {
        // An unlocked skin returns true without spending anything.
        if (info.unlock) {
            return true;
        }

        if (UserData.current.coin >= info.unlockPrice) {
            UserData.current.coin -= info.unlockPrice;
            info.unlock = true;
            UserData.current.saveIntoFile();
            MoneyNode.refresh();
            return true;
        }
        else {
            // With too few coins it shows the prompt and changes nothing.
            CommonUI.createUI<CoinNotEnough>();
            return false;
        }
    }

    public bool unlockByIap()
    {
        // Unlocks without any price check; callers invoke it only after a successful purchase.
        info.unlock = true;
        UserData.current.saveIntoFile();
        return true;
    }
}
