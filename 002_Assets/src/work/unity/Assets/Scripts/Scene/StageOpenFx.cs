/*
 * Drives a stage card shown during an open-and-close effect. Awake looks up the child widgets by
 * name, Initialize fills them from a StageInfo and a map of UI assets, and IsFinished turns true
 * when the animation finish handler runs. Textures are built from TextAsset bytes for the
 * thumbnail, title tag and locked icon, tracked in textureList, and unloaded in OnDestroy. Coin
 * and crown counts come from the DX2 save data for the stage id, and difficulty is rendered as
 * stars.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ステージカード OpenFadeClose用
/// </summary>
public class StageOpenFx : MonoBehaviour
{
    #region Serialize Members

    #endregion

    #region Private Members

    /// <summary>
    /// Filled by Awake from child objects named Thumbnail, StageTitle and LockedSprite; Initialize
    /// writes to them directly, so these children must exist.
    /// </summary>
    private UITexture Thumbnail { get; set; }
    private UITexture StageTitle { get; set; }
    private UITexture LockedIcon { get; set; }

    private UILabel CoinLabel { get; set; }
    private UILabel CrownLabel { get; set; }

    /// <summary>ステージ難易度表示</summary>
    private UILabel DifficultyLabel { get; set; }

    /// <summary>格納しているステージ情報</summary>
    private StageInfo Info { get; set; }

    /// <summary>終了フラグ</summary>
    public bool IsFinished { get; private set; }

    /// <summary>後で破棄するテクスチャ(辞書から参照参照読み込むので、辞書資源は直で消せない)</summary>
    private List<Texture2D> textureList = new List<Texture2D>();

    #endregion

    #region Public Function

    /// <summary>初期化</summary>
    public void Initialize(Dictionary<string, UnityEngine.Object> uiMap, StageInfo info)
    {
        Info = info;

        // Example: ThumbName "Moon" and TitleName "Moon" give the keys MainMenuItemStageMoon,
        // MainMenuItemStageMoonTitle and MainMenuItemStageMoonLocked; a key missing from uiMap
        // leaves that widget's texture unchanged.
        var thumb_name = "MainMenuItemStage" + info.ThumbName;
        var title_name = "MainMenuItemStage" + info.TitleName + "Title";
        var locked_name = "MainMenuItemStage" + info.ThumbName + "Locked";

        {   // サムネイル
            UnityEngine.Object outobj = null;
            if (uiMap.TryGetValue(thumb_name, out outobj))
            {
                // Each texture created here is added to textureList so that OnDestroy can release
                // it.
                var tex = Helper.TextureFromByte(outobj as TextAsset, TextureFormat.ARGB32, false);
                Thumbnail.mainTexture = tex;
                NGUIHelper.CorrectDimensions(Thumbnail);
                textureList.Add(tex);
            }
        }

        // タイトルタグ
        {
            UnityEngine.Object outobj = null;
            if (uiMap.TryGetValue(title_name, out outobj))
            {
                var tex = Helper.TextureFromByte(outobj as TextAsset, TextureFormat.ARGB32, false);
                StageTitle.mainTexture = tex;
                NGUIHelper.CorrectDimensions(StageTitle);
                textureList.Add(tex);
            }
        }

        // ロックされているときに表示するサムネ
        {
            UnityEngine.Object outobj = null;
            if (uiMap.TryGetValue(locked_name, out outobj))
            {
                var tex = Helper.TextureFromByte(outobj as TextAsset, TextureFormat.ARGB32, false);
                LockedIcon.mainTexture = tex;
                NGUIHelper.CorrectDimensions(LockedIcon);
                textureList.Add(tex);
            }
        }

        // ラベル
        CoinLabel.text = DataManager.SaveData.DX2.GetStageCoinCount(info.Id).ToString();
        // Both counts are read once, at Initialize time, and are not refreshed while the card is
        // shown.
        CrownLabel.text = DataManager.SaveData.DX2.GetStageCrownCount(info.Id).ToString();

        // 難易度らべる
        if (DifficultyLabel != null)
        {
            // Example: MinDifficulty 2 and MaxDifficulty 4 give "★★～★★★★"; equal values of 3 give
            // "★★★"; both 0 leaves the label empty.
            DifficultyLabel.text = string.Empty;

            for (int i = 0; i < Info.MinDifficulty; ++i)
            {
                DifficultyLabel.text += "★";
            }

            if (Info.MinDifficulty != Info.MaxDifficulty)
            {
                DifficultyLabel.text += "～";
                for (int i = 0; i < Info.MaxDifficulty; ++i)
                {
                    DifficultyLabel.text += "★";
                }
            }
        }
    }

    #endregion

    #region Private Function

    // Use this for initialization
    void Awake()
    {
        // UI
        Thumbnail = Helper.FindChildComponent<UITexture>(gameObject, "Thumbnail");
        StageTitle = Helper.FindChildComponent<UITexture>(gameObject, "StageTitle");
        LockedIcon = Helper.FindChildComponent<UITexture>(gameObject, "LockedSprite");
        CoinLabel = Helper.FindChildComponent<UILabel>(gameObject, "CoinLabel");
        CrownLabel = Helper.FindChildComponent<UILabel>(gameObject, "CrownLabel");
        // DifficultyLabel is the only widget Initialize null-checks, so a card without that child
        // still works.
        DifficultyLabel = Helper.FindChildComponent<UILabel>(gameObject, "DifficultyLabel");

        // 変数
        IsFinished = false;
    }

    // Use this for initialization
    void Start()
    {
        // Plays the course-select sound once, when the card starts.
        AudioManager.SeOut(SeDataIndex.SE_COURSE_KETTEI);
    }

    /// <summary>アニメーションが終了したイベント</summary>
    private void OnAnimationFinish()
    {
        // Callers poll IsFinished to learn that the animation has ended; only Awake sets it back
        // to false.
        IsFinished = true;
    }

    /// <summary>テクスチャの破棄(構築時アロケートしたのは破棄する)</summary>
    private void OnDestroy()
    {
        // Only textures built by Initialize are unloaded here; the TextAssets in uiMap are not
        // touched.
        foreach (var tex in textureList)
        {
            Resources.UnloadAsset(tex);
        }
        textureList.Clear();
    }
    #endregion

}
