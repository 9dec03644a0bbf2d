/*
 * Loads the title logo texture from Resources, adding Lite or Free to the path. Lite wins when
 * both flags are set.
 */
using UnityEngine;

/// <summary>
/// タイトルロゴのテクスチャ（無料版・Lite 版はそれぞれのロゴ）
/// </summary>
public class TitleLogoChanger : MonoBehaviour {
	public static Texture GetLogoTexture() {
		string name = "Textures/Title/TextureTitleLogo";
		if (Property.DX_LITE) {
			name += "Lite";
		} else if (Property.DX_IOS_FREE) {
			name += "Free";
		}
		return Resources.Load(name) as Texture;
	}
}
