/*
 * Builds a scrollable grid of skin panes and tracks which one is chosen. A random pane comes
 * first, then one pane per showable theme that is usable in grand prix. The root stays hidden
 * while panes are placed, and the coroutine then waits for every pane to finish loading. After
 * that it moves the cursor to the pane matching the last selected skin and scrolls toward it.
 * Clicking a pane moves the cursor and reports its theme through Callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class SkinSelectDialog : ScaleInDialog {

	public delegate void SkinSelectedCallback ( ThemeInfo themeInfo );
	const string PORTRAIT_PREFAB_PATH  = "Prefabs/Grandprix/GrandprixBgchange";
	const string LANDSCAPE_PREFAB_PATH = "Prefabs/Grandprix/GrandprixBgchange_Landscape";

	[SerializeField]
	private GameObject _skinSelectPrefab						= null;
	[SerializeField]
	private GameObject _scrollRoot								= null;
	[SerializeField]
	private UIScrollBar _scrollBar								= null;

	private GameObject _cursor									= null;

	[SerializeField]
	private Vector2 _listHeadPos								= new Vector2();
	[SerializeField]
	private int _columnMax										= 3;
	private List<SkinSelectPane> _paneList						= new List<SkinSelectPane>();
	public SkinSelectedCallback Callback						{ get; set; }

	/// <summary>
	/// 生成
	/// </summary>
	public static SkinSelectDialog Create ( GameObject parent = null ){

		// The prefab is chosen by screen orientation, and the parent defaults to the current scene
		// object.
		string path = AppManager.IsPortrait() ? PORTRAIT_PREFAB_PATH : LANDSCAPE_PREFAB_PATH;
		GameObject obj = Helper.Instantiate( path, parent ?? AppManager.CurrentSceneObject, true );
		SkinSelectDialog dialog = obj.GetComponent<SkinSelectDialog>();
		return dialog;
	}

	// Use this for initialization
	void Awake () {
		base.InitDialog();
		_cursor = Helper.FindChild( gameObject ,"panelSelect");
	}

	IEnumerator Start () {
		_scrollRoot.SetActive(false);
		int targetId = DataManager.SaveData.LastSelectSkin;
		Vector2 topLeft = _listHeadPos;
		int count = 0;
		int columnMax = _columnMax;
		float paneSpace = 212f;
		int focusColumn = 0;
		SkinSelectPane focusPane = null;

		// Here row is the horizontal index and column the vertical one. With columnMax 3, count 4
		// gives row 1 and column 1, so the pane sits at topLeft.x + 212 and topLeft.y - 212.
		int row = count % columnMax;
		int column  = count / columnMax;

		SkinSelectPane pane = Helper.Instantiate<SkinSelectPane>( _skinSelectPrefab, _scrollRoot );
		Helper.SetPos( pane.gameObject, row * paneSpace + topLeft.x, column * -paneSpace + topLeft.y );
		pane.InitAsRandom( PaneClickCallback );
		_paneList.Add( pane );
		// A saved id of 0 focuses the random pane.
		if ( targetId == 0 ) {
			focusPane = pane;
			focusColumn = column;
		}
		++count;

		List<ThemeInfo> candidate = DataManager.GetShowableThemeList();
		foreach( ThemeInfo info in candidate ) {
			if ( info.IsUnusableGrandprix ) {
				continue;
			}

			row = count % columnMax;
			column  = count / columnMax;

			pane = Helper.Instantiate<SkinSelectPane>( _skinSelectPrefab, _scrollRoot );
			Helper.SetPos( pane.gameObject, row * paneSpace + topLeft.x, column * -paneSpace + topLeft.y );
			pane.Init( info, PaneClickCallback );
			_paneList.Add( pane );
			if ( targetId == info.Id ) {
				focusPane = pane;
				focusColumn = column;
			}
			++count;
		}

		_scrollRoot.SetActive( true );

		bool isReady = false;

		// Polls once per frame until every pane reports IsInitialized.
		while ( isReady == false ) {
			isReady = true;
			foreach( SkinSelectPane p in _paneList ) {
				if ( p.IsInitialized == false ) {
					isReady = false;
					break;
				}
			}

			if ( isReady ) {
				break;
			}
			yield return null;
		}

		if ( focusPane != null ) {
			Helper.SetParent( _cursor, focusPane.gameObject );
			Helper.SetPos( _cursor, 0, 0 );
			// column still holds the last pane's vertical index. For example, a last index of 8
			// gives 4, so a focus index of 3 sets the scroll bar to 0.75.
			int columnMaxNum = column - 4;
			float fsFloat = (float)focusColumn / columnMaxNum;
				
			Debug.Log( "focus/max = " + focusColumn + "/"+columnMaxNum + " = " + fsFloat );
			_scrollBar.value = fsFloat;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// For the random pane, Info is null, so Callback receives null.
	/// </summary>
	void PaneClickCallback ( SkinSelectPane pane ) {
		Helper.SetParent( _cursor, pane.gameObject );
		Helper.SetPos( _cursor, 0, 0 );

		if ( Callback != null ) {
			Callback( pane.Info );
		}
	}

	// NGUI
	public void OnSkinChangeClick_FromNGUI () {
		// Closing does not call Callback, because each click has already reported its choice.
		AudioManager.SeOut( SeDataIndex.SE_KETTEI );
		Close();
	}
}
