/*
 * Opens a help dialog that lists every help image the player has already seen. Create picks the
 * portrait or landscape prefab, instantiates it under the current scene object and calls Init.
 * Init adds one texture item per seen entry, stacked downward at a fixed interval.
 */
using UnityEngine;

/// <summary>
/// ヘルプ
/// </summary>
public class HelpDialog : ScaleInDialog {
	
	/// <summary> ヘルプダイアログ 縦用プレハブパス </summary>
	private const string PORTRAIT_PREFAB_PATH = "Prefabs/Config/HelpDialog";
	/// <summary> ヘルプダイアログ 横用プレハブパス </summary>
	private const string LANDSCAPE_PREFAB_PATH = "Prefabs/Config/HelpDialog_Landscape";
		
	/// <summary> アイテムボタンプレハブ </summary>
	[SerializeField] private GameObject _listItemPrefab;
	/// <summary> リストのルートオブジェクト </summary>
	[SerializeField] private GameObject _listRoot;
	/// <summary> ボタンの配置間隔 </summary>
	[SerializeField] private float _itemInterval = 400f; 
	
	/// <summary>
	/// 生成用スタティックメソッド
	/// </summary>
	/// <returns>生成したダイアログのオブジェクト</returns>
	public static HelpDialog Create() {
		string path = ( AppManager.IsPortrait() ) ? PORTRAIT_PREFAB_PATH : LANDSCAPE_PREFAB_PATH;
		GameObject obj = Helper.Instantiate( path, AppManager.CurrentSceneObject, true );
		HelpDialog script = obj.GetComponent<HelpDialog>();
		script.Init();
		return script;
	}
	
    /// <summary>
    /// 初期化
    /// </summary> 
	private void Init() {
		
		int count = 0;
		
		// 見たことのあるヘルプ画像を一覧表示させる
		for( int i=1; i<DataManager.SaveData.IsSawHelp.Length; i++ ) {
			if( DataManager.SaveData.IsSawHelp[i] ) {				
				GameObject obj = Helper.InstantiateWithParent( _listItemPrefab, _listRoot, true );
				UITexture uiTexture = obj.GetComponent<UITexture>(); 
				string path = HelpScreen.GetPath( i );
				Debug.Log( "Load -> " + path );
				uiTexture.mainTexture = Helper.TextureFromByte( path );
				Helper.SetPosY( obj, count * -1 * _itemInterval );
				count++;
			}
		}
	}
}
