/*
 * A dialog that shows a screenshot scaled to a fixed height. Create instantiates the prefab, sets
 * the image and makes the tutorial check run once the dialog finishes closing. The share buttons
 * only play a sound.
 */
using UnityEngine;

public class StageOpenSns : ScaleInDialog {

	const string SELF_PREFAB_PATH					= "Prefabs/TourMap/StageOpenSns";

	[SerializeField]
	private float _screenShotHeight					= 720f;
	[SerializeField]
	private UITexture _screenShot					= null;

	public static StageOpenSns Create ( Texture2D screenShot ) {

		StageOpenSns obj = Helper.Instantiate<StageOpenSns>( SELF_PREFAB_PATH,AppManager.CurrentSceneObject );
		obj.SetScreenShot( screenShot );
		obj._closeFinishAction = CheckFirstOpen;

		return obj;
	}

	public void SetScreenShot ( Texture2D screenShot ) {
		// Keeps the aspect ratio. For example, a 1280×960 shot with a height of 720 gives a rate
		// of 0.75 and a size of 960×720. The int casts truncate any fraction.
		float rate = _screenShotHeight / screenShot.height;
		float width = rate * screenShot.width;
		float height = rate * screenShot.height;
		_screenShot.mainTexture = screenShot;
		_screenShot.width = (int)width;
		_screenShot.height = (int)height;
	}

	/// <summary>
	/// 初回開放されていたら、チュートリアルを表示する
	/// </summary>
	static void CheckFirstOpen () {
		TutorialDialog.CheckAndPopDialog( TutorialID.DX2Unlock );
	}

	public void OnTwitterClick_FromNGUI ( ) {
		AudioManager.SeOut( SeDataIndex.SE_KETTEI );
	}
	
	public void OnLineClick_FromNGUI ( ) {
		AudioManager.SeOut( SeDataIndex.SE_KETTEI );
	}
}
