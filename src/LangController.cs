/*
 * Chooses the UI language at startup and on request by setting Localization.language to a display
 * name from langDict. Awake publishes this component as current and reads the saved id. If that id
 * has a name, it is applied; otherwise setSysLang maps the device language to an id and applies
 * that, with English for unlisted languages. setLang applies one id, or defers to setSysLang for
 * auto.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.InteropServices;


/// <summary>
/// 多语言控制类
/// </summary>
public class LangController : MonoBehaviour
{
	public static LangController current;
	public kLangId curLangId;

	//语言字典
	private readonly Dictionary<kLangId, string> langDict = new Dictionary<kLangId, string>{
		{ kLangId.chn_s, "Simplified Chinese" },
		{ kLangId.chn_t, "Traditional Chinese" },
		{ kLangId.en, "English" },
		{ kLangId.span, "Spanish" },
		{ kLangId.por, "Portuguese" },
		{ kLangId.fr, "French" },
		{ kLangId.ger, "German" },
		{ kLangId.it, "Italian" },
		{ kLangId.jp, "Japanese" },
		{ kLangId.kr, "Korean" },
	};

	protected void Awake()
	{
		current = this;

		// The saved setting is an integer cast to kLangId. Values with no dictionary entry, such
		// as kLangId.auto, fall through to the system language.
		curLangId = (kLangId)Setting.getLang();
		string langStr = string.Empty;
		// On a miss, TryGetValue sets langStr to null, which is why the next check uses
		// IsNullOrEmpty.
		langDict.TryGetValue(curLangId, out langStr);

		if (!string.IsNullOrEmpty(langStr)) {
			Debug.LogFormat("cur language is {0}", langStr);
			Localization.language = langStr;
		} else {
			setSysLang();
		}
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	protected void OnDestroy()
	{
		// Cleared so that code reaching current after destruction gets null instead of a destroyed
		// component.
		current = null;
	}

	private void setSysLang()
	{
		// curLangId stays auto while Localization receives a concrete language. It records the
		// user's choice, not the effective language.
		curLangId = kLangId.auto;
		string langStr = string.Empty;

		kLangId langId = kLangId.en;
		switch (getSystemLanuage()) {
		case SystemLanguage.ChineseSimplified: // 简体中文
			langId = kLangId.chn_s;
			break;		
		case SystemLanguage.ChineseTraditional: // 繁体中文
			langId = kLangId.chn_t;
			break;
		case SystemLanguage.English: // 英语
			langId = kLangId.en;
			break;
		case SystemLanguage.Spanish: // 西班牙
			langId = kLangId.span;
			break;
		case SystemLanguage.Portuguese: // 葡萄牙
			langId = kLangId.por;
			break;
		case SystemLanguage.French: // 法语
			langId = kLangId.fr;
			break;
		case SystemLanguage.German: // 德语
			langId = kLangId.ger;
			break;
		case SystemLanguage.Italian: // 意大利
			langId = kLangId.it;
			break;
		case SystemLanguage.Japanese: // 日本
			langId = kLangId.jp;
			break;
		case SystemLanguage.Korean: // 韩国
			langId = kLangId.kr;
			break;
		default:
			langId = kLangId.en;
			break;
		}

		// Every switch branch picks a key present in langDict, so langStr is never null here.
		langDict.TryGetValue(langId, out langStr);
		Debug.LogFormat("LangController=> use system language:{0}", langStr);
		Localization.language = langStr;
	}

	/// <summary>
	/// 设置游戏语言
	/// </summary>
	public void setLang(kLangId langId)
	{
		if (langId == kLangId.auto) {
			setSysLang();
			return;
		}

		string langStr = string.Empty;
		langDict.TryGetValue(langId, out langStr);

		// An id with no dictionary entry leaves both curLangId and the active language unchanged.
		if (!string.IsNullOrEmpty(langStr)) {
			Debug.LogFormat("LangController=> change language to {0}", langStr);
			this.curLangId = langId;
			Localization.language = langStr;
		}
	}


	/// <summary>
	/// "__Internal" binds to a native function linked into the iOS player. It is only called when
	/// running on IPhonePlayer.
	/// </summary>
	[DllImport( "__Internal" )]
	private static extern string ios_getSystemLanguage();

	public static SystemLanguage getSystemLanuage()
	{
		SystemLanguage sysLang = Application.systemLanguage;

		// iOS 9以下中文手机显示Chinese，以上显示ChineseSimplified
		if (Application.platform == RuntimePlatform.IPhonePlayer 
			&& sysLang == SystemLanguage.Chinese) {
			string sysLangStr = ios_getSystemLanguage();
			// Locale strings starting "zh-Hans" count as Simplified. Any other Chinese locale,
			// such as "zh-Hant-TW", is treated as Traditional.
			if (sysLangStr.StartsWith("zh-Hans"))
				return SystemLanguage.ChineseSimplified;
			else
				return SystemLanguage.ChineseTraditional;
		}

		return sysLang;
	}
}
