/*
 * Keeps one shared overlay of menu buttons (tour, grand prix, collabo, shop, config, gacha,
 * restore) plus coin and revive-piece counters, and adapts it to the current scene and screen
 * orientation. Awake resolves every child widget by name once, and the static members then reach
 * them through Instance. Start fills the counters, lays the overlay out with SyncOrientation and
 * subscribes the revive label to present updates. SyncOrientation reparents and positions button
 * groups under anchors, then calls UpdateButtonState, which reads the scene name and tour unlock
 * checks to set sprites and visibility. Tour buttons all go through ClickTour, which records the
 * chosen tour in save data and then reloads the tour map or moves to it.
 */
using Fabric;
using LUSC.Animation;
using MiniJSON;
using System;
using System.Collections.Generic;
using UI;
using UnityEngine;

public class CommonMenu : SingletonMonoBehaviour<CommonMenu> {
    //　"CommonMenu.prefab"に作るやつ
    //
    //　画面端とかの安定ポジションにあるボタンは、
    //　ここで制御するとシーン切り替えが楽になるとかそういうアレ

    [SerializeField] GameObject _coinLabelRoot;
    [SerializeField] GameObject _reviveLabelRoot;
    /// <summary>
    /// Anchors that SyncUICamera points at the scene's UI camera; null entries in the list are
    /// skipped rather than failing.
    /// </summary>
    [SerializeField] List<UIAnchor> _anchors;
    /// <summary>
    /// Update shows this badge (alpha 1), with the ticket count in gatyaText, while a free gacha is
    /// available, and hides it (alpha 0) otherwise.
    /// </summary>
    public UITexture gatyaBagde;
    public UILabel gatyaText;

    /// <summary>
    /// In portrait the menu, footer and tour-back roots all sit this far above the bottom anchor;
    /// landscape places them at offsets written directly in SyncOrientation.
    /// </summary>
    const float PORTRAIT_FOOTER_Y = 114.0f;
    const float LANDSCAPE_FOOTER_Y = 0.0f;
    const float PORTRAIT_COLLABO_X = 627.0f;
    const float PORTRAIT_COLLABO_Y = 75.0f;
    const float LANDSCAPE_COLLABO_X = -328.0f;
    const float LANDSCAPE_COLLABO_Y = -71.0f;
    const float DEFAULT_GP_X = 489.0f;
    const float DEFAULT_GP_Y = 75.0f;
    const float LOW_RESO_LANDSCAPE_GP_X = -468.0f;
    const float LOW_RESO_LANDSCAPE_GP_Y = -71.0f;

    /// <summary>
    /// Set by ClickTour just before it changes tour and cleared at the end of UpdateButtonState.
    /// </summary>
    bool _onOpeningTour = false;
    /// <summary>
    /// Indexed by tour series minus one (series 1..7). UpdateButtonState refreshes indexes 1-6 from
    /// the unlock checks, and index 0 is never reassigned, so tour 1 always counts as open.
    /// </summary>
    bool[] _isOpenTour = new []{ true, true, true, true, true, true, true};

    UISprite TourDx1Button { get; set; }  //ボタン　ツアーDX1 
    UISprite TourDx2Button { get; set; }  //ボタン　ツアーDX2
    UISprite TourDx3Button { get; set; }  //ボタン　ツアーDX3
    UISprite GrandprixButton { get; set; }  //ボタン　グランプリ
    UISprite CollaboButton { get; set; }  //ボタン　コラボ
    UISprite ShopButton { get; set; }  //ボタン　ショップ
    UISprite ConfigButton { get; set; }  //ボタン　設定
    UISprite TourDx1_2Button { get; set; }  //ボタン　ツアーDX1
    UISprite TourDx1_ExtraButton { get; set; }  //ボタン　ツアーDX1 Extra
    UISprite TourDx2_ExtraButton { get; set; }  //ボタン　ツアーDX2 Extra
    UISprite TourDx3_ExtraButton { get; set; }  //ボタン　ツアーDX3 Extra
    /// <summary>
    /// Found under the child name "btnCollaboDetail"; UpdateButtonState shows it only in the
    /// collabo map scene.
    /// </summary>
    UISprite DetailCollabo { get; set; }
    UILabel CoinLabel { get; set; }            //コイン数ラベル
    UISprite RevivePiecesSprite { get; set; }   //復活のカケラスプライト
    UISprite NoticeIconSprite { get; set; }     //復活のカケラへの通知アイコン

    GameObject MenuButtonRoot { get; set; }     //コラボ以外のボタンの親
    GameObject ConfigButtonRoot { get; set; }   //設定ボタンの親
    GameObject FooterRoot { get; set; }         //画面下部のUI
    GameObject TourBackRoot { get; set; }        //TOURへ戻すボタン親
    GameObject TourBackButton { get; set; }      //TOURへ戻すボタン

    /// <summary>
    /// Rewritten every frame by Update while the tour map scene is active.
    /// </summary>
    UILabel GrandprixTimeLabel { get; set; }      // ギャラリー残り時間
    GameObject RestoreButton { get; set; }      //購入を復元する場合のボタン
    /// <summary>
    /// UpdateButtonState reparents this object under the button of the currently selected tour.
    /// </summary>
    GameObject SeltabexObj { get; set; }

    //----------------------------------インターフェイス

    /// CommonMenuの表示制御
    public static bool Visible {
        get {
            return Instance.gameObject.activeSelf;
        }
        set {
            Instance.gameObject.SetActive(value);
        }
    }

    /// 所持コインラベルの表示制御
    public static bool EnableCoinLabel {
        get {
            return Instance._coinLabelRoot.activeSelf;
        }
        set {
            Instance._coinLabelRoot.SetActive(value);
        }
    }

    /// 復活のカケララベルの表示制御
    public static bool EnableReviveLabel {
        get {
            return Instance._reviveLabelRoot.activeSelf;
        }
        set {
            Instance._reviveLabelRoot.SetActive(value);
        }
    }

    /// 購入を復元するボタンの表示制御
    public static bool EnableRestoreButton {
        get {
            return Instance.RestoreButton.activeSelf;
        }
        set {
            Instance.RestoreButton.SetActive(value);
        }
    }

    /// ショップボタンの表示制御
    public static bool EnableShopButton
    {
        get
        {
            return Instance.ShopButton.gameObject.activeSelf;
        }
        set
        {
            Instance.ShopButton.gameObject.SetActive(value);
        }
    }

    /// 詳細コラボボタンの表示制御
    public static bool EnebleDetailCollaboButton {
        get {
            return Instance.DetailCollabo.gameObject.activeSelf;
        }
        set {
            Instance.DetailCollabo.gameObject.SetActive(value);
        }
    }

    //----------------------------------メイン

    void Awake() {
        // The child lookups run only when CheckInstance() returns true. Every static member relies
        // on these references, so a renamed child in the prefab surfaces later as a null
        // reference, not here.
        if (CheckInstance()) {
            TourDx1Button = Helper.FindChildComponent<UISprite>(gameObject, "TourDx1Button");
            TourDx2Button = Helper.FindChildComponent<UISprite>(gameObject, "TourDx2Button");
            TourDx3Button = Helper.FindChildComponent<UISprite>(gameObject, "TourDx3Button");
            GrandprixButton = Helper.FindChildComponent<UISprite>(gameObject, "GrandprixButton");
            CollaboButton = Helper.FindChildComponent<UISprite>(gameObject, "CollaboButton");
            ShopButton = Helper.FindChildComponent<UISprite>(gameObject, "ShopButton");
            ConfigButton = Helper.FindChildComponent<UISprite>(gameObject, "ConfigButton");
            TourDx1_2Button = Helper.FindChildComponent<UISprite>(gameObject, "TourDx1_2Button");
            TourDx1_ExtraButton = Helper.FindChildComponent<UISprite>(gameObject, "TourDx1_ExtraButton");
            TourDx2_ExtraButton = Helper.FindChildComponent<UISprite>(gameObject, "TourDx2_ExtraButton");
            TourDx3_ExtraButton = Helper.FindChildComponent<UISprite>(gameObject, "TourDx3_ExtraButton");
            DetailCollabo = Helper.FindChildComponent<UISprite>(gameObject, "btnCollaboDetail");
            CoinLabel = Helper.FindChildComponent<UILabel>(gameObject, "CoinLabel");
            // The revive-piece sprite is found under the child name "ReviveItemBase", and
            // UpdateReviveLabel swaps its sprite by count.
            RevivePiecesSprite = Helper.FindChildComponent<UISprite>(gameObject, "ReviveItemBase");
            NoticeIconSprite = Helper.FindChildComponent<UISprite>(gameObject, "NoticeIcon");
            MenuButtonRoot = Helper.FindChild(gameObject, "MenuButtonRoot");
            ConfigButtonRoot = Helper.FindChild(gameObject, "ConfigButtonRoot");
            FooterRoot = Helper.FindChild(gameObject, "FooterRoot");
            TourBackRoot = Helper.FindChild(gameObject, "TourBackRoot");
            TourBackButton = Helper.FindChild(gameObject, "TourBackButton");
            RestoreButton = Helper.FindChild(gameObject, "RestoreButton");
            GrandprixTimeLabel = Helper.FindChildComponent<UILabel>(gameObject, "TimeLabel");
            SeltabexObj = Helper.FindChild(gameObject, "SeltabexObj");
        }
    }

    /// <summary>
    /// Fills both counters before laying out. SyncOrientation also ends in UpdateButtonState, so
    /// button states are ready after Start. The subscription then makes each present fetch refresh
    /// the revive label.
    /// </summary>
    void Start() {


        UpdateCoinLabel();
        UpdateReviveLabel();

        SyncOrientation();

        PresentManager.GetPresentsCallback += UpdateReviveLabel;
    }

    /// <summary>
    /// Does nothing during the main game; all per-frame work happens only on the tour map.
    /// </summary>
    void Update() {
       

        if (AppManager.CurrentSceneName == SceneName.SceneMainGame.ToString()) {
            return;
        }


        if (AppManager.CurrentSceneName == SceneName.SceneTourMap.ToString())
        {
            GrandprixTimeLabel.text = PlaygieController.getCurrentRankingTimeLimit();

            // Landscape re-applies the same 0.9 horizontal scale that SyncOrientation sets for the
            // grand prix button.
            if (!AppManager.IsPortrait())
            {
                Helper.SetScaleX(Instance.GrandprixButton.gameObject, 0.9f);
            }


            // ガチャ切り替え
            if (GatyaManager.IsAvailableUseFreeGatya())
            {
                gatyaBagde.alpha = 1;
                gatyaText.text = GatyaManager.GetCurrentGatyaTicketsSum().ToString();
            }
            else if (!GatyaManager.IsAvailableUseFreeGatya() && gatyaBagde.alpha != 0)
            {
                gatyaBagde.alpha = 0;
            }
        }
    }

    /// <summary>
    /// Passing false shows the cached MedalTotal without asking DataManager to recompute it first.
    /// </summary>
    public static void UpdateCoinLabel(bool withRecalculate = true) {
        if (withRecalculate) {
            DataManager.Volatile.UpdateMedalTotal();
        }
        Instance.CoinLabel.text = DataManager.Volatile.MedalTotal.ToString();
    }

    public static void UpdateReviveLabel() {
        int revive_count = DataManager.SaveData.GetItemCount((int)ItemID.REVIVE);
        int piece_count = DataManager.SaveData.GetItemCount((int)ItemID.PRESENT_FOR_FRIEND);

        // The sprite name comes from the piece count, zero-padded to two digits: 3 pieces gives
        // "btn_kakera03" and 12 gives "btn_kakera12".
        Instance.RevivePiecesSprite.spriteName = string.Format("btn_kakera{0:D2}", piece_count);

        // The notice icon is shown while a friend request or a present is pending.
        bool is_add_present = PresentManager.hasRequest() || PresentManager.hasPresent();
        Instance.NoticeIconSprite.gameObject.SetActive(is_add_present);
    }

    /// <summary>
    /// Recomputes tour highlight, unlock sprites and which button groups are visible, all from the
    /// current scene name and save data; it can be called repeatedly.
    /// </summary>
    public static void UpdateButtonState() {
        var on_tour_map = AppManager.CurrentSceneName == SceneName.SceneTourMap.ToString();
        var on_gp_map = AppManager.CurrentSceneName == SceneName.SceneGrandprixMenu.ToString();
        var on_collabo_menu = AppManager.CurrentSceneName == SceneName.SceneCollabo.ToString();
        var on_shop = AppManager.CurrentSceneName == SceneName.SceneShop.ToString();
        var on_config = AppManager.CurrentSceneName == SceneName.SceneConfig.ToString();
        var on_collabo_map = AppManager.CurrentSceneName == SceneName.SceneCollaboMap.ToString();


        GameObject parent = null;

        if (on_tour_map) {
            // LastSelectTour values 1-7 pick the matching button. Any other value leaves parent
            // null, and that null is what gets passed to SetParent.
            switch (DataManager.SaveData.LastSelectTour) {
                case 1: parent = Instance.TourDx1Button.gameObject; break;
                case 2: parent = Instance.TourDx2Button.gameObject; break;
                case 3: parent = Instance.TourDx3Button.gameObject; break;
                case 4: parent = Instance.TourDx1_2Button.gameObject; break;
                case 5: parent = Instance.TourDx1_ExtraButton.gameObject; break;
                case 6: parent = Instance.TourDx2_ExtraButton.gameObject; break;
                case 7: parent = Instance.TourDx3_ExtraButton.gameObject; break;
            }

            Helper.SetParent(Instance.SeltabexObj, parent, true);
        }

        // The unlock flags must be refreshed before the route and button sprite updates below read
        // them.
        Instance._isOpenTour[1] = TutorialDialog.EnableDX2Tour();
        Instance._isOpenTour[2] = TutorialDialog.EnableDX3Tour();
        Instance._isOpenTour[3] = TutorialDialog.EnableDX1Second();
        Instance._isOpenTour[4] = TutorialDialog.EnableDX1Extra();
        Instance._isOpenTour[5] = TutorialDialog.EnableDX2Extra();
        Instance._isOpenTour[6] = TutorialDialog.EnableDX3Extra();
        // Route_i reflects tour i through index i-1, covering tours 2 to 7. For example, with DX3
        // locked, _isOpenTour[2] is false and Route_3 gets the "_d" sprite.
        for(int i=2; i<=7; ++i) {
            var sp = Helper.FindChildComponent<UISprite>(Instance.gameObject, "Route_"+i);
            if (Instance._isOpenTour[i - 1]) {
                sp.spriteName = "common_button_route_a";
            }
            else {
                sp.spriteName = "common_button_route_d";
            }
        }

        // Locked standard tours get a greyed "_g" variant of their own sprite, while locked Extra
        // tours get the generic lock sprite.
        Instance.TourDx2Button.spriteName = Instance._isOpenTour[1] ? "btn_menu_tour_g1" : "btn_menu_tour_g1_g";
        Instance.TourDx3Button.spriteName = Instance._isOpenTour[2] ? "btn_menu_tour_t1" : "btn_menu_tour_t1_g";
        Instance.TourDx1_2Button.spriteName = Instance._isOpenTour[3] ? "btn_menu_tour_w2" : "btn_menu_tour_w2_g";
        Instance.TourDx1_ExtraButton.spriteName = Instance._isOpenTour[4] ? "btn_menu_tour_w3" : "btn_menu_lock";
        Instance.TourDx2_ExtraButton.spriteName = Instance._isOpenTour[5] ? "btn_menu_tour_g2" : "btn_menu_lock";
        Instance.TourDx3_ExtraButton.spriteName = Instance._isOpenTour[6] ? "btn_menu_tour_t2" : "btn_menu_lock";

        // On the tour map the menu and grand prix buttons show and the back button hides; in every
        // other scene it is the other way round.
        if (on_tour_map) {
            Instance.MenuButtonRoot.SetActive(true);
            Instance.GrandprixButton.gameObject.SetActive(true);
            Instance.TourBackButton.SetActive(false);
        }
        else {
            Instance.MenuButtonRoot.SetActive(false);
            Instance.GrandprixButton.gameObject.SetActive(false);
            Instance.TourBackButton.SetActive(true);
        }

        if (on_collabo_map) {
            Instance.DetailCollabo.gameObject.SetActive(true);
        }
        else {
            Instance.DetailCollabo.gameObject.SetActive(false);
        }

        // Switches to the collabo grand prix sprite only when the database is ready; nothing here
        // switches it back.
        if (DataManager.IsReadyDatabase && AppManager.isCollaboGP()) {
            Instance.GrandprixButton.spriteName = "btn_menu_gp_collabo";
        }

        Debug.Log("UpdateButtonState :" + DateTime.Now);

        Instance._onOpeningTour = false;
    }

    /// <summary>
    /// Uses the Camera on the first UICamera found in the scene and returns without changes if
    /// there is no UICamera or it has no Camera.
    /// </summary>
    public static void SyncUICamera() {
        var target = GameObject.FindObjectOfType<UICamera>();
        if (target == null) return;
        var cam = target.GetComponent<Camera>();
        if (cam == null) return;

        foreach (var obj in Instance._anchors) {
            if (obj == null) continue;
            obj.uiCamera = cam;
        }
    }
    /// <summary>
    /// Portrait stacks the menu, footer and back roots under AnchorBottom and moves the grand prix
    /// button into the footer at full scale. Landscape moves the menu to bottom-right, the back
    /// root to bottom-left, and nests the grand prix button in the back root at 0.9 scale.
    /// </summary>
    public static void SyncOrientation() {
        Debug.Log("SyncOrientation :" + DateTime.Now);

        if (AppManager.IsPortrait()) {
            Helper.SetParent(Instance.MenuButtonRoot, Helper.FindChild(Instance.gameObject, "AnchorBottom"), true);
            Helper.SetPos(Instance.MenuButtonRoot, 0.0f, PORTRAIT_FOOTER_Y);
            Helper.SetPos(Instance.FooterRoot, 0.0f, PORTRAIT_FOOTER_Y);
            Helper.SetParent(Instance.TourBackRoot, Helper.FindChild(Instance.gameObject, "AnchorBottom"), true);
            Helper.SetPos(Instance.TourBackRoot, 0.0f, PORTRAIT_FOOTER_Y);
            Helper.SetPos(Instance.TourBackButton.gameObject, 0.0f, 75.0f);


            Helper.SetParent(Instance.GrandprixButton.gameObject, Instance.FooterRoot, true);
            Helper.SetPos(Instance.GrandprixButton.gameObject, -75, -44.0f);
            Helper.SetScaleX(Instance.GrandprixButton.gameObject, 1f);

            Helper.FindChild(Instance.gameObject, "TourButtonRoute").transform.localPosition = new Vector3(0, 20);
            Helper.FindChild(Instance.gameObject, "GatyaBtn").transform.localPosition = new Vector3(280, -37);

        }
        else {
            Helper.SetParent(Instance.MenuButtonRoot, Helper.FindChild(Instance.gameObject, "AnchorBottomRight"), true);
            Helper.SetPos(Instance.MenuButtonRoot, -352, 0);
            Helper.SetPos(Instance.FooterRoot, 0.0f, 0.0f);

            Helper.SetParent(Instance.TourBackRoot, Helper.FindChild(Instance.gameObject, "AnchorBottomLeft"), true);
            Helper.SetPos(Instance.TourBackRoot, 75.0f, 0.0f);
            Helper.SetPos(Instance.TourBackButton.gameObject, 225.0f, 75.0f);

            Helper.SetParent(Instance.GrandprixButton.gameObject, Instance.TourBackRoot, true);
            Helper.SetPos(Instance.GrandprixButton.gameObject, 195, 75);
            Helper.SetScaleX(Instance.GrandprixButton.gameObject, 0.9f);


            Helper.FindChild(Instance.gameObject, "TourButtonRoute").transform.localPosition = new Vector3(0, 0);

            Helper.FindChild(Instance.gameObject, "GatyaBtn").transform.localPosition = new Vector3(265, 358);
        }

        // Runs after the orientation branch, so on low-resolution devices these sprite and
        // position values replace the ones set above. MakePixelPerfect resizes the NGUI sprite to
        // its new image.
        if (AppManager.IsLowResolution) {
            if (!AppManager.IsLandscape()) {
                Instance.TourBackButton.GetComponent<UISprite>().spriteName = "btn_backtour";
                Instance.TourBackButton.GetComponent<UISprite>().MakePixelPerfect();
                Helper.SetPos(Instance.TourBackButton, 0.0f, 80.0f);
            }
            else {
                Instance.TourBackButton.GetComponent<UISprite>().spriteName = "btn_backtour2";
                Instance.TourBackButton.GetComponent<UISprite>().MakePixelPerfect();
                Helper.SetPos(Instance.TourBackButton, 120.0f, 75.0f);
            }
        }


        // Needs DataManager.CurrentGrandPrixInfo to be set; the title label shows its Title with a
        // fixed suffix appended.
        Helper.FindChildComponent<UILabel>(SingletonMonoBehaviour<CommonMenu>.Instance.gameObject, "TitleLabel").text = DataManager.CurrentGrandPrixInfo.Title + " 開催中";
        // Every orientation sync ends with a full button refresh, so layout and button states stay
        // in step.
        UpdateButtonState();

        
    }

    void PressSceneChangeButton(UIImageButton button) {
    }

    //指定したツアーに行くためのボタン処理
    void ClickTour(int series) {
        if (_isOpenTour[series - 1])
        {
            // True when the chosen tour is the one already saved as last selected; choosing it
            // again while on the tour map does nothing.
            bool switchSeries = DataManager.SaveData.LastSelectTour == series;

            var onTourMap = (AppManager.CurrentSceneName == SceneName.SceneTourMap.ToString());

            // すでに表示しているものは無視する
            if (onTourMap && switchSeries) {
                return;
            }

            _onOpeningTour = true;
            
            // Maps a tour to its play series: 1, 4 and 5 give 1; 2 and 6 give 2; 3 and 7 give 3.
            // For example, DX2 Extra (6) sets LastPlaySeries to 2.
            switch (series)
            {
                case 1:
                case 4:
                case 5:
                    DataManager.SaveData.LastPlaySeries = 1;
                    break;
                case 2:
                case 6:
                    DataManager.SaveData.LastPlaySeries = 2;
                    break;
                case 3:
                case 7:
                    DataManager.SaveData.LastPlaySeries = 3;
                    break;
            }
            // Stage and course come from the per-tour save arrays, so each tour resumes where it
            // was last played.
            MainGame.stageNo = DataManager.SaveData.PlayStageWithTour[series - 1];
            MainGame.courseNo = DataManager.SaveData.PlayCourseWithTour[series - 1];
            MainGame.series = DataManager.SaveData.LastPlaySeries;

            DataManager.SaveData.LastSelectTour = series;
            Debug.Log("SetLast -> " + DataManager.SaveData.LastPlaySeries);

            // ツアーの変更の場合はリロードする
            if (onTourMap)
            {
                AppManager.ReloadScene(true);
                UpdateButtonState();
            }
            else
            {
                AppManager.ShowScene(SceneName.SceneTourMap, true, !switchSeries);
            }
        }
        else {
            // A locked tour opens the lock dialog for that series instead of changing scene.
            TourLockDialog.Create(series,null);
        }
    }

    /// <summary>
    /// With Facebook or Twitter linked, pending lives take priority over friend requests, and
    /// friend requests over the plain friend dialog; the label is refreshed afterwards. Without a
    /// link, a confirm dialog offers to open the config scene.
    /// </summary>
    public void OnReviveLabelClick_FromNGUI() {
        AudioManager.SeOut(SeDataIndex.SE_KETTEI);

        // SNS連携してるかどうか
        bool isbind = PlaygieController.hasBindedFacebook() || PlaygieController.hasBindedTwitter();

        if (isbind) {
            // プレゼントの受け取り
            // ライフのプレゼント
            if (PresentManager.hasLife()) {
                // The pieces added equal the size of the life list, counted before the list is
                // received.
                RevivePieceGetDialog.CreateAndAddPiece(PresentManager.getLifeList().Count);
                PresentManager.recieveLifeList();
            }
            // フレンドのリクエストへの返事
            else if (PresentManager.hasRequest()) {
                FriendRequestDialog.Create(false);
                PresentManager.recieveRequestList();
            }
            else {
                FriendRequestDialog.Create(true);
            }
            UpdateReviveLabel();
        }
        else {
            var message  = "友だちと「復活のカケラ」\nを送り合うために\nSNS連携をしましょう！\n\n設定画面へ移動しますか？";
            CommonDialog.CreateConfirm("設定へ",message, () => {
                AudioManager.SeOut(SeDataIndex.SE_KETTEI);
                CommonDialog.CloseForefront();
                AppManager.ShowScene(SceneName.SceneConfig);
            }, true, true);
        }

    }

    public void OnConfigClick_FromNGUI() {
        AudioManager.SeOut(SeDataIndex.SE_KETTEI);
        AppManager.ShowScene(SceneName.SceneConfig);
    }

    /// <summary>
    /// Only plays the confirm sound.
    /// </summary>
    public void OnTourSelectClick_FromNGUI() {
        AudioManager.SeOut(SeDataIndex.SE_KETTEI);
    }

    public void OnTourClick_FromNGUI() {
        AudioManager.SeOut(SeDataIndex.SE_KETTEI);
        AppManager.ShowScene(SceneName.SceneTourMap);
    }

    /// <summary>
    /// The tour button handlers map to ClickTour series this way: DX1=1, DX2=2, DX3=3, DX1_2=4, and
    /// the DX1/DX2/DX3 Extras=5/6/7, matching the _isOpenTour indexes.
    /// </summary>
    public void OnTourDx1Click_FromNGUI() {
        AudioManager.SeOut(SeDataIndex.SE_KETTEI);
        ClickTour(1);
    }

    public void OnTourDx1_2Click_FromNGUI() {
        AudioManager.SeOut(SeDataIndex.SE_KETTEI);
        ClickTour(4);
    }

    public void OnTourDx1_ExtraClick_FromNGUI() {
        AudioManager.SeOut(SeDataIndex.SE_KETTEI);
        ClickTour(5);
    }

    public void OnTourDx2Click_FromNGUI() {
        AudioManager.SeOut(SeDataIndex.SE_KETTEI);
        ClickTour(2);
    }

    public void OnTourDx2_ExtraClick_FromNGUI() {
        AudioManager.SeOut(SeDataIndex.SE_KETTEI);
        ClickTour(6);
    }

    public void OnTourDx3Click_FromNGUI() {
        AudioManager.SeOut(SeDataIndex.SE_KETTEI);
        ClickTour(3);
    }

    public void OnTourDx3_ExtraClick_FromNGUI() {
        AudioManager.SeOut(SeDataIndex.SE_KETTEI);
        ClickTour(7);
    }

    public void OnGrandprixClick_FromNGUI() {
        AudioManager.SeOut(SeDataIndex.SE_KETTEI);
        AppManager.ShowScene(SceneName.SceneGrandprixMenu);
    }

    public void OnCollaboClick_FromNGUI()
    {
        AudioManager.SeOut(SeDataIndex.SE_KETTEI);
        AppManager.ShowScene(SceneName.SceneCollabo);
    }

    public void OnBtnCollaboDetailClick_FromNGUI()
    {
        AudioManager.SeOut(SeDataIndex.SE_KETTEI);
        var dialog = CollaboLinkDialog.Create();
    }

    public void OnShopClick_FromNGUI() {
        AudioManager.SeOut(SeDataIndex.SE_KETTEI);
        AppManager.ShowScene(SceneName.SceneShop);
    }

    public void OnGatyaClick_FromNGUI()
    {
        AudioManager.SeOut(SeDataIndex.SE_KETTEI);
        AppManager.ShowScene(SceneName.SceneGatya);
    }

    /// <summary>
    /// Reuses ClickTour with the saved tour, so a locked tour still shows the lock dialog and the
    /// scene change follows ClickTour's rules.
    /// </summary>
    public void OnTourBackClick_FromNGUI() {
        AudioManager.SeOut(SeDataIndex.SE_KETTEI);

        // 最後に選んだTourに遷移する
        ClickTour(DataManager.SaveData.LastSelectTour);
    }

    /// <summary>
    /// Acts only when online. The "connecting" notice opens and both result handlers are attached
    /// before Restore starts, so whichever result arrives closes the notice.
    /// </summary>
    public void OnRestoreClick_FromNGUI()
    {
        AudioManager.SeOut(SeDataIndex.SE_KETTEI);

        if (AppManager.CheckOnline())
        {
            AudioManager.SeOut(SeDataIndex.SE_KETTEI);
            CommonDialog.CreateNotice("通信中...",false,false);
            PurchaseManager.OnRestoreComplete += OnRestoreComplete;
            PurchaseManager.OnRestoreError    += OnRestoreError;
            PurchaseManager.Restore();
        }
    }

    /// <summary>
    /// Both result handlers detach from both events, so one restore attempt leaves no subscription
    /// behind. A successful restore also reloads the scene so purchases show up.
    /// </summary>
    void OnRestoreComplete(string[] productIds) {
        PurchaseManager.OnRestoreComplete -= OnRestoreComplete;
        PurchaseManager.OnRestoreError    -= OnRestoreError;

        CommonDialog.CloseForefront();
        AppManager.ReloadScene(true);
    }

    /// <summary>
    /// An error only closes the notice; the scene is not reloaded.
    /// </summary>
    void OnRestoreError() {
        PurchaseManager.OnRestoreComplete -= OnRestoreComplete;
        PurchaseManager.OnRestoreError    -= OnRestoreError;

        CommonDialog.CloseForefront();
    }
}
