// Stand-in for the Java class com.elronia.herosdk.PayActivity (MelvoNex payment): answers unpaid unless Engine.billingPaid.
using System;
using com.elronia.unity.data;
using java.util;
using UnityEngine;

namespace com.elronia.herosdk {

	internal class PayActivity {
		private static AndroidJavaProxy callback;

		public static void setPayCallback(AndroidJavaProxy proxy) {
			Debug.Log("PayActivity.setPayCallback");
			callback = proxy;
		}

		public static void pay(PayData payData) {
			object productId = payData.map != null ? payData.map.get("productId") : null;
			Debug.LogFormat("PayActivity.pay: {0}, price {1}, productId {2}, paid {3}", payData.goodsDesc, payData.price, productId, Engine.billingPaid);
			HashMap result = new HashMap();
			result.put("productId", productId);
			if (!Engine.billingPaid) {
				result.put("errorMessage", "payment not completed");
				if (callback != null) {
					callback.Invoke("onPayFailure", new object[] { result });
				}
				return;
			}
			result.put("transactionId", Guid.NewGuid().ToString("N"));
			result.put("paymentType", "melvonex");
			result.put("currencyType", "CNY");
			result.put("currencyAmount", payData.price.ToString());
			if (callback != null) {
				callback.Invoke("onPaySuccess", new object[] { result });
			}
		}
	}
}
