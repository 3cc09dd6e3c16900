/*
 * Drives the player character. While a stage is ongoing it pushes the CharacterController down
 * every frame, and it moves and turns the character on joystick input. Incoming damage goes
 * through dodge rolls and immortality buffs before it updates the health bar, and death opens a
 * delayed game-over panel. Max HP, speed, agility, mechanic and luck are recomputed on every call
 * from the skin in use plus the four equipped items, then clamped to fixed ranges. refill sets HP
 * from a fraction of that recomputed maximum, and revive builds on refill by re-enabling input and
 * casting a damage circle around the character.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Character : Player {
	public CharacterController ctrl;
	public GameObject runEffect;
	public float speed;
	public float gravity;
	public int hpMax;
	public int hp;

	protected override void Awake() {
		base.Awake();

		createNameBoard();
	}

	protected override void Start() {
		base.Start();

		initModel(UserData.current.skinInUse, 1);
		gravity = 15f;
	}

	protected override void Update() {
		base.Update();

		if (MainSceneController.current.stageStatus == kGameStatus.ongoing) {
			// Gravity is a fixed-speed fall, not an acceleration: with gravity 15 and a 0.02 s
			// frame the controller is pushed down 0.3 units each frame.
			Vector3 disUp = -Vector3.up * gravity * Time.deltaTime;
			ctrl.Move(disUp);
		}
	}

	/// <summary>
	/// When stopping, hp chooses between the idle and death poses, so a drag that ends after death
	/// keeps the dead pose.
	/// </summary>
	public void setMoving(bool val) {
		model.animator.SetBool("walking", val);
		if (val) {
			model.walk();
		}
		else {
			if (hp > 0)
			model.idle();
			else
				model.die();
		}
	}

	public void setRunning(bool val) {
		model.animator.SetBool("running", val);
		runEffect.SetActive(val);
		// Speed is recomputed from skin and equipment each time the run state changes.
		speed = getMoveSpeed(val);
	}

	/// <summary>
	/// dir is normalized, so speed alone sets the distance per second; JoyStick only calls this
	/// with a non-zero vector.
	/// </summary>
	public void move(Vector3 dir) {
		ctrl.Move(dir.normalized * speed * Time.deltaTime);
		transform.forward = dir.normalized;
	}

	/// <summary>
	/// Hits are ignored once HP is gone or while any buff grants immortality. Otherwise a roll
	/// below the dodge rate shows a dodge instead of taking damage: agility 30 with no buffs gives
	/// a 30% chance.
	/// </summary>
	public void hurt(int damage, Enemy enemy) {
		if (hp <= 0) {
			return;
		}

		if (isImmortal()) {
			return;
		}

		if(Random.value<getDodgeRate()) { // dodge
			nameBoard.showDodge();
		}
		else // hurt
		{
			hp -= damage;

			// HP is cast to float before dividing, so 45 of 120 sets the bar to 0.375.
			MainSceneController.current.hpBar.value = (float)hp / hpMax;

			showHurtEffect();

			// Death starts the coroutine that disables input and opens the game-over panel;
			// surviving hits play the hurt animation.
			if (hp <= 0) {
				StartCoroutine(die());
			}
			else {
				model.hurt();
			}
		}
	}

	private void showHurtEffect() {
		// Only one hurt effect exists at a time: an existing child named HurtEffect blocks new
		// ones until Destroy removes it one second after it was made.
		if (gameObject.transform.Find("HurtEffect") != null) {
			return;
		}

		var effectPrefab = CommonUI.loadPrefabFromAssetBundle("Effects", "EnemyHitEffect");
		if (null == effectPrefab) {
			return;
		}

		var effect = GameObject.Instantiate(effectPrefab);
		effect.name = "HurtEffect";
		CommonUI.addChild(gameObject, effect);
		effect.transform.localPosition = new Vector3(0f, 1f, 0f);
		Destroy(effect, 1f);
	}

	public void refill(float percent) {
		hpMax = getHpMax();
		// percent is a 0 to 1 fraction: hpMax 250 and 0.6 give hp 150, floored. The bar takes
		// percent directly rather than hp/hpMax.
		hp = Mathf.FloorToInt(hpMax * percent);

		MainSceneController.current.hpBar.value = percent;

		model.idle();
	}

	public void heal(int healHp) {
		hp += healHp;

		// Healing past the maximum is discarded.
		if (hp > hpMax) {
			hp = hpMax;
		}

		MainSceneController.current.hpBar.value = (float)hp / hpMax;
	}

	private IEnumerator die() {
		MainSceneController sceneCtrl = MainSceneController.current;

		sceneCtrl.joyStick.setEnable(false);
		sceneCtrl.runTap.setEnable(false);
		model.die();
		
		// The one-second wait lets the death animation play before the panel appears.
		yield return new WaitForSeconds(1f);

		CommonUI.createUI<GameOverPanel>(null);
	}

	public void revive() {
		var sceneCtrl = MainSceneController.current;

		// Revive restores 60% of max HP, and the heal number below uses the same floored amount.
		refill(0.6f);
		sceneCtrl.alreadyRevive = true;
		sceneCtrl.joyStick.setEnable(true);
		sceneCtrl.runTap.setEnable(true);

		var effectPrefab = CommonUI.loadPrefabFromAssetBundle("Effects", "SupplyHpEffect");
		if (effectPrefab != null) {
			var effectObj = GameObject.Instantiate(effectPrefab);
			CommonUI.addChild(gameObject, effectObj);
			Destroy(effectObj, 2f);
		}

		nameBoard.showHeal(Mathf.FloorToInt(hpMax * 0.6f));

		var circle = Skill_Circle.create();
		if (circle != null) {
			circle.transform.position = transform.position;
			// The circle adds enemies to its targets and deals 100000 damage within range 10 of
			// the revive spot, lasting 5 seconds.
			circle.targetMask |= Skill.TargetBit.enemy;
			circle.damage = 100000;
			circle.range = 10f;
			circle.effectName = "SupplyExplodeEffect";
			circle.soundName = "UltimateExplosive";
			circle.lifeTime = 5f;

			circle.cast();
		}
	}

	/// <summary>
	/// Builds a fresh list from the four equipment slots on every call; each stat getter below
	/// rebuilds it.
	/// </summary>
	List<EquipmentInfo> getMyEquipments() {
		var list = new List<EquipmentInfo>();

		var ud = UserData.current;

		list.Add(new EquipmentInfo(ud.headEquip, ShopEquipmentItemStatus.SoldOut));
		list.Add(new EquipmentInfo(ud.bodyEquip, ShopEquipmentItemStatus.SoldOut));
		list.Add(new EquipmentInfo(ud.handEquip, ShopEquipmentItemStatus.SoldOut));
		list.Add(new EquipmentInfo(ud.shoeEquip, ShopEquipmentItemStatus.SoldOut));

		return list;
	}

	SkinInfo getMySkin() {
		var skin = UserData.current.skinList.Find((SkinInfo info) => {
			return info.skinId == UserData.current.skinInUse;
		});

		if (skin == null) {
			// Falls back to a new SkinInfo built from id 400001 when the skin in use is not in the
			// owned list.
			skin = new SkinInfo(400001);
		}

		return skin;
	}

	public int getHpMax() {
		int skinHpMax = getMySkin().hpMax;

		// equipments
		int equipHpMax = 0;
		var equips = getMyEquipments();
		foreach(var equip in equips) {
			// Each equipment HP point adds 5: a skin with 200 and items totalling 20 HP give 300,
			// held to 0..1000.
			equipHpMax += equip.hp * 5;
		}
		
		return Mathf.Clamp(skinHpMax + equipHpMax, 0, 1000);
	}

	public float getMoveSpeed(bool running) {
		float skinSpeed = running ? getMySkin().runSpeed : getMySkin().walkSpeed;

		float equipSpeed = 0f;
		var equips = getMyEquipments();
		foreach (var equip in equips) {
			// Each equipment speed point adds 0.05, and the total is held to 5..20 for both
			// walking and running.
			equipSpeed += equip.speed * 0.05f;
		}

		return Mathf.Clamp(skinSpeed + equipSpeed, 5f, 20f);
	}

	public int getAgility() {
		int skinAgi = getMySkin().agility;

		int equipAgi = 0;
		var equips = getMyEquipments();
		foreach (var equip in equips) {
			equipAgi += equip.agility;
		}
		
		return Mathf.Clamp(skinAgi + equipAgi, 0, 100);
	}

	public float getMechanic() {
		int skinMec = getMySkin().mechanic;

		float equipMec = 0;
		var equips = getMyEquipments();
		foreach (var equip in equips) {
			// Each mechanic point on equipment counts 1.25, added to the skin value and clamped to
			// 0..100.
			equipMec += equip.mechanic * 1.25f;
		}

		return Mathf.Clamp(skinMec + equipMec, 0, 100);
	}

	public float getLuck() {
		int skinLuck = getMySkin().luck;

		float equipLuck = 0;
		var equips = getMyEquipments();
		foreach (var equip in equips) {
			// Each luck point on equipment counts double before the 0..100 clamp.
			equipLuck += equip.luck * 2;
		}

		return Mathf.Clamp(skinLuck + equipLuck, 0, 100);
	}

	public float getDodgeRate() {
		// Agility of 0..100 maps to a 0..1 chance, and buff dodge values are added on top with no
		// cap.
		float rate = getAgility() * 0.01f;
		foreach(var buff in buffList) {
			rate += buff.dodge;
		}

		return rate;
	}

	public bool isImmortal() {
		foreach (var buff in buffList) {
			if (buff.immortal) {
				return true;
			}
		}

		return false;
	}

	public void showComboEmotion() {
		
		var effectObj = CommonUI.createUI("ComboEmotion", nameBoard.gameObject);
		Destroy(effectObj, 2.5f);
	}
}
