/// <summary>
/// Maps short constant names to scene name strings, each a PascalCase name ending in Scene; for
/// example, launch gives LaunchScene and iapCoin gives IapCoinScene.
/// </summary>
public static class SceneName
{
    public const string launch = "LaunchScene";
    public const string login  = "LoginScene";
    public const string reg    = "RegScene";
    public const string main   = "MainScene";
    public const string menu   = "MenuScene";

    public const string setting     = "SettingScene";
    public const string equipment   = "EquipmentScene";
    public const string skin        = "SkinScene";
    public const string stage       = "StageScene";
    public const string supply      = "SupplyScene";
    public const string iapCoin      = "IapCoinScene";

}
