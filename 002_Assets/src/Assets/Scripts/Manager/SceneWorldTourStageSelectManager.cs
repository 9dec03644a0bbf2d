using UnityEngine;

/// <summary>
/// シーン :【ワールドツアー ステージ選択】画面の管理
/// </summary>
public class SceneWorldTourStageSelectManager : MonoBehaviour {
	
	private GameObject go;
	
	/// <summary>
	/// 有効
	/// </summary>
	void OnEnable () {
		
		//未起動状態でのsceneloadを拒否
		if (!Status.isBootFinished) {
			return;
		}

		go = GameObject.Instantiate (Resources.Load ("Prefabs/StageSelect/initialize") as GameObject) as GameObject;
		go.transform.parent = this.gameObject.transform;
		go.name = "initialize";

		PlayerPrefs.DeleteKey ("CurrentStage");
	}
	
	/// <summary>
	/// 無効
	/// </summary>
	void OnDisable () {
		if (go != null) {
			Destroy (go);
		}
	}
}
