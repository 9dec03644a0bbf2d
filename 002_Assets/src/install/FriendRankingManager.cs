/*
 * Keeps this week's and last week's Grand Prix friend rankings from PlaygieController in two
 * static lists, and tracks whether fetches for them are still pending. UpdateRanking hooks the
 * callbacks once and copies the cached lists. When the player is logged in and online, it also
 * starts both fetches and raises their busy flags. Each fetch callback replaces its own list and
 * lowers its own flag. A matching error or alert message lowers both flags, so
 * IsFetchingFriendRankingData stays true until both fetches have returned or one has failed.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// グランプリのフレンドランキング (PlaygieController のグランプリランキングを保持する)
/// </summary>
public static class FriendRankingManager {
    #region property
    /// <summary>今週のランキング (Binding.cRanking のリスト, 届くまでは空)</summary>
    public static ArrayList CurrentFriendRanking { get; private set; } = new ArrayList();
    /// <summary>先週のランキング (Binding.cRanking のリスト, 届くまでは空)</summary>
    public static ArrayList PreviousFriendRanking { get; private set; } = new ArrayList();

    public static bool IsFetchingFriendRankingData {
        get { return _isFetchingCurrent || _isFetchingPrevious; }
    }
    private static bool _isFetchingCurrent = false;
    private static bool _isFetchingPrevious = false;
    /// <summary>
    /// Prevents adding the four callbacks a second time, which would make each of them run twice
    /// per notification.
    /// </summary>
    private static bool _isRegistered = false;
    #endregion

    //===========================================================
    // non private method
    //===========================================================
    /// <summary>
    /// 保持しているランキングを更新し, オンラインならサーバーから取り直す
    /// </summary>
    public static void UpdateRanking() {
        // Runs before the login check, so the callbacks are in place even when this call returns
        // early.
        RegisterCallbacks();

        if( !PlaygieController.isLoggedinMember() ) {
            // プレイギー未ログイン: ランキングに載るフレンドはいない
            return;
        }

        // 手元にあるランキング
        CurrentFriendRanking = PlaygieController.getRankingCurrentGrandPrix();
        // Both lists are replaced outright with the current cache, so callers have the cached data
        // while the fetches are in flight.
        PreviousFriendRanking = PlaygieController.getRankingPreviousGrandPrix();

        if( Application.internetReachability == NetworkReachability.NotReachable ) {
            return;
        }

        // The flags are raised before the calls so that a callback arriving at once still lowers
        // them. Raised afterwards, they would overwrite that callback's reset and stay true.
        _isFetchingCurrent = true;
        _isFetchingPrevious = true;
        PlaygieController.asyncFetchRankingCurrentGrandPrix();
        PlaygieController.asyncFetchRankingPreviousGrandPrix();
    }

    /// <summary>
    /// グランプリのスコアを送る (挑戦回数はオプションに入れる)
    /// </summary>
    public static void SendScore( int score, int tries ) {
        // The tries count travels as a decimal string in the option field, which GetTries parses
        // back. For example, 3 tries is sent as "3".
        PlaygieController.asyncSendScoreToGrandPrix( score, tries.ToString() );
    }

    /// <summary>
    /// ランキングのオプションに入っている挑戦回数
    /// </summary>
    public static int GetTries( Binding.cRanking ranking ) {
        int tries = 0;
        // A null entry, or an option that int.TryParse rejects such as "abc", yields 0 tries.
        if( ranking == null || !int.TryParse( ranking.option, out tries ) ) {
            return 0;
        }
        return tries;
    }

    /// <summary>
    /// ランキングデータの複製
    /// </summary>
    public static ArrayList CloneRankingData( ArrayList source ) {
        if( source == null ) {
            return null;
        }

        ArrayList clone = new ArrayList();
        // Builds new objects field by field, so editing the clone does not change the source
        // entries. A non-cRanking element throws InvalidCastException.
        foreach( Binding.cRanking data in source ) {
            Binding.cRanking copy = new Binding.cRanking();
            copy.friend.playgieId = data.friend.playgieId;
            copy.friend.name = data.friend.name;
            copy.friend.isUsingApp = data.friend.isUsingApp;
            copy.rank = data.rank;
            copy.score = data.score;
            copy.isSelf = data.isSelf;
            copy.isFriend = data.isFriend;
            copy.option = data.option;
            clone.Add( copy );
        }
        return clone;
    }

    //===========================================================
    // private method
    //===========================================================
    private static void RegisterCallbacks() {
        if( _isRegistered ) {
            return;
        }
        _isRegistered = true;
        PlaygieController.asyncFetchRankingCurrentWithStageCallback += OnFetchRankingCurrent;
        PlaygieController.asyncFetchRankingPreviousWithStageCallback += OnFetchRankingPrevious;
        PlaygieController.errorMessageCallback += OnFetchError;
        PlaygieController.alertMessageCallback += OnFetchError;
    }

    private static void OnFetchRankingCurrent( string stageId ) {
        // Any stage id other than GRANDPRIX is ignored, which leaves both the list and its flag
        // unchanged.
        if( stageId != PlaygieController.GRANDPRIX ) {
            return;
        }
        CurrentFriendRanking = PlaygieController.getRankingCurrentGrandPrix();
        _isFetchingCurrent = false;
    }

    private static void OnFetchRankingPrevious( string stageId ) {
        if( stageId != PlaygieController.GRANDPRIX ) {
            return;
        }
        PreviousFriendRanking = PlaygieController.getRankingPreviousGrandPrix();
        _isFetchingPrevious = false;
    }

    // 取得に失敗したら待つのをやめる
    private static void OnFetchError( string message ) {
        // Matching is by substring of the message text. One match ends both waits even if only one
        // fetch failed, and the lists keep their previous contents.
        if( message.IndexOf( "asyncFetchRanking" ) >= 0 ) {
            _isFetchingCurrent = false;
            _isFetchingPrevious = false;
        }
    }
}
