/*
 * One entry in the equipment shop list, in one of three states: on sale, selected or sold out.
 * Pressing the on-sale area clears every other selection through the scene controller, highlights
 * this entry and opens the comparison for its equipment id.
 */
using UnityEngine;
using AssemblyCSharp;

public class ShopEquipmentItem : MonoBehaviour {

    public UISprite itemLevel;

	public UISprite itemImg;

	public UILabel nameLabel;

	public UILabel coinLabel;

	public UISprite widgeBgImg;

	public GameObject onSaleContainer;
	public GameObject soldOutContainer;

	public int equipmentId;

	public ShopEquipmentItemStatus shopEquipmentItemStatus;

	public EquipmentSceneController equipmentSceneController;

	protected void Awake () {
		UIEventListener.Get(onSaleContainer).onClick = didPressSelect;
	}

	private void didPressSelect(GameObject btn) {
		equipmentSceneController.resetShopEquipmentItemSelectedStatus();

		widgeBgImg.spriteName = "UI_ItemBgSelected";
		shopEquipmentItemStatus = ShopEquipmentItemStatus.OnSaleSelected;

		equipmentSceneController.switchToCompareNode(equipmentId);
	}

	/// <summary>
	/// Hiding the on-sale area also removes its click target, so a sold-out entry can't be selected
	/// again.
	/// </summary>
	public void soldOut() {
		onSaleContainer.SetActive(false);
		soldOutContainer.SetActive(true);

		widgeBgImg.spriteName = "UI_ItemBg";
		shopEquipmentItemStatus = ShopEquipmentItemStatus.SoldOut;
	}

	/// <summary>
	/// Returns the entry to the unselected on-sale look that initShopList fills in.
	/// </summary>
	public void reset() {
		onSaleContainer.SetActive(true);
		soldOutContainer.SetActive(false);

		widgeBgImg.spriteName = "UI_ItemBg";
		shopEquipmentItemStatus = ShopEquipmentItemStatus.OnSale;
	}
}
