/*
 * Reads equipment rows from the "Equipment" table through the CSVManager base and exposes one
 * getter per column. initKey supplies the table name and the key column the base uses. Each getter
 * fetches the row with getDataInfo and returns a fallback when no row matches the id: 0 for
 * numbers, kQuality.white, kEquipSlot.head, or an empty string.
 */
using System.Collections;


public class EquipmentManager: CSVManager<EquipmentManager>
{
	protected override void initKey ()
	{
		filePath = "Equipment";
		keyDataId = "equipmentId";
	}

	/// <summary>
	/// 装备的价格
	/// </summary>
	public int getPrice(int equipmentId)
	{
		Hashtable data = getDataInfo(equipmentId);
		if (data == null)
			return 0;

		return data.intForKey("unlockPrice");
	}

	/// <summary>
	/// 装备的人民币价格
	/// </summary>
	public int getRmb(int equipmentId)
	{
		Hashtable data = getDataInfo(equipmentId);
		if (data == null)
			return 0;

		return data.intForKey("rmb");
	}

	/// <summary>
	/// 装备品质
	/// </summary>
	public kQuality getQuality(int equipmentId)
	{
		Hashtable data = getDataInfo(equipmentId);
		if (data == null)
			return kQuality.white;

		// The default passed here also covers a row that has no usable "quality" value, not only a
		// missing row.
		return data.valueForKey<kQuality>("quality", kQuality.white);
	}

	/// <summary>
	/// 装备栏位
	/// </summary>
	public kEquipSlot getEquipSlot(int equipmentId)
	{
		Hashtable data = getDataInfo(equipmentId);
		if (data == null)
			return kEquipSlot.head;

		// When the row or its column is absent the slot falls back to head, so callers cannot tell
		// an unknown id from a head item.
		return data.valueForKey<kEquipSlot>("equipSlot", kEquipSlot.head);
	}

	/// <summary>
	/// 角色生命值加成
	/// </summary>
	public int getHp(int equipmentId)
	{
		Hashtable data = getDataInfo(equipmentId);
		if (data == null)
			return 0;

		return data.intForKey("hp");
	}

	/// <summary>
	/// 角色移动速度
	/// </summary>
	public int getSpeed(int equipmentId)
	{
		Hashtable data = getDataInfo(equipmentId);
		if (data == null)
			return 0;

		return data.intForKey("speed");
	}

	/// <summary>
	/// 角色敏捷
	/// </summary>
	public int getAgility(int equipmentId)
	{
		Hashtable data = getDataInfo(equipmentId);
		if (data == null)
			return 0;

		return data.intForKey("agility");
	}

	/// <summary>
	/// 角色技巧
	/// </summary>
	public int getMechanic(int equipmentId)
	{
		Hashtable data = getDataInfo(equipmentId);
		if (data == null)
			return 0;

		return data.intForKey("mechanic");
	}

	/// <summary>
	/// 角色幸运
	/// </summary>
	public int getLuck(int equipmentId)
	{
		Hashtable data = getDataInfo(equipmentId);
		if (data == null)
			return 0;

		return data.intForKey("luck");
	}

	/// <summary>
	/// 装备图标
	/// </summary>
	public string getIcon(int equipmentId)
	{
		Hashtable data = getDataInfo(equipmentId);
		if (data == null)
			return string.Empty;

		string icon = data.strForKey("icon", string.Empty);
		// The icon column is treated as a localization key, so the returned name can differ by the
		// current language.
		return Localization.Get(icon);
	}
}
