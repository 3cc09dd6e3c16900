/*
 * Static wrappers over PlayerPrefs for sound, music, touch sensitivity and language. Sound and
 * music are stored as 1 or 0 and default to enabled, and their setters also mute or unmute
 * AudioPlayer at once. Sensitivity defaults to 3 and language to 0, and nothing in this class
 * calls PlayerPrefs.Save.
 */
using UnityEngine;

public class Setting
{
	public const string kSensitivtyKey = "sensitivity";
	public const string kSoundEnableKey = "soundEnable";
	public const string kMusicEnableKey = "musicEnable";
	public const string kLangKey = "lang";

	public static bool isSoundEnable()
	{
		// Any stored value other than 1 reads as disabled.
		return 1 == PlayerPrefs.GetInt(kSoundEnableKey, 1);
	}

	public static void setSoundEnable(bool val)
	{
		AudioPlayer.current.setMuteSound(!val);
		PlayerPrefs.SetInt(kSoundEnableKey, val ? 1 : 0);
	}

	public static bool isMusicEnable()
	{
		return 1 == PlayerPrefs.GetInt(kMusicEnableKey, 1);
	}

	public static void setMusicEnable(bool val)
	{
		AudioPlayer.current.setMuteMusic(!val);
		PlayerPrefs.SetInt(kMusicEnableKey, val ? 1 : 0);
	}

	public static int getSensitivity()
	{
		return PlayerPrefs.GetInt(kSensitivtyKey, 3);
	}

	public static void setSensitivity(int val)
	{
		PlayerPrefs.SetInt(kSensitivtyKey, val);
	}

	public static int getLang()
	{
		return PlayerPrefs.GetInt(kLangKey, 0);
	}

	public static void setLang(int val)
	{
		PlayerPrefs.SetInt(kLangKey, val);
	}
}
