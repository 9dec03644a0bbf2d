/*
 * Builds a horizontal strip under this object: ten special-stage capsule panels, then one grand
 * prix panel. Each panel's local x is recorded in the inherited panelXList. Awake must call
 * setPanel for stages 1 to 10 before SetupPanel, because both advance the shared x and SetupPanel
 * uses the last panelXDiff. Awake then picks the Flick start page from PlayerPrefs and sets the
 * PagePointer to 11 pages. OnEnable refreshes the grand prix hi score, and Update mirrors the
 * current Flick page into the pointer.
 */
using UnityEngine;

public class SpecialManager : FlickPanelManager {
	public GameObject unlockedPanel;
	public GameObject lockedPanel;
	public GameObject emptyPrefab;
	/// <summary>
	/// Running local x for the next panel; it starts at 0 and is advanced by both setPanel and
	/// SetupPanel.
	/// </summary>
	private float x = 0;

	public float space = 0.1f;
	public GrandPrixData specialGrandPrixData;
	private PagePointer	pagePointer;
	private Flick flick;
	
	/// <summary>
	/// Set by SetupPanel in Awake so that OnEnable can rewrite its HiScore label later.
	/// </summary>
	private GameObject specialGrandPrixPanel;

	void Awake(){
		// カプセルパネル生成
		for (int i = 1; i <= 10; i++) {
			setPanel (i);
		}
		GrandPrixData grandPrixData = Status.GetGrandPrixData (-1);
		SetupPanel (grandPrixData);

		flick = this.GetComponent<Flick>();
		
		if(PlayerPrefs.GetString("CurrentGameMode").CompareTo("GrandPrix") == 0)
		{
			// Page 10 is the eleventh panel, the grand prix one appended by SetupPanel.
			flick.pageXID = 10;
		}
		else
		{
			flick.pageXID = 0;
			if (PlayerPrefs.HasKey ("CurrentStage")) {
				// CurrentStage is stored as a 1-based string, so "3" opens page 2; int.Parse
				// throws if the stored text is not a number.
				flick.pageXID = int.Parse(PlayerPrefs.GetString("CurrentStage")) -1 ;
			}
		}
		
		flick.pageXMax = 10;
		// パネルは真ん中から生成しているためずらす
		Vector3 pos = this.gameObject.transform.position;
		pos.x = 0.5f;
		this.gameObject.transform.position = pos;
		
		pagePointer = GameObject.Find("PagePointer").GetComponent<PagePointer>();
		
		// Ten stage panels plus the grand prix panel.
		pagePointer.pageNum = 11;
	}
	
	void OnEnable()
	{
		// Until boot has finished, the label keeps whatever SetupPanel wrote.
		if(!Status.isBootFinished)
		{
			return;
		}
		
		// Uses the same -1 id that Awake passed to Status.GetGrandPrixData; only the first score
		// is shown, with "m" appended.
		int[] hiScores = Record.GetHiScore("-1");
		specialGrandPrixPanel.transform.Find("HiScore").GetComponent<GONumber>().str = hiScores[0] + "m";
	}
	
	void Update(){
		pagePointer.nowPage = flick.pageXID;
	}
	
	void setPanel(int stageID){

		string gameMode = "Special";
		// Keys look like "Special_1_3_medal" for stage 3; PlayerPrefs.GetInt returns 0 for a
		// missing key, which gives a locked panel with no medals.
		int star = PlayerPrefs.GetInt (gameMode + "_1_" + stageID + "_medal");
		int unlocked = PlayerPrefs.GetInt (gameMode + "_1_" + stageID + "_unlock");
		
		GameObject newPanel;
		
		if (unlocked == 1) {
			newPanel = Instantiate (unlockedPanel) as GameObject;
			newPanel.transform.Find ("StageNumber").GetComponent<GOString> ().str = stageID + "";
			
			// Hides the medals above the earned count: star 1 hides Medal2 and Medal3, while star
			// 3 or more hides none.
			for (int i = star+1; i <= 3; i++) {
				newPanel.transform.Find ("Medal" + i).renderer.enabled = false;
			}

			// The prefab's own SaveCurrentStatusAction, the first one GetComponent finds, receives
			// the stage number; a second one is added below for the mode.
			newPanel.GetComponent<SaveCurrentStatusAction>().val = (stageID+"");
			
			SaveCurrentStatusAction saveStageNumAction = newPanel.AddComponent ("SaveCurrentStatusAction") as SaveCurrentStatusAction;
			saveStageNumAction.key = "CurrentGameMode";
			saveStageNumAction.val = "WorldTour";
			
			newPanel.transform.FindChild ("Panel").GetComponent<TextureAtlas> ().atlasName = "TextureSpecialCapsuleUnlockedPanel.png";
		} else {
			newPanel = Instantiate (lockedPanel) as GameObject;
			newPanel.transform.FindChild ("Panel").GetComponent<TextureAtlas> ().atlasName = "TextureSpecialCapsuleLocked.png";
		}
		
		newPanel.transform.parent = this.gameObject.transform;
		
		Vector3 position = newPanel.transform.localPosition;
		position.x = x;
		newPanel.transform.localPosition = position;
		
		// Each panel's x is stored before advancing, so panelXList[i] is the local x of panel i;
		// panelXDiff is panel width plus space.
		panelXList.Add (x);
		panelXDiff = newPanel.transform.Find ("Panel").renderer.bounds.size.x + space;
		x += panelXDiff;
		
		newPanel = null;
	}

	void SetupPanel(GrandPrixData grandPrixData){
		GameObject newPanel = Instantiate(emptyPrefab) as GameObject;
		newPanel.transform.parent = this.gameObject.transform;
		
		// パネルは真ん中から生成しているため、ずらしてやる
		x += newPanel.transform.Find("Panel").renderer.bounds.size.x/2.0f - ((panelXDiff + space)/2.0f) + space;
		panelXList.Add(x);
		
		newPanel.transform.localPosition = new Vector3(x, 0, 0);
		
		newPanel.transform.Find ("Panel").GetComponent<TextureAtlas>().atlasName = "TextureSpecialCapsuleGrandPrix.png";
		newPanel.transform.Find("WBRC").GetComponent<GOString>().str = "WBRC";
		newPanel.transform.Find ("GrandPrixName").GetComponent<GOString> ().str = grandPrixData.grandPrixName;
		int[] hiScores = Record.GetHiScore( grandPrixData.grandPrixID+"");
		newPanel.transform.Find ("HiScore").GetComponent<GONumber> ().str = hiScores[0] + "m";
		int globalRank = Status.GetRank("grandprix" + grandPrixData.grandPrixID);
		newPanel.transform.Find ("GlobalRanking").GetComponent<GOString> ().str = RankingListManager.numberSuffix(globalRank, "---- th");
		newPanel.transform.Find ("Season").GetComponent<GOString> ().str = grandPrixData.seasons;
		newPanel.transform.Find ("Thumbnail").GetComponent<TextureAtlas> ().atlasName = "TextureSpecialCapsuleThumbnail.png";
		
		// Two added actions: one stores the grand prix id, the other sets the mode "GrandPrix",
		// which Awake checks to open on page 10.
		SaveCurrentStatusAction saveGrandPrixIDAction = newPanel.AddComponent("SaveCurrentStatusAction") as SaveCurrentStatusAction;
		saveGrandPrixIDAction.key = "CurrentGrandPrixID";
		saveGrandPrixIDAction.val = grandPrixData.grandPrixID.ToString();
		
		SaveCurrentStatusAction saveModeAction = newPanel.AddComponent("SaveCurrentStatusAction") as SaveCurrentStatusAction;
		saveModeAction.key = "CurrentGameMode";
		saveModeAction.val = "GrandPrix";
		
		specialGrandPrixPanel = newPanel;
		newPanel = null;
	}	
}
