// Stands in for the editor's match scene (MainScene), the stage scenes (Stage_<id>) and the prefabs a
// match loads: Prefab/* (enemy with its behaviour tree, supplies, rabbits, skills), the match's UI/*
// panels and blank placeholders for the art (Effects/*, Supply/*, Others/*, Buildings/*).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace PlayerHost
{
	public static class MatchScenes
	{
		const int environmentLayer = 8;
		const int characterLayer = 9;
		const int enemyLayer = 10;

		public static void Register()
		{
			var enemyTypes = readEnemyTypes();
			Build.Scene("MainScene", mainScene);
			registerStages(enemyTypes);
			registerPrefabs();
			registerPanels();
			registerArt(enemyTypes);
		}

		#region MainScene

		static void mainScene()
		{
			// The UI root comes first: MainSceneController.Awake sets current, and the hero's Awake reads
			// UICamera.mainCamera and puts its name board under the newest UI root.
			// It sits below the stage, so the hero's CharacterController is not pushed by the buttons' colliders.
			var ui = Build.UIRoot();
			ui.transform.position = new Vector3(0, -100, 0);
			var ctrl = Build.Panel<MainSceneController>(ui, "MainSceneController");

			ctrl.hpBar = Build.Add<UIProgressBar>(ui, "hpBar", -440, 320);
			ctrl.hpBar.value = 1f;
			ctrl.timeLabel = Build.Label(ui, "timeLabel", "00:00", 0, 320);
			ctrl.scoreLabel = Build.Label(ui, "scoreLabel", "0", 440, 320);
			ctrl.comboNode = Build.Child(ui, "comboNode", 440, 160);
			var comboTween = ctrl.comboNode.AddComponent<TweenScale>();
			comboTween.from = new Vector3(1.5f, 1.5f, 1f);
			comboTween.to = Vector3.one;
			comboTween.duration = 0.2f;
			comboTween.enabled = false;
			ctrl.comboLabel = Build.Label(ctrl.comboNode, "comboLabel");
			ctrl.comboNode.SetActive(false);

			// The stick rests bottom left, mirrored from the run button (JoyStick.resetPos).
			var stick = Build.Add<JoyStick>(ui, "joyStick", -440, -200);
			stick.gameObject.AddComponent<BoxCollider>().size = new Vector3(200, 200, 1);
			stick.frame = Build.Sprite(stick.gameObject, "frame", "joystick_frame");
			stick.frame.width = 200;
			stick.frame.height = 200;
			stick.ball = Build.Sprite(stick.gameObject, "ball", "joystick_ball");
			stick.ball.width = 80;
			stick.ball.height = 80;
			ctrl.joyStick = stick;

			var runObj = Build.Button(ui, "runTap", null, 440, -200);
			runObj.GetComponent<BoxCollider>().size = new Vector3(160, 160, 1);
			ctrl.runTap = runObj.AddComponent<RunTap>();
			ctrl.runTap.runningSp = Build.Sprite(runObj, "runningSp", "run_on");
			ctrl.runTap.runningSp.enabled = false;

			ctrl.inventoryPanel = inventoryPanel(ui);
			ctrl.fader = mainSceneFader(ui);

			var cam = Build.Root("Main Camera");
			cam.tag = "MainCamera";
			cam.transform.position = new Vector3(0, 12, -10);
			cam.transform.rotation = Quaternion.Euler(50, 0, 0);
			var camera = cam.AddComponent<Camera>();
			camera.fieldOfView = 60f;
			camera.nearClipPlane = 0.3f;
			camera.farClipPlane = 1000f;
			camera.cullingMask = ~(1 << Build.uiLayer);
			var follow = cam.AddComponent<ThirdPersonCamera>();
			follow.moveLimit = new ThirdPersonCamera.MoveLimit { limitX = true, limitZ = true, xMin = -40, xMax = 40, zMin = -50, zMax = 30 };
			follow.zoomLimit = new ThirdPersonCamera.ZoomLimit { limitY = false, yMin = 8, yMax = 20 };

			var hero = Build.Root("Character", characterLayer);
			var cc = hero.AddComponent<CharacterController>();
			cc.radius = 0.5f;
			cc.height = 2f;
			cc.center = new Vector3(0, 1, 0);
			var ch = hero.AddComponent<Character>();
			ch.ctrl = cc;
			ch.speed = 5f;
			ch.runEffect = Build.Child(hero, "runEffect");
			ch.runEffect.SetActive(false);

			ctrl.character = ch;
			stick.character = ch;
			ctrl.enemyNode = Build.Root("EnemyNode");
			ctrl.supplyNode = Build.Root("SupplyNode");
		}

		static InventoryPanel inventoryPanel(GameObject ui)
		{
			var panel = Build.Add<InventoryPanel>(ui, "inventoryPanel", -330, 230);
			panel.container = Build.Add<UIGrid>(panel.gameObject, "container");
			panel.container.cellWidth = 110;
			panel.container.cellHeight = 110;
			// The template the panel clones once per usable prop; it stays hidden.
			panel.itemPrefab = Build.Child(panel.gameObject, "itemPrefab");
			var item = panel.itemPrefab.AddComponent<InventoryItem>();
			item.propIcon = Build.Sprite(panel.itemPrefab, "propIcon");
			item.propIcon.width = 100;
			item.propIcon.height = 100;
			item.propIcon.gameObject.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
			// The prop's name under its icon is the icon button's text (click Bomb).
			item.nameLabel = Build.Label(item.propIcon.gameObject, "nameLabel", "", 0, -60);
			item.cntLabel = Build.Label(panel.itemPrefab, "cntLabel", "0", 30, -30);
			item.cdMask = Build.Sprite(panel.itemPrefab, "cdMask", "cd_mask");
			item.cdMask.fillAmount = 0f;
			panel.itemPrefab.SetActive(false);
			return panel;
		}

		static MainSceneFader mainSceneFader(GameObject ui)
		{
			var fader = Build.Add<MainSceneFader>(ui, "MainSceneFader");
			fader.mask = Build.Sprite(fader.gameObject, "mask", "black");
			fader.mask.width = 1600;
			fader.mask.height = 900;
			fader.maskTweenAlpha = tweenAlpha(fader.mask.gameObject, 1f, 0f, 0.5f);
			fader.stageNameLabel = Build.Label(fader.gameObject, "stageNameLabel", "", 0, 60);
			fader.stageNameTweenAlpha = tweenAlpha(fader.stageNameLabel.gameObject, 0f, 1f, 0.5f);
			var scale = fader.stageNameLabel.gameObject.AddComponent<TweenScale>();
			scale.from = Vector3.one;
			scale.to = new Vector3(1.5f, 1.5f, 1f);
			scale.duration = 0.5f;
			scale.enabled = false;
			fader.stageNameTweenScale = scale;
			return fader;
		}

		static TweenAlpha tweenAlpha(GameObject go, float from, float to, float duration)
		{
			var tween = go.AddComponent<TweenAlpha>();
			tween.from = from;
			tween.to = to;
			tween.duration = duration;
			tween.enabled = false;
			return tween;
		}

		#endregion

		#region stages

		/// <summary>Enemy types of Resources/CommonData/Enemy.csv, weakest first.</summary>
		static List<int> readEnemyTypes()
		{
			var enemies = CSVManager<EnemyManager>.sharedManager();
			return Enumerable.Range(0, enemies.getDataNum()).Select(enemies.getId).Where(type => type != 0)
				.OrderBy(enemies.getHpMax).ThenBy(type => type).ToList();
		}

		static void registerStages(List<int> types)
		{
			var weakest = types.Take(1).ToList();
			Build.Scene("Stage_10000", () => stage(0, weakest, 1f, 8f, 12f, 1, 1));
			Build.Scene("Stage_10001", () => stage(1, types, 1f, 3f, 5f, 2, 3));
			var stages = CSVManager<StageManager>.sharedManager();
			for (int i = 0; i < stages.getDataNum(); i++) {
				int stageId = stages.getId(i);
				int index = i;
				for (int v = 1; v <= 4; v++) {
					// Each stage and variant fields a different window of the table's enemy types,
					// later variants spawning more often and in bigger groups.
					var window = types.Count == 0 ? types : Enumerable.Range(0, Math.Min(3, types.Count))
						.Select(k => types[(index + v - 1 + k) % types.Count]).Distinct().ToList();
					int variant = v;
					Build.Scene("Stage_" + (stageId + v), () => stage(variant - 1 + index, window, 3f, 9f - variant, 12f - variant, 1, 1 + (variant + 1) / 2));
				}
			}
		}

		/// <summary>A point r units from the origin, deg degrees clockwise from straight ahead (+z).</summary>
		static Vector3 polar(float deg, float r)
		{
			float rad = deg * Mathf.Deg2Rad;
			return new Vector3(Mathf.Sin(rad) * r, 0, Mathf.Cos(rad) * r);
		}

		static GameObject tagged(string name, string tag, Vector3 pos)
		{
			var go = Build.Root(name);
			go.tag = tag;
			go.transform.position = pos;
			return go;
		}

		/// <summary>
		/// A stage: floor, three generators 9-13 units out, the door 15 units out with the victory point
		/// just before it, and two enemy points 20 units out; layout turns 90 degrees per step.
		/// </summary>
		static void stage(int step, List<int> enemyTypes, float firstDelay, float intervalMin, float intervalMax, int cntMin, int cntMax)
		{
			float turn = 90f * (step % 4);
			var floor = Build.Root("Floor", environmentLayer);
			var box = floor.AddComponent<BoxCollider>();
			box.size = new Vector3(80, 1, 80);
			box.center = new Vector3(0, -0.5f, 0);

			float[] genAngles = { 0, 120, 240 };
			float[] genRanges = { 9, 11, 13 };
			for (int i = 0; i < 3; i++) {
				tagged("Generator" + (i + 1), "Generator", polar(turn + genAngles[i], genRanges[i]));
			}

			var door = tagged("Door", "Door", polar(turn + 180, 15));
			door.transform.rotation = Quaternion.Euler(0, turn, 0);
			door.AddComponent<Animator>();
			Build.Child(door, "OpenEffect").SetActive(false);
			tagged("VictoryPoint", "VictoryPoint", polar(turn + 180, 14));

			for (int i = 0; i < 2; i++) {
				var ep = tagged("EnemyPoint" + (i + 1), "EnemyPoint", polar(turn + 60 + 240 * i, 20)).AddComponent<EnemyPoint>();
				ep.firstDelay = firstDelay + i;
				ep.intervalMin = intervalMin;
				ep.intervalMax = intervalMax;
				ep.spawnCntMin = cntMin;
				ep.spawnCntMax = cntMax;
				ep.wideX = 3;
				ep.wideZ = 3;
				ep.enemyTypes = new List<int>(enemyTypes);
			}
		}

		#endregion

		#region prefabs

		static T node<T>(AbortType abort, params Task[] children) where T : Composite, new()
		{
			var task = new T();
			task.abortType = abort;
			task.children.AddRange(children);
			return task;
		}

		/// <summary>
		/// Selector( UntilFailure( Sequence[Self]( IsAlive, Selector( Sequence[Both](IsHurting, Hurt),
		/// Sequence[Both](CanAttack, Attack), Sequence[Both](CanMove, Move), Idle ) ) ), Die )
		/// </summary>
		static Task enemyTree()
		{
			var actions = node<Selector>(AbortType.None,
				node<Sequence>(AbortType.Both, new EnemyAI_IsHurting(), new EnemyAI_Hurt()),
				node<Sequence>(AbortType.Both, new EnemyAI_CanAttack(), new EnemyAI_Attack()),
				node<Sequence>(AbortType.Both, new EnemyAI_CanMove(), new EnemyAI_Move()),
				new EnemyAI_Idle());
			var alive = new UntilFailure();
			alive.children.Add(node<Sequence>(AbortType.Self, new EnemyAI_IsAlive(), actions));
			return node<Selector>(AbortType.None, alive, new EnemyAI_Die());
		}

		static void skill<T>(string name, Action<GameObject> more = null) where T : Skill
		{
			Build.Prefab("Prefab/Skill/" + name, () => {
				var go = Build.Root(name);
				go.AddComponent<T>();
				if (more != null) {
					more(go);
				}
				return go;
			});
		}

		static void registerPrefabs()
		{
			Build.Prefab("Prefab/Enemy", () => {
				var go = Build.Root("Enemy", enemyLayer);
				go.AddComponent<NavMeshAgent>().speed = 3.5f;
				var body = go.AddComponent<CapsuleCollider>();
				body.center = new Vector3(0, 1, 0);
				body.radius = 0.5f;
				body.height = 2f;
				Build.Child(go, "FirePoint").transform.localPosition = new Vector3(0, 1.2f, 0);
				go.AddComponent<Enemy>();
				go.AddComponent<BehaviorTree>().rootTask = enemyTree();
				return go;
			});
			Build.Prefab("Prefab/Supply", () => {
				var go = Build.Root("Supply");
				go.AddComponent<Supply>();
				var trigger = go.AddComponent<SphereCollider>();
				trigger.isTrigger = true;
				trigger.radius = 1f;
				return go;
			});
			Build.Prefab("Prefab/SupplyRabbit", () => {
				var go = Build.Root("SupplyRabbit");
				go.AddComponent<NavMeshAgent>().speed = 4f;
				go.AddComponent<SupplyRabbit>();
				return go;
			});
			Build.Prefab("Prefab/MeteorRabbit", () => {
				var go = Build.Root("MeteorRabbit");
				go.AddComponent<MeteorRabbit>();
				return go;
			});
			skill<Skill_Bullet>("Skill_Bullet", go => {
				var c = go.AddComponent<SphereCollider>();
				c.isTrigger = true;
				c.radius = 0.2f;
			});
			skill<Skill_Circle>("Skill_Circle", go => go.GetComponent<Skill_Circle>().targetMask = Skill.TargetBit.enemy);
			skill<Skill_Line>("Skill_Line", go => {
				var c = go.AddComponent<BoxCollider>();
				c.isTrigger = true;
				c.size = new Vector3(1, 2, 1);
				c.center = new Vector3(0, 1, 0);
			});
			skill<Skill_Field>("Skill_Field");
			skill<Skill_Rain>("Skill_Rain");
			skill<Skill_Bolt>("Skill_Bolt");
			Build.Prefab("Prefab/Skill/LightingBolt", () => {
				var go = Build.Root("LightingBolt");
				var bolt = go.AddComponent<LightingBolt>();
				bolt.line = go.AddComponent<LineRenderer>();
				return go;
			});
		}

		#endregion

		#region UI prefabs

		static void panel<T>(string name, Action<T> make) where T : Component
		{
			Build.Prefab("UI/" + name, () => {
				var c = Build.Panel<T>(null, name);
				make(c);
				Build.Fill(c);
				return c.gameObject;
			});
		}

		static void registerPanels()
		{
			panel<GameOverPanel>("GameOverPanel", p => {
				Build.Label(p.gameObject, "titleLabel", "Game Over", 0, 280);
				p.stageSp = Build.Sprite(p.gameObject, "stageSp", "", 0, 200);
				p.timeLabel = Build.Label(p.gameObject, "timeLabel", "", -150, 80);
				p.killLabel = Build.Label(p.gameObject, "killLabel", "", 0, 80);
				p.levelLabel = Build.Label(p.gameObject, "levelLabel", "", 150, 80);
				p.retryBtn = Build.Button(p.gameObject, "retryBtn", "Retry", -150, -150);
				p.menuBtn = Build.Button(p.gameObject, "menuBtn", "Menu", 150, -150);
				p.adCoinBtn = Build.Button(p.gameObject, "adCoinBtn", "+200 (ad)", -150, -250);
				p.adReviveBtn = Build.Button(p.gameObject, "adReviveBtn", "Revive (ad)", 150, -250);
			});
			panel<VictoryPanel>("VictoryPanel", p => {
				var go = p.gameObject;
				Build.Label(go, "titleLabel", "Victory!", 0, 280);
				p.stageSp = Build.Sprite(go, "stageSp", "", 0, 220);
				p.levelLabel = Build.Label(go, "levelLabel", "", 0, 150);
				p.timeLabel = Build.Label(go, "timeLabel", "", -200, 80);
				p.killLabel = Build.Label(go, "killLabel", "", 0, 80);
				p.comboLabel = Build.Label(go, "comboLabel", "", 200, 80);
				p.coinBonusLabel = Build.Label(go, "coinBonusLabel", "", 0, 20);
				p.challengeNode = Build.Child(go, "challengeNode", 0, -60);
				for (int i = 1; i <= 3; i++) {
					var item = Build.Add<ChallengeItem>(p.challengeNode, "challenge" + i, -200 + 200 * (i - 1), 0);
					item.challengeId = (kChallengeId)i;
					item.completeSp = Build.Sprite(item.gameObject, "completeSp", "challenge_complete");
					item.levelLabel = Build.Label(item.gameObject, "levelLabel", "", 0, -40);
				}
				p.nextBtn = Build.Button(go, "nextBtn", "Next", 200, -250);
				p.menuBtn = Build.Button(go, "menuBtn", "Menu", -200, -250);
				p.shareBtn = Build.Button(go, "shareBtn", "Share", 0, -250);
			});
			panel<RevivePanel>("RevivePanel", p => {
				Build.Label(p.gameObject, "titleLabel", "Revive?", 0, 60);
				p.adBtn = Build.Button(p.gameObject, "adBtn", "Revive (ad)", 100, -100);
				p.cancelBtn = Build.Button(p.gameObject, "cancelBtn", "No", -100, -100);
			});
			panel<PlayerNameBoard>("PlayerNameBoard", p => { });
			Build.Prefab("UI/GeneratorProgress", () => {
				var bar = Build.Panel<UIProgressBar>(null, "GeneratorProgress");
				bar.value = 0f;
				Build.Sprite(bar.gameObject, "foreground", "progress_fg");
				return bar.gameObject;
			});
			Build.Prefab("UI/ComboEmotion", () => Build.Root("ComboEmotion", Build.uiLayer));
			panel<EdgeIndicator>("EdgeIndicator", p => {
				p.icon = Build.Sprite(p.gameObject, "icon");
				p.icon.width = 64;
				p.icon.height = 64;
				p.dirArrow = Build.Sprite(p.gameObject, "dirArrow", "arrow").gameObject;
			});
			var tips = new Dictionary<string, string> {
				{ "JoyStick", "Drag anywhere to walk; hold the run button to sprint." },
				{ "Generator", "Stay near a generator to repair it." },
				{ "Enemy", "Enemies are coming! Keep away from them." },
				{ "Supply", "Walk onto a supply to use it." },
				{ "Door", "The door is open: walk through it." },
			};
			foreach (var tip in tips) {
				panel<GuidePanel>("GuidePanel_" + tip.Key, p => {
					Build.Label(p.gameObject, "tipLabel", tip.Value, 0, 60);
					p.okBtn = Build.Button(p.gameObject, "okBtn", "OK", 0, -150);
				});
			}
			panel<ShareMenu>("ShareMenu", p => {
				var go = p.gameObject;
				p.screenShotPanel = Build.Add<UIPanel>(go, "screenShotPanel");
				p.screenShot = Build.Add<UITexture>(p.screenShotPanel.gameObject, "screenShot");
				p.finalTexture = Build.Add<UITexture>(go, "finalTexture");
				p.finalTexture.mainTexture = new RenderTexture(Screen.width, Screen.height, 24);
				p.timeLabel = Build.Label(go, "timeLabel", "", -200, -120);
				p.killLabel = Build.Label(go, "killLabel", "", 0, -120);
				p.comboLabel = Build.Label(go, "comboLabel", "", 200, -120);
				p.levelLabel = Build.Label(go, "levelLabel", "", 0, -60);
				p.notCaptureNode = Build.Child(go, "notCaptureNode");
				p.wechatSessionBtn = Build.Button(p.notCaptureNode, "wechatSessionBtn", "WeChat", -200, -250);
				p.wechatTimelineBtn = Build.Button(p.notCaptureNode, "wechatTimelineBtn", "Moments", 0, -250);
				p.facebookBtn = Build.Button(p.notCaptureNode, "facebookBtn", "Facebook", 200, -250);
			});
		}

		#endregion

		#region art placeholders

		static void registerArt(List<int> enemyTypes)
		{
			var effects = new List<string> {
				"EnemyHitEffect", "EnemyAttackEffect", "HitEnemyEffect", "RocketExplodeEffect", "CometEffect", "FrozenEffect",
				"SupplyHpEffect", "SupplyExplodeEffect", "SupplyFrozenEffect", "SupplyShieldEffect",
				"SupplyTorpedoEffect", "SupplyCoinEffect", "SupplyEnterEffect", "Bullet_400096"
			};
			effects.AddRange(enemyTypes.Select(t => "Bullet_" + t));
			foreach (var name in effects) {
				Build.Blank("Effects/" + name);
			}
			foreach (var id in new[] { 220001, 220002, 220003, 220004, 220005, 220006, 220008 }) {
				Build.Blank("Supply/" + id);
			}
			Build.Blank("Others/400096");
			Build.Prefab("Buildings/400070", () => {
				var go = Build.Root("400070");
				foreach (var part in new[] { "on", "range", "fixing", "finished" }) {
					Build.Child(go, part).SetActive(false);
				}
				return go;
			});
		}

		#endregion
	}
}
