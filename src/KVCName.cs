/// <summary>
/// Holds the string keys used to read and write named fields, one constant per key. Each value is a
/// compile-time const, so C# copies it into every assembly that references it, and code built
/// separately keeps the old string until it is recompiled.
/// </summary>
public static class KVCName
{
    /// <summary>
    /// 第一层KVC
    /// </summary>
    public const string userId = "userId";
    public const string nickName = "nickName";
    public const string sex = "sex";
    public const string coin = "coin";
    public const string cube = "cube";
    public const string diamond = "diamond";
    public const string heart = "heart";
    /// <summary>
    /// coinMax and cubeMax pair with the coin and cube keys above.
    /// </summary>
    public const string coinMax = "coinMax";
    public const string cubeMax = "cubeMax";
    public const string energy = "energy";
    public const string level = "level";
    public const string exp = "exp";
    public const string reputation = "reputation";
    public const string familyId = "familyId";
    public const string familyName = "familyName";
    public const string familyIconId = "familyIconId";
    public const string curEnergyTime = "curEnergyTime";
    public const string attackRange = "attackRange";
    public const string attackPower = "attackPower";
    public const string resilience = "resilience";
    public const string agility = "agility";
    public const string luck = "luck";
    /// <summary>
    /// Each key ending in Level pairs with the stat key of the same stem above; for example,
    /// attackRange pairs with attackRangeLevel.
    /// </summary>
    public const string attackRangeLevel = "attackRangeLevel";
    public const string attackPowerLevel = "attackPowerLevel";
    public const string resilienceLevel = "resilienceLevel";
    public const string agilityLevel = "agilityLevel";
    public const string luckLevel = "luckLevel";

    public const string errCode = "errCode";
    public const string errMsg = "errMsg";
    public const string careerId = "careerId";
    public const string curCareer = "curCareer";
    public const string skinColor = "skinColor";
    public const string careerList = "careerList";
    public const string longitude = "longitude";
    public const string latitude = "latitude";
    public const string lola = "lola";
    public const string blockId = "blockId";
    public const string x = "x";
    public const string y = "y";
    public const string z = "z";
    public const string regionId = "regionId";
    public const string mapLayer = "mapLayer";
    /// <summary>
    /// Here the constant name and value differ: rotation maps to the one-letter string "r", so a
    /// search for "rotation" finds this constant but not the raw key.
    /// </summary>
    public const string rotation = "r";
    public const string rank = "rank";
    public const string type = "type";
    public const string status = "status";
    public const string buildingInfo = "buildingInfo";
    public const string inventoryInfo = "inventoryInfo";
    /// <summary>
    /// chatpush, friendlist, addfriend and removefriend are all lowercase with no word breaks, so
    /// their strings have to be spelled exactly that way.
    /// </summary>
    public const string chatpush = "chatpush";
    public const string friendlist = "friendlist";
    public const string addfriend = "addfriend";
    public const string removefriend = "removefriend";
    public const string miss = "miss";
    public const string critical = "critical";
    public const string auctionId = "auctionId";
    public const string hp = "hp";
    public const string damage = "damage";
    public const string farmed = "farmed";
    public const string id = "id";
    public const string delta = "delta";
    public const string isInteracting = "isInteracting";
    public const string dueTime = "dueTime";
    public const string totalTime = "totalTime";
    public const string roomLuxury = "roomLuxury";
    /// <summary>
    /// 玩家在该阶段的道具id
    /// </summary>
    public const string propId = "propId";
    /// <summary>
    /// 玩家在该阶段的道具数量
    /// </summary>
    public const string propCnt = "propCnt";

    /// <summary>
    /// WorkbenchProductionList and GuildDonation start with a capital letter while every other key
    /// here starts lowercase; each of the two values still equals its constant name.
    /// </summary>
    public const string WorkbenchProductionList = "WorkbenchProductionList";

    public const string url = "url";
    public const string GuildDonation = "GuildDonation";

}
