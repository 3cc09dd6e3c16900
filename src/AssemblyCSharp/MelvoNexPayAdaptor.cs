/*
 * Turns a stage, skin or coin pack into a native Android payment. Each startPay method looks up
 * the item's product id from its numeric id, stores it in a one-entry map under productId, and
 * calls the matching WithDict method. That method reads the price and description and forwards all
 * three to the shared pay helper. Callers who build their own parameter map can call the WithDict
 * forms directly.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	public class MelvoNexPayAdaptor
	{
		private static MelvoNexPayAdaptor instance = new MelvoNexPayAdaptor ();

		const string payProductIdKey = "productId";
		AndroidPayHelper androidPayHelper = AndroidPayHelper.sharedHelper ();

		private MelvoNexPayAdaptor ()
	    {
	    }

		public void startPayStage(StageInfo stageInfo)
		{
			// The stage id is turned into a string before lookup, the same way skins and coin
			// packs are looked up.
			string productId = IapController.getProductId(stageInfo.stageId.ToString());
			Dictionary<string, string> dict = androidPayHelper.createDictWithSingleValue (payProductIdKey, productId);
			startPayStageWithDict (stageInfo, dict);
		}

		public void startPayStageWithDict(StageInfo stageInfo, Dictionary<string, string> dict)
		{
			// unlockRmb is passed on as an int; the stage screen shows this same value divided by
			// 100, so 600 appears as ￥6.00.
			int price = stageInfo.unlockRmb;
			string goodsDesc = stageInfo.stageName;
			androidPayHelper.pay (goodsDesc, price, dict);
		}
	

		public void startPaySkin(SkinInfo skinInfo)
		{
			string productId = IapController.getProductId(skinInfo.skinId.ToString());
			Dictionary<string, string> dict = androidPayHelper.createDictWithSingleValue (payProductIdKey, productId);
			startPaySkinWithDict (skinInfo, dict);
		}

		public void startPaySkinWithDict(SkinInfo skinInfo, Dictionary<string, string> dict)
		{
			int price = skinInfo.unlockRmb;
			string goodsDesc = skinInfo.skinName;
			androidPayHelper.pay (goodsDesc, price, dict);
		}

		public void startPayCoin(int iapCoinId)
		{
			string productId = IapController.getProductId(iapCoinId.ToString());
			Dictionary<string, string> dict = androidPayHelper.createDictWithSingleValue (payProductIdKey, productId);
			startPayCoinWithDict (iapCoinId, dict);
		}

		public void startPayCoinWithDict(int iapCoinId, Dictionary<string, string> dict)
		{
			// Coin packs have no info object, so their price and name come from the coin manager
			// under the same id.
			IapCoinManager coinManager = CSVManager<IapCoinManager>.sharedManager ();
			int price = coinManager.getRmb (iapCoinId);
			string goodsDesc = coinManager.getName (iapCoinId);
			androidPayHelper.pay (goodsDesc, price, dict);
		}

		public static MelvoNexPayAdaptor sharedAdaptor ()
		{   
			return instance;
		}
	}
}
