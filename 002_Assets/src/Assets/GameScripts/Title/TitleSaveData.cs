/// <summary>
/// Holds one title's saved progress as per-stage arrays of int flags and answers progress questions
/// from them. Stage and course numbers come in 1-based and are turned into array indexes by
/// subtracting one. The setters write whole values (1 or 0). The readers either test bit 0 through
/// CheckFlag (unlock, clear, crown, succession) or count the low three bits through CountFlag
/// (coins). The unlock checks chain together: IsRevealed calls IsUnlockStage and IsUnlockable,
/// which use IsClear on the previous stage's last course and the coin total from GetTotalCoinCount,
/// with stage limits read from DataManager.
/// </summary>
public class TitleSaveData
{
    public TitleSaveData( string titleName ) { TitleName = titleName; }

    public string TitleName { get; private set; }
    public int[][]  NormalCoinFlag;
    public int[][]  NormalCrownFlag;
    public int[][]  NormalClearFlag;
    public int[]    NormalUnlockFlag;
    public int[]    NormalSuccessionFlag;
    public int      LastSelectStage;
    public int      LastSelectSpecialStage;
    public int[]    LastSelectCourse;
    public bool     IsSawEnding;
    public bool     IsSuccessionCompleted;  // foreverモードの引き継ぎ完了フラグ

    public void SetLastPlay( int stage, int course )
    {
        // Add-on stages keep their own last-selected slot, so picking one leaves LastSelectStage
        // as it was; the course is stored by stage number in the same LastSelectCourse array
        // either way.
        if( AppManager.IsAddonStage( stage ) )
        {
            LastSelectSpecialStage = stage;
        }
        else
        {
            LastSelectStage = stage;
        }
        LastSelectCourse[stage - 1] = course;
    }

    public void UnlockStage( int stageNo ) { NormalUnlockFlag[stageNo - 1] = 1; }


    public bool ClearCourse( int stageNo, int courseNo )
    {
        bool firstClear = false;
        int[] clearArray = NormalClearFlag[stageNo - 1];
        // A course counts as newly cleared only when its whole flag value is 0; a value with any
        // bit set gives false, and the next line then replaces all bits with 1.
        firstClear = clearArray[courseNo - 1] == 0;
        clearArray[courseNo - 1] = 1;
        return firstClear;
    }

	//----------------------------
    public void LockStage( int stageNo ) { NormalUnlockFlag[stageNo - 1] = 0; }

    //----------------------------
    public int GetTotalCoinCount()
    {
        // 全ステージのコイン取得数を返す
        int totalCount = 0;
        // Sums stages 1 to 32, so NormalCoinFlag needs at least 32 entries or the indexing in
        // GetStageCoinCount throws.
        for( int i = 1; i <= 32; i++ )
        {
            totalCount += GetStageCoinCount( i );
        }
        return totalCount;
    }

    //----------------------------
    public int GetStageCoinCount( int stageNo )
    {
        // ステージでのコイン取得数を返す
        int achieveCount = 0;
        int[] stageCoinFlag = NormalCoinFlag[stageNo - 1];
        for( int course = 0; course < stageCoinFlag.Length; course++ )
        {
            // Only the lowest three bits count as coins: a flag of 5 (binary 101) adds 2, and a
            // flag of 8 (bit 3 only) adds nothing.
            achieveCount += CountFlag( stageCoinFlag[course], 3 );
        }
        return achieveCount;
    }

    //----------------------------
    public int GetCourseCoinCount( int stageNo, int courseNo )
    {
        // ステージのコース毎のコイン取得数を返す(３枚目が取れてれば+1)
        int coinFlag = NormalCoinFlag[stageNo - 1][courseNo - 1];
        return CountFlag( coinFlag, 3 );
    }

    //----------------------------
    public int GetStageCrownCount( int stageNo )
    {
        // ステージでのクラウン取得数を返す
        int achieveCount = 0;
        int[] stageCrownFlag = NormalCrownFlag[stageNo - 1];
        for( int course = 0; course < stageCrownFlag.Length; course++ )
        {
            // Each course adds at most one crown, taken from bit 0 of its flag.
            achieveCount += CheckFlag( stageCrownFlag[course], 0 ) ? 1 : 0;
        }
        return achieveCount;
    }

    //----------------------------
    public bool IsGetCrown( int stageNo, int courseNo )
    {
        int crownFlag = NormalCrownFlag[stageNo - 1][courseNo - 1];
        return CheckFlag( crownFlag, 0 );
    }

    //----------------------------
    public bool IsUnlockStage( int stageNo )
    {
        // 開放済みかどうかを返す

        // AllOpenモードなら無条件で開放済み
        if( DataManager.IsAllOpen )
        {
            return true;
        }

        int unlockFlag = NormalUnlockFlag[stageNo - 1];
        return CheckFlag( unlockFlag, 0 );
    }

    //----------------------------
    public bool IsSuccession( int stageNo )
    {
        // 引き継ぎモードかを返す
        int successionFlag = NormalSuccessionFlag[stageNo - 1];
        return CheckFlag( successionFlag, 0 );
    }

    //----------------------------
    public bool IsClear( int stageNo, int courseNo )
    {
        // クリア済みかどうかを返す

        // AllOpenモードなら無条件でクリア済み
        if( DataManager.IsAllOpen )
        {
            return true;
        }

        int clearFlag = NormalClearFlag[stageNo - 1][courseNo - 1];
        return CheckFlag( clearFlag, 0 );
    }

    //----------------------------
    public bool IsClearPreviousStage( int stageNo )
    {
        // 開放条件を満たしているかどうかを返す

        // 既に開放済みなら falseを返す
        if( IsUnlockStage( stageNo ) )
        {
            // IsUnlockStage is true for every stage in AllOpen mode, so in that mode this method
            // always returns false.
            return false;
        }

        // １ステージならクリアしてる
        if( stageNo == 1 )
        {
            return true;
        }

        // 前ステージの最終コースがクリアできてるか
        StageInfo prevStage = DataManager.GetStageInfo( stageNo - 1 );
        // Without info for the previous stage, the stage is treated as not meeting the condition.
        if( prevStage != null )
        {
            // StageMax is used as the 1-based number of the previous stage's last course; for
            // example, stageNo 4 with StageMax 5 reads NormalClearFlag[2][4].
            if( IsClear( stageNo - 1, prevStage.StageMax ) )
            {
                return true;
            }
        }

        return false;
    }


    //-----------------------------------
    public bool IsUnlockable( int stageNo )
    {
        // プレゼント開放できる条件かを返す

        // 既に開放済みなら falseを返す
        if( IsUnlockStage( stageNo ) )
        {
            // As in IsClearPreviousStage, AllOpen mode makes this return false because
            // IsUnlockStage is then true.
            return false;
        }

        // １ステージなら開放できる
        if( stageNo == 1 )
        {
            return true;
        }

        // 対象ステージの開放コイン条件
        StageInfo currentStage = DataManager.GetStageInfo( stageNo );
        // 前ステージの最終コース
        StageInfo prevStage = DataManager.GetStageInfo( stageNo - 1 );

        // 取得したコイン数
        int totalCoinCount = GetTotalCoinCount();

        // 前ステージのコースを全てをクリアしていて、規定数以上のコインを獲得しているか
        if( IsClear( stageNo - 1, prevStage.StageMax ) &&
            totalCoinCount >= currentStage.UnlockMedals )
        {
            // Example: with the previous stage's last course cleared, UnlockMedals 30 and a total
            // of 28 coins, this branch is skipped until two more coins are taken.
            return true;
        }
        return false;
    }

    //-----------------------------------
    public bool IsRevealed( int stageNo )
    {
        // 表示条件を満たしているかどうかを返す

        for( int i = stageNo - 1; i > 1; i-- )
        {
            // Walks back from the stage before stageNo down to stage 2, never checking stage 1;
            // for stageNo 5 it checks 4, 3 and 2 and reveals as soon as one is unlocked or
            // unlockable.
            if( IsUnlockStage( i ) || IsUnlockable( i ) )
            {
                return true;
            }
            // 開放ステージにコイン条件があるなら切る
            if( DataManager.GetStageInfo( i ).UnlockMedals > 0 )
            {
                // A stage with a coin requirement that is neither unlocked nor unlockable hides
                // every stage after it; stages without one let the walk go further back.
                return false;
            }
        }

        // Reached when no earlier stage blocks, including stageNo 1 and 2 where the loop body
        // never runs.
        return true;
    }

    //----------------------------
    public int GetLastPlayCourse( int stage )
    {
        // １オリジン
        int index = stage - 1;
        return LastSelectCourse[index];
    }

    //----------------------------
    private int CountFlag( int flag, int digits )
    {
        int sum = 0;
        for( int i = 0; i < digits; i++ )
        {
            // Counts set bits among the lowest digits bits only; any higher bits are ignored.
            sum += ( flag & ( 1 << i ) ) != 0 ? 1 : 0;
        }
        return sum;
    }

    //----------------------------
    private bool CheckFlag( int flag, int bitNum )
    {
        return ( flag & ( 1 << bitNum ) ) != 0;
    }
}
