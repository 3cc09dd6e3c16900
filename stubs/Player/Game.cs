// The Player's side of the stand-in for the Unity player: boots the game as a new process would,
// turns typed commands into touches and prints what the screen and the world hold.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace PlayerHost
{
	public static class Game
	{
		public static bool quit;

		/// <summary>Starts the game as a new process would and runs until the menu is up.</summary>
		public static void Boot()
		{
			Engine.Reset();
			quit = false;
			resetStatics();
			MenuScenes.Register();
			MatchScenes.Register();
			SceneManager.LoadScene("LaunchScene");
			RunUntil(() => MenuSceneController.current != null && UnityEngine.Object.FindObjectOfType<SceneFader>() == null, 20f);
		}

		/// <summary>Runs frames until the condition holds or the time (game seconds) is up.</summary>
		public static bool RunUntil(Func<bool> done, float seconds)
		{
			for (int i = 0; i < seconds * 60; i++) {
				if (done()) {
					return true;
				}
				step();
				if (quit) {
					return false;
				}
			}
			return done();
		}

		static void step()
		{
			Engine.Step();
			if (Engine.quitRequested && !quit) {
				Engine.Quit();
				quit = true;
			}
		}

		/// <summary>A new process starts with fresh statics; the engine's Reset clears its own.</summary>
		static void resetStatics()
		{
			var flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
			// Unlike a new process, which starts every static afresh, this clears only settable
			// static fields typed as UnityEngine.Object, plus the fields named below, so other
			// static state carries over from the previous Boot; static fields of generic classes
			// are never reset, since GetTypes lists only their open definitions, which are
			// skipped.
			foreach (var type in typeof(UserData).Assembly.GetTypes()) {
				if (type.IsGenericTypeDefinition) {
					continue;
				}
				foreach (var field in type.GetFields(flags)) {
					if (!field.IsInitOnly && !field.IsLiteral && typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType)) {
						field.SetValue(null, null);
					}
				}
			}
			typeof(IapController).GetField("m_StoreController", flags).SetValue(null, null);
			typeof(IapController).GetField("m_StoreExtensionProvider", flags).SetValue(null, null);
			typeof(Director).GetField("_singleton", flags).SetValue(null, new Director());
			var table = typeof(NotificationCenter).GetField("_notiTable", BindingFlags.Instance | BindingFlags.NonPublic);
			table.SetValue(NotificationCenter.DefaultCenter(), new Dictionary<string, NotificationGroup>());
			GameCenterController.current = new GameCenterController();
			UICamera.onDragStart = null;
			UIRoot.list.Clear();
		}

		/// <summary>Runs one typed command and returns what it prints.</summary>
		public static string Do(string line)
		{
			var parts = line.Trim().Split(new[] { ' ' }, 2);
			string cmd = parts[0].ToLowerInvariant();
			string arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
			if (quit && cmd != "screen" && cmd != "world") {
				return "the game has quit";
			}
			switch (cmd) {
				case "screen":
					return screen();
				case "world":
					return world();
				case "wait": {
					float s;
					if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out s) || s < 0) {
						return "usage: wait SECONDS";
					}
					RunUntil(() => false, s);
					return string.Empty;
				}
				case "quit":
					if (!quit) {
						Engine.Quit();
						quit = true;
					}
					return "bye";
				case "key":
					if (arg.ToLowerInvariant() != "escape") {
						return "unknown key: " + arg;
					}
					Engine.PressKey(KeyCode.Escape);
					return settle(string.Empty);
				case "click":
				case "press":
				case "release":
				case "center": {
					var go = find(arg);
					if (go == null) {
						return string.Format("no visible object named '{0}'", arg);
					}
					return settle(touch(cmd, go));
				}
				case "stick":
					return settle(stick(arg));
				default:
					return "unknown command: " + cmd + " (screen, world, click, center, press, release, stick, key escape, wait, quit)";
			}
		}

		static string settle(string output)
		{
			step();
			step();
			return output;
		}

		static string touch(string cmd, GameObject go)
		{
			bool handled = true;
			switch (cmd) {
				case "click":
					handled = UICamera.Click(go);
					break;
				case "press":
					handled = UICamera.Press(go, true);
					break;
				case "release":
					handled = UICamera.Press(go, false);
					break;
				case "center": {
					var center = go.GetComponentInParent<UICenterOnChild>();
					if (center == null) {
						return string.Format("'{0}' is not in a list", go.name);
					}
					center.CenterOn(go.transform);
					break;
				}
			}
			return handled ? string.Empty : "input is blocked";
		}

		static Vector2 stickOrigin;

		static string stick(string arg)
		{
			var joyStick = UnityEngine.Object.FindObjectOfType<JoyStick>();
			if (joyStick == null) {
				return "no joystick on screen";
			}
			if (arg.ToLowerInvariant() == "off") {
				UICamera.DragEnd();
				return string.Empty;
			}
			var xy = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			float dx, dy;
			if (xy.Length != 2 || !float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out dx)
				|| !float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out dy)) {
				return "usage: stick DX DY | stick off";
			}
			if (UICamera.currentTouch == null || UICamera.currentTouch.dragged == null) {
				stickOrigin = UICamera.mainCamera.WorldToScreenPoint(joyStick.transform.position);
				if (!UICamera.DragStart(stickOrigin)) {
					return "input is blocked";
				}
			}
			UICamera.DragMove(stickOrigin + new Vector2(dx, dy));
			return string.Empty;
		}

		#region finding

		/// <summary>Visible objects, newest first, so a popup wins over what lies under it.</summary>
		static IEnumerable<GameObject> visible()
		{
			return Engine.AllObjects().Where(go => go != null && go.activeInHierarchy).Reverse();
		}

		static string path(GameObject go)
		{
			var names = new List<string>();
			for (var t = go.transform; t != null; t = t.parent) {
				names.Insert(0, t.name);
			}
			return string.Join("/", names);
		}

		static string buttonText(GameObject go)
		{
			var label = go.GetComponentInChildren<UILabel>();
			return label != null && label.enabled ? label.text : null;
		}

		static GameObject find(string name)
		{
			if (name.Length == 0) {
				return null;
			}
			foreach (var go in visible()) {
				if (go.name == name || path(go).EndsWith("/" + name)) {
					return go;
				}
			}
			foreach (var go in visible()) {
				if (isButton(go) && buttonText(go) == name) {
					return go;
				}
			}
			return null;
		}

		static bool isButton(GameObject go)
		{
			return go.GetComponent<UIEventListener>() != null || go.GetComponent<RunTap>() != null
				|| go.GetComponent<UIToggle>() != null;
		}

		#endregion

		#region printing

		static string screen()
		{
			var sb = new StringBuilder();
			var objs = Engine.AllObjects().Where(go => go != null && go.activeInHierarchy).ToList();
			sb.AppendLine("scenes: " + string.Join(", ", Engine.LoadedScenes()));
			if (UserData.current != null) {
				sb.AppendLine("coins: " + UserData.current.coin);
			}
			var audio = AudioPlayer.current;
			if (audio != null && audio.musicPlayer != null && audio.musicPlayer.clip != null) {
				sb.AppendLine(string.Format("music: {0}{1}{2}", audio.musicPlayer.clip.name,
					audio.musicPlayer.isPlaying ? string.Empty : " (stopped)", audio.musicPlayer.mute ? " (muted)" : string.Empty));
			}
			var labels = objs.SelectMany(go => go.GetComponents<UILabel>()).Where(l => l.enabled && !string.IsNullOrEmpty(l.text)
				&& !(l.transform.parent != null && isButton(l.transform.parent.gameObject) && buttonText(l.transform.parent.gameObject) == l.text)).ToList();
			var names = labels.GroupBy(l => l.name).Where(g => g.Count() > 1).Select(g => g.Key).ToHashSet();
			var paths = labels.Where(l => l.transform.parent != null).GroupBy(l => l.transform.parent.name + "/" + l.name).Where(g => g.Count() > 1).Select(g => g.Key).ToHashSet();
			foreach (var label in labels) {
				var name = label.name;
				var parent = label.transform.parent;
				if (names.Contains(name) && parent != null) {
					name = parent.name + "/" + name;
					var button = parent.GetComponentsInChildren<Transform>().Select(t => t.gameObject).FirstOrDefault(b => b != label.gameObject && isButton(b) && buttonText(b) != null);
					if (paths.Contains(name) && button != null) {
						name += " [" + buttonText(button) + "]";
					}
				}
				sb.AppendLine(string.Format("  {0}: {1}", name, label.text.Replace("\n", " ")));
			}
			var buttons = objs.Where(isButton).Select(go => {
				var toggle = go.GetComponent<UIToggle>();
				if (toggle != null) {
					return string.Format("{0}={1}", go.name, toggle.value ? "on" : "off");
				}
				var text = buttonText(go);
				return string.IsNullOrEmpty(text) ? go.name : string.Format("{0} \"{1}\"", go.name, text);
			});
			sb.AppendLine("buttons: " + string.Join(", ", buttons));
			foreach (var center in objs.SelectMany(go => go.GetComponents<UICenterOnChild>())) {
				var items = center.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf)
					.Select(t => t.gameObject == center.centeredObject ? "[" + t.name + "]" : t.name);
				sb.AppendLine("list: " + string.Join(", ", items));
			}
			var bars = objs.SelectMany(go => go.GetComponents<UIProgressBar>()).Select(b => string.Format("{0}={1:0.00}", b.name, b.value)).ToList();
			if (bars.Count > 0) {
				sb.AppendLine("bars: " + string.Join(", ", bars));
			}
			var huds = objs.SelectMany(go => go.GetComponents<HUDText>()).SelectMany(h => h.visibleTexts).ToList();
			if (huds.Count > 0) {
				sb.AppendLine("hud: " + string.Join(", ", huds));
			}
			return sb.ToString().TrimEnd();
		}

		static string vec(Vector3 v)
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0}, {2:0.0})", v.x, v.y, v.z);
		}

		static string world()
		{
			var ctrl = MainSceneController.current;
			if (ctrl == null) {
				return "no match is on";
			}
			var sb = new StringBuilder();
			var ch = ctrl.character;
			sb.AppendLine(string.Format("hero: hp {0}/{1} at {2} speed {3:0.#}", ch.hp, ch.hpMax, vec(ch.transform.position), ch.speed));
			sb.AppendLine(string.Format("match: {0} time {1} score {2} kills {3} combo {4}", ctrl.stageStatus, ctrl.gameTime, ctrl.score, ctrl.totalKill, ctrl.combo));
			var enemies = ctrl.enemyNode.GetComponentsInChildren<Enemy>();
			sb.AppendLine("enemies: " + enemies.Length);
			foreach (var e in enemies) {
				sb.AppendLine(string.Format("  enemy {0} hp {1} at {2}{3}{4}", e.enemyType, e.hp, vec(e.transform.position),
					e.isHurting ? " hurting" : string.Empty, e.isDying ? " dying" : string.Empty));
			}
			foreach (var s in ctrl.supplyNode.GetComponentsInChildren<Supply>()) {
				sb.AppendLine(string.Format("  supply {0} at {1}", s.info != null ? s.info.supplyId : 0, vec(s.transform.position)));
			}
			foreach (var g in ctrl.generators) {
				sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "  generator at {0}: {1:0.0}/{2:0.0}{3}", vec(g.transform.position), Math.Min(g.elapsed, g.duration), g.duration, g.isTurnedOn() ? " on" : string.Empty));
			}
			if (ctrl.vp != null) {
				sb.AppendLine(string.Format("  door at {0}: {1}", vec(ctrl.vp.transform.position), ctrl.vp.canWin ? "open" : "closed"));
			}
			return sb.ToString().TrimEnd();
		}

		#endregion
	}
}
