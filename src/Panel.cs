/*
 * Drives a scene. Start initialises DSetting and opens the banner ad only in the Content scene,
 * closing it in Main. The menu key opens the settings dialogue unless one is already open. Going
 * to the background with no order pending calls OnExitByHome on DSetting.JavaObject. The Android
 * callbacks receive "&"-separated strings of the form tag then value.
 */
using UnityEngine;

public class Panel : MonoBehaviour
{
	string DialoguePath = "UIRes/Dialogues/SettingDialogue";

	void Start ()
	{
		//初始化
		DSetting.Init ();
		//只有 这张页面才需要 SDK banner 广告
		if (Application.loadedLevelName == "Content")
		{
			StartCoroutine(DSetting.OpenBannerADV ());
		}
		else if(Application.loadedLevelName == "Main")
		{
			DSetting.CloseBannerADV();
		}
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Menu) && !GameData.DialogueIsOpen )
		{
			OpenSeting();
		}
	}

	/**
	 * 监控回到后台运行
	 */ 
	void OnApplicationPause (bool IsPause) 
	{
		// GameData.OnOrder keeps the home-exit call from firing while an order is pending.
		if (IsPause && !GameData.OnOrder) 
		{
			//回到后台
			DSetting.JavaObject.Call("OnExitByHome"); 
		}
	}

	/**
	 * 监控 回到前台
	 */ 
	void OnApplicationFocus(bool Focus) 
	{
	}

	//设定窗口
	public void OpenSeting()
	{
		Transform Content = GameObject.Find ("Camera/Anchor/Panel/Content").transform;

		GameObject Prefab = Resources.Load<GameObject> (DialoguePath);
		GameObject Dialogue = Instantiate (Prefab) as GameObject;
		Dialogue.transform.parent = Content;
		Dialogue.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		//记录当前开关的状态
		GameData.DialogueIsOpen = true;
	}

	// 安卓回调
	public void AndroidCallBack( string OrderStatus )
	{
		//解析 订单回调参数   状态
		string[] Param = OrderStatus.Split( '&' );
		
		// Example: "Coin&20" gives Status 20. That is above 10, so the share step is skipped and
		// 20 coins are added and saved. int.Parse throws on a value that is not numeric.
		if (Param.Length < 2) return;
		
		int Status = int.Parse (Param [1]);
		
		if (Status <= 0) return ;
		
		// 分享成功
		if (Status <= 10 && Status > 0) 
		{
			// 判断是否已经分享过
			string ThisDay = System.DateTime.Now.ToString("yyyyMMdd");
			// A second share on the same day returns here, before OnOrder is cleared.
			if (DSetting.DayFirstShare == ThisDay)
				return;
			DSetting.DayFirstShare = ThisDay;
			DSetting.SaveDayFirstShare();
			DSetting.OpenToast("分享成功，你获得了10金币！");
		}	
		
		if (Param [0] == "Coin" && Status > 0) 
		{
			// 设置本次点击无广告显示
			DSetting.SetNoAdv();
			GameData.Coin += Status;
			GameData.SavaData ();
		} 
		
		GameData.OnOrder = false;
	}
	
	//安卓设置 用户登录信息
	public void AndroidSetUser( string Params )
	{
		string[] Param = Params.Split ('&');
		
		if (Param.Length < 2)  return ;

		// A name is saved only while DSetting.PlayerName is empty.
		if (DSetting.PlayerName == string.Empty)
		{
			DSetting.SavaPlayerName(Param[1]);
		}

		GameData.OnOrder = false;
	}


}
