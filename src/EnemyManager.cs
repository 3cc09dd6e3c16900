/// <summary>
/// Reads enemy stats from the Enemy CSV through CSVManager: initKey points the base at that file
/// and makes enemyType the row id, and this class's empty constructor runs after the base
/// constructor has already loaded the rows. Each getter finds the row with getDataInfo and falls
/// back to a fixed value when the type has no row. The fallback is 0 for numeric stats, 2 for
/// height, melee for attack mode and walk for move mode. Height, attack mode and move mode also
/// pass that same value as the lookup's default.
/// </summary>
public class EnemyManager : CSVManager<EnemyManager>
{
	public EnemyManager()
	{
		
	}

	protected override void initKey()
	{
		filePath = "Enemy";
		keyDataId = "enemyType";
	}

	public int getHpMax(int enemyType)
	{
		var info = getDataInfo(enemyType);
		if (null == info) { return 0; }
		return info.intForKey("hpMax");
	}

	public int getAttackPower(int enemyType)
	{
		var info = getDataInfo(enemyType);
		if (null == info) { return 0; }
		return info.intForKey("attackPower");
	}

	public float getAttackRange(int enemyType)
	{
		var info = getDataInfo(enemyType);
		if (null == info) { return 0; }
		return info.floatForKey("attackRange");
	}

	public float getAttackInterval(int enemyType)
	{
		var info = getDataInfo(enemyType);
		if (null == info) { return 0; }
		return info.floatForKey("attackInterval");
	}

	public float getMoveSpeed(int enemyType)
	{
		var info = getDataInfo(enemyType);
		if (null == info) { return 0; }
		return info.floatForKey("moveSpeed");
	}

	public int getScore(int enemyType)
	{
		var info = getDataInfo(enemyType);
		if (null == info) { return 0; }
		return info.intForKey("score");
	}

	public int getDropCoin(int enemyType)
	{
		var info = getDataInfo(enemyType);
		if (null == info) { return 0; }
		return info.intForKey("dropCoin");
	}

	public float getHeight(int enemyType)
	{
		var info = getDataInfo(enemyType);
		if (null == info) { return 2f; }
		return info.floatForKey("height", 2f);
	}

	public Enemy.kAttackMode getAttackMode(int enemyType)
	{
		var info = getDataInfo(enemyType);
		if (null == info) { return Enemy.kAttackMode.melee; }
		return info.valueForKey<Enemy.kAttackMode>("attackMode", Enemy.kAttackMode.melee);
	}

	public Enemy.kMoveMode getMoveMode(int enemyType)
	{
		var info = getDataInfo(enemyType);
		if (null == info) { return Enemy.kMoveMode.walk; }
		return info.valueForKey<Enemy.kMoveMode>("moveMode", Enemy.kMoveMode.walk);
	}
}
