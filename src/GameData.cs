/*
 * Keeps the player's progress in static fields, loading them from PlayerPrefs in InitData and
 * writing them back in SavaData, which also advances a daily login counter when the calendar day
 * changes. Level, reward and tip tables are read from JSON text assets under Resources the first
 * time a lookup needs them, then cached for the session. Online rewards are tracked per calendar
 * day: the index is stored under a key built from today's date, and StartTime, set by InitData and
 * ResetOnline, is what DateDiff measures from. InitData must run before the other members, since
 * they read the fields it fills.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System;
using System.Collections.Generic;

public class GameData : MonoBehaviour {
	
	/// <summary>
	/// PlayerPrefs keys under which each persisted field is stored.
	/// </summary>
	static string CoinKey="UserCoinKey";
	static string LeveKey = "UserLeveKey";
	static string QuestionKey = "UserQuestionKey";
	static string ExperienceKey = "UserExperienceKey";
	static string FoodieUserKey = "FoodieUserKey";
	static string TatalQuestionKey="TatalQuestionKey";
	static string DailyKey = "FoodieDailyKey";
	static string DailyCountKey = "FoodieDailyCountKey";
	
	/// <summary>
	/// Resources paths without a file extension, as Resources.Load expects.
	/// </summary>
	static string ResUpLevePath = "SysData/CommConfig/UpLeve";
	static string ResOnlineRewardDataPath = "SysData/CommConfig/OnlineReward";
	static string ResDailyRewardDataPath = "SysData/CommConfig/DailyReward";
	static string ResTipsPath = "SysData/CommConfig/Tips";

	public static int DefaultQuestionCount = 50;
	
	/// <summary>
	/// Table caches stay null until first loaded, and stay null if the asset is missing.
	/// </summary>
	static List<LeveRow> ListUpLeve;
	static List<DailyRewardRow> ListDailyReward;
	static List<OnlineRewardRow> ListOnlineReward;
	static List<TipRow> ListTips ;
	
	static DateTime StartTime;
	public static int Coin;
	public static int Leve;
	public static int QuestionIndex;
	public static int Experience;
	public static int TatalQuestion;

	public static string UserKey;
	public static string DailyDate;
	public static int DailyCount;
	public static int AlertCount;
	public static int OnlineRewardIndex;
	public static bool DialogueIsOpen;
	public static bool OnOrder;

	/// <summary>
	/// Today's date as yyyyMMdd, used as the PlayerPrefs key for the online reward index, so each
	/// new day starts with no stored index.
	/// </summary>
	static string OnlineKey = string.Empty;

	/// <summary>
	/// Use this for initialization 
	/// </summary>
	void Start () {
	
	}
	
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update () {
	
	}

	#region Init Data
	public static void InitData(){
		Coin = PlayerPrefs.GetInt(CoinKey,0);
		Leve = PlayerPrefs.GetInt(LeveKey,1);
		QuestionIndex = PlayerPrefs.GetInt(QuestionKey,1);
		Experience = PlayerPrefs.GetInt(ExperienceKey,0);
		TatalQuestion = PlayerPrefs.GetInt(TatalQuestionKey,25);

		// Dates are kept as yyyyMMdd text so SavaData can compare days as integers.
		DailyDate = PlayerPrefs.GetString(DailyKey,"19640101");
		DailyCount = PlayerPrefs.GetInt(DailyCountKey,1);

		UserKey = PlayerPrefs.GetString(FoodieUserKey,string.Empty);

		OnlineKey = DateTime.Now.ToString("yyyyMMdd");
		OnlineRewardIndex = PlayerPrefs.GetInt(OnlineKey,0);

		// A GUID is generated once and persisted, so later launches reuse the same key.
		if (UserKey == string.Empty) {
			UserKey = GetGuid();
			PlayerPrefs.SetString(FoodieUserKey,UserKey);
		}
		// On a new day the date key has no value and reads as 0, so the index restarts at 1.
		if(OnlineRewardIndex < 1){
			OnlineRewardIndex = 1;
			PlayerPrefs.SetInt(OnlineKey,1);
		}
		SetStartTime();

		// Questions.QuestionIndex is only seeded from the saved value when it hasn't been set yet.
		if (Questions.QuestionIndex < 1) {
			Questions.QuestionIndex = QuestionIndex;
		}
	}

	public static void SavaData(){

		PlayerPrefs.SetInt(CoinKey,Coin);
		PlayerPrefs.SetInt(LeveKey,Leve);
		PlayerPrefs.SetInt(QuestionKey,QuestionIndex);
		PlayerPrefs.SetInt(ExperienceKey,Experience);
		PlayerPrefs.SetInt(TatalQuestionKey,TatalQuestion);


		// In yyyyMMdd form a later day is a larger integer. DailyCount rises by one on the first
		// save of a new day, even if several days were skipped.
		string newDate = DateTime.Now.ToString("yyyyMMdd");
		int baseDate = int.Parse(DailyDate);
		int nowDate = int.Parse(newDate);

		if(nowDate > baseDate){
			DailyDate = newDate;
			PlayerPrefs.SetString (DailyKey,newDate);
			DailyCount ++;
			PlayerPrefs.SetInt(DailyCountKey,DailyCount);
		}
	
	}

	#endregion

	#region Online
	/// <summary>
	/// Loads and caches the online reward table on first use.
	/// </summary>
	static void LoadOnlineConf(){
		if (ListOnlineReward == null) {
			TextAsset asset = Resources.Load (ResOnlineRewardDataPath) as TextAsset;
			
			if (asset == null) {
				return ;
			}
			OnlineRewardData confContent = JsonMapper.ToObject<OnlineRewardData> (asset.text);
    		ListOnlineReward = confContent.OnlineReward;
		}
	}
	
	/// <summary>
	/// An Index of 0 or below means the current OnlineRewardIndex. Returns null when no row
	/// matches.
	/// </summary>
	public static OnlineRewardRow GetOnline(int Index = 0){
		LoadOnlineConf();
		if(Index <= 0){Index = OnlineRewardIndex;}
		foreach (OnlineRewardRow item in ListOnlineReward){
			if(item.Index == Index){
				return item;
			}
		}
		return null;
	}

	/// <summary>
	/// Restarts the timer, moves to the next reward and persists it under today's key, which is
	/// recomputed in case the date changed since InitData.
	/// </summary>
	public static void ResetOnline(){
		SetStartTime();
		OnlineRewardIndex ++;
		OnlineKey = DateTime.Now.ToString("yyyyMMdd");
		PlayerPrefs.SetInt(OnlineKey,OnlineRewardIndex);

	}

	#endregion

	#region Daily

	/// <summary>
	/// Returns the Number of the first row whose TheDays equals Index, or 0 if none does.
	/// </summary>
	public static int GetDailyCoin(int Index){
		LoadDailyConf();
		int Coin = 0;
		foreach (DailyRewardRow item in ListDailyReward){
			if(item.TheDays == Index){
				Coin = item.Number;
				break;
			}
		}
		return Coin;
	}

	static void LoadDailyConf(){
		if (ListDailyReward == null) {
			TextAsset asset = Resources.Load (ResDailyRewardDataPath) as TextAsset;
			if (asset == null) {
				return ;
			}
			DailyRewardData confContent = JsonMapper.ToObject<DailyRewardData> (asset.text);
			ListDailyReward = confContent.DailyReward;
		}
	}
	#endregion

	#region UpLeve
	static void LoadUpLeveConf(){	
		if (ListUpLeve == null) {
			
			TextAsset asset = Resources.Load (ResUpLevePath) as TextAsset;
			
			if (asset == null) {
				return ;
			}
			UpLeve confContent = JsonMapper.ToObject<UpLeve> (asset.text);
			ListUpLeve = confContent.Leve;
		}
	}
	
	/// <summary>
	/// Raises the level by at most one per call. E.g. at level 2 with EndExperience 300 and
	/// Experience 320, Leve becomes 3 and it returns true.
	/// </summary>
	public static bool CheckUpLeve(){
		LoadUpLeveConf();
		bool isUp = false;
		if(Leve < 1 ){Leve = 1;}
		foreach (LeveRow item in ListUpLeve){
			if(item.Index == Leve){
				if(Experience >= item.EndExperience ){
					isUp = true;
					Leve = item.Index + 1;
				}
				break;
			}
		}
		return isUp;
	}

	/// <summary>
	/// Percentage through the current level's range. E.g. Begin 100, End 300, Experience 200 gives
	/// 100 * 100 / 200 = 50.
	/// </summary>
	public static int GetUpLeveProgress(){
		LoadUpLeveConf();
		int progress = 0;
	
		foreach (LeveRow item in ListUpLeve){
			if (item.Index == Leve) {
					progress = (Experience-item.BeginExperience) * 100 / (item.EndExperience-item.BeginExperience);
					break;
				
			}
		}
		return progress;

	}

	#endregion

	#region tips

	public static string GetTips(){
		if (ListTips == null) {
			
			TextAsset asset = Resources.Load (ResTipsPath) as TextAsset;
			
			if (asset == null) {
				return null;
			}
			Tips confContent = JsonMapper.ToObject<Tips> (asset.text);
			ListTips = confContent.Tip;
		}
		// The integer Range excludes its upper bound, so any index in the list can be picked.
		int index = UnityEngine.Random.Range(0,ListTips.Count);

		return ListTips[index].Text;
		
	}

	#endregion

	/// <summary>
	/// Levels outside 1 to 7 return the same name as level 1.
	/// </summary>
	public static string GetLeveSpriteName(){
		string SpriteName = "zi21";

		switch (Leve) {
		case 1:
			SpriteName = "zi21";
			break;
		case 2:
			SpriteName = "zi22";
			break;
		case 3:
			SpriteName = "zi23";
			break;
		case 4:
			SpriteName = "zi24";
			break;
		case 5:
			SpriteName = "zi25";
			break;
		case 6:
			SpriteName = "zi26";
			break;
		case 7:
			SpriteName = "zi27";
			break;
		default:
			break;
		}

		return SpriteName;
	}
	
	public static IEnumerator SavaDataToNet()
	{
		string SavaUrl = "http://games.example/interface/foodie/sava_top";
		// Only the player name is URL-escaped. The key, score and level are appended as they are
		// and sent as a GET query.
		string Params = "name="+WWW.EscapeURL(DSetting.PlayerName,System.Text.Encoding.UTF8);
		Params += "&key="+UserKey;
		Params += "&score="+Experience.ToString();
		Params += "&leve="+Leve.ToString();
		SavaUrl = SavaUrl+"?"+Params;

		WWW www = new WWW(SavaUrl);
		yield return www;
		
		// The result is only logged. Nothing is retried or returned to the caller.
		if (www.error!=null)
		{
			Debug.Log("Request Failed");
		}else{
			Debug.Log("Request Ok");
		}
		www.Dispose();
	}

	/// <summary>
	/// A GUID with its dashes removed, 32 hex characters.
	/// </summary>
	static string GetGuid()
	{
		string sGuid = System.Guid.NewGuid().ToString();
		sGuid = sGuid.Replace ("-",string.Empty);
		return sGuid;
	}

	static void SetStartTime(){
		StartTime = DateTime.Now;
	}

		/// <summary>
		/// 计算距离开始时间加上指定分钟数还剩余的时间
		/// </summary>
		public static System.TimeSpan DateDiff(int Minutes)
		{
			// Remaining time until StartTime plus Minutes. E.g. 10 minutes, started 4 minutes ago,
			// gives 6 minutes. Once past the deadline it gives zero.
			DateTime baseDate = StartTime.AddMinutes(Minutes);
			DateTime nowDate = System.DateTime.Now;

			try
			{
				//相差时间 
				TimeSpan b_nowDate = new TimeSpan(nowDate.Ticks);
				TimeSpan b_baseDate = new TimeSpan(baseDate.Ticks);
				if(b_nowDate > b_baseDate){
					return TimeSpan.Zero;
				}
				return b_nowDate.Subtract(b_baseDate).Duration();
			}
			catch
			{   //日期转换出错时按两日期相差0天处理 
				return TimeSpan.Zero;
			}
		}

}
