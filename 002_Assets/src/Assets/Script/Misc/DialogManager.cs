using UnityEngine;

// ダイアログにアタッチし、表示中であることを Status に知らせるスクリプト。

public class DialogManager : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		Status.isDialogOpen = true;
	}

	void OnDestroy() {
		Status.isDialogOpen = false;
	}
}
