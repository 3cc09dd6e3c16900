/// <summary>
/// Maps gameplay events to sound names. Most values match their constant names, but several differ,
/// and the nested Attack class holds skill sounds as paths under a Skill/ prefix.
/// </summary>
public static class SoundName
{
    /// <summary>
    /// mainBgm maps to "hmmBgm", a value that does not match the constant name.
    /// </summary>
    public const string mainBgm                 = "hmmBgm";
    /// <summary>
    /// userLevelUp and collectProp use values shorter than their names: "levelUp" and "collect".
    /// </summary>
    public const string userLevelUp             = "levelUp";
    public const string startBuild              = "startBuild";
    public const string completeBuild           = "completeBuild";
    public const string startProduce            = "startProduce";
    public const string startUpgradeWorkbench   = "startUpgradeWorkbench";
    public const string completeUpgradeWorkbench= "completeUpgradeWorkbench";
    public const string collectProp             = "collect";
    /// <summary>
    /// transmit and teleport are distinct strings and therefore distinct sounds, despite their
    /// similar names.
    /// </summary>
    public const string transmit                = "transmit";
    public const string putFurniture            = "putFurniture";
    public const string teleport                = "teleport";
    public const string reward                  = "reward";
    public const string unlockSlot              = "unlockSlot";
    public const string enemyDie                = "enemyDie";
    public const string newMail                 = "newMail";
    public const string completeQuest           = "completeQuest";
    public const string acceptQuest             = "acceptQuest";
    public const string openQuestDialog         = "openQuestDialog";

    public const string openPanel               = "openPanel";

    public const string pressBtn                = "pressBtn";
    
    public const string revive                  = "revive";

    public const string userDie                 = "userDie";
    
    
    public const string buyItem                 = "buyItem";

    public const string sellItem                = "sellItem";
    
    public const string bid                     = "bid";

    public const string pressNpcBubble          = "pressNpcBubble";

    public const string replenish               = "replenish";
    
    public const string selectFollower          = "selectFollower";

    public const string sendFollower            = "sendFollower";

    public const string operationSuccess        = "operationSuccess";

    public const string swapBuildingBox        = "swapBuildingBox";
    

    /// <summary>
    /// putBuildingBox reuses the "putFurniture" string, so it and putFurniture name the same sound;
    /// changing either value splits them apart.
    /// </summary>
    public const string putBuildingBox          = "putFurniture";


    /// <summary>
    /// Attack values are relative paths with a Skill/ prefix rather than bare names, unlike the
    /// outer constants.
    /// </summary>
    public static class Attack
    {
        public const string skillAngel              = "Skill/skillAngel";
        /// <summary>
        /// skillBounty's value spells out skillBountyHunter in full.
        /// </summary>
        public const string skillBounty             = "Skill/skillBountyHunter";
        public const string skillKnight             = "Skill/skillKnight";
        public const string skillRockStar           = "Skill/skillRockStar";
        public const string skillSoldier            = "Skill/skillSoldier";
        public const string skillDetective          = "Skill/skillDetective";
        public const string skillMage               = "Skill/skillMage";

        public const string skillDinosaur           = "Skill/skillDinosaur";
        public const string skillRushForward        = "Skill/skillRushForward";
        public const string skillDragEnemy          = "Skill/skillDragEnemy";
        public const string skillJumpBackward       = "Skill/skillJumpBackward";
        public const string skillSpeedBoost         = "Skill/skillSpeedBoost";
        public const string skillCharge             = "Skill/skillCharge";

        /// <summary>
        /// Boss entries add a suffix after an underscore, either _hit or _cast, to the sound name.
        /// </summary>
        public const string skillBossSuccubus_hit = "Skill/skillBossSuccubus_hit";
        public const string skillBossZombie_hit   = "Skill/skillBossZombie_hit";
        public const string skillBossVampire_cast = "Skill/skillBossVampire_cast";
    }
    
}
