/*
 * Checks the platform services, analytics, saving, and the shared helper methods. Android signs in
 * and sets up its ad and share bridges at boot, and pays only when Engine.billingPaid is set.
 * iPhone uses Game Center, an in-app store where purchase fails and restore succeeds, and a
 * different ad SDK. Later tests read a corrupted save and a hand-written one, serve a PNG from a
 * local HttpListener, and load a bundle from a file URL. The last ones exercise the CSV, date,
 * hash, Hashtable and notification helpers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using LitJson;
using PlayerHost;
using UnityEngine;
using Xunit;

public class PlatformTests : GameTest
{
	[Fact]
	public void AndroidSignsInAndPaysThroughMelvoNex()
	{
		Boot();
		// The boot sequence reports each Android service on standard error.
		Assert.Contains("HeroSDKController=> login Success", log.ToString());
		Assert.Contains("OneWaySDK placement 1 is ready", log.ToString());
		Assert.Contains("WechatShareBridge.init", log.ToString());

		Do("click iapCoinBtn", "wait 1", "click ￥6.00", "wait 1");
		Assert.Contains("PayActivity.pay", log.ToString());
		// While billingPaid is false, the pay call is made but no coins are added.
		Assert.Equal(0, UserData.current.coin);

		Engine.billingPaid = true;
		Do("click ￥6.00", "wait 1");
		// Once paid, the 6.00 item adds 1200 coins. Analytics records the payment and a success
		// event tagged with the item number 2200081, the same number that ends the iPhone product
		// id.
		Assert.Equal(1200, UserData.current.coin);
		Assert.Contains(ReYunTrack.calls, c => c.StartsWith("Track_SetPayment("));
		Assert.Contains("Track_SetEvent(iapCoinSuccess_2200081)", ReYunTrack.calls);
	}

	[Fact]
	public void IosUsesGameCenterUnityIapAndYoMob()
	{
		Boot(RuntimePlatform.IPhonePlayer);
		Assert.Contains("gamecenter authenticate done, success = True", log.ToString());
		// iPhone authenticates Game Center and does not set up the Android ad bridge.
		Assert.DoesNotContain("OneWayAdsBridge.init", log.ToString());

		Do("click iapCoinBtn", "wait 1");
		Assert.Contains("$0.99", Screen());
		Do("click $0.99", "wait 1");
		// The iPhone store lists prices in dollars, and the purchase fails without adding coins.
		Assert.Contains("purchase failed, id = pze.elronia.2200081", Screen());
		Assert.Equal(0, UserData.current.coin);

		Do("click okBtn", "click backBtn", "wait 1", "click settingBtn", "wait 1", "click restoreBtn", "wait 1");
		Assert.Contains("Purchases restored", Screen());

		Do("click okBtn", "click backBtn", "wait 1", "click adsBtn", "wait 1");
		Assert.Contains("TGSDK.ShowAd", log.ToString());
		// The ad reward is the same 200 coins on this ad SDK.
		Assert.Equal(200, UserData.current.coin);
	}

	[Fact]
	public void AnalyticsTracksLaunchScreensAndQuitRegisteringOnce()
	{
		Boot();
		Assert.Contains(ReYunTrack.calls, c => c.StartsWith("Track_Init("));
		Assert.Contains("Track_SetEvent(appLaunch)", ReYunTrack.calls);
		Assert.Contains(ReYunTrack.calls, c => c.StartsWith("Track_Register("));
		// A first boot records init, the launch event, a registration and a login.
		Assert.Contains(ReYunTrack.calls, c => c.StartsWith("Track_Login("));
		Do("click skinBtn", "wait 1");
		Assert.Contains("Track_SetEvent(enterSkinScene)", ReYunTrack.calls);
		Do("quit");
		Assert.Contains("Track_SetEvent(appQuit)", ReYunTrack.calls);

		Boot(folder: dir);
		Assert.Contains(ReYunTrack.calls, c => c.StartsWith("Track_Login("));
		// The second boot on the same save logs in without registering again. This check depends
		// on calls being emptied between boots, which the stub does through an Engine reset hook.
		Assert.DoesNotContain(ReYunTrack.calls, c => c.StartsWith("Track_Register("));
	}

	[Fact]
	public void CorruptSaveIsReplacedAndCacheCleans()
	{
		Boot();
		Do("click adsBtn", "wait 1", "quit");
		string save = Path.Combine(dir, "UserCache", "UserData");
		Assert.True(File.Exists(save));

		File.WriteAllText(save, "not a save");
		Boot(folder: dir);
		Assert.Contains("Fail to deserialize", log.ToString());
		Assert.Equal(0, UserData.current.coin);
		// Text that cannot be deserialized is logged, and the game starts from defaults: 0 coins
		// and 5 ad views.
		Assert.Equal(5, UserData.current.adsCnt);

		AppDelegate.cleanAllCache();
		// cleanAllCache removes the whole UserCache folder, save included.
		Assert.False(Directory.Exists(Path.Combine(dir, "UserCache")));
	}

	[Fact]
	public void SavedListsFollowTableOrderAndAdsRefill()
	{
		dir = Directory.CreateTempSubdirectory("game").FullName;
		Directory.CreateDirectory(Path.Combine(dir, "UserCache"));
		var old = new StageInfo(12000);
		old.unlock = true;
		// The save is built by hand: stages out of order with 13000 missing, a single skin, 3 ad
		// views, and an ad cooldown started two intervals plus 100 s ago.
		var data = new Hashtable {
			{ "coin", 50L },
			{ "stageList", new List<StageInfo> { new StageInfo(14000), old, new StageInfo(11000) } },
			{ "skinList", new List<SkinInfo> { new SkinInfo(400003) } },
			{ "adsCnt", 3 },
			{ "adsCdStartTime", Utils.dateToTotalSeconds(DateTime.Now) - 2 * AdsController.kAdsInterval - 100 },
		};
		using (var fs = File.Create(Path.Combine(dir, "UserCache", "UserData"))) {
#pragma warning disable SYSLIB0011
			new BinaryFormatter().Serialize(fs, data);
#pragma warning restore SYSLIB0011
		}
		Boot(folder: dir);
		var user = UserData.current;
		Assert.Equal(50, user.coin);
		// Loading puts stages and skins in table order and fills in the missing entries. Saved
		// fields are kept, so 12000, now at index 1, is still unlocked.
		Assert.Equal(new[] { 11000, 12000, 13000, 14000 }, user.stageList.ConvertAll(s => s.stageId));
		Assert.True(user.stageList[1].unlock);
		Assert.Equal(new[] { 400001, 400002, 400003, 400004 }, user.skinList.ConvertAll(s => s.skinId));
		// Two whole intervals have passed, so the count is back at 5. The current interval is 100
		// s in, so about kAdsInterval − 100 s is left, within 10 s.
		Assert.Equal(5, user.adsCnt);
		Assert.InRange(AdsController.current.leftTime, AdsController.kAdsInterval - 110, AdsController.kAdsInterval - 90);
	}

	[Fact]
	public void ImageLoaderDownloadsCachesAndFails()
	{
		Boot();
		var tex = new Texture2D(2, 2);
		tex.SetPixel(0, 0, Color.red);
		tex.Apply();
		byte[] png = tex.EncodeToPNG();
		// The port comes from the process id and falls between 20000 and 39999.
		int port = 20000 + Environment.ProcessId % 20000;
		string url = string.Format("http://127.0.0.1:{0}/a.png", port);
		var listener = new HttpListener();
		listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
		listener.Start();
		// The server thread answers exactly one request. Stopping the listener ends a pending
		// GetContext with HttpListenerException, which the thread ignores.
		var server = new Thread(() => {
			try {
				var context = listener.GetContext();
				context.Response.OutputStream.Write(png, 0, png.Length);
				context.Response.Close();
			} catch (HttpListenerException) {
			}
		});
		server.Start();

		WWW got = null;
		bool failed = false;
		ImageLoader.sharedLoader().startLoading(url, w => got = w, () => failed = true, false);
		Game.RunUntil(() => got != null || failed, 10);
		listener.Stop();
		Assert.NotNull(got);
		Assert.Equal(2, got.texture.width);
		// The download is cached under the URL's string hash code. .NET randomizes that hash for
		// each process, so the name only matches within one run.
		Assert.True(File.Exists(CommonInfo.imageCachePath() + url.GetHashCode()));

		got = null;
		ImageLoader.sharedLoader().startLoading(url, w => got = w, () => failed = true, false);
		Game.RunUntil(() => got != null || failed, 10);
		// The listener has already stopped, so this second load can only come from the cache.
		Assert.NotNull(got);

		ImageLoader.sharedLoader().startLoading(url + "?gone", w => got = w, () => failed = true, false);
		Game.RunUntil(() => failed, 10);
		// The query string makes a new URL that is not cached, and with no server running the
		// failure callback fires.
		Assert.True(failed);

		ImageLoader.sharedLoader().saveImageToLocal(tex, "shot");
		byte[] jpg = File.ReadAllBytes(CommonInfo.imageCachePath() + "shot".GetHashCode());
		// The saved file begins with FF D8, the JPEG start-of-image marker.
		Assert.Equal(new byte[] { 0xFF, 0xD8 }, new[] { jpg[0], jpg[1] });
	}

	[Fact]
	public void BundleLoaderReportsProgressAndMissingFiles()
	{
		Boot();
		string file = Path.Combine(dir, "stage.bin");
		File.WriteAllBytes(file, new byte[] { 1, 2, 3 });
		var loader = BundleLoader.current;
		// currentProgress is cleared before loading so this test's progress starts from zero.
		loader.currentProgress = 0;
		loader.StartCoroutine(loader.loadBundle(kBundleType.stage, 1, "file://" + file));
		Game.RunUntil(() => log.ToString().Contains("asset load success"), 2);
		Assert.Contains("asset load success", log.ToString());
		// Any readable file counts as loaded here: three arbitrary bytes end up stored under
		// kBundleType.stage.
		Assert.True(loader.bundles.ContainsKey(kBundleType.stage));

		loader.StartCoroutine(loader.loadBundle(kBundleType.commonData, 1, "file://" + file + ".missing"));
		Game.RunUntil(() => log.ToString().Contains("asset bundle not found, error ="), 2);
		Assert.Contains("asset bundle not found, error =", log.ToString());
	}

	[Fact]
	public void UtilsReadersAndConverters()
	{
		// In this data, the quoted field keeps its comma, the blank line is skipped, 2.5 becomes a
		// float, and the escaped n becomes a real line break.
		var rows = Utils.readCSV(new TextAsset("id,name,rate\n1,\"a,b\",2.5\n\n2,c\\nd,x\n"));
		Assert.Equal(2, rows.Count);
		Assert.Equal("a,b", rows[0]["name"]);
		Assert.Equal(2.5f, rows[0]["rate"]);
		Assert.Equal("c\nd", rows[1]["name"]);
		var dict = Utils.readCSV_Dict(new TextAsset("id,v\n3,x\\y\n"));
		// Numeric cells come back as int, and a backslash before an ordinary letter is dropped, so
		// x\y reads as xy.
		Assert.Equal(3, dict[0]["id"]);
		Assert.Equal("xy", dict[0]["v"]);
		// The blank line is skipped, so row 1 is 4,5.
		Assert.Equal(new List<int> { 4, 5 }, Utils.readMatrix(new TextAsset("1,2\n\n4,5\n"))[1]);
		var pairs = Utils.readDictionary(new TextAsset("a,1\nb,x\n"));
		// Values that parse as numbers come back as int; the rest stay strings.
		Assert.Equal(1, pairs["a"]);
		Assert.Equal("x", pairs["b"]);

		var date = new DateTime(2020, 5, 6, 7, 8, 9);
		Assert.Equal(date, Utils.localSecondsToDate(Utils.dateToTotalSeconds(date)));
		// timestampToDate takes milliseconds: 1000 is one second after the Unix epoch in UTC.
		Assert.Equal(new DateTime(1970, 1, 1, 0, 0, 1), Utils.timestampToDate(1000).ToUniversalTime());
		// The MD5 digest comes back as uppercase hex.
		Assert.Equal("900150983CD24FB0D6963F7D28E17F72", Utils.md5Encrypt("abc"));
		// A CJK character counts as 2, so "ab中" gives 1 + 1 + 2 = 4.
		Assert.Equal(4, Utils.getStrLength("ab中"));
		Assert.Equal(new List<int> { 1, 2, 3 }, Utils.jsonDataToIntList(JsonMapper.ToObject("[1,2,3]")));
	}

	[Fact]
	public void HashtableReadsConvertAndFallBack()
	{
		var hash = new Hashtable { { "i", 3 }, { "f", 2.5f }, { "s", "melee" }, { "n", "1" }, { "bad", "x" }, { "j", JsonMapper.ToObject("{\"v\":7}")["v"] } };
		// An int value is widened on read as long or double.
		Assert.Equal(3L, hash.longForKey("i"));
		Assert.Equal(2.5, hash.doubleForKey("f"));
		// Enums parse by name ("melee") or by number ("1" gives jump). A value that does not
		// parse, or a missing key, falls back to the given default.
		Assert.Equal(Enemy.kAttackMode.melee, hash.valueForKey("s", Enemy.kAttackMode.bullet));
		Assert.Equal(Enemy.kMoveMode.jump, hash.valueForKey("n", Enemy.kMoveMode.walk));
		Assert.Equal(9, hash.intForKey("bad", 9));
		Assert.Equal(4, hash.intForKey("missing", 4));
		// A number stored as JsonData reads as an int too.
		Assert.Equal(7, hash.intForKey("j"));
		Assert.Equal("3", hash.strForKey("i"));
	}

	[Fact]
	public void NotificationsReachObserversUntilRemoved()
	{
		Boot();
		var center = NotificationCenter.DefaultCenter();
		var sender = new object();
		int calls = 0;
		Hashtable got = null;
		center.addObserver(sender, "ping", n => { calls++; got = n.userInfo; });
		var info = new Hashtable { { "k", 1 } };
		center.postNotification("ping", info);
		// Posting does not call observers at once; they are called on a later frame, so calls
		// stays 0 until the game runs.
		Assert.Equal(0, calls);
		Game.RunUntil(() => calls > 0, 1);
		Assert.Equal(1, calls);
		// The observer receives the very Hashtable that was posted.
		Assert.Same(info, got);

		center.removeObserver(sender, "ping");
		center.postNotification("ping", info);
		Game.RunUntil(() => false, 0.1f);
		// After removal, 0.1 s of running brings no further call.
		Assert.Equal(1, calls);
	}
}
