/*
 * Forwards analytics events to ReYunTrack through a scene singleton. Start initialises tracking,
 * logs an app launch, registers the device once behind a PlayerPrefs flag and logs a login on
 * every start, and OnDestroy logs an app quit. Payment events and events named in TrackEventName
 * pass straight through to the tracker.
 */
using UnityEngine;

public class ReYunSDKController : MonoBehaviour {

    public static ReYunSDKController current;

    // Use this for initialization
    protected void Awake()
    {
        current = this;
    }


    // Use this for initialization
    void Start () {
        // Initialisation runs before the launch, register and login events below.
        ReYunTrack.Instance.Track_Init("YOUR_REYUN_APP_KEY", "1");
        trackEvent(TrackEventName.appLaunch);
        // The flag defaults to 0, so registration is sent on the first start and skipped once the
        // flag is 1.
        if (PlayerPrefs.GetInt("ReYunRegister", 0) == 0) {
            trackRegister();
            PlayerPrefs.SetInt("ReYunRegister", 1);
        }
        trackLogin();
    }

	// Update is called once per frame
	void Update () {

    }

    protected void OnDestroy()
    {
        trackEvent(TrackEventName.appQuit);
        current = null;
    }

    //注册账户[一次]：如果在游戏中实现了注册账户的功能
    public void trackRegister() {
        // The device ID serves as the account ID for both register and login.
        string strDeviceID = ReYunTrack.Instance.Track_getDeviceId();
        ReYunTrack.Instance.Track_Register(strDeviceID);
    }

    //登入账户[每次]
    public void trackLogin() {
        string strDeviceID = ReYunTrack.Instance.Track_getDeviceId();
        ReYunTrack.Instance.Track_Login(strDeviceID);
    }

    //支付请求事件
    public void trackPayStart(string transactionId, string paymentType, string currencyType, float price) {
        ReYunTrack.Instance.Track_SetPaymentStart(transactionId, paymentType, currencyType, price);
    }

    //支付成功时的事件
    public void trackPaySuccess(string transactionId, string paymentType, string currencyType, float price) {
        // IapController.ProcessPurchase calls this with the transaction ID, the localized product
        // title as payment type, the ISO currency code and the localized price.
        ReYunTrack.Instance.Track_SetPayment(transactionId, paymentType, currencyType, price);
    }

    public void trackEvent(string eventName) {
        ReYunTrack.Instance.Track_SetEvent(eventName);
    }
}

/// <summary>
/// Event name constants for trackEvent; each value equals its field name.
/// </summary>
public class TrackEventName
{
    public const string appLaunch = "appLaunch";
    public const string appQuit = "appQuit";
    public const string enterStageScene = "enterStageScene";
    public const string enterIapScene = "enterIapScene";
    public const string enterSkinScene = "enterSkinScene";
    public const string enterSupplyScene = "enterSupplyScene";
    public const string enterEquipmentScene = "enterEquipmentScene";
    public const string enterLeaderboard = "enterLeaderboard";
    public const string refreshEquipment = "refreshEquipment";
    public const string buyEquipment = "buyEquipment";
    public const string buySupply = "buySupply";
    public const string upgradeSupply = "upgradeSupply";
    public const string buySkin = "buySkin";
    public const string buyStage = "buyStage";
    public const string watchAds_menu = "watchAds_menu";
    public const string watchAds_revive = "watchAds_revive";
    public const string watchAds_coinNotEnough = "watchAds_coinNotEnough";
    public const string iapCoinStart = "iapCoinStart";
    public const string iapCoinSuccess = "iapCoinSuccess";
    public const string iapCoinFailed = "iapCoinFailed";
    public const string startStage = "startStage";
    public const string victory = "victory";
    public const string gameOver = "gameOver";
}
