/*
 * Lays out the stage select screen for the tour saved in CurrentCityType and CurrentCityID: sets
 * the country label texture, then places one panel per stage in one of three layouts chosen by
 * stage count. setPanel builds each panel as locked or unlocked from PlayerPrefs flags and shows
 * earned medals. Unlocked non-Extra panels also get three hidden friend icon slots and a count
 * text. OnEnable subscribes to the ranking fetch callback and fills those slots from cached
 * ranking data through setUserIcon, which runs again whenever a fetch completes; OnDisable
 * unsubscribes.
 */
using UnityEngine;
using System.Collections;
using Binding;

public class WorldTourStageSelectManager : MonoBehaviour
{
	public GameObject unlockedPanel, lockedPanel;
	public float space = 0.05f;
	
	private void Awake ()
	{
		string cityType = PlayerPrefs.GetString ("CurrentCityType");
		string cityID = PlayerPrefs.GetString ("CurrentCityID");
		
		WorldTourData worldTourData = Status.GetWorldTourData (cityType, int.Parse (cityID));
		int stageNum = worldTourData.stageNum;
		string textureName = "TextureStageSelectLabel_" + worldTourData.worldTourName;
		
		// Extra tours use a label named by ID rather than by tour name.
		if (cityType.CompareTo ("Extra") == 0) {
			textureName = "TextureStageSelectLabelExtra" + worldTourData.worldTourID;
		}
		
		Texture texture = Resources.Load ("Textures/StageSelect/Label/" + textureName) as Texture;
		
		GameObject countryLabel = GameObject.Find ("CountryLabel");
		if (countryLabel != null) {
			countryLabel.guiTexture.texture = texture;
			// The inset's width and height are zeroed, keeping only y, before ReSize runs.
			countryLabel.guiTexture.pixelInset = new Rect (0, countryLabel.guiTexture.pixelInset.y, 0, 0);
			
			countryLabel.GetComponent<GUITextureManager> ().ReSize ();
		}
		
		// The unscaled panel width, from the prefab's collider, is the base for all spacing.
		float x = unlockedPanel.GetComponent<BoxCollider> ().size.x;
		
		// half is the top-row size, ceil(stageNum / 2), forced to 0 below 3. For up to 4 stages
		// this sends every index into the branch using nowHalf = stageNum, which gives one row.
		int half = Mathf.CeilToInt (stageNum / 2.0f);
		half = (half < 3) ? 0 : half;
		
		// One centered row at y 0 with panels at 2/3 width, matching the 2/3 scale setPanel
		// applies below 5 stages. With x 0.6 and space 0.05, the step is 0.45, initX is 1.3 and
		// setX is -0.45, so 3 stages sit at -0.45, 0 and 0.45.
		if (stageNum < 5) {// ステージ数4以下レイアウト
			float thinning = 2.0f / 3.0f;
			
			for (int i = 0; i < stageNum; i++) {
				float nowHalf = Mathf.Ceil (stageNum / 2.0f);
				int zIndex = i;
				int mul = 1;
				
				if (i >= half) {
					nowHalf = stageNum - half;
					zIndex = i - half;
					mul = -1;
				}
				float initX = nowHalf * (x * thinning + space) - space;
				float setX = -initX / 2.0f + x * thinning / 2.0f;
				
				float xPos = setX + (x * thinning + space) * zIndex;
				Debug.Log ("x =  " + xPos);
				this.setPanel (new Vector3 (xPos, 0f, 0f), cityType, cityID, i + 1, stageNum);
			}
		} else if (5 <= stageNum && stageNum < 7) {// ステージ数5,6レイアウト
			for (int i = 0; i < stageNum; i++) {
				float nowHalf = Mathf.Ceil (stageNum / 2.0f);
				int zIndex = i;
				int mul = 1;
				
				if (i >= half) {
					nowHalf = stageNum - half;
					zIndex = i - half;
					mul = -1;
				}
				float initX = nowHalf * (x + space) - space;
				float setX = -initX / 2.0f + x / 2.0f;
				
				float xPos = setX + (x + space) * zIndex;
				
				if (stageNum < 5)
					this.setPanel (new Vector3 (xPos, 0f, 0f), cityType, cityID, i + 1, stageNum);
				else
					this.setPanel (new Vector3 (xPos, 0.17f * mul, 0f), cityType, cityID, i + 1, stageNum);
			}
		} else if (7 <= stageNum) {
			// The same two rows at 2/3 width and scale; 7 stages give 4 above and 3 below.
			float thinning = 2.0f / 3.0f;
			
			for (int i = 0; i < stageNum; i++) {
				float nowHalf = Mathf.Ceil (stageNum / 2.0f);
				int zIndex = i;
				int mul = 1;
				
				if (i >= half) {
					nowHalf = stageNum - half;
					zIndex = i - half;
					mul = -1;
				}
				float initX = nowHalf * (x * thinning + space) - space;
				float setX = -initX / 2.0f + x * thinning / 2.0f;
				
				float xPos = setX + (x * thinning + space) * zIndex;
				Debug.Log ("x =  " + xPos);
				this.setPanel (new Vector3 (xPos, 0.17f * mul, 0f), cityType, cityID, i + 1, stageNum);
			}
		}
		
		texture = null;
		countryLabel = null;
	}
	
	/// <summary>
	/// Reads the "type_id_stage_medal" and "type_id_stage_unlock" keys; a missing unlock key reads
	/// 0 and gives a locked panel.
	/// </summary>
	private void setPanel (Vector3 pos, string cityType, string cityID, int stageID, int stageNum)
	{
		int medal = PlayerPrefs.GetInt (cityType + "_" + cityID + "_" + stageID + "_medal");
		int unlock = PlayerPrefs.GetInt (cityType + "_" + cityID + "_" + stageID + "_unlock");
		GameObject panel;
		if (unlock == 1) {
			// Extra tour 5 uses its own prefabs in both states instead of the inspector-assigned
			// panels.
			if ((cityType.CompareTo ("Extra") == 0) && (cityID.CompareTo ("5") == 0)) {
				panel = Instantiate (Resources.Load ("Prefabs/WorldTour/StageSelect/StageSelctUnlockedPanel2") as GameObject) as GameObject;
			} else {
				panel = Instantiate (this.unlockedPanel) as GameObject;
			}
			
			panel.transform.Find ("StageNumber").GetComponent<GOString> ().str = stageID + "";
			
			// Hides medals above the earned count: 1 medal hides Medal2 and Medal3, and 0 hides
			// all three.
			for (int i = medal + 1; i <= 3; i++) {
				panel.transform.Find ("Medal" + i).renderer.enabled = false;
			}
			
			// The panel's save action gets this stage number as its value.
			panel.GetComponent<SaveCurrentStatusAction> ().val = stageID + "";
			
			if (cityType.CompareTo ("Extra") == 0) {
				panel.transform.FindChild ("Panel").GetComponent<TextureAtlas> ().atlasName = "TextureStageSelectUnlockedPanelExtra" + cityID + ".png";
			}
			
			// iconbase
			if (cityType.CompareTo ("Extra") != 0) {
				// The slots are named "playgieIconBase_<stage>_<0-2>" and the text
				// "playgieTextBase_<stage>", so setUserIcon can find them by name; the icons start
				// hidden.
				GameObject iconBase = new GameObject ("iconBase");
				iconBase.transform.parent = panel.transform;
				iconBase.transform.localPosition = new Vector3 (0.17f, 0.09f, -1);
				
				// icon
				for (int i = 0; i < 3; i++) {
					GameObject icon = Instantiate (Resources.Load ("Prefabs/WorldTour/PlaygieTourIconMedal") as GameObject) as GameObject;
					icon.transform.parent = iconBase.transform;
					icon.transform.localPosition = new Vector3 (0, -0.05f * i, -i * 0.1f);
					icon.name = "playgieIconBase_" + stageID + "_" + i;
					icon.renderer.enabled = false;
					
					// inactive raycast
					icon.tag = "Untagged";
				}
				
				// playgie sum text
				GameObject sum = Instantiate (Resources.Load ("Prefabs/WorldTour/PlaygieTourSum") as GameObject) as GameObject;
				
				sum.transform.parent = iconBase.transform;
				sum.transform.localPosition = new Vector3 (0, -0.19f, 0);
				sum.name = "playgieTextBase_" + stageID;
			}
		} else {
			if ((cityType.CompareTo ("Extra") == 0) && (cityID.CompareTo ("5") == 0)) {
				panel = Instantiate (Resources.Load ("Prefabs/WorldTour/StageSelect/StageSelectLockedPanel2") as GameObject) as GameObject;
			} else {
				panel = Instantiate (this.lockedPanel) as GameObject;
			}
			if (cityType.CompareTo ("City") == 0 && Status.showStageUnlock == 1) {
				ActionController ac = panel.AddComponent<ActionController> ();
				ac.actionName = "ShowWorldTourHint";
			}
			
			if (cityType.CompareTo ("Extra") == 0) {
				if ((cityType.CompareTo ("Extra") == 0) && (cityID.CompareTo ("5") == 0)) {
					// Locked panels of Extra tour 5 use one atlas per stage, while other Extra
					// tours share one locked atlas.
					panel.transform.FindChild ("Panel").GetComponent<TextureAtlas> ().atlasName = "TextureStageSelectLockedExtra" + cityID + "_" + stageID.ToString () + ".png";
				} else {
					panel.transform.FindChild ("Panel").GetComponent<TextureAtlas> ().atlasName = "TextureStageSelectLockedExtra" + cityID + ".png";
				}
			}
		}
		
		float scaleX = panel.transform.localScale.x * 2.0f / 3.0f;  
		float scaleY = panel.transform.localScale.y * 2.0f / 3.0f;
		float scaleZ = panel.transform.localScale.z * 2.0f / 3.0f;
		
		// Panels are scaled to 2/3 for more than 6 or fewer than 5 stages, matching the thinned
		// spacing; 5 or 6 stages keep full size.
		if (stageNum > 6) {
			panel.transform.localScale = new Vector3 (scaleX, scaleY, scaleZ);
		}
		if (stageNum < 5) {
			panel.transform.localScale = new Vector3 (scaleX, scaleY, scaleZ);
		}
		// The position is set while the panel has no parent, so pos acts as a world position, and
		// assigning transform.parent afterwards keeps that world position.
		panel.transform.localPosition = pos;
		panel.transform.parent = this.gameObject.transform;
		panel = null;
	}
	
	//IconDL----
	private void OnEnable ()
	{
		PlaygieController.asyncFetchRankingStageCallback += getPlaygieRankingData;
		
		string cityType = PlayerPrefs.GetString ("CurrentCityType");
		
		// Extra tours and logged-out users get no icons here, though the callback stays
		// subscribed.
		if (cityType.CompareTo ("Extra") != 0 && PlaygieController.isLoggedinMember ()) {
			ArrayList ranking = PlaygieController.getRankingStage (PlaygieController.WORLD_TOUR);
			if (ranking.Count != 0) {
				setUserIcon (ranking);
			}
		}
	}
	
	private void OnDisable ()
	{
		PlaygieController.asyncFetchRankingStageCallback -= getPlaygieRankingData;
	}
	
	public void getPlaygieRankingData (string stageId)
	{
		ArrayList ranking = PlaygieController.getRankingStage (PlaygieController.WORLD_TOUR);
		if (ranking.Count != 0) {
			setUserIcon (ranking);
		}
	}
	
	public void getPlaygieIcon (string playgieId)
	{
	}
	
	private void setUserIcon (ArrayList ranking)
	{
		int rankingLength = ranking.Count;
		
		if (PlayerPrefs.GetString ("CurrentCityID") == null)
			return;
		
		// The saved tour ID; ranking scores for other tours are skipped.
		int playingCityId = int.Parse (PlayerPrefs.GetString ("CurrentCityID"));
		
		// stage 1 ～ 5 ほど iconを消す
		int n = 0;
		int preStage = 0;
		// Hides the slots and resets the count text of stages 1 to 5, stopping at the first stage
		// with no slots, so a refresh starts empty.
		for (int i = 1; i <= 5; i++) {
			if (GameObject.Find ("playgieIconBase_" + i + "_0") == null)
				break;
			
			GameObject.Find ("playgieIconBase_" + i + "_0").renderer.enabled = false;
			GameObject.Find ("playgieIconBase_" + i + "_1").renderer.enabled = false;
			GameObject.Find ("playgieIconBase_" + i + "_2").renderer.enabled = false;
			
			if (GameObject.Find ("playgieTextBase_" + i).GetComponent<GOString> ().str.Length > 0) {
				GameObject.Find ("playgieTextBase_" + i).GetComponent<GOString> ().ResetString ();
			}
		}
	
		for (int i = 0; i < rankingLength; i++) {
			cRanking data = (cRanking)ranking [i];
			
			string playgieId = data.friend.playgieId;
			
			if (PlaygieController.checkPlaygieIdIsMine (playgieId))
				continue;
			
			int score = data.score;
			if (score <= 10)
				continue;
			
			// Scores encode tour and stage, so 32 is stage 2 of tour 3; scores of 10 or less were
			// already skipped.
			int stage = score / 10;
			
			if (stage != playingCityId)
				continue;
			
			int stageStep = score % 10;
			
			// Entries are grouped by stage step. The first entry takes slot 0 of its stage, an
			// entry with the same step takes the next slot, and a lower step restarts at slot 0
			// with n = 1. A step higher than the current group matches no branch and is dropped,
			// and slot names past 2 are not found, so those entries are skipped.
			if (preStage == 0 && n < 3) {
				preStage = stageStep;
				
				if (GameObject.Find ("playgieIconBase_" + stageStep + "_" + n) == null)
					continue;
				
				GameObject.Find ("playgieIconBase_" + stageStep + "_" + n).renderer.material.mainTexture = getAppropriateIconById (playgieId);
				GameObject.Find ("playgieIconBase_" + stageStep + "_" + n).renderer.enabled = true;
				
				n += 1;
			} else if (preStage == stageStep) {
				
				// On the last entry, with more than three in the group, the extra count is written
				// as "+n" instead of filling a slot.
				if (i + 1 == rankingLength && n > 3) {
					if (GameObject.Find ("playgieTextBase_" + stageStep) == null)
						continue;
					
					GameObject.Find ("playgieTextBase_" + stageStep).GetComponent<GOString> ().str = "+" + (n - 3);
					GameObject.Find ("playgieTextBase_" + stageStep).GetComponent<GOString> ().Start ();
				} else {
					if (GameObject.Find ("playgieIconBase_" + stageStep + "_" + n) == null)
						continue;
					
					GameObject.Find ("playgieIconBase_" + stageStep + "_" + n).renderer.material.mainTexture = getAppropriateIconById (playgieId);
					GameObject.Find ("playgieIconBase_" + stageStep + "_" + n).renderer.enabled = true;
				}
				
				n += 1;
			} else if (preStage > stageStep) {
				n += 1;
				if (n > 3) {
					if (GameObject.Find ("playgieTextBase_" + stageStep) == null)
						continue;
					
					GameObject.Find ("playgieTextBase_" + stageStep).GetComponent<GOString> ().str = "+" + (n - 3);
					GameObject.Find ("playgieTextBase_" + stageStep).GetComponent<GOString> ().Start ();
				}
				
				preStage = stageStep;
				
				if (GameObject.Find ("playgieIconBase_" + stageStep + "_" + n) == null)
					continue;
				
				GameObject.Find ("playgieIconBase_" + stageStep + "_0").renderer.material.mainTexture = getAppropriateIconById (playgieId);
				GameObject.Find ("playgieIconBase_" + stageStep + "_0").renderer.enabled = true;
				
				n = 1;
			}
						
		}
	}
	
	/// <summary>
	/// Uses the downloaded texture when available, otherwise a copy of the dummy texture from
	/// Resources.
	/// </summary>
	private Texture2D getAppropriateIconById (string playgieId)
	{
		if (PlaygieController.checkIcon (playgieId)) {
			return PlaygieController.getIconTexture (playgieId);
		} else {
			return Instantiate (Resources.Load ("Prefabs/WorldTour/TextureIconOtherDummy")) as Texture2D;
		}
	}
}
