/*
 * Builds and scrolls parallax background layers for one theme. SetBG must run first: it loads the
 * ThemeInfo, instantiates sky, far and near layers plus a foreground layer, and sizes their
 * SimpleSprites for portrait or landscape. It also stores a vertical offset for each layer. MoveBG
 * is then called with the camera position and scrolls each layer's texture window at its own
 * fraction of cameraX. It also places every layer vertically from the background camera's
 * orthographic size.
 */
using UnityEngine;
using System.Collections.Generic;

public class BgAnimation : MonoBehaviour
{
	public const float CameraMraginRate = 0.98f;

	public GameObject prefabSora;
	public GameObject prefabEnkei;
	public GameObject prefabKinkei;
	public GameObject prefabChoKinkei;
	GameObject bg1;
	GameObject bg2;
	GameObject bg3;
	GameObject bg4;
	SimpleSprite _bg1Sprite;
	SimpleSprite _bg2Sprite;
	SimpleSprite _bg3Sprite;
	SimpleSprite _bg4Sprite;

	Texture2D _bg1Tex;
	Texture2D _bg2Tex;
	Texture2D _bg3Tex;
	Texture2D _bg4Tex;

	UnityEngine.Color Normal = new UnityEngine.Color(1.0F, 1.0F, 1.0F, 1.0F);
	UnityEngine.Color Fever = new UnityEngine.Color(1.0F, 0.25F, 0.25F, 1.0F);

	Camera bgCamera;
	Vector3 Bg4Pos;
	float bg4posX;
	int[] forgroundItemSize;
	int _bg1OffsetY = 0;
	int _bg2OffsetY = 0;
	int _bg3OffsetY = 0;
	int _bg4OffsetY = 0;	// 前景固定の場合のオフセット

	/// <summary>
	/// When true, MoveBG raises the layers by the extra height it derives from the portrait
	/// viewport fraction.
	/// </summary>
	bool _isViewportLimit = false;

	bool bgOkay = false;
	bool fixForground = false;
	bool fixBackground = false;
	int bgsetNo = 0;

	ThemeInfo themeInfo = null;

	#region UnityFunction

	void Awake()
	{
		// Needs a scene object named BgCamera with a Camera; both SetBG and MoveBG read its
		// orthographicSize.
		bgCamera = GameObject.Find( "BgCamera" ).GetComponent<Camera>();
	}

	// Update is called once per frame
	void Update()
	{
		if (bgOkay) {
		}
	}

	#endregion


	#region PublicFunction

	public void MoveBG (float cameraX, float cameraY, int isFever)
	{
		// themeInfo is assigned only by SetBG, so earlier calls do nothing instead of touching
		// unset sprites.
		if (themeInfo == null) {
			return;
		}
		int bgOffsetX;

		// Series 1 scrolls only sky and near layers; e.g. cameraX 50000 gives sky offset 500 and
		// near 5000 % 2048 = 904.
		if (themeInfo.Series == 1) {
			bgOffsetX = ( int )( cameraX * 0.01f ) % 2048;
			_bg1Sprite.SetLowerLeftPixel(bgOffsetX, _bg1Tex.height - 1 );
			bgOffsetX = ( int )( cameraX * 0.1f ) % 2048;
			_bg3Sprite.SetLowerLeftPixel(bgOffsetX, _bg3Tex.height - 1 );
		} else {
			// スクロール計算
			bgOffsetX = ( int )( cameraX * 0.01f ) % 2048;
			// 空
			_bg1Sprite.SetLowerLeftPixel(bgOffsetX, _bg1Tex.height - 1 );
			// 遠景
			bgOffsetX = ( int )( cameraX * 0.02f ) % 2048;
			// Far layer moves at twice the sky rate, e.g. cameraX 50000 gives 1000.
			_bg2Sprite.SetLowerLeftPixel( bgOffsetX, _bg2Tex.height - 1 );
			// 近景
			bgOffsetX = ( int )( cameraX * 0.1f ) % 2048;
			_bg3Sprite.SetLowerLeftPixel(bgOffsetX, _bg3Tex.height - 1 );
		}

		// A fixed foreground scrolls its texture at half speed, wrapping at 1024; otherwise the
		// object moves at 1.5× camera speed, e.g. cameraX 1000 gives x = 1024 - 1500 = -476.
		if (fixForground) {
			int offsetX = ( int )( cameraX * 0.5f ) % 1024;
			_bg4Sprite.SetLowerLeftPixel( offsetX, themeInfo.ForegroundItemSize[1] );
		} else {
			Bg4Pos.x = 1024 - ( int )( cameraX * 1.5f ) % 2048;
		}

		// 位置補正計算
		float offset = ( bgCamera.orthographicSize * (1.0f - AppConst.PortraitGameViewport) / AppConst.PortraitGameViewport );
		float posY = bgCamera.orthographicSize + ( _isViewportLimit ? offset : 0.0f );
		// The per-layer offsets from SetBG are added to this shared base height.
		Helper.SetPosY( bg1, posY + _bg1OffsetY );
		Helper.SetPosY( bg2, posY + _bg2OffsetY );
		Helper.SetPosY( bg3, posY + _bg3OffsetY );
		Helper.SetPos( bg4, Bg4Pos );
	}

	public void SetBG (int bg, bool isViewportLimit)
	{
		themeInfo = DataManager.GetThemeInfo( bg );
		_isViewportLimit = isViewportLimit;

		float worldUnitWidth = bgCamera.orthographicSize * 2f / 1024f;
		int wk = bg - 1;
		// Each offset list needs at least three entries, indexed 0 to 2 for sky, far and near.
		List<int> bgOffset = AppManager.IsPortrait() ? themeInfo.PortraitBgOffset : themeInfo.LandscapeBgOffset;

		// Series 1 and 2 use offsets as world units directly; Series 3 first scales pixels to
		// world units, e.g. orthographicSize 640 gives 1.25 per pixel, so 100 becomes -125. Other
		// series keep the previous offsets.
		if (themeInfo.Series == 1) {		// 空・海・船のタイプ
			_bg1OffsetY = -bgOffset[0];
			_bg2OffsetY = -bgOffset[1];
			_bg3OffsetY = -bgOffset[2] ;
		} else if (themeInfo.Series == 2) {	// シンプルタイプ
			_bg1OffsetY = -bgOffset[0];
			_bg2OffsetY = -bgOffset[1];
			_bg3OffsetY = -bgOffset[2];
		} else if (themeInfo.Series == 3) {	// HDタイプ
			_bg1OffsetY = -(int)(bgOffset[0] * worldUnitWidth); 
			_bg2OffsetY = -(int)(bgOffset[1] * worldUnitWidth);
			_bg3OffsetY = -(int)(bgOffset[2] * worldUnitWidth) ;
		}
		// Portriat横幅に合わせて、HDの場合、ズームする為、下のスケールを掛け合わせる。
		float scaleRate = AppManager.GetShortSideScaleRate();
		GameObject[] bgList = new GameObject[] {prefabSora, prefabEnkei, prefabKinkei};
		// Paired by index with bgList, giving sky, far and near descending z of 20, 19 and 18.
		Vector3[] vectorList = new Vector3[] {
			new Vector3(0.0f, 1280, 20),
			new Vector3(0.0f, -1540, 19),
			new Vector3(0.0f, -640 * 2, 18)
		};
		for (int i = 0; i < bgList.Length; i++) {
			GameObject obj = AppManager.Instantiate(bgList[i], vectorList[i], Quaternion.identity, null, true);
			SimpleSprite _simpleSprite = obj.GetComponent<SimpleSprite>();
			Texture2D _tex = (Texture2D)obj.GetComponent<MeshRenderer>().material.mainTexture;
			Vector2 size = new Vector2(_tex.width, _tex.height - 1);        // sizeはTexture Sizeを指定
			obj.layer = 8;

			// Both branches keep display width at 1.25× the pixel width, e.g. portrait at rate 1
			// shows 672 pixels across 840 units and landscape shows 1078 across 1348.
			if (AppManager.IsPortrait())
			{
				_simpleSprite.SetSize((int)(840f * scaleRate), size.y * 1.25f );
				_simpleSprite.SetPixelDimensions ((int)(672f * scaleRate), (int)size.y);
			}
			else
			{
				_simpleSprite.SetSize(1348f, size.y * 1.25f );
				_simpleSprite.SetPixelDimensions (1078, (int)size.y);
			}
			_simpleSprite.SetLowerLeftPixel (0, (int)size.y);

			// The loop index picks the field set, so bgList order must stay sky, far, near.
			switch (i) {
				case 0: bg1 = obj; _bg1Sprite = _simpleSprite; _bg1Tex = _tex; break;
				case 1: bg2 = obj; _bg2Sprite = _simpleSprite; _bg2Tex = _tex; break;
				case 2: bg3 = obj; _bg3Sprite = _simpleSprite; _bg3Tex = _tex; break;
			}

		}
		fixBackground = themeInfo.IsFixBackground;
		fixForground = themeInfo.IsFixForeground;
		// The foreground starts at x 0, with its y scaled by the portrait viewport fraction.
		Bg4Pos = new Vector3(0.0f, -766f * AppConst.PortraitGameViewport, 1);
		bg4posX = 0.0f;
		// Series 1 uses a 256×128 pixel window shown at 192×96; other series take pixels from
		// ForegroundItemSize[0..1] and show three quarters of [2..3] by integer division, e.g. 300
		// becomes 225.
		if (themeInfo.Series ==1 ) {
			bg4 = AppManager.Instantiate(prefabChoKinkei, Bg4Pos, Quaternion.identity, null, true);
			_bg4Sprite = bg4.GetComponent<SimpleSprite>();
			_bg4Sprite.SetSize (192f, 96f);
			_bg4Sprite.SetPixelDimensions (256, 128);
			_bg4Sprite.SetLowerLeftPixel (0, 128);
		} else {
			bg4 = AppManager.Instantiate(prefabChoKinkei, Bg4Pos, Quaternion.identity, null, true);
			_bg4Sprite = bg4.GetComponent<SimpleSprite>();
			_bg4Sprite.SetSize (themeInfo.ForegroundItemSize[2] * 3 / 4, themeInfo.ForegroundItemSize[3] * 3 / 4);
			_bg4Sprite.SetPixelDimensions (themeInfo.ForegroundItemSize [0], themeInfo.ForegroundItemSize [1]);
			_bg4Sprite.SetLowerLeftPixel (0, themeInfo.ForegroundItemSize [1]);
		}

		bg4.layer = 9;
		bgOkay = true;

		bgsetNo = bg;
	}

	#endregion
}
