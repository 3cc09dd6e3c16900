/*
 * Runs the skin selection scene. It builds one SkinItem per skin in user data inside the scroll
 * view, and whenever the view starts centring on an item, makes it detailItem and fills the detail
 * panel. The buttons act on detailItem: select it if unlocked, unlock it with coins, or start a
 * payment. Purchase results arrive as an "iapResult" notification.
 */
using UnityEngine;
using AssemblyCSharp;

public class SkinSceneController : MonoBehaviour 
{
	public GameObject backBtn;
	public MyScrollView scrollview;
	public GameObject itemPrefab;

    [Header("SkinDetail")]
    public UILabel nameLabel;
    public UILabel descriptionLabel;
    public UILabel coinUnlockPriceLabel;
    public UILabel iapUnlockPriceLabel;
    public GameObject selectBtn;
    public GameObject coinUnlockBtn;
    public GameObject iapUnlockBtn;

	[Header("Runtime")]
	public SkinItem detailItem;

    protected void Awake()
    {
        UIEventListener.Get(backBtn).onClick = didPressBackBtn;
        UIEventListener.Get(selectBtn).onClick = didPressSelectBtn;
        UIEventListener.Get(coinUnlockBtn).onClick = didPressCoinUnlockBtn;
        UIEventListener.Get(iapUnlockBtn).onClick = didPressIapUnlockBtn;

        // Paired with the removal in OnDestroy, so a closed scene stops receiving purchase
        // results.
        NotificationCenter.DefaultCenter().addObserver(this, "iapResult", didRecvNotify_iapResult);
    }

	// Use this for initialization
	void Start ()
	{
        // Hooked up before the items exist, so the centring each item requests in its own Start
        // reports back here.
        scrollview.onCenterBegin = onScrollerCenterBegin;
		showList();
        ReYunSDKController.current.trackEvent("enterSkinScene");
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

    protected void OnDestroy()
    {
        NotificationCenter.DefaultCenter().removeObserver(this);
    }

	void showList()
	{
		// The template lives in the scroll view. It is activated so clones start active, then
		// moved last and hidden so it takes no place in the layout.
		itemPrefab.SetActive(true);
		for (int i = 0; i < UserData.current.skinList.Count; i++) {
			SkinInfo info = UserData.current.skinList[i];
			GameObject itemObj = NGUITools.AddChild(scrollview.container.gameObject, itemPrefab);
			itemObj.SetActive(true);
			SkinItem item = itemObj.GetComponent<SkinItem>();
			if (item != null) {
                item.info = info;
				itemObj.name = info.skinName;
			}
		}
		itemPrefab.transform.SetAsLastSibling();
		itemPrefab.SetActive(false);
		scrollview.reposition();
	}

	private void onScrollerCenterBegin(GameObject obj)
	{
		SkinItem item = obj.GetComponent<SkinItem>();
        if (null == item) {
            return;
        }
        refreshSkinDetail(item);
	}

    private void refreshSkinDetail(SkinItem item)
    {
        detailItem = item;
        
        nameLabel.text = item.info.skinName;
        descriptionLabel.text = item.info.description;

        // The coin unlock button shows only for locked skins and select only for unlocked ones;
        // the IAP button is not toggled here.
        coinUnlockBtn.SetActive(!item.info.unlock);
        selectBtn.SetActive(item.info.unlock);

        if (!item.info.unlock) {
            coinUnlockPriceLabel.text = item.info.unlockPrice.ToString();
            string productId = IapController.getProductId((item.info.skinId).ToString());
            if (PublishController.getPublisher() == kPublisher.androidTaptap) {
                // This publisher's price comes from unlockRmb in hundredths, e.g. 600 gives
                // "￥6.00"; other publishers ask the store for its price string.
                iapUnlockPriceLabel.text = string.Format("￥{0:F}", (item.info.unlockRmb / 100.0));
            }
            else {
                iapUnlockPriceLabel.text = IapController.current.getProductPriceStr(productId);
            }           
        }
    }

    private void didPressBackBtn(GameObject btn)
    {
        Director.popScene("SkinScene");
    }

    private void didPressSelectBtn(GameObject btn)
    {
        if (null == detailItem) {
            return;
        }

        // Locked skins cannot be selected even if the button is reached.
        if (!detailItem.info.unlock) {
            return;
        }
        UserData.current.skinInUse = detailItem.info.skinId;
        // Reloads the menu's model before popping, so the menu shows the new skin.
        MenuSceneController.current.reloadCharacterModel();
        Director.popScene("SkinScene");
    }


    private void didPressCoinUnlockBtn(GameObject btn)
    {
        if (null == detailItem) {
            return;
        }
        // unlockByCoin also returns true for an already unlocked skin, so the purchase event is
        // tracked in that case too.
        if (detailItem.unlockByCoin()) {
            refreshSkinDetail(detailItem);
            string eventId = string.Format("{0}_{1}", "buySkin", detailItem.info.skinId);
            ReYunSDKController.current.trackEvent(eventId);
        }
        
    }

    private void didPressIapUnlockBtn(GameObject btn)
    {
        if (null == detailItem) {
            return;
        }

        SkinItem item = detailItem;
        if (PublishController.getPublisher() == kPublisher.androidTaptap) {
            // One publisher pays through its adaptor with the skin info. The other path buys by
            // product id, and its result comes back through the notification.
            MelvoNexPayAdaptor.sharedAdaptor().startPaySkin(item.info);
        }
        else {
            string productId = IapController.getProductId((item.info.skinId).ToString());
            IapController.current.buyProduct(productId);
        }
    }

    private void didRecvNotify_iapResult(Notification noti)
    {
        if (noti.userInfo != null) {

            string productId = noti.userInfo.strForKey("productId"); 
            bool success = noti.userInfo.boolForKey("success");

            if (success) {
                Debug.Log("recv iap success, productId = " + productId);
                if (detailItem != null) {
                    string detailProductId = IapController.getProductId(detailItem.info.skinId.ToString());
                    // Only a result for the skin currently shown is applied; a success for another
                    // product is logged but unlocks nothing here.
                    if (productId == detailProductId) {
                        detailItem.unlockByIap();
                        refreshSkinDetail(detailItem);
                    }
                }
            } else {
                // A failure without a product id is reported as IAP not being initialized.
                if (string.IsNullOrEmpty(productId)) {
                    OSD.showHintOsd("purchase failed, iap not initialized");
                }
                else {
                    OSD.showHintOsd("purchase failed, id = " + productId);
                }

            }
        }
    }
}
