/*
 * Runs the boss as static routines that Boss calls with itself as the argument. Init builds sprite
 * parts and bare joint objects. SetUpParams places them and resets per-part state. The life
 * routines set shot count and interval, AnimationMILKY_BLACK steps a phase machine each frame, and
 * DrawUpdate turns per-part offsets into transforms. An attack winds up, fires the shot anchor
 * left and lets it spring back, repeating mAttackNum times, and then EndAttack lowers life. Init
 * must run before SetUpParams, and both before animation or drawing.
 */
using UnityEngine;

//
// みるきーぶらっく（BOSS_ID.MILKY_BLACK = 3）
// 攻撃トリガー（2017）で、ゴムバンドにつないだむす1をチャリめがけて打ち出す。
// むす1（ゴムバンドの先: パーツ7）に触れるとミス（SeltabexVehicle.SeltabexHitToBoss）。
// 攻撃を最後までかわしきるとライフが減る（ダメージのSEは鳴らない: Boss.DecreaseLife）。
//
public class Milkyblack
{
	private const int TEX_NO = 17;			// テクスチャ番号（boss03）
	private const int PARTS_NUM = (int)Boss.PARTS_ID.MILKY_BLACK_PARTS_NUM;

	private const int BODY = (int)Boss.PARTS_ID.MILKY_BLACK_BODY;
	private const int HEAD = (int)Boss.PARTS_ID.MILKY_BLACK_HEAD;
	private const int ARM = (int)Boss.PARTS_ID.MILKY_BLACK_ARM;
	private const int MULE_01 = (int)Boss.PARTS_ID.MILKY_BLACK_MULE_01;
	private const int MULE_02 = (int)Boss.PARTS_ID.MILKY_BLACK_MULE_02;
	private const int MULE_03 = (int)Boss.PARTS_ID.MILKY_BLACK_MULE_03;
	private const int RUBBER_BAND = (int)Boss.PARTS_ID.MILKY_BLACK_RUBBER_BAND;
	private const int MULE_OFFSET_01 = (int)Boss.PARTS_ID.MILKY_BLACK_MULE_OFFSET_01;
	private const int MULE_OFFSET_03 = (int)Boss.PARTS_ID.MILKY_BLACK_MULE_OFFSET_03;
	private const int OFFSET_HEAD = (int)Boss.PARTS_ID.MILKY_BLACK_OFFSET_HEAD;
	private const int OFFSET_ARM = (int)Boss.PARTS_ID.MILKY_BLACK_OFFSET_ARM;

	private const float MULE_SHOT_SPEED = 45.0f;	// むす1を打ち出す速さ（左へ）
	private const float MULE_PULL_BACK = 1.2f;		// ゴムが引き戻す強さ
	private const float BAND_WIDTH = 64.0f;			// ゴムバンドの絵の幅

	// スプライト番号（テクスチャ内）
	private enum Boss03_Parts
	{
		boss03_body,
		boss03_head,
		boss03_arm,
		boss03_mule,
		boss03_rubber_band,
	}

	// 描画の順番（親が先）
	private static readonly int[] DrawOrder = { BODY, MULE_OFFSET_01, 9, MULE_OFFSET_03, OFFSET_HEAD, OFFSET_ARM, 0, HEAD, ARM, MULE_01, MULE_02, MULE_03, RUBBER_BAND };

	/// <summary>
	/// Effect and sprite parts start at scale zero, parented to the boss. Every sprite part shares
	/// the one loaded texture, and joint indices get bare GameObjects with no sprite or renderer.
	/// </summary>
	public static void Init(Boss mBoss, StageData mStageData)
	{
		mBoss.mParts = new GameObject[PARTS_NUM];
		mBoss.mEffectParts = new GameObject[(int)Boss.EFFECT_ID.MILKY_BLACK_EFFECT_NUM];

		Texture2D texture = Resources.Load("Boss/boss03") as Texture2D;

		for (int i = 0; i < mBoss.mEffectParts.Length; i++)
		{
			mBoss.mEffectParts[i] = (GameObject)Object.Instantiate(mStageData.mBossPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
			mBoss.mEffectParts[i].GetComponent<PartsSprite>().SetParts(0, 0, 1, 1, 0, 1, 1);
			mBoss.mEffectParts[i].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
			mBoss.mEffectParts[i].transform.localScale = new Vector2(0f, 0f);
			mBoss.mEffectParts[i].transform.eulerAngles = new Vector3(0f, 0f, 0f);
			mBoss.mEffectParts[i].transform.position = new Vector3(0f, 0f, 0f);
			mBoss.mEffectParts[i].transform.parent = mBoss.transform;
		}

		for (int i = 0; i < PARTS_NUM; i++)
		{
			if (IsOffset(i))
			{
				// 付け根（絵なし）
				mBoss.mParts[i] = new GameObject("Offset" + i);
			}
			else
			{
				mBoss.mParts[i] = (GameObject)Object.Instantiate(mStageData.mBossPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
				// Part 0 alone gets the cropped five-argument body sprite. SetUpParams skips part
				// 0 later, so the crop stays.
				if (i == 0)
				{
					mBoss.mParts[i].GetComponent<PartsSprite>().SetParts(TEX_NO, (int)Boss03_Parts.boss03_body, 0, 1, 1);
				}
				else
				{
					mBoss.mParts[i].GetComponent<PartsSprite>().SetParts(TEX_NO, SpriteNo(i));
				}
				// ゴムバンドは先（むす1）から腕へ伸びる
				mBoss.mParts[i].GetComponent<PartsSprite>().SetAnchor(i == RUBBER_BAND ? SpriteRoot.ANCHOR_METHOD.MIDDLE_LEFT : SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
				mBoss.mParts[i].GetComponent<Renderer>().material.mainTexture = texture;
			}
			mBoss.mParts[i].transform.localScale = new Vector2(0f, 0f);
			mBoss.mParts[i].transform.eulerAngles = new Vector3(0f, 0f, 0f);
			mBoss.mParts[i].transform.position = new Vector3(0f, 0f, 0f);
			mBoss.mParts[i].transform.parent = mBoss.transform;
		}
		// Names are set after the loop, which has created a GameObject for every index below
		// PARTS_NUM.
		mBoss.mParts[BODY].name = "Body";
		mBoss.mParts[MULE_01].name = "Mule01";
		mBoss.mParts[RUBBER_BAND].name = "RubberBand";
	}

	/// <summary>
	/// Every part number at or above MULE_OFFSET_01 counts as a joint, so joints must be numbered
	/// last. Init, SetUpParams and DrawUpdate all rely on this test.
	/// </summary>
	private static bool IsOffset(int partsNo)
	{
		return partsNo >= MULE_OFFSET_01;
	}

	/// <summary>
	/// The three mule parts share one sprite. Anything not listed, including BODY and part 0, falls
	/// back to the body sprite.
	/// </summary>
	private static int SpriteNo(int partsNo)
	{
		switch (partsNo)
		{
		case HEAD:
			return (int)Boss03_Parts.boss03_head;
		case ARM:
			return (int)Boss03_Parts.boss03_arm;
		case MULE_01:
		case MULE_02:
		case MULE_03:
			return (int)Boss03_Parts.boss03_mule;
		case RUBBER_BAND:
			return (int)Boss03_Parts.boss03_rubber_band;
		}
		return (int)Boss03_Parts.boss03_body;
	}

	/// <summary>
	/// Fresh fight: life comes from BossSpeed.StartLife at BOSS_ID minus one, with attack type 1,
	/// one shot, an interval of 60, and course patterns 0 to 3.
	/// </summary>
	public static void ResetParam(Boss mBoss)
	{
		MainGame.mBossCoursePatternStart = 0;
		MainGame.mBossCoursePatternMax = 3;

		mBoss.mLife = BossSpeed.StartLife[(int)Boss.BOSS_ID.MILKY_BLACK - 1];
		mBoss.mAttackType = 1;
		mBoss.mNowAttackFlag = false;
		mBoss.mAttackNum = 1;
		mBoss.mAttackNumCount = 0;
		mBoss.mAttackInterval = 60;
		mBoss.mAttackIntervalCount = 0;
	}

	//
	// 残りライフで攻撃を変える（コースのパターンも）
	//
	public static void ResetAttackTypeParam(Boss mBoss)
	{
		// Life 3 and life 2 share course patterns 0 to 3; life 1 switches to 3 to 6 and type 3.
		// Any other life keeps the previous type, which the block below then reapplies.
		if (mBoss.mLife == 3)
		{
			MainGame.mBossCoursePatternStart = 0;
			MainGame.mBossCoursePatternMax = 3;
			mBoss.mAttackType = 1;
		}
		else if (mBoss.mLife == 2)
		{
			MainGame.mBossCoursePatternStart = 0;
			MainGame.mBossCoursePatternMax = 3;
			mBoss.mAttackType = 2;
		}
		else if (mBoss.mLife == 1)
		{
			MainGame.mBossCoursePatternStart = 3;
			MainGame.mBossCoursePatternMax = 6;
			mBoss.mAttackType = 3;
		}

		// 打ち出す回数と間
		if (mBoss.mAttackType == 1)
		{
			// Type 1 fires once with 60 between shots, type 2 twice with 45, and type 3 three
			// times with 30. The animation loads mAttackInterval between consecutive shots.
			mBoss.mAttackNum = 1;
			mBoss.mAttackInterval = 60;
		}
		else if (mBoss.mAttackType == 2)
		{
			mBoss.mAttackNum = 2;
			mBoss.mAttackInterval = 45;
		}
		else if (mBoss.mAttackType == 3)
		{
			mBoss.mAttackNum = 3;
			mBoss.mAttackInterval = 30;
		}
	}

	public static void SetUpParams(Boss mBoss, float cameraX, float cameraY)
	{
		// The three per-part arrays are allocated only when missing and are otherwise cleared in
		// place. Every mParameters entry is always replaced with a fresh BossParts.
		if (mBoss.mBaseDistance == null)
		{
			mBoss.mBaseDistance = new Vector3[PARTS_NUM];
		}
		for (int i = 0; i < mBoss.mBaseDistance.Length; i++)
		{
			mBoss.mBaseDistance[i] = default(Vector3);
		}
		if (mBoss.mBasePosition == null)
		{
			mBoss.mBasePosition = new Vector3[PARTS_NUM];
		}
		for (int i = 0; i < mBoss.mBasePosition.Length; i++)
		{
			mBoss.mBasePosition[i] = default(Vector3);
		}
		if (mBoss.mParameters == null)
		{
			mBoss.mParameters = new BossParts[PARTS_NUM];
		}
		for (int i = 0; i < mBoss.mParameters.Length; i++)
		{
			mBoss.mParameters[i] = new BossParts();
		}

		// 画面の右外から入ってくる
		mBoss.mAllBasePositionDistance = new Vector3(1500f, 300f, 0f);
		// Example: with the camera at (0, 0), the boss starts at (1500, 300, 0) and the body base
		// becomes (2150, 300, -8). ComeIn later counts the x distance down to 0.
		mBoss.mAllBasePosition.x = cameraX + mBoss.mAllBasePositionDistance.x;
		mBoss.mAllBasePosition.y = cameraY + mBoss.mAllBasePositionDistance.y;
		mBoss.mAllBasePosition.z = 0f;

		float bodyDepth = -8f;
		mBoss.mBaseDistance[BODY] = new Vector3(650f, 0f, bodyDepth);
		mBoss.mBaseDistance[0] = new Vector3(0f, 0f, 0.1f);
		// Joint distances from the body: the head joint is 220 up, the arm joint 150 left and 60
		// up, and the shot anchor 300 left and 60 up. The other two mule joints are 180 below, 120
		// to either side.
		mBoss.mBaseDistance[OFFSET_HEAD] = new Vector3(0f, 220f, -0.05f);
		mBoss.mBaseDistance[OFFSET_ARM] = new Vector3(-150f, 60f, -0.1f);
		mBoss.mBaseDistance[MULE_OFFSET_01] = new Vector3(-300f, 60f, -0.2f);	// 腕の先（ゴムバンドの根元）
		mBoss.mBaseDistance[MULE_OFFSET_01 + 1] = new Vector3(-120f, -180f, -0.15f);
		mBoss.mBaseDistance[MULE_OFFSET_03] = new Vector3(120f, -180f, -0.15f);
		// Sprites sit exactly on their joints, except the arm, which is 60 further left.
		// DrawUpdate adds rotations without rotating positions, so turning the arm joint spins the
		// arm sprite in place and does not swing it around the joint.
		mBoss.mBaseDistance[HEAD] = new Vector3(0f, 0f, 0f);
		mBoss.mBaseDistance[ARM] = new Vector3(-60f, 0f, 0f);
		mBoss.mBaseDistance[MULE_01] = new Vector3(0f, 0f, 0f);
		mBoss.mBaseDistance[MULE_02] = new Vector3(0f, 0f, 0f);
		mBoss.mBaseDistance[MULE_03] = new Vector3(0f, 0f, 0f);

		// RUBBER_BAND hangs from MULE_01. The loop below then makes every joint a child of BODY,
		// so each chain runs from BODY to a joint to a sprite.
		mBoss.mParameters[0].parentNo = BODY;
		mBoss.mParameters[BODY].parentNo = -1;
		mBoss.mParameters[HEAD].parentNo = OFFSET_HEAD;
		mBoss.mParameters[ARM].parentNo = OFFSET_ARM;
		mBoss.mParameters[MULE_01].parentNo = MULE_OFFSET_01;
		mBoss.mParameters[MULE_02].parentNo = MULE_OFFSET_01 + 1;
		mBoss.mParameters[MULE_03].parentNo = MULE_OFFSET_03;
		mBoss.mParameters[RUBBER_BAND].parentNo = MULE_01;
		for (int i = MULE_OFFSET_01; i < PARTS_NUM; i++)
		{
			mBoss.mParameters[i].parentNo = BODY;
		}

		mBoss.mBasePosition[BODY].x = mBoss.mAllBasePosition.x + mBoss.mBaseDistance[BODY].x;
		mBoss.mBasePosition[BODY].y = mBoss.mAllBasePosition.y + mBoss.mBaseDistance[BODY].y;
		mBoss.mBasePosition[BODY].z = mBoss.mAllBasePosition.z + mBoss.mBaseDistance[BODY].z;

		// Every part starts at scale 2, and the three mules at 1.5.
		for (int i = 0; i < PARTS_NUM; i++)
		{
			mBoss.mParameters[i].nowPos = new Vector3(0f, 0f, 0f);
			mBoss.mParameters[i].nowScale = new Vector2(2f, 2f);
			mBoss.mParameters[i].nowRotate = new Vector3(0f, 0f, 0f);
		}
		mBoss.mParameters[MULE_01].nowScale = new Vector2(1.5f, 1.5f);
		mBoss.mParameters[MULE_02].nowScale = new Vector2(1.5f, 1.5f);
		mBoss.mParameters[MULE_03].nowScale = new Vector2(1.5f, 1.5f);

		// Targets copy the current values, so nothing eases at the start. All six parameter slots
		// are cleared, and animState 1 lets Sway move the body.
		for (int i = 0; i < PARTS_NUM; i++)
		{
			mBoss.mParameters[i].workPos = new Vector3(0f, 0f, 0f);
			mBoss.mParameters[i].workScale = new Vector2(1f, 1f);
			mBoss.mParameters[i].workRotate = new Vector3(0f, 0f, 0f);
			mBoss.mParameters[i].targetPos.x = mBoss.mParameters[i].nowPos.x;
			mBoss.mParameters[i].targetPos.y = mBoss.mParameters[i].nowPos.y;
			mBoss.mParameters[i].targetPos.z = mBoss.mParameters[i].nowPos.z;
			mBoss.mParameters[i].targetScale = mBoss.mParameters[i].nowScale;
			mBoss.mParameters[i].targetRotate = mBoss.mParameters[i].nowRotate;
			mBoss.mParameters[i].posMoveSpeed = new Vector3(0f, 0f, 0f);
			mBoss.mParameters[i].scaleMoveSpeed = new Vector2(0f, 0f);
			mBoss.mParameters[i].rotateMoveSpeed = new Vector3(0f, 0f, 0f);
			for (int j = 0; j < 6; j++)
			{
				mBoss.mParameters[i].parameters[j] = 0;
			}
			mBoss.mParameters[i].animState = 1;
		}
		// むすたちはずらして揺れる
		mBoss.mParameters[MULE_OFFSET_01 + 1].workRotate.z = 120f;
		mBoss.mParameters[MULE_OFFSET_03].workRotate.z = 240f;

		for (int i = 0; i < PARTS_NUM; i++)
		{
			// Part 0 and the joints are skipped: the first keeps its crop from Init, and the
			// joints have no sprite. The band keeps its middle-left anchor, and every part starts
			// at the body base.
			if (i != 0 && !IsOffset(i))
			{
				mBoss.mParts[i].GetComponent<PartsSprite>().SetParts(TEX_NO, SpriteNo(i));
				mBoss.mParts[i].GetComponent<PartsSprite>().SetAnchor(i == RUBBER_BAND ? SpriteRoot.ANCHOR_METHOD.MIDDLE_LEFT : SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
			}
			mBoss.mParts[i].transform.localScale = mBoss.mParameters[i].nowScale;
			mBoss.mParts[i].transform.eulerAngles = mBoss.mParameters[i].nowRotate;
			mBoss.mParts[i].transform.position = mBoss.mBasePosition[BODY];
		}
	}

	/// <summary>
	/// Advances six separate flashes, one per visible part except the rubber band, each with its
	/// own count and angle slots.
	/// </summary>
	public static void RedFlashingMILKY_BLACK(Boss mBoss)
	{
		RedFlashing(mBoss, BODY, (int)Boss.BOSS_RED_HEAD.MILKY_BLACK_BODY_RED_FLASHING_COUNT, (int)Boss.BOSS_RED_HEAD.MILKY_BLACK_BODY_RED_ALPHA);
		RedFlashing(mBoss, HEAD, (int)Boss.BOSS_RED_HEAD.MILKY_BLACK_HEAD_RED_FLASHING_COUNT, (int)Boss.BOSS_RED_HEAD.MILKY_BLACK_HEAD_RED_ALPHA);
		RedFlashing(mBoss, ARM, (int)Boss.BOSS_RED_HEAD.MILKY_BLACK_ARM_RED_FLASHING_COUNT, (int)Boss.BOSS_RED_HEAD.MILKY_BLACK_ARM_RED_ALPHA);
		RedFlashing(mBoss, MULE_01, (int)Boss.BOSS_RED_HEAD.MILKY_BLACK_MULE_01_RED_FLASHING_COUNT, (int)Boss.BOSS_RED_HEAD.MILKY_BLACK_MULE_01_RED_ALPHA);
		RedFlashing(mBoss, MULE_02, (int)Boss.BOSS_RED_HEAD.MILKY_BLACK_MULE_02_RED_FLASHING_COUNT, (int)Boss.BOSS_RED_HEAD.MILKY_BLACK_MULE_02_RED_ALPHA);
		RedFlashing(mBoss, MULE_03, (int)Boss.BOSS_RED_HEAD.MILKY_BLACK_MULE_03_RED_FLASHING_COUNT, (int)Boss.BOSS_RED_HEAD.MILKY_BLACK_MULE_03_RED_ALPHA);
	}

	/// <summary>
	/// Each frame the angle rises by 10, jumps by 180 inside 90 to 180, and wraps at 360 using up
	/// one count. From 0 it goes 10 to 80, then 90 becomes 270, then 280 to 350, then wraps to 0:
	/// 18 frames per flash. DrawUpdate passes the angle to CosDeg for green and blue, so they stay
	/// between 0 and 1.
	/// </summary>
	private static void RedFlashing(Boss mBoss, int no, int countId, int alphaId)
	{
		if (mBoss.mParameters[no].parameters[countId] > 0)
		{
			mBoss.mParameters[no].parameters[alphaId] += 10;
			if (mBoss.mParameters[no].parameters[alphaId] >= 90 && mBoss.mParameters[no].parameters[alphaId] <= 180)
			{
				mBoss.mParameters[no].parameters[alphaId] += 180;
			}
			if (mBoss.mParameters[no].parameters[alphaId] >= 360)
			{
				mBoss.mParameters[no].parameters[alphaId] -= 360;
				mBoss.mParameters[no].parameters[countId]--;
			}
		}
	}

	//
	// 攻撃をかわしきった: ライフを減らし、メダルを出す
	//
	private static void EndAttack(Boss mBoss, StageData mStageData)
	{
		// Clears the attack and returns to ANIM_WAIT with every part's animState back to 1. It
		// then compares life before and after DecreaseLife, and the flashes and a possible medal
		// follow only if life actually dropped.
		mBoss.mNowAttackFlag = false;
		mBoss.ResetAttackParam();
		mBoss.mAnimNo = (int)Boss.BOSS_ANIM_NO.ANIM_WAIT;
		mBoss.mAnimState = 1;
		for (int i = 0; i < PARTS_NUM; i++)
		{
			mBoss.mParameters[i].animState = 1;
		}

		int life = mBoss.mLife;
		mBoss.DecreaseLife();
		if (mBoss.mLife < life)
		{
			mBoss.StartRedFlashing(BODY, (int)Boss.BOSS_RED_HEAD.MILKY_BLACK_BODY_RED_FLASHING_COUNT, (int)Boss.BOSS_RED_HEAD.MILKY_BLACK_BODY_RED_ALPHA);
			mBoss.StartRedFlashing(HEAD, (int)Boss.BOSS_RED_HEAD.MILKY_BLACK_HEAD_RED_FLASHING_COUNT, (int)Boss.BOSS_RED_HEAD.MILKY_BLACK_HEAD_RED_ALPHA);
			mBoss.StartRedFlashing(ARM, (int)Boss.BOSS_RED_HEAD.MILKY_BLACK_ARM_RED_FLASHING_COUNT, (int)Boss.BOSS_RED_HEAD.MILKY_BLACK_ARM_RED_ALPHA);
			mBoss.StartRedFlashing(MULE_01, (int)Boss.BOSS_RED_HEAD.MILKY_BLACK_MULE_01_RED_FLASHING_COUNT, (int)Boss.BOSS_RED_HEAD.MILKY_BLACK_MULE_01_RED_ALPHA);
			mBoss.StartRedFlashing(MULE_02, (int)Boss.BOSS_RED_HEAD.MILKY_BLACK_MULE_02_RED_FLASHING_COUNT, (int)Boss.BOSS_RED_HEAD.MILKY_BLACK_MULE_02_RED_ALPHA);
			mBoss.StartRedFlashing(MULE_03, (int)Boss.BOSS_RED_HEAD.MILKY_BLACK_MULE_03_RED_FLASHING_COUNT, (int)Boss.BOSS_RED_HEAD.MILKY_BLACK_MULE_03_RED_ALPHA);

			// みるきーぶらっくの黒著色判定
			if (mBoss.mLife == BossSpeed.MedalOutTable[(int)Boss.BOSS_ID.MILKY_BLACK - 1][mBoss.mCoinCounter])
			{
				// A medal drops when the new life equals the MedalOutTable entry at mCoinCounter,
				// which then moves to the next entry. The stage runs from the body's x to 120
				// further right, at height 600.
				Vector3 leftPos = new Vector3(0f, 0f, 0f);
				Vector3 rightPos = new Vector3(0f, 0f, 0f);
				leftPos.x = mBoss.mParts[BODY].transform.position.x;
				rightPos.x = leftPos.x + 120f;
				rightPos.y = (leftPos.y = 600f);
				mStageData.AddStage(leftPos, rightPos, 175, null);
				mBoss.mCoinCounter++;
			}
		}
	}

	public static void AnimationMILKY_BLACK(Boss mBoss, StageData mStageData, SeltabexVehicle mSeltabex)
	{
		// mule is the MULE_OFFSET_01 entry, the shot anchor. MULE_01 hangs from it, and the rubber
		// band hangs from MULE_01.
		BossParts mule = mBoss.mParameters[MULE_OFFSET_01];

		switch (mBoss.mAnimNo)
		{
		case (int)Boss.BOSS_ANIM_NO.ANIM_NONE:
			break;

		case (int)Boss.BOSS_ANIM_NO.ANIM_START:
			// 右から入ってくる
			if (ComeIn(mBoss))
			{
				// Reached only once ComeIn has clamped the distance to 0. Sway still runs on the
				// arrival frame.
				mBoss.mAnimNo = (int)Boss.BOSS_ANIM_NO.ANIM_WAIT;
				mBoss.mAnimState = 1;
			}
			Sway(mBoss);
			break;

		case (int)Boss.BOSS_ANIM_NO.ANIM_END:
			// 力尽きて落ちていく
			if (mBoss.mAnimState == 1)
			{
				// State 1 runs once: it stops the body's vertical speed and re-enables all parts.
				// State 2 then falls with a gravity of 0.3 per frame.
				mBoss.mAnimState = 2;
				for (int i = 0; i < PARTS_NUM; i++)
				{
					mBoss.mParameters[i].animState = 1;
				}
				mBoss.mParameters[BODY].posMoveSpeed.y = 0f;
			}
			else if (mBoss.mAnimState == 2)
			{
				// The body speeds downward and tilts, and the head joint turns 2 degrees a frame.
				// The factor (i - MULE_OFFSET_01 - 1) moves MULE_OFFSET_01 by -4 per frame, the
				// next index by 0 and the one after by +4, while all sink by 3. From a zero offset
				// the body passes -1500 after about 100 frames, since 0.3 × n × (n + 1) / 2 first
				// exceeds 1500 near n = 100.
				mBoss.mParameters[BODY].posMoveSpeed.y -= 0.3f;
				mBoss.mParameters[BODY].nowPos.y += mBoss.mParameters[BODY].posMoveSpeed.y;
				mBoss.mParameters[BODY].nowRotate.z -= 1f;
				mBoss.mParameters[OFFSET_HEAD].nowRotate.z += 2f;
				for (int i = MULE_OFFSET_01; i <= MULE_OFFSET_03; i++)
				{
					mBoss.mParameters[i].nowPos.x += (i - MULE_OFFSET_01 - 1) * 4f;
					mBoss.mParameters[i].nowPos.y -= 3f;
				}
				if (mBoss.mParameters[BODY].nowPos.y < -1500f)
				{
					mBoss.mAnimNo = (int)Boss.BOSS_ANIM_NO.ANIM_END_DIRECTION;
					mBoss.mAnimState = 1;
				}
			}
			break;

		case (int)Boss.BOSS_ANIM_NO.ANIM_END_DIRECTION:
			if (mBoss.mEndDirectionWaitTime > 0)
			{
				mBoss.mEndDirectionWaitTime--;
			}
			break;

		case (int)Boss.BOSS_ANIM_NO.ANIM_WAIT:
			// While waiting, the arm eases back toward 0 degrees.
			ComeIn(mBoss);
			Sway(mBoss);
			ArmMove(mBoss, 0f);
			break;

		case (int)Boss.BOSS_ANIM_NO.ANIM_ATTACK:
			// Boss が攻撃トリガーで mAnimState = 1 にする
			if (mBoss.mLife <= 0)
			{
				// 倒れた後のトリガー: 攻撃しないで終了演出を続ける（mNowAttackFlag は立てたまま）
				mBoss.mAnimNo = (mBoss.mParameters[BODY].nowPos.y < -1500f) ? (int)Boss.BOSS_ANIM_NO.ANIM_END_DIRECTION : (int)Boss.BOSS_ANIM_NO.ANIM_END;
				mBoss.mAnimState = 2;
				break;
			}
			// ComeIn keeps running during an attack, so an attack that starts before arrival still
			// finishes the entry.
			ComeIn(mBoss);
			if (mBoss.mAnimState == 1)
			{
				// Sets up one attack: it reloads type, shot count and interval from the current
				// life, allows 30 frames of wind-up before the first shot, and recentres the shot
				// anchor.
				ResetAttackTypeParam(mBoss);
				mBoss.mAttackNumCount = mBoss.mAttackNum;
				mBoss.mAttackIntervalCount = 30;
				mule.nowPos = new Vector3(0f, 0f, 0f);
				mule.posMoveSpeed = new Vector3(0f, 0f, 0f);
				mBoss.mAnimState = 2;
			}
			else if (mBoss.mAnimState == 2)
			{
				// ふりかぶる
				Sway(mBoss);
				ArmMove(mBoss, 30f);
				// Wind-up: the arm eases toward 30 degrees while the interval counts down. At 0,
				// the anchor gets a speed of -45 and state 3 begins.
				if (mBoss.mAttackIntervalCount > 0)
				{
					mBoss.mAttackIntervalCount--;
				}
				if (mBoss.mAttackIntervalCount <= 0)
				{
					mule.posMoveSpeed.x = -MULE_SHOT_SPEED;
					mBoss.mAnimState = 3;
				}
			}
			else if (mBoss.mAnimState == 3)
			{
				// むす1が飛んでいき、ゴムで戻ってくる（チャリの高さをねらう）
				ArmMove(mBoss, -30f);
				// Each frame the anchor moves by its speed, and the rubber adds 1.2 back. Starting
				// at -45, the speed turns positive after 38 frames, near x = -866. x returns to 0
				// after about 76 frames, where 45n equals 0.6 × n × (n − 1).
				mule.nowPos.x += mule.posMoveSpeed.x;
				mule.posMoveSpeed.x += MULE_PULL_BACK;
				if (!mSeltabex.IsMiss())
				{
					// Unless the vehicle is in a miss, the anchor's y eases 10% of the way per
					// frame toward the vehicle's height measured from the anchor's base. For
					// example, a gap of 100 closes to 90, then 81.
					float aimY = mSeltabex.GetPosY() - (mBoss.mBasePosition[MULE_OFFSET_01].y);
					mule.nowPos.y += (aimY - mule.nowPos.y) * 0.1f;
				}
				// The spin shows on MULE_01 because DrawUpdate adds a joint's rotation to its
				// child's.
				mule.nowRotate.z += 20f;
				// The return counts only once the speed is positive, so the start at x 0 does not
				// end the shot. After a return, remaining shots wait mAttackInterval frames in
				// state 2, and after the last shot, state 4 ends the attack on the next frame.
				if (mule.posMoveSpeed.x > 0f && mule.nowPos.x >= 0f)
				{
					mule.nowPos = new Vector3(0f, 0f, 0f);
					mule.nowRotate.z = 0f;
					mule.posMoveSpeed.x = 0f;
					mBoss.mAttackNumCount--;
					if (mBoss.mAttackNumCount > 0)
					{
						mBoss.mAttackIntervalCount = mBoss.mAttackInterval;
						mBoss.mAnimState = 2;
					}
					else
					{
						mBoss.mAnimState = 4;
					}
				}
			}
			else if (mBoss.mAnimState == 4)
			{
				EndAttack(mBoss, mStageData);
			}
			break;
		}
	}

	// 右から定位置まで入ってくる（着いたら true）
	private static bool ComeIn(Boss mBoss)
	{
		// Moves 4 per frame, so from the 1500 set in SetUpParams the arrival takes 375 frames.
		// After arrival, every call returns true.
		if (mBoss.mAllBasePositionDistance.x > 0f)
		{
			mBoss.mAllBasePositionDistance.x -= 4f;
		}
		if (mBoss.mAllBasePositionDistance.x <= 0f)
		{
			mBoss.mAllBasePositionDistance.x = 0f;
			return true;
		}
		return false;
	}

	// 体とむすたちが揺れる
	private static void Sway(Boss mBoss)
	{
		// The body bobs ±30 at 2 degrees a frame, a 180-frame cycle. The joints from
		// MULE_OFFSET_01 + 1 to MULE_OFFSET_03 bob ±20 at 4 degrees, a 90-frame cycle, offset by
		// their starting phases. MULE_OFFSET_01 is left out, so the attack alone sets the shot
		// anchor's y.
		if (mBoss.mParameters[BODY].animState == 1)
		{
			mBoss.mParameters[BODY].workRotate.z += 2f;
			if (mBoss.mParameters[BODY].workRotate.z >= 360f)
			{
				mBoss.mParameters[BODY].workRotate.z -= 360f;
			}
			mBoss.mParameters[BODY].nowPos.y = Boss.SinDeg(mBoss.mParameters[BODY].workRotate.z) * 30f;
		}
		for (int i = MULE_OFFSET_01 + 1; i <= MULE_OFFSET_03; i++)
		{
			mBoss.mParameters[i].workRotate.z += 4f;
			if (mBoss.mParameters[i].workRotate.z >= 360f)
			{
				mBoss.mParameters[i].workRotate.z -= 360f;
			}
			mBoss.mParameters[i].nowPos.y = Boss.SinDeg(mBoss.mParameters[i].workRotate.z) * 20f;
		}
	}

	// 腕を目標の角度へ
	private static void ArmMove(Boss mBoss, float target)
	{
		// Closes 20% of the remaining angle each frame, with no end test. From 0 toward 30 it goes
		// 6, 10.8, 14.64, getting closer without an exact stop.
		mBoss.mParameters[OFFSET_ARM].nowRotate.z += (target - mBoss.mParameters[OFFSET_ARM].nowRotate.z) * 0.2f;
	}

	public static void DrawUpdate(Boss mBoss)
	{
		// Only x and z of the body base are refreshed from mAllBasePosition here; y is not
		// recomputed.
		mBoss.mBasePosition[BODY].x = mBoss.mAllBasePosition.x + mBoss.mBaseDistance[BODY].x;
		mBoss.mBasePosition[BODY].z = mBoss.mAllBasePosition.z + mBoss.mBaseDistance[BODY].z;
		mBoss.ApplyDamageShake(BODY);

		for (int n = 0; n < DrawOrder.Length; n++)
		{
			int i = DrawOrder[n];
			// Parts follow DrawOrder, so each parent's base and transform are updated this frame
			// before its children read them.
			int parent = mBoss.mParameters[i].parentNo;
			if (i == 0)
			{
				// Part 0 copies its parent's transform position, then adds its own nowPos below.
				mBoss.mBasePosition[i] = mBoss.mParts[parent].transform.position;
			}
			else if (parent != -1)
			{
				// A child's base is its parent's base, plus its own distance, plus the parent's
				// nowPos in x and y. For MULE_01 that adds the anchor's shot offset, while
				// basePosition[MULE_OFFSET_01] itself stays at the arm tip.
				mBoss.mBasePosition[i].x = mBoss.mBasePosition[parent].x + mBoss.mBaseDistance[i].x + mBoss.mParameters[parent].nowPos.x;
				mBoss.mBasePosition[i].y = mBoss.mBasePosition[parent].y + mBoss.mBaseDistance[i].y + mBoss.mParameters[parent].nowPos.y;
				mBoss.mBasePosition[i].z = mBoss.mBasePosition[parent].z + mBoss.mBaseDistance[i].z;
			}

			Vector3 pos = new Vector3(mBoss.mBasePosition[i].x + mBoss.mParameters[i].nowPos.x, mBoss.mBasePosition[i].y + mBoss.mParameters[i].nowPos.y, mBoss.mBasePosition[i].z);
			if (i == RUBBER_BAND)
			{
				// むす1（ゴムの先）から腕の先（MULE_OFFSET_01 の位置）へ伸ばす
				Vector3 root = mBoss.mBasePosition[MULE_OFFSET_01];
				// MULE_01 must come earlier in DrawOrder because its transform is read here. The
				// root is the anchor's base, which leaves out the shot offset, so the band
				// stretches as the mule flies out.
				Vector3 tip = mBoss.mParts[MULE_01].transform.position;
				float dx = root.x - tip.x;
				float dy = root.y - tip.y;
				pos = new Vector3(tip.x, tip.y, tip.z + 0.05f);
				// The 64-wide sprite, anchored middle-left at the tip, is stretched along x to the
				// distance from tip to root and turned toward the root. For example, a root 320 to
				// the right of the tip gives scale 5 at 0 degrees, and a root 64 above gives scale
				// 1 at 90 degrees.
				mBoss.mParts[i].transform.localScale = new Vector2(Mathf.Sqrt(dx * dx + dy * dy) / BAND_WIDTH, 1f);
				mBoss.mParts[i].transform.eulerAngles = new Vector3(0f, 0f, Boss.Atan2Deg(dy, dx));
			}
			else
			{
				mBoss.mParts[i].transform.localScale = mBoss.mParameters[i].nowScale;
				// Any part hanging from a joint adds the joint's rotation. This turns the head
				// during the end fall, the arm during ArmMove, and MULE_01 during the shot spin.
				if (parent != -1 && IsOffset(parent))
				{
					// 頭・腕は付け根の回転もつける
					mBoss.mParts[i].transform.eulerAngles = mBoss.mParameters[i].nowRotate + mBoss.mParameters[parent].nowRotate;
				}
				else
				{
					mBoss.mParts[i].transform.eulerAngles = mBoss.mParameters[i].nowRotate;
				}
			}
			mBoss.mParts[i].transform.position = pos;
		}

		// Each coloured part uses its own flash angle. The band and part 0 are not recoloured
		// here.
		mBoss.mParts[BODY].GetComponent<PartsSprite>().SetColor(1f, Boss.CosDeg(mBoss.mParameters[BODY].parameters[(int)Boss.BOSS_RED_HEAD.MILKY_BLACK_BODY_RED_ALPHA]), Boss.CosDeg(mBoss.mParameters[BODY].parameters[(int)Boss.BOSS_RED_HEAD.MILKY_BLACK_BODY_RED_ALPHA]), 1f);
		mBoss.mParts[HEAD].GetComponent<PartsSprite>().SetColor(1f, Boss.CosDeg(mBoss.mParameters[HEAD].parameters[(int)Boss.BOSS_RED_HEAD.MILKY_BLACK_HEAD_RED_ALPHA]), Boss.CosDeg(mBoss.mParameters[HEAD].parameters[(int)Boss.BOSS_RED_HEAD.MILKY_BLACK_HEAD_RED_ALPHA]), 1f);
		mBoss.mParts[ARM].GetComponent<PartsSprite>().SetColor(1f, Boss.CosDeg(mBoss.mParameters[ARM].parameters[(int)Boss.BOSS_RED_HEAD.MILKY_BLACK_ARM_RED_ALPHA]), Boss.CosDeg(mBoss.mParameters[ARM].parameters[(int)Boss.BOSS_RED_HEAD.MILKY_BLACK_ARM_RED_ALPHA]), 1f);
		for (int i = MULE_01; i <= MULE_03; i++)
		{
			int alpha = mBoss.mParameters[i].parameters[(int)Boss.BOSS_RED_HEAD.MILKY_BLACK_MULE_01_RED_ALPHA];
			mBoss.mParts[i].GetComponent<PartsSprite>().SetColor(1f, Boss.CosDeg(alpha), Boss.CosDeg(alpha), 1f);
		}
	}
}
