/*
 * Generic base for singletons backed by a common-data CSV, where T is the subclass itself. The
 * static instance = new T() builds the single instance, and its constructor calls initKey and then
 * loads the file. Subclasses override initKey to set filePath and keyDataId; the base version only
 * logs an error. Lookups scan rows linearly by keyDataId, and name and description values are
 * passed through Localization.Get.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CSVManager<T> where T : class, new()
{
	public List<Hashtable> dataList;
	protected string filePath;
	protected string keyDataId;
	protected string keyName = "name";
	protected string keyDescription = "description";
	protected static T instance = new T();

	public CSVManager()
	{
		// initKey must run first because loadDataList reads filePath; a virtual call made from a
		// constructor reaches the subclass override before the subclass constructor body runs.
		initKey();
		loadDataList();
	}

	public static T sharedManager()
	{
		return instance;
	}

	protected virtual void initKey()
	{
		UnityEngine.Debug.LogError("CSVManager=> MUST OVERRIDE INITKEY");
	}

	void loadDataList()
	{
		dataList = Utils.readCommonDataCSV(filePath);
	}

	public int getDataNum()
	{
		if (dataList == null)
		{
			return 0;
		}
		return dataList.Count;
	}

	public Hashtable getDataInfo(int dataId)
	{
		for (int i = 0; i < getDataNum(); i++)
		{
			var item = dataList[i];
			// The first row with a matching id wins, so duplicated ids hide any later rows.
			if (item.intForKey(keyDataId) == dataId)
			{
				return item;
			}
		}
		return null;
	}

	public int getId(int idx)
	{
		var id = 0;
		// Only the upper bound is checked; an idx at or past the end returns 0.
		if (idx < getDataNum())
		{
			var item = dataList[idx];
			id = item.intForKey(keyDataId);
		}
		return id;
	}

	public string getName(int dataId)
	{
		var info = getDataInfo(dataId);
		// An unknown id gives the literal "N/A" without a localization lookup, while
		// getDescription gives an empty string.
		if (null == info) { return "N/A"; }
		var nameStr = info.strForKey(keyName);
		return Localization.Get(nameStr);
	}

	public string getDescription(int dataId)
	{
		var info = getDataInfo(dataId);
		if (null == info) { return string.Empty; }
		var descriptionStr = info.strForKey(keyDescription);
		return Localization.Get(descriptionStr);
	}
}
