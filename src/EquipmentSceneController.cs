/*
 * Runs the equipment shop screen: it shows the four worn items and builds eight shop entries from
 * the saved list or a freshly rolled one. Selecting an entry opens a comparison with the worn item
 * in the same slot. Buying spends coins, equips the item, marks the saved entry sold out and
 * saves. Refreshing costs 50 coins and rebuilds the list. Entries call back into
 * resetShopEquipmentItemSelectedStatus and switchToCompareNode, and the entry to grey out after a
 * purchase is found by its OnSaleSelected status.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipmentSceneController : MonoBehaviour {

    public GameObject buyBtn;
    public UILabel buyLabel;
	public GameObject backBtn;
	public GameObject refreshBtn;

	public GameObject shopListContainer;
	public GameObject shopEquipmentItemPrefab;

	public GameObject playerHeadEquip;
	public GameObject playerBodyEquip;
	public GameObject playerHandEquip;
	public GameObject playerShoeEquip;

	public GameObject myEquipNode;
	public GameObject compareNode;

	public PlayerEquipmentItem playerOldItem;
	public PlayerEquipmentItem playerNewItem;

	public UILabel coinLabel;
	public UILabel myEquipmentLabel;

	/// <summary>
	/// Coins charged each time didRefreshShopList rolls a new shop list.
	/// </summary>
	private int refreshPrice = 50;
	
	/// <summary>
	/// Script components of the shop entries now on screen, in build order; cleared and refilled on
	/// each refresh.
	/// </summary>
	private List<ShopEquipmentItem> shopEquipmentList;

    protected void Awake() {
        UIEventListener.Get(buyBtn).onClick = didPressBuyBtn;
		UIEventListener.Get(backBtn).onClick = didPressBackBtn;
		UIEventListener.Get(refreshBtn).onClick = didRefreshShopList;
		myEquipmentLabel.text = Localization.Get("ui_myEquipment");
		buyLabel.text = Localization.Get("ui_buy");
		
		shopEquipmentList = new List<ShopEquipmentItem>(8);
    }

	private void Start() {

		if(shopEquipmentList.Count == 0) {
			initShopList();
		}

		resetShopEquipmentItemSelectedStatus();

		initPlayEquipList();

		ReYunSDKController.current.trackEvent("enterEquipmentScene");

	}

	private void initPlayEquipList() {

		//headEquip
		var headEquipItem = playerHeadEquip.GetComponent<PlayerEquipmentItem>();
		// An id of zero means nothing is worn in that slot, so a fixed default id is shown
		// instead; UserData itself is not changed.
		var headEquipmentId = UserData.current.headEquip == 0 ? 500000 : UserData.current.headEquip;
		populatePlayerEquipment(headEquipmentId, headEquipItem);

		//body equip
		var bodyEquipItem = playerBodyEquip.GetComponent<PlayerEquipmentItem>();
		var bodyEquipId = UserData.current.bodyEquip == 0 ? 500001 : UserData.current.bodyEquip;
		populatePlayerEquipment(bodyEquipId, bodyEquipItem);

		//hand equip
		var handEquipItem = playerHandEquip.GetComponent<PlayerEquipmentItem>();
		var handEquipId = UserData.current.handEquip == 0 ? 500002 : UserData.current.handEquip;
		populatePlayerEquipment(handEquipId, handEquipItem);

		//shoe equip
		var shoeEquipItem = playerShoeEquip.GetComponent<PlayerEquipmentItem>();
		var shoeEquipId = UserData.current.shoeEquip == 0 ? 500003 : UserData.current.shoeEquip;
		populatePlayerEquipment(shoeEquipId, shoeEquipItem);

		myEquipNode.SetActive(true);
		compareNode.SetActive(false);
	}

	/// <summary>
	/// Fills a display item with the name, description, quality frame and icon of one equipment id,
	/// all read from the equipment table; the name and description go through localization.
	/// </summary>
	private void populatePlayerEquipment(int equipmentId, PlayerEquipmentItem item) {
		item.equipmentId = equipmentId;

		var name = CSVManager<EquipmentManager>.sharedManager().getName(equipmentId);
		item.nameLabel.text = Localization.Get(name);

		var desp = CSVManager<EquipmentManager>.sharedManager().getDescription(equipmentId);
		item.attributeLabel.text = Localization.Get(desp);

		var quality = CSVManager<EquipmentManager>.sharedManager().getQuality(equipmentId);
		item.itemLevel.spriteName = AssemblyCSharp.EquipmentLevelConvertor.sharedInstance().parse(quality);

		item.itemImg.spriteName = CSVManager<EquipmentManager>.sharedManager().getIcon(equipmentId);
	}

	private void initShopList() {
		Debug.Log(UserData.current.shopEquipmentList == null || UserData.current.shopEquipmentList.Count == 0);

		// A null or empty saved list triggers a new roll, which also saves it; otherwise the saved
		// entries are reused along with their sold-out states.
		var shopItems = (UserData.current.shopEquipmentList == null || UserData.current.shopEquipmentList.Count == 0) ? refreshShopList() : UserData.current.shopEquipmentList;

		// The template is switched on only while it is cloned so the copies start active, then
		// switched off so it stays out of the grid.
		shopEquipmentItemPrefab.SetActive(true);
		shopItems.ForEach((EquipmentInfo shopItem) => {
			var shopEquipmentItemObj = NGUITools.AddChild(shopListContainer, shopEquipmentItemPrefab);
			var shopEquipmentScript = shopEquipmentItemObj.GetComponent<ShopEquipmentItem>();
			shopEquipmentScript.equipmentSceneController = this;

			// On-sale entries get their labels, sprites and id filled in; sold-out entries only
			// switch to the sold-out view.
			if(ShopEquipmentItemStatus.OnSale == shopItem.status) {
				shopEquipmentScript.reset();
				shopEquipmentScript.nameLabel.text = Localization.Get(shopItem.equipmentName);
				shopEquipmentScript.coinLabel.text = shopItem.price.ToString();
				shopEquipmentScript.itemLevel.spriteName = AssemblyCSharp.EquipmentLevelConvertor.sharedInstance().parse(shopItem.quality);
				shopEquipmentScript.itemImg.spriteName = shopItem.icon;
				shopEquipmentScript.equipmentId = shopItem.equipmentId;
			} else {
				shopEquipmentScript.soldOut();
			}

			shopEquipmentList.Add(shopEquipmentScript);
		});
		shopEquipmentItemPrefab.SetActive(false);

		var grid = shopListContainer.GetComponent<UIGrid>();
		grid.repositionNow = true;
		grid.Reposition();

	}

	/// <summary>
	/// Rolls one equipment id for each slot index from 0 to 7, all on sale, and replaces the saved
	/// list with them before saving to file. The refresh handler ignores the returned list and
	/// relies on the saved copy.
	/// </summary>
	private List<EquipmentInfo> refreshShopList() {
		var equipmentInfos = new List<EquipmentInfo>();
		for(int i = 0; i < 8; i++) {
			var equipId = EquipmentRandomManager.sharedManager().getRandomEquipmentIdBySlotId(i);
			var equipInfo = new EquipmentInfo(equipId, ShopEquipmentItemStatus.OnSale);
			equipInfo.status = ShopEquipmentItemStatus.OnSale;
			equipmentInfos.Add(equipInfo);
		}
		UserData.current.shopEquipmentList = equipmentInfos;
		UserData.current.saveIntoFile();

		return equipmentInfos;
	}

    private void didPressBuyBtn(GameObject btn) {
		// This id comes from the comparison view, which switchToCompareNode filled when an entry
		// was selected.
		var equipmentId = playerNewItem.equipmentId;

		var price = CSVManager<EquipmentManager>.sharedManager().getPrice(equipmentId);
		// Too few coins opens a notice and changes nothing; with 120 coins and a price of 150, the
		// purchase stops here.
		if(UserData.current.coin < price) {
			CommonUI.createUI<CoinNotEnough>(null, null);
			return;
		}

		var eqSlot = CSVManager<EquipmentManager>.sharedManager().getEquipSlot(equipmentId);
		GameObject equipObj= null;
		switch(eqSlot) {
			case kEquipSlot.head:
				UserData.current.headEquip = equipmentId;
				equipObj = playerHeadEquip;
				break;
			case kEquipSlot.body:
				UserData.current.bodyEquip = equipmentId;
				equipObj = playerBodyEquip;
				break;
			case kEquipSlot.hand:
				UserData.current.handEquip = equipmentId;
				equipObj = playerHandEquip;
				break;
			case kEquipSlot.shoe:
				UserData.current.shoeEquip = equipmentId;
				equipObj = playerShoeEquip;
				break;
			// An id whose slot matches none of the four cases returns before any coins are spent.
			default:
				return;
		}

		var playerEq = equipObj.GetComponent<PlayerEquipmentItem>();
		populatePlayerEquipment(equipmentId, playerEq);

		UserData.current.coin -= price;
        // Find returns the first saved entry with this id, so if two entries share an id only the
        // first one is marked sold out.
        EquipmentInfo info = UserData.current.shopEquipmentList.Find((item) => {
			return item.equipmentId == equipmentId;
		});
        info.status = ShopEquipmentItemStatus.SoldOut;
        UserData.current.saveIntoFile();
        
		MoneyNode.refresh();

		myEquipNode.SetActive(true);
		compareNode.SetActive(false);

		// The entry to grey out is the one still flagged OnSaleSelected, not one matched by id.
		var shopEquipment = shopEquipmentList.Find((item) => {
			return ShopEquipmentItemStatus.OnSaleSelected == item.shopEquipmentItemStatus;
		});
		shopEquipment.soldOut();

		ReYunSDKController.current.trackEvent("buyEquipment");
    }

	/// <summary>
	/// Charges refreshPrice and saves, rolls a new saved list, then destroys the entry objects and
	/// rebuilds them from that list. For example, 70 coins drop to 20, and with 40 coins the
	/// refresh is refused.
	/// </summary>
	private void didRefreshShopList(GameObject btn) {
		if(UserData.current.coin < refreshPrice) {
			CommonUI.createUI<CoinNotEnough>(null, null);
			return;
		}
		UserData.current.coin -= refreshPrice;
		UserData.current.saveIntoFile();
		MoneyNode.refresh();

		// This has to run before initShopList, which reads the saved list and would otherwise
		// rebuild the old entries.
		refreshShopList();

		//destroy old shop item
		shopEquipmentList.Clear();
		NGUITools.DestroyChildren(shopListContainer.transform);

		initShopList();

		myEquipNode.SetActive(true);
		compareNode.SetActive(false);

		ReYunSDKController.current.trackEvent("refreshEquipment");
	}

    private void didPressBackBtn(GameObject btn) {
        Director.popScene("EquipmentScene");
    }

	/// <summary>
	/// Clears the highlight on any selected entry so that at most one stays selected; sold-out
	/// entries are left as they are.
	/// </summary>
	public void resetShopEquipmentItemSelectedStatus() {

		shopEquipmentList.ForEach((item) => {
			if(item.shopEquipmentItemStatus == ShopEquipmentItemStatus.OnSaleSelected) {
				item.shopEquipmentItemStatus = ShopEquipmentItemStatus.OnSale;
				item.widgeBgImg.spriteName = "UI_ItemBg";
			}
		});
	}

	/// <summary>
	/// Puts the worn item from the same slot in the old side and the chosen item in the new side,
	/// shows the chosen item's price and hides the worn-items view.
	/// </summary>
	public void switchToCompareNode(int equipmentId) {

		//同slot的替换到LeftNode
		var slot = CSVManager<EquipmentManager>.sharedManager().getEquipSlot(equipmentId);
		var sourceObj = getPlayerEquipmentItemBySlot(slot);
		populatePlayerEquipment(sourceObj.equipmentId, playerOldItem);
		populatePlayerEquipment(equipmentId, playerNewItem);

		//价格
		var price = CSVManager<EquipmentManager>.sharedManager().getPrice(equipmentId);
		coinLabel.text = price.ToString();

		myEquipNode.SetActive(false);
		compareNode.SetActive(true);
	}

	/// <summary>
	/// Gives the display item for the worn equipment in a slot; a slot outside the four cases gives
	/// null.
	/// </summary>
	private PlayerEquipmentItem getPlayerEquipmentItemBySlot(kEquipSlot equipSlot) {
		GameObject equipObj = null;
		switch(equipSlot) {
			case kEquipSlot.head:
				equipObj = playerHeadEquip;
				break;
			case kEquipSlot.body:
				equipObj = playerBodyEquip;
				break;
			case kEquipSlot.hand:
				equipObj = playerHandEquip;
				break;
			case kEquipSlot.shoe:
				equipObj = playerShoeEquip;
				break;
			default:
				return null;
		}

		return equipObj.GetComponent<PlayerEquipmentItem>();
	}
}
