/*
 * Slides this prompt to y 0.45 over half a second, then five seconds after start moves it to y
 * 0.55 and destroys it half a second after that. Its AudioSource clip plays once on start unless
 * Status.isMute is set.
 */
using UnityEngine;

/// <summary>
/// Playgieプロンプトスクリプト
/// </summary>
public class PlaygiePrompt : MonoBehaviour {
	private float delay;

	/// <summary>
	/// 初期化
	/// </summary>
	void Start () {
		//上に移動
		iTween.MoveTo(
				gameObject,
				iTween.Hash( 
		           "y", 0.45f, 
		           "time", 0.5f, 
		           "delay", 0.0f, 
		           "looptype", "none", 
		           "easetype", "easeOutCubic", 
		           "onstart", "OnStart" ) );
		
		//下に移動＆消滅
		iTween.MoveTo(
				gameObject,
				iTween.Hash( 
		           "y", 0.55f, 
		           "time", 0.5f, 
		           "delay", 5.0f, 
		           "looptype", "none", 
		           "easetype", "easeOutCubic", 
		           "oncomplete", "Complete" ) );
		
		// The clip plays on the Speaker object's source, so that object must exist whenever sound
		// is on.
		AudioSource se01 = GetComponent< AudioSource >();
		if( se01 != null && !Status.isMute )
			GameObject.Find( "Speaker" ).GetComponent< AudioSource >().PlayOneShot( se01.clip );
	}

	/// <summary>
	/// アニメーション開始コールバック（未使用）
	/// </summary>
	private void OnStart()
	{
	}

	/// <summary>
	/// アニメーション終了コールバック
	/// </summary>
	private void Complete()
	{
		Destroy( gameObject , 0.5f );
	}
}
