/*
 * Fetches text from a URL asynchronously and passes the outcome to a callback. Load creates a
 * hidden GameObject for each request under one shared hidden workspace object, attaches a
 * WebTextLoader to it and starts a coroutine. The coroutine polls the WWW request each frame until
 * it finishes or 10 seconds pass. It then packs the text or the error into a LoadResponse, invokes
 * the callback and destroys its own GameObject, so each loader serves a single request.
 */
using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
///  テキストデータの読み込みを行う
/// </summary>
public class WebTextLoader : MonoBehaviour {

	static private float _connectionTimeOut = 10.0f;		// 通信のタイムアウト
	
	static private GameObject _loaderWorkspace;				// 作業場オブジェクト
	
	// コールバック
	public delegate void LoadFinishCallback( LoadResponse res );
	
	
	// レスポンス
	public class LoadResponse {
		
		public enum Result : int {
			
			None = 0,
			Success,				// 成功
			Error,					// 失敗
		}
		
		public Result	result = Result.None;
		public string	response = string.Empty;
	}
	
	
	// 作業場オブジェクト
	static private GameObject LoaderWorkspace {
		
		get {
			
			if( _loaderWorkspace == null ) {
				
				// The workspace is first looked up by name, so an existing object with that name
				// is reused and a new one is created only when none is found.
				_loaderWorkspace = GameObject.Find( "__LoaderWorkspace" );
				if( _loaderWorkspace == null ) {
					
					_loaderWorkspace = new GameObject( "__LoaderWorkspace" );
					_loaderWorkspace.hideFlags = HideFlags.HideAndDontSave;
				}
			}
			
			return _loaderWorkspace;
		}
	}

	private string TargetURL {
			get;
			set;
	}


	private LoadFinishCallback Callback {
			get;
			set;
	}


	private bool IsConnection {
			get;
			set;
	}


	/// <summary>
	/// ロードを開始
	/// </summary>
	public static void Load(string url, LoadFinishCallback callback) {
		
		GameObject result = new GameObject( "Loader_" + url );
		WebTextLoader loader = result.AddComponent<WebTextLoader>();
		result.transform.parent = LoaderWorkspace.transform;
		// The loader is hidden from the hierarchy and not saved with the scene, and it is grouped
		// under the shared workspace.
		result.hideFlags = HideFlags.HideAndDontSave;
		
		loader.StartConnection( url, callback );
	}
	
	
	/// <summary>
	/// ロードを開始
	/// </summary>
	void StartConnection(string url, LoadFinishCallback callback) {
		
		this.TargetURL = url;
		this.Callback = callback;
		
		this.IsConnection = true;
		LoadingCallback c = LoadTextFromWeb;
		this.StartCoroutine( c() );
	}


	// 非同期でのロード
	IEnumerator LoadTextFromWeb()
	{
		WWW www = new WWW( this.TargetURL );
		
		// タイムアウトのため時間計測開始
		float timeBase = Time.time;
		
		// 通信完了を待つ
		while( www.isDone == false ) {
			
			// タイムアウトチェック
			if( this.IsConnectionTimeOut( timeBase ) ) {
				// Breaking out on timeout leaves isDone false, so the result check below takes the
				// Error branch.
				break;
			}
			
			yield return null;
		}
		this.IsConnection = false;
		
		// ロードの結果をコールバックにリターン
		LoadResponse res = new LoadResponse();
		if( ( www.error == null ) && ( www.isDone == true ) ) {
			
			res.result = LoadResponse.Result.Success;
			res.response = www.text;
		}
		else {
			
			res.result = LoadResponse.Result.Error;
			res.response = www.error;
			
			Debug.LogError( "ERROR - WebTextLoader.LoadText: " + www.error );
		}
		
		if( Callback != null ) {
			Callback( res );
		}
		
		GameObject.Destroy( this.gameObject );
	}


	/// <summary>
	/// ロードを開始
	/// </summary>
	IEnumerator LoadTextFromLocal()
	{
		// The file is read synchronously before the first yield. A null or empty result is
		// reported as Error with an empty response.
		string res = System.IO.File.ReadAllText( this.TargetURL );
		this.IsConnection = false;
		
		// ロードの結果をコールバックにリターン
		LoadResponse ret = new LoadResponse();
		if( string.IsNullOrEmpty( res ) ) {
			
			ret.result = LoadResponse.Result.Error;
			ret.response = string.Empty;
			
			Debug.LogError( "ERROR - WebTextLoader.LoadText: Url -> " + this.TargetURL );
		}
		else {
			
			ret.result = LoadResponse.Result.Success;
			ret.response = res;
		}
		
		if( Callback != null ) {
			Callback( ret );
		}
		
		GameObject.Destroy( this.gameObject );
		yield break;
	}
	
	
	/// <summary>
	/// 通信タイムアウト判定
	/// </summary>
	bool IsConnectionTimeOut( float timeBase ) {
		
		// Returns true once more than 10 seconds have passed; a request started at Time.time 3.0
		// times out when Time.time exceeds 13.0.
		return ( timeBase + _connectionTimeOut ) < Time.time ? true : false;
	}
	
	// コルーチン
	private delegate IEnumerator LoadingCallback();
}
