/*
 * Downloads changed resource files at startup, records which exist and their versions in
 * PlayerPrefs, and loads them later by name. Start runs either CheckUpdate or DeleteCache as a
 * coroutine, and both write progress, total and failed. Update copies those fields to the loading
 * bar every frame and switches scene once the work is done. The static GetResource and
 * GetAudioResource methods read the saved files from persistentDataPath and share one in-memory
 * cache.
 */
using UnityEngine;
using JsonFx.Json;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class ResourceManager : MonoBehaviour
{
	public bool deleteCache;
	public float expiredTime = 10.0f;
	public GameObject errorDialog;
	/// <summary>
	/// Cache keyed by the bare resource name without extension, filled by both GetResource and
	/// GetAudioResource.
	/// </summary>
	private static Dictionary<string, Object> loadedResources = new Dictionary<string, Object>();
	
	private static string fileListUri = string.Empty;
	
	private static string prefixExistsKey = "resource-";
	private static string prefixVersionKey = "resource-version-";
	private static string prefixUriKey = "resource-uri-";
	private static string assetExtension = ".unity3d";
	private static string downloadedKey = "resource-downloaded";
	
	private static string dataPath = string.Empty;
	
	private Queue<ResourceInformation> downloadQueue = new Queue<ResourceInformation>();
	
	private string resourceKey = "resource:RESOURCE_PASSWORD";
	
	/// <summary>
	/// Number of queued files, or -1 when nothing needs downloading, which Update treats as done.
	/// </summary>
	private float total;
	private float count;
	private float progress;
	private bool failed;
	private ProgressBar progressBar;
	private ProgressBar.DOWNLOADING_STATUS downloading;
	private bool bootDebug;
	
	void Awake()
	{
		// Must run before any static load, because GetResource builds file paths from dataPath.
		dataPath = Application.persistentDataPath + "/";
		fileListUri = Property.URL_RESOURCE_FILELIST.Replace("<device>", "android");
		progressBar = GameObject.Find("Loading").GetComponent<ProgressBar>();
	}
	
	void Start ()
	{
		downloading = ProgressBar.DOWNLOADING_STATUS.NONE;
		failed = false;
		if (deleteCache) {
			StartCoroutine(DeleteCache());
		} else {
			StartCoroutine(CheckUpdate());
		}
	}
	
	void Update ()
	{
		progressBar.failed = failed;
		progressBar.downloading = this.downloading;
		progressBar.total = total;
		progressBar.progress = progress;
		if (failed) {
			if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.JoystickButton7)) {
				Application.Quit();
			}
			return;
		}
		// With 3 queued files, progress is 3/3 = 1 after the last one, so the next scene loads;
		// total == -1 covers an empty queue or an offline start with earlier downloads.
		if (progress >= 1 || total == -1) {
			PlayerPrefs.SetInt( downloadedKey, 1 );
			if (bootDebug) {
				Application.LoadLevel("SceneDebug");
			} else {
				Application.LoadLevel("Init");
			}
		}
	}
	
	public static string GetResourceURI( string resourceName ) {
		return PlayerPrefs.GetString( prefixUriKey + resourceName + assetExtension );
	}
	
	public static int GetResourceVersion( string resourceName ) {
		return PlayerPrefs.GetInt( prefixVersionKey + resourceName + assetExtension );
	}
	
	public static Object GetResource( string resourceName ) {
		// CheckUpdate stores this flag under prefix + info.name, so it matches when the listed
		// name is the resource name plus ".unity3d".
		int exists = PlayerPrefs.GetInt(prefixExistsKey + resourceName + assetExtension, 0);
		if (exists == 0) {
			return null;
		}
		bool containsKey = loadedResources.ContainsKey(resourceName);
		if (containsKey) {
			return loadedResources[resourceName];
		}
		WWW www = new WWW("file://" + dataPath + resourceName + assetExtension );
		// Unload(false) frees the bundle data but keeps mainAsset alive, so the cached object
		// stays usable.
		loadedResources[resourceName] = www.assetBundle.mainAsset;
		www.assetBundle.Unload(false);
		return loadedResources[resourceName];
	}
	
	public static AudioClip GetAudioResource(string resourceName, string audioExtension ) {
		int exists = PlayerPrefs.GetInt(prefixExistsKey + resourceName + audioExtension, 0);
		if (exists == 0) {
			return null;
		}
		bool containsKey = loadedResources.ContainsKey(resourceName);
		if (containsKey) {
			return loadedResources[resourceName] as AudioClip;
		}
		WWW www = new WWW("file://" + dataPath + resourceName + audioExtension );
		AudioClip resource = www.GetAudioClip(false,false);
		loadedResources[resourceName] = resource;
		return resource;
	}
	
	private IEnumerator CheckUpdate()
	{
		WWWForm form = new WWWForm();
		form.AddField("name", "value");
		Hashtable headers = form.headers;
		byte[] data = form.data;
		headers["Authorization"] = "Basic " + System.Convert.ToBase64String( System.Text.Encoding.ASCII.GetBytes( resourceKey ) );
		float timer = 0f;
		
		using (WWW www = new WWW(fileListUri, data, headers)) {
			while (!www.isDone) {
				timer += Time.deltaTime;
				// This timer limits the whole file-list request to expiredTime seconds.
				if (timer > expiredTime) {
					failed = true;
					errorDialog.SetActiveRecursively(true);
					yield break;
				}
				yield return null;
			}
			if (www.error == null) {
				ResourceList list = JsonReader.Deserialize<ResourceList>( www.text );
				foreach (ResourceInformation resInfo in list.results) {
					UpdateDownloadTasks(resInfo);
				}
				total = downloadQueue.Count;
				if (total == 0) {
					total = -1;
				}else{
					downloading = ProgressBar.DOWNLOADING_STATUS.DOWNLOAD;
				}
				
				foreach (ResourceInformation info in downloadQueue) {
					float fileTimer = 0f;
					float storedProgress = 0f;
					WWW asset = new WWW(info.uri, data, headers);
					while (!asset.isDone) {
						// The per-file timer restarts whenever progress moves, so only a download
						// stalled for over expiredTime seconds fails.
						if (asset.progress != storedProgress) {
							fileTimer = 0f;
						}
						fileTimer += Time.deltaTime;
						if (fileTimer > expiredTime) {
							failed = true;
							errorDialog.SetActiveRecursively(true);
							yield break;
						}
						storedProgress = asset.progress;
						yield return null;
					}
					if (asset.error != null) {
						failed = true;
						errorDialog.SetActiveRecursively(true);
						yield break;
					}
					byte[] bytes = asset.bytes;
					// The file is written before its version is saved, so a run that stops midway
					// leaves the old version and downloads the file again.
					File.WriteAllBytes(dataPath + info.name, bytes);
					PlayerPrefs.SetInt( prefixVersionKey + info.name, info.version );
					// An empty download leaves the resource marked missing, so GetResource returns
					// null and the next start queues it again.
					if( bytes.Length > 0 ) {
						PlayerPrefs.SetInt( prefixExistsKey + info.name, 1 );
					}
					string ext = Path.GetExtension(info.name);
					if( ext.CompareTo( assetExtension ) == 0 ) {
						// Reading assetBundle loaded the bundle from memory, and the saved bytes
						// are all that is needed, so the bundle is released.
						asset.assetBundle.Unload(true);
					}
					count ++;
					progress = count / total;
				}
				if( total > 0 ) {
					downloading = ProgressBar.DOWNLOADING_STATUS.LOADING;
				}
			} else {
				// If the list cannot be fetched, the game starts from earlier files only if a full
				// download has finished before.
				if (PlayerPrefs.GetInt(downloadedKey, 0) == 0) {
					failed = true;
					errorDialog.SetActiveRecursively(true);
				} else {
					total = -1;
				}
			}
		}
	}
	
	private void UpdateDownloadTasks( ResourceInformation info ) {
		string existsKey = prefixExistsKey + info.name;
		string versionKey = prefixVersionKey + info.name;
		string uriKey = prefixUriKey + info.name;
		
		int exists = PlayerPrefs.GetInt(existsKey);
		int version = PlayerPrefs.GetInt(versionKey);
		// The URI is saved even when the file is not queued, so GetResourceURI follows the latest
		// list.
		PlayerPrefs.SetString(uriKey, info.uri);

		bool shouldAdd = false;
		if (exists == 0) {
			shouldAdd = true;
		} else if (version < info.version) {
			shouldAdd = true;
		}
		if( !shouldAdd ) {
			return;
		}

		
		downloadQueue.Enqueue(info);
	}

	
	private IEnumerator DeleteCache()
	{
		Caching.CleanCache();
		// This also clears downloadedKey, so a failed list request below always shows the error
		// dialog.
		PlayerPrefs.DeleteAll();
		
		WWWForm form = new WWWForm();
		form.AddField("name", "value");
		Hashtable headers = form.headers;
		byte[] data = form.data;

		headers["Authorization"] = "Basic " + System.Convert.ToBase64String( System.Text.Encoding.ASCII.GetBytes( resourceKey ) );
		using (WWW www = new WWW(fileListUri, data, headers)) {
			yield return www;
			if (www.error == null) {
				ResourceList list = JsonReader.Deserialize<ResourceList>( www.text );
				total = list.results.Length;
				foreach (ResourceInformation resInfo in list.results) {
					string existsKey = prefixExistsKey + resInfo.name;
					string versionKey = prefixVersionKey + resInfo.name;
					// Setting the flags to 0 makes the next CheckUpdate queue every listed file,
					// but when this loop ends progress reaches 1 and Update loads the next scene
					// without downloading in this run.
					PlayerPrefs.SetInt(existsKey, 0);
					PlayerPrefs.SetInt(versionKey, 0);
					
					count ++;
					progress = count / total;
					yield return null;
				}
			} else {
				if (PlayerPrefs.GetInt(downloadedKey, 0) == 0) {
					failed = true;
					errorDialog.SetActiveRecursively(true);
				} else {
					total = -1;
				}
			}
		}
	}
}
