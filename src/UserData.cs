/*
 * Holds the player's saved progress on a scene object, reachable through the static current. Awake
 * loads it from a file and OnDestroy writes it back. Both go through the Hashtable _data, which
 * serializableData exposes to the ISaveIntoFile serialize and deserialize calls. After loading,
 * each stage, skin, supply and inventory list is either built from its CSV manager or reordered to
 * follow that manager's rows, so saved entries line up with the current game data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UserData : MonoBehaviour, ISaveIntoFile
{
	public static UserData current;

	public long coin;
	
	public int medal;
	public int highScore;
	public int bestTime;
	public int highCombo;
	public int totalKill;

	public int stageInUse;
	public int stageLevel;
	public List<StageInfo> stageList;
	public int skinInUse;
	public List<SkinInfo> skinList;
	public List<SupplyInfo> supplyList;
	public List<PropInfo> inventoryList;

	public int headEquip;
	public int bodyEquip;
	public int handEquip;
	public int shoeEquip;
	public List<EquipmentInfo> shopEquipmentList;

	public int adsCnt;
	public double adsCdStartTime;


	Hashtable _data;

	#region Unity
	void Awake()
	{
		current = this;
		loadFromFile();
	}

	void OnDestroy()
	{
		// The save runs before current is cleared. saveIntoFile writes into _data, which
		// loadFromFile makes sure is not null.
		saveIntoFile();
		current = null;
	}
	#endregion
	
	#region ISaveIntoFile
	public void saveIntoFile()
	{
		_data["highScore"] = highScore;
		_data["bestTime"] = bestTime;
		_data["highCombo"] = highCombo;
		_data["coin"] = coin;
		_data["medal"] = medal;
		_data["totalKill"] = totalKill;
		_data["stageInUse"] = stageInUse;
		_data["stageLevel"] = stageLevel;
		_data["stageList"] = stageList;
		_data["skinInUse"] = skinInUse;
		_data["skinList"] = skinList;
		_data["supplyList"] = supplyList;
		_data["inventoryList"] = inventoryList;

		_data["headEquip"] = headEquip;
		_data["bodyEquip"] = bodyEquip;
		_data["handEquip"] = handEquip;
		_data["shoeEquip"] = shoeEquip;
		_data["shopEquipmentList"] = shopEquipmentList;
		_data["adsCnt"] = adsCnt;
		_data["adsCdStartTime"] = adsCdStartTime;

		this.serialize();
	}

	public void loadFromFile()
	{
		this.deserialize();
		// If deserialize left _data null, every field keeps its existing value and an empty table
		// is created so a later saveIntoFile has somewhere to write.
		if (_data != null) {
			coin = _data.longForKey("coin", 0);
			medal = _data.intForKey("medal", 0);
			bestTime = _data.intForKey("bestTime", 0);
			highCombo = _data.intForKey("highCombo", 0);
			highScore = _data.intForKey("highScore", 0);
			totalKill = _data.intForKey("totalKill", 0);
			stageInUse = _data.intForKey("stageInUse", 0);
			stageLevel = _data.intForKey("stageLevel", 0);
			stageList = _data.valueForKey<List<StageInfo>>("stageList", null);
			skinInUse = _data.intForKey("skinInUse", 0);
			skinList = _data.valueForKey<List<SkinInfo>>("skinList", null);
			supplyList = _data.valueForKey<List<SupplyInfo>>("supplyList", null);
			inventoryList = _data.valueForKey<List<PropInfo>>("inventoryList", null);
			headEquip = _data.intForKey("headEquip", 0);
			bodyEquip = _data.intForKey("bodyEquip", 0);
			handEquip = _data.intForKey("handEquip", 0);
			shoeEquip = _data.intForKey("shoeEquip", 0);
			shopEquipmentList = _data.valueForKey<List<EquipmentInfo>>("shopEquipmentList", null);
			adsCnt = _data.intForKey("adsCnt", 0);
			adsCdStartTime = _data.doubleForKey("adsCdStartTime", 0);
		} else {
			_data = new Hashtable();
		}

		// An empty saved list is handled the same as a missing one and is rebuilt from scratch.
		if (stageList == null || stageList.Count == 0) {
			createStageProfile();
		} else {
			checkStageProfile();
		}
		if (skinList == null || skinList.Count == 0) {
			createSkinProfile();
		} else {
			checkSkinProfile();
		}
		if (supplyList == null || supplyList.Count == 0) {
			createSupplyProfile();
		} else {
			checkSupplyProfile();
		}
		if (inventoryList == null || inventoryList.Count == 0) {
			createInventoryProfile();
		} else {
			checkInventoryProfile();
		}
		if (shopEquipmentList == null) {
			shopEquipmentList = new List<EquipmentInfo>();
		}
		// A zero start time, as after a first launch or with a missing key, sets adsCnt to 5 and
		// starts the clock now, in seconds since 1970 counted on the local clock.
		if (adsCdStartTime == 0) {
			adsCnt = 5;
			adsCdStartTime = Utils.dateToTotalSeconds(System.DateTime.Now);
		}
	}

	public static void cleanCache()
	{
		// Deletes the folder that getFilePath writes the save file into, along with everything
		// inside it.
		string dir = Application.persistentDataPath + "/UserCache/";
		if (System.IO.Directory.Exists(dir)) {
			System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(dir);
			directoryInfo.Delete(true);
		}
	}

	/// <summary>
	/// Bit flags that choose which keys updateMyInfo applies. Only the coin bit is defined, and all
	/// sets every bit.
	/// </summary>
	public class ProfileUpdateMask {
		public const ulong none			= 0;
		public const ulong coin			= 1 << 0;

		public const ulong all			= ~(ulong)0;
	}
	public void updateMyInfo(Hashtable info, ulong mask = ProfileUpdateMask.all)
	{
		if (info == null) {
			return;
		}
		if ((mask & ProfileUpdateMask.coin) != 0) {
			if (info.ContainsKey("coin")) {
				coin = info.valueForKey("coin", (long)0);
			}
		}

		// The notification is posted whenever info is not null, even if the mask or missing keys
		// left every field unchanged.
		NotificationCenter.DefaultCenter().postNotification("didChangeMyInfo", null);
	}
	#endregion

	#region Profile
	/// <summary>
	/// Builds the list in CSV row order, skipping ids of zero or below, then unlocks the first
	/// stage and selects it.
	/// </summary>
	void createStageProfile()
	{
		if (stageList == null) {
			stageList = new List<StageInfo>();
		}
		stageList.Clear();

		StageManager sm = CSVManager<StageManager>.sharedManager();
		for (int i = 0; i < sm.getDataNum(); i ++) {
			int stageId = sm.getId(i);
			if (stageId <= 0) {
				continue;
			}
			StageInfo stageInfo = new StageInfo(stageId);
			stageList.Add(stageInfo);
		}	
		if (stageList.Count > 0) {
			stageInUse = stageList[0].stageId;
			stageList[0].unlock = true;
		}
	}

	/// <summary>
	/// Reorders saved entries to match the CSV: for row i, the entry with that id is moved to index
	/// i, or a new entry is inserted there. Saved [3,1] with CSV ids [1,2,3] becomes [1,3] and then
	/// [1,2,3]. Entries whose id is no longer in the CSV end up after the CSV rows. Unlike
	/// createStageProfile, this does not skip ids of zero or below.
	/// </summary>
	void checkStageProfile()
	{
		StageManager sm = CSVManager<StageManager>.sharedManager();
		for (int i = 0; i < sm.getDataNum(); i ++) {
			int stageId = sm.getId(i);
			StageInfo upData = stageList.Find( (StageInfo info) => info.stageId == stageId );
			if (upData != null) {
				stageList.Remove(upData);
				stageList.Insert(i, upData);
			} else {
				stageList.Insert(i, new StageInfo(stageId));
			}
		}
	}

	void createSkinProfile()
	{
		if (skinList == null) {
			skinList = new List<SkinInfo>();
		}
		skinList.Clear();
		
		SkinManager sm = CSVManager<SkinManager>.sharedManager();
		for (int i = 0; i < sm.getDataNum(); i ++) {
			int skinId = sm.getId(i);
			if (skinId <= 0) {
				continue;
			}
			SkinInfo skinInfo = new SkinInfo(skinId);
			skinList.Add(skinInfo);
		}
		if (skinList.Count > 0) {
			skinInUse = skinList[0].skinId;
			skinList[0].unlock = true;
		}
	}

	/// <summary>
	/// Same reordering as checkStageProfile, matched on skinId.
	/// </summary>
	void checkSkinProfile()
	{
		SkinManager sm = CSVManager<SkinManager>.sharedManager();
		for (int i = 0; i < sm.getDataNum(); i ++) {
			int skinId = sm.getId(i);
			SkinInfo upData = skinList.Find( (SkinInfo info) => info.skinId == skinId );
			if (upData != null) {
				skinList.Remove(upData);
				skinList.Insert(i, upData);
			} else {
				skinList.Insert(i, new SkinInfo(skinId));
			}
		}
	}

	/// <summary>
	/// Unlike stages and skins, nothing is unlocked or selected here.
	/// </summary>
	void createSupplyProfile()
	{
		if (supplyList == null) {
			supplyList = new List<SupplyInfo>();
		}
		supplyList.Clear();		
		SupplyManager sm = CSVManager<SupplyManager>.sharedManager();
		for (int i = 0; i < sm.getDataNum(); i ++) {
			int supplyId = sm.getId(i);
			if (supplyId <= 0) {
				continue;
			}
			SupplyInfo supplyInfo = new SupplyInfo(supplyId);
			supplyList.Add(supplyInfo);
		}
	}

	/// <summary>
	/// Same reordering as checkStageProfile, matched on supplyId.
	/// </summary>
	void checkSupplyProfile()
	{
		SupplyManager sm = CSVManager<SupplyManager>.sharedManager();
		for (int i = 0; i < sm.getDataNum(); i ++) {
			int supplyId = sm.getId(i);
			SupplyInfo upData = supplyList.Find( (SupplyInfo info) => info.supplyId == supplyId );
			if (upData != null) {
				supplyList.Remove(upData);
				supplyList.Insert(i, upData);
			} else {
				supplyList.Insert(i, new SupplyInfo(supplyId));
			}
		}
	}

	/// <summary>
	/// Same as createSupplyProfile, with 0 passed as each PropInfo's second argument.
	/// </summary>
	void createInventoryProfile()
	{
		if (inventoryList == null) {
			inventoryList = new List<PropInfo>();
		}
		inventoryList.Clear();		
		PropManager sm = CSVManager<PropManager>.sharedManager();
		for (int i = 0; i < sm.getDataNum(); i ++) {
			int propId = sm.getId(i);
			if (propId <= 0) {
				continue;
			}
			PropInfo propInfo = new PropInfo(propId, 0);
			inventoryList.Add(propInfo);
		}
	}
	
	/// <summary>
	/// Same reordering as checkStageProfile; new entries get 0 as PropInfo's second argument.
	/// </summary>
	void checkInventoryProfile()
	{
		PropManager sm = CSVManager<PropManager>.sharedManager();
		for (int i = 0; i < sm.getDataNum(); i ++) {
			int propId = sm.getId(i);
			PropInfo upData = inventoryList.Find( (PropInfo info) => info.propId == propId );
			if (upData != null) {
				inventoryList.Remove(upData);
				inventoryList.Insert(i, upData);
			} else {
				inventoryList.Insert(i, new PropInfo(propId, 0));
			}
		}
	}
	#endregion

	#region Path
	/// <summary>
	/// Creates the UserCache folder on first use, so the returned path points into a directory that
	/// exists.
	/// </summary>
	public string getFilePath()
	{
		string path = Application.persistentDataPath + "/UserCache/";
		if (!System.IO.Directory.Exists(path)) {
			System.IO.Directory.CreateDirectory(path);
		}
		return path + "UserData";
	}
	#endregion

	
	#region ISaveIntoFile implementation
	
	/// <summary>
	/// The table that the ISaveIntoFile serialize and deserialize calls read and write. The setter
	/// casts, so a value that is neither a Hashtable nor null throws.
	/// </summary>
	public object serializableData {
		get {
			return _data;
		}
		set {
			_data = (Hashtable)value;
		}
	}
	
	#endregion
}
