/// <summary>
/// Holds server addresses and request paths. Most paths are relative, and several contain {0} and
/// {1} placeholders that must be filled in before a request is built.
/// </summary>
public static class UrlPath
{

    public const string requestRoot = "http://api.gamestudio.example";
    /// <summary>
    /// signUrl ends with userId=, so the user id is appended directly after it.
    /// </summary>
    public const string signUrl = "http://www.gamestudio.example:19728/home?userId=";
    public const string followUsUrl = "https://www.facebook.com/ExampleGamePage";


    
    /**
     * For test
     */
    public const string testPost = "hello-world/post/hello";
    public const string testGet = "hello-world";
    
    

    /**
     * For Version Control
     */
    public const string appVersion = "game/v1/version?platform={0}";
    /// <summary>
    /// assetBundle, like appVersion above, takes the platform as {0}.
    /// </summary>
    public const string assetBundle = "game/v1/resversion?platform={0}";
    
    
    
    /**
     * For Server List
     */
    public const string serverList = "game/v1/server";
    public const string noticeBoard = "game/v1/notice";


    /**
     * For Map
     */
    public const string map = "map/v1/position";
    /// <summary>
    /// Each block path takes blockId as {0} and regionIndex as {1}, in that order.
    /// </summary>
    public const string mapBlock = "map/v1/block?blockId={0}&regionIndex={1}";
    public const string mapBlockLandform = "map/v1/landform?blockId={0}&regionIndex={1}";
    public const string mapBlockResourcePoint = "map/v1/resourcepoint?blockId={0}&regionIndex={1}";
    public const string mapBlockEnemyPoint = "map/v1/enemypoint?blockId={0}&regionIndex={1}";
    /// <summary>
    /// mapRange and blockRow take no placeholders.
    /// </summary>
    public const string mapRange = "map/lola";
    public const string blockRow = "map/blockdir";






    /**
     * For version 2.0 for Stage
     */
    public const string userLogin = "user/v1/login";
    public const string anonyLogin = "user/v1/create";
    public const string anonyToFormal = "user/v1/upgrade";
    public const string verifyCode = "/user/v1/verify/code";
}
