/*
 * A pickup that applies one effect when the character touches it. The SupplyRabbit spawns it with
 * a SupplyInfo; Start loads its model from that id. OnTriggerEnter reacts only to the Character
 * layer, dispatches on supplyId and then destroys the pickup. info.damage and info.duration are
 * reused per kind as damage, heal amount or lifetime; extra holds the coin amount.
 */
using UnityEngine;

public class Supply : MonoBehaviour
{
    public SupplyInfo info;

    public GameObject model;

    public object extra;

    private void Start()
    {
        // Without info there is no id to choose a model from, so the pickup stays invisible.
        if (null == info)
        {
            return;
        }

        initModel();
    }

    private void Update()
    {
    }

    private void initModel()
    {
        string prefabName = info.supplyId.ToString();
        GameObject prefab = CommonUI.loadPrefabFromAssetBundle("Supply", prefabName);
        if (null == prefab)
        {
            return;
        }

        model = Instantiate<GameObject>(prefab);
        CommonUI.addChild(gameObject, model);
    }

    protected void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Character"))
        {
            // trigger supply
            switch ((kSupplyId)info.supplyId)
            {
                case kSupplyId.freeze:
                    didTriggerFreeze();
                    break;
                case kSupplyId.bomb:
                    didTriggerBomb();
                    break;
                case kSupplyId.shield:
                    didTriggerShield();
                    break;
                case kSupplyId.heal:
                    didTriggerHeal();
                    break;
                case kSupplyId.torpedo:
                    didTriggerTorpedo();
                    break;
                case kSupplyId.gun:
                    didTriggerGun();
                    break;
                case kSupplyId.coin:
                    didTriggerCoin();
                    break;

                default:
                    break;
            }

            // The pickup is removed on touch even when the id matches no case.
            Destroy(gameObject);
        }
    }

    private void didTriggerBomb()
    {
        Skill_Circle skill = Skill_Circle.create();
        if (null != skill)
        {
            skill.transform.position = transform.position;
            skill.targetMask |= Skill.TargetBit.enemy;
            skill.damage = info.damage;
            skill.range = 15f;
            skill.effectName = "SupplyExplodeEffect";
            skill.soundName = "UltimateExplosive";
            skill.lifeTime = 5f;
            skill.cast();
        }
    }

    private void didTriggerFreeze()
    {
        Skill_Circle skill = Skill_Circle.create();
        if (null != skill)
        {
            skill.transform.position = transform.position;
            skill.targetMask |= Skill.TargetBit.enemy;
            skill.damage = info.damage;
            skill.range = 10f;
            skill.effectName = "SupplyFrozenEffect";
            skill.soundName = "UltimateFrozen";
            skill.lifeTime = 3f;
            skill.cast();
        }

        // Only enemies parented under enemyNode are frozen, each through a Debuff on its body that
        // lasts info.duration.
        Enemy[] enemies = MainSceneController.current.enemyNode.GetComponentsInChildren<Enemy>();
        if (null != enemies)
        {
            for (int i = 0; i < enemies.Length; ++i)
            {
                Enemy enemy = enemies[i];

                GameObject go = new GameObject("Debuff");
                Transform enemyBody = enemy.findEnemyBody();
                go.transform.position = enemyBody.position;
                // Parenting to the enemy body makes the debuff follow the enemy and go away with
                // it.
                go.transform.parent = enemyBody;

                Debuff buff = go.AddComponent<Debuff>();
                buff.debuffName = "Frozen";
                buff.effectName = "FrozenEffect";
                buff.target = enemy;
                buff.moveSlow = 1f;
                buff.frozen = true;
                buff.totalTime = info.duration;
            }
        }
    }

    private void didTriggerHeal()
    {
        Character ch = MainSceneController.current.character;

        GameObject prefab = CommonUI.loadPrefabFromAssetBundle("Effects", "SupplyHpEffect");
        if (null != prefab)
        {
            GameObject go = Instantiate<GameObject>(prefab);
            CommonUI.addChild(ch.gameObject, go);
            Destroy(go, 2f);
        }

        AudioPlayer.current.playSound("Heal", 0.3f);

        // For heal supplies the damage field is the amount of health restored.
        int hpToAdd = info.damage;
        ch.heal(hpToAdd);
        ch.nameBoard.showHeal(hpToAdd);
    }

    private void didTriggerShield()
    {
        Character target = MainSceneController.current.character;

        Skill_Field skill = Skill_Field.create();
        if (null != skill)
        {
            // The field skill is parented to the character so it moves with them. The Buff keeps
            // the character immortal for info.duration.
            CommonUI.addChild(target.gameObject, skill.gameObject);
            skill.damage = info.damage;
            skill.range = 2.5f;
            skill.effectName = "SupplyShieldEffect";
            skill.soundName = "Shield";
            skill.lifeTime = info.duration;
            skill.cast();

            GameObject go = new GameObject("buff");
            CommonUI.addChild(target.gameObject, go);

            Buff buff = go.AddComponent<Buff>();
            buff.buffName = "Shield";
            buff.target = target;
            buff.immortal = true;
            buff.totalTime = info.duration;
        }
    }

    private void didTriggerTorpedo()
    {
        Character ch = MainSceneController.current.character;
        Vector3 dir = ch.transform.forward;
        // Fires four torpedoes from the pickup: the character's facing, then each turned another
        // 90 degrees about the up axis, one per direction.
        for (int i = 0; i < 4; ++i)
        {
            Skill_Line skill = Skill_Line.create();
            if (null != skill)
            {
                skill.transform.position = transform.position;
                skill.transform.forward = dir;
                skill.damagePerFrame = info.damage;
                skill.range = 40f;
                skill.speed = 0.2f;
                skill.effectName = "SupplyTorpedoEffect";
                skill.soundName = "Torpedo";
                skill.cast();
            }
            dir = Quaternion.AngleAxis(90f, Vector3.up) * dir;
        }
    }

    private void didTriggerGun()
    {
        GameObject prefab = CommonUI.loadPrefabFromAssetBundle("Others", "400096");
        if (null == prefab)
        {
            return;
        }

        GameObject go = Instantiate<GameObject>(prefab);
        // Parenting the tower under supplyNode lets gameOver clear it along with the other
        // pickups.
        CommonUI.addChild(MainSceneController.current.supplyNode, go);

        go.transform.position = transform.position;
        go.transform.Rotate(0f, Random.Range(0f, 360f), 0f);
        ArcherTower at = go.AddComponent<ArcherTower>();
        at.damage = info.damage;
        at.range = 10f;
        at.interval = 0.05f;
        at.arrowSpeed = 20f;
        at.arrowGravity = 0f;
        at.bulletModelName = "Bullet_400096";

        // The tower exists only for info.duration seconds.
        Destroy(go, info.duration);
    }

    private void didTriggerCoin()
    {
        Character ch = MainSceneController.current.character;
        // The coin amount comes from extra; Convert.ToInt32 returns 0 when extra is null.
        int coin = System.Convert.ToInt32(extra);
        UserData.current.coin += coin;
        MoneyNode.refresh();
        ch.nameBoard.showCoin(coin);

        GameObject prefab = CommonUI.loadPrefabFromAssetBundle("Effects", "SupplyCoinEffect");
        if (null != prefab)
        {
            GameObject go = Instantiate<GameObject>(prefab);
            CommonUI.addChild(ch.gameObject, go);
            Destroy(go, 2f);
        }

        AudioPlayer.current.playSound("PickCoin", 1f);
    }
}
