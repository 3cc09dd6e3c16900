// Stands in for the editor's menu scenes and prefabs: LaunchScene, MenuScene (with its backdrop
// Stage_Main), the pushed menu scenes (settings, equipment, skins, stages, supplies, coin packs), the
// shared popups under UI/ and the blank sound and character art they load.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PlayerHost
{
	public static class MenuScenes
	{
		public static void Register()
		{
			Build.Scene("LaunchScene", launchScene);
			Build.Scene("MenuScene", menuScene);
			Build.Scene("Stage_Main", stageMain);
			Build.Scene("SettingScene", settingScene);
			Build.Scene("EquipmentScene", equipmentScene);
			Build.Scene("SkinScene", skinScene);
			Build.Scene("StageScene", stageScene);
			Build.Scene("SupplyScene", supplyScene);
			Build.Scene("IapCoinScene", iapCoinScene);
			registerPopups();
			registerArt();
		}

		#region helpers

		/// <summary>A scene's UI root holding its controller object (named after the scene) and a MoneyNode.</summary>
		static T sceneController<T>(string name, bool money = true) where T : Component
		{
			var ui = Build.UIRoot();
			var ctrl = Build.Panel<T>(ui, name);
			if (money) {
				moneyNode(ui);
			}
			return ctrl;
		}

		static MoneyNode moneyNode(GameObject parent)
		{
			var node = Build.Panel<MoneyNode>(parent, "MoneyNode");
			node.transform.localPosition = new Vector3(500, 320, 0);
			node.coinNode = Build.Child(node.gameObject, "coinNode");
			node.coinIcon = Build.Sprite(node.coinNode, "coinIcon", "Coin");
			node.coinLabel = Build.Label(node.coinNode, "coinLabel");
			return Build.Fill(node);
		}

		/// <summary>A button without text holding a label (the button's text, a value the code sets).</summary>
		static UILabel buttonLabel(GameObject parent, string btn, string label, string text = "", float x = 0, float y = 0)
		{
			return Build.Label(Build.Button(parent, btn, null, x, y), label, text);
		}

		static UIWidget widget(GameObject go, int width, int height)
		{
			var w = go.AddComponent<UIWidget>();
			w.width = width;
			w.height = height;
			return w;
		}

		/// <summary>
		/// A MyScrollView (UIWidget of the view's size) over a clipped UIPanel with UIScrollView, whose
		/// container has a UIGrid and a UICenterOnChild.
		/// </summary>
		static MyScrollView scrollView(GameObject parent, bool horizontal, int width, int height, int cell, float midScale)
		{
			var go = Build.Child(parent, "scrollview");
			widget(go, width, height);
			var view = go.AddComponent<MyScrollView>();
			var scrollerObj = Build.Child(go, "scroller");
			var panel = scrollerObj.AddComponent<UIPanel>();
			panel.baseClipRegion = new Vector4(0, 0, width, height);
			view.scroller = scrollerObj.AddComponent<UIScrollView>();
			view.scroller.movement = horizontal ? UIScrollView.Movement.Horizontal : UIScrollView.Movement.Vertical;
			var container = Build.Child(scrollerObj, "container");
			view.container = container.AddComponent<UIGrid>();
			view.container.arrangement = horizontal ? UIGrid.Arrangement.Horizontal : UIGrid.Arrangement.Vertical;
			view.container.cellWidth = horizontal ? cell : width;
			view.container.cellHeight = horizontal ? height : cell;
			view.centerOnChild = container.AddComponent<UICenterOnChild>();
			view.adjustItemScale = midScale != 1f;
			view.midItemScale = midScale;
			return view;
		}

		/// <summary>An inactive list item template inside the view's container, fading in with a TweenAlpha on its UIWidget.</summary>
		static T listItem<T>(MyScrollView view, string name, int width, int height) where T : Component
		{
			var go = Build.Child(view.container.gameObject, name);
			widget(go, width, height);
			var tween = go.AddComponent<TweenAlpha>();
			tween.from = 0f;
			tween.to = 1f;
			tween.duration = 0.3f;
			tween.enabled = false;
			var item = go.AddComponent<T>();
			go.SetActive(false);
			return item;
		}

		#endregion

		#region scenes

		static void launchScene()
		{
			var launch = sceneController<LaunchSceneController>("LaunchScene", false);
			launch.melvonexLabel = Build.Label(launch.gameObject, "melvonexLabel", "Loading...", 0, -300);

			var app = Build.Root("AppDelegate");
			app.AddComponent<NotDestroy>();
			app.AddComponent<AppDelegate>();
			app.AddComponent<UserData>();
			var audio = app.AddComponent<AudioPlayer>();
			audio.soundPlayer = app.AddComponent<AudioSource>();
			audio.musicPlayer = app.AddComponent<AudioSource>();
			audio.musicPlayer.loop = true;
			app.AddComponent<BundleLoader>();
			app.AddComponent<LangController>();
			app.AddComponent<AdsController>();
			app.AddComponent<IapController>();
			app.AddComponent<ReYunSDKController>();
			app.AddComponent<ShareController>();
			app.AddComponent<HeroSDKController>();
			app.AddComponent<HttpManager>();
			app.AddComponent<ImageLoader>();
			app.AddComponent<Guider>().flag = new Guider.GuideFlag();
			app.AddComponent<PublishController>();
		}

		static void menuScene()
		{
			var menu = sceneController<MenuSceneController>("MenuScene");
			var go = menu.gameObject;
			menu.logo = Build.Add<UITexture>(go, "logo", 0, 250);
			menu.startGameBtn = Build.Button(go, "startGameBtn", "Start", 0, -250);
			menu.settingBtn = Build.Button(go, "settingBtn", "Settings", -560, 300);
			menu.leaderBorardBtn = Build.Button(go, "leaderBorardBtn", "Leaderboard", -560, 200);
			menu.equipmentBtn = Build.Button(go, "equipmentBtn", "Equipment", -400, -250);
			menu.skinBtn = Build.Button(go, "skinBtn", "Skins", -250, -250);
			menu.supplyBtn = Build.Button(go, "supplyBtn", "Supplies", 250, -250);
			menu.iapCoinBtn = Build.Button(go, "iapCoinBtn", "Coins", 400, -250);
			menu.adsBtn = Build.Button(go, "adsBtn", "Watch Ad", 560, 150);
			menu.adsCntLabel = Build.Label(menu.adsBtn, "adsCntLabel", "", 40, 30);
			menu.adsTimeLabel = Build.Label(go, "adsTimeLabel", "", 560, 100);
		}

		static void stageMain()
		{
			var floor = Build.Root("Floor", 8);
			floor.transform.position = new Vector3(0, -0.5f, 0);
			floor.AddComponent<BoxCollider>().size = new Vector3(20, 1, 20);
		}

		static void settingScene()
		{
			var ctrl = sceneController<SettingSceneController>("SettingScene");
			var go = ctrl.gameObject;
			ctrl.soundToggle = toggle(go, "soundToggle", "Sound", new EventDelegate(ctrl, "onSoundToggleChange"), 100);
			ctrl.musicToggle = toggle(go, "musicToggle", "Music", new EventDelegate(ctrl, "onMusicToggleChange"), 0);
			ctrl.langBtn = Build.Button(go, "langBtn", "Language", 0, -100);
			ctrl.restoreBtn = Build.Button(go, "restoreBtn", "Restore Purchases", 0, -200);
			ctrl.rateBtn = Build.Button(go, "rateBtn", "Rate", 0, -280);
			ctrl.backBtn = Build.Button(go, "backBtn", "Back", -560, 300);
		}

		static UIToggle toggle(GameObject parent, string name, string text, EventDelegate onChange, float y)
		{
			var go = Build.Button(parent, name, text, 0, y);
			Build.Sprite(go, "checkmark", "UI_Checkmark", 80, 0);
			var toggle = go.AddComponent<UIToggle>();
			toggle.onChange.Add(onChange);
			return toggle;
		}

		static void equipmentScene()
		{
			var ctrl = sceneController<EquipmentSceneController>("EquipmentScene");
			var go = ctrl.gameObject;
			ctrl.backBtn = Build.Button(go, "backBtn", "Back", -560, 300);
			ctrl.refreshBtn = Build.Button(go, "refreshBtn", "Refresh (50)", 250, -300);
			ctrl.shopListContainer = Build.Child(go, "shopListContainer", 0, 150);
			var grid = ctrl.shopListContainer.AddComponent<UIGrid>();
			grid.cellWidth = 180;
			grid.cellHeight = 200;
			grid.maxPerLine = 4;

			// The row template lies outside the container, which a refresh empties.
			var item = Build.Child(go, "shopEquipmentItem");
			var shop = item.AddComponent<ShopEquipmentItem>();
			shop.widgeBgImg = item.AddComponent<UISprite>();
			shop.widgeBgImg.spriteName = "UI_ItemBg";
			shop.widgeBgImg.width = 170;
			shop.widgeBgImg.height = 190;
			// The name is the first label of the sale button, so "click <equipment name>" picks a row.
			shop.onSaleContainer = Build.Button(item, "onSaleContainer");
			shop.nameLabel = Build.Label(shop.onSaleContainer, "nameLabel", "", 0, 70);
			shop.itemImg = Build.Sprite(shop.onSaleContainer, "itemImg");
			shop.itemLevel = Build.Sprite(shop.onSaleContainer, "itemLevel", "", 60, 60);
			shop.coinLabel = Build.Label(shop.onSaleContainer, "coinLabel", "", 0, -70);
			shop.soldOutContainer = Build.Child(item, "soldOutContainer");
			Build.Label(shop.soldOutContainer, "soldOutLabel", "Sold out");
			shop.soldOutContainer.SetActive(false);
			item.SetActive(false);
			ctrl.shopEquipmentItemPrefab = item;

			ctrl.myEquipNode = Build.Child(go, "myEquipNode", 0, -150);
			ctrl.myEquipmentLabel = Build.Label(ctrl.myEquipNode, "myEquipmentLabel", "", 0, 90);
			ctrl.playerHeadEquip = equipSlot(ctrl.myEquipNode, "playerHeadEquip", -450).gameObject;
			ctrl.playerBodyEquip = equipSlot(ctrl.myEquipNode, "playerBodyEquip", -150).gameObject;
			ctrl.playerHandEquip = equipSlot(ctrl.myEquipNode, "playerHandEquip", 150).gameObject;
			ctrl.playerShoeEquip = equipSlot(ctrl.myEquipNode, "playerShoeEquip", 450).gameObject;

			ctrl.compareNode = Build.Child(go, "compareNode", 0, -150);
			ctrl.playerOldItem = equipSlot(ctrl.compareNode, "playerOldItem", -300);
			ctrl.playerNewItem = equipSlot(ctrl.compareNode, "playerNewItem", 100);
			ctrl.coinLabel = Build.Label(ctrl.compareNode, "coinLabel", "", 350, 30);
			ctrl.buyLabel = buttonLabel(ctrl.compareNode, "buyBtn", "buyLabel", "Buy", 350, -40);
			ctrl.buyBtn = ctrl.buyLabel.transform.parent.gameObject;
		}

		static PlayerEquipmentItem equipSlot(GameObject parent, string name, float x)
		{
			return Build.Fill(Build.Add<PlayerEquipmentItem>(parent, name, x, 0));
		}

		/// <summary>
		/// Unlock buttons of the skin and stage details: the purchase button sits inside the coin
		/// button, so it hides with it once the item is unlocked.
		/// </summary>
		static void unlockButtons(GameObject parent, out GameObject coinBtn, out UILabel coinPrice, out GameObject iapBtn, out UILabel iapPrice)
		{
			coinBtn = Build.Button(parent, "coinUnlockBtn", "Unlock", 200, -250);
			coinPrice = Build.Label(coinBtn, "coinUnlockPriceLabel", "", 0, -30);
			iapBtn = Build.Button(coinBtn, "iapUnlockBtn", "Buy", 200, 0);
			iapPrice = Build.Label(iapBtn, "iapUnlockPriceLabel", "", 0, -30);
		}

		static void skinScene()
		{
			var ctrl = sceneController<SkinSceneController>("SkinScene");
			var go = ctrl.gameObject;
			ctrl.backBtn = Build.Button(go, "backBtn", "Back", -560, 300);
			ctrl.scrollview = scrollView(go, true, 1000, 400, 300, 1.2f);
			var item = listItem<SkinItem>(ctrl.scrollview, "skinItem", 260, 360);
			item.skinSp = Build.Sprite(item.gameObject, "skinSp");
			item.ctrl = ctrl;
			ctrl.itemPrefab = item.gameObject;

			ctrl.nameLabel = Build.Label(go, "nameLabel", "", 0, -220);
			ctrl.descriptionLabel = Build.Label(go, "descriptionLabel", "", 0, -260);
			ctrl.selectBtn = Build.Button(go, "selectBtn", "Select", 0, -310);
			unlockButtons(go, out ctrl.coinUnlockBtn, out ctrl.coinUnlockPriceLabel, out ctrl.iapUnlockBtn, out ctrl.iapUnlockPriceLabel);
		}

		static void stageScene()
		{
			var ctrl = sceneController<StageSceneController>("StageScene");
			var go = ctrl.gameObject;
			ctrl.backBtn = Build.Button(go, "backBtn", "Back", -560, 300);
			ctrl.scrollview = scrollView(go, true, 1000, 360, 320, 1.2f);
			var item = listItem<StageItem>(ctrl.scrollview, "stageItem", 300, 300);
			item.stageSp = Build.Sprite(item.gameObject, "stageSp");
			item.tweenPos = item.gameObject.AddComponent<TweenPosition>();
			item.tweenPos.from = Vector3.zero;
			item.tweenPos.to = new Vector3(0, 20, 0);
			item.tweenPos.duration = 0.5f;
			item.tweenPos.style = UITweener.Style.PingPong;
			item.tweenPos.enabled = false;
			item.ctrl = ctrl;
			ctrl.itemPrefab = item.gameObject;

			ctrl.nameLabel = Build.Label(go, "nameLabel", "", 0, -200);
			ctrl.descriptionLabel = Build.Label(go, "descriptionLabel", "", 0, -230);
			ctrl.stageLevelLabel = Build.Label(go, "stageLevelLabel", "", 0, -270);
			ctrl.lvDownBtn = Build.Button(go, "lvDownBtn", "-", -100, -270);
			ctrl.lvUpBtn = Build.Button(go, "lvUpBtn", "+", 100, -270);
			ctrl.selectNode = Build.Child(go, "selectNode", 0, -320);
			ctrl.selectBtn = Build.Button(ctrl.selectNode, "selectBtn", "Play");
			unlockButtons(go, out ctrl.coinUnlockBtn, out ctrl.coinUnlockPriceLabel, out ctrl.iapUnlockBtn, out ctrl.iapUnlockPriceLabel);

			ctrl.challengeNode = Build.Button(go, "challengeNode", "Challenges", 450, -200);
			challenge(ctrl.challengeNode, kChallengeId.fastVictory, -40);
			challenge(ctrl.challengeNode, kChallengeId.noKill, -80);
			challenge(ctrl.challengeNode, kChallengeId.combo, -120);
		}

		static void challenge(GameObject parent, kChallengeId id, float y)
		{
			var item = Build.Add<ChallengeItem>(parent, id.ToString(), 0, y);
			item.challengeId = id;
			item.completeSp = Build.Sprite(item.gameObject, "completeSp", "UI_Complete", -60, 0);
			item.levelLabel = Build.Label(item.gameObject, "levelLabel");
		}

		static void supplyScene()
		{
			var ctrl = sceneController<SupplySceneController>("SupplyScene");
			var go = ctrl.gameObject;
			ctrl.backBtn = Build.Button(go, "backBtn", "Back", -560, 300);
			ctrl.scrollview = scrollView(go, true, 1000, 360, 250, 1.2f);
			var item = listItem<SupplyItem>(ctrl.scrollview, "supplyItem", 220, 300);
			item.supplySp = Build.Sprite(item.gameObject, "supplySp");
			ctrl.itemPrefab = item.gameObject;

			ctrl.nameLabel = Build.Label(go, "nameLabel", "", 0, -200);
			ctrl.descriptionLabel = Build.Label(go, "descriptionLabel", "", 0, -230);
			ctrl.levelLabel = Build.Label(go, "levelLabel", "", -300, -270);
			ctrl.inventoryCntLabel = Build.Label(go, "inventoryCntLabel", "", 300, -270);
			ctrl.upgradeBtn = Build.Button(go, "upgradeBtn", "Upgrade", -300, -320);
			ctrl.upgradePriceLabel = Build.Label(ctrl.upgradeBtn, "upgradePriceLabel", "", 0, -30);
			ctrl.buyBtn = Build.Button(go, "buyBtn", "Buy", 300, -320);
			ctrl.buyPriceLabel = Build.Label(ctrl.buyBtn, "buyPriceLabel", "", 0, -30);
		}

		static void iapCoinScene()
		{
			var ctrl = sceneController<IapCoinSceneController>("IapCoinScene");
			var go = ctrl.gameObject;
			ctrl.backBtn = Build.Button(go, "backBtn", "Back", -560, 300);
			ctrl.scrollview = scrollView(go, false, 900, 560, 130, 1f);
			var item = listItem<IapCoinItem>(ctrl.scrollview, "iapCoinItem", 880, 120);
			var itemObj = item.gameObject;
			item.coinSp = Build.Sprite(itemObj, "coinSp", "", -380, 0);
			item.discountSp = Build.Sprite(itemObj, "discountSp", "", -300, 30);
			item.nameLabel = Build.Label(itemObj, "nameLabel", "", -150, 20);
			item.coinLabel = Build.Label(itemObj, "coinLabel", "", -150, -20);
			item.priceLabel = buttonLabel(itemObj, "buyBtn", "priceLabel", "", 330, 0);
			item.buyBtn = item.priceLabel.transform.parent.gameObject;
			ctrl.itemPrefab = itemObj;
		}

		#endregion

		#region prefabs

		static void registerPopups()
		{
			Build.Prefab("UI/SceneFader", () => {
				var fader = Build.Panel<SceneFader>(null, "SceneFader");
				fader.mask = Build.Sprite(fader.gameObject, "mask", "UI_Black");
				fader.mask.width = 1280;
				fader.mask.height = 720;
				fader.maskTweenAlpha = fader.mask.gameObject.AddComponent<TweenAlpha>();
				fader.maskTweenAlpha.duration = 0.5f;
				fader.maskTweenAlpha.enabled = false;
				return fader.gameObject;
			});
			Build.Prefab("UI/OSD", () => osd("OSD"));
			Build.Prefab("UI/Warning", () => osd("Warning"));
			Build.Prefab("UI/QuitConfirm", () => {
				var quit = Build.Panel<QuitConfirm>(null, "QuitConfirm");
				Build.Label(quit.gameObject, "messageLabel", "Quit the game?", 0, 60);
				quit.yesBtn = Build.Button(quit.gameObject, "yesBtn", "Yes", -120, -60);
				quit.noBtn = Build.Button(quit.gameObject, "noBtn", "No", 120, -60);
				return quit.gameObject;
			});
			Build.Prefab("UI/LangPanel", () => {
				var panel = Build.Panel<LangPanel>(null, "LangPanel");
				panel.container = Build.Add<UIGrid>(panel.gameObject, "container", 0, 250);
				panel.container.arrangement = UIGrid.Arrangement.Vertical;
				panel.container.cellWidth = 300;
				panel.container.cellHeight = 50;
				var item = Build.Add<LangItem>(panel.gameObject, "langItem");
				item.selectBtn = Build.Button(item.gameObject, "selectBtn");
				item.nameLabel = Build.Label(item.selectBtn, "nameLabel");
				item.panel = panel;
				item.gameObject.SetActive(false);
				panel.itemPrefab = item.gameObject;
				return panel.gameObject;
			});
			Build.Prefab("UI/ChallengePanel", () => {
				var panel = Build.Panel<ChallengePanel>(null, "ChallengePanel");
				Build.Label(panel.gameObject, "titleLabel", "Medals", 0, 100);
				panel.medalLabel = Build.Label(panel.gameObject, "medalLabel", "", 0, 40);
				panel.coinStageBtn = Build.Button(panel.gameObject, "coinStageBtn", "Coin Stage", 0, -60);
				return panel.gameObject;
			});
			Build.Prefab("UI/CoinNotEnough", () => {
				var popup = Build.Panel<CoinNotEnough>(null, "CoinNotEnough");
				popup.messageLabel = Build.Label(popup.gameObject, "messageLabel", "", 0, 40);
				popup.okBtn = Build.Button(popup.gameObject, "okBtn", "OK", 0, -60);
				return popup.gameObject;
			});
			Build.Prefab("UI/LoadingPanel", () => {
				var panel = Build.Panel<LoadingPanel>(null, "LoadingPanel");
				Build.Label(panel.gameObject, "loadingLabel", "Loading...");
				return panel.gameObject;
			});
		}

		static GameObject osd(string name)
		{
			var osd = Build.Panel<OSD>(null, name);
			var go = osd.gameObject;
			osd.bg = Build.Sprite(go, "bg", "UI_PopupBg");
			osd.bg.width = 600;
			osd.bg.height = 360;
			osd.icon = Build.Sprite(go, "icon", "", 0, 120);
			osd.titleLabel = Build.Label(go, "titleLabel", "", 0, 130);
			osd.contextLabel = Build.Label(go, "contextLabel", "", 0, 30);
			osd.btn1Label = buttonLabel(go, "btn1", "btn1Label", "OK", -150, -120);
			osd.btn1 = osd.btn1Label.transform.parent.gameObject;
			osd.btn2Label = buttonLabel(go, "btn2", "btn2Label", "Cancel", 150, -120);
			osd.btn2 = osd.btn2Label.transform.parent.gameObject;
			return go;
		}

		#endregion

		#region art

		static readonly string[] sounds = {
			"MenuBgm", "GameBgm", "UpgradeGun", "ShieldHit", "HitEnemy", "Explode", "Heal", "PickCoin", "Fail",
			"GeneratorOn", "EnemyAttackMelee", "SupplyAppear", "Victory", "Shield", "Torpedo", "UltimateExplosive", "UltimateFrozen",
		};

		static void registerArt()
		{
			var names = new List<string>(sounds);
			for (int i = 1; i <= 8; i++) {
				names.Add("Combo_" + i);
			}
			var enemies = CSVManager<EnemyManager>.sharedManager();
			for (int i = 0; i < enemies.getDataNum(); i++) {
				names.Add("EnemyDie_" + enemies.getId(i));
			}
			foreach (var name in names) {
				// Unity's AudioClip has no public constructor (clips come from assets or
				// AudioClip.Create); this stub builds one directly from a name and a number.
				Engine.RegisterResource("Sound/" + name, new AudioClip(name, 0.5f));
			}

			var ids = new HashSet<int>();
			var skins = CSVManager<SkinManager>.sharedManager();
			for (int i = 0; i < skins.getDataNum(); i++) {
				ids.Add(skins.getId(i));
			}
			for (int i = 0; i < enemies.getDataNum(); i++) {
				ids.Add(enemies.getId(i));
			}
			foreach (var id in ids) {
				Build.Prefab(string.Format("Characters/{0}_1", id), () => {
					var model = Build.Root(id + "_1");
					model.AddComponent<Animator>();
					Build.Child(model, "Head").transform.localPosition = new Vector3(0, 1.6f, 0);
					var body = Build.Child(model, "Body");
					body.transform.localPosition = new Vector3(0, 0.9f, 0);
					body.AddComponent<SkinnedMeshRenderer>();
					return model;
				});
			}
		}

		#endregion
	}
}
