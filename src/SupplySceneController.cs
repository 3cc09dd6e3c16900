/*
 * Runs the supply shop screen. It lists every supply in a centring scroll view and shows the
 * centred one's level, description, upgrade price and stock. Upgrades and purchases go through the
 * selected SupplyItem. Only on success does it refresh the panel, play a sound and send an
 * analytics event. Back pops this scene rather than loading another.
 */
using UnityEngine;
using AssemblyCSharp;

public class SupplySceneController : MonoBehaviour
{
	public GameObject backBtn;
	public MyScrollView scrollview;
	public GameObject itemPrefab;

	[Header("SuplyDetail")]
	public UILabel nameLabel;
	public UILabel descriptionLabel;
	public UILabel levelLabel;
	public UILabel inventoryCntLabel;
	public UILabel upgradePriceLabel;
	public UILabel buyPriceLabel;
	public GameObject upgradeBtn;
	public GameObject buyBtn;

	[Header("Runtime")]
	public SupplyItem detailItem;


	protected void Awake()
	{
		UIEventListener.Get (backBtn).onClick = didPressBackBtn;
		UIEventListener.Get (upgradeBtn).onClick = didPressUpgradeBtn;
		UIEventListener.Get (buyBtn).onClick = didPressBuyBtn;
	}

	// Use this for initialization
	void Start ()
	{
		scrollview.onCenterBegin = onScrollerCenterBegin;

		showList ();

		ReYunSDKController.current.trackEvent("enterSupplyScene");
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	protected void OnDestroy()
	{

	}

	void showList()
	{
		// The template is switched on so its clones start active, then moved last and hidden.
		itemPrefab.SetActive (true);

		for (int i = 0; i < UserData.current.supplyList.Count; i++)
		{
			SupplyInfo info = UserData.current.supplyList [i];
			GameObject itemObj = NGUITools.AddChild (scrollview.container.gameObject, itemPrefab);
			SupplyItem item = itemObj.GetComponent<SupplyItem> ();
			if (item != null)
			{
				item.info = info;
				itemObj.name = info.supplyName;
			}
		}

		itemPrefab.transform.SetAsLastSibling ();
		itemPrefab.SetActive (false);
		scrollview.reposition ();
	}

	void onScrollerCenterBegin(GameObject obj)
	{
		SupplyItem item = obj.GetComponent<SupplyItem> ();
		if (null == item)
		{
			return;
		}

		// Centring the same item again still refreshes the panel.
		refreshSupplyDetail (item);
	}

	void refreshSupplyDetail(SupplyItem item)
	{
		detailItem = item;
		nameLabel.text = item.info.supplyName;
		descriptionLabel.text = item.info.description;
		levelLabel.text = string.Format ("Lv. {0}", item.info.level);
		// Shows MAX once level reaches levelMax, the same cap that levelUp enforces.
		upgradePriceLabel.text = item.info.level < item.info.levelMax ? item.info.upgradePrice.ToString () : "MAX";
		PropInfo buyPropInfo = item.info.getInventoryProp ();
		// Without an inventory prop, the buy price and stock labels keep whatever they showed
		// before.
		if (buyPropInfo != null)
		{
			buyPriceLabel.text = buyPropInfo.price.ToString ();
			inventoryCntLabel.text = buyPropInfo.cnt.ToString ();
		}
	}

	void didPressBackBtn(GameObject btn)
	{
		Director.popScene ("SupplyScene");
	}

	void didPressUpgradeBtn(GameObject btn)
	{
		if (null == detailItem)
		{
			return;
		}

		if (detailItem.levelUp ())
		{
			refreshSupplyDetail (detailItem);
			AudioPlayer.current.playSound ("UpgradeGun", 0.3f);
			// The event name joins the action and the supply id, for example upgradeSupply_2.
			string event_name = string.Format ("{0}_{1}", "upgradeSupply", detailItem.info.supplyId);
			ReYunSDKController.current.trackEvent (event_name);
		}
	}

	void didPressBuyBtn(GameObject btn)
	{
		if (null == detailItem)
		{
			return;
		}

		// buy returns false when coins are short or there is no prop, so nothing below runs then.
		if (detailItem.buy ())
		{
			refreshSupplyDetail (detailItem);
			AudioPlayer.current.playSound ("UpgradeGun", 0.3f);
			string event_name = string.Format ("{0}_{1}", "buySupply", detailItem.info.supplyId);
			ReYunSDKController.current.trackEvent (event_name);
		}
	}
}
