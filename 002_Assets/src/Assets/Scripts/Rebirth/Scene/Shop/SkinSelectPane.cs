/*
 * Displays one thumbnail in the skin dialog. Init stores the theme and click callback. For a real
 * theme it shows a clear 2×2 placeholder and queues a load coroutine on a WorkerManager, which
 * Update advances every frame. The coroutine swaps in the loaded thumbnail and sets IsInitialized,
 * which the dialog waits on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SkinSelectPane : MonoBehaviour {

	const string SPRITE_NAME_FORMAT = "btn_GPstageselect{0}";
	public delegate void ClickCallback ( SkinSelectPane pane );

	[SerializeField]
	private int _themeID					= 0;

	private UITexture _texture				= null;
	private ThemeInfo _themeInfo			= null;
	public ThemeInfo Info					{ get { return _themeInfo; } }
	// 表示用コールバック
	private ClickCallback _callback			= null;
	// 初期化が終わったかどうか
	private bool _isInitialized				= false;
	public bool IsInitialized				{ get { return _isInitialized; } }

	private WorkerManager _worker			= new WorkerManager();

	// Use this for initialization
	void Awake () {
		_texture = GetComponent<UITexture>();
	}

	// Update is called once per frame
	void Update () {
		_worker.Update();
	}

	public void InitAsRandom ( ClickCallback callback ) {
		// Passes a null theme, so Init starts no texture load.
		Init( null, callback );
	}

	public void Init ( ThemeInfo info, ClickCallback callback ) {
		_themeInfo = info;
		_callback = callback;

		if ( _themeInfo != null ) {
			_texture.mainTexture = Helper.CreateClearTexture( 2, 2 );
			_worker.AddWorker( WorkerLoadTexture() );
		}
	}

	IEnumerator WorkerLoadTexture (  ) {
		SkinThumbBundleLoader loader = new SkinThumbBundleLoader( _themeInfo );
		while ( loader.IsDone == false ) {
			yield return null;
		}
		// On error the placeholder stays, but the pane is still marked initialized, so the
		// dialog's wait can finish.
		if ( loader.Error != null ) {
			_isInitialized = true;
			yield break;
		}
		_texture.mainTexture = Helper.TextureFromByte( loader.Thumbnail, TextureFormat.ARGB32, false );
		// 初期化終了
		_isInitialized = true;
	}

	public void OnClick_FromNGUI (  ) {
		AudioManager.SeOut( SeDataIndex.SE_CURSOR );

		if ( _callback != null ) {
			_callback( this );
		}
	}
}
