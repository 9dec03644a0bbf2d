/*
 * Animates and draws one boss built from sprite parts, keeping all of its state on the shared Boss
 * object in arrays indexed by the PARTS_ID constants. Init creates the GameObjects once, and
 * SetUpParams must then reset the position and parameter arrays before the first animation or draw
 * call. AnimationYUKIDARUMAJIN runs once per frame and edits only the per-part values in
 * mBoss.mParameters. DrawUpdate then turns those values into transforms and colours, visiting
 * parents before children. Each throw uses up part of the held snow ball, and the wait state grows
 * it back; balls launched from the vehicle's position fly toward the body.
 */
using UnityEngine;

//
// ゆきだるまじん（BOSS_ID.YUKIDARUMAJIN = 4）
// 雪玉を抱えた雪だるま。攻撃トリガー（2017）で雪玉を投げ（MakeMechanics → 2010）、
// 抱えた雪玉が尽きると作り直す。オトリメカで打ち返した雪玉が当たるとダメージ。
//
public class Yukidarumajin
{
	private const int TEX_NO = 18;			// テクスチャ番号（boss04）
	/// <summary>
	/// Sizes every per-part array in this class, and loops over it reach every index, including the
	/// two bone offsets that have no sprite.
	/// </summary>
	private const int PARTS_NUM = (int)Boss.PARTS_ID.YUKIDARUMAJIN_PARTS_NUM;

	private const int MAJIN = (int)Boss.PARTS_ID.YUKIDARUMAJIN_MAJIN;
	private const int SNOW_BALL = (int)Boss.PARTS_ID.YUKIDARUMAJIN_SNOW_BALL;
	private const int BONE_01 = (int)Boss.PARTS_ID.YUKIDARUMAJIN_BONE_01;
	private const int BONE_02 = (int)Boss.PARTS_ID.YUKIDARUMAJIN_BONE_02;
	private const int ATTACK_BALL_01 = (int)Boss.PARTS_ID.YUKIDARUMAJIN_SELTABEX_ATTACK_SNOW_BALL_01;
	/// <summary>
	/// The attack balls take ATTACK_BALL_NUM consecutive indices starting at ATTACK_BALL_01, and
	/// every loop over them adds i to that base.
	/// </summary>
	private const int ATTACK_BALL_NUM = 5;
	private const int BONE_01_OFFSET = (int)Boss.PARTS_ID.YUKIDARUMAJIN_BONE_01_OFFSET;
	private const int BONE_02_OFFSET = (int)Boss.PARTS_ID.YUKIDARUMAJIN_BONE_02_OFFSET;

	private const float SNOW_BALL_SCALE = 2.0f;		// 抱えた雪玉の大きさ
	private const float SNOW_BALL_USE = 0.5f;		// 一回投げると減る大きさ（4回で尽きる）
	private const float ATTACK_BALL_SPEED = 50.0f;	// 打ち返した雪玉の速さ（Boss.UpdateSeltabexAttack と同じ）

	// スプライト番号（テクスチャ内）
	private enum Boss04_Parts
	{
		/// <summary>
		/// Member order fixes the sprite numbers passed to SetParts, so reordering or inserting
		/// entries changes which picture each part shows.
		/// </summary>
		boss04_majin,
		boss04_majin_damage,
		boss04_snow_ball,
		boss04_bone,
		boss04_attack_snow_ball,
	}

	// 描画の順番（親が先）
	private static readonly int[] DrawOrder = { MAJIN, BONE_01_OFFSET, BONE_02_OFFSET, 0, SNOW_BALL, BONE_01, BONE_02, 5, 6, 7, 8, 9 };

	public static void Init(Boss mBoss, StageData mStageData)
	{
		mBoss.mParts = new GameObject[PARTS_NUM];
		mBoss.mEffectParts = new GameObject[(int)Boss.EFFECT_ID.YUKIDARUMAJIN_EFFECT_NUM];

		// Loaded once here and assigned to the material of every sprite part below.
		Texture2D texture = Resources.Load("Boss/boss04") as Texture2D;

		for (int i = 0; i < mBoss.mEffectParts.Length; i++)
		{
			mBoss.mEffectParts[i] = (GameObject)Object.Instantiate(mStageData.mBossPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
			mBoss.mEffectParts[i].GetComponent<PartsSprite>().SetParts(0, 0, 1, 1, 0, 1, 1);
			mBoss.mEffectParts[i].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
			// Effect parts start at zero scale, which keeps them invisible until an effect gives
			// them a size.
			mBoss.mEffectParts[i].transform.localScale = new Vector2(0f, 0f);
			mBoss.mEffectParts[i].transform.eulerAngles = new Vector3(0f, 0f, 0f);
			mBoss.mEffectParts[i].transform.position = new Vector3(0f, 0f, 0f);
			mBoss.mEffectParts[i].transform.parent = mBoss.transform;
		}

		for (int i = 0; i < PARTS_NUM; i++)
		{
			// The offsets are bare GameObjects without PartsSprite or Renderer, so later code must
			// skip SetParts and GetComponent calls for these indices.
			if (i == BONE_01_OFFSET || i == BONE_02_OFFSET)
			{
				// 骨の付け根（絵なし）
				mBoss.mParts[i] = new GameObject(i == BONE_01_OFFSET ? "Bone01Offset" : "Bone02Offset");
			}
			else
			{
				mBoss.mParts[i] = (GameObject)Object.Instantiate(mStageData.mBossPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
				// Index 0 uses the body picture through the longer SetParts overload rather than
				// going through SpriteNo.
				if (i == 0)
				{
					mBoss.mParts[i].GetComponent<PartsSprite>().SetParts(TEX_NO, (int)Boss04_Parts.boss04_majin, 0, 1, 1);
				}
				else
				{
					mBoss.mParts[i].GetComponent<PartsSprite>().SetParts(TEX_NO, SpriteNo(i));
				}
				mBoss.mParts[i].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
				mBoss.mParts[i].GetComponent<Renderer>().material.mainTexture = texture;
			}
			// All parts start at zero scale at the origin under the boss transform; SetUpParams
			// gives them their real scale and position.
			mBoss.mParts[i].transform.localScale = new Vector2(0f, 0f);
			mBoss.mParts[i].transform.eulerAngles = new Vector3(0f, 0f, 0f);
			mBoss.mParts[i].transform.position = new Vector3(0f, 0f, 0f);
			mBoss.mParts[i].transform.parent = mBoss.transform;
		}
		mBoss.mParts[MAJIN].name = "Majin";
		mBoss.mParts[SNOW_BALL].name = "SnowBall";
	}

	/// <summary>
	/// Any index not named here falls through to the attack-ball sprite, so callers skip index 0
	/// and both bone offsets, as Init and SetUpParams do.
	/// </summary>
	private static int SpriteNo(int partsNo)
	{
		if (partsNo == MAJIN)
		{
			return (int)Boss04_Parts.boss04_majin;
		}
		if (partsNo == SNOW_BALL)
		{
			return (int)Boss04_Parts.boss04_snow_ball;
		}
		if (partsNo == BONE_01 || partsNo == BONE_02)
		{
			return (int)Boss04_Parts.boss04_bone;
		}
		return (int)Boss04_Parts.boss04_attack_snow_ball;
	}

	public static void ResetParam(Boss mBoss)
	{
		MainGame.mBossCoursePatternStart = 0;
		MainGame.mBossCoursePatternMax = 3;

		// StartLife is indexed by boss id minus one, so the table is read from zero while this
		// boss's id is 4.
		mBoss.mLife = BossSpeed.StartLife[(int)Boss.BOSS_ID.YUKIDARUMAJIN - 1];
		mBoss.mAttackType = 1;
		mBoss.mNowAttackFlag = false;
		mBoss.mAttackNum = 1;
		mBoss.mAttackNumCount = 0;
		// mAttackIntervalCount starts at 0, so the first throw in the attack state fires without
		// waiting.
		mBoss.mAttackInterval = 60;
		mBoss.mAttackIntervalCount = 0;
		mBoss.mDirectCount = 0;
		mBoss.bajoAttack = false;
		mBoss.bajoAttackTimer = 0;
	}

	//
	// 残りライフで攻撃を変える（コースのパターンも）
	//
	public static void ResetAttackTypeParam(Boss mBoss, StageData mStageData)
	{
		// For a life outside 1 to 3, mAttackType and the course range stay as they were, but the
		// chain below still reapplies the count and interval of the current type.
		if (mBoss.mLife == 3)
		{
			MainGame.mBossCoursePatternStart = 0;
			MainGame.mBossCoursePatternMax = 3;
			mBoss.mAttackType = mStageData.GetRandom(0, 2) + 1;
		}
		else if (mBoss.mLife == 2)
		{
			MainGame.mBossCoursePatternStart = 0;
			MainGame.mBossCoursePatternMax = 3;
			mBoss.mAttackType = mStageData.GetRandom(0, 2) + 3;
		}
		else if (mBoss.mLife == 1)
		{
			MainGame.mBossCoursePatternStart = 3;
			MainGame.mBossCoursePatternMax = 6;
			mBoss.mAttackType = 5;
		}

		// Each type fixes how many throws are made and how many frames separate them; for example
		// at life 1, type 5 throws five times, 30 frames apart.
		if (mBoss.mAttackType == 1)
		{
			mBoss.mAttackNum = 1;
			mBoss.mAttackInterval = 60;
		}
		else if (mBoss.mAttackType == 2)
		{
			mBoss.mAttackNum = 2;
			mBoss.mAttackInterval = 45;
		}
		else if (mBoss.mAttackType == 3 || mBoss.mAttackType == 4)
		{
			mBoss.mAttackNum = 3;
			mBoss.mAttackInterval = 40;
		}
		else if (mBoss.mAttackType == 5)
		{
			mBoss.mAttackNum = 5;
			mBoss.mAttackInterval = 30;
		}
	}

	public static void SetUpParams(Boss mBoss, float cameraX, float cameraY)
	{
		// Arrays that already exist are reused and cleared. mParameters entries are replaced with
		// new BossParts objects, so references held from an earlier round no longer point at the
		// boss's data.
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
		mBoss.mAllBasePositionDistance = new Vector3(1500f, 250f, 0f);
		// The boss starts 1500 units to the right of the camera; ComeIn shrinks that distance to
		// 600.
		mBoss.mAllBasePosition.x = cameraX + mBoss.mAllBasePositionDistance.x;
		mBoss.mAllBasePosition.y = cameraY + mBoss.mAllBasePositionDistance.y;
		mBoss.mAllBasePosition.z = 0f;

		float bodyDepth = -8f;
		// 本体は全体の位置そのもの（打ち返した雪玉の当たり判定がこの位置を見る）
		mBoss.mBaseDistance[MAJIN] = new Vector3(0f, 0f, bodyDepth);
		// The z offsets layer index 0 just behind the body and the held snow ball just in front of
		// it, counting along z from the body's depth.
		mBoss.mBaseDistance[0] = new Vector3(0f, 0f, 0.1f);
		mBoss.mBaseDistance[SNOW_BALL] = new Vector3(-250f, -150f, -0.1f);
		mBoss.mBaseDistance[BONE_01_OFFSET] = new Vector3(-120f, 120f, 0.05f);
		mBoss.mBaseDistance[BONE_02_OFFSET] = new Vector3(120f, 120f, 0.05f);
		for (int i = 0; i < ATTACK_BALL_NUM; i++)
		{
			mBoss.mBaseDistance[ATTACK_BALL_01 + i] = new Vector3(0f, 0f, bodyDepth - 0.2f);
		}

		// MAJIN is the root and each bone hangs from its offset, so turning an offset swings its
		// arm around that point. The attack balls have parentNo -1, so DrawUpdate places them from
		// mAllBasePosition plus nowPos, the same frame that MakeSeltabexAttack uses for their
		// start.
		mBoss.mParameters[0].parentNo = MAJIN;
		mBoss.mParameters[MAJIN].parentNo = -1;
		mBoss.mParameters[SNOW_BALL].parentNo = MAJIN;
		mBoss.mParameters[BONE_01_OFFSET].parentNo = MAJIN;
		mBoss.mParameters[BONE_02_OFFSET].parentNo = MAJIN;
		mBoss.mParameters[BONE_01].parentNo = BONE_01_OFFSET;
		mBoss.mParameters[BONE_02].parentNo = BONE_02_OFFSET;
		for (int i = 0; i < ATTACK_BALL_NUM; i++)
		{
			mBoss.mParameters[ATTACK_BALL_01 + i].parentNo = -1;
		}

		// Only the body's base is computed here; DrawUpdate fills in the other parts' bases each
		// frame.
		mBoss.mBasePosition[MAJIN].x = mBoss.mAllBasePosition.x + mBoss.mBaseDistance[MAJIN].x;
		mBoss.mBasePosition[MAJIN].y = mBoss.mAllBasePosition.y + mBoss.mBaseDistance[MAJIN].y;
		mBoss.mBasePosition[MAJIN].z = mBoss.mAllBasePosition.z + mBoss.mBaseDistance[MAJIN].z;

		for (int i = 0; i < PARTS_NUM; i++)
		{
			mBoss.mParameters[i].nowPos = new Vector3(0f, 0f, 0f);
			mBoss.mParameters[i].nowScale = new Vector2(2f, 2f);
			mBoss.mParameters[i].nowRotate = new Vector3(0f, 0f, 0f);
		}
		// Each bone sits 60 units out from its offset, tilted 30 degrees in mirrored directions.
		mBoss.mParameters[BONE_01].nowPos = new Vector3(-60f, 0f, 0f);
		mBoss.mParameters[BONE_01].nowRotate = new Vector3(0f, 0f, 30f);
		mBoss.mParameters[BONE_02].nowPos = new Vector3(60f, 0f, 0f);
		mBoss.mParameters[BONE_02].nowRotate = new Vector3(0f, 0f, -30f);
		mBoss.mParameters[SNOW_BALL].nowScale = new Vector2(SNOW_BALL_SCALE, SNOW_BALL_SCALE);
		for (int i = 0; i < ATTACK_BALL_NUM; i++)
		{
			// 打ち返す雪玉は出ていない時は画面外
			mBoss.mParameters[ATTACK_BALL_01 + i].nowPos = new Vector3(-5000f, -5000f, 0f);
			mBoss.mParameters[ATTACK_BALL_01 + i].nowScale = new Vector2(1.5f, 1.5f);
		}

		for (int i = 0; i < PARTS_NUM; i++)
		{
			// Targets equal the current values and all move speeds are zero, so nothing drifts
			// until the animation sets them. Clearing parameters[0..5] also clears the flying
			// flags of the attack balls and the body's damage-face flag.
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
			// animState 1 on MAJIN is what lets Wobble move the body.
			mBoss.mParameters[i].animState = 1;
		}

		for (int i = 0; i < PARTS_NUM; i++)
		{
			// Index 0 keeps the sprite Init gave it, and the offsets have no PartsSprite.
			if (i != 0 && i != BONE_01_OFFSET && i != BONE_02_OFFSET)
			{
				mBoss.mParts[i].GetComponent<PartsSprite>().SetParts(TEX_NO, SpriteNo(i));
				mBoss.mParts[i].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
			}
			mBoss.mParts[i].transform.localScale = mBoss.mParameters[i].nowScale;
			mBoss.mParts[i].transform.eulerAngles = mBoss.mParameters[i].nowRotate;
			// Every part is placed on the body's base for now; the next DrawUpdate spreads them
			// out by their distances.
			mBoss.mParts[i].transform.position = mBoss.mBasePosition[MAJIN];
		}
	}

	//
	// 雪玉の当たりでメダルを出す（Boss.HitSeltabexAttack から）
	//
	public static void HitAction(Boss mBoss, StageData mStageData)
	{
		Vector3 leftPos = new Vector3(0f, 0f, 0f);
		Vector3 rightPos = new Vector3(0f, 0f, 0f);
		// The drop area starts at the body's current on-screen x and is 120 units wide, at a fixed
		// y of 600 that does not follow the camera.
		leftPos.x = mBoss.mParts[MAJIN].transform.position.x;
		rightPos.x = leftPos.x + 120f;
		rightPos.y = (leftPos.y = 600f);
		mStageData.AddStage(leftPos, rightPos, 175, null);

		mBoss.mCoinCounter++;
	}

	public static void MakeEffectYUKIDARUMAJIN(Boss mBoss, int no)
	{
		// Only the hit effect id is handled, and it always uses effect slot 0.
		if (no == (int)Boss.EFFECT_ID.YUKIDARUMAJIN_EFFECT_SELTABEX_ATTACK_HIT)
		{
			mBoss.mEffectParameters[0].parameters[0] = 1;
			mBoss.mEffectParameters[0].parentNo = MAJIN;
			mBoss.mEffectParameters[0].animState = 1;
			mBoss.mEffectParameters[0].nowPos.x = 0f;
			mBoss.mEffectParameters[0].nowPos.y = 0f;
			mBoss.mEffectParameters[0].nowScale = new Vector2(10f, 10f);
		}
	}

	/// <summary>
	/// Steps the flash on the body and both bones independently; DrawUpdate reads the resulting
	/// angles as colours.
	/// </summary>
	public static void RedFlashingYUKIDARUMAJIN(Boss mBoss)
	{
		RedFlashing(mBoss, MAJIN, (int)Boss.BOSS_RED_HEAD.YUKIDARUMAJIN_MAJIN_RED_FLASHING_COUNT, (int)Boss.BOSS_RED_HEAD.YUKIDARUMAJIN_MAJIN_RED_ALPHA);
		RedFlashing(mBoss, BONE_01, (int)Boss.BOSS_RED_HEAD.YUKIDARUMAJIN_BONE_01_RED_FLASHING_COUNT, (int)Boss.BOSS_RED_HEAD.YUKIDARUMAJIN_BONE_01_RED_ALPHA);
		RedFlashing(mBoss, BONE_02, (int)Boss.BOSS_RED_HEAD.YUKIDARUMAJIN_BONE_02_RED_FLASHING_COUNT, (int)Boss.BOSS_RED_HEAD.YUKIDARUMAJIN_BONE_02_RED_ALPHA);
	}

	/// <summary>
	/// Advances an angle by 10 per call, jumping from the 90 to 180 band ahead by 180. Starting
	/// from 0: 10, 20, ..., 90 becomes 270, then 280 ... 360 wraps to 0 and one flash is counted
	/// off. That makes 18 calls per flash, and cos of the angle goes from 1 down toward 0 and back.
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
	// オトリメカで打ち返す雪玉: チャリの位置から本体へ1つ、左右に2つずつ散らす
	//
	private static void MakeSeltabexAttack(Boss mBoss, SeltabexVehicle mSeltabex)
	{
		// Start and target are both relative to mAllBasePosition, matching how DrawUpdate places
		// parts whose parent is -1.
		float startX = mSeltabex.GetPosX() - mBoss.mAllBasePosition.x;
		float startY = mSeltabex.GetPosY() - mBoss.mAllBasePosition.y;
		float dstX = mBoss.mBaseDistance[0].x + mBoss.mParameters[MAJIN].nowPos.x - startX;
		float dstY = mBoss.mBaseDistance[0].y + mBoss.mParameters[MAJIN].nowPos.y - startY;
		float angle = Boss.Atan2Deg(dstY, dstX);
		// Flight time is the distance divided by the speed, plus 10 frames. For example, a target
		// 500 units straight ahead gives angle 0 and 500/50 + 10 = 20 frames.
		int frames = (int)(Mathf.Sqrt(dstX * dstX + dstY * dstY) / ATTACK_BALL_SPEED) + 10;

		for (int i = 0; i < ATTACK_BALL_NUM; i++)
		{
			BossParts ball = mBoss.mParameters[ATTACK_BALL_01 + i];
			// parameters[0] = 1 marks the ball as flying, and DrawUpdate shows only flagged balls.
			// All five balls are restarted even if some are still in flight.
			ball.parameters[0] = 1;
			ball.parameters[2] = frames;
			ball.nowPos = new Vector3(startX, startY, 0f);
			ball.nowRotate = new Vector3(0f, 0f, 0f);
			// 0:まん中（本体へ）, 1,3: +12°,+24°, 2,4: -12°,-24°
			ball.workRotate.z = angle + ((i + 1) / 2) * 12f * ((i % 2 == 1) ? 1f : -1f);
			ball.animState = 1;
		}
	}

	public static void AnimationYUKIDARUMAJIN(Boss mBoss, StageData mStageData, SeltabexVehicle mSeltabex)
	{
		// オトリメカに当たった（Boss.MakeSeltabexAttack）: 雪玉を打ち返す
		if (mBoss.bajoAttack)
		{
			// A launch happens only on the first frame after the flag is set, and then only while
			// the boss is alive and the vehicle has not missed. The timer then runs for 31 frames
			// before the flag clears, so one flag gives at most one launch.
			if (mBoss.bajoAttackTimer == 0 && mBoss.mLife > 0 && !mSeltabex.IsMiss())
			{
				MakeSeltabexAttack(mBoss, mSeltabex);
			}
			mBoss.bajoAttackTimer++;
			if (mBoss.bajoAttackTimer > 30)
			{
				mBoss.bajoAttack = false;
				mBoss.bajoAttackTimer = 0;
			}
		}

		// メダルを出した時のゆれ
		if (mBoss.mDirectCount > 0)
		{
			mBoss.mDirectCount++;
			// Overwrites the body's tilt each frame: a 12-frame sine period (30 degrees per frame)
			// with a 10-degree amplitude, stopping once the count passes 60.
			mBoss.mParameters[MAJIN].nowRotate.z = Boss.SinDeg(mBoss.mDirectCount * 30f) * 10f;
			if (mBoss.mDirectCount > 60)
			{
				mBoss.mDirectCount = 0;
				mBoss.mParameters[MAJIN].nowRotate.z = 0f;
			}
		}

		switch (mBoss.mAnimNo)
		{
		case (int)Boss.BOSS_ANIM_NO.ANIM_NONE:
			break;

		case (int)Boss.BOSS_ANIM_NO.ANIM_START:
			// 右から入ってくる
			if (ComeIn(mBoss))
			{
				// Arrival switches to waiting, while Wobble below still runs on every frame of the
				// approach.
				mBoss.mAnimNo = (int)Boss.BOSS_ANIM_NO.ANIM_WAIT;
				mBoss.mAnimState = 1;
			}
			Wobble(mBoss);
			break;

		case (int)Boss.BOSS_ANIM_NO.ANIM_END:
			// とける
			if (mBoss.mAnimState == 1)
			{
				// State 1 runs for a single frame: it reenables every part's animState and zeroes
				// the bones' fall speed before the melting starts.
				mBoss.mAnimState = 2;
				for (int i = 0; i < PARTS_NUM; i++)
				{
					mBoss.mParameters[i].animState = 1;
				}
				mBoss.mParameters[BONE_01].posMoveSpeed.y = 0f;
				mBoss.mParameters[BONE_02].posMoveSpeed.y = 0f;
			}
			else if (mBoss.mAnimState == 2)
			{
				// From scale 2, the body flattens to zero in 200 frames while sinking 2 units per
				// frame, so it drops about 400 units.
				mBoss.mParameters[MAJIN].nowScale.y -= 0.01f;
				mBoss.mParameters[MAJIN].nowPos.y -= 2f;
				// The snow ball can dip slightly below zero here; it is forced to zero when the
				// melt ends.
				if (mBoss.mParameters[SNOW_BALL].nowScale.x > 0f)
				{
					mBoss.mParameters[SNOW_BALL].nowScale.x -= 0.02f;
					mBoss.mParameters[SNOW_BALL].nowScale.y -= 0.02f;
				}
				for (int i = BONE_01; i <= BONE_02; i++)
				{
					// Each bone falls with its speed dropping by 0.5 per frame (5 units per frame
					// after 10 frames) and spins 5 degrees per frame in mirrored directions.
					mBoss.mParameters[i].posMoveSpeed.y -= 0.5f;
					mBoss.mParameters[i].nowPos.y += mBoss.mParameters[i].posMoveSpeed.y;
					mBoss.mParameters[i].nowRotate.z += (i == BONE_01) ? 5f : -5f;
				}
				if (mBoss.mParameters[MAJIN].nowScale.y <= 0f)
				{
					mBoss.mParameters[MAJIN].nowScale = new Vector2(0f, 0f);
					mBoss.mParameters[SNOW_BALL].nowScale = new Vector2(0f, 0f);
					mBoss.mAnimNo = (int)Boss.BOSS_ANIM_NO.ANIM_END_DIRECTION;
					mBoss.mAnimState = 1;
				}
			}
			break;

		case (int)Boss.BOSS_ANIM_NO.ANIM_END_DIRECTION:
			// Counts down to zero and does nothing else in this state.
			if (mBoss.mEndDirectionWaitTime > 0)
			{
				mBoss.mEndDirectionWaitTime--;
			}
			break;

		case (int)Boss.BOSS_ANIM_NO.ANIM_WAIT:
			// The rebuild replaces the wobble with a 60-frame bob of 20 units. The ball grows 0.02
			// per frame, so it goes from empty to 2.0 in about 100 frames, and the clamp below
			// absorbs any float overshoot.
			if (mBoss.mAnimState == 2)
			{
				// 雪玉を作り直す（Boss が雪玉切れで WAIT/2 にする）
				mBoss.mParameters[MAJIN].workRotate.x += 6f;
				if (mBoss.mParameters[MAJIN].workRotate.x >= 360f)
				{
					mBoss.mParameters[MAJIN].workRotate.x -= 360f;
				}
				mBoss.mParameters[MAJIN].nowPos.y = Boss.SinDeg(mBoss.mParameters[MAJIN].workRotate.x) * 20f;
				mBoss.mParameters[SNOW_BALL].nowScale.x += 0.02f;
				mBoss.mParameters[SNOW_BALL].nowScale.y += 0.02f;
				mBoss.mParameters[SNOW_BALL].nowRotate.z -= 6f;
				if (mBoss.mParameters[SNOW_BALL].nowScale.x >= SNOW_BALL_SCALE)
				{
					mBoss.mParameters[SNOW_BALL].nowScale = new Vector2(SNOW_BALL_SCALE, SNOW_BALL_SCALE);
					mBoss.mParameters[SNOW_BALL].nowRotate.z = 0f;
					// Outside an attack, or with no throws left, the boss stays in WAIT, now in
					// state 1.
					if (mBoss.mNowAttackFlag && mBoss.mAttackNumCount > 0)
					{
						// 投げている途中で雪玉が尽きていた: 続きを投げる
						mBoss.mAnimNo = (int)Boss.BOSS_ANIM_NO.ANIM_ATTACK;
					}
					mBoss.mAnimState = 1;
				}
			}
			else
			{
				// After arrival, ComeIn only keeps the distance pinned at 600.
				ComeIn(mBoss);
				Wobble(mBoss);
				BoneMove(mBoss, 30f);
			}
			break;

		case (int)Boss.BOSS_ANIM_NO.ANIM_ATTACK:
			// 雪玉を振りかぶって投げる
			ComeIn(mBoss);
			Wobble(mBoss);
			BoneMove(mBoss, -40f);
			// The interval count drops once per frame and a throw fires when it reaches 0, so
			// throws come exactly mAttackInterval frames apart.
			if (mBoss.mAttackNumCount > 0)
			{
				if (mBoss.mAttackIntervalCount > 0)
				{
					mBoss.mAttackIntervalCount--;
				}
				// With the ball used up, no throw fires and the remaining count is kept, so the
				// rest of the throws wait for the rebuild.
				if (mBoss.mAttackIntervalCount <= 0 && mBoss.mParameters[SNOW_BALL].nowScale.x > 0f)
				{
					mBoss.mAttackIntervalCount = mBoss.mAttackInterval;
					mBoss.mAttackNumCount--;
					// 攻撃2: 高い球(2)と低い球(1)を交互に
					mBoss.mAttackParam[0] = (mBoss.mAttackNumCount % 2 == 1) ? 2 : 1;
					mBoss.MakeMechanics(mBoss.mAttackType, mBoss.mAttackParam);

					mBoss.mParameters[SNOW_BALL].nowScale.x -= SNOW_BALL_USE;
					mBoss.mParameters[SNOW_BALL].nowScale.y -= SNOW_BALL_USE;
					if (mBoss.mParameters[SNOW_BALL].nowScale.x < 0f)
					{
						// The clamp keeps the scale at exactly 0, so the greater-than-0 test above
						// stops further throws.
						mBoss.mParameters[SNOW_BALL].nowScale = new Vector2(0f, 0f);
					}
				}
			}
			break;
		}
	}

	// 右から定位置まで入ってくる（着いたら true）
	private static bool ComeIn(Boss mBoss)
	{
		// Moves 4 units per frame from 1500 to 600, which takes 225 frames; later calls just
		// return true.
		if (mBoss.mAllBasePositionDistance.x > 600f)
		{
			mBoss.mAllBasePositionDistance.x -= 4f;
		}
		if (mBoss.mAllBasePositionDistance.x <= 600f)
		{
			mBoss.mAllBasePositionDistance.x = 600f;
			return true;
		}
		return false;
	}

	// ゆらゆら
	private static void Wobble(Boss mBoss)
	{
		// 3 degrees per frame gives a 120-frame period with an amplitude of 15 units, and it
		// replaces the body's nowPos.y outright.
		if (mBoss.mParameters[MAJIN].animState == 1)
		{
			mBoss.mParameters[MAJIN].workRotate.z += 3f;
			if (mBoss.mParameters[MAJIN].workRotate.z >= 360f)
			{
				mBoss.mParameters[MAJIN].workRotate.z -= 360f;
			}
			mBoss.mParameters[MAJIN].nowPos.y = Boss.SinDeg(mBoss.mParameters[MAJIN].workRotate.z) * 15f;
		}
	}

	// 骨（腕）を目標の角度へ
	private static void BoneMove(Boss mBoss, float target)
	{
		// Eases 10% of the remaining gap per frame; for example, from 0 toward 30 it goes 3, 5.7,
		// 8.1, and so on. The second offset mirrors the first.
		float now = mBoss.mParameters[BONE_01_OFFSET].nowRotate.z;
		now += (target - now) * 0.1f;
		mBoss.mParameters[BONE_01_OFFSET].nowRotate.z = now;
		mBoss.mParameters[BONE_02_OFFSET].nowRotate.z = -now;
	}

	public static void DrawUpdate(Boss mBoss)
	{
		// Only x and z of the body's base are refreshed here; y keeps the value it was given
		// earlier.
		mBoss.mBasePosition[MAJIN].x = mBoss.mAllBasePosition.x + mBoss.mBaseDistance[MAJIN].x;
		mBoss.mBasePosition[MAJIN].z = mBoss.mAllBasePosition.z + mBoss.mBaseDistance[MAJIN].z;
		// The shake is applied to the body's base before any child reads it.
		mBoss.ApplyDamageShake(MAJIN);

		for (int n = 0; n < DrawOrder.Length; n++)
		{
			int i = DrawOrder[n];
			int parent = mBoss.mParameters[i].parentNo;
			if (i == 0)
			{
				// Index 0 copies its parent's transform position, which is written earlier in this
				// same pass because MAJIN comes first in DrawOrder.
				mBoss.mBasePosition[i] = mBoss.mParts[parent].transform.position;
			}
			else if (parent == -1)
			{
				// MAJIN is skipped because its base was already set above, shake included.
				if (i != MAJIN)
				{
					mBoss.mBasePosition[i].x = mBoss.mAllBasePosition.x + mBoss.mBaseDistance[i].x;
					mBoss.mBasePosition[i].y = mBoss.mAllBasePosition.y + mBoss.mBaseDistance[i].y;
					mBoss.mBasePosition[i].z = mBoss.mAllBasePosition.z + mBoss.mBaseDistance[i].z;
				}
			}
			else
			{
				// A child adds its distance to its parent's base but not to the parent's nowPos,
				// so the body's wobble and sinking move the body and index 0 but not the other
				// children.
				mBoss.mBasePosition[i].x = mBoss.mBasePosition[parent].x + mBoss.mBaseDistance[i].x;
				mBoss.mBasePosition[i].y = mBoss.mBasePosition[parent].y + mBoss.mBaseDistance[i].y;
				mBoss.mBasePosition[i].z = mBoss.mBasePosition[parent].z + mBoss.mBaseDistance[i].z;
			}

			// Only the base z is used; nowPos.z has no effect on the drawn depth.
			Vector3 pos = new Vector3(mBoss.mBasePosition[i].x + mBoss.mParameters[i].nowPos.x, mBoss.mBasePosition[i].y + mBoss.mParameters[i].nowPos.y, mBoss.mBasePosition[i].z);
			if (i == BONE_01 || i == BONE_02)
			{
				// 骨は付け根の回転に合わせる
				float rot = mBoss.mParameters[parent].nowRotate.z;
				// Rotates the bone's local offset by its offset's angle; for example, (-60, 0) at
				// 30 degrees lands about 52 units left and 30 units down from the base.
				pos.x = mBoss.mBasePosition[i].x + Boss.CosDeg(rot) * mBoss.mParameters[i].nowPos.x - Boss.SinDeg(rot) * mBoss.mParameters[i].nowPos.y;
				pos.y = mBoss.mBasePosition[i].y + Boss.SinDeg(rot) * mBoss.mParameters[i].nowPos.x + Boss.CosDeg(rot) * mBoss.mParameters[i].nowPos.y;
				mBoss.mParts[i].transform.eulerAngles = new Vector3(0f, 0f, mBoss.mParameters[i].nowRotate.z + rot);
			}
			else
			{
				mBoss.mParts[i].transform.eulerAngles = mBoss.mParameters[i].nowRotate;
			}
			// Balls that are not flying are kept at zero scale, even though their position is
			// still written.
			if (i >= ATTACK_BALL_01 && i < ATTACK_BALL_01 + ATTACK_BALL_NUM && mBoss.mParameters[i].parameters[0] == 0)
			{
				// 飛んでいない雪玉は出さない
				mBoss.mParts[i].transform.localScale = new Vector2(0f, 0f);
			}
			else
			{
				mBoss.mParts[i].transform.localScale = mBoss.mParameters[i].nowScale;
			}
			mBoss.mParts[i].transform.position = pos;
		}

		// 当たった顔
		if (mBoss.mParameters[MAJIN].parameters[0] == 1)
		{
			// The body sprite is reset on every frame, so clearing parameters[0] is enough to
			// bring back the normal face.
			mBoss.mParts[MAJIN].GetComponent<PartsSprite>().SetParts(TEX_NO, (int)Boss04_Parts.boss04_majin_damage);
		}
		else
		{
			mBoss.mParts[MAJIN].GetComponent<PartsSprite>().SetParts(TEX_NO, (int)Boss04_Parts.boss04_majin);
		}
		// Red stays at 1 while green and blue follow the cosine of the flash angle, so angle 0
		// draws the untinted sprite and angles near 90 or 270 draw it almost pure red.
		mBoss.mParts[MAJIN].GetComponent<PartsSprite>().SetColor(1f, Boss.CosDeg(mBoss.mParameters[MAJIN].parameters[(int)Boss.BOSS_RED_HEAD.YUKIDARUMAJIN_MAJIN_RED_ALPHA]), Boss.CosDeg(mBoss.mParameters[MAJIN].parameters[(int)Boss.BOSS_RED_HEAD.YUKIDARUMAJIN_MAJIN_RED_ALPHA]), 1f);
		mBoss.mParts[BONE_01].GetComponent<PartsSprite>().SetColor(1f, Boss.CosDeg(mBoss.mParameters[BONE_01].parameters[(int)Boss.BOSS_RED_HEAD.YUKIDARUMAJIN_BONE_01_RED_ALPHA]), Boss.CosDeg(mBoss.mParameters[BONE_01].parameters[(int)Boss.BOSS_RED_HEAD.YUKIDARUMAJIN_BONE_01_RED_ALPHA]), 1f);
		mBoss.mParts[BONE_02].GetComponent<PartsSprite>().SetColor(1f, Boss.CosDeg(mBoss.mParameters[BONE_02].parameters[(int)Boss.BOSS_RED_HEAD.YUKIDARUMAJIN_BONE_02_RED_ALPHA]), Boss.CosDeg(mBoss.mParameters[BONE_02].parameters[(int)Boss.BOSS_RED_HEAD.YUKIDARUMAJIN_BONE_02_RED_ALPHA]), 1f);
	}
}
