using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ステージデータ: the rest of the field block (children-types/fairy/StageData.cs holds the first part)
/// and the members the bosses call.
/// </summary>
public partial class StageData : MonoBehaviour
{
	// ボス
	public GameObject mBossPrefab;
	public float m_cameraX;
	public float m_cameraY;

	// プリパラ
	public float priparaPointZ;
	/// <summary>
	/// Counter for the one-time clear of priparaPointZ in updateFrame. It stops at 31, so the clear
	/// happens only once until it is lowered again.
	/// </summary>
	public int priparaPointZResetCount;

	// 地形 (layer 1, 2)
	private List<Vector2> course2 = new List<Vector2>();
	private List<Vector2> course3 = new List<Vector2>();
	private int course2ptr;
	private int course3ptr;

	// 最後に高さを返したレイヤー (-1: 無し, 0..2: course1..3, 4: メカ) とそのメカの index
	private int useLayer;
	private int useMechaIndex = -1;

	private float mechaMoveTiming;

	// 地面の凸凹 (x / 140 ごと, 16周期, 1/4 倍して足す)
	private int[] dekoBoko = new int[] { 0, 2, 4, 6, 8, 6, 4, 2, 0, -2, -4, -6, -8, -6, -4, -2 };

	private int dx1StartPositionIndex = -1;

	// メカのID
	private int serialNo;
	private int bossMechaSerialNo;

	// AddStage で次のコースを繋げる位置
	private int offsetX;
	private int offsetY;

	private int prevCeilingIdx;
	private int prevCeilingX = -100000;

	// コイン
	private int coinNum;
	private int coinGroupId;
	private int coinGroupCount;
	private int[] coinGroups = new int[HANAMIZU_DEPTH];
	private int[] coinBonus = new int[HANAMIZU_DEPTH];
	private int coinId;

	private List<int> targetList = new List<int>();
	private List<int> constraintList = new List<int>();
	private int waveBase;
	private float mGoalPosX;

	// 37/38 (FLY_DIAGONAL3/4) の落下加速度: updateFrame は 3000/s^2 で落とす
	private const float FISH_B_GRAVITY = 3000.0f;

	private Vector2 noData;
	private float waterLine;
	private float mSwampHeight;
	private bool mIsIceSheetFlag;
	private bool mOnIceSheetFlag;
	private bool mOnIceSheetJumpFlag;

	private bool isSnowBallSound;
	private int snowBallSoundTime;

	// 1フレームの時間: 自機 (SeltabexVehicle) と同じ値
	private static float sFixedTime {
		get { return SeltabexVehicle.sFixedTime; }
	}

	// 開始位置 (AddStage ごとの offsetX) と AddStage の番号: GetNowEndlessCourseTableNo1
	private List<int> mStageStartX = new List<int>();

	/// <summary>
	/// Only creates course1 and mechanics while they are still null, so lists already assigned
	/// before Awake are kept.
	/// </summary>
	void Awake()
	{
		if (course1 == null) {
			course1 = new List<Vector2>();
		}
		if (mechanics == null) {
			mechanics = new List<Mechanics>();
		}
	}

	/// <summary>
	/// ボスの作ったメカを足す (パラメータなし)
	/// </summary>
	public void AddStage(Vector3 leftPos, Vector3 rightPos, int mechanicsId)
	{
		AddStage(leftPos, rightPos, mechanicsId, null);
	}

	/// <summary>
	/// min 以上 max 未満の乱数
	/// </summary>
	public int GetRandom(int min, int max)
	{
		// This is Unity's int overload, so max is excluded: GetRandom(0, 3) gives 0, 1 or 2, and
		// min == max returns min.
		return Random.Range(min, max);
	}

	/// <summary>
	/// ボスの攻撃トリガー (2017) のうち x を含むものを返す
	/// </summary>
	public Mechanics IsBossAttackTriggerMechanics(float x, float y)
	{
		if (mechanics == null) {
			return null;
		}
		// The scan starts at mechaPtr, so entries before it are never matched.
		for (int i = mechaPtr; i < mechanics.Count; i++) {
			Mechanics m = mechanics[i];
			if (m.mechanicsId == 2017 && m.topLeft.x <= x && m.topRight.x >= x) {
				return m;
			}
			// A skipOkay entry whose left edge is already past x ends the search, and later
			// entries are not checked.
			if (m.skipOkay && m.topLeft.x > x) {
				break;
			}
		}
		return null;
	}

	/// <summary>
	/// 今カメラのいるコース片 (AddStage(int[],int,int) で繋いだ順, 1から) の番号. コースがなければ 0
	/// </summary>
	public int GetNowEndlessCourseTableNo1()
	{
		int no = 0;
		for (int i = 0; i < mStageStartX.Count; i++) {
			// Counts every start at or left of the camera. With starts in ascending order this is
			// the 1-based piece index: starts {0, 5000} and m_cameraX 6000 give 2.
			if (mStageStartX[i] <= m_cameraX) {
				no = i + 1;
			}
		}
		return no;
	}
}
