/*
 * Reads stage rows from the "Stage" table keyed by stageId. It returns the coin unlock price and
 * the "rmb" unlock price, or 0 for either when no row matches.
 */
using System.Collections;


public class StageManager : CSVManager<StageManager>
{
	protected override void initKey ()
	{
		filePath = "Stage";
		keyDataId = "stageId";
	}

	/// <summary>
	/// 金币解锁
	/// </summary>
	public int getUnlockPrice(int stageId)
	{
		Hashtable data = getDataInfo(stageId);
		if (data == null)
			return 0;

		return data.intForKey("unlockPrice");
	}

	/// <summary>
	/// 人民币解锁
	/// </summary>
	public int getUnlockRmb(int stageId)
	{
		Hashtable data = getDataInfo(stageId);
		if (data == null)
			return 0;

		return data.intForKey("rmb");
	}
}
