/*
 * One coin pack entry in the purchase list. It fills its labels from the coin table for its coinId
 * and starts a purchase through the payment adaptor for the androidTaptap publisher, or through
 * the IAP controller for every other publisher. It also listens for iapResult notifications to log
 * how the purchase went. The list builder sets coinId right after cloning, so the fields are read
 * in Start rather than Awake.
 */
using UnityEngine;

public class IapCoinItem : MonoBehaviour {

	public UISprite coinSp;
	public UISprite discountSp;
	public UILabel nameLabel;
	public UILabel coinLabel;
	public UILabel priceLabel;
	public GameObject buyBtn;

	public int coinId;

	protected void Awake() {
		UIEventListener.Get(buyBtn).onClick = didPressBuyBtn;

        NotificationCenter.DefaultCenter().addObserver(this, "iapResult", didRecvNotify_iapResult);
    }

	private void Start() {
		// A zero coinId leaves the entry unfilled and skips its fade-in.
		if(coinId == 0) {
			return;
		}

		IapCoinManager mgr = CSVManager<IapCoinManager>.sharedManager();

		coinSp.spriteName = coinId.ToString();
		discountSp.spriteName = string.Format("Discount_{0}", coinId);
		nameLabel.text = mgr.getName(coinId);
		coinLabel.text = mgr.getCoinReward(coinId).ToString();

		if(PublishController.getPublisher() == kPublisher.androidTaptap) {
			// The table value is divided by 100 and shown with two decimals, so 600 is shown as
			// ￥6.00.
			priceLabel.text = string.Format("￥{0:F}", (mgr.getRmb(coinId) / 100.0f));
		} else {
			var productId = IapController.getProductId(coinId.ToString());
			// Other publishers show the store's price string for the mapped product id.
			priceLabel.text = IapController.current.getProductPriceStr(productId);
		}

		showEntryEffect();
	}

	private void Update() {

	}

    protected void OnDestroy() {
        // Removing the observer stops notifications from reaching a destroyed entry.
        NotificationCenter.DefaultCenter().removeObserver(this);
    }

	private void showEntryEffect() {
		var tweenAlpha = GetComponent<TweenAlpha>();
		if(tweenAlpha != null) {
			GetComponent<UIWidget>().alpha = 0;
			// Each entry fades in 0.2 s after the one before it, by sibling index; the entry at
			// index 3 starts after 0.6 s.
			tweenAlpha.delay = 0.2f * transform.GetSiblingIndex();
			tweenAlpha.enabled = true;
			tweenAlpha.ResetToBeginning();
			tweenAlpha.PlayForward();
		}
	}

    private void didPressBuyBtn(GameObject btn) {
		if(PublishController.getPublisher() == kPublisher.androidTaptap) {
			AssemblyCSharp.MelvoNexPayAdaptor.sharedAdaptor().startPayCoin(coinId);
		} else {
			var productId = IapController.getProductId(coinId.ToString());
	        IapController.current.buyProduct(productId);
		}

        // For coinId 3, this logs the event "iapCoinStart_3".
        string eventStr = string.Format("{0}_{1}", "iapCoinStart", coinId);
        ReYunSDKController.current.trackEvent(eventStr);
    }

    /// <summary>
    /// Every entry receives every result, so only the entry whose product id matches its own coinId
    /// reacts. A failure also shows a hint, and an empty product id is reported as IAP not
    /// initialized.
    /// </summary>
    private void didRecvNotify_iapResult(Notification noti) {
        if(null != noti.userInfo) {
            string productId = noti.userInfo.strForKey("productId", string.Empty);
            bool success = noti.userInfo.boolForKey("success", false);
            if(productId == IapController.getProductId(coinId.ToString()) ) {
                if(success) {
                    var eventStr = string.Format("{0}_{1}", "iapCoinSuccess", coinId);
                    ReYunSDKController.current.trackEvent(eventStr);
                } else {
                    if(string.IsNullOrEmpty(productId)) {
                        OSD.showHintOsd("purchase failed, iap not initialized");
                    } else {
                        OSD.showHintOsd("purchase failed, id = "+productId);
                    }
                    
                    var eventStr = string.Format("{0}_{1}", "iapCoinFailed", coinId);
                    ReYunSDKController.current.trackEvent(eventStr);
                }
            }
        }
    }

}
