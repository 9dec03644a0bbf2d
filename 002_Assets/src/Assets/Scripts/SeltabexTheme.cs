/*
 * Copies the four images of a loaded theme bundle onto the sky, far, near and foreground
 * materials, and returns the bundle's theme name.
 */
using UnityEngine;

/// <summary>
/// テーマの見た目 (背景の各層のマテリアルに、テーマのアセットバンドルの画像を貼る)
/// </summary>
public class SeltabexTheme : MonoBehaviour
{
	[SerializeField]
	private Material _background1Material;	// 空
	[SerializeField]
	private Material _background2Material;	// 遠景
	[SerializeField]
	private Material _background3Material;	// 近景
	[SerializeField]
	private Material _foregroundMaterial;	// 前景

	/// <summary>
	/// 読み込んだテーマの画像を背景に貼り、そのテーマ名を返す
	/// </summary>
	public string GetThemeNameFromBundle(BundledTheme bundle)
	{
		SetTexture(_background1Material, bundle.Background1);
		SetTexture(_background2Material, bundle.Background2);
		SetTexture(_background3Material, bundle.Background3);
		SetTexture(_foregroundMaterial, bundle.Foreground);
		return bundle.ThemeName;
	}

	private static void SetTexture(Material material, Texture2D texture)
	{
		// A null material or texture leaves that layer's current texture in place, so a bundle
		// that lacks one image still updates the others.
		if (material != null && texture != null)
		{
			material.mainTexture = texture;
		}
	}
}
