/*
 * Shows a charging gauge whose texture is picked from Status.GetRemainingTime. The texture is
 * refreshed in Awake and then every tenth frame. While super turbo is active, the ticket count
 * objects are deleted; otherwise the special ticket count is written into them.
 */
using UnityEngine;

public class SuperTurboCharger : MonoBehaviour {
	public string[] chargingTexture;
	/// <summary>
	/// -1 matches no index, so the first changeTexture always assigns a texture.
	/// </summary>
	private int currentTextureID = -1;
	
	void Awake () {
		changeTexture();
	}
	
	void Update () {
		if(Time.frameCount % 10 == 0){
			changeTexture();
		}
	}
	
	
	void changeTexture(){
		int remainTime = Status.GetRemainingTime();
		
		// 3600 is split evenly over Length-1 textures, so chargingTexture needs at least two
		// entries; with 5 textures, each covers 900, and remainTime 1000 gives texID 1000/900+1 =
		// 2.
		int flameTexNum = 3600 / (chargingTexture.Length-1);
		int texID = remainTime / flameTexNum + 1;
		
		if(remainTime == 0){
			texID = 0;
		}
		
		// A negative time, or a value such as 3600 with 5 textures (which gives 5), maps to the
		// last texture, index 4.
		if(remainTime < 0 || texID > chargingTexture.Length-1){
			texID = chargingTexture.Length-1;
		}
		
		// Only touches the TextureAtlas when the index changes.
		if(currentTextureID != texID){
			this.GetComponent<TextureAtlas>().atlasName = chargingTexture[texID];
			currentTextureID = texID;
		}
		
		
		//スーパーターボによるスペシャルチケットチャージ数表示クリア
		if (Status.isSuperTurbo) {
			Transform targetTransform01 = this.gameObject.transform.FindChild ("TrialRemain");
			Transform targetTransform02 = this.gameObject.transform.FindChild ("TrialRemainBoard");
			// After the first destruction, later calls find nothing, hence the null checks.
			if (targetTransform01 != null) {
				Destroy (targetTransform01.gameObject);
			}
			if (targetTransform02 != null) {
				Destroy (targetTransform02.gameObject);
			}
			targetTransform01 = null;
			targetTransform02 = null;
		} else {
			this.gameObject.transform.FindChild ("TrialRemain").gameObject.GetComponent<GONumber> ().str = Status.GetSpecialTicketCount () + "";
		}
	}
}
