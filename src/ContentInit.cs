/*
 * Drives one question screen. It takes the row for the current question and shows it through the
 * word and answer panels. Lucky and gift rows instead record progress and open a reward dialogue.
 * When the row is not in memory, it downloads the config asset bundle, parses its JSON into the
 * shared question list, and resumes at InitRow. After a normal question is shown, the config file
 * for the current range is fetched in the background, and only an index and type summary of it is
 * stored. Start must run first so the panel references are set before Init or ReInit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class ContentInit : MonoBehaviour {

	readonly string PathURL = "http://d.cdn-host.example/unity/foodie/android/config/QuestionConf_0_";
	string LuckyDialoguePath = "UIRes/Dialogues/LuckyDialogue";
	string GiftDialoguePath = "UIRes/Dialogues/GiftDialogue";
	
	private AnswerPanel PanelAnswer;
	private WordPanel PanelWord;
	private QuestionRow Row;

	/// <summary>
	/// URL of the last blocking config download; it lets SyncRemoteAtlas skip a second download
	/// when that file's list is already in memory.
	/// </summary>
	private string LastLoadURL;
	/// <summary>
	/// Bundle currently held open; each path that replaces it or leaves the screen unloads it
	/// first, together with its loaded assets.
	/// </summary>
	private AssetBundle Bundle;
	/// <summary>
	/// Limits ErrorAlert to one dialogue per Init; Init clears it.
	/// </summary>
	private bool ErrorAlertOpen;
	
	// Use this for initialization
	void Awake(){
		
	}

	void Start () {
		PanelAnswer = transform.FindChild("AnswerPanel").GetComponent<AnswerPanel>();
		PanelWord = transform.FindChild("WordPanel").GetComponent<WordPanel>();
		Init();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Rebuilds the screen for the current Questions.QuestionIndex. It frees the held bundle and
	/// the word panel's children, then passes false as the reload flag to GetQuestionRow.
	/// </summary>
	public void ReInit(){
		if(Bundle!=null){
			Bundle.Unload(true);
			Bundle = null;
		}
		PanelWord.ClearChild();
		Init(false);
	}

	/// <summary>
	/// Resets the alert count and the error flag, then takes the row for Questions.QuestionIndex. A
	/// null row means the config is not in memory, so loading moves to SyncRemoteAtlas, which calls
	/// InitRow itself when done.
	/// </summary>
	public void Init(bool Reload = true){
		ErrorAlertOpen = false;
		GameData.InitData();
		
		GameData.AlertCount = 0;
		Row = Questions.GetQuestionRow(Questions.QuestionIndex,Reload);
		if(Row == null){
			SyncRemoteAtlas();
			return;
		}

		if(Bundle!=null){
			Bundle.Unload(true);
			Bundle = null;
		}
		
		InitRow();
	}

	/// <summary>
	/// Fills the frame header. Type 0 hides the type badge, and other types pick a sprite through
	/// GetSpritName. The title sprite is the level sprite name plus the _title suffix.
	/// </summary>
	public void InitFrame(){	
		if(Row.QuestionType == 0){
			transform.FindChild("FrameContent/FrameSprite/TypeSprite").gameObject.SetActive(false);
		}else{
			transform.FindChild("FrameContent/FrameSprite/TypeSprite").gameObject.SetActive(true);
			transform.FindChild("FrameContent/FrameSprite/TypeSprite").GetComponent<UISprite>().spriteName = GetSpritName(Row.QuestionType);		
		}
		
		// Label text built from the current question number.
		string Text = "第" + Questions.QuestionIndex.ToString() + "题";
		transform.FindChild("FrameContent/FrameSprite/QuestionIndexLabel").GetComponent<UILabel>().color = new Color(0.35f,0.01f,0.02f);
		transform.FindChild("FrameContent/FrameSprite/AlertTextLabel").GetComponent<UILabel>().color = new Color(0.35f,0.01f,0.02f);
		transform.FindChild("FrameContent/FrameSprite/QuestionIndexLabel").GetComponent<UILabel>().text = Text;
		transform.FindChild("FrameContent/FrameSprite/AlertTextLabel").GetComponent<UILabel>().text = Row.Alert;
		
		string title = GameData.GetLeveSpriteName();
		title += "_title";
		transform.FindChild("FrameContent/FrameSprite/TitleSprite").GetComponent<UISprite>().spriteName = title;
	}


	/// <summary>
	/// Lucky and gift rows never reach the panels; they finish at once and hand off to a dialogue.
	/// </summary>
	private void InitRow(){
		if(Row == null){
			return;
		}

		if(Row.QuestionType == Questions.TYPE_LUCKY){
			// A Row.Index at or past the saved progress means the question is reached for the
			// first time, so progress moves to the next question and a three-star unlocked record
			// is saved. Replays zero the reward and experience so the dialogue grants nothing; for
			// example, saved progress 30 and Row.Index 12 give 0 coins.
			if(Row.Index >= GameData.QuestionIndex){
				GameData.QuestionIndex = Row.Index + 1;
				GameData.SavaData();
				
				QuestionData Data = new QuestionData();
				Data.Index = Row.Index;
				Data.StarNumber = 3;
				Data.QuestionType = Row.QuestionType;
				Data.IsLock = false;
				Data.EnableCount = 0;
				QuestionStorage.SavaQuestionData(Data);
			}else{
				Row.RewardCount = 0;
				Row.Experience = 0;
			}

			// Moves on to the next question before hiding this screen. Deactivation also runs
			// OnDisable, which unloads the bundle.
			Questions.QuestionIndex = Row.Index + 1;
			OpenDialogue(LuckyDialoguePath,Row.RewardCount,Row.Experience);
			gameObject.SetActive(false);
			return;
		}


		// Same progress rule as the lucky branch, but the gift dialogue takes only the coin count.
		if(Row.QuestionType == Questions.TYPE_GIFT){
			if(Row.Index >= GameData.QuestionIndex){
				GameData.QuestionIndex = Row.Index + 1;
				GameData.SavaData();
				
				QuestionData Data = new QuestionData();
				Data.Index = Row.Index;
				Data.StarNumber = 3;
				Data.QuestionType = Row.QuestionType;
				Data.IsLock = false;
				Data.EnableCount = 0;
				QuestionStorage.SavaQuestionData(Data);
			}else{
				Row.RewardCount = 0;
				Row.Experience = 0;
			}

			Questions.QuestionIndex = Row.Index + 1;			
			OpenDialogue(GiftDialoguePath,Row.RewardCount);
			gameObject.SetActive(false);
			return;
		}
		
		PanelWord.Question = Row;
		PanelWord.InitWordPanel();
		PanelAnswer.Question = Row;
		PanelAnswer.InitAnswerPanel();
		
		InitFrame();
		//预先加载下一个远程配置文件	
		if(Row !=null){
			// Background fetch of the config file for the current range, kept as a summary for the
			// list screen.
			AsynLoadRemoteAtlas();
		}
	}

	/// <summary>
	/// Config files hold 25 questions each. Here the file number is (QuestionIndex-1)/25+1, so
	/// question 26 gives 2 and question 25 gives 1.
	/// </summary>
	private void AsynLoadRemoteAtlas(){
		int Index = Questions.QuestionIndex;
		Index = (Index-1)/25;
		Index += 1;
		
		string url = PathURL + Index.ToString();
		url += ".assetbundle";
		
		StartCoroutine(LoadRemoteConfig(url,true,Index));
	}

	private void SyncRemoteAtlas(){
		// Here the file number is (QuestionIndex-1)/25 with no offset, so question 26 gives 1 and
		// question 1 gives 0.
		int Index = (Questions.QuestionIndex - 1)/25;
		string url = PathURL + Index.ToString(); 
		url += ".assetbundle";
		
		// If the same file is already parsed, the row is read from memory and the flow continues
		// without a download. LastLoadURL is set when the download starts, not when it completes.
		if(LastLoadURL == url && Questions.QuestionList != null){
			Row = Questions.GetQuestionRow(Questions.QuestionIndex,false);  
			InitRow();
		}else{
			StartCoroutine(LoadRemoteConfig(url,false,Index));
			LastLoadURL = url;
		}
	}


	//打开对话框，显示奖励内容
	private void OpenDialogue(string path ,int Coin = 0,int MaxVal = 0)
	{
		// The dialogue is parented under the ContentDialogue node found by path and reset to unit
		// scale. Comparing path with the two path fields decides which component is set up.
		Transform DialoguePanel = GameObject.Find ("Camera/Anchor/Panel/ContentDialogue").transform;
		GameObject go = Resources.Load<GameObject> (path);
		GameObject Obj = Instantiate (go) as GameObject;
		Obj.transform.parent = DialoguePanel;
		Obj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);

		if(path == GiftDialoguePath){		
			 Obj.transform.FindChild("Content/ContinueButton").GetComponent<GiftContinueButton>().CoinNumber = Coin;
			// With no coins to give, the gift is shown as already opened.
			if(Coin <= 0){
				Obj.transform.FindChild("Content/ContinueButton").GetComponent<GiftContinueButton>().SetOpened();
			}
			return;
		}

		if(path == LuckyDialoguePath){
			// InitPanel receives MaxVal then Coin; InitRow passes experience as MaxVal and the
			// reward count as Coin.
			Obj.transform.FindChild("Content/LuckyPanel").GetComponent<LuckyPanel>().InitPanel(MaxVal,Coin);
			return;
		}
		
	}
	
	// 加载远程文件

	private IEnumerator LoadRemoteConfig(string BundleURL,bool Preload = true,int FileIndex = 0)
	{
		// Waits until Unity's cache system is ready, since LoadFromCacheOrDownload depends on it.
		while (!Caching.ready)
			yield return null;
		
		// Any held bundle is unloaded before a new one is loaded.
		if(Bundle!=null){
			Bundle.Unload(true);
			Bundle = null;
		}

		// Version 1 is always requested, so once this URL is cached, later calls are served from
		// the cache.
		using(var www = WWW.LoadFromCacheOrDownload (BundleURL, 1))  
		{
			yield return www;  
			if (www.error != null)
			{
				// Only a blocking load reports failure; a failed background fetch stays silent.
				if(Preload == false){
					ErrorAlert();
				}
				yield return null;
			}
			else if(Preload == false){
				Bundle = www.assetBundle;
				if(Bundle!=null){
					string AtlasName = Bundle.mainAsset.name;
					TextAsset Config = Bundle.Load(AtlasName,typeof(TextAsset)) as TextAsset;
					// Replaces the shared question list with the Question array from the bundle's
					// main text asset, then reads the row and continues to InitRow.
					Questions.QuestionList = JsonMapper.ToObject<QuestionRows>(Config.text).Question;
					
					Row = Questions.GetQuestionRow(Questions.QuestionIndex,false);  
					if(Bundle!=null){
						Bundle.Unload(true);
					}
					
					InitRow();
				}
			}
			else{
				AssetBundle bundle = www.assetBundle;
				if(bundle!=null){
					// On the background path, the bundle is simply dropped if a summary for this
					// file number already exists. Otherwise only each row's Index and QuestionType
					// are saved, and ListPanel reads these for locked questions.
					if(QuestionStorage.CheckExistFile(FileIndex)){
						bundle.Unload(true);
					}else{
						string AtlasName = bundle.mainAsset.name;
						TextAsset Config = bundle.Load(AtlasName,typeof(TextAsset)) as TextAsset;
						List<QuestionRow>	list = JsonMapper.ToObject<QuestionRows>(Config.text).Question;
						bundle.Unload(true);
						
						List<QuestionDownload> downloadList = new List<QuestionDownload> ();
						foreach (QuestionRow row in list){
							QuestionDownload down = new QuestionDownload();
							down.Index = row.Index;
							down.QuestionType = row.QuestionType;
							downloadList.Add(down);
						}
						
						QuestionStorage.SavaDownQuestionData(FileIndex,downloadList);
					}
				}				
			}

		}  

		StopCoroutine("LoadRemoteConfig");
	}
	
	
	/// <summary>
	/// Opens one network-error alert under this object. It also sets DialogueIsOpen, which stops
	/// ExitGame from opening its dialogue on Escape.
	/// </summary>
	public void ErrorAlert(){
		
		if(ErrorAlertOpen){
			return;
		}
		ErrorAlertOpen = true;
		
		string path = "UIRes/Dialogues/AlertDialogue";
		string Text = "题目加载失败，\n请检查网络是否打开！";
		
		GameData.DialogueIsOpen = true;
		
		GameObject go = Resources.Load<GameObject> (path);
		GameObject AlertObj = Instantiate (go) as GameObject;
		AlertObj.transform.parent = this.transform;
		AlertObj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		AlertObj.transform.FindChild ("Content/AlertLabel").GetComponent<UILabel> ().text = Text;
	}

	/// <summary>
	/// Maps question types 1, 2, 5 and 6 to sprite names; any other type gives an empty name.
	/// </summary>
	private string GetSpritName(int Type){
		string Name = string.Empty;
		switch(Type){
		case 1:
			Name = "zi72";
			break;
		case 2:
			Name = "zi73";
			break;
		case 5:
			Name = "zi71";
			break;
		case 6:
			Name = "zi74";
			break;
		default:
			break;
		}
		return Name;
	}

	 /// <summary>
	 /// Unloads the held bundle and its assets whenever the object is disabled, including when
	 /// InitRow hides it.
	 /// </summary>
	 void OnDisable(){
		if(Bundle!=null){
			Bundle.Unload(true);
			Bundle = null;
		}
	}
}
