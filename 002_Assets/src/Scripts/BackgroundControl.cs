/*
 * Scrolls a tiled GUITexture background, either following the position that GameManager reports or
 * at a fixed rate over time. Start works out how many screen pixels one world unit covers through
 * the camera and sets a scale from screen height over 480. In non-loop mode it then fits one
 * texture to the screen; in loop mode it spawns child GUITextures that share the texture. Update
 * adds to the scroll offsets, wraps X by one tile period and lays out every collected GUITexture
 * side by side. DeleteGameManager makes Update fall back to timed scrolling.
 */
using UnityEngine;

public class BackgroundControl : MonoBehaviour {
	public float scrollVelocity = 2.0f;
	public float heightVelocity = 1f/2.5f;
	public float heightOffset = 0;
	public float loopDistance = 0;
	public float texWidth = 512;
	public float texHeight = 512;
	public bool isLoop = true;
	
	/// <summary>
	/// Pixel offsets accumulated in Update; prev_x and prev_y hold the last game position, so only
	/// the change per frame moves the background.
	/// </summary>
	protected float scroll_x = 0;
	protected float scroll_y = 0;
	protected float prev_x = 0;
	protected float prev_y = 0;
	protected float base_y = 0;
	protected float xAdjust = 0;	// 端切れ補正 X
	protected float yAdjust = 0;	// 端切れ補正 Y
	/// <summary>
	/// Screen pixels per world unit along x and y, left at 1 when no camera is found.
	/// </summary>
	protected float screen_aspect_w = 1;
	protected float screen_aspect_h = 1;
	protected float scale = 1;
	protected float scaleBaseHeight = 480;
	
	protected GameManager game;
	protected GUITexture[] textures;
	
	
	protected virtual void Start() {
		
		game = (GameManager)FindObjectOfType(typeof(GameManager));
		if (game != null) {
			// prev_y starts at the player's height, so the first vertical delta is measured from
			// there; prev_x stays 0.
			base_y = game.GetPlayer().transform.position.y;
			prev_y = base_y;
		}

		GameObject camObj = GameObject.Find ("Camera");
		if (camObj == null) {
			camObj = GameObject.Find ("GUICamera");
		}
		if (camObj != null) {
			// 端末毎の解像度ズレ補正
			// カメラを取得
			Camera cam = camObj.GetComponent<Camera>();
			// カメラを原点とした右(x)と上(y)を1としたときの現時点のスクリーン座標を求める
			Vector3 origin = cam.WorldToScreenPoint(Vector3.zero);
			// Subtracting the origin's projection gives pixels per unit; for example, origin at
			// x=400 and right at x=432 gives screen_aspect_w 32.
			Vector3 xPoint = cam.WorldToScreenPoint(Vector3.right);
			Vector3 yPoint = cam.WorldToScreenPoint(Vector3.up);
			// カメラを原点とした右(x)と上(y)を1としたときの現時点のスクリーン座標と原点との差
			screen_aspect_w = xPoint.x - origin.x;
			screen_aspect_h = yPoint.y - origin.y;


			// スケール計算
			scale = cam.GetScreenHeight() / scaleBaseHeight;
		}
		
		// 端切れ補正
		Texture myTexture = guiTexture.texture;
		
		if (!isLoop) {
			// リザルト・ランキング用
			float deltaScaleX = Screen.width - texWidth*scale;
			float deltaScaleY = Screen.height - texHeight*scale;
			// With an 800x480 screen, a 512x512 texture and scale 1: deltaX is 288 and deltaY is
			// -32, so the width branch sets scale to 1.5625 and the height overflows the screen.
			if (deltaScaleX >= 0 || deltaScaleY >= 0) {
				// 横幅が目標に届いていない || 縦幅が目標に届いていない
				if (deltaScaleX > deltaScaleY) {
					// 横幅のほうが足りていない、強制的に横幅を合わせて、縦幅を画面に収まりきらせない
					scale = Screen.width / texWidth;
				} else {
					scale = Screen.height / texHeight;
					// 画面に収まりきらないピクセルが出てきちゃうので、その端数を中央揃えになるように補正
					xAdjust = (texWidth * scale - Screen.width) / 2;
				}
			}
			GUITexture guiTex = GetComponent<GUITexture>();
			guiTex.pixelInset = new Rect(0, 0, texWidth*scale, texHeight*scale);
		} else {
			// ゲーム本編の背景用(ループ式)
			if (myTexture) {
				// ゲーム本編の背景
				int myLayer = gameObject.layer;
				int size = (int) ((Screen.width/((texWidth+scale)*scale)) + 1.99f);
				
				for (int i =0; i <= size; i++) {
					GameObject o = new GameObject("child");	
					o.transform.parent = transform;
					o.transform.localPosition = new Vector3(0, 0, transform.position.z + i);
					o.layer = myLayer;
					GUITexture t = o.AddComponent<GUITexture>();
					t.texture = myTexture;
				}
			}
		}
		
		// Collected after the children are created so that Update positions the new tiles as well.
		textures = GetComponentsInChildren<GUITexture>();
	}
	
	protected virtual void Update () {
		// プレイヤーの移動値とスクロールの増減量に関係性を持たせる場合
		if (game && game.IsPaused()) return;

		// スクロールする処理
		if (game) {
			Vector3 pos = game.GetPosition();
			// For a dx of 0.1, a velocity of 2 and an aspect of 32, the background moves 6.4 px
			// left; Y divides by heightVelocity, so the default multiplies by 2.5.
			scroll_x -= (pos.x - prev_x) * scrollVelocity * screen_aspect_w;
			scroll_y -= (pos.y - prev_y) * (1f/heightVelocity) * screen_aspect_h;
			prev_x = pos.x;
			prev_y = pos.y;
		} else {
			// Without a GameManager the background scrolls at 500*scrollVelocity pixels per second
			// with no vertical offset.
			scroll_x -= scrollVelocity * 500f * Time.deltaTime;
			scroll_y = 0;
		}
		
		// The C# remainder keeps the sign, so a leftward scroll stays in (-period, 0]; 512 px when
		// texWidth is 512, loopDistance 0 and scale 1.
		scroll_x %= (texWidth + loopDistance)*scale;
		
		float tmp = isLoop ? -(texWidth + loopDistance)*scale : 0;

		// テクスチャの設定を更新
		foreach(GUITexture tex in textures)
		{
			tex.pixelInset = new Rect(
			scroll_x + tmp + xAdjust, 
			Mathf.Min(scroll_y + heightOffset*scale, 0) + yAdjust,
				texWidth*scale, texHeight*scale
				);
			
			tmp += (texWidth + loopDistance)*scale;
		}
	}
	/// <summary>
	/// ゲームマネージャー削除
	/// </summary>
	public void DeleteGameManager() {
		this.game = null;
	}
}
