using UnityEngine;

//
// BossBase
// ボスの共通番号
//
public class BossBase
{
	// さとさんのパーツ番号（mParts / mParameters の添字）
	public enum BossExNo
	{
		Galmevik_Son = 0,	// 陰（親に付いていく）
		Galmevik,			// 親
	}

	// ボスのテクスチャ番号（PartsSprite.SetParts の第1引数。bossNN は 14 + NN）
	public enum BossExTexNo
	{
		boss11_body_01 = 25,
	}
}
