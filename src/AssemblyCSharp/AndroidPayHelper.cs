/*
 * Sends a purchase from C# to the native Android pay screen. pay turns the extra parameters into a
 * Java HashMap and wraps them, with the description and price, in a Java pay-data object.
 * launchPayActivity then registers a fresh callback proxy and hands that object to the pay
 * activity's static methods. The one shared instance is reached through sharedHelper.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
    public class AndroidPayHelper
    {
	    private static AndroidPayHelper instance = new AndroidPayHelper ();

	    const string payDataClassDefinition = "com.elronia.unity.data.PayData";
	    const string entryActivityClassDefinition = "com.elronia.herosdk.PayActivity";

	    private AndroidPayHelper ()
	    {
	    }

	    /**
	     *@param 支付时使用的参数
	     */
	    public void pay (string goodsDesc, int price, Dictionary<string, string> dict)
	    {
		    // The using blocks release both Java references once the call returns. A null dict
		    // gives a null map, which is passed on as it is.
		    using (AndroidJavaObject payDict = dictToMap (dict))
		    {
			    using (AndroidJavaObject payData = new AndroidJavaObject (payDataClassDefinition, goodsDesc, price, payDict))
			    {
				    launchPayActivity (payData);
			    }
		    }
	    }

	    public Dictionary<string, string> createDictWithSingleValue (string key, string value)
	    {
		    Dictionary<string, string> dict = new Dictionary<string, string> ();
		    dict.Add (key, value);
		    return dict;
	    }

	    private AndroidJavaObject dictToMap (Dictionary<string, string> dict)
	    {
		    if (dict == null)
		    {
			    return null;
		    }

		    AndroidJavaObject map = new AndroidJavaObject ("java.util.HashMap");

		    foreach (KeyValuePair<string, string> entry in dict)
		    {
			    // The previous value that put returns is ignored; keys never repeat because they
			    // come from a Dictionary.
			    map.Call<string> ("put", entry.Key, entry.Value);
		    }

		    return map;
	    }
	    
        private void launchPayActivity (AndroidJavaObject payData)
	    {
		    AndroidJavaClass clazz = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		    AndroidJavaObject activity = clazz.GetStatic<AndroidJavaObject> ("currentActivity");
		    AndroidJavaClass entryActivityClazz = new AndroidJavaClass (entryActivityClassDefinition); 
		    PayUnityCallback payCallback = new PayUnityCallback ();
		    // The callback is set before pay so the result of this purchase reaches the new proxy.
		    entryActivityClazz.CallStatic ("setPayCallback", payCallback);
		    entryActivityClazz.CallStatic ("pay", payData);
	    }

	    public static AndroidPayHelper sharedHelper ()
	    {   
            return instance;
	    }
    } // End class
}
