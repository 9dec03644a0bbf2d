/*
 * After boot has finished, enabling spawns the Flick prefab under this object and records city
 * type Special, city ID 1 and grand prix 0 in PlayerPrefs. Disabling destroys what was spawned.
 */
using UnityEngine;

public class SceneSpecialManager : MonoBehaviour {

	GameObject go;

	/// <summary>
	/// 有効
	/// </summary>
	void OnEnable () {
		
		//未起動状態でのsceneloadを拒否
		if (!Status.isBootFinished) {
			return;
		}

		GameObject res = Resources.Load ("Prefabs/Special/Flick") as GameObject;
		go = GameObject.Instantiate (res) as GameObject;
		go.transform.parent = this.gameObject.transform;
		go.name = res.name;

		PlayerPrefs.SetString ("CurrentCityType", "Special");
		PlayerPrefs.SetString ("CurrentCityID", "1");
		PlayerPrefs.SetString ("CurrentGrandPrixID", "0");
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
