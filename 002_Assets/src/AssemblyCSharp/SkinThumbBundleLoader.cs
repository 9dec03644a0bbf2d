/*
 * Loads the stage-select thumbnail for a theme, building the asset name by putting the theme name
 * into the btn_GPstageselect pattern. Themes 1 and 2 go through LoadFromLocal and all others
 * through Load. Thumbnail stays null until OnBundleLoaded runs.
 */
using UnityEngine;

public class SkinThumbBundleLoader : BaseAssetBundleLoader {
	// Static Field(s) //

	private const string TYPE_NAME = "skinthumbnail";
	private const string THUMBNAIL_FORMAT = "btn_GPstageselect{0}";

	// Field(s) //
	
	private TextAsset _thumbnail;

	// Constructor(s) //

	public SkinThumbBundleLoader(ThemeInfo info) {
		this._callback = new BaseAssetBundleLoader.LoadSuccessCallback(this.OnBundleLoaded);

		if(SkinThumbBundleLoader.IsLocalContains(info.Id)) {
			this.LoadFromLocal(string.Format(THUMBNAIL_FORMAT, info.Name), SkinThumbBundleLoader.TYPE_NAME, info.Version);
		}
		else {
			this.Load(string.Format(THUMBNAIL_FORMAT, info.Name), SkinThumbBundleLoader.TYPE_NAME, info.Version);
		}
	}

	// Property(s) //

	public TextAsset Thumbnail {
		get {
			return this._thumbnail;
		}
	}

	// Static Method(s) //

	public static bool IsCached(ThemeInfo info) {
		// The name is formatted the same way as in the constructor, so the cache check uses the
		// same name that was passed to the load call.
		return Caching.IsVersionCached(BaseAssetBundleLoader.CreateUrl(string.Format(THUMBNAIL_FORMAT,  info.Name), SkinThumbBundleLoader.TYPE_NAME), info.Version);
	}

	public static bool IsLocalContains(ThemeInfo info) {
		return IsLocalContains(info.Id);
	}

	public static bool IsLocalContains(int themeId) {
		return themeId == 1 || themeId == 2;
	}

	// Method(s) //

	private void OnBundleLoaded(AssetBundle bundle) {
		// The thumbnail is read as a TextAsset, not a texture, under the inherited _fileName, and
		// it is null if that asset is absent or of another type.
		this._thumbnail = bundle.LoadAsset(this._fileName) as TextAsset;
	}		
}
