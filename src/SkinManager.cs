/*
 * Reads character skin rows from the "Skin" table keyed by skinId through CSVManager, and returns
 * per-skin price and stat columns. Each getter returns a fallback when no row matches: 100 for max
 * HP, 5 for walk speed, 8 for run speed, and 0 for everything else.
 */
using System.Collections;


public class SkinManager : CSVManager<SkinManager>
{
	protected override void initKey ()
	{
		filePath = "Skin";
		keyDataId = "skinId";
	}

	/// <summary>
	/// 角色解锁价格
	/// </summary>
	public int getUnlockPrice(int skinId)
	{
		Hashtable data = getDataInfo(skinId);
		if (data == null)
			return 0;

		return data.intForKey("unlockPrice");
	}

	/// <summary>
	/// 角色解锁所需人民币
	/// </summary>
	public int getUnlockRmb(int skinId)
	{
		Hashtable data = getDataInfo(skinId);
		if (data == null)
			return 0;

		return data.intForKey("rmb");
	}

	/// <summary>
	/// 角色生命值
	/// </summary>
	public int getHpMax(int skinId)
	{
		Hashtable data = getDataInfo(skinId);
		if (data == null)
			return 100;

		// The same default of 100 is passed for a missing column, so an unknown skin and a skin
		// with no hpMax both give 100.
		return data.intForKey("hpMax", 100);
	}

	/// <summary>
	/// 角色移动速度
	/// </summary>
	public float getWalkSpeed(int skinId)
	{
		Hashtable data = getDataInfo(skinId);
		if (data == null)
			return 5;

		// Speeds are read as floats. A missing row or column gives 5 for walking, and getRunSpeed
		// likewise falls back to 8.
		return data.floatForKey("walkSpeed", 5f);
	}

	/// <summary>
	/// 角色跑步速度
	/// </summary>
	public float getRunSpeed(int skinId)
	{
		Hashtable data = getDataInfo(skinId);
		if (data == null)
			return 8;

		return data.floatForKey("runSpeed", 8f);
	}

	/// <summary>
	/// 角色敏捷
	/// </summary>
	public int getAgility(int skinId)
	{
		Hashtable data = getDataInfo(skinId);
		if (data == null)
			return 0;

		return data.intForKey("agility");
	}

	/// <summary>
	/// 角色技巧
	/// </summary>
	public int getMechanic(int skinId)
	{
		Hashtable data = getDataInfo(skinId);
		if (data == null)
			return 0;

		return data.intForKey("mechanic");
	}

	/// <summary>
	/// 角色幸运
	/// </summary>
	public int getLuck(int skinId)
	{
		Hashtable data = getDataInfo(skinId);
		if (data == null)
			return 0;

		return data.intForKey("luck");
	}
}
