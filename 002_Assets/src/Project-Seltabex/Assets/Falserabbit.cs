/*
 * Runs one boss as static routines that Boss calls with itself as the argument. Init builds sprite
 * and effect parts. SetUpParams places them and resets per-part state. ResetParam and
 * ResetAttackTypeParam set life, shot count and interval. AnimationFALSE_RABBIT moves everything
 * each frame, and DrawUpdate turns per-part offsets into transforms. All state lives in Boss's
 * per-part arrays, indexed by part number, so Init must run before SetUpParams, and SetUpParams
 * before any animation or drawing.
 */
using UnityEngine;

//
// ふぉうす（BOSS_ID.FALSE_RABBIT = 7）
// 二層の体の奥から攻撃トリガー（2017）で弾を撃つ（Boss.MakeMechanics → 2006）。
// オトリメカに当たるとトリック（01～03）が上から落ちてきて、うさぎ状態のチャリが触ると
// ふぉうすへ投げ返され（SeltabexVehicle が parameters[0] を 3 に）、体に当たるとダメージ。
//
public class Falserabbit
{
	private const int TEX_NO = 21;			// テクスチャ番号（boss07）
	private const int PARTS_NUM = (int)Boss.PARTS_ID.FALSE_RABBIT_PARTS_NUM;

	private const int BODY = (int)Boss.PARTS_ID.FALSE_RABBIT_BODY;
	private const int LAYER2 = (int)Boss.PARTS_ID.FALSE_RABBIT_LAYER2;
	private const int TRICK_01 = (int)Boss.PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_01_1;	// トリック: 01_1, 01_2, 02_1, 02_2, 03_1, 03_2
	private const int TRICK_END = (int)Boss.PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_03_2;
	private const int WEEK_POINT = (int)Boss.PARTS_ID.FALSE_RABBIT_WEEK_POINT;
	private const int LAYER2_OFFSET = (int)Boss.PARTS_ID.FALSE_RABBIT_LAYER2_OFFSET;

	private const float TRICK_STOP_Y = 400.0f;	// 落ちてきたトリックが止まる高さ
	private const float TRICK_FALL_SPEED = 20.0f;

	// スプライト番号（テクスチャ内）
	private enum Boss07_Parts
	{
		boss07_body,
		boss07_body_damage,
		boss07_layer2,
		boss07_trick,
		boss07_bullet,
		boss07_tooth,
		boss07_week_point,
	}

	// 描画の順番（親が先）
	private static readonly int[] DrawOrder = { BODY, LAYER2_OFFSET, 0, LAYER2, 3, 4, 5, 6, 7, 8, WEEK_POINT };

	/// <summary>
	/// Every effect part and sprite part starts at scale zero, with no rotation, at the origin and
	/// parented to the boss, so nothing shows until SetUpParams gives it a scale. All sprite parts
	/// share the one loaded texture.
	/// </summary>
	public static void Init(Boss mBoss, StageData mStageData)
	{
		mBoss.mParts = new GameObject[PARTS_NUM];
		mBoss.mEffectParts = new GameObject[(int)Boss.EFFECT_ID.FALSE_RABBIT_EFFECT_NUM];

		Texture2D texture = Resources.Load("Boss/boss07") as Texture2D;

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
			// LAYER2_OFFSET gets a bare GameObject with no PartsSprite or Renderer, which is why
			// SetUpParams skips it when it re-applies sprites.
			if (i == LAYER2_OFFSET)
			{
				// 二層の基準（絵なし）: 弾はここから出る
				mBoss.mParts[i] = new GameObject("Layer2Offset");
			}
			else
			{
				mBoss.mParts[i] = (GameObject)Object.Instantiate(mStageData.mBossPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
				// Part 0 alone gets the body sprite through the five-argument SetParts with srcX
				// 0, srcW 1 and dstW 1. SetUpParams leaves part 0 out of its re-apply loop, so
				// this setting stays.
				if (i == 0)
				{
					mBoss.mParts[i].GetComponent<PartsSprite>().SetParts(TEX_NO, (int)Boss07_Parts.boss07_body, 0, 1, 1);
				}
				else
				{
					mBoss.mParts[i].GetComponent<PartsSprite>().SetParts(TEX_NO, SpriteNo(i));
				}
				mBoss.mParts[i].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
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
		mBoss.mParts[WEEK_POINT].name = "WeekPoint";
	}

	/// <summary>
	/// Any part not listed, BODY included, falls back to the body sprite. Three trick parts and
	/// ATTACK_01_2 share the trick sprite, while 02_2 and 03_2 use the bullet and tooth sprites.
	/// </summary>
	private static int SpriteNo(int partsNo)
	{
		switch (partsNo)
		{
		case LAYER2:
			return (int)Boss07_Parts.boss07_layer2;
		case (int)Boss.PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_01_1:
		case (int)Boss.PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_02_1:
		case (int)Boss.PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_03_1:
			return (int)Boss07_Parts.boss07_trick;
		case (int)Boss.PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_01_2:
			return (int)Boss07_Parts.boss07_trick;
		case (int)Boss.PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_02_2:
			return (int)Boss07_Parts.boss07_bullet;
		case (int)Boss.PARTS_ID.FALSE_RABBIT_SELTABEX_ATTACK_03_2:
			return (int)Boss07_Parts.boss07_tooth;
		case WEEK_POINT:
			return (int)Boss07_Parts.boss07_week_point;
		}
		return (int)Boss07_Parts.boss07_body;
	}

	/// <summary>
	/// Starting values for a fresh fight. Life comes from BossSpeed.StartLife at index BOSS_ID
	/// minus one. The attack starts as type 1, with one shot and an interval of 90, and the course
	/// pattern window is 0 to 3.
	/// </summary>
	public static void ResetParam(Boss mBoss)
	{
		MainGame.mBossCoursePatternStart = 0;
		MainGame.mBossCoursePatternMax = 3;

		mBoss.mLife = BossSpeed.StartLife[(int)Boss.BOSS_ID.FALSE_RABBIT - 1];
		mBoss.mAttackType = 1;
		mBoss.mNowAttackFlag = false;
		mBoss.mAttackNum = 1;
		mBoss.mAttackNumCount = 0;
		mBoss.mAttackInterval = 90;
		mBoss.mAttackIntervalCount = 0;
	}

	//
	// 残りライフで攻撃を変える（コースのパターンも）
	//
	public static void ResetAttackTypeParam(Boss mBoss)
	{
		// Life 3 and life 2 keep course patterns 0 to 3 and differ only in attack type. Life 1
		// moves the window to 3 to 6. Any other life leaves the window and mAttackType unchanged,
		// so the block below then reapplies the current type.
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

		// Shots per attack rise and the interval shrinks with the type: type 1 fires 1 shot at 90,
		// type 2 fires 2 at 60, and type 3 fires 3 at 45.
		if (mBoss.mAttackType == 1)
		{
			mBoss.mAttackNum = 1;
			mBoss.mAttackInterval = 90;
		}
		else if (mBoss.mAttackType == 2)
		{
			mBoss.mAttackNum = 2;
			mBoss.mAttackInterval = 60;
		}
		else if (mBoss.mAttackType == 3)
		{
			mBoss.mAttackNum = 3;
			mBoss.mAttackInterval = 45;
		}
	}

	public static void SetUpParams(Boss mBoss, float cameraX, float cameraY)
	{
		// The three per-part arrays are allocated only when missing and are otherwise cleared in
		// place, so a second call reuses them. Every mParameters entry is always replaced with a
		// fresh BossParts.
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
		// Example: with the camera at (0, 0), the whole boss starts at (1500, 250, 0) and the body
		// base below becomes (2150, 350, -8). ComeIn later counts mAllBasePositionDistance.x down
		// to 0.
		mBoss.mAllBasePosition.x = cameraX + mBoss.mAllBasePositionDistance.x;
		mBoss.mAllBasePosition.y = cameraY + mBoss.mAllBasePositionDistance.y;
		mBoss.mAllBasePosition.z = 0f;

		float bodyDepth = -8f;
		mBoss.mBaseDistance[BODY] = new Vector3(650f, 100f, bodyDepth);
		// Part 0 and LAYER2 sit on their parents with only a 0.1 z step. LAYER2_OFFSET is 50 above
		// the body, so the layer-2 sway from Float happens around that point.
		mBoss.mBaseDistance[0] = new Vector3(0f, 0f, 0.1f);
		mBoss.mBaseDistance[LAYER2_OFFSET] = new Vector3(0f, 50f, 0f);
		mBoss.mBaseDistance[LAYER2] = new Vector3(0f, 0f, 0.1f);
		mBoss.mBaseDistance[WEEK_POINT] = new Vector3(0f, 32f, -0.2f);

		// A parentNo of -1 marks a root, whose base position DrawUpdate does not derive from a
		// parent.
		mBoss.mParameters[0].parentNo = BODY;
		mBoss.mParameters[BODY].parentNo = -1;
		mBoss.mParameters[LAYER2_OFFSET].parentNo = BODY;
		mBoss.mParameters[LAYER2].parentNo = LAYER2_OFFSET;
		for (int i = TRICK_01; i <= TRICK_END; i++)
		{
			// トリックはコース上の座標そのもの
			mBoss.mParameters[i].parentNo = -1;
		}
		// 弱点はトリックに付く（Boss が 4/6/8 にする）
		mBoss.mParameters[WEEK_POINT].parentNo = BODY;

		mBoss.mBasePosition[BODY].x = mBoss.mAllBasePosition.x + mBoss.mBaseDistance[BODY].x;
		mBoss.mBasePosition[BODY].y = mBoss.mAllBasePosition.y + mBoss.mBaseDistance[BODY].y;
		mBoss.mBasePosition[BODY].z = mBoss.mAllBasePosition.z + mBoss.mBaseDistance[BODY].z;

		for (int i = 0; i < PARTS_NUM; i++)
		{
			// Every part starts at scale 2. The trick parts are then parked at (-5000, -5000) with
			// z one below the body depth, which is -9, at scale 1.5. The weak point also uses 1.5.
			mBoss.mParameters[i].nowPos = new Vector3(0f, 0f, 0f);
			mBoss.mParameters[i].nowScale = new Vector2(2f, 2f);
			mBoss.mParameters[i].nowRotate = new Vector3(0f, 0f, 0f);
		}
		for (int i = TRICK_01; i <= TRICK_END; i++)
		{
			mBoss.mParameters[i].nowPos = new Vector3(-5000f, -5000f, bodyDepth - 1f);
			mBoss.mParameters[i].nowScale = new Vector2(1.5f, 1.5f);
		}
		mBoss.mParameters[WEEK_POINT].nowScale = new Vector2(1.5f, 1.5f);

		for (int i = 0; i < PARTS_NUM; i++)
		{
			// Target values copy the current values, so nothing eases at the start. animState 1 on
			// every part lets Float and the trick fall move them.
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
			// All six parameter slots are cleared, including slot 5, the damage counter, and slot
			// 0, which marks a trick as active.
			for (int j = 0; j < 6; j++)
			{
				mBoss.mParameters[i].parameters[j] = 0;
			}
			mBoss.mParameters[i].animState = 1;
		}

		for (int i = 0; i < PARTS_NUM; i++)
		{
			// Part 0 and LAYER2_OFFSET are skipped: the first keeps its crop from Init, and the
			// second has no sprite component. Every part, root or child, is first put at the body
			// base, and DrawUpdate then spreads them out.
			if (i != 0 && i != LAYER2_OFFSET)
			{
				mBoss.mParts[i].GetComponent<PartsSprite>().SetParts(TEX_NO, SpriteNo(i));
				mBoss.mParts[i].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
			}
			mBoss.mParts[i].transform.localScale = mBoss.mParameters[i].nowScale;
			mBoss.mParts[i].transform.eulerAngles = mBoss.mParameters[i].nowRotate;
			mBoss.mParts[i].transform.position = mBoss.mBasePosition[BODY];
		}
	}

	//
	// トリックが当たった時のメダル（Boss.HitSeltabexAttack から）
	//
	public static void HitAction(Boss mBoss, StageData mStageData)
	{
		// Drops a medal stage above the body, running from the body's x to 120 further right at
		// height 600. For example, a body at x 2150 gives 2150 to 2270.
		Vector3 leftPos = new Vector3(0f, 0f, 0f);
		Vector3 rightPos = new Vector3(0f, 0f, 0f);
		leftPos.x = mBoss.mParts[BODY].transform.position.x;
		rightPos.x = leftPos.x + 120f;
		rightPos.y = (leftPos.y = 600f);
		mStageData.AddStage(leftPos, rightPos, 175, null);
	}

	public static void MakeEffectFALSE_RABBIT(Boss mBoss, int no)
	{
		// Only the trick-hit effect is handled, and any other number does nothing. It uses effect
		// slot 0, hung from BODY 50 above its base, at scale 10.
		if (no == (int)Boss.EFFECT_ID.FALSE_RABBIT_EFFECT_SELTABEX_ATTACK_HIT)
		{
			mBoss.mEffectParameters[0].parameters[0] = 1;
			mBoss.mEffectParameters[0].parentNo = BODY;
			mBoss.mEffectParameters[0].animState = 1;
			mBoss.mEffectParameters[0].nowPos.x = 0f;
			mBoss.mEffectParameters[0].nowPos.y = 50f;
			mBoss.mEffectParameters[0].nowScale = new Vector2(10f, 10f);
		}
	}

	/// <summary>
	/// While the flash count is above zero, the angle steps by 10 each frame, jumps by 180 when it
	/// lands in 90 to 180, and wraps at 360 using up one count. From 0 it goes 10 to 80, then 90
	/// jumps to 270, then 280 to 350, then 360 wraps to 0, so one flash takes 18 frames. DrawUpdate
	/// feeds the angle to CosDeg for green and blue, so they only take values from 0 to 1.
	/// </summary>
	public static void RedFlashingFALSE_RABBIT(Boss mBoss)
	{
		int countId = (int)Boss.BOSS_RED_HEAD.FALSE_RABBIT_BODY_RED_FLASHING_COUNT;
		int alphaId = (int)Boss.BOSS_RED_HEAD.FALSE_RABBIT_BODY_RED_ALPHA;
		if (mBoss.mParameters[BODY].parameters[countId] > 0)
		{
			mBoss.mParameters[BODY].parameters[alphaId] += 10;
			if (mBoss.mParameters[BODY].parameters[alphaId] >= 90 && mBoss.mParameters[BODY].parameters[alphaId] <= 180)
			{
				mBoss.mParameters[BODY].parameters[alphaId] += 180;
			}
			if (mBoss.mParameters[BODY].parameters[alphaId] >= 360)
			{
				mBoss.mParameters[BODY].parameters[alphaId] -= 360;
				mBoss.mParameters[BODY].parameters[countId]--;
			}
		}
	}

	public static void AnimationFALSE_RABBIT(Boss mBoss, StageData mStageData, SeltabexVehicle mSeltabex)
	{
		// 落ちてくるトリック（Boss.MakeSeltabexAttack が 01_1/02_1/03_1 を 1 にする）
		for (int i = TRICK_01; i < TRICK_END; i += 2)
		{
			// The loop visits every second part from TRICK_01 while the index is below TRICK_END.
			// An active trick with animState 1 falls 20 per frame and is clamped at 400. For
			// example, from 450 it goes 430, 410, then 390, which is clamped to 400.
			BossParts trick = mBoss.mParameters[i];
			if (trick.parameters[0] == 1 && trick.animState == 1 && trick.nowPos.y > TRICK_STOP_Y)
			{
				trick.nowPos.y -= TRICK_FALL_SPEED;
				if (trick.nowPos.y < TRICK_STOP_Y)
				{
					trick.nowPos.y = TRICK_STOP_Y;
				}
			}
		}

		// ダメージの後（Boss が BODY.parameters[5] を 60 にする）
		if (mBoss.mParameters[BODY].parameters[5] > 0)
		{
			// Damage shake: the counter drops by one per frame, and the body's x offset follows
			// sin(count × 45°) × 10. This is an 8-frame wiggle through 0, ±7.07 and ±10 that ends
			// at 0 when the count reaches 0.
			mBoss.mParameters[BODY].parameters[5]--;
			mBoss.mParameters[BODY].nowPos.x = Boss.SinDeg(mBoss.mParameters[BODY].parameters[5] * 45f) * 10f;
		}

		switch (mBoss.mAnimNo)
		{
		case (int)Boss.BOSS_ANIM_NO.ANIM_NONE:
			break;

		case (int)Boss.BOSS_ANIM_NO.ANIM_START:
			// 右から入ってくる
			if (ComeIn(mBoss))
			{
				// Reached only once ComeIn has clamped the distance to 0. Float still runs on the
				// arrival frame.
				mBoss.mAnimNo = (int)Boss.BOSS_ANIM_NO.ANIM_WAIT;
				mBoss.mAnimState = 1;
			}
			Float(mBoss, 2f);
			break;

		case (int)Boss.BOSS_ANIM_NO.ANIM_END:
			// はじけて飛んでいく
			if (mBoss.mAnimState == 1)
			{
				// State 1 runs once. It re-enables all parts and launches BODY upward at 20 and
				// LAYER2 at 30. State 2 then applies gravity of 0.5 per frame.
				mBoss.mAnimState = 2;
				for (int i = 0; i < PARTS_NUM; i++)
				{
					mBoss.mParameters[i].animState = 1;
				}
				mBoss.mParameters[BODY].posMoveSpeed.y = 20f;
				mBoss.mParameters[LAYER2].posMoveSpeed.y = 30f;
			}
			else if (mBoss.mAnimState == 2)
			{
				// Example for BODY: speeds of 19.5, 19 and so on down to 0 add up to a rise of 390
				// over 40 frames before it falls. LAYER2 also drifts right by 6 and spins the
				// other way. Once the body's offset passes -1500, the phase becomes
				// ANIM_END_DIRECTION.
				mBoss.mParameters[BODY].posMoveSpeed.y -= 0.5f;
				mBoss.mParameters[BODY].nowPos.y += mBoss.mParameters[BODY].posMoveSpeed.y;
				mBoss.mParameters[BODY].nowRotate.z += 4f;
				mBoss.mParameters[LAYER2].posMoveSpeed.y -= 0.5f;
				mBoss.mParameters[LAYER2].nowPos.y += mBoss.mParameters[LAYER2].posMoveSpeed.y;
				mBoss.mParameters[LAYER2].nowPos.x += 6f;
				mBoss.mParameters[LAYER2].nowRotate.z -= 6f;
				if (mBoss.mParameters[BODY].nowPos.y < -1500f)
				{
					mBoss.mAnimNo = (int)Boss.BOSS_ANIM_NO.ANIM_END_DIRECTION;
					mBoss.mAnimState = 1;
				}
			}
			break;

		case (int)Boss.BOSS_ANIM_NO.ANIM_END_DIRECTION:
			// Only the wait is counted down; this routine never leaves this phase itself.
			if (mBoss.mEndDirectionWaitTime > 0)
			{
				mBoss.mEndDirectionWaitTime--;
			}
			break;

		case (int)Boss.BOSS_ANIM_NO.ANIM_WAIT:
		case (int)Boss.BOSS_ANIM_NO.ANIM_ATTACK:
			// ANIM_WAIT and ANIM_ATTACK share this branch. ComeIn keeps finishing the entry if
			// needed, and the layer-2 sway runs at 6 degrees per frame while mNowAttackFlag is
			// set, or at 2 otherwise.
			ComeIn(mBoss);
			// 撃っている間は速く揺れる
			Float(mBoss, mBoss.mNowAttackFlag ? 6f : 2f);
			break;
		}
	}

	// 右から定位置まで入ってくる（着いたら true）
	private static bool ComeIn(Boss mBoss)
	{
		// Moves 5 per frame, so from the 1500 set in SetUpParams the arrival takes 300 frames. The
		// distance is clamped at 0, and every later call also returns true.
		if (mBoss.mAllBasePositionDistance.x > 0f)
		{
			mBoss.mAllBasePositionDistance.x -= 5f;
		}
		if (mBoss.mAllBasePositionDistance.x <= 0f)
		{
			mBoss.mAllBasePositionDistance.x = 0f;
			return true;
		}
		return false;
	}

	// 体が浮かび、二層が左右に揺れる
	private static void Float(Boss mBoss, float speed)
	{
		// BODY bobs ±40 on y, its phase advancing 3 degrees a frame for a 120-frame cycle.
		// LAYER2_OFFSET swings ±120 on x on its own phase: 180 frames per cycle at speed 2, 60 at
		// speed 6. Each part moves only while its animState is 1.
		if (mBoss.mParameters[BODY].animState == 1)
		{
			mBoss.mParameters[BODY].workRotate.z += 3f;
			if (mBoss.mParameters[BODY].workRotate.z >= 360f)
			{
				mBoss.mParameters[BODY].workRotate.z -= 360f;
			}
			mBoss.mParameters[BODY].nowPos.y = Boss.SinDeg(mBoss.mParameters[BODY].workRotate.z) * 40f;
		}
		if (mBoss.mParameters[LAYER2_OFFSET].animState == 1)
		{
			mBoss.mParameters[LAYER2_OFFSET].workRotate.z += speed;
			if (mBoss.mParameters[LAYER2_OFFSET].workRotate.z >= 360f)
			{
				mBoss.mParameters[LAYER2_OFFSET].workRotate.z -= 360f;
			}
			mBoss.mParameters[LAYER2_OFFSET].nowPos.x = Boss.CosDeg(mBoss.mParameters[LAYER2_OFFSET].workRotate.z) * 120f;
		}
	}

	public static void DrawUpdate(Boss mBoss)
	{
		// Only x and z of the body base are refreshed from mAllBasePosition here; y is not
		// recomputed.
		mBoss.mBasePosition[BODY].x = mBoss.mAllBasePosition.x + mBoss.mBaseDistance[BODY].x;
		mBoss.mBasePosition[BODY].z = mBoss.mAllBasePosition.z + mBoss.mBaseDistance[BODY].z;
		mBoss.ApplyDamageShake(BODY);

		// Read once before the loop; it decides whether the weak point is drawn.
		bool targetVisible = mBoss.mBossTarget.GetComponent<BossTarget>().IsVisible();

		for (int n = 0; n < DrawOrder.Length; n++)
		{
			int i = DrawOrder[n];
			// Parts follow DrawOrder, so a parent's base position and transform are already
			// updated this frame when its children read them.
			int parent = mBoss.mParameters[i].parentNo;
			Vector3 pos;
			if (i >= TRICK_01 && i <= TRICK_END)
			{
				// トリックはコースの座標で、出ていない時は出さない
				pos = mBoss.mParameters[i].nowPos;
				// A trick stays at scale zero while its slot 0 is 0.
				mBoss.mParts[i].transform.localScale = (mBoss.mParameters[i].parameters[0] == 0) ? new Vector3(0f, 0f, 0f) : mBoss.mParameters[i].nowScale;
			}
			else if (i == WEEK_POINT)
			{
				// 弱点は付いているパーツの上（トリックが出ていてターゲットが出ている時だけ）
				pos = mBoss.mParts[parent].transform.position + mBoss.mBaseDistance[i];
				// The weak point sits at its parent's transform plus (0, 32, -0.2), so its parent
				// must already have been placed this frame.
				mBoss.mParts[i].transform.localScale = targetVisible ? mBoss.mParameters[i].nowScale : new Vector3(0f, 0f, 0f);
			}
			else
			{
				if (i == 0)
				{
					// Part 0 copies its parent's transform position instead of adding a distance,
					// then adds its own nowPos below.
					mBoss.mBasePosition[i] = mBoss.mParts[parent].transform.position;
				}
				else if (parent != -1)
				{
					// A child's base is its parent's base, plus its own distance, plus the
					// parent's nowPos in x and y; z ignores nowPos. Example: LAYER2_OFFSET gets
					// the body base plus (0, 50) plus the body's bob, and LAYER2 gets that plus
					// the ±120 sway of LAYER2_OFFSET.
					mBoss.mBasePosition[i].x = mBoss.mBasePosition[parent].x + mBoss.mBaseDistance[i].x + mBoss.mParameters[parent].nowPos.x;
					mBoss.mBasePosition[i].y = mBoss.mBasePosition[parent].y + mBoss.mBaseDistance[i].y + mBoss.mParameters[parent].nowPos.y;
					mBoss.mBasePosition[i].z = mBoss.mBasePosition[parent].z + mBoss.mBaseDistance[i].z;
				}
				// A root only adds its nowPos to its base. For BODY this adds the bob, the damage
				// wiggle and the end fall.
				pos = new Vector3(mBoss.mBasePosition[i].x + mBoss.mParameters[i].nowPos.x, mBoss.mBasePosition[i].y + mBoss.mParameters[i].nowPos.y, mBoss.mBasePosition[i].z);
				mBoss.mParts[i].transform.localScale = mBoss.mParameters[i].nowScale;
			}
			mBoss.mParts[i].transform.eulerAngles = mBoss.mParameters[i].nowRotate;
			mBoss.mParts[i].transform.position = pos;
		}

		// ターゲットは弱点に合わせる
		mBoss.mBossTarget.transform.position = mBoss.mParts[WEEK_POINT].transform.position;

		// The damage sprite shows while the slot 5 counter runs. Both branches call SetParts every
		// frame.
		if (mBoss.mParameters[BODY].parameters[5] > 0)
		{
			mBoss.mParts[BODY].GetComponent<PartsSprite>().SetParts(TEX_NO, (int)Boss07_Parts.boss07_body_damage);
		}
		else
		{
			mBoss.mParts[BODY].GetComponent<PartsSprite>().SetParts(TEX_NO, (int)Boss07_Parts.boss07_body);
		}
		// BODY and LAYER2 both use BODY's flash angle, so the two layers redden together while red
		// and alpha stay at 1.
		int alpha = mBoss.mParameters[BODY].parameters[(int)Boss.BOSS_RED_HEAD.FALSE_RABBIT_BODY_RED_ALPHA];
		mBoss.mParts[BODY].GetComponent<PartsSprite>().SetColor(1f, Boss.CosDeg(alpha), Boss.CosDeg(alpha), 1f);
		mBoss.mParts[LAYER2].GetComponent<PartsSprite>().SetColor(1f, Boss.CosDeg(alpha), Boss.CosDeg(alpha), 1f);
	}
}
