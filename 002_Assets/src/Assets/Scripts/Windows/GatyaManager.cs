/*
 * Keeps bike unlocks, the selected bike and free gacha tickets in PlayerPrefs. Tickets cap at
 * MAX_GATYA_TICKETS. Using a ticket from full records the current DateTime ticks as the start of a
 * recharge. UpdateGatyaTicket then adds one ticket per eight hours elapsed and moves the start
 * time forward by the intervals consumed. Remaining time feeds the text display and the local
 * notification.
 */
using UnityEngine;

public class GatyaManager {
	public const int NORMAL = -1;
	public const int MOSAIC = 0;
	public const int HOURSE_HEAD = 1;
	public const int SNAKE = 2;
	public const int STARBUCKS = 3;
	public const int CHAINESE_HEAD = 4;
	public const int CHICKEN_HEAD = 5;
	public const int POLAR_BEAR = 6;
	public const int DOKAN = 7;
	public const int PANDA_CAR = 8;
	public const int DANGO = 9;
	public const int SUN_FLOWER = 10;
	public const int CHIKUWA = 11;
	public const int BENKI = 12;
	public const int SOBA = 13;
	public const int UKIWA = 14;
	public const int TUKTUK = 15;
	public const int DEMAE = 16;
	public const int DONUT = 17;
	public const int SUSHI = 18;
	public const int GOHAN = 19;
	public const int NORVORIA_PAKER = 20;
	public const int NORVORIA_OKAN = 21;
	public const int NORVORIA_LOVER = 22;
	public const int NORVORIA_BAGIE = 23;
	public const int NORVORIA_ZATSUGIDAN = 24;
	/// <summary>
	/// Counts the ids 0 to 24; the default bike -1 lies outside this range.
	/// </summary>
	public const int BIKE_ID_LENGTH = 25;

	private const string P_SELECTED_BIKE = "selectedBike";
	private const string P_AVAILABLE_BIKE_NO = "availableBikeNo";

	// ガチャチケット
	private const int MAX_GATYA_TICKETS = 1;
	private const string P_FREE_BIKE_GATYA_TICKET = "freeBikeGatyaTicket";
	private const string P_GATYA_TICKET_REVIVE_TIME = "gatyaTIcketReviveTime";
	/// <summary>
	/// DateTime ticks are 100 ns each, so this is ticks per second and turns tick differences into
	/// seconds.
	/// </summary>
	private const int NANO = 10000000;
	/// <summary>
	/// Eight hours, 28800 seconds.
	/// </summary>
	private const long TICKET_INTERVAL_SEC = 1 * 60 * 60 * 8;

	/// <summary>
	/// 現在カレントなバイクのIDを取得する
	/// 無ければ -1(デフォルトのバイク)
	/// </summary>
	public static int GetCurrentBikeId () {
		return PlayerPrefs.GetInt(P_SELECTED_BIKE, -1);
	}

	/// <summary>
	/// カレントのバイクをセットする
	/// </summary>
	public static void SetCurrentBike (int index) {
		PlayerPrefs.SetInt(P_SELECTED_BIKE, index);
	}

	/// <summary>
	/// 指定のバイクを使えるかどうか
	/// </summary>
	public static bool IsBikeAvailable(int index) {
		if (index == NORMAL) {
			return true;
		}
		// Each bike has its own key, "availableBikeNo" plus the id, where 1 means unlocked; the
		// default bike needs no key.
		return PlayerPrefs.GetInt(P_AVAILABLE_BIKE_NO + index.ToString(), 0) == 1 ? true : false;
	}

	/// <summary>
	/// バイクを開放する
	/// </summary>
	public static void UnlockBike(int index) {
		PlayerPrefs.SetInt(P_AVAILABLE_BIKE_NO + index.ToString(), 1);
	}

	/// <summary>
	/// 無料バイトで当てられるバイクをランダムで取得
	/// </summary>
	public static int GetRandomFreeBikeId () {
		// The int overload of Random.Range excludes the maximum, so this yields 0 to 19.
		return UnityEngine.Random.Range(0, NORVORIA_PAKER);
	}

	/// <summary>
	/// しまむらプランで当てられるバイクをランダムで取得
	/// </summary>
	/// <returns>The random norvoria bike identifier.</returns>
	public static int GetRandomNorvoriaBikeId () {
		// Yields 20 to 24.
		return UnityEngine.Random.Range(NORVORIA_PAKER, BIKE_ID_LENGTH);
	}

	/// <summary>
	/// 現在のガチャチケット数を取得
	/// </summary>
	public static int GetCurrentGatyaTicketsSum () {
		// A missing key counts as a full stock.
		return PlayerPrefs.GetInt(P_FREE_BIKE_GATYA_TICKET, MAX_GATYA_TICKETS);
	}

	/// <summary>
	/// ガチャを回せるかどうか
	/// </summary>
	public static bool IsAvailableUseFreeGatya() {
		return GetCurrentGatyaTicketsSum() > 0 ? true : false;
	}

	/// <summary>
	/// ガチャチケットを一つ消費
	/// </summary>
	public static void UseGatyaTicket() {
		// The recharge start is recorded only when going from full, so a recharge already running
		// keeps its timer.
		int current = GetCurrentGatyaTicketsSum();
		if (current > 0) {
			if (current == MAX_GATYA_TICKETS) {
				// 消費前最大値だったらリセット確定
				SetTicketsUsedTime();
			}
			--current;
			PlayerPrefs.SetInt(P_FREE_BIKE_GATYA_TICKET, current);
		}
	}

	/// <summary>
	/// ガチャチケットを加算
	/// </summary>
	public static void AddGatyaTicket() {
		int current = GetCurrentGatyaTicketsSum();
		// No cap is applied here, so the count can exceed the maximum; UpdateGatyaTicket returns
		// early for such counts.
		PlayerPrefs.SetInt(P_FREE_BIKE_GATYA_TICKET, current + 1);
	}

	/// <summary>
	///　リロード時にチケットを回復してあげる必要がある
	/// </summary>
	public static void UpdateGatyaTicket() {
		// Example: 0 tickets and 20 hours elapsed gives 2 earned, capped to 1. Below the cap, the
		// start time moves forward by whole intervals so the remainder carries over.
		int sum = GetCurrentGatyaTicketsSum();
		if (sum >= MAX_GATYA_TICKETS) {
			return;
		}
		long diff = GetPastSecFromTicketUsedTime();
		if (diff >= TICKET_INTERVAL_SEC) {
			int get = Mathf.FloorToInt(diff / TICKET_INTERVAL_SEC);
			int newSum = sum + get;
			if (newSum >= MAX_GATYA_TICKETS) {
				newSum = MAX_GATYA_TICKETS;
			} else {
				// 毎回都度の開始、時間をリセットしてからチケット数をセット
				diff = get * TICKET_INTERVAL_SEC;
				// Converts the consumed seconds back into DateTime ticks before adding them to the
				// stored start.
				ResetTicketUsedTime(diff * NANO);
			}
			PlayerPrefs.SetInt(P_FREE_BIKE_GATYA_TICKET, newSum);
		}
	}

	/// <summary>
	/// チャージ処理を開始する（時刻を記録する）
	/// </summary>
	private static void SetTicketsUsedTime() {
		// Stores the current time as a decimal string of DateTime ticks.
		WriteTicketsUsedTime(System.DateTime.Now.Ticks.ToString());
	}

	/// <summary>
	/// チャージのために再度時間をセットしてあげる
	/// </summary>
	private static void ResetTicketUsedTime(long addNanoSec) {
		WriteTicketsUsedTime((GeTicketsUsedTime() + addNanoSec).ToString());
	}

	/// <summary>
	/// チケット使用時の時刻情報を保存
	/// </summary>
	private static void WriteTicketsUsedTime(string time) {
		PlayerPrefs.SetString(P_GATYA_TICKET_REVIVE_TIME, time);
	}

	/// <summary>
	/// チケットが一枚配布される通知の予約を取得
	/// </summary>
	public static void SetNotification() {
		PlaygieController.clearLocalNotification();
		if (GetCurrentGatyaTicketsSum() < MAX_GATYA_TICKETS && AppPlaygieManager.EnableNotification) {
			int restSec = GetTicketReviveSeconds();
			// The notification fires at now plus the remaining recharge seconds, passed as a
			// formatted local date string.
			string notificationDate = System.DateTime.Now.AddSeconds(restSec).ToString("yyyy/MM/dd HH:mm:ss");
			PlaygieController.setLocalNotification("ガチャチケットが配布されました！", notificationDate);
		}
	}

	/// <summary>
	/// チケット使用時の時刻情報を取得
	/// </summary>
	private static long GeTicketsUsedTime() {
		// Expects the key to already hold a tick string, which is written the first time a ticket
		// is used from full.
		return System.Convert.ToInt64(PlayerPrefs.GetString(P_GATYA_TICKET_REVIVE_TIME));
	}

	/// <summary>
	/// 文字列で残り時間を取得
	/// </summary>
	public static string GetTicketReviveRestTime () {
		// 5000 s gives "1時間", 90 s gives "1分", and exactly 60 s gives "60秒" because the minute
		// branch needs more than 60.
		int restSec = GetTicketReviveSeconds();
		if (restSec >= 60 * 60) {
			return Mathf.FloorToInt(restSec / (60 * 60)) + "時間";
		} else if (restSec > 60) {
			return Mathf.FloorToInt(restSec / 60) + "分";
		} else {
			return restSec + "秒";
		}
	}

	/// <summary>
	/// チケット回復までの残り秒を取得
	/// </summary>
	public static int GetTicketReviveSeconds() {
		long pastSec = GetPastSecFromTicketUsedTime();
		// Becomes zero or negative once eight hours have passed and UpdateGatyaTicket has not yet
		// counted them.
		return (int)(TICKET_INTERVAL_SEC - pastSec);
	}

	/// <summary>
	/// チャージを開始した時刻からの経過秒数を取得
	/// </summary>
	private static long GetPastSecFromTicketUsedTime () {
		// Whole seconds are obtained by dividing ticks by NANO, truncating any fraction.
		long pastSec = Mathf.FloorToInt(GetPastNanoSecFromTicketUsedTime() / NANO);
		return pastSec;
	}

	/// <summary>
	/// チャージを開始した時刻からの経過　ナノ秒　を取得
	/// </summary>
	private static long GetPastNanoSecFromTicketUsedTime () {
		System.DateTime D = System.DateTime.Now;
		long currentTicks = D.Ticks;
		long tickDifference = currentTicks - GeTicketsUsedTime();
		return tickDifference;
	}
}
