// セーブデータの配列の大きさと、ステージ種別の番号。

// ステージの種類 (シリーズ毎のステージ No. 1～32。TitleSaveData.GetTotalCoinCount が 32 ステージを数える)。
public enum StageKind
{
	NumOf = 32,
}

// ステージ毎のコースの数 (StageInfo.StageMax は 5 か 6)。
public enum StageLevelKind
{
	NumOf = 6,
}

// マスターデータの <Stage> のステージタイプ (StageInfo.StageType の続き)。
public enum StageTypeKind
{
	Puppet = 4,
}
