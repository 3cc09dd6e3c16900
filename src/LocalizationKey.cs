/// <summary>
/// Groups the string keys for looking up localized text. Top-level keys carry a ui_ prefix, while
/// the nested Common and ErrMsg groups use bare names.
/// </summary>
public static class LocalizationKey
{
    public const string restoreSuccess = "ui_restoreSuccess";
    /// <summary>
    /// The constant name and key differ: notEnoughMoney resolves to "ui_notEnoughGold".
    /// </summary>
    public const string notEnoughMoney = "ui_notEnoughGold";
    public const string myEquipment = "ui_myEquipment";
    /// <summary>
    /// buy here is "ui_buy", which is distinct from Common.buy, the bare "buy"; qualify the name to
    /// pick the right one.
    /// </summary>
    public const string buy = "ui_buy";

    public static class Common 
    {
        public const string none = "none";
        public const string ok = "ok";
        public const string cancel = "cancel";
        public const string iSee = "iSee";
        public const string error = "error";
        public const string unknown = "unknown";
        public const string close = "close";
        public const string buy = "buy";
        public const string success = "success";
        public const string failed = "failed";
        public const string hint = "hint";
        public const string dailyReward = "dailyReward";
        public const string reg = "reg";
        public const string reachMaxLevel = "reachMaxLevel";
        public const string quickFinishConfirm = "quickFinishConfirm";
        public const string quickFinish = "quickFinish";
        public const string nickname = "nickname";
        public const string level = "level";
        public const string reputation = "reputation";
        public const string back = "back";
        public const string retry = "retry";
        public const string backpack = "backpack";
        public const string storage = "storage";
        public const string quitGame = "quitGame";
    }

    /// <summary>
    /// ErrMsg keys cover server, message-type and socket failures, plus a coin shortage.
    /// </summary>
    public static class ErrMsg
    {
        public const string serverError       = "serverError";
        public const string invalidMsgType    = "invalidMsgType";
        public const string unknownError      = "unknownError";
        public const string serverFull        = "serverFull";
        public const string socketConnectFailed = "socketConnectFailed";
        public const string socketDisconnected = "socketDisconnected";
        /// <summary>
        /// notEnoughCoin is a separate key from the top-level notEnoughMoney, with a different
        /// string and no prefix.
        /// </summary>
        public const string notEnoughCoin       = "notEnoughCoin";
    }
}
