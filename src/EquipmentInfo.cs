using System.Collections;

/// <summary>
/// An equipment item with its shop status; the rest comes from the equipment table.
/// </summary>
[System.Serializable]
public class EquipmentInfo {
	public int equipmentId;
	public ShopEquipmentItemStatus status;

	public EquipmentInfo(int equipmentId, ShopEquipmentItemStatus status) {
		this.equipmentId = equipmentId;
		this.status = status;
	}

	static EquipmentManager manager {
		get { return CSVManager<EquipmentManager>.sharedManager(); }
	}

	/// <summary>
	/// The localisation key of the name, not the text.
	/// </summary>
	public string equipmentName {
		get {
			Hashtable data = manager.getDataInfo(equipmentId);
			return data == null ? string.Empty : data.strForKey("name", string.Empty);
		}
	}

	public int price {
		get { return manager.getPrice(equipmentId); }
	}

	public kQuality quality {
		get { return manager.getQuality(equipmentId); }
	}

	public string icon {
		get { return manager.getIcon(equipmentId); }
	}

	public int hp {
		get { return manager.getHp(equipmentId); }
	}

	public int speed {
		get { return manager.getSpeed(equipmentId); }
	}

	public int agility {
		get { return manager.getAgility(equipmentId); }
	}

	public int mechanic {
		get { return manager.getMechanic(equipmentId); }
	}

	public int luck {
		get { return manager.getLuck(equipmentId); }
	}
}
