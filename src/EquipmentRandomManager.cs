/*
 * Builds per-slot weighted lists from the "EquipmentShopRandom" CSV once, and draws a random
 * equipment id from one of them. The static field initializer runs before the static constructor
 * body, so instance exists when loadDataList is called. loadDataList must call initRandomList
 * before populateRandomList, because populate indexes into the eight lists that init creates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class EquipmentRandomManager
{
	#region 内部类
	private class EquipmentRandomData
	{
		public int equipmentId;
		public int randomWeight;
	}
	#endregion


	static EquipmentRandomManager instance = new EquipmentRandomManager();
	
	List<Hashtable> dataList;		//配置数据
	List<List<EquipmentRandomData>> randomList;		//供随机的数据

	static EquipmentRandomManager()
	{
		instance.loadDataList();
	}

	private void initRandomList()
	{
		randomList = new List<List<EquipmentRandomData>>(8);
		for (int i = 0; i < 8; ++i) {
			randomList.Add(new List<EquipmentRandomData>());
		}
	}

	private void populateRandomList()
	{
		foreach (Hashtable item in dataList) {
			int slotId = item.intForKey("slotId");
			int equipmentId = item.intForKey("equipmentId");
			int randomWeight = item.intForKey("randomWeight");

			EquipmentRandomData data = new EquipmentRandomData();
			data.equipmentId = equipmentId;
			data.randomWeight = randomWeight;
			// CSV slotId is 1-based here: slotId n goes to index n-1. A slotId outside 1..8 throws
			// ArgumentOutOfRangeException while the type is being initialized.
			randomList[slotId-1].Add(data);
		}
	}
	

	public static EquipmentRandomManager sharedManager()
	{
		return instance;
	}

	/// <summary>
	/// 加载装备随机数据
	/// </summary>
	private void loadDataList()
	{
		dataList = Utils.readCommonDataCSV("EquipmentShopRandom");
		initRandomList();
		populateRandomList();
	}

	/// <summary>
	/// 装备随机卡片的个数
	/// </summary>
	public int getEquipmentRandomNum()
	{
		if (dataList == null)
			return 0;

		return dataList.Count;
	}

	/// <summary>
	/// 根据slotId随机获取一个装备ID
	/// </summary>
	public int getRandomEquipmentIdBySlotId(int slotId)
	{
		// slotId indexes randomList directly, so valid arguments are 0..7.
		List<EquipmentRandomData> list = randomList[slotId];
		// Random.Range with int bounds excludes the upper bound, so score is 1..99. Weights are
		// cumulative: with 30, 50, 20 and score 45, the first entry fails (30 < 45) and the second
		// is returned (80 ≥ 45). If the weights sum below the score, 0 is returned.
		int score = Random.Range(1, 100);
		int weight = 0;
		foreach (EquipmentRandomData data in list) {
			weight += data.randomWeight;
			if (score <= weight)
				return data.equipmentId;
		}
		return 0;
	}
}
