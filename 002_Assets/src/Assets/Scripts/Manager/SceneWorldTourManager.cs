/*
 * After boot has finished, and only when Property.DX_LITE is set, enabling records WorldTour as
 * both current mode and game mode in PlayerPrefs.
 */
using UnityEngine;

public class SceneWorldTourManager : MonoBehaviour {

	/// <summary>
	/// 有効
	/// </summary>
	void OnEnable () {

		//未起動状態でのsceneloadを拒否
		if (!Status.isBootFinished) {
			return;
		}
		if(Property.DX_LITE){
			PlayerPrefs.SetString ("CurrentMode", "WorldTour");
			PlayerPrefs.SetString ("CurrentGameMode", "WorldTour");
		}
	}

	/// <summary>
	/// 無効
	/// </summary>
	void OnDisable () {

	}
}
