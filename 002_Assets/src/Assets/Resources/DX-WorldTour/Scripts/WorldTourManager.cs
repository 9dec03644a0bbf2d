/*
 * Builds a horizontally flickable row of world tour panels, one slot for each City or Extra tour
 * whose finish date is still ahead, each slot holding a locked and an unlocked panel at the same
 * x. Awake calls setupPanel, which calls GetPanel twice, advances the shared x offset and fills
 * the inherited panelXList and panelXDiff; Awake then sizes the page pointer from the panel count.
 * OnEnable shows the right variant from saved unlock flags, writes medal totals, picks the start
 * page from the saved tour and places friend ranking icons. The two fetch callbacks are subscribed
 * in OnEnable and removed in OnDisable, and Update copies the flick page to the pointer each
 * frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Binding;

public class WorldTourManager : FlickPanelManager
{
	/// <summary>
	/// Name prefix of the empty anchor object GetPanel adds under each non-Extra panel; setUserIcon
	/// finds the anchor by this prefix plus the tour ID parsed from a ranking score.
	/// </summary>
	public static string WORLD_TOUR_PREFAB = "world_tour_prefab_";

	/// <summary>
	/// Running x for the next slot; GetPanel reads it for both variants before setupPanel advances
	/// it, so a tour's locked and unlocked panels overlap.
	/// </summary>
	private float x;
	private int panelNum;
	private PagePointer pagePointer;
	private Flick flick;
	/// <summary>
	/// Keyed "type_id", e.g. "City_3", holding the locked panel at index 0 and the unlocked one at
	/// index 1.
	/// </summary>
	private Dictionary<string, GameObject[]> panels;
	/// <summary>
	/// Set by setUserIcon so that later enables only swap in newly downloaded textures instead of
	/// creating icons again.
	/// </summary>
	private bool isSetPlaygieIcons = false;
	public float space = 0.1f;

	private void Awake ()
	{
		this.panels = new Dictionary<string, GameObject[]> ();

		for (int i = 0; i < Status.worldTourData.Length; i++) {

			if ((Status.worldTourData [i].worldTourType.CompareTo ("City") == 0) || (Status.worldTourData [i].worldTourType.CompareTo ("Extra") == 0)) {
				// finishDate is read by fixed positions as YYYY?MM?DD, using characters 0-3, 5-6
				// and 8-9; the separators are not checked, and a shorter string throws.
				string ys = Status.worldTourData [i].finishDate.Substring (0, 4);
				int y = int.Parse (ys);
				
				string ms = Status.worldTourData [i].finishDate.Substring (5, 2);
				int m = int.Parse (ms);
				
				string ds = Status.worldTourData [i].finishDate.Substring (8, 2);
				int d = int.Parse (ds);
				
				int nowTime = Status.GetUnixTime ();
				int finishTime = Status.GetUnixTimeParam (y, m, d, 0, 0, 0);
				
				// Strict comparison: once the current time reaches the finish day at 0:00:00, as
				// GetUnixTimeParam computes it, the tour gets no panel.
				if (nowTime < finishTime) {
					setupPanel (Status.worldTourData [i]);
					this.panelNum += 1;
				}
			}
		}
	
		Vector3 pos = this.gameObject.transform.position;
		pos.x = 0.5f;
		this.gameObject.transform.position = pos;
	
		// Done after the loop so that pageNum equals the number of panels actually built.
		this.pagePointer = GameObject.Find ("WorldTourPagePointer").GetComponent<PagePointer> ();
		this.pagePointer.pageNum = this.panelNum;
		this.pagePointer.InitPointer ();
	}
	
	private void OnDisable ()
	{
		PlaygieController.asyncFetchRankingStageCallback -= getPlaygieRankingData;
		PlaygieController.asyncFetchIconCallback -= getPlaygieIcon;
	}
	
	private void OnEnable ()
	{
		// Before boot finishes nothing is subscribed or refreshed; a later enable does the work.
		if (!Status.isBootFinished) {
			return;
		}
		
		PlaygieController.asyncFetchRankingStageCallback += getPlaygieRankingData;
		PlaygieController.asyncFetchIconCallback += getPlaygieIcon;
		
		foreach (KeyValuePair<string, GameObject[]> pair in panels) {
		
			// GetInt yields 0 for a missing key, so a tour with no saved flag shows its locked
			// panel.
			if (PlayerPrefs.GetInt (pair.Key + "_unlock") == 1) {
				pair.Value [0].SetActiveRecursively (false);
				pair.Value [1].SetActiveRecursively (true);
				
				// "City_3" splits into "City" and "3", the type and ID needed to look the tour
				// data up again.
				string[] keys = pair.Key.Split (new char[]{'_'});
				
				WorldTourData worldTourData = Status.GetWorldTourData (keys [0], int.Parse (keys [1]));

				int medalNum = 0;
				// Sums per-stage medal keys such as "City_3_2_medal"; with 5 stages at 3 medals
				// each, the label reads like "7/15".
				for (int i = 1; i <= worldTourData.stageNum; i++) {
					medalNum += PlayerPrefs.GetInt (pair.Key + "_" + i + "_medal");
				}
				
				// The lite build counts only the single stage given by DX_LITE_STAGE for this
				// tour, so the maximum is 3.
				if (Property.DX_LITE) {
					medalNum = PlayerPrefs.GetInt (worldTourData.worldTourType + "_" + worldTourData.worldTourID + "_" + Property.DX_LITE_STAGE [worldTourData.worldTourID] + "_medal");
				}
				string word = medalNum + "/" + ((Property.DX_LITE) ? 3 : worldTourData.stageNum * 3);
				GOString str = pair.Value [1].GetComponentInChildren<GOString> ();
				if (str != null) {
					str.str = word;
					str.ResetString ();
				}
			} else {
				pair.Value [0].SetActiveRecursively (true);
				pair.Value [1].SetActiveRecursively (false);
			}
		}
	
		int nowTime = Status.GetUnixTime ();
		this.flick = this.GetComponent<Flick> ();
		
		int extraNum = 0;
		
		// Counts active Extra tours with the same finish-date test as Awake; the start page below
		// is offset by this count.
		for (int i = 0; i < Status.worldTourData.Length; i++) {
		
			if (Status.worldTourData [i].worldTourType.CompareTo ("Extra") == 0) {
				string ys = Status.worldTourData [i].finishDate.Substring (0, 4);
				int y = int.Parse (ys);
				
				string ms = Status.worldTourData [i].finishDate.Substring (5, 2);
				int m = int.Parse (ms);
				
				string ds = Status.worldTourData [i].finishDate.Substring (8, 2);
				int d = int.Parse (ds);
				
				int finishTime = Status.GetUnixTimeParam (y, m, d, 0, 0, 0);
				
				if (nowTime < finishTime) {
					extraNum++;
				}
			}
		}
		
		if (Property.DX_LITE) {
			this.flick.pageXID = 0;
		} else {
			// Worked with extraNum = 2: Extra 1 opens page 1 and Extra 2 opens page 0, City 1
			// opens page 2, and with no saved ID the page is also 2.
			if (PlayerPrefs.GetString ("CurrentCityType").CompareTo ("Extra") == 0) {
				this.flick.pageXID = extraNum - int.Parse (PlayerPrefs.GetString ("CurrentCityID"));
			} else {
				if (PlayerPrefs.HasKey ("CurrentCityID")) {
					this.flick.pageXID = int.Parse (PlayerPrefs.GetString ("CurrentCityID")) + (extraNum - 1);
				} else {
					this.flick.pageXID = extraNum;
				}
			}
		}
		
		// Pages run from 0 to panelNum - 1.
		this.flick.pageXMax = this.panelNum - 1;
		
		if (PlaygieController.isLoggedinMember ()) {
			// Until setUserIcon has run, icons are built from the cached ranking; after that,
			// enables only refresh the textures of existing icons.
			if (!isSetPlaygieIcons) {
				ArrayList ranking = PlaygieController.getRankingStage (PlaygieController.WORLD_TOUR);
				
				if (ranking.Count != 0) {
					setUserIcon (ranking);
				}
			} else {
				GameObject[] icons = GameObject.FindGameObjectsWithTag ("PlaygieIcon");
				
				foreach (GameObject icon in icons) {
					// Icon names are "icon_" plus the ID, so skipping 5 characters leaves the ID.
					string id = icon.name.Substring (5);
					
					// isChangedIcon keeps an icon from being re-textured once it already shows the
					// downloaded image.
					if (!icon.GetComponent<PlaygieIconCheck> ().isChangedIcon && PlaygieController.checkIcon (id)) {
						icon.GetComponent<PlaygieIconCheck> ().isChangedIcon = true;
						icon.renderer.material.mainTexture = PlaygieController.getIconTexture (id);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Fetch-complete callback; the stage ID argument is not used, and the whole cached world tour
	/// ranking is laid out again.
	/// </summary>
	public void getPlaygieRankingData (string stageId)
	{
		ArrayList ranking = PlaygieController.getRankingStage (PlaygieController.WORLD_TOUR);
		
		setUserIcon (ranking);
	}
	
	public void getPlaygieIcon (string playgieId)
	{
		// Called when one user's icon download finishes; only an icon already named for that ID is
		// updated.
		GameObject icon = GameObject.Find ("icon_" + playgieId);
		
		if (icon != null) {
			icon.GetComponent<PlaygieIconCheck> ().isChangedIcon = true;
			icon.renderer.material.mainTexture = PlaygieController.getIconTexture (playgieId);
		}
	}
	
	/// <summary>
	/// Each ranking score encodes the tour as score / 10, so 34 puts the icon on tour 3's anchor.
	/// Own entries are skipped, and the scan stops at the first zero score. preStageNum counts
	/// consecutive entries for one tour and resets when the tour changes, so a run of the same tour
	/// shows at most eight icons, at offsets 0 to 7.
	/// </summary>
	private void setUserIcon (ArrayList ranking)
	{
		this.isSetPlaygieIcons = true;
		
		int rankingLength = ranking.Count;
		int preStage = -1;
		int preStageNum = 0;
	
		for (int i = 0; i < rankingLength; i++) {
			cRanking data = (cRanking)ranking [i];
			string playgieId = data.friend.playgieId;
			int score = data.score;
			
			PlaygieController.append (data.friend.name + ":" + data.option);
			if (PlaygieController.checkPlaygieIdIsMine (playgieId))
				continue;
			if (score == 0)
				break;
			
			int stage = score / 10;
			
			if (preStage == stage) {
				preStageNum += 1;
				if (preStageNum > 7) {
					continue;
				}
			} else {
				preStageNum = 0;
				preStage = stage;
			}
			
			GameObject stagePanel = GameObject.Find (WORLD_TOUR_PREFAB + stage);
			GameObject icon = Instantiate (Resources.Load ("Prefabs/WorldTour/PlaygieTourIconMedal") as GameObject) as GameObject;
			icon.name = "icon_" + playgieId;
			icon.transform.parent = stagePanel.transform;
			// Icons step right and forward per slot; slot 2 sits at x -0.08, z 0.02.
			icon.transform.localPosition = new Vector3 (-0.18f + 0.05f * preStageNum, 0.32f, 0.01f * preStageNum);
			// Users whose texture is not downloaded yet keep the prefab image until getPlaygieIcon
			// or a later enable replaces it.
			if (PlaygieController.checkIcon (playgieId)) {
				icon.GetComponent<PlaygieIconCheck> ().isChangedIcon = true;
				icon.renderer.material.mainTexture = PlaygieController.getIconTexture (playgieId);
			}
		}
	}
	
	private void Update ()
	{
		this.pagePointer.nowPage = this.flick.pageXID;
	}
	
	private void setupPanel (WorldTourData worldTourData)
	{
		string cityType = worldTourData.worldTourType;
		
		GameObject unlockedPanel = this.GetPanel (worldTourData, true);
		
		SaveCurrentStatusAction[] actions = unlockedPanel.GetComponents<SaveCurrentStatusAction> ();
		// The two actions are set to store the tour type and ID only when the unlocked panel
		// carries exactly two SaveCurrentStatusAction components; otherwise they keep their prefab
		// values.
		if (actions != null && actions.Length == 2) {
			actions [0].key = "CurrentCityType";
			actions [0].val = cityType;
			actions [1].key = "CurrentCityID";
			actions [1].val = worldTourData.worldTourID + "";
		}
		
		// In the lite build, the unlocked panel also saves the lite stage and switches straight to
		// GameStart, with its own sound and a help component.
		if (Property.DX_LITE) {
			SaveCurrentStatusAction action = unlockedPanel.AddComponent ("SaveCurrentStatusAction") as SaveCurrentStatusAction;
			action.key = "CurrentStage";
			action.val = Property.DX_LITE_STAGE [worldTourData.worldTourID];
			unlockedPanel.GetComponent<SceneSwitcher> ().actionName = "GameStart";
			unlockedPanel.audio.clip = Resources.Load ("Sounds/SoundSE005") as AudioClip;
			unlockedPanel.AddComponent ("ShowHelp");
		}
		
		this.panels [cityType + "_" + worldTourData.worldTourID] = new GameObject[] {
			this.GetPanel (worldTourData, false),
			unlockedPanel
		};
		
		// The slot's left x is recorded before advancing; panelXDiff ends up as the width plus
		// space of the last panel built.
		this.panelXList.Add (x);
		
		// With a width of 0.8 and a space of 0.1, x moves from 0 to 0.9.
		x += unlockedPanel.renderer.bounds.size.x + space;
		panelXDiff = unlockedPanel.renderer.bounds.size.x + space;
	}
	
	/// <summary>
	/// Tour names in the list use the WorldTourPanel prefabs, and other names use WorldTourPanel2.
	/// Unlocked prefabs add "Unlocked" and use the atlas "TextureWorldTourPanel_&lt;name&gt;".
	/// Locked ones add "Locked", and for Extra tours also "_Extra", with the atlas
	/// "TextureWorldTourPanelLocked_Extra&lt;id&gt;". Unlocked "01Paris" gives the prefab
	/// "Prefabs/WorldTour/Panels/WorldTourPanelUnlocked" and the atlas
	/// "TextureWorldTourPanel_01Paris.png".
	/// </summary>
	private GameObject GetPanel (WorldTourData wtd, bool unlockFlag)
	{
		string prefabName = "Prefabs/WorldTour/Panels/WorldTourPanel";
		string textureName = "Textures/WorldTour/Panels/TextureWorldTourPanel";
		
		string[] cities = {
			"01Paris",
			"02Alps",
			"03Newdelhi",
			"04London",
			"05Beijing",
			"06Hawaii",
			"07Tokyo",
			"08Giza",
			"09Antarctic",
			"10Newyork",
			"11Alcazar",
			"12Nightalcazar",
			"13Ancient",
			"14Volcano",
			"Extra1",
			"Extra2",
			"Extra3"
		};
		
		bool existFlg = false;
		
		for (int i = 0; i < cities.Length; i++) {
			if (cities [i].CompareTo (wtd.worldTourName) == 0) {
				existFlg = true;
				break;
			}
		}
		if (!existFlg) {
			prefabName = "Prefabs/WorldTour/Panels/WorldTourPanel2";
		}
		
		int extraId = -1;
		
		if (unlockFlag) {
			prefabName += "Unlocked";
			textureName = textureName + "_" + wtd.worldTourName;
		} else {
			prefabName += "Locked";
			textureName += "Locked";
			
			if (wtd.worldTourType.CompareTo ("Extra") == 0) {
				extraId = wtd.worldTourID;
				prefabName += "_Extra";
				textureName = textureName + "_Extra" + wtd.worldTourID;
			}
		}
		
		GameObject panel = Instantiate (Resources.Load (prefabName) as GameObject) as GameObject;
		
		panel.transform.parent = this.gameObject.transform;
		// The locked panel sits at z -1 and the unlocked one at z 0, both at the current slot x.
		panel.transform.localPosition = new Vector3 (x, 0, unlockFlag ? 0 : -1);
		
		if (wtd.worldTourType.CompareTo ("Extra") != 0) {
			GameObject stagePanel = new GameObject ();
			stagePanel.name = WORLD_TOUR_PREFAB + wtd.worldTourID;
			stagePanel.transform.parent = panel.transform;
			stagePanel.transform.localPosition = new Vector3 (0, 0, -1);
		}
		
		if (panel.GetComponent<TextureAtlas> () != null) {
			// Only the file name after the last slash is used, with ".png" appended.
			panel.GetComponent<TextureAtlas> ().atlasName = textureName.Substring (textureName.LastIndexOf ("/") + 1) + ".png";
		}
		
		if (wtd.worldTourType.CompareTo ("Extra") != 0) {
			panel.transform.Find ("StageNumber").GetComponent<GOString> ().str = "Stage " + wtd.worldTourID;
		}
		// extraId is set only for locked Extra panels, so only those get the SelectedExtra ID.
		if (extraId >= 0) {
			panel.GetComponent<SelectedExtra> ().extraID = wtd.worldTourID;
		}
		
		// Locked City panels get a hint action only when showStageUnlock is 1.
		if (!unlockFlag && wtd.worldTourType.CompareTo ("City") == 0 && Status.showStageUnlock == 1) {
			panel.AddComponent<ActionController> ().actionName = "ShowWorldTourHint";
		}
		return panel;
	}
}
