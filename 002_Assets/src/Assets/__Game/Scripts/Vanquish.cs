using UnityEngine;

//
// Vanquish
// すとりゅのリソース番号
//
public class Vanquish
{
	// PartsSprite.SetParts の第1引数（テクスチャ番号）
	public class PARTS_NO
	{
		public const int eff_hane		= 0;	// エフェクト（他のボスと共通のヒットエフェクト）
		public const int boss08_body	= 22;	// すとりゅ（boss08 = 14 + 8）
		/// <summary>
		/// Changing either value separates cord and body textures.
		/// </summary>
		public const int boss08_cord	= 22;	// 糸・おもちゃも同じテクスチャ
	}
}
