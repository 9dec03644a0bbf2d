// セーブデータの配列の大きさと、ステージ種別の番号。

// ステージの種類 (シリーズ毎のステージ No. 1～32。TitleSaveData.GetTotalCoinCount が 32 ステージを数える)。
public enum StageKind
{
	NumOf = AppConst.TOUR_NORMAL_STAGE_MAX,
}

// ステージ毎のコースの数。
public enum StageLevelKind
{
	NumOf = AppConst.TOUR_COURSE_MAX,
}

// マスターデータの <Stage> のステージタイプ (StageInfo.StageType の続き)。
public enum StageTypeKind
{
	Puppet = 4,
}
