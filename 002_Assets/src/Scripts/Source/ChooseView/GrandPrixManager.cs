/*
 * Builds one panel per released grand prix from Status.grandPrixData on wake and lines the panels
 * up left to right, recording each panel's x in panelXList for the inherited paging. Awake fills
 * grandPrixPanel, grandPrixIDList and panelXList in the same order, so the page index read from
 * Flick in Update maps straight to an ID. OnEnable refreshes the hi-score and rank on the panel
 * matching the saved current grand prix, but only after boot has finished. The ranking helpers
 * find a stage's icon container by name and place up to 15 ranked players' icons in it, or start a
 * fetch when no local ranking exists.
 */
using UnityEngine;
using System;
using System.Collections;

public class GrandPrixManager : FlickPanelManager
{
	/// <summary>
	/// Running x for the next panel; SetupPanel advances it by panel width plus space, e.g. width
	/// 1.0 and space 0.1 give panels at 0, 1.1, 2.2.
	/// </summary>
	private float x;
	private PagePointer pagePointer;
	private Flick flick;
	
	public GameObject emptyPrefab;
	private ArrayList grandPrixPanel;
	
	/// <summary>
	/// Same order as grandPrixPanel, so a page index selects an ID directly.
	/// </summary>
	private string[] grandPrixIDList;
	
	public string selectingGranPrixID;
	
	public float space = 0.1f;
	
	void Awake()
	{
		grandPrixPanel = new ArrayList();
		
		flick = GameObject.Find("Flick").GetComponent<Flick>();
		
		int pageNum = 0;
		ArrayList tmpList = new ArrayList();
		if(Status.grandPrixData != null)
		{
			for(int i = 0; i < Status.grandPrixData.Length; i++)
			{
				// Entries without a positive ID or with released other than 1 get no panel, so the
				// page count can be smaller than the data array.
				if(Status.grandPrixData[i].grandPrixID > 0 && Status.grandPrixData[i].released == 1 )
				{
					SetupPanel(Status.grandPrixData[i]);
					tmpList.Add(Status.grandPrixData[i].grandPrixID + string.Empty);
					pageNum++;
				}
			}
		}
		
		grandPrixIDList = (string[])tmpList.ToArray(typeof(string));		
		
		// With no panels this becomes -1; with 3 panels it is 2 and Flick starts on page 2, the
		// last one.
		flick.pageXMax = pageNum-1;
		flick.pageXID = flick.pageXMax;
		
		pagePointer = GameObject.Find("GrandPrixPagePointer").GetComponent<PagePointer>();
		pagePointer.pageNum = pageNum;
		pagePointer.nowPage = 0;
		Status.SetMinMaxGrandPrixId();
	}
	
	void OnEnable()
	{
		pagePointer.InitPointer();
		
		// Before boot only the pointer is reset; no scores are refreshed.
		if(false == Status.isBootFinished) {
			return;
		}
		
		string grandPrixID = PlayerPrefs.GetString("CurrentGrandPrixID");
		
		foreach(GameObject panel in grandPrixPanel)
		{
			string id = panel.GetComponent<SaveCurrentStatusAction>().val;
			// Matches the val stored by SetupPanel; the break means only the first matching panel
			// is refreshed.
			if(id.CompareTo(grandPrixID) == 0)
			{
				int[] hiscore = Record.GetHiScore(panel.GetComponent<SaveCurrentStatusAction>().val);
				
				panel.transform.FindChild("HiScore").GetComponent<GONumber>().str = hiscore[0] + "m";
				
				int rank = Status.GetRank("grandprix" + grandPrixID);
				panel.transform.FindChild("GlobalRanking").GetComponent<GOString>().str = RankingListManager.numberSuffix(rank, "-------- th");
				panel.transform.FindChild("GlobalRanking").GetComponent<GOString>().ResetString();
				break;
			}
		}
	}
	
	void OnDisable()
	{
	}
	
	void Update()
	{
		
		pagePointer.nowPage = flick.pageXID;
		// Guards against pageXID being -1 or out of range; in that case the previously selected ID
		// is kept.
		if(pagePointer.nowPage >= 0 && pagePointer.nowPage < grandPrixIDList.Length)
		{
			selectingGranPrixID = grandPrixIDList[pagePointer.nowPage];
		}
	}
	
	
	
	//-----------------------------------------------------------------------------------------
	private void getPlaygieRankingData(string stageId)
	{
		// A non-empty local ranking is drawn at once; otherwise nothing is drawn now and a fetch
		// is started.
		ArrayList ranking = PlaygieController.getRankingCurrentWithStage(stageId);
		if(ranking.Count != 0)
		{
			setUserIcon(stageId, ranking);
		}
		else
		{
			// get to net if no rankinng
			PlaygieController.asyncFetchRankingPreviousWithStage(stageId);
		}
	}
	
	public void getPlaygieIcon(string playgieId)
	{
		string id = "icon_" + playgieId;
		GameObject icon = GameObject.Find(id);
		if(icon != null) {
			// Setting the flag stops setUserIcon from assigning this icon's texture again.
			icon.GetComponent<PlaygieIconCheck>().isChangedIcon = true;
			icon.renderer.material.mainTexture = PlaygieController.getIconTexture(playgieId);
		}
		
	}
	
	private void setUserIcon(string stageId, ArrayList ranking)
	{
		// Must match the name built in SetupPanel, so stageId has to include the GRANPRIX_DIR
		// prefix.
		GameObject iconBase = GameObject.Find("iconBase_" + stageId);
		
		if(iconBase == null)
		{
			return;
		}
		
		int length = ranking.Count;
		if(length > 15)
		{
			length = 15;
		}
		bool isWaitingForIcon = false;
		// Starting at -1 puts the first icon at x = -0.38 - 0.06 = -0.44 and z = -0.01; the next
		// sits at -0.38, z 0.
		float iconCounter = -1;
		
		for(int i = 0; i < length; i++) {
			AndroidJavaObject rankingobj = ranking[i] as AndroidJavaObject;
		
			int score = rankingobj.Call<int>("getScore");			
			// A zero score ends the loop, so no later entries are drawn.
			if(score == 0) {
				break;
			}
						
			AndroidJavaObject friend = rankingobj.Call<AndroidJavaObject>("getFriend");
			string playgieId = friend.Call<string>("getPlaygieId");
			
			// The player's own entry gets no icon and does not advance iconCounter, but every icon
			// placed after it uses the smaller 0.07 scale.
			if(PlaygieController.checkPlaygieIdIsMine(playgieId))
			{
				isWaitingForIcon = true;
				continue;
			}
			
			string objId = "icon_" + playgieId;
			GameObject icon = GameObject.Find(objId);
			// An existing icon is found by name and reused, so repeated calls reposition icons
			// instead of duplicating them.
			if(icon == null) {
				// thumbnail作成
				icon = Instantiate(Resources.Load("Prefabs/WorldTour/PlaygieTourIconMedal") as GameObject) as GameObject;
				
				icon.name = objId;
				
				icon.transform.parent = iconBase.transform;
			}
			
			
			
			// The texture is assigned once, and only when checkIcon reports it is available.
			if(false == icon.GetComponent<PlaygieIconCheck>().isChangedIcon && PlaygieController.checkIcon(playgieId)) {
				icon.GetComponent<PlaygieIconCheck>().isChangedIcon = true;
			
				icon.renderer.material.mainTexture = PlaygieController.getIconTexture(playgieId);
			}
			
			if(isWaitingForIcon) {
				icon.transform.localPosition = new Vector3(-0.38f + 0.06f * iconCounter, 0.30f, 0.01f * iconCounter);
				icon.transform.localScale = new Vector3(0.07f, 0.07f, 0);
			}
			else {
				icon.transform.localPosition = new Vector3(-0.38f + 0.06f * iconCounter, 0.304f, 0.01f * iconCounter);
				icon.transform.localScale = new Vector3(0.11f, 0.11f, 0);
			}
			
			iconCounter++;
		}
	}
	
	
	//-----------------------------------------------------------------------------------------
	
	private void SetupPanel(GrandPrixData grandPrixData)
	{
		GameObject empty = Instantiate(emptyPrefab) as GameObject;
		empty.transform.parent = this.gameObject.transform;
		empty.transform.localPosition = new Vector3(x, 0f, 0f);
		
		empty.transform.Find("GrandPrixName").GetComponent<GOString>().str = grandPrixData.grandPrixName;
		int[] hiscore = Record.GetHiScore(grandPrixData.grandPrixID + string.Empty);
		empty.transform.Find("HiScore").GetComponent<GONumber>().str = hiscore[0] + "m";
		int rank = Status.GetRank("grandprix" + grandPrixData.grandPrixID);
		string rankStr = RankingListManager.numberSuffix(rank, "-------- th");
		
		empty.transform.Find("GlobalRanking").GetComponent<GOString>().str = rankStr;
		// For "FINISHED" the Season text keeps whatever the prefab holds.
		if(grandPrixData.seasons != "FINISHED")
		{
		  empty.transform.Find("Season").GetComponent<GOString>().str = grandPrixData.seasons;
		}
		
		Texture newTexture = 
		Resources.Load("Textures/GrandPrix/Thumbnail/TextureGrandPrixThumbnail_" + grandPrixData.themeName) as Texture;
		empty.transform.Find("Thumbnail").renderer.material.mainTexture = newTexture;
		
		// ユーザーアイコンの初期化
		string playgieGrandPrxiStageId = PlaygieController.GRANPRIX_DIR + grandPrixData.grandPrixID;
		GameObject iconBase = new GameObject();
		iconBase.name = "iconBase_" + playgieGrandPrxiStageId;
		iconBase.transform.parent = empty.transform;
		iconBase.transform.localPosition = new Vector3(0, 0, -1);
		
		empty.GetComponent<SaveCurrentStatusAction>().val = grandPrixData.grandPrixID + string.Empty;
		
		// The x is recorded before it is advanced, so each entry is that panel's own left
		// position.
		panelXList.Add(x);
		x += empty.transform.Find("Panel").renderer.bounds.size.x + this.space;
		
		// Overwritten for every panel, so it ends up holding the last panel's width plus space.
		this.panelXDiff = empty.transform.Find("Panel").renderer.bounds.size.x + this.space;
		
		grandPrixPanel.Add(empty);
	}
}
