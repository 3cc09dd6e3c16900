/*
 * A static toolbox of helpers. It covers keyed lookups with defaults, CSV and text-table parsing
 * into typed values, conversions between dates and time since 1970, MD5 hex digests, debug logging
 * of collections, and touch and mouse UI hit tests. It also has delayed main-thread calls,
 * currency round-ups, reflection field copying and point-on-line geometry. The CSV parsers feed
 * readCommonDataCSV, which loads a text asset from Resources and returns null when none is found.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using System.Linq;
using System.Reflection;


public static class Utils
{
	#region dictionary & hashtable & list工具
	/// <summary>
	/// Returns defaultValue only when the key is absent; a key that is present with a null or
	/// default value still returns that stored value.
	/// </summary>
	public static T2 objectFromDict<T1, T2>(Dictionary<T1, T2> dict, T1 key, T2 defaultValue)
	{
		if (dict.ContainsKey(key)) {
			return dict[key];
		} else {
			return defaultValue;
		}
	}
	
	public static object objectFromHashtable(Hashtable hash, string key, object defaultValue)
	{
		if (hash.ContainsKey(key)) {
			return hash[key];
		} else {
			return defaultValue;
		}
	}
	
	/// <summary>
	/// The stored value is cast to T, so a value of another type throws instead of falling back to
	/// defaultValue.
	/// </summary>
	public static T valueFromHashtable<T>(Hashtable hash, string key, T defaultValue)
	{
		if (hash.ContainsKey(key)) {
			return (T)hash[key];
		} else {
			return defaultValue;
		}
	}
	
	/// <summary>
	/// The first line gives the column names, and each later line becomes a dictionary from column
	/// name to value. Lines whose first field is empty are skipped. Values beyond the header are
	/// ignored, and missing trailing values are simply absent.
	/// </summary>
	public static List<Dictionary<string, object>> readCSV_Dict(TextAsset csv)
	{
		List<Dictionary<string, object>> result = new List<Dictionary<string, object>>();
		//   定义一个正则表达式处理类
		string SPLIT_RE = @",(?=(?:[^""]*""[^""]*"")*(?![^""]*""))";
		// Lines are split on CRLF, LFCR, LF or CR. SPLIT_RE matches a comma only when an even
		// number of quotes follows it on the line, so commas inside quoted fields stay in the
		// value: a,"b,c",d splits into a, "b,c" and d.
		string spliter = "\\r\\n|\\n\\r|\\n|\\r";
		char[] TRIM_CHARS = { '\"' };
		//  按行读取一个CSV文件数据
		string[] lines = Regex.Split (csv.text, spliter);
		// A text with only a header line, or with no line break at all, gives an empty list.
		if (lines.Length <= 1) {
			return result;
		}
		//  首行分析数据栏
		string[] header = Regex.Split (lines[0], SPLIT_RE);
		
		for (int lineInd = 1; lineInd < lines.Length; lineInd ++) {
			//  根据数据栏的列数取值
			string[] values = Regex.Split (lines[lineInd], SPLIT_RE);
			if (values.Length == 0 || values[0] == string.Empty) {
				continue;
			}
			Dictionary<string, object> finalLine = new Dictionary<string, object>();
			for (int i = 0; i < header.Length && i < values.Length; i ++) {
				//  根据列数组设置哈希表数据项内容
				string value = values[i];
				//  TrimStart：去掉开头指定的字符串，TrimEnd：去掉末尾指定的字符串
				value = value.TrimStart(TRIM_CHARS).TrimEnd(TRIM_CHARS).Replace("\\", string.Empty);
				// Int is tried before float: "3" becomes int 3, "2.5" becomes float 2.5 and "abc"
				// stays a string. Backslashes were already removed above.
				object finalvalue = value;
				//  如果是数值  把finalvalue重新赋值  TryParse：试图将字符串转成上面限定的类型，返回bool值标识
				int n;
				if (int.TryParse(value, out n)) {
					finalvalue = n;
				} else {
					float f;
					if (float.TryParse(value, out f)) {
						finalvalue = f;
					}
				}
				finalLine[header[i]] = finalvalue;
			}
			result.Add(finalLine);
		}
		return result;
	}
	
	/// <summary>
	/// Same parsing as readCSV_Dict but into Hashtables. Instead of deleting backslashes, it turns
	/// the two characters \n into a newline and a doubled quote into a single quote.
	/// </summary>
	public static List<Hashtable> readCSV(TextAsset csv)
	{
		List<Hashtable> result = new List<Hashtable>();
		string SPLIT_RE = @",(?=(?:[^""]*""[^""]*"")*(?![^""]*""))";
		string spliter = "\\r\\n|\\n\\r|\\n|\\r";
		char[] TRIM_CHARS = { '\"' };
		string[] lines = Regex.Split (csv.text, spliter);
		if (lines.Length <= 1) {
			return result;
		}
		string[] header = Regex.Split (lines[0], SPLIT_RE);
		
		for (int lineInd = 1; lineInd < lines.Length; lineInd ++) {
			string[] values = Regex.Split (lines[lineInd], SPLIT_RE);
			if (values.Length == 0 || values[0] == string.Empty) {
				continue;
			}
			Hashtable finalLine = new Hashtable();
			for (int i = 0; i < header.Length && i < values.Length; i ++) {
				string value = values[i];
				value = value.TrimStart(TRIM_CHARS).TrimEnd(TRIM_CHARS);
				value = value.Replace("\\n", "\n");
				value = value.Replace("\"\"", "\"");
				object finalvalue = value;
				int n;
				if (int.TryParse(value, out n)) {
					finalvalue = n;
				} else {
					float f;
					if (float.TryParse(value, out f)) {
						finalvalue = f;
					}
				}
				finalLine[header[i]] = finalvalue;
			}
			result.Add(finalLine);
		}
		return result;
	}
	
	/// <summary>
	/// The text is loaded with Resources.Load under CommonData/, and a missing asset gives null.
	/// </summary>
	public static TextAsset loadCSVFromAssetBundle(string csvPath)
	{
		TextAsset csv = null;
		bool loadResource = true;
		if (loadResource) {
			string path = "CommonData/" + csvPath;
			csv = Resources.Load(path) as TextAsset;
		} else {
			AssetBundle commonAssetBundle = BundleLoader.current.bundles[kBundleType.commonData];
			string[] names = csvPath.Split('/');
			csvPath = names[names.Length - 1] + ".csv";
			Debug.Log(csvPath);
			csv = commonAssetBundle.LoadAsset<TextAsset>(csvPath);
		}
		return csv;
	}
	
	public static List<Hashtable> readCommonDataCSV(string csvPath)
	{
		List<Hashtable> datas = null;
		TextAsset csv = loadCSVFromAssetBundle(csvPath);
		if (csv != null) {
			datas = readCSV(csv);
		}
		return datas;
	}
	
	/// <summary>
	/// Each non-empty line becomes a row of ints split on commas, so "1,2\n3" gives [[1,2],[3]]. A
	/// field that is not an integer makes Convert.ToInt32 throw.
	/// </summary>
	public static List<List<int>> readMatrix(TextAsset matrix)
	{
		List<List<int>> datas = new List<List<int>>();
		string[] spliter = { "\r\n", "\n\r", "\n"};
		string[] lines = matrix.text.Split(spliter, System.StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < lines.Length; i ++) {
			string[] strs = lines[i].Split(',');
			List<int> lineDatas = new List<int>();
			for (int j = 0; j < strs.Length; j ++) {
				int data = System.Convert.ToInt32(strs[j]);
				lineDatas.Add(data);
			}
			datas.Add(lineDatas);
		}
		return datas;
	}

	/// <summary>
	/// Reads key,value lines into one dictionary, converting values the same way as the CSV
	/// readers. Blank lines are skipped, a later duplicate key overwrites an earlier one, and a
	/// line without a comma throws on keyValue[1].
	/// </summary>
	public static Dictionary<string, object> readDictionary(TextAsset csv)
	{
		Dictionary<string, object> result = new Dictionary<string, object>();
		string spliter = "\\r\\n|\\n\\r|\\n|\\r";
		string[] lines = Regex.Split (csv.text, spliter);
		if (lines.Length < 1) { 
			return result;
		}
		foreach (string line in lines) {
			if (!isValidString(line)) {
				continue;
			}
			string[] keyValue = line.Split(',');
			string key = keyValue[0];
			string value = keyValue[1];
			object finalvalue = value;
			int n;
			if (int.TryParse(value, out n)) {
				finalvalue = n;
			} else {
				float f;
				if (float.TryParse(value, out f)) {
					finalvalue = f;
				}
			}
			result[key] = finalvalue;
		}
		return result;
	}
	#endregion
	#region 转换工具
	//大端小端转换
	public static ulong swapEndian32(ulong input)
	{
		// Reverses the order of the low four bytes, so 0x11223344 becomes 0x44332211; bits above
		// the low 32 are dropped.
		ulong s = ((input & 0xff000000) >> 24) |
			((input & 0x00ff0000) >>  8) |
				((input & 0x0000ff00) <<  8) |
				((input & 0x000000ff) << 24);
		return s;
	}
	
	/// <summary>
	/// 时间 - 秒 转时间格式
	/// </summary>
	public static System.DateTime utcSecondsToDate(double seconds)
	{
		// The 1970 base has unspecified kind, which ToLocalTime treats as UTC, so the result is
		// shifted into the device's time zone.
		System.DateTime time1970 = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
		System.DateTime dt = time1970.AddSeconds(seconds);
		return dt.ToLocalTime();
	}

	public static System.DateTime localSecondsToDate (double seconds)
	{
		// No time-zone shift is applied, so this reverses dateToTotalSeconds for a local DateTime.
		System.DateTime localTIme1970 = new System.DateTime (1970, 1, 1, 0, 0, 0, 0);
		return localTIme1970.AddSeconds (seconds);
	}

	/// <summary>
	/// unix时间戳 到本地正常时间格式
	/// </summary>
	public static System.DateTime timestampToDate(double timestamp)
	{
		System.DateTime time1970 = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
		// Same as utcSecondsToDate, but the timestamp is in milliseconds.
		System.DateTime dt = time1970.AddMilliseconds (timestamp);
		return dt.ToLocalTime();
	}
	
	/// <summary>
	/// date转秒
	/// </summary>
	public static double dateToTotalSeconds(System.DateTime date)
	{
		System.DateTime d1970 = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
		// The subtraction ignores DateTime kind, so DateTime.Now counts local wall-clock seconds;
		// one minute past the base gives 60.
		return (date - d1970).TotalSeconds;
	}
	
	public static List<int> jsonDataToIntList(JsonData data)
	{
		IList<JsonData> list = data.ValueAsArray();
		List<int> result = new List<int>();
		for (int i = 0; i < list.Count; i ++) {
			result.Add(list[i].ValueAsInt());
		}
		return result;
	}
	#endregion
	#region 字符串处理
	public static string md5Encrypt(string input)
	{
		MD5 md5 = new MD5CryptoServiceProvider();
		// ASCII encoding turns non-ASCII characters into '?' before hashing. The result is 32
		// uppercase hex digits.
		byte[] data = System.Text.Encoding.ASCII.GetBytes(input);
		byte[] md5Result = md5.ComputeHash(data);
		System.Text.StringBuilder sbuilder = new System.Text.StringBuilder();
		for (int i = 0; i < md5Result.Length; i ++) {
			sbuilder.Append(md5Result[i].ToString("X2"));
		}
		return sbuilder.ToString();
	}
	#endregion
	#region print
	public static void printByte(byte[] buffer, int readLen, string byteName)
	{
		string logString = "printByte===>\n";
		if (byteName != null && byteName.Length > 0) {
			logString += "Byte Name: " + byteName + "\n";
		}
		for (int i = 0; i < readLen; i ++) {
			logString += buffer[i].ToString("X2");
			logString += ",";
		}
		// Drops the trailing comma; when readLen is 0, it drops the header's last newline instead.
		logString = logString.Substring(0, logString.Length - 1);
		Debug.Log(logString);
	}
	
	public static void printAssetBundle(AssetBundle bundle, string bundleName)
	{ 
		string logString = "printAssetBundle===>\n";
		if (bundleName != null && bundleName.Length > 0) {
			logString += "BundleName Name: " + bundleName + "\n";
		}
		if (bundle != null) {
			Object[] assets = bundle.LoadAllAssets();
			foreach (Object obj in assets) {
				logString += obj + "\n";
			}
		}
		Debug.Log(logString);
	}
	
	public static void printHashtable(Hashtable hash, string hashName)
	{
		string logString = "printHashtable===>\n";
		if (hashName != null && hashName.Length > 0) {
			logString += "Hashtable Name: " + hashName + "\n";
		}
		if (hash != null) {
			foreach (DictionaryEntry entry in hash) {
				logString += $"{entry.Key}={entry.Value}\n";
			}
		}
		Debug.Log(logString);
	}
	
	public static void printDictionary<T1, T2>(Dictionary<T1, T2> dict, string dictName)
	{
		string logString = "printDictionary===>\n";
		if (dictName != null && dictName.Length > 0) {
			logString += "dictName Name: " + dictName + "\n";
		}
		if (dict != null) {
			foreach (KeyValuePair<T1, T2> entry in dict) {
				logString += $"{entry.Key}={entry.Value}\n";
			}
		}
		Debug.Log(logString);
	}
	
	public static void printArrayList(ArrayList list, string listName)
	{
		string logString = "printArrayList===>\n";
		if (listName != null && listName.Length > 0) {
			logString += "ArrayList Name: " + listName + "\n";
		}
		if (list != null) {
			foreach (object obj in list) {
				logString += $"{obj}\n";
			}
		}
		Debug.Log(logString);
	}
	
	public static void printList<T>(List<T> list, string listName)
	{
		string logString = "printList===>\n";
		if (listName != null && listName.Length > 0) {
			logString += "List Name: " + listName + "\n";
		}
		if (list != null) {
			foreach (T obj in list) {
				logString += $"{obj}\n";
			}
		}
		Debug.Log(logString);
	}

	#endregion
	public static bool isValidString(string str)
	{
		if (str == null) {
			return false;
		}
		if (str.Length == 0) {
			return false;
		}
		return true;
	}
	
	public static bool isTouchOnUI()
	{
		foreach (var touch in Input.touches) {
			if(UICamera.Raycast(touch.position)) {
				// A single touch hitting a collider on the layer named UI is enough; touches that
				// hit nothing are passed over.
				if (LayerMask.NameToLayer("UI") == UICamera.lastHit.collider.gameObject.layer) {
					return true;
				}
			} else {
			}
		}
		return false;
	}
	
	public static bool isMouseOnUI()
	{
		if (UICamera.Raycast(Input.mousePosition)) {
			// Compares against layer index 5 directly, rather than looking the layer up by name as
			// isTouchOnUI does.
			if (UICamera.lastHit.collider.gameObject.layer == 5) {
				return true;
			}
		} else {
		}
		return false;
	}


	#region 异步执行
	public static void runAfterDelay(System.Action act, float delay)
	{
		if (act != null) {
			// act runs through Loom's main-thread queue after delay; a null act queues nothing.
			Loom.QueueOnMainThread(() => {
				act();
			}, delay);
		}
	}
	#endregion

	public static int leftTimeToDiamond(long leftTime)
	{
		// Rounds up per started 30 units: 0 gives 0, 30 gives 1 and 31 gives 2.
		return Mathf.CeilToInt(leftTime / 30f);
	}
	
	public static long coinToDiamond(long coin)
	{
		// Rounds up per 1200 coins: 1200 gives 1 and 1201 gives 2.
		return Mathf.CeilToInt(coin / 1200f);
	}

	public static long coinToCube(long coin)
	{
		// Rounds up per 600 coins: 600 gives 1 and 601 gives 2.
		return Mathf.CeilToInt(coin / 600f);
	}

	/// <summary>
	/// Copies every field, public or not, static or instance, whose name and exact type match a
	/// field of dst. Constants are skipped, and dst fields with no match keep their values.
	/// </summary>
	public static void propertyCopy(object src, object dst)
	{
		BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
		FieldInfo[] dstFields = dst.GetType().GetFields(flags);
		FieldInfo[] srcFields = src.GetType().GetFields(flags);
		foreach (FieldInfo srcField in srcFields) {
			FieldInfo dstField = dstFields.FirstOrDefault(field => field.Name == srcField.Name);
			if ((dstField != null) && !dstField.IsLiteral && (srcField.FieldType == dstField.FieldType)) {
				dstField.SetValue(dst, srcField.GetValue(src));
			}
		}
	}

	/// <summary>
	/// Counts a UTF-16 code unit as 1 when its high byte is zero and as 2 otherwise, by skipping
	/// zero bytes at even big-endian offsets. "ab" gives 2, and any character above U+00FF adds 2.
	/// </summary>
	public static int getStrLength(string str)  
	{  
		if(string.IsNullOrEmpty(str))  
			return 0;  
		int length = 0;  
		byte[] tmpbytes = System.Text.Encoding.BigEndianUnicode.GetBytes(str);  
		for (int i = 0; i < tmpbytes.Length; i++)  
		{  
			if(tmpbytes[i] == 0 && (i%2 == 0))  
				continue;  
			else  
				length++;  
		}    
		return length;  
	}

	public static void openInAppWeb(string url)
	{
	}

	public static bool isMobileDevice()
	{
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Finds the point at height y on the line through p1 and p2 by interpolating x and z:
	/// p1=(0,0,0), p2=(2,4,6) and y=2 give (1,2,3). Equal y values for p1 and p2 divide by zero and
	/// give infinite or NaN coordinates. snip rounds each coordinate to the nearest integer.
	/// </summary>
	public static Vector3 getPointOnLine_pp(Vector3 p1, Vector3 p2, float y, bool snip = false)
	{
		float x = p1.x + (p2.x - p1.x) * (y - p1.y) / (p2.y - p1.y);
		float z = p1.z + (p2.z - p1.z) * (y - p1.y) / (p2.y - p1.y);
		if (snip) {
			return new Vector3(Mathf.RoundToInt(x), Mathf.RoundToInt(y), Mathf.RoundToInt(z));
		} else {
			return new Vector3(x, y, z);
		}
	}

	/// <summary>
	/// Same idea for the line through p with direction v: v=(1,2,0), p=(0,0,0) and y=4 give
	/// (2,4,0). A v.y of zero gives infinite or NaN coordinates.
	/// </summary>
	public static Vector3 getPointOnLine_vp(Vector3 v, Vector3 p, float y)
	{
		float x = p.x + (v.x / v.y) * (y - p.y);
		float z = p.z + (v.z / v.y) * (y - p.y);
		return new Vector3(x, y, z);
	}

}
