/// <summary>
/// Game-wide enums for challenges, bundle types, game states, props, equipment slots, shop item
/// states, languages, currencies, supplies, publishers, item quality and stage ids; most of them
/// pin explicit integer values.
/// </summary>
public enum kChallengeId
{
    fastVictory = 1,
    noKill = 2,
    combo = 3,
}

public enum kBundleType
{
    stage,
    commonData,
    /// <summary>
    /// num is 2, the count of the members above it.
    /// </summary>
    num
}

public enum kGameStatus
{
    none,       // 空闲状态
    ready,      // 就绪状态
    ongoing,    // 进行状态
    victory,    // 胜利状态
    failed,     // 失败状态


}

public enum kPropId
{
    bomb            = 1,
    shield          = 2,// 护盾
    iceBomb         = 3,// 冰冻
    torpedo         = 4,
    healPotion      = 5,
    gun             = 6

}

public enum kEquipSlot
{
    head,
    body,
    hand,
    shoe
}

public enum ShopEquipmentItemStatus
{
    OnSale,
    OnSaleSelected,
    SoldOut
}

public enum kLangId
{
    auto = 0,
    chn_s = 1,
    chn_t = 2,
    en = 3,
    span = 4,
    por = 5,
    fr = 6,
    ger = 7,
    it = 8,
    jp = 9,
    kr = 10,
    /// <summary>
    /// num equals 11, the count of members from auto through kr.
    /// </summary>
    num = 11,
}

public enum kMoneyType
{
    coin   = 0,
    cube   = 1,
    diamond = 2,
    heart  = 3,
    iap = 99, // in game shop 
}


/// <summary>
/// bomb through gun follow kPropId's order, with 220001 to 220006 standing against 1 to 6.
/// </summary>
public enum kSupplyId
{
    invalid = 0,
    bomb = 220001,
    shield = 220002,
    freeze = 220003,
    torpedo = 220004,
    heal = 220005,
    gun = 220006,
    end = 220007,
    coin = 220008,
}


public enum kPublisher
{
    editor,
    iOSAppStore,
    androidGooglePlay,
    androidTaptap,
}
public enum kQuality
{
    white,
    green,
    blue,
    purple,
    orange
}
public enum kStageId
{
    guide = 10000,
    coin = 10001
}
