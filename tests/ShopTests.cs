/*
 * Drives the menu through scripted UI commands (Do, Screen) on a freshly booted game and checks
 * each shop by reading UserData.current directly. A fresh boot starts with 0 coins, so the tests
 * assign coin to reach the branches where a purchase succeeds. Billing outcomes are steered
 * through Engine.billingPaid and the platform passed to Boot.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	/// <summary>
	/// Items are clicked by their localized display name, so lookups go through the same
	/// Localization.Get text the buttons show.
	/// </summary>
	static string name(EquipmentInfo info)
	{
		return Localization.Get(info.equipmentName);
	}

	[Fact]
	public void EquipmentShopRollsComparesBuysAndRefreshes()
	{
		Boot();
		Do("click equipmentBtn", "wait 0.5");
		// The eight rolled ids are captured so reopening the shop can be compared: the roll must
		// be kept, not redrawn on every open.
		var rolled = UserData.current.shopEquipmentList.Select(e => e.equipmentId).ToList();
		Assert.Equal(8, rolled.Count);
		// While headEquip is still 0 the worn head slot shows Cloth Cap, which is also the "old
		// item" in the comparison.
		Assert.Contains("playerHeadEquip/nameLabel: Cloth Cap", Screen());
		Do("click backBtn", "wait 0.5", "click equipmentBtn", "wait 0.5");
		Assert.Equal(rolled, UserData.current.shopEquipmentList.Select(e => e.equipmentId).ToList());

		var item = UserData.current.shopEquipmentList[0];
		Do("click " + name(item));
		var screen = Screen();
		Assert.Contains("playerNewItem/nameLabel: " + name(item), screen);
		Assert.Contains("playerOldItem/nameLabel: Cloth Cap", screen);
		Assert.Contains("coinLabel: " + item.price, screen);

		// With 0 coins buying fails with a dialog and headEquip stays 0; okBtn dismisses the
		// dialog before the next click.
		Do("click buyBtn");
		Assert.Contains("Not enough coins", Screen());
		Assert.Equal(0, UserData.current.headEquip);
		Do("click okBtn");

		UserData.current.coin = 10000;
		Do("click " + name(item), "click buyBtn");
		// Buying equips the item at once and marks its slot SoldOut; a price p leaves 10000 - p
		// coins.
		Assert.Equal(item.equipmentId, UserData.current.headEquip);
		Assert.Equal(10000 - item.price, UserData.current.coin);
		Assert.Equal(ShopEquipmentItemStatus.SoldOut, UserData.current.shopEquipmentList[0].status);
		Assert.Contains("playerHeadEquip/nameLabel: " + name(item), Screen());

		long coin = UserData.current.coin;
		var before = UserData.current.shopEquipmentList;
		// Refresh costs 50 coins and builds a new list object, with every entry OnSale again,
		// including the one just sold.
		Do("click refreshBtn");
		Assert.Equal(coin - 50, UserData.current.coin);
		Assert.NotSame(before, UserData.current.shopEquipmentList);
		Assert.All(UserData.current.shopEquipmentList, e => Assert.Equal(ShopEquipmentItemStatus.OnSale, e.status));
	}

	[Fact]
	public void WeightedRollPicksFromItsSlotByWeight()
	{
		Boot();
		var table = Utils.readCommonDataCSV("EquipmentShopRandom");
		for (int slot = 0; slot < 8; slot++) {
			// The CSV slotId is 1-based while getRandomEquipmentIdBySlotId takes a 0-based slot,
			// hence slot + 1. After 300 draws the most frequent id must be the first row listed
			// for that slot.
			var ids = table.Where(r => r.intForKey("slotId") == slot + 1).Select(r => r.intForKey("equipmentId")).ToList();
			var counts = new Dictionary<int, int>();
			for (int i = 0; i < 300; i++) {
				int id = EquipmentRandomManager.sharedManager().getRandomEquipmentIdBySlotId(slot);
				Assert.Contains(id, ids);
				counts[id] = counts.TryGetValue(id, out int n) ? n + 1 : 1;
			}
			Assert.Equal(ids[0], counts.OrderByDescending(p => p.Value).First().Key);
		}
	}

	[Fact]
	public void SkinsUnlockByCoinsOrPaymentAndSelect()
	{
		Boot();
		UserData.current.coin = 5000;
		Do("click skinBtn", "wait 0.5");
		Assert.Contains("list: [Rookie], Ranger, Mechanic, Commander", Screen());
		Do("center Ranger");
		var screen = Screen();
		Assert.Contains("nameLabel: Ranger", screen);
		Assert.Contains("coinUnlockPriceLabel: 3000", screen);
		Assert.Contains("iapUnlockPriceLabel: ￥6.00", screen);

		// billingPaid is still false, so the billing attempt leaves the skin locked.
		Do("click iapUnlockBtn", "wait 1");
		Assert.False(UserData.current.skinList[1].unlock);
		// The coin unlock takes 3000 of the 5000 coins, leaving 2000.
		Do("click coinUnlockBtn");
		Assert.True(UserData.current.skinList[1].unlock);
		Assert.Equal(2000, UserData.current.coin);
		Assert.Contains("selectBtn", Screen());

		// Mechanic's coin price is more than the 2000 left, so only the paid billing path unlocks
		// it.
		Do("center Mechanic", "click coinUnlockBtn");
		Assert.Contains("Not enough coins", Screen());
		Assert.False(UserData.current.skinList[2].unlock);
		Do("click okBtn");
		Engine.billingPaid = true;
		Do("click iapUnlockBtn", "wait 1");
		Assert.True(UserData.current.skinList[2].unlock);

		Do("center Ranger", "click selectBtn", "wait 0.5");
		Assert.Equal(400002, UserData.current.skinInUse);
		Assert.Equal(400002, MenuSceneController.current.characterModel.modelId);

		Boot(RuntimePlatform.IPhonePlayer);
		Do("click skinBtn", "wait 0.5", "center Commander", "click iapUnlockBtn", "wait 1");
		Assert.Contains("purchase failed, id = pze.elronia.400004", Screen());
		Assert.False(UserData.current.skinList[3].unlock);
	}

	[Fact]
	public void SuppliesUpgradeToMaxAndBuyStock()
	{
		Boot();
		UserData.current.coin = 1000;
		Do("click supplyBtn", "wait 0.5");
		var screen = Screen();
		Assert.Contains("nameLabel: Bomb", screen);
		Assert.Contains("levelLabel: Lv. 1", screen);
		Assert.Contains("upgradePriceLabel: 500", screen);
		Assert.Contains("buyPriceLabel: 100", screen);

		Do("click upgradeBtn", "click buyBtn");
		screen = Screen();
		Assert.Contains("levelLabel: Lv. 2", screen);
		Assert.Contains("inventoryCntLabel: 1", screen);
		Assert.Equal(400, UserData.current.coin);
		Assert.Equal(1, UserData.current.inventoryList[0].cnt);

		// At Lv. 2, 400 coins are not enough for the next upgrade, and the level stays 2.
		Do("click upgradeBtn");
		Assert.Contains("Not enough coins", Screen());
		Do("click okBtn");
		Assert.Equal(2, UserData.current.supplyList[0].level);

		UserData.current.coin = 100000;
		// Four upgrades from Lv. 2 would reach 6, yet the level ends at 5, so the last click is
		// refused and the label reads MAX.
		Do("click upgradeBtn", "click upgradeBtn", "click upgradeBtn", "click upgradeBtn");
		Assert.Contains("upgradePriceLabel: MAX", Screen());
		Assert.Equal(5, UserData.current.supplyList[0].level);
	}

	[Fact]
	public void CoinPacksListPricesAndPay()
	{
		Boot();
		Do("click iapCoinBtn", "wait 1");
		var screen = Screen();
		foreach (var row in new[] { "1200", "6300", "13200", "28800", "￥6.00", "￥30.00", "￥60.00", "￥128.00" }) {
			Assert.Contains(row, screen);
		}
		// On the default platform the purchase fails with IAP_FAILURE in the log and no coins are
		// credited.
		Do("click ￥6.00", "wait 1");
		Assert.Contains("IAP_FAILURE", log.ToString());
		Assert.Equal(0, UserData.current.coin);

		Boot(RuntimePlatform.IPhonePlayer);
		// On iPhone, prices are shown in dollars and a LoadingPanel stays up until billingPaid is
		// set. The pack then credits 1200 coins and records a tracking call.
		Do("click iapCoinBtn", "wait 1", "click $0.99");
		Assert.NotNull(Object.FindObjectOfType<LoadingPanel>());
		Engine.billingPaid = true;
		Do("wait 1");
		Assert.Null(Object.FindObjectOfType<LoadingPanel>());
		Assert.Equal(1200, UserData.current.coin);
		Assert.Contains("Track_SetEvent(iapCoinSuccess_2200081)", ReYunTrack.calls);
	}
}
