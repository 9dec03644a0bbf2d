/*
 * Loads a stage's UI bundle under the stage's map name, using LoadFromLocal for stages 1 and 2 of
 * series 1 and Load otherwise, then builds a BundledUI from it. Bundle reads null until that has
 * happened.
 */
using UnityEngine;

public class UIBundleLoader : BaseAssetBundleLoader {
	// Static Field(s) //

	private const string TYPE_NAME = "ui";

	// Field(s) //

	private StageInfo _info;
	private BundledUI _bundle;
	
	// Constructor(s) //

	public UIBundleLoader(StageInfo info) {
		this._info = info;
		this._callback = new BaseAssetBundleLoader.LoadSuccessCallback(this.OnBundleLoaded);

		if(UIBundleLoader.IsLocalContains(info)) {
			this.LoadFromLocal(info.MapName, UIBundleLoader.TYPE_NAME, info.Version);
		}
		else {
			this.Load(info.MapName, UIBundleLoader.TYPE_NAME, info.Version);
		}
	}

	// Property(s) //

	public BundledUI Bundle {
		get {
			return this._bundle;
		}
	}

	// Static Method(s) //

	public static bool IsCached(StageInfo info) {
		return Caching.IsVersionCached(BaseAssetBundleLoader.CreateUrl(info.MapName, UIBundleLoader.TYPE_NAME), info.Version);
	}

	public static bool IsLocalContains(StageInfo info) {
		return IsLocalContains(info.Series, info.Stage);
	}

	public static bool IsLocalContains(int series, int stage) {
		return series == 1 && (stage == 1 || stage == 2);
	}

	// Method(s) //

	private void OnBundleLoaded(AssetBundle bundle) {
		// BundledUI puts the map name into its asset patterns, so that name must match the texture
		// names in the bundle; the id is only stored.
		this._bundle = new BundledUI(bundle, this._info.Id, this._info.MapName);
	}		
}
