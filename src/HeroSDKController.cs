/*
 * Scene singleton that starts the Android login helper in Start and handles SDK results in the
 * UnityMessage_ methods, all of which only log except the purchase-success one.
 */
using UnityEngine;

public class HeroSDKController : MonoBehaviour
{
    public static HeroSDKController current;

    protected void Awake()
    {
        current = this;
    }

    // Use this for initialization
    void Start()
    {
        // Login begins in Start, after Awake has set current.
        loginSDK();
    }

    // Update is called once per frame
    void Update()
    {
    }

    protected void OnDestroy()
    {
        // Cleared so callers of current see null once this object is gone.
        current = null;
    }

    void loginSDK()
    {
        Debug.Log("HeroSDKController=> start login SDK");
        HeroSDKBridge_login();
    }

    public void startIap(string productId, string userName)
    {
        HeroSDKBridge_startIap(productId, userName);
    }

    #region calls on native

    void HeroSDKBridge_login()
    {
        AssemblyCSharp.AndroidLoginHelper.sharedHelper().init();
    }

    void HeroSDKBridge_startIap(string productId, string userName)
    {
    }

    void UnityMessage_loginSuccess(string msg)
    {
        Debug.Log("HeroSDKController=> login Success");
    }

    void UnityMessage_loginFailed(string msg)
    {
        Debug.Log("HeroSDKController=> login Failed");
    }

    void UnityMessage_iapSuccess(string msg)
    {
        Debug.Log("HeroSDKController=> iap Success");
        // Every success grants a fixed 500 coins whatever msg holds, then refreshes the money
        // display.
        int coinAdded = 500;
        UserData.current.coin += coinAdded;
        MoneyNode.refresh();
    }

    void UnityMessage_iapFailed(string msg)
    {
        Debug.Log("HeroSDKController=> iap Failed");
    }

    #endregion
}
