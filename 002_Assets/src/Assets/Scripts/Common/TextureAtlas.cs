/*
 * Each frame compares atlasName with the last applied name. On a change, it loads a Texture from
 * Resources at textureFolder plus the name without its extension, and puts it on this renderer's
 * material.
 */
using UnityEngine;

/// <summary>
/// atlasName（"名前.png"）のテクスチャをレンダラーのマテリアルに貼る。atlasName が変わるたびに貼り直す
/// </summary>
public class TextureAtlas : MonoBehaviour {
	public string atlasName = string.Empty;
	/// <summary>テクスチャを探す Resources のフォルダー</summary>
	public string textureFolder = "Textures/Atlas";
	
	private string appliedName = string.Empty;
	
	void Start() {
		Apply();
	}
	
	void Update() {
		Apply();
	}
	
	private void Apply() {
		if (atlasName == null || atlasName.CompareTo(appliedName) == 0 || renderer == null) {
			return;
		}
		// The name is recorded before loading, so a missing texture is not looked up again every
		// frame.
		appliedName = atlasName;
		string name = System.IO.Path.GetFileNameWithoutExtension(atlasName);
		Texture texture = Resources.Load(textureFolder + "/" + name) as Texture;
		if (texture != null) {
			renderer.material.mainTexture = texture;
		}
	}
}
