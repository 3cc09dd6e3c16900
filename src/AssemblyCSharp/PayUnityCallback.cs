/*
 * Receives payment results from the Android pay screen as a Java interface proxy. On success it
 * copies the Java result map into a Hashtable and marks it successful. It then records the
 * purchase for the user, reports it to analytics, and broadcasts it as an iapResult notification
 * that scene controllers listen for. On failure it only logs.
 */
using UnityEngine;
using System.Collections;

namespace AssemblyCSharp
{
	public class PayUnityCallback : AndroidJavaProxy
	{
		public PayUnityCallback () : base ("com.elronia.unity.callback.PayCallback")
        {
		}
		
		public void onPaySuccess (AndroidJavaObject obj)
		{
			Hashtable table = toHashMap (obj);
			// Listeners read this flag to tell success from failure.
			table ["success"] = true;
			IapController.processPruchaseResultForUserData(table.strForKey("productId"));
			ReYunSDKController.current.trackPaySuccess(table.strForKey("transactionId"), table.strForKey("paymentType"), table.strForKey("currencyType"), table.floatForKey("currencyAmount") / 100.0f);	//ReYun的价格要求是float类型，而melvonex返回的是分为单位
			NotificationCenter.DefaultCenter ().postNotification ("iapResult", table);

		}
		
		public void onPayFailure (AndroidJavaObject obj)
		{
			Debug.Log ("IAP_FAILURE");
		}

		private Hashtable toHashMap(AndroidJavaObject map)
		{
			Hashtable table = new Hashtable ();
			// Both keys and values are read as strings; keys can't clash because they come from a
			// Java map.
			using (AndroidJavaObject entrySetObj = map.Call<AndroidJavaObject> ("entrySet"))
			{
				AndroidJavaObject[] entrySetObjs = entrySetObj.Call<AndroidJavaObject[]> ("toArray");
				int size = map.Call<int> ("size");
				for (int i = 0; i < size; i++)
				{
					AndroidJavaObject entryObj = entrySetObjs [i];
					string key = entryObj.Call<string> ("getKey");
					string value = entryObj.Call<string> ("getValue");
					table.Add (key, value);
				}
			}
			return table;
		}
	}
}
