/*
 * Holds loose state that is not tied to a user: the last chosen menu, medal totals, a route flag
 * and a per-friend play log map. The two medal totals are rebuilt on demand by walking series 1
 * through 3 through DataManager and its save data.
 */
using System.Collections.Generic;

// クラス化していないバラバラの変数を突っ込みます。半サーバーサイド関係はこっちにいれることにしました。
public class VolatileData
{
	// ユーザーに関連しないで保持し続けたい変数。

	public int LastSelectMenu;

	///////////////////////////////////////////////////////////////
	// メダル計算。

	public int UnlockedMedalTotal;
	public int MedalTotal;

	///////////////////////////////////////////////////////////////
	// 巡回用。

	public bool IsRouteOpen;

	///////////////////////////////////////////////////////////////
	// フレンドリスト用。

	public Dictionary<string, FriendPlayLog> FriendPlayLogMap;

	///////////////////////////////////////////////////////////////
	//	コンストラクタ

	public VolatileData()
	{
		LastSelectMenu = 1;

		UnlockedMedalTotal = 0;
		MedalTotal = 0;

		IsRouteOpen = false;

		FriendPlayLogMap = new Dictionary<string, FriendPlayLog>();
	}

	// 解放済メダルを集計します。
	public void UpdateUnlockedMedalTotal()
	{
		var medals = 0;
		// The range is inclusive, so series 1, 2 and 3 are each read.
		for (var series = 1; series <= 3; ++series)
		{
			var stageList = DataManager.GetSeriesStageInfo(series);

			// シリーズのタイトルデータ情報。
			var data = DataManager.SaveData.GetTitle(series);

			// A stage adds its UnlockMedals only if it is not a puppet, is unlocked, and was not
			// obtained by succession.
			foreach (var pair in stageList)
			{
				// パペットはカウントしない。
				if (pair.Type == (int)StageTypeKind.Puppet)
				{
					continue;
				}

				// 解放していないステージの場合はスキップ。
				if (!data.IsUnlockStage(pair.Stage))
				{
					continue;
				}

				// 継承取得したステージの場合はスキップ。
				if (data.IsSuccession(pair.Stage))
				{
					continue;
				}

				// ステージのメダル数のたし算。
				medals += pair.UnlockMedals;
			}
		}

		// 引き継ぎで失われるメダルがあります。
		medals -= DataManager.SaveData.TotalMedalsPassStage();

		// The stored value is the sum minus TotalMedalsPassStage, for example 30 - 5 = 25; nothing
		// clamps it at zero.
		UnlockedMedalTotal = medals;
	}

	// 消費メダルを集計します。
	public void UpdateMedalTotal()
	{
		var medalTotal = 0;
		for (var series = 1; series <= 3; ++series)
		{
			// シリーズのタイトルデータ情報。
			medalTotal += DataManager.SaveData.GetTitle(series).GetTotalCoinCount();
		}

		// The field is assigned only once every series has been summed.
		MedalTotal = medalTotal;
	}

	// シーケンス基点で最新の友達送信リストの情報でプレイログを更新します。
	public void UpdateFriendPlayLog()
	{
	}
}
