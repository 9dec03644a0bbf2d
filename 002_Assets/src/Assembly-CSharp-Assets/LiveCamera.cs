using UnityEngine;

public class LiveCamera : MonoBehaviour
{
	public GameObject board;
	public float margin = 0.01f;
	
	// Use this for initialization
	void Start () {
		Vector3 stagepos = gameObject.transform.parent.transform.position;
		
		// sceneCameraの横幅
		float sw = GameObject.Find("SceneCamera").camera.aspect;
		
		// 自分のビューポートを取得
		Rect r = camera.rect;
		
		// sceneCameraの中心地 + ステージ位置で現在の中心位置
		// 現在の中心位置 - 盤面の半分でステージ位置の左側
		// ステージと盤面の左側の差分([現在の中心位置 + 盤面の半分] - ステージ位置)から
		// ビューにおける左の割合を算出する
		// さらに左側にマージンを設定し、余白を作る
		r.x = (((sw / 2f + stagepos.x) - (board.renderer.bounds.size.x / 2f)) / sw) + (margin * 1.666666f) / sw;
		r.y = 0.5f + stagepos.y - r.height / 2f;
		
		r.width = (r.width * 1.666666f) / sw;
		
		camera.rect = r;
	}
}
