/*
 * Runs the friend battle result screen. Awake runs once: it stores this game's score in the local
 * top-twenty table, passes the rank to the ranking list and, if the player is registered, sends
 * the score online. It then refreshes the life and present displays and shows any achievement the
 * score newly reached. While the object is active, OnEnable and OnDisable keep the life icon and
 * badge handlers hooked to their events. Update polls a retry flag in PlayerPrefs and rewrites the
 * life timer text every frame.
 */
using UnityEngine;

public class FriendBattleResultManager : MonoBehaviour
{
    static string retryFromPlugin = "retry-from-plugin";
    // Use this for initialization
    void Awake()
    {
        string currentFriendBattleID = PlayerPrefs.GetString("CurrentFriendBattleID");
        //今回のスコアを取得
        int nowScore = (FindObjectOfType(typeof(GameManager)) as GameManager).GetScore();
        //ローカルに記録されているスコアを取得
        int[] hiscores = Record.GetHiScore("FriendBattle");
        // A missing "SendHiScore" key reads as 1, so the flag defaults to true.
        Status.sendHiScore = PlayerPrefs.GetInt("SendHiScore", 1) == 1 ? true : false;
        // hiscores is sorted best first, so index 0 is the local best; a GetHiScore table always
        // has twenty entries.
        int sendScore = hiscores[0];
        //取得したスコアがローカル記録よりも高ければ送信する。
        if (hiscores[0] < nowScore)
        {
            sendScore = nowScore;
            //playgie送信するように！
            Status.sendHiScore = true;
        }
        // int.Parse throws if "CurrentFriendBattleID" is missing, because GetString then returns
        // an empty string.
        FriendBattleData gpData = Status.GetFriendBattleData(int.Parse(currentFriendBattleID));
        // Holds the 1-based rank the score took in the local table, or 0 when it beat no row.
        int setNoticeToplay = Record.SetHiScore("FriendBattle", nowScore);
        //順位
        PlayerPrefs.SetInt("NowScore", nowScore);
        PlayerPrefs.SetInt("NowScoreNumber", setNoticeToplay);
        GameObject.Find("RankingList").GetComponent<PlaygieRankingList>().setCurrentGameRanking(setNoticeToplay, nowScore);

        //プレイギー登録済みの場合
        if (PlaygieController.hasRegistered())
        {
            PlaygieController.asyncSendScoreToFriendBattle(nowScore, string.Empty);
        }
        //プレイギー用フレバスランキングの記録時間切り替わり時間
        GameObject.Find("TimeLimitText").GetComponent<TextMesh>().text = PlaygieController.getCurrentRankingTimeLimit();

        changeLifeIcon();
        getPresents();
        //アチーブメント通知
        int archiveAchived = Record.CheckArchievementScore(nowScore);
        // The returned value is the highest threshold newly passed, and 0 means none was passed.
        if (archiveAchived != 0)
        {
            GameObject.Find("PlaygieController").GetComponent<PlaygieAlertManager>().showAchivementMessage(archiveAchived);
        }
    }
    void OnEnable()
    {
        LifeManager.updateLife += changeLifeIcon;
        PresentManager.GetPresentsCallback += getPresents;
        GameObject.Find("TimeLimitText").GetComponent<TextMesh>().text = PlaygieController.getCurrentRankingTimeLimit();
        changeLifeIcon();
    }
    void OnDisable()
    {
        LifeManager.updateLife -= changeLifeIcon;
        PresentManager.GetPresentsCallback -= getPresents;
    }
    public void changeLifeIcon()
    {
        GameObject.Find("LifeSymbol").renderer.material.mainTexture = Resources.Load("Textures/FriendBattle/TextureIconPlaygieLife0" + LifeManager.LifeImageNumber()) as Texture;
    }
    public void getPresents()
    {
        GameObject badge = GameObject.Find("LifeBadge");
        if (PresentManager.hasLife())
        {
            badge.renderer.enabled = true;
        }
        else
        {
            badge.renderer.enabled = false;
        }
    }
    // Update is called once per frame
    void Update()
    {
        //リトライの場合移動
        int retryKeyVal = PlayerPrefs.GetInt(retryFromPlugin, 0);
        if (retryKeyVal == 1)
        {
            // The flag is cleared before the life check, so each retry request is used up once,
            // even when there is no life and the scene does not change.
            PlayerPrefs.SetInt(retryFromPlugin, 0);
            if (LifeManager.CheckLife())
            {
                GameObject.Find("SceneManager").GetComponent<SceneManager>().SwitchScene("Retry");
            }
        }
        GameObject.Find("LifeTextMesh").GetComponent<TextMesh>().text
            = LifeManager.GetLifeIncrementalRestTimeString();
    }
}
