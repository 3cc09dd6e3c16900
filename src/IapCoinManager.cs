/*
 * Reads coin purchase rows from the "IapCoin" table keyed by coinId. getRmb reads the price
 * column, while getCoinReward uses a fixed id-to-amount switch instead of the table and returns 0
 * for any other id.
 */
using System.Collections;


public class IapCoinManager : CSVManager<IapCoinManager>
{
	protected override void initKey ()
	{
		filePath = "IapCoin";
		keyDataId = "coinId";
	}

	/// <summary>
	/// 金币的价格
	/// </summary>
	public int getRmb(int coinId)
	{
		Hashtable data = getDataInfo(coinId);
		if (data == null)
			return 0;

		return data.intForKey("rmb");
	}

	/// <summary>
	/// 金币奖励数量
	/// </summary>
	public int getCoinReward(int coinId)
	{
		int coin = 0;
		switch (coinId) {
		case 2200081:
			coin = 1200;
			break;
		case 2200082:
			coin = 6300;
			break;
		case 2200083:
			coin = 13200;
			break;
		case 2200084:
			coin = 28800;
			break;
		default:
			break;
		}
		return coin;
	}
}
