/*
 * Keeps a capped life count in PlayerPrefs and regenerates it lazily: every public read or write
 * first runs UpdateRecovery, which turns time elapsed on the device clock since a stored start
 * tick into whole lives. The start tick is written only when the count falls from full to below
 * the cap, and it is moved forward by whole intervals so that partial progress carries over.
 * Setting the count, raising the cap and recovering all notify listeners through updateLife.
 */
using System;
using UnityEngine;

/// <summary>
/// ライフ (セルタベックスのストック) の管理。
/// 上限を下回っている間は一定時間ごとに 1 つずつ回復する (時刻は端末の時計で数える)。
/// </summary>
public class LifeManager
{
	private const string P_LIFE = "life";
	private const string P_LIFE_MAX_ADDITION = "lifeMaxAddition";
	private const string P_LIFE_RECOVER_START_TIME = "lifeRecoverStartTime";
	private const int DEFAULT_LIFE_MAX = 5;
	/// <summary>
	/// Thirty minutes of waiting per recovered life.
	/// </summary>
	private const long LIFE_INTERVAL_SEC = 30 * 60;
	/// <summary>
	/// DateTime ticks per second (one tick is 100 ns), used to turn tick differences into seconds.
	/// </summary>
	private const long NANO = 10000000;
	private const int IMAGE_NUMBER_MAX = 5;

	/// <summary>
	/// ライフの数が変わった時の通知
	/// </summary>
	public static Action updateLife;

	/// <summary>
	/// 現在のライフ (回復分を反映する)
	/// </summary>
	public static int Life() {
		UpdateRecovery();
		return StoredLife();
	}

	/// <summary>
	/// ライフの上限
	/// </summary>
	public static int LifeMax() {
		return DEFAULT_LIFE_MAX + PlayerPrefs.GetInt(P_LIFE_MAX_ADDITION, 0);
	}

	/// <summary>
	/// ライフが残っているか
	/// </summary>
	public static bool CheckLife() {
		return Life() > 0;
	}

	public static void SetLife(int life) {
		UpdateRecovery();
		int before = StoredLife();
		life = Mathf.Max(0, life);
		// Only a fall from full starts the clock; dropping further while already below the cap
		// keeps the timer that is already running.
		if (before >= LifeMax() && life < LifeMax()) {
			// 上限を下回ったところから回復の時間を数える
			WriteRecoverStartTime(DateTime.Now.Ticks);
		}
		PlayerPrefs.SetInt(P_LIFE, life);
		if (before != life && updateLife != null) {
			updateLife();
		}
	}

	public static void AddLife(int value) {
		// Life() applies any pending recovery before the delta is added, so 2 stored plus one life
		// due, then minus 1, stores 2.
		SetLife(Life() + value);
	}

	public static void IncrementLife() {
		AddLife(1);
	}

	public static void DecrementLife() {
		AddLife(-1);
	}

	/// <summary>
	/// 上限まで回復する
	/// </summary>
	public static void FillLife() {
		if (Life() < LifeMax()) {
			SetLife(LifeMax());
		}
	}

	/// <summary>
	/// 上限を増やす
	/// </summary>
	public static void AddLifeMax(int value) {
		UpdateRecovery();
		bool wasFull = StoredLife() >= LifeMax();
		PlayerPrefs.SetInt(P_LIFE_MAX_ADDITION, PlayerPrefs.GetInt(P_LIFE_MAX_ADDITION, 0) + value);
		if (wasFull && StoredLife() < LifeMax()) {
			// 上限が上がって満タンでなくなったところから回復の時間を数える
			WriteRecoverStartTime(DateTime.Now.Ticks);
		}
		if (updateLife != null) {
			updateLife();
		}
	}

	/// <summary>
	/// ライフアイコンの画像番号 (0～5)
	/// </summary>
	public static int LifeImageNumber() {
		return Mathf.Clamp(Life(), 0, IMAGE_NUMBER_MAX);
	}

	/// <summary>
	/// 次の回復までの残り時間 (mm:ss)。上限以上なら空文字。
	/// </summary>
	public static string GetLifeIncrementalRestTimeString() {
		if (Life() >= LifeMax()) {
			return string.Empty;
		}
		// Life() has just applied recovery, so elapsed time is normally under one interval; for
		// example, 12 minutes elapsed leaves 1080 s, shown as 18:00, and the clamp shows 00:00 for
		// anything else.
		long restSec = LIFE_INTERVAL_SEC - GetPastSecFromRecoverStart();
		if (restSec < 0) {
			restSec = 0;
		}
		return string.Format("{0:00}:{1:00}", restSec / 60, restSec % 60);
	}

	private static int StoredLife() {
		// With no saved value the player starts full.
		return PlayerPrefs.GetInt(P_LIFE, LifeMax());
	}

	/// <summary>
	/// 経過時間分のライフを回復する
	/// </summary>
	private static void UpdateRecovery() {
		int life = StoredLife();
		int max = LifeMax();
		if (life >= max) {
			return;
		}
		long pastSec = GetPastSecFromRecoverStart();
		if (pastSec < LIFE_INTERVAL_SEC) {
			return;
		}
		long get = pastSec / LIFE_INTERVAL_SEC;
		// Example: cap 5, life 3 and 75 minutes elapsed gives get 2, so newLife is 5; with 35
		// minutes get is 1 and newLife is 4.
		int newLife = (int)Math.Min((long)max, life + get);
		// Advancing the start by whole intervals keeps the leftover: with 75 minutes elapsed and
		// life 2, the start moves on 60 minutes, leaving 15 toward the next life. At full the
		// start is left alone, because SetLife and AddLifeMax rewrite it when the count next falls
		// below the cap.
		if (newLife < max) {
			// 回復した分だけ開始時刻を進める
			WriteRecoverStartTime(ReadRecoverStartTime() + get * LIFE_INTERVAL_SEC * NANO);
		}
		PlayerPrefs.SetInt(P_LIFE, newLife);
		if (updateLife != null) {
			updateLife();
		}
	}

	private static long GetPastSecFromRecoverStart() {
		return (DateTime.Now.Ticks - ReadRecoverStartTime()) / NANO;
	}

	private static long ReadRecoverStartTime() {
		long ticks;
		if (long.TryParse(PlayerPrefs.GetString(P_LIFE_RECOVER_START_TIME, string.Empty), out ticks)) {
			return ticks;
		}
		// A missing or unparsable start tick counts as now, so no time has passed yet.
		return DateTime.Now.Ticks;
	}

	private static void WriteRecoverStartTime(long ticks) {
		PlayerPrefs.SetString(P_LIFE_RECOVER_START_TIME, ticks.ToString());
	}
}
