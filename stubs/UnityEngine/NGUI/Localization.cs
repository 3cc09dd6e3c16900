// Stand-in for NGUI's Localization: key -> text lookup from the Resources "Localization" CSV (KEY column, then one column per language).
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization {

	static Dictionary<string, string[]> mDictionary;
	static string[] mLanguages;
	static string mLanguage = "English";
	static int mLanguageIndex = 0;

	// The chosen language; one the CSV lacks reads from the English column.
	public static string language {
		get { return mLanguage; }
		set {
			mLanguage = value;
			Select();
		}
	}

	// The text for key in the current language (English when that cell is empty), or key itself when missing.
	public static string Get(string key) {
		if (key == null) {
			return null;
		}
		Load();
		string[] vals;
		if (mDictionary != null && mDictionary.TryGetValue(key, out vals)) {
			if (mLanguageIndex < vals.Length && !string.IsNullOrEmpty(vals[mLanguageIndex])) {
				return vals[mLanguageIndex];
			}
			int english = EnglishIndex();
			if (english < vals.Length && !string.IsNullOrEmpty(vals[english])) {
				return vals[english];
			}
		}
		return key;
	}

	static void Load() {
		if (mDictionary != null) {
			return;
		}
		TextAsset asset = Resources.Load("Localization") as TextAsset;
		if (asset == null) {
			return;
		}
		List<List<string>> rows = ParseCSV(asset.text);
		if (rows.Count == 0) {
			return;
		}
		List<string> header = rows[0];
		mLanguages = new string[header.Count - 1];
		for (int i = 1; i < header.Count; ++i) {
			mLanguages[i - 1] = header[i].Trim();
		}
		mDictionary = new Dictionary<string, string[]>();
		for (int r = 1; r < rows.Count; ++r) {
			List<string> row = rows[r];
			if (row.Count == 0 || string.IsNullOrEmpty(row[0])) {
				continue;
			}
			string[] vals = new string[mLanguages.Length];
			for (int i = 0; i < vals.Length; ++i) {
				vals[i] = (i + 1 < row.Count) ? row[i + 1].Replace("\\n", "\n") : "";
			}
			mDictionary[row[0].Trim()] = vals;
		}
		Select();
	}

	static void Select() {
		if (mLanguages == null) {
			return;
		}
		int index = System.Array.IndexOf(mLanguages, mLanguage);
		mLanguageIndex = index >= 0 ? index : EnglishIndex();
	}

	static int EnglishIndex() {
		int index = mLanguages == null ? -1 : System.Array.IndexOf(mLanguages, "English");
		return index >= 0 ? index : 0;
	}

	// Rows of fields; quoted fields may hold commas, newlines and doubled quotes.
	static List<List<string>> ParseCSV(string text) {
		List<List<string>> rows = new List<List<string>>();
		List<string> row = new List<string>();
		StringBuilder field = new StringBuilder();
		bool quoted = false;
		bool rowHasData = false;
		int i = (text.Length > 0 && text[0] == '\uFEFF') ? 1 : 0;
		for (; i < text.Length; ++i) {
			char c = text[i];
			if (quoted) {
				if (c == '"') {
					if (i + 1 < text.Length && text[i + 1] == '"') {
						field.Append('"');
						++i;
					} else {
						quoted = false;
					}
				} else {
					field.Append(c);
				}
			} else if (c == '"') {
				quoted = true;
				rowHasData = true;
			} else if (c == ',') {
				row.Add(field.ToString());
				field.Length = 0;
				rowHasData = true;
			} else if (c == '\r' || c == '\n') {
				if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') {
					++i;
				}
				if (rowHasData || field.Length > 0) {
					row.Add(field.ToString());
					rows.Add(row);
				}
				row = new List<string>();
				field.Length = 0;
				rowHasData = false;
			} else {
				field.Append(c);
				rowHasData = true;
			}
		}
		if (rowHasData || field.Length > 0) {
			row.Add(field.ToString());
			rows.Add(row);
		}
		return rows;
	}
}
