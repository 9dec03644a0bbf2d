/*
 * Runs one play of a course as a frame-counted state machine. Start builds the StageData and the
 * player vehicle, optionally a boss, reads the grand prix piece table, loads the course, waits on
 * the help screen, spends a life outside grand prix, and starts the countdown. Update then moves
 * through countdown, play, goal, miss and revive. Each riding state advances one frame through
 * UpdateRide: stage, vehicle, dragon flames, rivals, camera and progress bar. Menus set the static
 * fields before the scene loads. A goal writes the record and returns to a map; a miss opens a
 * failure or grand prix result dialog.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// DX のゲーム本体 (SceneMainGame): コースを読み込み、チャリを走らせ、ゴールかミスで結果を出す。
/// メニューが設定して読むプレイ条件 (シリーズ・ステージ・コース・テーマ・選んだセルタベックス) も持つ。
/// </summary>
public class MainGame : MonoBehaviour {

	#region Static (メニューが設定し、読む)
	/// <summary> シリーズ (1: DX1, 2: DX2, 3: DX3) </summary>
	public static int series = 1;
	/// <summary> ステージ番号 (1～) </summary>
	public static int stageNo = 1;
	/// <summary> コース番号 (1～) </summary>
	public static int courseNo = 1;
	/// <summary> 走るコースのデータ (int32 リトルエンディアンの配列: StageData.AddStage が読む) </summary>
	public static TextAsset thisCourseData;
	/// <summary> テーマ (背景) の ID </summary>
	public static int thisTheme;
	/// <summary> コラボマップの名前 </summary>
	public static string mapName;
	/// <summary> ステージタイトルの画像 </summary>
	public static Texture2D stageTitleSource;
	/// <summary> このプレイで復活アイテムを使ったか </summary>
	public static bool usedReviveItem;
	/// <summary> グランプリモードで選んだスキン (テーマ) -1: 選んでいない </summary>
	public static int GranpriModeSelectSkin = -1;

	/// <summary> ボスコースのパターン (何番目から何番目のパターンを使うか) </summary>
	public static int mBossCoursePatternStart;
	/// <summary>
	/// Together with the start field, this bounds which boss course patterns may be used.
	/// </summary>
	public static int mBossCoursePatternMax;
	/// <summary> ボスコースの直前２回のパターン位置 </summary>
	public static int[] mBossPrevCoursePos = new int[] { -1, -1 };

	public static bool IsGrandPrix;
	public static bool IsBoss;
	public static bool IsCapsule;
	public static bool IsQ;
	public static bool IsMoon;
	public static bool IsCrayon;
	public static bool IsRider;
	public static bool IsTatsujin;
	/// <summary> 復活後など、一時的にタンクになっている </summary>
	public static bool IsTempTank;

	// 選んだセルタベックス (アイテム 104, 109, 106, 108)
	public static bool IsHoppingSeltabex;
	public static bool IsTankSeltabex;
	public static bool IsHandleSeltabex;
	public static bool IsWrightBroSeltabex;

	public static bool IsDX1 { get { return series == 1; } }
	public static bool IsDX2 { get { return series == 2; } }
	public static bool IsDX3 { get { return series == 3; } }

	/// <summary> タンクとして走るか (タンクセルタベックスか、一時的なタンク) </summary>
	public static bool IsTankMode { get { return IsTankSeltabex || IsTempTank; } }

	/// <summary> コラボ (アドオン) のステージか </summary>
	public static bool IsCollabo() {
		// An add-on stage is what makes BackToMap choose the collab map.
		StageInfo info = DataManager.GetStageInfo(series, stageNo);
		return info != null && info.IsAddOn();
	}
	#endregion

	#region Constants
	/// <summary>
	/// Play goes from loading to countdown to play, then to goal or miss; revive leads from miss
	/// back to play, and result ends the run after a goal.
	/// </summary>
	private const int STATE_LOADING = 0;
	private const int STATE_COUNTDOWN = 1;
	private const int STATE_PLAY = 2;
	private const int STATE_GOAL = 3;
	private const int STATE_MISS = 4;
	private const int STATE_REVIVE = 5;
	private const int STATE_RESULT = 6;

	/// <summary> カウントダウン開始から GO! まで (CountDownAndBanner: マスク 120 + 3 x 60 フレーム) </summary>
	private const int COUNTDOWN_FRAMES = 300;
	/// <summary> ゴールしてから結果を出すまで </summary>
	private const int GOAL_WAIT_FRAMES = 180;
	/// <summary> ミスしてから失敗ダイアログを出すまで </summary>
	private const int MISS_WAIT_FRAMES = 60;
	/// <summary> 復活演出の１段階のフレーム数 </summary>
	private const int REVIVE_STEP_FRAMES = 20;
	/// <summary> 1m (コースの単位は cm) </summary>
	private const float UNIT_PER_METER = 100f;
	/// <summary> 復活アイテム </summary>
	private const int REVIVE_ITEM_ID = 102;
	/// <summary> カメラの既定の倍率 </summary>
	private const float DEFAULT_CAMERA_SCALE = 1f;
	/// <summary> ライバルを踏んだと見る高さの幅 </summary>
	private const float RIVAL_STEP_RANGE = 60f;
	/// <summary> ライバルの車体の高さ </summary>
	private const float RIVAL_HEIGHT = 100f;
	/// <summary> ドラゴンの炎の速さ (1フレーム)、チャリの位置から口の高さ、ボスのターゲットに当たる距離 (どれも仮の値) </summary>
	private const float DRAGON_FLAME_SPEED = 50f;
	private const float DRAGON_FLAME_MOUTH_Y = 60f;
	private const float DRAGON_FLAME_HIT_RANGE = 200f;
	#endregion

	#region Serialized (シーンで設定)
	[SerializeField]
	private SeltabexProgress _progress;
	/// <summary> ボスの照準エフェクト </summary>
	public GameObject prefabTarget;
	/// <summary> ゴースト船のエフェクト </summary>
	public GameObject prefabGhostShipEffect;
	/// <summary> ダメージエフェクト </summary>
	public GameObject prefabDamageEffect;
	/// <summary> ボスのパーツ (PartsSprite): ボスが StageData.mBossPrefab から作る </summary>
	public GameObject prefabBossParts;
	#endregion

	#region Camera
	/// <summary> 倍率 1 の時の画面の横幅の半分 (コースの単位) </summary>
	public float HALF_WIDTH = 800f;
	/// <summary> 倍率 1 の時の画面の縦幅の半分 (コースの単位) </summary>
	public float HALF_HEIGHT = 450f;
	public float cameraX;
	public float cameraY;
	public float cameraScale = DEFAULT_CAMERA_SCALE;

	private float mCameraScaleFrom = DEFAULT_CAMERA_SCALE;
	private float mCameraScaleTo = DEFAULT_CAMERA_SCALE;
	private int mCameraScaleFrame;
	private int mCameraScaleFrames;
	private bool mCameraSlowMove;
	private int mCameraSlowMoveFrames;
	private bool mHasCameraPath;
	private float mCameraPathY;
	private int mCameraPathFrames;
	private bool mHasLimit;
	private float mLimitUp;
	private float mLimitDown;
	/// <summary>
	/// float.MaxValue means no ground has been seen yet; UpdateCamera lowers it to the lowest
	/// ground height found under the vehicle.
	/// </summary>
	private float mLowestGround = float.MaxValue;
	private GameObject mCameraObject;
	#endregion

	#region Play
	/// <summary> 操作を受け付けるか (GO! からゴール・ミスまで) </summary>
	public bool IsCtrlEnable;
	/// <summary> このプレイの記録 (実績、コイン) </summary>
	public PlayDataStack PlayingData = new PlayDataStack();
	/// <summary> ハンドルセルタベックスの操作パッド </summary>
	public VirtualPad virtualPad = new VirtualPad();
	/// <summary> ビーム (isBeam) のギミックの数 </summary>
	public int beamMechaCount;
	/// <summary> プリキュアタイフーンの闇のブレスが出ているか </summary>
	public bool princessPrecure_DarknessTriggerFlag;

	private StageData mStage;
	private SeltabexVehicle mMySeltabex;
	private List<SeltabexVehicle> mRivals = new List<SeltabexVehicle>();
	private Boss mBoss;
	private CountDownAndBanner mCountDown;
	private TourFailedDialog mFailedDialog;
	private GrandprixResultDialog mGrandprixResult;
	/// <summary> グランプリ: この走りの前のミスで記録した距離 (まだミスしていなければ -1) </summary>
	private int mMissRuns = -1;

	/// <summary>
	/// Update does nothing while this is loading, which covers the whole of the Start coroutine.
	/// </summary>
	private int mState = STATE_LOADING;
	private int mFrame;
	private bool mIsPause;
	private bool mIsPrintReStart;
	/// <summary>
	/// Set by LoadCourse from the goal mechanic; 0 means no goal was found.
	/// </summary>
	private float mGoalX;
	private int mGachaCount;
	private int mMySeltabexEffect;
	private Dictionary<int, int> mPrismStones = new Dictionary<int, int>();
	private List<int> mSpotLightOrder = new List<int>();
	/// <summary>
	/// The held state from the previous frame, so one hold of a key or touch gives a single jump
	/// press rather than one per frame.
	/// </summary>
	private bool mJumpHeld;
	/// <summary>
	/// Index of the first course mechanic still worth checking; mechanicsReset moves it past those
	/// left far behind.
	/// </summary>
	private int mMechaPtr;
	/// <summary> 飛んでいるドラゴンの炎の位置 </summary>
	private List<Vector2> mDragonFlames = new List<Vector2>();

	// グランプリ: テーマのテーブルのコース片 (data の中の各片の開始位置) と、繋いだ片の数
	private int[] mGrandPrixData;
	/// <summary>
	/// Offsets into mGrandPrixData where each piece of the chosen table starts.
	/// </summary>
	private int[] mGrandPrixStarts;
	/// <summary>
	/// The number of pieces appended so far; it also picks the next piece, wrapping round the
	/// table.
	/// </summary>
	private int mGrandPrixPieces;
	#endregion

	/// <summary>
	/// ハンドルセルタベックスの操作パッド (画面上の領域と、そこに触れている指)
	/// </summary>
	public class VirtualPad {
		public Rect area = new Rect(0, 0, 0, 0);
		private List<int> mFingers = new List<int>();

		/// <summary> その指がパッドに触れているか </summary>
		public bool IsTouch(int fingerId) {
			return mFingers.Contains(fingerId);
		}

		/// <summary> 画面の位置がパッドの中か </summary>
		public bool Contains(Vector2 position) {
			return area.Contains(position);
		}

		/// <summary> タッチを見てパッドに触れている指を更新する </summary>
		public void UpdateTouches() {
			// Rebuilt from scratch every frame, so fingers that lift or leave the area drop out.
			mFingers.Clear();
			foreach (Touch t in Input.touches) {
				if (t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled && Contains(t.position)) {
					mFingers.Add(t.fingerId);
				}
			}
		}
	}

	#region Unity
	/// <summary>
	/// As a coroutine, Start can wait for the theme bundle and the help OK; Update stays idle until
	/// the countdown state is set at the end.
	/// </summary>
	private IEnumerator Start() {
		GameDebug.NonDebug();
		// Clears a temporary tank left over from an earlier run.
		IsTempTank = false;
		mCameraObject = GameObject.Find("Main Camera");

		// コース
		GameObject stageObj = new GameObject("StageData");
		stageObj.transform.parent = this.transform;
		mStage = stageObj.AddComponent<StageData>();
		mStage.mMainGame = this;
		mMySeltabex = new SeltabexVehicle(this, mStage);

		if (IsBoss) {
			GameObject bossObj = new GameObject("Boss");
			bossObj.transform.parent = this.transform;
			mBoss = bossObj.AddComponent<Boss>();
			mStage.m_boss = bossObj;
			mStage.mBossPrefab = prefabBossParts;
			mBoss.Init(mStage, mMySeltabex, GetBossNo());	// ボスのコースパターンはコースの前に決める
		}

		// グランプリ: ライドのテーマのバンドルから、コース片のテーブルを読む
		if (IsGrandPrix) {
			ThemeBundleLoader themeLoader = new ThemeBundleLoader(DataManager.GetThemeInfo(thisTheme));
			// Polled once per frame until the bundle is done; on error no table is read, and
			// LoadCourse then fails for grand prix.
			while (!themeLoader.IsDone) {
				yield return null;
			}
			if (themeLoader.Error == null) {
				ReadGrandPrixTable(themeLoader.Bundle.Table);
			}
		}

		// On failure the coroutine ends with the state still loading, so the scene stays idle.
		if (!LoadCourse()) {
			Debug.LogError("MainGame: no course data for " + series + "-" + stageNo + "-" + courseNo);
			yield break;
		}
		// DX1 courses may define their own start point; otherwise the vehicle keeps its default
		// position.
		if (IsDX1 && mStage.HasDx1StartPosition()) {
			Vector2 start = mStage.GetDX1StartPosition();
			mMySeltabex.SetPosX(start.x);
			mMySeltabex.SetPosY(start.y);
		}
		// Placing the camera immediately avoids an easing sweep from its old position on the first
		// frame.
		UpdateCamera(true);
		Debug.Log("MainGame: course " + series + "-" + stageNo + "-" + courseNo + " loaded, goal at " + mGoalX);

		// ヘルプ画面 (StartGameScene が出したもの) は OK を押すまで待つ
		if (SingletonMonoBehaviour<TransactionManager>.Instance != null && TransactionManager.IsShow) {
			if (AppManager.IsNeedHelp && TransactionManager.IsHelp) {
				// 見せたヘルプは設定のヘルプ一覧 (HelpDialog) に出る
				DataManager.SaveData.IsSawHelp[TransactionManager.HelpID] = true;
				DataManager.Save();
				TransactionManager.ShowOkButton();
				// Yields every frame until OK is pressed.
				while (!TransactionManager.IsTriggerOk) {
					yield return null;
				}
			}
			TransactionManager.Hide();
		}
		AppManager.IsNeedHelp = false;

		// チャリを一台使って走る (クリアすると PlayDataStack が一台戻す)。チャリがなければ空のダイアログ
		if (!IsGrandPrix) {
			// Life() applies pending recovery before the check.
			if (!LifeManager.CheckLife()) {
				ShowSeltabexEmpty();
				yield break;
			}
			// The decrement is handed to the stock button's animation as a callback, not run here
			// directly.
			SeltabexStockButton.StartMinusAnim(() => LifeManager.DecrementLife(), null);
		}

		// カウントダウン
		mCountDown = CountDownAndBanner.Create(this.gameObject, series, stageNo, courseNo, IsGrandPrix);
		mCountDown.StartAnimation();
		mState = STATE_COUNTDOWN;
		mFrame = 0;
	}

	private void Update() {
		// Pause freezes everything, frame counters included, because nothing below runs.
		if (mState == STATE_LOADING || mIsPause) {
			return;
		}
		virtualPad.UpdateTouches();

		int jumpKey = 0;
		int jumpLevel = 0;
		int cursorKey = 0;
		// Input is read in every state, so mJumpHeld tracks a hold across the countdown; a key
		// already held at GO therefore does not jump.
		ReadInput(ref cursorKey, ref jumpKey, ref jumpLevel);

		switch (mState) {
		case STATE_COUNTDOWN:
			mFrame++;
			UpdateCamera(false);
			// At 60 frames per second this is five seconds.
			if (mFrame >= COUNTDOWN_FRAMES) {
				IsCtrlEnable = true;
				mState = STATE_PLAY;
				mFrame = 0;
			}
			break;

		case STATE_PLAY:
			UpdateRide(cursorKey, jumpKey, jumpLevel);
			// グランプリ: 最後のコース片に入ったら次の片を繋ぐ
			if (IsGrandPrix && mStage.GetNowEndlessCourseTableNo1() >= mGrandPrixPieces) {
				AddGrandPrixPiece();
			}
			// Goal is checked before miss, so a frame that reports both counts as a goal.
			if (mMySeltabex.IsGoal()) {
				IsCtrlEnable = false;
				mState = STATE_GOAL;
				mFrame = 0;
				Debug.Log("MainGame: goal");
			} else if (mMySeltabex.IsMiss()) {
				IsCtrlEnable = false;
				mState = STATE_MISS;
				mFrame = 0;
				Debug.Log("MainGame: miss (reason " + mMySeltabex.GetMissReason() + ") at " + GetRuns() + "m");
			}
			break;

		case STATE_GOAL:
			// The ride keeps running with no input, so the vehicle moves on while the wait counts
			// down.
			UpdateRide(0, 0, 0);
			mFrame++;
			if (mFrame == GOAL_WAIT_FRAMES) {
				OnGoal();
			}
			break;

		case STATE_MISS:
			UpdateRide(0, 0, 0);
			mFrame++;
			// Equality rather than >= makes OnMiss run once, although the state stays miss while
			// its dialog is open.
			if (mFrame == MISS_WAIT_FRAMES) {
				OnMiss();
			}
			break;

		case STATE_REVIVE:
			// 復活: チャリがミスした所へ戻り (SetScreenAdjustmentCount 0→1, 4→5 はチャリ)、再スタートの表示を待つ
			mFrame++;
			if (mMySeltabex.GetScreenControll()) {
				int count = mMySeltabex.GetScreenAdjustmentCount();
				// Steps 1 to 2, 2 to 3 and 3 to 4 are paced here, each after at least 20 frames.
				if (count >= 1 && count <= 3 && mFrame >= REVIVE_STEP_FRAMES) {
					mMySeltabex.SetScreenAdjustmentCount(count + 1);
					mFrame = 0;
				}
			} else if (mIsPrintReStart && jumpKey != 0) {
				// 再スタート
				mIsPrintReStart = false;
				mMySeltabex.ResurrectionControll(false);
				IsCtrlEnable = true;
				mState = STATE_PLAY;
				mFrame = 0;
				// Cleared so the restart tap is not also taken as a jump by UpdateRide below.
				jumpKey = 0;
			}
			// The ride runs on every revive frame; input is ignored until the restart, because
			// IsCtrlEnable is false.
			UpdateRide(cursorKey, jumpKey, jumpLevel);
			break;
		}
	}
	#endregion

	#region Course
	/// <summary>
	/// thisCourseData を int32 リトルエンディアンの配列として StageData に積む (グランプリはテーブルの最初の片)
	/// </summary>
	private bool LoadCourse() {
		if (IsGrandPrix) {
			if (mGrandPrixStarts == null || mGrandPrixStarts.Length == 0) {
				return false;
			}
			AddGrandPrixPiece();
		} else if (thisCourseData == null || thisCourseData.bytes == null || thisCourseData.bytes.Length < 4) {
			return false;
		} else {
			byte[] bytes = thisCourseData.bytes;
			// Trailing bytes that do not make up four are dropped; the length check above
			// guarantees at least one int.
			int[] stageSet = new int[bytes.Length / 4];
			for (int i = 0; i < stageSet.Length; i++) {
				stageSet[i] = BitConverter.ToInt32(bytes, i * 4);
				if (!BitConverter.IsLittleEndian) {
					// On a big-endian machine ToInt32 reads the bytes the other way, so the value
					// is byte-swapped to keep the file's little-endian meaning; bytes 01 00 00 00
					// still give 1.
					stageSet[i] = (int)(((uint)stageSet[i] >> 24) | (((uint)stageSet[i] >> 8) & 0xff00) | (((uint)stageSet[i] << 8) & 0xff0000) | ((uint)stageSet[i] << 24));
				}
			}
			mStage.AddStage(stageSet, 0, 0);
		}

		beamMechaCount = 0;
		mGoalX = 0;
		Mechanics mecha;
		// Walks the mechanics by index until the stage returns null.
		for (int i = 0; (mecha = mStage.GetCourceMechanics(i)) != null; i++) {
			if (mecha.isBeam) {
				beamMechaCount++;
			}
			if (mecha.mechanicsId == 198 || mecha.mechanicsId == 199) {	// GOAL_R GOAL_L
				// If there are several goal mechanics, the last one found wins; with none, mGoalX
				// stays 0 and GetProgress returns 0.
				mGoalX = mecha.topLeft.x;
			}
		}
		// The play record is reset after each successful load.
		PlayingData.Initialize();
		return true;
	}

	/// <summary>
	/// グランプリのテーブル (テーマの _table{ThemeName}): GrandPrix.cs の読み方と同じ、ビッグエンディアンの int32 で
	/// テーブルの数、テーブルごとに片の数と各片の data での開始位置、data の長さ、data。
	/// 今のグランプリ (GrandPrixInfo.Table, 1 から) のテーブルを使う
	/// </summary>
	private void ReadGrandPrixTable(TextAsset table) {
		if (table == null) {
			return;
		}
		byte[] bytes = table.bytes;
		int pos = 0;
		// The first int is the table count; each table is a piece count followed by that many
		// start offsets.
		int[][] index = new int[ReadBigEndianInt(bytes, ref pos)][];
		for (int i = 0; i < index.Length; i++) {
			index[i] = new int[ReadBigEndianInt(bytes, ref pos)];
			for (int j = 0; j < index[i].Length; j++) {
				index[i][j] = ReadBigEndianInt(bytes, ref pos);
			}
		}
		mGrandPrixData = new int[ReadBigEndianInt(bytes, ref pos)];
		for (int i = 0; i < mGrandPrixData.Length; i++) {
			mGrandPrixData[i] = ReadBigEndianInt(bytes, ref pos);
		}
		// Table numbers start at 1, so table 1 selects index[0].
		mGrandPrixStarts = index[DataManager.CurrentGrandPrixInfo.Table - 1];	// テーブルの番号は 1 から (仮の値)
	}

	private static int ReadBigEndianInt(byte[] bytes, ref int pos) {
		// Example: bytes 00 00 01 02 give 258.
		int value = ((bytes[pos] & 0xff) << 24) | ((bytes[pos + 1] & 0xff) << 16) | ((bytes[pos + 2] & 0xff) << 8) | (bytes[pos + 3] & 0xff);
		pos += 4;
		return value;
	}

	/// <summary>
	/// グランプリのテーブルの次のコース片を、これまでの片の後ろに繋ぐ (テーブルの最後の片の次はまた最初の片: 仮の決まり)
	/// </summary>
	private void AddGrandPrixPiece() {
		// Pieces wrap round: with 3 starts, the fourth append (count 3, and 3 % 3 = 0) reuses the
		// first piece.
		mStage.AddStage(mGrandPrixData, mGrandPrixStarts[mGrandPrixPieces % mGrandPrixStarts.Length], 1);
		mGrandPrixPieces++;
	}

	/// <summary>
	/// ボスの番号: このシリーズのボスコースの何番目か
	/// </summary>
	private int GetBossNo() {
		int no = 0;
		for (int stage = 1; stage <= stageNo; stage++) {
			StageInfo info = DataManager.GetStageInfo(series, stage);
			if (info == null) {
				continue;
			}
			// Earlier stages count all their courses up to StageMax; the current stage counts up
			// to and including courseNo.
			int last = (stage == stageNo) ? courseNo : info.StageMax;
			for (int course = 1; course <= last; course++) {
				CourseInfo cInfo = DataManager.GetCourseInfo(series, stage, course);
				if (cInfo != null && cInfo.IsBoss) {
					no++;
				}
			}
		}
		// Example: boss courses at 1-5 and 2-5 while playing 2-5 gives 2; when no boss course is
		// found the result is still 1.
		return Mathf.Max(no, 1);
	}

	public int GetTheme() {
		return thisTheme;
	}

	public SeltabexVehicle GetMySeltabex() {
		return mMySeltabex;
	}

	/// <summary>
	/// コースの上下の限界 (カメラもチャリもこの中)
	/// </summary>
	public void SetLimit(int up, int down) {
		mHasLimit = true;
		// The arguments may come in either order; the larger one becomes the top.
		mLimitUp = Mathf.Max(up, down);
		mLimitDown = Mathf.Min(up, down);
	}
	#endregion

	#region Ride
	/// <summary>
	/// 入力: タッチかジャンプキー (スペース、↑) でジャンプ、押している間はジャンプレベル 1。←→で加減速
	/// </summary>
	private void ReadInput(ref int cursorKey, ref int jumpKey, ref int jumpLevel) {
		bool touchDown = false;
		bool touchHeld = false;
		foreach (Touch t in Input.touches) {
			// Touches on the handle pad steer and never count as a jump.
			if (IsHandleSeltabex && virtualPad.IsTouch(t.fingerId)) {
				continue;
			}
			if (t.phase == TouchPhase.Began) {
				touchDown = true;
			}
			if (t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled) {
				touchHeld = true;
			}
		}
		bool keyDown = Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.UpArrow);
		bool keyHeld = Input.GetKey(KeyCode.Space) || Input.GetKey(KeyCode.UpArrow);

		bool held = touchHeld || keyHeld;
		// held && !mJumpHeld also catches a hold whose start was not seen as a key-down, so each
		// hold gives exactly one press.
		if (touchDown || keyDown || (held && !mJumpHeld)) {
			jumpKey = (int)CNControl.BUTTONCODE.UP;
		}
		jumpLevel = held ? 1 : 0;
		mJumpHeld = held;

		// Left wins when both arrows are held.
		if (Input.GetKey(KeyCode.LeftArrow)) {
			cursorKey = -1;
		} else if (Input.GetKey(KeyCode.RightArrow)) {
			cursorKey = 1;
		}
	}

	/// <summary>
	/// 1フレーム進める: コースのギミック、チャリ、ライバル、ボス、カメラ、進捗
	/// </summary>
	private void UpdateRide(int cursorKey, int jumpKey, int jumpLevel) {
		// The frame still runs with controls off, so goal and miss movement continue without
		// input.
		if (!IsCtrlEnable) {
			cursorKey = 0;
			jumpKey = 0;
			jumpLevel = 0;
		}
		// The visible half width grows as the camera zooms out; scale 0.5 gives 1600.
		float halfWidth = HALF_WIDTH / cameraScale;
		mStage.updateFrame(cameraX - halfWidth, cameraX + halfWidth, mMySeltabex.GetPosX(), false, cameraX, cameraY);
		if (IsDX3) {
			// DX3 runs an extra stage update pass over the same visible range.
			mStage.updateFramePrincessPrecure(cameraX - halfWidth, cameraX + halfWidth, mMySeltabex.GetPosX(), false, cameraX, cameraY);
		}

		mMySeltabex.updateFrame(cursorKey, jumpKey, jumpLevel);
		if (!mMySeltabex.IsMiss()) {
			mMySeltabex.ResurrectionUpdate();
		}
		UpdateDragonFlames();

		// Iterates backwards so that RemoveAt leaves the remaining indices valid.
		for (int i = mRivals.Count - 1; i >= 0; i--) {
			SeltabexVehicle rival = mRivals[i];
			rival.updateFrame(0, 0, 0);
			// 画面の左へ消えたライバル、落ちたライバルはいなくなる
			if (rival.GetPosX() < cameraX - halfWidth * 2f || (rival.IsMiss() && rival.GetPosY() < GetCameraDownLimit() - 1000f)) {
				mRivals.RemoveAt(i);
			}
		}

		UpdateCamera(false);

		if (_progress != null) {
			_progress.UpdateFromScript(GetRuns());
		}
	}

	/// <summary>
	/// ドラゴンの炎: ドラゴンの間は1秒に2発チャリの口から出て前へ飛び、ボスのターゲットが出ていればそこへ向かう。
	/// ターゲットに届くとボスのライフが一つ減り (ばじゅは弱点を閉じる)、コースのギミックに当たるか画面の外へ出ると消える
	/// </summary>
	private void UpdateDragonFlames() {
		if (mMySeltabex.CheckAndResetDragonFireTimer()) {
			mDragonFlames.Add(new Vector2(mMySeltabex.GetPosX(), mMySeltabex.GetPosY() + DRAGON_FLAME_MOUTH_Y));
		}
		bool isTarget = mBoss != null && mBoss.mBossTarget.activeSelf;
		Vector2 target = isTarget ? GetBossTargetPosition() : Vector2.zero;
		float right = cameraX + HALF_WIDTH / cameraScale;
		for (int i = mDragonFlames.Count - 1; i >= 0; i--) {
			// A flame moves 50 units each frame, straight right or along the unit vector toward
			// the target.
			Vector2 flame = mDragonFlames[i] + (isTarget ? (target - mDragonFlames[i]).normalized : new Vector2(1f, 0f)) * DRAGON_FLAME_SPEED;
			mDragonFlames[i] = flame;
			// Squared distances avoid a square root; a hit means within 200 units.
			if (isTarget && (target - flame).sqrMagnitude < DRAGON_FLAME_HIT_RANGE * DRAGON_FLAME_HIT_RANGE) {
				mDragonFlames.RemoveAt(i);
				mBoss.DecreaseLife();
				if (mBoss.GetId() == (int)Boss.BOSS_ID.BAJO) {
					mBoss.SetParameter((int)Boss.PARTS_ID.BAJO_BROOM_HEAD2, 2, 1);	// 弱点を閉じる (Bajo.AnimationBAJO が読む)
				}
				// Only one hit counts per frame; any later flames in this frame fly straight.
				isTarget = false;
				Debug.Log("MainGame: the dragon's flame hit the boss (life " + mBoss.GetLife() + ")");
			} else if (flame.x > right || mStage.DragonFireBallHitToMechanics(flame.x, flame.y)) {
				mDragonFlames.RemoveAt(i);
			}
		}
	}

	/// <summary> ボスのターゲットの位置 (ばじゅはターゲットの下に弱点を置く) </summary>
	private Vector2 GetBossTargetPosition() {
		Transform t = mBoss.mBossTarget.transform;
		// The target's first child, if it has one, gives the aim point instead of the target
		// itself.
		Vector3 p = t.childCount > 0 ? t.GetChild(0).position : t.position;
		return new Vector2(p.x, p.y);
	}

	/// <summary> 走った距離 (m) </summary>
	public int GetRuns() {
		// Example: a reached x of 2550 gives 25 m; negative positions give 0.
		return Mathf.Max(0, (int)(GetReachedX() / UNIT_PER_METER));
	}

	/// <summary> ゴールまでの進み具合 (0～1) </summary>
	public float GetProgress() {
		if (mGoalX <= 0) {
			return 0f;
		}
		// Example: reaching 3000 with the goal at 12000 gives 0.25.
		return Mathf.Clamp01(GetReachedX() / mGoalX);
	}

	/// <summary> 届いた位置: ミスした後はミスした所 (壁に当たったチャリは跳ね返って戻るので) </summary>
	private float GetReachedX() {
		return mMySeltabex.IsMiss() ? mMySeltabex.GetMissPosX() : mMySeltabex.GetPosX();
	}

	/// <summary>
	/// ライバルを置く
	/// </summary>
	public void AddRival(float x, float y, int speed, int jumpHeight, int jumpCount) {
		SeltabexVehicle rival = new SeltabexVehicle(this, mStage);
		rival.SetRival(x, y);
		// Rivals copy the player's acceleration and frame timings; only speed, jump height and
		// jump count are their own.
		rival.setGravitys(speed, mMySeltabex.sAccelerationX, jumpHeight, mMySeltabex.sJumpFrames, mMySeltabex.sAirFrames, mMySeltabex.sDropFrames, jumpCount);
		mRivals.Add(rival);
		// Counted in the play record.
		PlayingData.MaxRivals++;
	}

	/// <summary>
	/// チャリとライバルの当たり: 1 上から踏んだ (ライバルは倒れる)、-1 ぶつかった、0 当たらない
	/// </summary>
	public int CheckRival(float x, float y, float w, float h, float speedY, bool inAir) {
		for (int i = 0; i < mRivals.Count; i++) {
			SeltabexVehicle rival = mRivals[i];
			if (rival.IsMiss()) {
				continue;
			}
			float rw = rival.GetWheelBase() * 0.5f;
			float rx = rival.GetPosX();
			float ry = rival.GetPosY();
			// Horizontal overlap compares the absolute half width w with half the rival's wheel
			// base.
			if (x + Mathf.Abs(w) < rx - rw || x - Mathf.Abs(w) > rx + rw) {
				continue;
			}
			float dy = y - ry;
			// A stomp needs the player in the air, not rising, and between 40 and 160 above the
			// rival (100 plus or minus 60).
			if (inAir && speedY <= 0 && dy >= RIVAL_HEIGHT - RIVAL_STEP_RANGE && dy <= RIVAL_HEIGHT + RIVAL_STEP_RANGE) {
				// The stomped rival is removed and counted as defeated at once.
				mRivals.RemoveAt(i);
				PlayingData.NumberOfRivalDefeat++;
				return 1;
			}
			// Lower than the stomp band but less than 100 below the rival is a collision; the
			// first rival that decides the outcome returns it.
			if (dy > -RIVAL_HEIGHT && dy < RIVAL_HEIGHT - RIVAL_STEP_RANGE) {
				return -1;
			}
		}
		return 0;
	}

	/// <summary>
	/// x1～x2 の、高さ y 付近にいるチャリ (自分とライバル) の数
	/// </summary>
	public int CountSeltabex(float x1, float x2, float y) {
		int count = 0;
		if (mMySeltabex != null && IsOn(mMySeltabex, x1, x2, y)) {
			count++;
		}
		foreach (SeltabexVehicle rival in mRivals) {
			if (IsOn(rival, x1, x2, y)) {
				count++;
			}
		}
		return count;
	}

	private bool IsOn(SeltabexVehicle seltabex, float x1, float x2, float y) {
		if (seltabex.IsMiss()) {
			return false;
		}
		float px = seltabex.GetPosX();
		float py = seltabex.GetPosY();
		// x1 and x2 may come in either order; the height must be within 60.
		return px >= Mathf.Min(x1, x2) && px <= Mathf.Max(x1, x2) && Mathf.Abs(py - y) <= RIVAL_STEP_RANGE;
	}

	/// <summary>
	/// コインを取った (番号のビットを立てる)
	/// </summary>
	public void GainCoin(int coinNo) {
		// Only bits 0 to 30 are used, keeping the sign bit clear; numbers outside that range are
		// ignored.
		if (coinNo >= 0 && coinNo < 31) {
			PlayingData.CoinGetFlag |= (1 << coinNo);
		}
	}

	/// <summary> ガチャ (カプセル) を取った </summary>
	public void AddGacha(int count) {
		mGachaCount += count;
		PlayingData.NumberOfItemGet += count;
	}

	/// <summary> プリズムストーンを取った (赤・黄・青) </summary>
	public void GetPrismStone(int kind) {
		int count;
		// TryGetValue leaves count at 0 for a new kind.
		mPrismStones.TryGetValue(kind, out count);
		mPrismStones[kind] = count + 1;
		PlayingData.NumberOfItemGet++;
	}

	/// <summary> プリパラのスポットライトを順に点ける </summary>
	public void setPriparaSpotLightOrder(int order) {
		// Each order is kept once, in the order it was lit.
		if (!mSpotLightOrder.Contains(order)) {
			mSpotLightOrder.Add(order);
		}
	}

	/// <summary> 最後に点けたスポットライトを消す </summary>
	public void resetPriparaSpotLightOrder() {
		if (mSpotLightOrder.Count > 0) {
			mSpotLightOrder.RemoveAt(mSpotLightOrder.Count - 1);
		}
	}

	public void allResetPriparaSpotLightOrder() {
		mSpotLightOrder.Clear();
	}

	/// <summary> チャリのエフェクト (ジャンプ回数、大砲など) </summary>
	public void SetMySeltabexEffect(int effect) {
		mMySeltabexEffect = effect;
	}

	/// <summary> ダメージのエフェクトを出す </summary>
	public void SetDamageEffect(Transform target, int type) {
		if (prefabDamageEffect == null || target == null) {
			return;
		}
		GameObject effect = Instantiate(prefabDamageEffect, target.position, Quaternion.identity) as GameObject;
		// type doubles as the uniform scale of the effect.
		effect.transform.localScale = Vector3.one * type;
		// The effect removes itself after one second.
		Destroy(effect, 1.0f);
	}

	/// <summary>
	/// チャリの位置で、ギミックの表示を戻し、ギミックを探す開始位置を進める
	/// </summary>
	public void mechanicsReset(float x, float y) {
		foreach (MechanicsDisp disp in GetComponentsInChildren<MechanicsDisp>()) {
			disp.ResetParts(x, y);
		}
		float left = x - HALF_WIDTH / cameraScale * 2f;
		Mechanics mecha;
		// Mechanics lying wholly more than two half widths left of x are skipped, but only while
		// marked skipOkay; the first one that is not stops the walk.
		while ((mecha = mStage.GetCourceMechanics(mMechaPtr)) != null && mecha.skipOkay && mecha.topRight.x < left) {
			mMechaPtr++;
		}
		mStage.SetCheckMechaPtr(mMechaPtr);
	}

	public void mechanicsResetPrincessPrecure() {
		// Does nothing unless the darkness flag is set or the stage reports a darkness object.
		if (!princessPrecure_DarknessTriggerFlag && mStage.GetPrincessPrecureShowingDarkness() == null) {
			return;
		}
		foreach (MechanicsDisp disp in GetComponentsInChildren<MechanicsDisp>()) {
			// Only displays of mechanic id 2055 are reset, to the camera position.
			if (disp.thisMecha != null && disp.thisMecha.mechanicsId == 2055) {
				disp.ResetParts(cameraX, cameraY);
			}
		}
	}

	/// <summary> 橋に乗った: その橋の表示をたわませる </summary>
	public void onBridge(int id, float startX, float endX) {
		foreach (MechanicsController controller in GetComponentsInChildren<MechanicsController>()) {
			if ((int)controller.GetId() == id) {
				controller.BridgeDown(startX, endX);
			}
		}
	}
	#endregion

	#region Camera
	/// <summary> カメラの下の限界 (これより 1000 下に落ちるとミス) </summary>
	public float GetCameraDownLimit() {
		if (mHasLimit) {
			return mLimitDown;
		}
		// Without limits, this is the lowest ground seen so far, or 0 before any has been seen.
		return mLowestGround == float.MaxValue ? 0f : mLowestGround;
	}

	/// <summary> 見える横幅の半分を width にする (frames フレームで) </summary>
	public void ChangeCameraAuto(int width, int frames) {
		// Example: width 1600 gives scale 0.5, showing twice as much; widths below 1 are treated
		// as 1.
		ChangeCameraScale(HALF_WIDTH / Mathf.Max(1, width), frames);
	}

	/// <summary> 既定の倍率へ戻す </summary>
	public void ChangeCameraReset(int frames) {
		ChangeCameraScale(DEFAULT_CAMERA_SCALE, frames);
	}

	public void ChangeCamera(int width, int frames) {
		ChangeCameraAuto(width, frames);
	}

	/// <summary> カメラの高さを y へ (frames フレームで) </summary>
	public void SetCameraPath(float y, int frames) {
		mHasCameraPath = true;
		mCameraPathY = y;
		// At least one frame, since the easing step divides by it.
		mCameraPathFrames = Mathf.Max(1, frames);
	}

	/// <summary> カメラをゆっくり動かす (ベルトコンベアなど) </summary>
	public void SetCameraSlowMove(bool slow, int frames) {
		mCameraSlowMove = slow;
		mCameraSlowMoveFrames = frames;
	}

	private void ChangeCameraScale(float scale, int frames) {
		mCameraScaleFrom = cameraScale;
		mCameraScaleTo = scale;
		// At least one frame, so the lerp fraction never divides by zero.
		mCameraScaleFrames = Mathf.Max(1, frames);
		mCameraScaleFrame = 0;
	}

	/// <summary>
	/// カメラはチャリを画面の左寄りに置き、前方の地面の高さを追う
	/// </summary>
	private void UpdateCamera(bool immediate) {
		if (mCameraScaleFrame < mCameraScaleFrames) {
			mCameraScaleFrame++;
			// Example: from 1 to 0.5 over 10 frames gives 0.95 after the first frame.
			cameraScale = Mathf.Lerp(mCameraScaleFrom, mCameraScaleTo, (float)mCameraScaleFrame / mCameraScaleFrames);
		}
		float halfWidth = HALF_WIDTH / cameraScale;
		float halfHeight = HALF_HEIGHT / cameraScale;

		float ground = mStage.GetHeight(mMySeltabex.GetPosX(), mMySeltabex.GetPosY() + 10f, true);
		// Heights at or below -50000 are treated as no ground and ignored.
		if (ground > -50000f && ground < mLowestGround) {
			mLowestGround = ground;
		}

		// ゴールしたら、カメラは止まってチャリは画面の外へ走り去る
		if (!mMySeltabex.IsGoal()) {
			// オフセット 0.5 でチャリが画面の中央
			float targetX = mMySeltabex.GetPosX() + halfWidth * (1f - 2f * mMySeltabex.GetCameraOffset());
			if (immediate) {
				cameraX = targetX;
			} else {
				// Slow move closes a tenth of the gap each frame; otherwise the camera snaps to
				// the target.
				float rate = mCameraSlowMove ? 0.1f : 1f;
				cameraX += (targetX - cameraX) * rate;
			}
		}
		// A positive count turns slow move off after that many frames; zero or less leaves it on
		// until SetCameraSlowMove changes it.
		if (mCameraSlowMoveFrames > 0 && --mCameraSlowMoveFrames == 0) {
			mCameraSlowMove = false;
		}

		float targetY;
		if (mHasCameraPath) {
			targetY = mCameraPathY;
		} else if (mMySeltabex.IsMiss()) {
			// After a miss the camera keeps its height while the vehicle falls.
			targetY = cameraY;
		} else {
			targetY = mMySeltabex.GetCameraY() + halfHeight * 0.5f;
		}
		if (immediate) {
			cameraY = targetY;
		} else {
			int frames = mHasCameraPath ? mCameraPathFrames : 8;
			// Eases by an eighth of the gap each frame, or by the path's frame count; a gap of 80
			// moves 10.
			cameraY += (targetY - cameraY) / frames;
		}
		if (mHasLimit) {
			// Keeps the view inside the limits; when the range is shorter than the view, the upper
			// bound is raised to the lower one, so the bottom edge sits on mLimitDown.
			cameraY = Mathf.Clamp(cameraY, mLimitDown + halfHeight, Mathf.Max(mLimitDown + halfHeight, mLimitUp - halfHeight));
		} else if (mLowestGround != float.MaxValue && cameraY - halfHeight < mLowestGround - halfHeight) {
			cameraY = mLowestGround;
		}

		mStage.m_cameraX = cameraX;
		mStage.m_cameraY = cameraY;
		if (mCameraObject != null) {
			mCameraObject.transform.position = new Vector3(cameraX, cameraY, mCameraObject.transform.position.z);
			Camera camera = mCameraObject.GetComponent<Camera>();
			if (camera != null) {
				// The orthographic size is the half height, so a zoom change alters the area the
				// camera shows.
				camera.orthographicSize = halfHeight;
			}
		}
	}
	#endregion

	#region Result
	/// <summary>
	/// ゴール: 記録 (コイン、王冠、クリア、次のコース) を保存して、マップへ戻る
	/// </summary>
	private void OnGoal() {
		// Leaving the goal state stops Update from counting further frames.
		mState = STATE_RESULT;
		PlayingData.Write(true);
		Debug.Log("MainGame: result saved (coins " + PlayingData.CountCoin() + ", crown " + PlayingData.CheckCrownAchieve() + ")");
		usedReviveItem = false;
		StartCoroutine(BackToMapAfter(2.0f));
	}

	private IEnumerator BackToMapAfter(float seconds) {
		yield return new WaitForSeconds(seconds);
		// リザルトのお知らせ (ResultMenu) を見終わるまで待つ
		ResultMenu resultMenu = GameObject.Find("Main Camera").GetComponent<ResultMenu>();
		while (resultMenu.IsShowingInfo) {
			yield return null;
		}
		BackToMap();
	}

	/// <summary>
	/// ミス: ツアーは失敗ダイアログ、グランプリは結果ダイアログ
	/// </summary>
	private void OnMiss() {
		if (IsGrandPrix) {
			PlayingData.Write(true);
			// 距離の記録: ベストと合計を残し、挑戦回数と一緒にフレンドランキングへ送る
			int runs = GetRuns();
			// 復活して続けた走りは一回の挑戦: 前のミスで足した距離と挑戦回数を戻す (復活した走りの距離はスタートから)
			if (mMissRuns >= 0) {
				// A revived run counts as one attempt: the previous miss's distance and attempt
				// are taken off before this miss is added. A miss at 300 m, a revive, then a miss
				// at 500 m leaves one attempt and a net total gain of 500.
				DataManager.SaveData.Totalscore -= mMissRuns;
				DataManager.SaveData.TryGrandPrixCount--;
			}
			mMissRuns = runs;
			bool isHighScore = DataManager.SaveData.PushHighscoreAndTotal(runs);
			DataManager.SaveData.TryGrandPrixCount++;
			DataManager.Save();
			FriendRankingManager.SendScore(runs, DataManager.SaveData.TryGrandPrixCount);
			mGrandprixResult = GrandprixResultDialog.Create(this.gameObject);
			mGrandprixResult.Runs = runs;
			mGrandprixResult.IsHighScore = isHighScore;
			// Revive is offered only if the revive item has not been used in this play.
			mGrandprixResult.ReviveEnabled = !usedReviveItem;
			mGrandprixResult.UpdateState();
		} else {
			mFailedDialog = TourFailedDialog.Create(this.gameObject);
			mFailedDialog.Progress = GetProgress();
		}
	}

	private void CloseResultDialogs() {
		if (mFailedDialog != null) {
			// References are cleared so that a later call does not close the same dialog twice.
			mFailedDialog.Close();
			mFailedDialog = null;
		}
		if (mGrandprixResult != null) {
			mGrandprixResult.Close();
			mGrandprixResult = null;
		}
	}

	private void BackToMap() {
		AudioManager.StopBgm(0);
		if (IsGrandPrix) {
			AppManager.ChangeScene(SceneName.SceneGrandprixMenu);
		} else if (IsCollabo()) {
			AppManager.ChangeScene(SceneName.SceneCollaboMap);
		} else {
			AppManager.ChangeScene(SceneName.SceneTourMap);
		}
	}

	/// <summary> 復活の UI を消す </summary>
	public void ResetResUI() {
		mIsPrintReStart = false;
	}
	#endregion

	#region NGUI handlers (MainGameButtonSender から)
	/// <summary> 復活したチャリが元の場所へ戻った: 再スタートの表示 (タッチで走り出す) </summary>
	public void OnPrintReStart_FromNGUI(bool value) {
		mIsPrintReStart = value;
	}

	/// <summary> 同じコースをやり直す </summary>
	public void OnReStart_FromNGUI() {
		mIsPause = false;
		// Grand prix restarts need no life; elsewhere, an empty stock opens the empty dialog
		// instead.
		if (!IsGrandPrix && !LifeManager.CheckLife()) {
			ShowSeltabexEmpty();
			return;
		}
		AppManager.StartGameScene(true);
	}

	/// <summary> チャリが残っていない: 回復を待つかショップへ (SeltabexEmptyDialog) </summary>
	private void ShowSeltabexEmpty() {
		Helper.InstantiateWithParent("Prefabs/Dialogs/SeltabexEmptyDialog", AppManager.CurrentSceneObject, true);
	}

	/// <summary> グランプリの結果画面を閉じる </summary>
	public void OnPrintGranpriScreenClose_FromNGUI() {
		CloseResultDialogs();
		usedReviveItem = false;
		BackToMap();
	}

	public void OnPauseClick_FromNGUI() {
		if (mState != STATE_PLAY && mState != STATE_COUNTDOWN) {
			return;
		}
		mIsPause = true;
		Debug.Log("MainGame: pause");
	}

	public void OnResumeClick_FromNGUI() {
		mIsPause = false;
		mJumpHeld = true;	// 再開のタッチではジャンプしない
		Debug.Log("MainGame: resume");
	}

	/// <summary> やめてマップへ戻る </summary>
	public void OnBackClick_FromNGUI() {
		mIsPause = false;
		CloseResultDialogs();
		// Writes a non-clear record unless a goal or a grand prix miss has already written one.
		if (!PlayingData.IsWrote) {
			PlayingData.Write(false);
		}
		BackToMap();
	}

	/// <summary> 復活アイテムを使ってミスした所から続ける </summary>
	public void OnReviveClick_FromNGUI() {
		// Accepted only in the miss state, and only with at least one revive item in stock.
		if (mState != STATE_MISS || DataManager.SaveData.GetItemCount(REVIVE_ITEM_ID) < 1) {
			return;
		}
		// The item is spent and saved before the revive starts.
		DataManager.SaveData.AddItem(REVIVE_ITEM_ID, -1);
		DataManager.Save();
		usedReviveItem = true;
		CloseResultDialogs();

		mMySeltabex.ResurrectionControll(true);
		mState = STATE_REVIVE;
		mFrame = 0;
		Debug.Log("MainGame: revive");
	}
	#endregion
}
