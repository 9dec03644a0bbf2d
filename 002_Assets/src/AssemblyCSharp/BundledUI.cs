/*
 * Pulls one stage's map texture and its large and small title textures out of a loaded AssetBundle
 * when the object is constructed. Each asset is named by putting the stage name into a fixed
 * pattern.
 */
using UnityEngine;

public class BundledUI {
	// Static Field(s) //

	private const string NameFormatLand = "Texture{0}Map";
	private const string NameFormatTitle = "Texture{0}StageTitle";
	/// <summary>
	/// The small title differs only by its trailing S: the stage Snow gives TextureSnowStageTitle
	/// and TextureSnowStageTitleS.
	/// </summary>
	private const string NameFormatSmallTitle = "Texture{0}StageTitleS";

	// Constructor(s) //

	public BundledUI(AssetBundle bundle, int stageID, string stageName) {
		this.StageID = stageID;
		this.StageName = stageName;
		
		this.Land = this.LoadAsTexture(bundle, stageName, BundledUI.NameFormatLand);
		this.Title = this.LoadAsTexture(bundle, stageName, BundledUI.NameFormatTitle);
		this.SmallTitle = this.LoadAsTexture(bundle, stageName, BundledUI.NameFormatSmallTitle);
	}

	// Property(s) //

	public int StageID { get; set; }
	public string StageName { get; set; }
	
	public Texture2D Land { get; set; }
	public Texture2D Title { get; set; }
	public Texture2D SmallTitle { get; set; }

	// Method(s) //

	private Texture2D LoadAsTexture(AssetBundle bundle, string themeName, string format) {
		// Null comes back when the asset is missing or is not a texture.
		return bundle.LoadAsset(string.Format(format, themeName)) as Texture2D;
	}

	private TextAsset LoadAsText(AssetBundle bundle, string themeName, string format) {
		return bundle.LoadAsset(string.Format(format, themeName)) as TextAsset;
	}
}
