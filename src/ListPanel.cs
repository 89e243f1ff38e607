/*
 * Builds the paged level list. Each page is a QuestionPanel prefab holding 20 QuestionData items
 * and named by page number so it can be found again. Questions before the saved progress come from
 * stored records, while later ones are locked and take their type from the loaded config, then
 * from the downloaded summary. Start creates the first pages and centres on the current one;
 * AddQuestionPanel and DelQuestionPanel add or remove single pages by index.
 */
using UnityEngine;
using System.Collections.Generic;

public class ListPanel : MonoBehaviour {

	static string QuestionPanelPath = "UIRes/QuestionPanel";
	static string QuestionPanelBaseName = "QuestionPanel_";
	static int PageCount = 20;
	static string ItemPath = "UIRes/QuestionItem";
	
	private GameObject QuestionPanel;
	private GameObject QuestionItemObjct;
	
	// Use this for initialization
	void Awake(){
		// Loads saved progress before Start reads GameData.QuestionIndex.
		GameData.InitData();
	}
	
	void Start () {
		
		QuestionItemObjct = Resources.Load<GameObject> (ItemPath);
		int CurIndex = GameData.QuestionIndex;
		// The page count works out to CurIndex/20 + 3. For example, progress 45 gives 45/20=2,
		// Count 80 and PCount 4+1=5 pages, covering questions 1 to 100.
		int Count = (CurIndex/PageCount+2)*PageCount;		
		int PCount = Count/PageCount;		
		PCount += 1;
		Debug.Log("====== count: " + PCount.ToString());
		
		if(PCount<3){
			PCount = 3;
		}
		
		int Index = 0;
		for(int j = 0;j<PCount;j++){
			List<QuestionData> ItemList = new List<QuestionData>();
			for(int i = 0;i<PageCount;i++){
				
				QuestionData Data = new QuestionData();
				// Index is zero-based while question numbers start at 1. Slots below the progress
				// are playable, and a missing record becomes an unlocked zero-star item of type 0.
				if(Index < CurIndex){
					Data = QuestionStorage.GetQuestionData(Index + 1);
					if(Data == null){
						Data = new QuestionData();
						Data.Index = Index + 1;
						Data.StarNumber = 0;
						Data.IsLock = false;	
						Data.QuestionType = 0;
					}
				}else{
					Data.Index = Index + 1;
					Data.StarNumber = 0;
					Data.IsLock = true;
					// Locked slots take their type from the in-memory config row, else from the
					// downloaded summary, else 0.
					QuestionRow Row = Questions.GetQuestionRow(Index+1,true);
					if(Row == null){
						QuestionDownload DownRow = QuestionStorage.GetQuestionDownloadRow(Index+1);
						if(DownRow == null){
							Data.QuestionType = 0;
						}else{
							Data.QuestionType = DownRow.QuestionType;
						}
					}else{
						Data.QuestionType = Row.QuestionType;
					}

				}

				Index ++;
				ItemList.Add(Data);
			}
			
			// Only the final page is flagged IsLast.
			if(j == PCount - 1){
				InitQuestionPanel(ItemList,j,true);
			}else{
				InitQuestionPanel(ItemList,j,false);
			}

			GetComponent<UIGrid>().repositionNow = true; 
		}
		
		
		// Centres on the page that holds the current progress; for example, 45/20 gives page 2.
		int DragIndex = CurIndex/PageCount;
		GetComponent<ListPanelCenter>().DragIndex = DragIndex;
		GetComponent<ListPanelCenter>().InitCenter();
	}


	/// <summary>
	/// Builds one page at the given page index and always flags it as last. Negative indexes and
	/// left-side adds below page 3 are ignored. Page 4, for example, covers questions 81 to 100.
	/// </summary>
	public void AddQuestionPanel(int Index,bool left){
		if(Index < 0){
			return;
		}
		
		if(Index < 3 && left){
			return;
		}
		
		List<QuestionData> ItemList = new List<QuestionData>();
		int Count = PageCount;
		int CurIndex = GameData.QuestionIndex;	
		int QIndex = Index*PageCount;
		for(int i = 0;i<Count;i++){									
			QuestionData Data = new QuestionData();
			if(QIndex< CurIndex){
				Data = QuestionStorage.GetQuestionData(QIndex + 1);
				if(Data == null){
					Data = new QuestionData();
					Data.Index = QIndex + 1;
					Data.StarNumber = 0;
					Data.IsLock = false;
					Data.QuestionType = 0;
				}
			}else{
				Data.Index = QIndex + 1;
				Data.StarNumber = 0;
				Data.IsLock = true;
				QuestionRow Row = Questions.GetQuestionRow(QIndex+1,true);
				if(Row == null){
					QuestionDownload DownRow = QuestionStorage.GetQuestionDownloadRow(QIndex+1);
					if(DownRow == null){
						Data.QuestionType = 0;
					}else{
						Data.QuestionType = DownRow.QuestionType;
					}
				}else{
					Data.QuestionType = Row.QuestionType;
				}
			}

			QIndex ++;
			ItemList.Add(Data);
		}
		
		InitQuestionPanel(ItemList,Index,true);
		GetComponent<UIGrid>().repositionNow = true; 
	}
	
	/// <summary>
	/// Destroys the page with this index, found by its padded name. A right-side delete below page
	/// 3 only repositions the grid.
	/// </summary>
	public void DelQuestionPanel(int Index,bool left){
		if(Index < 0){
			return;
		}
		
		if(Index < 3 && !left){
			GetComponent<UIGrid>().repositionNow = true; 
			return;
		}
		
		
		string PanelName = GetQuestionPanelName(Index);
		Debug.Log("*******" + PanelName);
		Transform QuestionPanel = transform.FindChild(PanelName);
		if(QuestionPanel!=null){
			Destroy(QuestionPanel.gameObject);
		}
		
		GetComponent<UIGrid>().repositionNow = true; 
	}
	
	
	// Update is called once per frame
	void Update () {
		
	}
	
	private void InitQuestionPanel(List<QuestionData> ItemList,int Index,bool IsLast){
		// The prefab is loaded once and reused for every page.
		if(QuestionPanel == null){
			QuestionPanel = Resources.Load<GameObject> (QuestionPanelPath);
		}
		
		GameObject m_QuestionPanel = Instantiate (QuestionPanel) as GameObject;
		m_QuestionPanel.transform.parent = transform;
		m_QuestionPanel.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);	
		// DelQuestionPanel looks the page up by this name.
		m_QuestionPanel.name = GetQuestionPanelName(Index);		
		m_QuestionPanel.GetComponent<QuestionPanel>().ItemObjct = QuestionItemObjct;	
		m_QuestionPanel.GetComponent<QuestionPanel>().ItemList = ItemList;	
		m_QuestionPanel.GetComponent<QuestionPanel>().IsLast = IsLast;	
	}
	
	/// <summary>
	/// Zero-pads page numbers to four digits, so 7 gives QuestionPanel_0007 and 42 gives
	/// QuestionPanel_0042. From 1000 up, and for negatives, the number is used as is.
	/// </summary>
	private string GetQuestionPanelName(int Index){
		string Name =  QuestionPanelBaseName + Index.ToString();		
		if(Index >=0 && Index <10){
			Name = QuestionPanelBaseName + "000" + Index.ToString();	
		}else if(Index >=10 && Index<100){
			Name = QuestionPanelBaseName + "00" + Index.ToString();	
		}else if(Index >=100 && Index<1000){
			Name = QuestionPanelBaseName + "0" + Index.ToString();	
		}else{
			Name = QuestionPanelBaseName + Index.ToString();	
		}
		
		return Name;
	}
	
	
}
