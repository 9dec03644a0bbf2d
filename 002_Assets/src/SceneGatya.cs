/*
 * Sets up the gacha scene. Awake instantiates the portrait or landscape window prefab under
 * _uiRoot, and Start captures the screen, hides the transaction overlay and plays the title BGM.
 * OnEnable and OnDisable switch ad slots and send an analytics screen view.
 */
using UnityEngine;

public class SceneGatya : SceneBase
{
    [SerializeField]
    private GameObject _uiRoot = null;
    [SerializeField]
    private string _portraitPrefabPath = string.Empty;
    [SerializeField]
    private string _landscapePrefabPath = string.Empty;

    public SceneGatya()
    {
    }

    void Awake()
    {
        // The prefab path is chosen by the orientation at load time.
        string path = AppManager.IsPortrait() ? _portraitPrefabPath : _landscapePrefabPath;
        GameObject newObj = Helper.Instantiate(path, _uiRoot, true);
        newObj.name = "GatyaWindow";
    }

	// Use this for initialization
	void Start()
    {
        // キャプチャシーン
        Texture2D captureTexture = null;
        // Captures the screen into a local texture that the rest of the method does not use.
        Helper.CaptureScreen(this, out captureTexture);

        TransactionManager.Hide();

        AudioManager.DirectBgmOut(BgmChannel.Bgm, BgmDataIndex.TITLE);
	}


    void OnEnable()
    {
        // The object named "Back" is scaled 1.5 times in landscape; Find requires it to exist when
        // the component is enabled.
        float kScale = AppManager.IsPortrait() ? 1.0f : 1.5f;
        GameObject.Find("Back").transform.localScale = new Vector3(kScale, kScale);

        // All slots are hidden first, so only the "setting" slot stays visible.
        ADGController.hide("all");
		ADGController.show("setting");

        SeltabexGoogleAnalytics.SendScreen("/gatya");
    }

    void OnDisable()
    {
        ADGController.hide("all");
    }
}
