/*
 * Plays real matches and checks supplies, inventory props, meteors, towers, skills and debuffs by
 * their effect on enemy and hero hp. startMatch stops every enemy point, and also the supply
 * dropper ctrl.sr unless rabbit is set. enemy() can then place exact foes with 10000 hp, so each
 * hit shows as a plain hp difference. drop() spawns a supply on the hero and returns only after it
 * has been consumed, so its effect has already applied. walkTo steers the hero with the stick.
 */
using System.Linq;
using PlayerHost;
using UnityEngine;
using Xunit;

public class SupplyTests : GameTest
{
	MainSceneController ctrl;
	Character hero { get { return ctrl.character; } }

	// Stage 11000 level 1; the enemy points are held so the test places its own enemies.
	void startMatch(bool rabbit = false)
	{
		Guider.current.flag.completeGuide = true;
		Do("click startGameBtn", "wait 0.5", "click selectBtn");
		// RunUntil gives up after the limit, so the assertion fails if no match is running within
		// 10.
		Assert.True(Game.RunUntil(() => MainSceneController.current != null && MainSceneController.current.isGaming, 10));
		ctrl = MainSceneController.current;
		foreach (var p in ctrl.enemyPoints) {
			p.stopSpawn();
		}
		if (!rabbit) {
			ctrl.sr.stopSupply();
		}
	}

	// As EnemyPoint.createEnemy does; hp raised so hits can be counted.
	Enemy enemy(float x, float z, int hp = 10000)
	{
		var go = Object.Instantiate(Resources.Load("Prefab/Enemy") as GameObject);
		CommonUI.addChild(ctrl.enemyNode, go);
		go.transform.position = new Vector3(x, 0, z);
		var e = go.GetComponent<Enemy>();
		e.enemyType = 300003;
		Do("wait 0.05");
		// hp is written after a short wait, once the enemy has run its first frames.
		e.hp = hp;
		return e;
	}

	// As InventoryItem.createSupply does: the save's supply info, at the hero's feet.
	void drop(kSupplyId id)
	{
		var go = Object.Instantiate(Resources.Load("Prefab/Supply") as GameObject);
		CommonUI.addChild(ctrl.supplyNode, go);
		go.transform.position = hero.transform.position;
		go.GetComponent<Supply>().info = UserData.current.supplyList.Find(s => s.supplyId == (int)id);
		// The supply sits on the hero, so it should be picked up and destroyed within a second.
		Assert.True(Game.RunUntil(() => go == null, 1));
		Do("wait 0.05");
	}

	float away(Component c)
	{
		return Vector3.Distance(c.transform.position, hero.transform.position);
	}

	void walkTo(Vector3 to, float within)
	{
		var d = to - hero.transform.position;
		// The stick value is the offset to the target scaled by 50; it is released once the hero
		// is within the given distance.
		Do(string.Format("stick {0} {1}", d.x * 50, d.z * 50));
		Assert.True(Game.RunUntil(() => Vector3.Distance(to, hero.transform.position) < within, 3));
		Do("stick off");
	}

	[Fact]
	public void SuppliesDropNearTheHeroAndWorkWhenWalkedOnto()
	{
		Boot();
		startMatch(true);
		// With the dropper left on, the first drop lands between 1.5 and 6 from the hero.
		Assert.True(Game.RunUntil(() => ctrl.supplyNode.transform.childCount > 0, 7));
		var dropped = ctrl.supplyNode.GetComponentInChildren<Supply>();
		Assert.Contains(dropped.info, UserData.current.supplyList);
		Assert.InRange(away(dropped), 1.5f, 6f);
		ctrl.sr.stopSupply();

		var near = enemy(0, -2);
		var far = enemy(0, 12);
		drop(kSupplyId.bomb);
		// The bomb hits both the enemy 2 away and the one 12 away for 200.
		Assert.Equal(new[] { 9800, 9800 }, new[] { near.hp, far.hp });
		drop(kSupplyId.freeze);
		// Freeze hits only the near enemy for 50 (9800 to 9750) but freezes both. They stay frozen
		// past 2.5 s and thaw within another second, and the far one does not move.
		Assert.Equal(new[] { 9750, 9800 }, new[] { near.hp, far.hp });
		var pos = far.transform.position;
		Do("wait 2.5");
		Assert.True(near.isFrozen() && far.isFrozen());
		Assert.Equal(pos, far.transform.position);
		Assert.Equal(hero.hpMax, hero.hp);
		Do("wait 1");
		Assert.False(far.isFrozen());

		int hp = near.hp;
		drop(kSupplyId.shield);
		Assert.True(near.hp < hp && away(near) > 2.5f);
		hero.hp = 90;
		// The shield leaves the hero immortal, so hurt(50) does not lower hp from 90. The +30 heal
		// then stops at 100.
		hero.hurt(50, null);
		drop(kSupplyId.heal);
		Assert.Equal(100, hero.hp);
		Assert.Contains("+30", Screen());
		hero.hp = 50;
		var hot = new GameObject("buff").AddComponent<Buff>();
		hot.target = hero;
		hot.hotHeal = 10;
		hot.hotCycle = 0.5f;
		hot.totalTime = 1.2f;
		// A heal-over-time of 10 every 0.5 s for 1.2 s ticks twice within 1.3 s, so 50 becomes 70.
		Do("wait 1.3");
		Assert.Equal(70, hero.hp);
		Assert.True(Game.RunUntil(() => !hero.isImmortal(), 5));

		hp = near.hp;
		int farHp = far.hp;
		drop(kSupplyId.torpedo);
		Assert.True(Game.RunUntil(() => Object.FindObjectOfType<Skill_Line>() == null, 4));
		Assert.True(near.hp < hp && far.hp < farHp);

		near.hp = far.hp = 100;
		drop(kSupplyId.gun);
		Assert.True(Game.RunUntil(() => near.hp <= 0 && far.hp <= 0, 5));
		Assert.True(Game.RunUntil(() => Object.FindObjectOfType<ArcherTower>() == null, 10));
		// Killed enemies leave a coin supply; walking onto it adds 15 coins.
		var coin = ctrl.supplyNode.GetComponentsInChildren<Supply>().First(s => s.info.supplyId == 220008);
		walkTo(coin.transform.position, 0.5f);
		Assert.Equal(15, UserData.current.coin);
		Assert.Contains("+15", Screen());
	}

	[Fact]
	public void InventoryDropsPropsAtTheHeroesFeetWithCooldowns()
	{
		Boot();
		UserData.current.inventoryList[0].cnt = 2;
		startMatch();
		var screen = Screen();
		Assert.Contains("propIcon \"Bomb\", propIcon \"Shield\", propIcon \"Freeze Bomb\", propIcon \"Torpedo\", propIcon \"Heal Potion\", propIcon \"Turret\"", screen);
		Assert.Contains("cntLabel [Bomb]: 2", screen);
		var e = enemy(0, 5);
		// The bomb prop goes off on the hero and hits the enemy 5 away for 200.
		Do("click Bomb", "wait 0.1");
		Assert.Equal(9800, e.hp);
		Assert.Equal(hero.transform.position, Object.FindObjectOfType<Skill_Circle>().transform.position);
		Assert.Contains("cntLabel [Bomb]: 1", Screen());
		// A second click right away does nothing, and hp stays at 9800.
		Do("click Bomb", "wait 0.1");
		Assert.Equal(9800, e.hp);

		hero.hurt(1000, null);
		Assert.True(Game.RunUntil(() => Object.FindObjectOfType<GameOverPanel>() != null, 3));
		// After the retry the bomb works again, and its count carries on from 1 to 0 instead of
		// resetting to 2.
		Do("click retryBtn");
		e = enemy(0, 5);
		Do("click Bomb", "wait 0.1");
		Assert.Equal(9800, e.hp);
		Assert.Contains("cntLabel [Bomb]: 0", Screen());
	}

	[Fact]
	public void InventoryCountsGreyAtZeroAndCooldownLastsTheInterval()
	{
		Boot();
		UserData.current.inventoryList[4].cnt = 2;
		startMatch();
		var items = ctrl.inventoryPanel.GetComponentsInChildren<InventoryItem>();
		// Slot 0 (Bomb) starts with a count of 0, so its icon is grey and a click casts nothing.
		Assert.Equal(Color.gray, items[0].propIcon.color);
		Do("click Bomb", "wait 0.1");
		Assert.Null(Object.FindObjectOfType<Skill_Circle>());
		Assert.Equal(0, UserData.current.inventoryList[0].cnt);

		hero.hp = 10;
		// The heal is refused at 4.8 s (hp stays 40) and accepted at 5.1 s (70), so the cooldown
		// ends between those times.
		Do("click Heal Potion", "wait 4.8", "click Heal Potion");
		Assert.Equal(40, hero.hp);
		Do("wait 0.3", "click Heal Potion");
		Assert.Equal(70, hero.hp);
		Assert.Equal(0, UserData.current.inventoryList[4].cnt);
		Assert.Equal(Color.gray, items[4].propIcon.color);
	}

	[Fact]
	public void MeteorsFallNearTheHeroFrom120sInGrowingWaves()
	{
		Boot();
		// headEquip is set before the match so the hero starts with the extra hp.
		UserData.current.headEquip = 500010; // 120 hp: outlives a strike
		startMatch();
		Assert.True(Game.RunUntil(() => Object.FindObjectOfType<Skill_Circle>() != null, 125));
		Assert.InRange(ctrl.gameTime, 119, 120);
		var p = Object.FindObjectOfType<Skill_Circle>().transform.position;
		Assert.Equal(0f, p.y);
		Assert.InRange(Vector3.Distance(p, hero.transform.position), 0f, 6f);
		var e = enemy(p.x, p.z);
		e.attackPower = 0;
		walkTo(p, 2f);
		Assert.Equal(10000, e.hp);
		// A strike does 100: the enemy goes from 10000 to 9900 and the hero from 120 to 20;
		// attackPower 0 keeps the enemy from adding damage.
		Assert.True(Game.RunUntil(() => e.hp < 10000, 2));
		Assert.Equal(9900, e.hp);
		Assert.Equal(20, hero.hp);

		// A minute after the first meteor a wave of two circles falls.
		Assert.True(Game.RunUntil(() => Object.FindObjectsOfType<Skill_Circle>().Length == 2, 65));
		Assert.InRange(ctrl.gameTime, 180, 182);
	}

	[Fact]
	public void TowersAndSkillsThatCallersCreateHitEnemies()
	{
		Boot();
		startMatch();
		var a = enemy(0, 8);
		var b = enemy(2, 8);
		var c = enemy(-8, -8);
		var bolt = Skill_Bolt.create();
		bolt.damage = 100;
		bolt.firstRange = 12;
		bolt.jumpRange = 4;
		bolt.cast();
		Do("wait 0.5");
		// a and b are hit once each; c is more than 4 from both, so the bolt cannot jump to it.
		Assert.Equal(new[] { 9900, 9900, 10000 }, new[] { a.hp, b.hp, c.hp });

		var rain = Skill_Rain.create();
		rain.damagePerWave = 10;
		rain.range = 4;
		rain.far = 7;
		rain.waveNum = 3;
		rain.waveInterval = 0.2f;
		rain.cast();
		Do("wait 1");
		// Three waves of 10 take a and b from 9900 to 9870.
		Assert.Equal(new[] { 9870, 9870, 10000 }, new[] { a.hp, b.hp, c.hp });

		var go = Object.Instantiate(Resources.Load("Others/400096") as GameObject);
		CommonUI.addChild(ctrl.supplyNode, go);
		var bombs = go.AddComponent<BombTower>();
		bombs.damage = 50;
		bombs.range = 10;
		bombs.interval = 5;
		bombs.damageRange = 3;
		bombs.bombJumpHeight = 2;
		bombs.bombFlyTime = 0.5f;
		Do("wait 1");
		// One 50-damage bomb hits a and b within the first second (9870 to 9820).
		Assert.Equal(new[] { 9820, 9820, 10000 }, new[] { a.hp, b.hp, c.hp });
		Object.Destroy(bombs);

		go.AddComponent<MagicTower>();
		// The magic tower must take 200 more hp from the three within 2 s.
		Assert.True(Game.RunUntil(() => a.hp + b.hp + c.hp == 29640 - 200, 2));
	}

	[Fact]
	public void AFreshFreezeReplacesTheFrozenDebuffAndItsEndRestoresSpeed()
	{
		Boot();
		startMatch();
		var e = enemy(0, 8);
		drop(kSupplyId.freeze);
		Assert.Equal(0f, e.agent.speed);
		Do("wait 2");
		drop(kSupplyId.freeze);
		// A second freeze replaces the frozen debuff instead of adding another.
		Assert.Single(e.debuffList);
		var slow = new GameObject("Debuff").AddComponent<Debuff>();
		slow.debuffName = "Slow";
		slow.target = e;
		slow.moveSlow = 0.5f;
		slow.totalTime = 1f;
		Do("wait 0.1");
		Assert.Equal(2, e.debuffList.Count);
		// While frozen, the slow debuff does not change the speed, which stays 0.
		Assert.Equal(0f, e.agent.speed);
		Do("wait 2.4");
		Assert.Equal(0f, e.agent.speed);
		Do("wait 1");
		Assert.Empty(e.debuffList);
		// Once both debuffs have ended the agent is back at speed 2.
		Assert.Equal(2f, e.agent.speed);
	}

	[Fact]
	public void TurretAimsAtTheNearestVisibleEnemyInRangeUntilItDies()
	{
		Boot();
		startMatch();
		var wall = new GameObject("Wall");
		wall.layer = LayerMask.NameToLayer("Environment");
		wall.transform.position = new Vector3(0, 1, 2);
		// The wall on the Environment layer stands between the hero and hidden, which sits at 4,
		// closer than first at 5.
		wall.AddComponent<BoxCollider>().size = new Vector3(3, 3, 0.5f);
		var hidden = enemy(0, 4);
		var first = enemy(5, 0, 10);
		var second = enemy(-7, 0, 10);
		var outside = enemy(0, -11);
		foreach (var e in ctrl.enemyNode.GetComponentsInChildren<Enemy>()) {
			e.setMoveSpeedMultiplier(0); // they hold their places
		}
		drop(kSupplyId.gun);
		var tower = Object.FindObjectOfType<ArcherTower>();
		// The turret skips the hidden enemy and aims at first, the nearest visible one. second, at
		// 7, is next; outside, at 11, is never hit.
		Assert.Equal(first.transform, tower.target);
		Assert.True(Game.RunUntil(() => tower.target == second.transform, 1));
		Assert.True(Game.RunUntil(() => second.hp <= 0, 2));
		Do("wait 0.5");
		Assert.Null(tower.target);
		Assert.Equal(new[] { 10000, 10000 }, new[] { hidden.hp, outside.hp });
	}

	[Fact]
	public void BoltStartsOnScreenAndJumpsOnceEachRainFollowsTheFacing()
	{
		Boot();
		startMatch();
		var off = enemy(0, -9);
		var a = enemy(0, 10);
		var b = enemy(4.5f, 10);
		var c = enemy(9, 10);
		var bolt = Skill_Bolt.create();
		bolt.damage = 100;
		bolt.firstRange = 12;
		bolt.jumpRange = 5;
		bolt.cast();
		Do("wait 0.4");
		// off, 9 behind the hero, is not a starting target. a, b and c, 4.5 apart and within the 5
		// jump range, are each hit once.
		Assert.Equal(new[] { 10000, 9900, 9900, 9900 }, new[] { off.hp, a.hp, b.hp, c.hp });

		var rain = Skill_Rain.create();
		rain.damagePerWave = 10;
		rain.range = 3;
		rain.far = 8;
		rain.waveNum = 2;
		rain.waveInterval = 0.5f;
		rain.effectName = "FrozenEffect";
		rain.cast();
		Do("stick 0 -100", "wait 0.1", "stick off", "wait 0.5");
		// The first wave falls toward the starting facing onto a. After the stick turns the hero
		// toward -z, the second wave hits off, 9 away with far 8 and range 3. Each takes 10.
		Assert.Equal(new[] { 9990, 9890, 9900, 9900 }, new[] { off.hp, a.hp, b.hp, c.hp });
		Assert.Null(GameObject.Find("FrozenEffect(Clone)"));
	}
}
