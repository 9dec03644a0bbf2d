/*
 * Sets the orthographic size of the camera on this object so the game resolution fits the screen,
 * choosing an ExpandMode by orientation. Resize runs once in Start, and again every frame when
 * _autoUpdate is set, but the size is recomputed only when the app or screen aspect ratio has
 * changed.
 */
using UnityEngine;
using MAI2;

public class CameraManager : MonoBehaviour
{
	#region 列挙型
	public enum ExpandMode
	{
		WidthBase = 0,	// 横を元に拡張
		HeightBase,		// 縦を元に拡張
		FixScale		// 強制固定
	}
	#endregion
	
	#region 変数
	/// <summary>
	/// Caches the last ratios seen; both start at 0, so the first call with nonzero ratios computes
	/// a size.
	/// </summary>
	float _appAspectRatio;					// アプリ解像度比
	float _deviceAspectRatio;				// 端末解像度比
	
	[SerializeField]
	bool _autoUpdate = false;				// 自動調整フラグ
	[SerializeField]
	ExpandMode _landscape;					// 10 : 9
	[SerializeField]
	ExpandMode _portrait = ExpandMode.HeightBase;	// 9 : 10
	ExpandMode _expandMode = ExpandMode.HeightBase;
	#endregion

	#region プロパティ
	int DefaultCameraSize { get; set; }
	Camera SceneCamera { get; set; }
	float OrthographicSize { get; set; }	// カメラ視野の垂直半径
	float ScaleRate { get; set; }			// 拡大倍率
	#endregion

	#region システムメソッド(MonoBehaviourからオーバーライド)
	// 初期化
	void Awake()
	{
		SceneCamera = gameObject.GetComponent<Camera>();	// シーン表示用カメラ取得
	}

	// Use this for initialization
	void Start ()
	{
		// Resize reads the orientation again, so later orientation changes are picked up on each
		// resize.
		_expandMode = ( AppManager.IsPortrait() ? _portrait : _landscape );
		
		ScaleRate = 1;
		
		Resize();
		
		CommonMenu.SyncUICamera();
	}

	// Update is called once per frame
	void Update ()
	{
		if( _autoUpdate )
		{
			Resize();
		}
	}
	#endregion

	// シーン表示用カメラのサイズを計算
	float CalculateCameraSize()
	{
		float defaultCameraSize = SceneCamera.orthographicSize;
		
		float appRatio = ( float )AppManager.GameHeight / ( float )AppManager.GameWidth;
		float deviceRatio = ( float )UnityEngine.Screen.height / ( float )UnityEngine.Screen.width;
		
		// 解像度比に変更がなければ処理しない
		if( ( _appAspectRatio == appRatio ) && ( _deviceAspectRatio == deviceRatio ) )
		{
			// Unchanged ratios keep the camera's current size.
			return defaultCameraSize;
		}
		else
		{
			_appAspectRatio = appRatio;
			_deviceAspectRatio = deviceRatio;
		}
		
		switch( _expandMode )
		{
			case ExpandMode.HeightBase:
				ScaleRate = 1f;
				// Uses half the game height, since orthographicSize is half the visible height.
				defaultCameraSize = ( AppManager.GameHeight / 2 ) * ScaleRate;
				break;
			case ExpandMode.WidthBase:
				// Example: a 1080×1200 game gives appRatio 1.111 and a 1920×1080 screen gives
				// 0.5625, so ScaleRate is about 0.506 and the size about 303.75, which shows 1080
				// world units across.
				ScaleRate = deviceRatio / appRatio;
				defaultCameraSize = ( AppManager.GameHeight / 2 ) * ScaleRate;
				break;
			case ExpandMode.FixScale:
				ScaleRate = defaultCameraSize / ( AppManager.GameHeight / 2 );
				break;
		}
		
		Debug.Log ( "Calculate camera size. size: " + defaultCameraSize + ", scale: " + ScaleRate );
		
		return defaultCameraSize;
	}

	// シーン表示用カメラのリサイズを行う
	public void Resize()
	{
		_expandMode = ( AppManager.IsPortrait() ? _portrait : _landscape );
		
		// 固定スケールモード以外でリサイズ
		if( _expandMode != ExpandMode.FixScale )
		{
			// In FixScale mode the camera's existing size is left as it is.
			OrthographicSize = CalculateCameraSize();
			
			SceneCamera.orthographicSize = OrthographicSize;
		}
	}
}
