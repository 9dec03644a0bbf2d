/*
 * Static Unity helpers for finding descendants by name, cloning prefabs and reparenting them,
 * building, resizing and capturing textures, and setting single transform values. The path-based
 * Instantiate overloads load through Resources.Load and then hand off to the object-based
 * overloads and SetParent, so reparenting works the same whichever way an object is created.
 * Screen capture is split in two: CaptureScreen allocates the texture at once and starts a
 * coroutine on a caller-supplied MonoBehaviour, and that coroutine fills the pixels after the
 * frame has rendered. The class holds no mutable state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 共通ヘルパー.
/// </summary>
public class Helper : MonoBehaviour {

	/// <summary>
	/// StreamingAssets用のパス.
	/// </summary>
	public static readonly string StreamingAssetsPath = "jar:file://" + Application.dataPath + "!/assets/";

	/// <summary>
	/// 子オブジェクトを再帰的に検索.
	/// </summary>
	/// <returns>The child.</returns>
	/// <param name="obj">Object.</param>
	/// <param name="name">Name.</param>
	/// <param name="recursive">If set to <c>true</c> recursive.</param>
	public static GameObject FindChild( GameObject obj, string name, bool recursive = true ) {
		
		// Transform.Find checks the direct child of that name (or a slash-separated path) first,
		// so a match at this level wins over any deeper one.
		Transform trans = obj.transform.Find( name );
		if( trans != null ) {
			return trans.gameObject;
		}
		
		// Depth-first: children in index order, each subtree searched fully before the next
		// sibling, so with duplicate names the first in that order is returned; with recursive
		// false only the Find above is tried.
		if( recursive ) {
			int count = obj.transform.childCount;
			for( int i = 0; i < count; i++ ) {
				
				GameObject child = obj.transform.GetChild( i ).gameObject;
				GameObject found = FindChild( child, name, recursive );
				if( found != null ) {
					return found;
				}
			}
		}
		
		// Null means no match at any depth searched; callers must check.
		return null;
	}
	
	
	/// <summary>
	/// 子オブジェクトの指定コンポーネントを再帰的に検索.
	/// </summary>
	/// <returns>The child.</returns>
	/// <param name="obj">Object.</param>
	/// <param name="name">Name.</param>
	/// <param name="recursive">If set to <c>true</c> recursive.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static T FindChildComponent<T>( GameObject obj, string name, bool recursive = true ) where T : Component {
		
		// Returns null both when no object has the name and when the found object carries no T.
		GameObject rst = FindChild( obj, name, recursive );
		
		if( rst != null ) {
			return rst.GetComponent<T>();
		}
		
		return null;
	}

	
	/// <summary>
	/// オブジェクトを生成.
	/// </summary>
	/// <returns>生成したインスタンス</returns>
	/// <param name="original">生成対象.</param>
	public static GameObject Instantiate( GameObject original ) {
		
		// The clone keeps the original's transform values and is placed at the scene root.
		GameObject go = GameObject.Instantiate( original ) as GameObject;
		
		return go;
	}
	

	/// <summary>
	/// オブジェクトを生成し指定コンポーネントを返す.
	/// </summary>
	/// <returns>生成したインスタンスの指定コンポーネント.</returns>
	/// <param name="original">生成対象.</param>
	/// <param name="parent">ヒエラルキの親オブジェクト.</param>
	/// <typeparam name="T">取得コンポーネント.</typeparam>
	public static T Instantiate <T> ( GameObject original, GameObject parent = null ) where T : Component {
		
		// This overload always passes the default isParentBase of true to SetParent, so the
		// clone's local transform values are kept under the parent.
		GameObject go = GameObject.Instantiate( original ) as GameObject;
		
		if( go == null ) {
			return null;
		}
		
		if( parent != null ) {
			SetParent( go, parent );
		}
		
		// If the clone has no T, null is returned but the clone stays in the scene.
		return go.GetComponent<T>();
	}


	/// <summary>
	/// プレハブパスを指定してオブジェクトを生成
	/// </summary>
	/// <returns>生成したインスタンス.</returns>
	/// <param name="prefabPath">プレハブのパス.</param>
	/// <param name="parent">親オブジェクト.</param>
	public static GameObject Instantiate( string prefabPath, GameObject parent = null, bool isParentBase = true ) {

		// The path is relative to a Resources folder with no prefix added, unlike LoadPrefab; the
		// as cast yields null for a missing asset or one that is not a GameObject.
		GameObject original = Resources.Load( prefabPath ) as GameObject;
		
		if( original == null ) {
			return null;
		}
		
		GameObject go = Helper.Instantiate( original );
		
		if( parent != null ) {
			Helper.SetParent( go, parent, isParentBase );
		}
		
		return go;
	}


	/// <summary>
	/// プレハブパスを指定してオブジェクトを生成し指定コンポーネントを返す
	/// </summary>
	/// <returns>生成したインスタンスの指定コンポーネント.</returns>
	/// <param name="prefabPath">Prefab path.</param>
	/// <param name="parent">Parent.</param>
	/// <param name="isParentBase">If set to <c>true</c> is parent base.</param>
	/// <typeparam name="T">取得コンポーネント.</typeparam>
	public static T Instantiate <T> ( string prefabPath, GameObject parent = null, bool isParentBase = true ) where T : Component {
		
		GameObject original = Resources.Load( prefabPath ) as GameObject;
		
		if( original == null ) {
			return null;
		}
		
		// Cloned without a parent here and parented below so that isParentBase is honoured.
		T res = Instantiate<T>( original );
		
		if( parent != null ) {
			Helper.SetParent( res.gameObject, parent, isParentBase );
		}
		
		return res;
	}
	
	
	/// <summary>
	/// オブジェクトを生成し、親オブジェクトを指定.
	/// </summary>
	/// <returns>生成したインスタンス.</returns>
	/// <param name="original">生成対象.</param>
	/// <param name="parent">親オブジェクト.</param>
	public static GameObject InstantiateWithParent( GameObject original, GameObject parent, bool isParentBase = true ) {
		
		// parent is required here, since SetParent reads parent.transform.
		GameObject go = GameObject.Instantiate( original ) as GameObject;
		
		SetParent( go, parent, isParentBase );
		
		return go;
	}
	
	
	/// <summary>
	/// 親オブジェクトを指定.
	/// </summary>
	/// <param name="target">対象オブジェクト.</param>
	/// <param name="parent">親オブジェクト.</param>
	/// <param name="isParentBase">親の情報を引き継ぐかどうか.</param>
	public static void SetParent( GameObject target, GameObject parent, bool isParentBase = true ) {
		
		// Local values are captured first because assigning transform.parent keeps the world pose,
		// which changes the local values under a moved, rotated or scaled parent.
		Vector3 pos = target.transform.localPosition;
		Vector3 scale = target.transform.localScale;
		Quaternion rot = target.transform.localRotation;
		
		GameObject temp = parent;
		target.transform.parent = temp.transform;
		
		// With isParentBase true the old local values are restored relative to the new parent:
		// localPosition (1,0,0) under a parent at (10,0,0) ends at world (11,0,0). With false the
		// object keeps its world pose.
		if( isParentBase ) {
			target.transform.localPosition = pos;
			target.transform.localScale = scale;
			target.transform.localRotation = rot;
		}
	}
	
	
	/// <summary>
	/// オブジェクトを生成し、親オブジェクトを指定.
	/// </summary>
	/// <returns>生成したインスタンス.</returns>
	/// <param name="original">生成対象.</param>
	/// <param name="position">生成位置.</param>
	/// <param name="rotation">回転情報.</param>
	/// <param name="parent">親オブジェクト.</param>
	public static GameObject InstantiateWithParent( GameObject original, Vector3 position, Quaternion rotation, GameObject parent, bool isParentBase = true ) {
		
		// The clone starts with no parent, so position and rotation are world values; SetParent
		// with isParentBase true then reapplies them as local values, so position (1,0,0) under a
		// parent at (5,0,0) ends at world (6,0,0).
		GameObject go = GameObject.Instantiate( original, position, rotation ) as GameObject;
		
		SetParent( go, parent, isParentBase );
		
		return go;
	}
	
	
	/// <summary>
	/// プレハブパスを指定してオブジェクトを生成し、親オブジェクトを指定
	/// </summary>
	/// <returns>生成したインスタンス.</returns>
	/// <param name="prefabPath">プレハブ.</param>
	/// <param name="parent">親オブジェクト.</param>
	public static GameObject InstantiateWithParent( string prefabPath, GameObject parent, bool isParentBase = true ) {
		
		// Null if the prefab cannot be loaded; otherwise identical to the object overload.
		GameObject original = Resources.Load( prefabPath ) as GameObject;
		
		if( original == null ) {
			return null;
		}
		
		return InstantiateWithParent( original, parent, isParentBase );
	}
	
	
	/// <summary>
	/// 自身を含めた全ての子オブジェクトのレイヤを変更.
	/// </summary>
	/// <param name="root">対象オブジェクト.</param>
	/// <param name="layer">レイヤ.</param>
	public static void ChangeLayerRecursively( GameObject root, int layer ) {

		// Children are processed before the root, so every descendant at any depth gets the layer
		// and the root is set last.
		int count = root.transform.childCount;
		for( int i = 0; i < count; i++ ) {
			
			GameObject child = root.transform.GetChild( i ).gameObject;
			ChangeLayerRecursively( child, layer );
		}
		
		root.layer = layer;
	}


	/// <summary>
	/// Texture2Dを生成.
	/// LoadImage失敗でnullが返るのでFilterModeの変更とcontamination,modifyは注意.
	/// </summary>
	/// <returns>The from byte.</returns>
	/// <param name="source">Source.</param>
	/// <param name="format">Format.</param>
	/// <param name="mipmap">If set to <c>true</c> mipmap.</param>
	public static Texture2D TextureFromByte( TextAsset source, TextureFormat format = TextureFormat.ARGB32, bool mipmap = false ) {
		
		// 最初にプロパティを適当に埋めてしまう.
		Texture2D texture = new Texture2D( 2, 2, format, mipmap );
		
		// 失敗したらnull.
		if( source == null || texture.LoadImage( source.bytes ) == false ) {
			// Logged for both a null asset and bytes LoadImage cannot decode; LoadImage also
			// replaces the 2x2 placeholder size on success.
			Debug.LogError( "ERROR Helper.TextureFromByte() : LoadImage failed." );
			return null;
		}
		
		return texture;
	}


	/// <summary>
	/// Resources上のリソースパスを指定してTexture2Dを生成.
	/// </summary>
	/// <returns>The from byte.</returns>
	/// <param name="resourcePath">Resource path.</param>
	public static Texture2D TextureFromByte( string resourcePath ) {
		
		// The asset must be a TextAsset holding raw image bytes; a missing path or another asset
		// type gives null, which the other overload logs as a failure.
		TextAsset ta = Resources.Load( resourcePath ) as TextAsset;
		return Helper.TextureFromByte( ta );
	}
	
	
	/// <summary>
	/// 破棄.
	/// </summary>
	/// <param name="bhv">MonoBehavior.</param>
	public static void DestroyImmediate( MonoBehaviour bhv ) {

		if( bhv != null ) {
			// Destroys the whole GameObject carrying the behaviour, not just the component, and
			// does so immediately rather than at frame end.
			GameObject.DestroyImmediate( bhv.gameObject );
		}
	}
	


    /// <summary>
    /// プレハブをロードする.
    /// </summary>
    /// <returns>The prefab.</returns>
    /// <param name="prefabPath">Prefab path.</param>
    public static GameObject LoadPrefab( string prefabPath, string prefabRoot = "Prefabs/" ) {

        // Joined by plain concatenation, so prefabRoot needs its trailing slash: "Enemy" loads
        // "Prefabs/Enemy". Null if nothing loads as a GameObject.
        GameObject prefab = Resources.Load( prefabRoot + prefabPath) as GameObject;
        return prefab;
    }


    /// <summary>
    /// 現在のビューポートをキャプチャー（MonoBehaviourが必要）
    /// StartCoroutineで回る
    /// </summary>
    /// <param name="worker">Worker.</param>
    /// <param name="texture">Texture.</param>
    public static void CaptureScreen( MonoBehaviour worker, out Texture2D texture ) {

        // The rect is in screen fractions, so (0,0,1,1) captures the whole screen.
        Helper.CaptureScreen( worker, out texture, new Rect( 0, 0, 1, 1) );
    }


    /// <summary>
    /// The texture is handed back at once but empty; its pixels are written after the current frame
    /// renders, by a coroutine running on worker. A null worker yields a null texture and no
    /// capture.
    /// </summary>
    public static void CaptureScreen( MonoBehaviour worker, out Texture2D texture, Rect captureViewport ) {
        
        if( worker == null ) {
            texture = null;
            return;
        }
        
        // Size comes from the rect fractions, truncated: a 1920-wide screen with xMin 0 and xMax
        // 0.5 gives 960.
        int width  = (int)( Screen.width  * ( captureViewport.xMax - captureViewport.xMin ) );
        int height = (int)( Screen.height * ( captureViewport.yMax - captureViewport.yMin ) );
        
        texture = new Texture2D( width, height, TextureFormat.RGB24, false );
        
        worker.StartCoroutine( CaptureScreenCoroutine( texture, captureViewport ) );
    }
    
    
    private static IEnumerator CaptureScreenCoroutine( Texture2D texture, Rect captureViewport ) {

        // ReadPixels reads the current render target, so this waits until the frame has finished
        // rendering.
        yield return new WaitForEndOfFrame();
        
        int width  = (int)( Screen.width  * ( captureViewport.xMax - captureViewport.xMin ) );
        int height = (int)( Screen.height * ( captureViewport.yMax - captureViewport.yMin ) );
        int left   = (int)( Screen.width  * ( captureViewport.xMin ) );
        // yMax is flipped because the rect counts y from the top of the screen while ReadPixels
        // counts from the bottom: yMin 0 and yMax 0.5 on a 1080-high screen give bottom 540, the
        // upper half.
        int bottom = (int)( Screen.height * (1.0f - captureViewport.yMax ) );
        
        texture.ReadPixels( new Rect( left, bottom, width, height ), 0, 0 );
        // Apply uploads the read pixels to the GPU so the texture can be drawn.
        texture.Apply();
    }


	/// <summary>
	/// 透明テクスチャを作成.
	/// </summary>
	public static Texture2D CreateClearTexture( int width = 2, int height = 2 ) {

		TextureFormat format = TextureFormat.ARGB32;
		// White with zero alpha.
		Color color = new Color( 1.0f, 1.0f, 1.0f, 0.0f );
		
		Texture2D tex = new Texture2D( width, height, format, false );
		// Each pixel is set on the CPU side, then uploaded once by Apply.
		for( int i = 0; i < width; i++ ) {
			for( int j = 0; j < height; j++ ) {
				tex.SetPixel( i, j, color );
			}
		}
		tex.Apply();
		
		return tex;
	}
	
	
	/// <summary>
	/// テクスチャをリサイズ.
	/// </summary>
	/// <returns>リサイズしたテクスチャ.</returns>
	/// <param name="tex">対象テクスチャ.</param>
	/// <param name="width">リサイズ後の幅.</param>
	/// <param name="height">リサイズ後の高さ.</param>
	/// <param name="algo">アルゴリズム.</param>
	public static Texture2D ResizeTexture( Texture2D tex, int width, int height, int algo = 1 ) {
		
		TextureFormat format = TextureFormat.ARGB32;
		
		Texture2D dst = new Texture2D( width, height, format, false );
		// All reads come from a clone of tex, so tex itself is left unmodified.
		Texture2D src = GameObject.Instantiate( tex, Vector3.zero, Quaternion.identity ) as Texture2D;

		// bilinear補間
		if( algo == 1 ) {
			
			Color c1, c2, c3, c4;
			c1 = new Color();
			c2 = new Color();
			c3 = new Color();
			c4 = new Color();
			
			float du = 0.0f, dv = 0.0f;
			float w = 0.0f, h = 0.0f;
			
			// Maps a destination pixel to source coordinates: shrinking 100 wide to 50 gives 2.0,
			// so destination x 3 samples near source x 6.
			float x_ratio = (float)src.width / width;
			float y_ratio = (float)src.height / height;
			
			float r, g, b;
			
			r = g = b = 0.0f;
			
			// These initial weights are overwritten for every pixel.
			float _kw  = 1.0f - du,
			_kh  = 1.0f - dv,
			_kw1 = du,
			_kh1 = dv;
			
			int intRow, intCol;
			intRow = intCol = 0;
			
			int intRow1, intCol1;
			intRow1 = intCol1 = 0;
			
			for( int i = 0; i < width; i++ ) {
				for( int j = 0; j < height; j++ ) {
					
					// 元となる小数を算出
					intRow    = (int)Mathf.Floor( i * x_ratio );
					// Despite the names, intRow holds the x index and intCol the y index.
					intCol    = (int)Mathf.Floor( j * y_ratio );
					
					intRow1   = intRow + 1;
					// At the right or top edge the neighbour repeats the edge pixel, so no read
					// goes past the source bounds.
					if( intRow1 >= src.width )  intRow1 = intRow;
					
					intCol1   = intCol + 1;
					if( intCol1 >= src.height ) intCol1 = intCol;
					
					// Fractional offsets become weights: with ratio 1.5, i 3 maps to 4.5, so
					// intRow is 4, du 0.5, and x 4 and x 5 weigh equally.
					du = i * x_ratio - intRow;
					dv = j * y_ratio - intCol;
					_kw  = 1.0f - du;
					_kh  = 1.0f - dv;
					_kw1 = du;
					_kh1 = dv;
					
					//--4点を合算
					c1 = src.GetPixel( intRow,  intCol );
					// The four samples are the corners (x,y), (x+1,y), (x,y+1) and (x+1,y+1).
					c2 = src.GetPixel( intRow1, intCol );
					c3 = src.GetPixel( intRow,  intCol1 );
					c4 = src.GetPixel( intRow1, intCol1 );
					
					//--青
					w = _kw  * c1.b + _kw1 * c2.b;
					h = _kw  * c3.b + _kw1 * c4.b;
					// Blend along x in both rows, then along y: du 0.25, dv 0.5, c1.b 0 and the
					// others 1 give w 0.25, h 1, b 0.625.
					b = _kh  * w    + _kh1 * h;

					//--緑
					w = _kw  * c1.g + _kw1 * c2.g;
					h = _kw  * c3.g + _kw1 * c4.g;
					g = _kh  * w    + _kh1 * h;
					
					//--赤
					w = _kw  * c1.r + _kw1 * c2.r;
					h = _kw  * c3.r + _kw1 * c4.r;
					r = _kh  * w    + _kh1 * h;

					// Alpha uses the same two-step blend written inline.
					Color color = new Color( r, g, b, _kh * ( _kw * c1.a + _kw1 * c2.a ) + _kh1 * ( _kw * c3.a + _kw1 * c4.a ) );
					dst.SetPixel( i, j, color );
				}
			}

			dst.Apply();
		}
		else {
			// Any algo other than 1 returns dst with no pixels written.
			Debug.Log( "not implemented" );
		}
		
		return dst;
	}
	
	
	/// <summary>
	/// 数字文字列を数えあげ文字列にして返す.
	/// </summary>
	/// <returns>The number suffix.</returns>
	/// <param name="number">Number.</param>
	public static string AsNumberSuffix( int number ) {
		
		// mod100 is the tens digit, so 11 to 13 and 111 to 113 get "th", while 21 gives "st" and
		// 23 "rd". C# remainders keep the sign, so -1 gives mod10 -1 and "th". Only the suffix is
		// returned.
		int mod10 = number % 10;
		int mod100 = number % 100 / 10;
		
		string res = "th";
		if( mod100 == 1 )       res = "th";
		else if( mod10 == 1 )   res = "st";
		else if( mod10 == 2 )   res = "nd";
		else if( mod10 == 3 )   res = "rd";
		
		return res;
	}
	
	
	/// <summary>
	/// 絶対座標セット.
	/// </summary>
	public static void SetPos( GameObject obj, float x, float y, float z ) {
		
		// Writes localPosition, relative to the parent; it equals the world position only for an
		// object without a parent.
		Vector3 pos = obj.transform.localPosition;
		pos.x = x;
		pos.y = y;
		pos.z = z;
		
		obj.transform.localPosition = pos;
	}
	
	/// <summary>
	/// z is left unchanged.
	/// </summary>
	public static void SetPos( GameObject obj, float x, float y ) {
		
		Vector3 p = obj.transform.localPosition;
		p.x = x;
		p.y = y;

		obj.transform.localPosition = p;
	}
	
	public static void SetPos( GameObject obj, Vector3 value ) {
		
		Vector3 pos = obj.transform.localPosition;
		pos.x = value.x;
		pos.y = value.y;
		pos.z = value.z;
		
		obj.transform.localPosition = pos;
	}
	
	/// <summary>
	/// z is left unchanged.
	/// </summary>
	public static void SetPos( GameObject obj, Vector2 value ) {
		
		Vector3 pos = obj.transform.localPosition;
		pos.x = value.x;
		pos.y = value.y;
		
		obj.transform.localPosition = pos;
	}
	
	public static void SetPosX( GameObject obj, float value ) {
		
		Vector3 pos = obj.transform.localPosition;
		pos.x = value;
		obj.transform.localPosition = pos;
	}
	
	public static void SetPosY( GameObject obj, float value ) {
		
		Vector3 pos = obj.transform.localPosition;
		pos.y = value;
		obj.transform.localPosition = pos;
	}
	
	public static void SetPosZ( GameObject obj, float value ) {
		
		Vector3 pos = obj.transform.localPosition;
		pos.z = value;
		obj.transform.localPosition = pos;
	}
	
	/// <summary>
	/// The offset is added in the parent's space.
	/// </summary>
	public static void AddPosX( GameObject obj, float value ) {
		
		Vector3 pos = obj.transform.localPosition;
		pos.x += value;
		obj.transform.localPosition = pos;
	}
	
	public static void AddPosY( GameObject obj, float value ) {
		
		Vector3 pos = obj.transform.localPosition;
		pos.y += value;
		obj.transform.localPosition = pos;
	}
	
	public static void AddPosZ( GameObject obj, float value ) {
		
		Vector3 pos = obj.transform.localPosition;
		pos.z += value;
		obj.transform.localPosition = pos;
	}
	
	/// <summary>
	/// Sets localScale; the visible size also depends on the scale of every parent.
	/// </summary>
	public static void SetScale( GameObject obj, float x, float y, float z ) {
		
		Vector3 s = obj.transform.localScale;
		s.x = x;
		s.y = y;
		s.z = z;
		obj.transform.localScale = s;
	}
	
	/// <summary>
	/// z is left unchanged.
	/// </summary>
	public static void SetScale( GameObject obj, float x, float y ) {
		
		Vector3 s = obj.transform.localScale;
		s.x = x;
		s.y = y;
		obj.transform.localScale = s;
	}
	
	public static void SetScale( GameObject obj, Vector3 value ) {
		
		Vector3 s = obj.transform.localScale;
		s.x = value.x;
		s.y = value.y;
		s.z = value.z;
		obj.transform.localScale = s;
	}
	
	public static void SetScale( GameObject obj, Vector2 value ) {
		
		Vector3 s = obj.transform.localScale;
		s.x = value.x;
		s.y = value.y;
		obj.transform.localScale = s;
	}
	
	public static void SetScaleX( GameObject obj, float value ) {
		
		Vector3 s = obj.transform.localScale;
		s.x = value;
		obj.transform.localScale = s;
	}
	
	public static void SetScaleY( GameObject obj, float value ) {
		
		Vector3 s = obj.transform.localScale;
		s.y = value;
		obj.transform.localScale = s;
	}
	
	public static void SetScaleZ( GameObject obj, float value ) {
		
		Vector3 s = obj.transform.localScale;
		s.z = value;
		obj.transform.localScale = s;
	}
	
	/// <summary>
	/// The other two axes are read back as Unity derives them from the current rotation, which may
	/// be an equivalent set of angles rather than values last assigned.
	/// </summary>
	public static void SetRotX( GameObject obj, float value ) {
		
		Vector3 euler = obj.transform.localEulerAngles;
		euler.x = value;
		obj.transform.localEulerAngles = euler;
	}
	
	public static void SetRotY( GameObject obj, float value ) {

		Vector3 euler = obj.transform.localEulerAngles;
		euler.y = value;
		obj.transform.localEulerAngles = euler;
	}
	
	public static void SetRotZ( GameObject obj, float value ) {
		
		Vector3 euler = obj.transform.localEulerAngles;
		euler.z = value;
		obj.transform.localEulerAngles = euler;
	}
	
	/// <summary>
	/// Does nothing until started with StartCoroutine; the action then runs once after the delay,
	/// measured in time scaled by Time.timeScale.
	/// </summary>
	public static IEnumerator WaitAndAction( float seconds, System.Action action ) {
		
		yield return new WaitForSeconds( seconds );
		action();
	}
}
