/*
 * Reads support item rows from the "Supply" table keyed by supplyId. Per-level values live in
 * columns whose names end in the level number, so each getter builds its key from the level it is
 * given.
 */
using System.Collections;


public class SupplyManager : CSVManager<SupplyManager>
{
	protected override void initKey ()
	{
		filePath = "Supply";
		keyDataId = "supplyId";
	}

	/// <summary>
	/// 支持器材的最大等级
	/// </summary>
	public int getLevelMax(int supplyId)
	{
		Hashtable data = getDataInfo(supplyId);
		if (data == null)
			return 1;

		// Both a missing row and a missing column give 1.
		return data.intForKey("levelMax", 1);
	}

	/// <summary>
	/// 支持器材等级升级价格
	/// </summary>
	public int getUpgradePrice(int supplyId, int level)
	{
		Hashtable data = getDataInfo(supplyId);
		if (data == null)
			return 0;

		// For example, level 3 reads column "upgradePrice_3". The level is not checked against
		// getLevelMax.
		string key = string.Format("upgradePrice_{0}", level);
		return data.intForKey(key);
	}

	/// <summary>
	/// 支持器材的伤害
	/// </summary>
	public int getDamage(int supplyId, int level)
	{
		Hashtable data = getDataInfo(supplyId);
		if (data == null)
			return 0;

		string key = string.Format("damage_{0}", level);
		return data.intForKey(key);
	}

	/// <summary>
	/// 支持器材的持续时间
	/// </summary>
	public float getDuration(int supplyId, int level)
	{
		Hashtable data = getDataInfo(supplyId);
		if (data == null)
			return 0;

		string key = string.Format("duration_{0}", level);
		// Duration is read as a float from "duration_{level}", for example "duration_2" for level
		// 2.
		return data.floatForKey(key);
	}
}
