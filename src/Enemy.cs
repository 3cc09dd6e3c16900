using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// An enemy of the table type enemyType, which must be set before Start. Its behaviour tree
/// (EnemyAI_*) reads the flags and stats here; it chases the hero.
/// </summary>
public class Enemy : Player {

	public enum kAttackMode {
		melee,
		bullet
	}

	public enum kMoveMode {
		walk,
		jump
	}

	public int enemyType;

	public bool isDying;
	public bool isHurting;

	public int hp;
	public float height;
	public int attackPower;
	public float attackRange;
	public float attackInterval;
	public kAttackMode attackMode;
	public kMoveMode moveMode;
	public int score;
	public int dropCoin;

	public Transform target;
	public NavMeshAgent agent;
	public Transform firePoint;

	float moveSpeed;
	float moveSpeedMultiplier = 1f;

	protected override void Start() {
		base.Start();

		EnemyManager em = CSVManager<EnemyManager>.sharedManager();
		hp = em.getHpMax(enemyType);
		attackPower = em.getAttackPower(enemyType);
		attackRange = em.getAttackRange(enemyType);
		attackInterval = em.getAttackInterval(enemyType);
		moveSpeed = em.getMoveSpeed(enemyType);
		score = em.getScore(enemyType);
		dropCoin = em.getDropCoin(enemyType);
		height = em.getHeight(enemyType);
		attackMode = em.getAttackMode(enemyType);
		moveMode = em.getMoveMode(enemyType);

		initModel(enemyType);
		initFirePoint();

		target = MainSceneController.current.character.transform;
		agent = GetComponent<NavMeshAgent>();
		resetAgentSpeed();
	}

	/// <summary>
	/// Reuses a child named "FirePoint", else makes one at half height.
	/// </summary>
	void initFirePoint() {
		firePoint = transform.Find("FirePoint");
		if (firePoint == null) {
			GameObject go = new GameObject("FirePoint");
			CommonUI.addChild(gameObject, go);
			firePoint = go.transform;
			firePoint.localPosition = new Vector3(0, height / 2, 0);
		}
	}

	/// <summary>
	/// Hits on a dead enemy are ignored. A surviving enemy is staggered (isHurting) when stagger is
	/// set; the killing hit scores once.
	/// </summary>
	public void hurtOnce(int damage, bool effect = true, bool stagger = true) {
		if (hp <= 0) {
			return;
		}

		hp -= damage;
		if (effect) {
			showHitEffect();
		}

		if (hp <= 0) {
			MainSceneController.current.addScore(score);
		} else if (stagger) {
			isHurting = true;
		}
	}

	/// <summary>
	/// One effect at a time: a hit within the effect's second reuses it.
	/// </summary>
	void showHitEffect() {
		if (transform.Find("HitEffect") != null) {
			return;
		}
		GameObject prefab = CommonUI.loadPrefabFromAssetBundle("Effects", "EnemyHitEffect");
		if (prefab == null) {
			return;
		}
		GameObject effect = Instantiate(prefab);
		effect.name = "HitEffect";
		CommonUI.addChild(gameObject, effect);
		effect.transform.localPosition = new Vector3(0, height / 2, 0);
		Destroy(effect, 1f);
	}

	public void showAttackEffect() {
		GameObject prefab = CommonUI.loadPrefabFromAssetBundle("Effects", "EnemyAttackEffect");
		if (prefab == null) {
			return;
		}
		GameObject effect = Instantiate(prefab);
		CommonUI.addChild(firePoint != null ? firePoint.gameObject : gameObject, effect);
		Destroy(effect, 1f);
	}

	public bool isFrozen() {
		return debuffList.Exists((Debuff debuff) => debuff != null && debuff.frozen);
	}

	/// <summary>
	/// True when a ray from the fire point towards the hero is not stopped by the environment first.
	/// </summary>
	public bool canSeeTarget() {
		if (firePoint == null || target == null) {
			return false;
		}
		Ray ray = new Ray(firePoint.position, getFireDirction());
		RaycastHit hitInfo;
		int mask = (1 << LayerMask.NameToLayer("Character")) | (1 << LayerMask.NameToLayer("Environment"));
		if (Physics.Raycast(ray, out hitInfo, Mathf.Infinity, mask)) {
			return hitInfo.collider.transform.IsChildOf(target);
		}
		return false;
	}

	/// <summary>
	/// From the fire point to the hero's chest, 1 unit above its origin.
	/// </summary>
	public Vector3 getFireDirction() {
		return target.position + new Vector3(0, 1f, 0) - firePoint.position;
	}

	public void setMoveSpeedMultiplier(float multiplier) {
		moveSpeedMultiplier = multiplier;
		resetAgentSpeed();
	}

	/// <summary>
	/// Back to the table speed times the current multiplier (after a hop's pause, or a slow).
	/// </summary>
	public void resetAgentSpeed() {
		if (agent != null) {
			agent.speed = moveSpeed * moveSpeedMultiplier;
		}
	}

	public Transform findEnemyHead() {
		return findModelPart("Head");
	}

	public Transform findEnemyBody() {
		return findModelPart("Body");
	}

	/// <summary>
	/// The first model child whose name contains part, else this transform.
	/// </summary>
	Transform findModelPart(string part) {
		if (model != null) {
			foreach (Transform t in model.GetComponentsInChildren<Transform>()) {
				if (t.name.Contains(part)) {
					return t;
				}
			}
		}
		return transform;
	}
}
