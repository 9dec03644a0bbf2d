using UnityEngine;

/// <summary>
/// 各メニュー画面のカメラを管理するコンポーネントです。
/// 画面の縦横比がアプリ基準(960x640)の縦横比以上の場合、
/// カメラの orthographicSize を (320f / AppAspectRatio) * (画面縦 / 画面横) とします。
/// それ以外の場合は基本値 320 を使用します。
/// </summary>
public class MenuCameraManager : MonoBehaviour
{
	/// <value> アプリ画面横幅 </value>
	const int		AppScreenWidth		= 960;
	/// <value> アプリ画面縦幅 </value>
	const int		AppScreenHeight		= 640;
	/// <value> アプリ画面アスペクト比 </value>
	const float		AppAspectRatio		= (float)AppScreenHeight / (float)AppScreenWidth;
	
	/// <value> カメラサイズ基本値 </value>
	const int		DefaultCameraSize	= 320;
	
	private Camera	MenuCamera			{ get; set; }	
	
	private float	OrthographicSize	{ get; set; }

	private void Awake ()
	{	
		MenuCamera = this.gameObject.GetComponent<Camera>();
		
		OrthographicSize = CalculateCameraSize();
	}

	private void Start ()
	{
		//カメラの調整
		MenuCamera.orthographicSize = OrthographicSize;
		
		//UICameraへの追随(Orthographicサイズの同期後に処理すること)
		CommonMenuBg.SyncUICamera();
	}
	
	private float CalculateCameraSize()
	{	
		float aspectRatio = (float)Screen.height / (float)Screen.width;
		
		//カメラサイズ
		float cameraSize = DefaultCameraSize;
		
		if ( aspectRatio >= AppAspectRatio )
		{
			cameraSize = aspectRatio * (DefaultCameraSize / AppAspectRatio);
		}
		
		return cameraSize;
	}
}
