/// <summary>
/// A supply in the profile with its upgrade level; the level's price, damage and duration come from
/// the supply table.
/// </summary>
[System.Serializable]
public class SupplyInfo {
	public int supplyId;
	public int level = 1;

	public SupplyInfo(int supplyId) {
		this.supplyId = supplyId;
	}

	static SupplyManager manager {
		get { return CSVManager<SupplyManager>.sharedManager(); }
	}

	public string supplyName {
		get { return manager.getName(supplyId); }
	}

	public string description {
		get { return manager.getDescription(supplyId); }
	}

	public int levelMax {
		get { return manager.getLevelMax(supplyId); }
	}

	/// <summary>
	/// The price of going from the current level to the next.
	/// </summary>
	public int upgradePrice {
		get { return manager.getUpgradePrice(supplyId, level); }
	}

	public int damage {
		get { return manager.getDamage(supplyId, level); }
	}

	public float duration {
		get { return manager.getDuration(supplyId, level); }
	}

	/// <summary>
	/// The inventory entry of the prop with the same kind (prop id = supply id - 220000), or null.
	/// </summary>
	public PropInfo getInventoryProp() {
		int propId = supplyId - 220000;
		return UserData.current.inventoryList.Find((PropInfo info) => info.propId == propId);
	}
}
