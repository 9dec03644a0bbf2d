/*
 * Fetches a stage's course bundle through LoadFromLocal for the first two stages of series 1, and
 * through Load for every other stage. It wraps the loaded bundle in a BundledCourse, so Bundle
 * stays null until OnBundleLoaded has run.
 */
using UnityEngine;

public class CourseBundleLoader : BaseAssetBundleLoader {
	// Static Field(s) //

	private const string TYPE_NAME = "course";

	// Field(s) //

	private StageInfo _info;
	private BundledCourse _bundle;

	// Constructor(s) //

	public CourseBundleLoader(StageInfo info) {
		this._info = info;
		// The callback is assigned before either load call starts.
		this._callback = new BaseAssetBundleLoader.LoadSuccessCallback(this.OnBundleLoaded);

		if(CourseBundleLoader.IsLocalContains(info)) {
			this.LoadFromLocal(info.MapName, CourseBundleLoader.TYPE_NAME, info.Version);
		}
		else {
			this.Load(info.MapName, CourseBundleLoader.TYPE_NAME, info.Version);
		}
	}

	// Property(s) //

	public BundledCourse Bundle {
		get {
			return this._bundle;
		}
	}

	// Static Method(s) //

	public static bool IsCached(StageInfo info) {
		return Caching.IsVersionCached(BaseAssetBundleLoader.CreateUrl(info.MapName, CourseBundleLoader.TYPE_NAME), info.Version);
	}

	public static bool IsLocalContains(StageInfo info) {
		return IsLocalContains(info.Series, info.Stage);
	}

	public static bool IsLocalContains(int series, int stage) {
		// Series 1 stage 2 counts as local, while series 1 stage 3 and series 2 stage 1 do not.
		return series == 1 && (stage == 1 || stage == 2);
	}

	// Method(s) //

	private void OnBundleLoaded(AssetBundle bundle) {
		this._bundle = new BundledCourse(bundle, this._info);
	}		
}
