/*
 * Looks up prop rows in the "Prop" table by propId and returns the price column, or 0 when no row
 * exists.
 */
using System.Collections;


public class PropManager : CSVManager<PropManager>
{
	protected override void initKey ()
	{
		filePath = "Prop";
		keyDataId = "propId";
	}

	/// <summary>
	/// 道具的价格
	/// </summary>
	public int getPrice(int propId)
	{
		Hashtable data = getDataInfo(propId);
		if (data == null)
			return 0;

		return data.intForKey("price");
	}
}
