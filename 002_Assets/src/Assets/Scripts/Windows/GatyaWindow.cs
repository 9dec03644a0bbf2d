using UnityEngine;
using System.Collections;

public class GatyaWindow : MonoBehaviour {

	public GameObject normalBtn;
	public GameObject norvoriaBtn;
	public GameObject skipPane;
	public static bool isAnimation;
	private bool isSkip;
	public GameObject gatyaBall;

	void Start () {

		bool isAvailableNorvoria = DataManager.GetDxGatya("Norvoria");
		if (!isAvailableNorvoria) {
			norvoriaBtn.SetActive(false);
			if (AppManager.IsPortrait()) {
				Vector3 defPos = normalBtn.transform.localPosition;
				normalBtn.transform.localPosition = new Vector3(0, defPos.y, defPos.z);
			}
		}

	}

	void Update () {
	}

	private void OnEnable () {
		isAnimation = false;
		skipPane.SetActive(false);
		gatyaBall.transform.localScale = new Vector3(0, 0);

		#if NATIVE
		// インタースティシャルロードするだけ、タイミング的に良い事しかないからここにした
		if (ADGController.isShowInterstitial())
		{
			ADGController.loadTourResultInter();
		}
		#endif
	}
	private void OnDisable () {
	}

	/// <summary>
	/// とりあえず仮演出
	/// </summary>
	public void StartGatyaAnimation (GatyaWindow.GatyaType type) {
		Debug.Log("Start Gatya Animation:" + type.ToString());
		isAnimation = true;
		isSkip = false;
		skipPane.SetActive(true);
		CommonMenu.Instance.gameObject.SetActive(false);
		StartCoroutine("GatyaAnimation", type);
	}

	IEnumerator GatyaAnimation (GatyaWindow.GatyaType type) {

		int i = 0;
		GameObject go = Instantiate(Resources.Load("Prefabs/Gatya/GatyaFX")) as GameObject;
		go.name = "fx";
		go.transform.parent = gatyaBall.transform.parent;
		go.transform.localPosition = gatyaBall.transform.localPosition;
		while (!isSkip) {
			float scale = i * 0.05f;
			float rotateZ = -72 * i;
			if (scale > 1) {
				scale = 1;
			}
			gatyaBall.transform.localScale = new Vector3(scale, scale);
			if (i == 2) {
				AudioManager.SeOut(SeDataIndex.GATYA_ROLL);
			} else if (i == 20) {
				GameObject go2 = Instantiate(Resources.Load("Prefabs/Gatya/GatyaFxEnd")) as GameObject;
				go2.name = "fx2";
				go2.transform.parent = gatyaBall.transform.parent;
				go2.transform.localPosition = gatyaBall.transform.localPosition;
				AudioManager.SeStop(SeDataIndex.GATYA_ROLL);
				AudioManager.SeOut(83);
			} else if (i >= 40) {
				isSkip = true;
			} else if (i > 20) {
				rotateZ = 0;
			}
			gatyaBall.transform.rotation = Quaternion.Euler(0, 0, rotateZ);
			yield return new WaitForSeconds(0.05f);
			i++;
		}

		if (GameObject.Find("fx") != null) {
			Destroy(GameObject.Find("fx"));
		}
		if (GameObject.Find("fx2") != null) {
			Destroy(GameObject.Find("fx2"));
		}
		AudioManager.SeStop(SeDataIndex.GATYA_ROLL);
		EndGatyaAnimation(type);
		yield break;
	}

	private void EndGatyaAnimation(GatyaWindow.GatyaType type) {
		// 後片付け
		isAnimation = false;
		isSkip = false;
		gatyaBall.transform.localScale = new Vector3(0, 0);
		skipPane.SetActive(false);
		AudioManager.SeOut(SeDataIndex.SE_RIVAL_ENTER);

		// ガチャ処理
		int bikeId;
		string typeName = string.Empty;
		if (type == GatyaType.NORMAL_FREE) {
			bikeId = GatyaManager.GetRandomFreeBikeId();
			typeName = "FREE";
		} else if (type == GatyaType.NORMAL_MOVIE) {
			bikeId = GatyaManager.GetRandomFreeBikeId();
			typeName = "MOVIE";
		} else {
			bikeId = GatyaManager.GetRandomNorvoriaBikeId();
			typeName = "NORVORIA";
		}
		GetSeltabexDialog.CreateDialog(bikeId, type);
		GatyaManager.UnlockBike(bikeId);
		CommonMenu.Instance.gameObject.SetActive(true);

		// GAタグ送信
		GoogleAnalyticsUtils.SendEvent("Gatya", "Play Gatya", typeName, 0);
	}

	public void SkipAnimation() {
		Debug.Log("skip");
		isSkip = true;
	}

	public enum GatyaType {
		NORMAL_FREE = 0,
		NORMAL_MOVIE = 1,
		NORVORIA = 2,
		NORMAL = NORMAL_FREE,
	}

}
