/*
 * Runs the stage-select screen. It fills a centring scroll list with one item per stage and shows
 * the centred stage's details. From there the player picks a difficulty level, unlocks the stage
 * with coins or a real-money purchase, and starts it. Every handler reads the shared state
 * detailItem and selectedStageLevel. Purchase results arrive later through the iapResult
 * notification, which unlocks the shown stage only if its product id matches.
 */
using UnityEngine;
using AssemblyCSharp;

public class StageSceneController : MonoBehaviour
{
	public GameObject backBtn;
	public MyScrollView scrollview;
	public GameObject itemPrefab;

	[Header("StageDetail")]
	public UILabel nameLabel;
	public UILabel descriptionLabel;
	public UILabel coinUnlockPriceLabel;
	public UILabel iapUnlockPriceLabel;
	public UILabel stageLevelLabel;
	public GameObject selectBtn;
	public GameObject coinUnlockBtn;
	public GameObject iapUnlockBtn;
	public GameObject lvDownBtn;
	public GameObject lvUpBtn;
	public GameObject selectNode;
	public GameObject challengeNode;

	[Header("Runtime")]
	public StageItem detailItem;
	int selectedStageLevel;

	protected void Awake()
	{
		UIEventListener.Get(backBtn).onClick = didPressBackBtn;
		UIEventListener.Get(selectBtn).onClick = didPressSelectBtn;
		UIEventListener.Get(coinUnlockBtn).onClick = didPressCoinUnlockBtn;
		UIEventListener.Get(iapUnlockBtn).onClick = didPressIapUnlockBtn;
		UIEventListener.Get(lvDownBtn).onClick = didPressLvDownBtn;
		UIEventListener.Get(lvUpBtn).onClick = didPressLvUpBtn;
		UIEventListener.Get(challengeNode).onClick = didPressChallengeNode;

		// Registered in Awake and removed in OnDestroy, so a destroyed scene receives no purchase
		// results.
		NotificationCenter.DefaultCenter().addObserver(this,"iapResult",didRecvNotify_iapResult);
	}

	// Use this for initialization
	void Start ()
	{
		scrollview.onCenterBegin = onScrollerCenterBegin;

		showList ();

		ReYunSDKController.current.trackEvent ("enterStageScene");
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
		// The template is switched on so its clones start active, then moved last and hidden so it
		// doesn't show among the items.
		itemPrefab.SetActive (true);

		foreach (StageInfo info in UserData.current.stageList)
		{
			GameObject itemObj = NGUITools.AddChild (scrollview.container.gameObject, itemPrefab);
			StageItem item = itemObj.GetComponent<StageItem> ();
			if (item != null)
			{
				item.info = info;
				itemObj.name = info.stageName;
			}
		}

		itemPrefab.transform.SetAsLastSibling ();
		itemPrefab.SetActive (false);
		scrollview.reposition ();
	}

	void onScrollerCenterBegin(GameObject obj)
	{
		StageItem item = obj.GetComponent<StageItem> ();
		if (null == item)
		{
			return;
		}
		// Centring the same item again skips the select toggle and the detail refresh.
		if (item.Equals (detailItem))
		{
			return;
		}

		item.onSelect (true);
		if (detailItem != null)
		{
			detailItem.onSelect (false);
		}

		refreshStageDetail (item);
	}

	void refreshStageDetail(StageItem item)
	{
		detailItem = item;
		nameLabel.text = item.info.stageName;
		// The level defaults to one past the highest reached, and the level buttons keep it
		// between 1 and highLevel+1; for example, highLevel 3 starts at Lv. 4 and can go down to
		// Lv. 1.
		selectedStageLevel = item.info.highLevel + 1;
		stageLevelLabel.text = string.Format("Lv. {0}", selectedStageLevel);
		coinUnlockBtn.SetActive (!item.info.unlock);
		selectNode.SetActive (item.info.unlock);
        refreshChallenge();
		if (!item.info.unlock)
		{
			coinUnlockPriceLabel.text = item.info.unlockPrice.ToString();
			string productId = IapController.getProductId(item.info.stageId.ToString());
			// For this publisher the screen formats the stored price itself, unlockRmb in
			// hundredths, so 600 shows as ￥6.00; for others it asks the store controller for its
			// price string.
			if (PublishController.getPublisher() == kPublisher.androidTaptap)
			{
				iapUnlockPriceLabel.text = string.Format ("￥{0:F}", item.info.unlockRmb / 100.0f);
			}
			else
			{
				iapUnlockPriceLabel.text = IapController.current.getProductPriceStr(productId);
			}
		}        
	}

	void didPressBackBtn(GameObject btn)
	{
		DisableTouch.begin (0.5f);
		Director.MenuSceneConfig conf = Director.SharedDirector ().menuSceneConfig;
		conf.fadeIn = false;
		Director.replaceScene ("MenuScene");
	}

	void didPressSelectBtn(GameObject btn)
	{
		if (null == detailItem)
		{
			return;
		}

		if (!detailItem.info.unlock)
		{
			return;
		}

		// The chosen stage and level are stored on the shared user data before the main scene
		// loads.
		UserData.current.stageInUse = detailItem.info.stageId;
		UserData.current.stageLevel = selectedStageLevel;
		Director.replaceScene ("MainScene");
	}

	void didPressCoinUnlockBtn(GameObject btn)
	{
		if (null == detailItem)
		{
			return;
		}

		// The panel refreshes only when the coin unlock succeeds; the event name joins prefix and
		// id, for example buyStage_3.
		if (detailItem.unlockByCoin ())
		{
			refreshStageDetail (detailItem);

			//log event to ReYun data
			string event_name = string.Format ("{0}_{1}", "buyStage", detailItem.info.stageId);
			ReYunSDKController.current.trackEvent (event_name);
		}
	}

	void didPressIapUnlockBtn(GameObject btn)
	{
		if (null == detailItem)
		{
			return;
		}

		StageItem item = detailItem;
		// No result comes back here; the purchase outcome arrives through didRecvNotify_iapResult.
		if (PublishController.getPublisher() == kPublisher.androidTaptap)
		{
			MelvoNexPayAdaptor.sharedAdaptor().startPayStage(item.info);
		}
		else
		{
			string productId = IapController.getProductId(item.info.stageId.ToString());
			IapController.current.buyProduct(productId);
		}
	}

	void didPressLvDownBtn(GameObject btn)
	{
		if (selectedStageLevel > 1)
		{
			selectedStageLevel--;
		}
		stageLevelLabel.text = string.Format("Lv. {0}", selectedStageLevel);
		refreshChallenge ();
	}

	void didPressLvUpBtn(GameObject btn)
	{
		// This upper bound matches the default set in refreshStageDetail.
		if (selectedStageLevel < detailItem.info.highLevel + 1)
		{
			selectedStageLevel++;
		}
		stageLevelLabel.text = string.Format("Lv. {0}", selectedStageLevel);
		refreshChallenge ();
	}

	void didPressChallengeNode(GameObject btn)
	{
		CommonUI.createUI<ChallengePanel> ();
	}

	void refreshChallenge()
	{
		// Each challenge entry is refreshed for the shown stage and the chosen level.
		ChallengeItem[] items = challengeNode.GetComponentsInChildren<ChallengeItem> ();
		foreach (ChallengeItem item in items)
		{
			item.refresh (detailItem.info, selectedStageLevel);
		}
	}

	void didRecvNotify_iapResult(Notification noti)
	{
		// A success unlocks the stage only if the bought product matches the stage on screen. A
		// failure with no product id is reported as purchasing not being initialised.
		if (noti.userInfo != null)
		{
			string productId = noti.userInfo.strForKey ("productId");
			bool success = noti.userInfo.boolForKey ("success");
			if (success)
			{
				Debug.Log ("recv iap success, productId = " + productId);
				if (detailItem != null)
				{
					string stageProductId = IapController.getProductId(detailItem.info.stageId.ToString());
					if (productId == stageProductId)
					{
						detailItem.unlockByIap ();
						refreshStageDetail (detailItem);
					}
				}
			}
			else
			{
				if (string.IsNullOrEmpty (productId))
				{
					OSD.showHintOsd ("purchase failed, iap not initialized");
				}
				else
				{
					OSD.showHintOsd ("purchase failed, id = " + productId);
				}
			}
		}
	}
}
