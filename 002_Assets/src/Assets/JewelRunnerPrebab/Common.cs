using UnityEngine;

public enum HORIZONTAL_POS{ LEFT = 0, CENTER, RIGHT };
public enum VERTICAL_POS{ TOP = -1, MIDDLE = 0, BOTTOM = 1 };
public enum	TIMING{	ONENABLE = 0,	START };
public enum PRESET_TYPE { STANDARD = 0,	SMALL};
public enum MISS { FALL = 0,	CRASH = 1 };

public enum LIVE{	PLAYER_MISS = 0,		// プレイヤーがミスした
					PLAYER_MISS_FALL,		// プレイヤーが落下した
					PLAYER_MISS_CRASH,		// プレイヤーが壁にぶつかった
									
					ITEM_SUPERTURBO,		// スーパーターボを獲得した
					POINT_MILESTONE_100M,	// 100mメートル毎
					
					MEDAL_COMPLETE,			// メダルを完全取得した
					MEDAL_FIRST,			// 順位ボーナス1位獲得です
					MEDAL_SECOND,			// 順位ボーナス2位獲得です
					MEDAL_THIRD,			// 順位ボーナス3位獲得です
					
					VEHICLE_STRIP,			// 乗り物リセットです
					VEHICLE_GLIDER,			// グライダー獲得です
					VEHICLE_PROPELLER,		// プロペラ獲得です
					VEHICLE_ROCKET,			// ロケット獲得です
										
					RIVAL_MISS_FALL,		// ライバルが落下した
					RIVAL_MISS_CRASH,		// ライバルが接触した
					RIVAL_ENCOUNT,			// ライバルとの接触回避
					RIVAL_REVIVE,			// ライバルが復活した
					
					HISCORE,				// ハイスコア更新
					
					POINT_MILESTONE_2500M,	// 2500m毎
					POINT_MILESTONE_5000M,	// 5000m毎
					POINT_MILESTONE_10000M,	// 10000m毎
					POINT_MILESTONE_15000M,	// 15000m毎
					POINT_MILESTONE_25000M,	// 25000m毎
					POINT_MILESTONE_50000M,	// 50000m毎
					POINT_MILESTONE_75000M,	// 75000m毎
					POINT_MILESTONE_100000M,	// 100000m毎
					POINT_MILESTONE_200000M,	// 200000m毎
					POINT_MILESTONE_OVERLIMIT,	// 超最大
					TIME_MIDNIGHT,				// 深夜アイコン
					TIME_MIDNOON,				// 真昼アイコン
					POINT_GOAL,					// ゴール、ゲームオーバー
					
					RIVAL_ALERT,			// ライバル警告
					NONE
};
