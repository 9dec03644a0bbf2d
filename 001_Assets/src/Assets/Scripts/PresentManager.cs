/*
 * Manages in-game presents over PlaygieController: it fetches presents, sorts them by category
 * into four static lists, raises static events telling listeners which kinds arrived, and later
 * redeems each list on the server. It also enforces a five-hour cooldown per action and friend,
 * storing the last time as tick strings in PlayerPrefs. Fetch results arrive through a
 * PlaygieController callback that an enabled instance subscribes to, so a PresentManager must
 * exist in the scene and have run Awake before any static list method is used.
 */
using UnityEngine;
using System.Collections;
public class PresentManager : MonoBehaviour
{
	/// -----------------------------------------
	/// 定数
	/// -----------------------------------------
	private const string REQUEST_LIFE = "PlaygieRequest";
	private const string SEND_LIFE = "PlaygieLife";
	private const string REWARD_INVITE_INTRODUCER = "REWARD_INVITE_INTRODUCER";
	private const string REWARD_INVITE_ENTRANT = "REWARD_INVITE_ENTRANT";
	private const string RECIEVE_PRESENT = "RecievePresent";
	/// <summary>
	/// One interval in seconds, shared by the present fetch, life requests and life sends.
	/// </summary>
	private const long REQUEST_INTERVAL = 18000L; // 5時間(秒)

	/// -----------------------------------------
	/// 変数
	/// -----------------------------------------
	private static ArrayList rewardList;	// 紹介者報酬リスト
	private static ArrayList requestList;	// リクエストリスト
	private static ArrayList lifeList;		// ライフリスト
	private static ArrayList introducerList;	// 紹介者リスト
	/// <summary>
	/// Static, so only the first fetch after the app starts skips the cooldown check; it is not
	/// stored in PlayerPrefs.
	/// </summary>
	private static bool isFirstTime = true;	// 初めてかどうかのフラグ

	public static event System.Action GetPresentsCallback;
	public static event System.Action GetInviteCallback;
	public static event System.Action GetEntrantCallback;
	public static event System.Action GetRequestCallback;
	public static event System.Action GetLifeCallback;

	/// <summary>
	/// 起動時呼び出し
	/// </summary>
	void Awake()
	{
		// The lists are created only here, so the static accessors and getPresents would fail on
		// null if called before an instance wakes.
		rewardList = new ArrayList();
		requestList = new ArrayList();
		lifeList = new ArrayList();
		introducerList = new ArrayList();
	}

	void Start()
	{
	}

	/// <summary>
	/// PlaygieControllerのデリゲート結果を各デリゲートに登録する
	/// </summary>
	void OnEnable()
	{
		// Subscribing in OnEnable and removing in OnDisable keeps a disabled or destroyed instance
		// from receiving callbacks and avoids double subscription when it is re-enabled.
		PlaygieController.asyncRequestLifeCallback += SuccessRequest;
		PlaygieController.asyncSendLifeCallback += SuccessSendLife;
		PlaygieController.asyncFetchPresentsCallback += getPresents;
	}
	void OnDisable()
	{
		PlaygieController.asyncRequestLifeCallback -= SuccessRequest;
		PlaygieController.asyncSendLifeCallback -= SuccessSendLife;
		PlaygieController.asyncFetchPresentsCallback -= getPresents;
	}


	/// <summary>
	/// ライフをリクエストするキー
	/// </summary>
	public static string requstLifeKey()
	{
		return REQUEST_LIFE;
	}
	/// <summary>
	/// ライフを送るキー
	/// </summary>
	public static string sendLifeKey()
	{
		return SEND_LIFE;
	}

	/// <summary>
	/// プレゼントの取得(外部から呼ぶ関数)
	/// </summary>
	public static void asyncFetchPresents()
	{
		if (isFirstTime || checkEnableTime(RECIEVE_PRESENT))
		{
			PlaygieController.asyncFetchPresents();
			// The time is saved when the fetch is sent, not when it succeeds, so a failed fetch
			// still starts the five-hour wait.
			saveRequestDate(RECIEVE_PRESENT);
			isFirstTime = false;
		}
	}

	/// <summary>
	/// プレゼントの取得
	/// </summary>
	public static void getPresents()
	{
		// Clearing first makes each fetch replace the lists rather than add to them; an empty
		// result leaves them all empty and raises no events, not even GetPresentsCallback.
		requestList.Clear();
		lifeList.Clear();
		rewardList.Clear();
		introducerList.Clear();

		ArrayList presentList = PlaygieController.getPresentList();

		if (presentList.Count == 0)
		{
			return;
		}

		bool isInvite = false;
		bool isEntrant = false;
		bool isLife = false;
		bool isRequest = false;

		// 通知の内容 key : present
		Hashtable NotificationParameters = PlaygieController.getNotificationParameters();

		for (int i = 0; i < presentList.Count; i++)
		{
			Binding.cPresent present = (Binding.cPresent)presentList[i];

			if (present.category.Equals(REQUEST_LIFE))
			{
				requestList.Add(present);
				// The popup flag is set only when the notification that opened the app names this
				// category, so a request present without that notification is listed but triggers
				// no popup or GetRequestCallback.
				if (REQUEST_LIFE.Equals(NotificationParameters["present"]))
				{
					PlaygieController.append("shouldRequestPopup");
					isRequest = true;
				}
			}

			else if (present.category.Equals(SEND_LIFE))
			{
				lifeList.Add(present);
				if (SEND_LIFE.Equals(NotificationParameters["present"]))
				{
					PlaygieController.append("shouldLifePopup");
					isLife = true;
				}
			}

			else if (present.category.Equals(REWARD_INVITE_INTRODUCER))
			{
				// Categories other than the four constants are dropped without being stored.
				isInvite = true;
				rewardList.Add(present);
			}

			else if (present.category.Equals(REWARD_INVITE_ENTRANT))
			{
				isEntrant = true;
				introducerList.Add(present);
			}
		}

		// プレゼントを取得したら呼び出すメソッド
		if (GetPresentsCallback != null)
		{
			GetPresentsCallback();
		}

		if (isInvite)
		{
			if (GetInviteCallback != null)
			{
				GetInviteCallback();
			}
		}

		if (isEntrant)
		{
			if (GetEntrantCallback != null)
			{
				GetEntrantCallback();
			}
		}

		//  ライフが送られたとき
		if (isLife)
		{
			if (GetLifeCallback != null)
			{
				GetLifeCallback();
			}
		}

		// ライフがリクエストされたとき
		if (isRequest)
		{
			if (GetRequestCallback != null)
			{
				GetRequestCallback();
			}
		}

	}



	/// --------------------------------
	/// Get Set メソッド
	/// --------------------------------


	/// <summary>
	/// プレゼントがあるかどうかを取得する
	/// </summary>
	public static bool hasPresent()
	{
		// The introducer list is not checked here, so entrant rewards alone make this return
		// false.
		if (hasReward() || hasRequest() || hasLife())
		{
			return true;
		}

		return false;
	}
	public static bool hasReward()
	{
		if (rewardList.Count == 0)
		{
			return false;
		}

		return true;
	}
	public static bool hasRequest()
	{
		if (requestList.Count == 0)
		{
			return false;
		}

		return true;
	}
	public static bool hasLife()
	{
		if (lifeList.Count == 0)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// プレゼントリストの取得
	/// </summary>
	public static ArrayList getRewardList()
	{
		return rewardList;
	}
	public static ArrayList getRequestList()
	{
		return requestList;
	}
	public static ArrayList getLifeList()
	{
		return lifeList;
	}
	public static ArrayList getIntroducerList()
	{
		return introducerList;
	}

	/// <summary>
	/// プレゼントの受取
	/// </summary>
	public static void recieveRewardList()
	{
		foreach (Binding.cPresent p in rewardList)
		{
			PlaygieController.asyncReceivePresent(p.presentId);
		}

		// Each reward grants 5 lives, counted before the list is cleared; for example, 3 rewards
		// add 15.
		LifeManager.AddLife(5 * rewardList.Count);

		rewardList.Clear();
	}
	public static void recieveRequestList()
	{
		foreach (Binding.cPresent p in requestList)
		{
			PlaygieController.asyncReceivePresent(p.presentId);
		}

		requestList.Clear();
	}
	public static void recieveLifeList()
	{
		ArrayList idList = new ArrayList();
		foreach (Binding.cPresent p in lifeList)
		{
			PlaygieController.asyncReceivePresent(p.presentId);

			// sentFromにplaygieIDが格納されているため、IDだけの配列に登録しておく
			if (!idList.Contains(p.sentFrom.playgieId))
			{
				idList.Add(p.sentFrom.playgieId);
			}
		}

		lifeList.Clear();

	}
	public static void recieveIntroducerList()
	{
		foreach (Binding.cPresent p in introducerList)
		{
			PlaygieController.asyncReceivePresent(p.presentId);
		}

		LifeManager.AddLife(5 * introducerList.Count);

		introducerList.Clear();
	}

	/// -----------------------------------------
	/// リクエスト
	/// -----------------------------------------
	/// <summary>
	/// リクエストできるかどうか
	/// </summary>
	public static bool CheckEnableRequest(string playgieId)
	{
		// The key joins the category and the friend's id, so the cooldown applies per friend and
		// separately for requests and life sends.
		return checkEnableTime(REQUEST_LIFE + playgieId);
	}

	/// <summary>
	/// プレイギーフレンドにライフをリクエストする
	/// </summary>
	/// <param name="playgieId">Playgie identifier.</param>
	public static void SendRequest(string playgieId)
	{
		if (CheckEnableRequest(playgieId))
		{
			string key = REQUEST_LIFE;
			PlaygieController.asyncSendPresent(playgieId, key, "", "%sさんからプレゼントがあります");

			// クールタイム登録
			saveRequestDate(REQUEST_LIFE + playgieId);
		}
	}

	/// <summary>
	/// SendRequestの成功
	/// </summary>
	/// <param name="playgieId">Playgie identifier.</param>
	public void SuccessRequest(string playgieId)
	{
		// クールタイム登録
		saveRequestDate(REQUEST_LIFE + playgieId);
	}

	/// -----------------------------------------
	/// ライフ
	/// -----------------------------------------

	/// <summary>
	/// ライフを送れるかどうか
	/// </summary>
	public static bool CheckEnableSendLife(string playgieId)
	{
		return checkEnableTime(SEND_LIFE + playgieId);
	}

	/// <summary>
	/// ライフをプレゼント
	/// </summary>
	/// <param name="playgieId">プレイギーID</param>
	public static void SendLife(string playgieId)
	{
		// ライフを送る制限
		if (CheckEnableSendLife(playgieId))
		{
			PlaygieController.asyncSendPresent(playgieId, SEND_LIFE, "", "%sさんからライフです");

			// クールタイム登録
			saveRequestDate(SEND_LIFE + playgieId);
		}
	}

	/// <summary>
	/// SendLifeの成功
	/// </summary>
	/// <param name="playgieId">Playgie identifier.</param>
	public void SuccessSendLife(string playgieId)
	{
		// クールタイム登録
		saveRequestDate(SEND_LIFE + playgieId);
	}

	/// -----------------------------------------
	/// クールタイム
	/// -----------------------------------------
	/// <summary>
	/// クールタイムチェック
	/// [key] category
	/// </summary>
	private static bool checkEnableTime(string category)
	{
		// An empty string means no time has been saved under this key yet, so the action is
		// allowed.
		if (PlayerPrefs.GetString(category) == "")
		{
			return true;
		}

		System.DateTime nowTime = (System.DateTime)System.DateTime.Now;
		long nowinTicks = nowTime.Ticks;	// 今の日付

		// 前回リクエストしたときのDate型
		long preTimeTick = System.Convert.ToInt64(PlayerPrefs.GetString(category));

		long sa = nowinTicks - preTimeTick;
		// Ticks are 100-nanosecond units, so dividing by 10,000,000 gives whole seconds. For
		// example, a save made 3 hours earlier gives 10,800 seconds, which is below 18,000, so the
		// check returns false.
		int sec = Mathf.FloorToInt((float)(sa / 10000000L));

		if (sec >= REQUEST_INTERVAL)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// リクエストしたときにリクエストした時間をローカル保存する
	/// [key] category
	/// </summary>
	private static void saveRequestDate(string category)
	{
		System.DateTime nowTime = (System.DateTime)System.DateTime.Now;
		long nowinTicksLong = nowTime.Ticks;

		// 保存
		PlayerPrefs.SetString(category, nowinTicksLong.ToString());
		PlayerPrefs.Save();
	}

}
