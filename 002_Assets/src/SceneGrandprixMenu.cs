/*
 * Runs the Grand Prix ranking scene. Awake instantiates the orientation-specific ranking prefab
 * and hooks its play callback to OnPlayClick, which builds a confirm dialog for the last skin
 * chosen in save data. Start waits for the database, then loads that skin, syncs the root and
 * starts the title BGM.
 */
using UnityEngine;
using System.Collections;

public class SceneGrandprixMenu : SceneBase
{
    protected Rect GUIAreaRect { get; set; }
    protected Vector2 ScrollPos { get; set; }

    [SerializeField]
    private GameObject _uiRoot = null;
    [SerializeField]
    private string _portraitPrefabPath = string.Empty;
    [SerializeField]
    private string _landscapePrefabPath = string.Empty;
    private GrandprixConfirmDialog _confirmDialog = null;
    private ThemeInfo _skinInfo = null;

    private int SelectSkin { get; set; }
    private int SelectItem { get; set; }


    void Awake()
    {
        string path = AppManager.IsPortrait() ? _portraitPrefabPath : _landscapePrefabPath;
        GameObject newObj = Helper.Instantiate(path, _uiRoot, true);
        // The prefab must carry a GrandprixRanking component, or this line throws.
        newObj.GetComponent<GrandprixRanking>().PlayClickCallback = OnPlayClick;
    }


    IEnumerator Start()
	{
        // For example, a screen height of 1000 gives header 100 and hooter 250, so the area starts
        // at y 100 and is 650 tall.
        int header = (int)(Screen.height * 0.1f);
        int hooter = (int)(Screen.height * 0.25f);
        this.GUIAreaRect = new Rect(0, header, Screen.width, Screen.height - header - hooter);
        
        while (!DataManager.IsReadyDatabase) yield return 0;

        // LastSelectSkin 0 means no skin, which leaves _skinInfo null.
        if (DataManager.SaveData.LastSelectSkin == 0)
        {
            _skinInfo = null;
        }
        else
        {
            _skinInfo = DataManager.GetThemeInfo(DataManager.SaveData.LastSelectSkin);
        }


        AppManager.SyncCurrentRoot();
        TransactionManager.Hide();
        AudioManager.DirectBgmOut(BgmChannel.Bgm, BgmDataIndex.TITLE);
    }

    /// <summary>
    /// Reads save data again on each click, so a skin chosen after Start is picked up.
    /// </summary>
    void OnPlayClick()
    {
        if (DataManager.SaveData.LastSelectSkin == 0)
        {
            _skinInfo = null;
        }
        else
        {
            _skinInfo = DataManager.GetThemeInfo(DataManager.SaveData.LastSelectSkin);
        }

        // The dialog is created under the same UI root as the ranking window.
        _confirmDialog = GrandprixConfirmDialog.Create(_skinInfo, _uiRoot);
    }
    

    void OnEnable()
    {
        ADGController.hide("all");
        ADGController.show("grandprix_ranking");
        SeltabexGoogleAnalytics.SendScreen("/grandprix/ranking");
    }

    void OnDisable()
    {
        ADGController.hide("grandprix_ranking");
    }
}
