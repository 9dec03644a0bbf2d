/*
 * Loads a theme's bundle under the theme name, sending themes 1 and 2 through LoadFromLocal and
 * all others through Load. The loaded bundle becomes a BundledTheme that carries the theme's id
 * and name, and Bundle is null until that happens.
 */
using UnityEngine;

public class ThemeBundleLoader : BaseAssetBundleLoader {
	// Static Field(s) //

	private const string TYPE_NAME = "theme";

	// Field(s) //

	private ThemeInfo _info;
	private BundledTheme _bundle;
	
	// Constructor(s) //

	public ThemeBundleLoader(ThemeInfo info) {
		this._info = info;
		this._callback = new BaseAssetBundleLoader.LoadSuccessCallback(this.OnBundleLoaded);

		if(ThemeBundleLoader.IsLocalContains(info.Id)) {
			this.LoadFromLocal(info.Name, ThemeBundleLoader.TYPE_NAME, info.Version);
		}
		else {
			this.Load(info.Name, ThemeBundleLoader.TYPE_NAME, info.Version);
		}
	}

	// Property(s) //

	public BundledTheme Bundle {
		get {
			return this._bundle;
		}
	}

	// Static Method(s) //

	public static bool IsCached(ThemeInfo info) {
		return Caching.IsVersionCached(BaseAssetBundleLoader.CreateUrl(info.Name, ThemeBundleLoader.TYPE_NAME), info.Version);
	}

	public static bool IsLocalContains(ThemeInfo info) {
		return IsLocalContains(info.Id);
	}

	public static bool IsLocalContains(int themeId) {
		// Only ids 1 and 2 count as local, which matches SkinThumbBundleLoader, so a theme and its
		// thumbnail take the same path.
		return themeId == 1 || themeId == 2;
	}

	// Method(s) //

	private void OnBundleLoaded(AssetBundle bundle) {
		this._bundle = new BundledTheme(bundle, this._info.Id, this._info.Name);
	}		
}
