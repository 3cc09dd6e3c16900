using System.Collections.Generic;
using LitJson;

public static class JsonDataExtension {

	/// <summary>
	/// The elements of a JSON array; anything else gives an empty list.
	/// </summary>
	public static IList<JsonData> ValueAsArray(this JsonData data) {
		List<JsonData> list = new List<JsonData>();
		if (data != null && data.IsArray) {
			for (int i = 0; i < data.Count; i ++) {
				list.Add(data[i]);
			}
		}
		return list;
	}

	/// <summary>
	/// A JSON number (or numeric string) as an int; anything else gives 0.
	/// </summary>
	public static int ValueAsInt(this JsonData data) {
		if (data == null) {
			return 0;
		}
		switch (data.GetJsonType()) {
		case JsonType.Int:
			return (int)data;
		case JsonType.Long:
			return (int)(long)data;
		case JsonType.Double:
			return (int)(double)data;
		case JsonType.String:
			int n;
			return int.TryParse((string)data, out n) ? n : 0;
		default:
			return 0;
		}
	}
}
