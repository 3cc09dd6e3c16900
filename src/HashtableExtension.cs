/*
 * Every typed getter passes to valueForKey, which returns the stored object unchanged when it
 * already has the requested type. Otherwise it turns a LitJson JsonData into its plain int, long,
 * double, string or bool, then converts with the invariant culture. It falls back to the given
 * default whenever no value can be produced.
 */
using System;
using System.Collections;
using System.Globalization;
using LitJson;

/// <summary>
/// Typed reads from a Hashtable holding CSV cells (int, float or string), JSON numbers or boxed
/// values. An enum is read from its name or its number. A missing or unreadable value gives the
/// default.
/// </summary>
public static class HashtableExtension {

	public static int intForKey(this Hashtable hash, string key, int defaultValue = 0) {
		return hash.valueForKey<int>(key, defaultValue);
	}

	public static long longForKey(this Hashtable hash, string key, long defaultValue = 0) {
		return hash.valueForKey<long>(key, defaultValue);
	}

	public static float floatForKey(this Hashtable hash, string key, float defaultValue = 0f) {
		return hash.valueForKey<float>(key, defaultValue);
	}

	public static double doubleForKey(this Hashtable hash, string key, double defaultValue = 0) {
		return hash.valueForKey<double>(key, defaultValue);
	}

	public static bool boolForKey(this Hashtable hash, string key, bool defaultValue = false) {
		return hash.valueForKey<bool>(key, defaultValue);
	}

	public static string strForKey(this Hashtable hash, string key, string defaultValue = null) {
		return hash.valueForKey<string>(key, defaultValue);
	}

	public static T valueForKey<T>(this Hashtable hash, string key, T defaultValue) {
		if (hash == null || key == null || !hash.ContainsKey(key)) {
			return defaultValue;
		}
		object value = hash[key];
		if (value is T) {
			return (T)value;
		}
		if (value is JsonData) {
			// A JSON object or array stays JsonData here, which the conversion below cannot turn
			// into a plain type, so it gives the default.
			value = plainValue((JsonData)value);
		}
		if (value == null) {
			return defaultValue;
		}
		try {
			Type type = typeof(T);
			if (type.IsEnum) {
				if (value is string) {
					// Enum.Parse ignores case here and also accepts a number written as text, so "
					// 3 " gives the member numbered 3.
					return (T)Enum.Parse(type, ((string)value).Trim(), true);
				}
				// Convert.ToInt64 rounds half to even, so 2.5 gives 2 and 2.7 gives 3; a number
				// with no named member is still returned as that value.
				return (T)Enum.ToObject(type, Convert.ToInt64(value, CultureInfo.InvariantCulture));
			}
			// Text such as "1.5" becomes 1.5 whatever the device locale; unparsable text or an
			// out-of-range number throws and ends in the default.
			return (T)Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		} catch (Exception) {
			return defaultValue;
		}
	}

	static object plainValue(JsonData json) {
		switch (json.GetJsonType()) {
		case JsonType.Int:
			return (int)json;
		case JsonType.Long:
			return (long)json;
		case JsonType.Double:
			return (double)json;
		case JsonType.String:
			return (string)json;
		case JsonType.Boolean:
			return (bool)json;
		default:
			return json;
		}
	}
}
