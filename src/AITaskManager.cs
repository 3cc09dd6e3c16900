/*
 * Loads the rows of the AITask common-data CSV once, on first use of the class, and answers
 * integer lookups per enemy type from them. Each getter finds the row whose enemyType matches by a
 * linear scan, and returns 0 when no row does.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AITaskManager
{
	public List<Hashtable> dataList;

	static AITaskManager instance = new AITaskManager();
	const string csvFileName = "AITask";

	/// <summary>
	/// The static field initializer above runs before this static constructor body, so instance
	/// already exists when its list is loaded.
	/// </summary>
	static AITaskManager()
	{
		instance.loadDataList();
	}

	AITaskManager()
	{
		
	}

	void loadDataList()
	{
		dataList = Utils.readCommonDataCSV(csvFileName);
	}
		
	public int getEnemyTypeNum()
	{
		// A null dataList counts as zero rows, so getEnemyInfo returns null instead of throwing.
		return dataList == null ? 0 : dataList.Count;
	}

	public Hashtable getEnemyInfo(int enemyType)
	{
		for (int i = 0; i < getEnemyTypeNum(); i++)
		{
			var item = dataList[i];
			// Rows are scanned in file order and the first match wins, so a duplicated enemyType
			// hides any later rows.
			if (item.intForKey("enemyType") == enemyType)
			{
				return item;
			}
		}
		return null;
	}
		
	public int getMove(int enemyType)
	{
		var info = getEnemyInfo(enemyType);
		// An unknown enemyType yields 0 here and in the three getters below.
		if (null == info) { return 0; }
		return info.intForKey("move");
	}

	public int getHurt(int enemyType)
	{
		var info = getEnemyInfo(enemyType);
		if (null == info) { return 0; }
		return info.intForKey("hurt");
	}

	public int getAttack(int enemyType)
	{
		var info = getEnemyInfo(enemyType);
		if (null == info) { return 0; }
		return info.intForKey("attack");
	}

	public int getDie(int enemyType)
	{
		var info = getEnemyInfo(enemyType);
		if (null == info) { return 0; }
		return info.intForKey("die");
	}

	#region static

	public static AITaskManager sharedManager()
	{
		return instance;
	}
	#endregion
}
