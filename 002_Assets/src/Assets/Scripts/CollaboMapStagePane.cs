using UnityEngine;

/// <summary>
/// コラボマップ用のステージペイン
/// </summary>
public class CollaboMapStagePane : MonoBehaviour
{

	/// <summary>
	/// 起動
	/// </summary>
	void Start()
	{	
	}
	
	/// <summary>
	/// 更新
	/// </summary>
	void Update()
	{
	}
}
