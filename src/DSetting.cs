/*
 * Keeps the player name and a day-first-share string in PlayerPrefs, and forwards advert and toast
 * calls to the current Android activity through JNI. Init must run first, because it fetches the
 * activity into JavaObject and loads both saved strings. The advert and toast methods call through
 * JavaObject, which is null until Init has run.
 */
using UnityEngine;
using System.Collections;

public class DSetting {

	static string PlayerNameKey = "FoodiePlayerNameKey";
	static string DayFirstShareKey = "FoodieDayFirstShareKey";

	public static string PlayerName = string.Empty;
	public static string DayFirstShare = string.Empty;
	public static AndroidJavaObject JavaObject;

	public static void Init(){
		AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		JavaObject = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		PlayerName = PlayerPrefs.GetString(PlayerNameKey,string.Empty);
		DayFirstShare = PlayerPrefs.GetString(DayFirstShareKey,string.Empty);
	}

	public static void SavaPlayerName(string Name){
		PlayerName = Name;
		PlayerPrefs.SetString(PlayerNameKey,Name);
	}

	/// <summary>
	/// Writes whatever DayFirstShare currently holds, so callers set that field first.
	/// </summary>
	public static void SaveDayFirstShare(){
		PlayerPrefs.SetString(DayFirstShareKey,DayFirstShare);
	}

	/// <summary>
	/// As an iterator, its Java call runs only when the enumerator is first advanced, for example
	/// by StartCoroutine.
	/// </summary>
	public static IEnumerator OpenBannerADV(){
		JavaObject.Call("OpenBannerADV");
		yield break;
	}

	public static void CloseBannerADV(){
		JavaObject.Call("CloseBannerADV");
	}

	public static void SetNoAdv(){
		JavaObject.Call("SetNoAdv");
	}

	public static void OpenToast(string Text){
		JavaObject.Call("OpenToast",Text);
	}
}
