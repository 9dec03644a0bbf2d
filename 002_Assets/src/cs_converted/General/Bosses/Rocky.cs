/*
 * Static routines that build, pose, animate, hit-test and draw a boss made of separate parts,
 * keeping all state on the Boss passed in. Init creates eight part objects and one effect object.
 * SetUpParams then fills the parallel arrays mBaseDistance, mBasePosition and mParameters with
 * offsets, parent links and starting poses, and must follow Init because it writes to mParts. On
 * each call AnimationROCKY advances a two-level state machine (mAnimNo and mAnimState on the boss,
 * animState per part) that changes angles, positions and counters, plays sounds and fires shots
 * through MakeMechanics; RedFlashingROCKY advances a tint phase, and DrawUpdate turns those
 * numbers into transforms, sprite choices and colours. HitAttack tests the attack part against a
 * point by the head pivot and on a hit starts the recoil animation and flashing, lowers life and
 * may call HitAction, while ResetParam and ResetAttackTypeParam set life, attack type, shot count
 * and interval.
 */
using System;
using UnityEngine;
public class Rocky
{
	public enum Boss02_Parts
	{
		boss02_body = 0,
		boss02_neck = 1,
		boss02_jaw = 2,
		boss02_head = 3,
		boss02_seltabex_attack_01 = 4,
		boss02_head_damage = 5,
		boss02_jaw_damage = 6,
		boss02_neck_damage = 7
	}

	/// <summary>
	/// Starting offset of the attack part (index 5) from its base. SetUpParams copies these into
	/// mParameters[5].nowPos, so a change only shows after the next SetUpParams call.
	/// </summary>
	public static float AttacPosX = -1300f;
	public static float AttacPosY = 700f;
	public Rocky ()
	{
	}			// コンストラクタ

	// Use this for initialization
	public static void Init (Boss mBoss, StageData mStageData)
	{
		// Slots 0 to 5 hold sprite objects made from the stage's boss prefab and 6 and 7 hold
		// empty pivot objects; every other method here indexes these by the same literal numbers,
		// so the slot order is fixed.
		mBoss.mParts = new GameObject[8];
		// A single effect object; MakeEffectROCKY writes its settings to mEffectParameters[0].
		mBoss.mEffectParts = new GameObject[1];
		// One texture for all sprite parts; each part shows a region chosen by its SetParts
		// arguments, and DrawUpdate later switches the second argument between normal and damaged
		// values.
		Texture2D asset = Resources.Load ("Boss/boss02") as Texture2D;
		for (int i = 0; i < 1; i++) {
			mBoss.mEffectParts [i] = (GameObject)UnityEngine.Object.Instantiate (mStageData.mBossPrefab, new Vector3 (0f, 0f, 0f), Quaternion.identity);
			mBoss.mEffectParts [i].GetComponent<PartsSprite> ().SetParts (0, 0, 1, 1, 0, 1, 1);
			mBoss.mEffectParts [i].GetComponent<PartsSprite> ().SetAnchor (SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
			// Starts at zero scale, at the origin, unrotated, under the boss transform.
			mBoss.mEffectParts [i].GetComponent<PartsSprite> ().SetScale (new Vector2 (0f, 0f));
			mBoss.mEffectParts [i].GetComponent<PartsSprite> ().transform.eulerAngles = new Vector3 (0f, 0f, 0f);
			mBoss.mEffectParts [i].GetComponent<PartsSprite> ().SetTranslate (new Vector3 (0f, 0f, 0f));
			mBoss.mEffectParts [i].transform.parent = mBoss.transform;
		}
		// Part 0 gets its SetParts call only in SetUpParams, as SetParts(16, 0, 0, 1, 1).
		mBoss.mParts [0] = (GameObject)UnityEngine.Object.Instantiate (mStageData.mBossPrefab, new Vector3 (0f, 0f, 0f), Quaternion.identity);
		mBoss.mParts [0].GetComponent<PartsSprite> ().SetAnchor (SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
		mBoss.mParts [0].transform.localScale = new Vector2 (1f, 1f);
		mBoss.mParts [0].transform.position = new Vector3 (0f, 0f, 0f);
		mBoss.mParts [0].GetComponent<Renderer> ().material.mainTexture = asset;
		// Parts 1 to 5 use second SetParts values 0, 1, 3, 2 and 4 in that slot order; DrawUpdate
		// swaps 1 for 7 on the neck, 3 for 5 on the head and 2 for 6 on the jaw.
		mBoss.mParts [1] = (GameObject)UnityEngine.Object.Instantiate (mStageData.mBossPrefab, new Vector3 (0f, 0f, 0f), Quaternion.identity);
		mBoss.mParts [1].GetComponent<PartsSprite> ().SetParts (16, 0);
		mBoss.mParts [1].transform.localScale = new Vector2 (1f, 1f);
		mBoss.mParts [1].transform.position = new Vector3 (0f, 0f, 0f);
		mBoss.mParts [1].GetComponent<Renderer> ().material.mainTexture = asset;
		mBoss.mParts [1].name = "Body";
		mBoss.mParts [2] = (GameObject)UnityEngine.Object.Instantiate (mStageData.mBossPrefab, new Vector3 (0f, 0f, 0f), Quaternion.identity);
		mBoss.mParts [2].GetComponent<PartsSprite> ().SetParts (16, 1);
		mBoss.mParts [2].transform.localScale = new Vector2 (1f, 1f);
		mBoss.mParts [2].transform.position = new Vector3 (0f, 0f, 0f);
		mBoss.mParts [2].GetComponent<Renderer> ().material.mainTexture = asset;
		mBoss.mParts [2].name = "Neck";
		mBoss.mParts [3] = (GameObject)UnityEngine.Object.Instantiate (mStageData.mBossPrefab, new Vector3 (0f, 0f, 0f), Quaternion.identity);
		mBoss.mParts [3].GetComponent<PartsSprite> ().SetParts (16, 3);
		mBoss.mParts [3].transform.localScale = new Vector2 (1f, 1f);
		mBoss.mParts [3].transform.position = new Vector3 (0f, 0f, 0f);
		mBoss.mParts [3].GetComponent<Renderer> ().material.mainTexture = asset;
		mBoss.mParts [3].name = "Head";
		// Slot 6 is an empty object with no renderer; DrawUpdate swings it with the neck angle and
		// the head (slot 3) is parented to it.
		mBoss.mParts [6] = (GameObject)UnityEngine.Object.Instantiate (new GameObject (), new Vector3 (0f, 0f, 0f), Quaternion.identity);
		mBoss.mParts [6].transform.localScale = new Vector2 (1f, 1f);
		mBoss.mParts [6].transform.position = new Vector3 (0f, 0f, 0f);
		mBoss.mParts [6].name = "HeadOffset";
		mBoss.mParts [4] = (GameObject)UnityEngine.Object.Instantiate (mStageData.mBossPrefab, new Vector3 (0f, 0f, 0f), Quaternion.identity);
		mBoss.mParts [4].GetComponent<PartsSprite> ().SetParts (16, 2);
		mBoss.mParts [4].transform.localScale = new Vector2 (1f, 1f);
		mBoss.mParts [4].transform.position = new Vector3 (0f, 0f, 0f);
		mBoss.mParts [4].GetComponent<Renderer> ().material.mainTexture = asset;
		mBoss.mParts [4].name = "Jaw";
		// Slot 7 is the same kind of pivot for the jaw (slot 4), placed further along the neck by
		// DrawUpdate.
		mBoss.mParts [7] = (GameObject)UnityEngine.Object.Instantiate (new GameObject (), new Vector3 (0f, 0f, 0f), Quaternion.identity);
		mBoss.mParts [7].transform.localScale = new Vector2 (1f, 1f);
		mBoss.mParts [7].transform.position = new Vector3 (0f, 0f, 0f);
		mBoss.mParts [7].name = "JawOffset";
		mBoss.mParts [5] = (GameObject)UnityEngine.Object.Instantiate (mStageData.mBossPrefab, new Vector3 (0f, 0f, 0f), Quaternion.identity);
		mBoss.mParts [5].GetComponent<PartsSprite> ().SetParts (16, 4);
		mBoss.mParts [5].transform.localScale = new Vector2 (1f, 1f);
		mBoss.mParts [5].transform.position = new Vector3 (0f, 0f, 0f);
		mBoss.mParts [5].GetComponent<Renderer> ().material.mainTexture = asset;
		mBoss.mParts [5].name = "Attack";
		// Parenting comes after every object exists. All parts go under the boss except 3 and 4,
		// which go under pivots 6 and 7 and so follow them; DrawUpdate never sets 3 and 4
		// directly.
		mBoss.mParts [0].transform.parent = mBoss.transform;
		mBoss.mParts [1].transform.parent = mBoss.transform;
		mBoss.mParts [2].transform.parent = mBoss.transform;
		mBoss.mParts [6].transform.parent = mBoss.transform;
		mBoss.mParts [7].transform.parent = mBoss.transform;
		mBoss.mParts [5].transform.parent = mBoss.transform;
		mBoss.mParts [7].transform.parent = mBoss.transform;
		// The jaw's world placement is pivot 7's transform combined with the local position,
		// rotation and scale SetUpParams gives the jaw.
		mBoss.mParts [4].transform.parent = mBoss.mParts [7].transform;
		mBoss.mParts [6].transform.parent = mBoss.transform;
		mBoss.mParts [3].transform.parent = mBoss.mParts [6].transform;
	}

	/// <summary>
	/// Sets the opening fight values: life from BossSpeed.StartLife[1], attack type 1, one shot per
	/// volley, a 30-call interval and both counters at zero. A zero interval counter means a volley
	/// started with a positive mAttackNumCount fires its first shot on the first AnimNo 5 state 10
	/// call.
	/// </summary>
	public static void ResetParam (Boss mBoss)
	{
		mBoss.mLife = BossSpeed.StartLife [1];
		mBoss.mAttackType = 1;
		mBoss.mNowAttackFlag = false;
		mBoss.mAttackNum = 1;
		mBoss.mAttackNumCount = 0;
		mBoss.mAttackInterval = 30;
		mBoss.mAttackIntervalCount = 0;
	}

	/// <summary>
	/// Picks the next volley from the current life. Life 3 or 2 selects course patterns 0 to 3 on
	/// MainGame and mode 1, life 1 selects 3 to 6 and mode 2; any other life leaves both MainGame
	/// values and mAttackMode unchanged, so the previous mode decides.
	/// </summary>
	public static void ResetAttackTypeParam (Boss mBoss)
	{
		int r = 0;
		if (mBoss.mLife == 3) {
			MainGame.mBossCoursePatternStart = 0;
			MainGame.mBossCoursePatternMax = 3;
			mBoss.mAttackMode = 1;
		} else if (mBoss.mLife == 2) {
			MainGame.mBossCoursePatternStart = 0;
			MainGame.mBossCoursePatternMax = 3;
			mBoss.mAttackMode = 1;
		} else if (mBoss.mLife == 1) {
			MainGame.mBossCoursePatternStart = 3;
			MainGame.mBossCoursePatternMax = 6;
			mBoss.mAttackMode = 2;
		}
		if (mBoss.mAttackMode == 1) {
			// Random.Range with int arguments excludes the maximum, so r is 0 or 1: an even chance
			// of a two-shot type-1 volley or a single type-2 shot.
			r = UnityEngine.Random.Range (0, 2);
			if (r == 0) {
				mBoss.mAttackType = 1;
				mBoss.mAttackNum = 2;
				mBoss.mAttackInterval = 40;
			} else {
				mBoss.mAttackType = 2;
				mBoss.mAttackNum = 1;
				mBoss.mAttackInterval = 40;
			}
		} else if (mBoss.mAttackMode == 2) {
			// Mode 2 has no random choice: three type-3 shots. All three cases use a 40-call
			// interval.
			mBoss.mAttackType = 3;
			mBoss.mAttackNum = 3;
			mBoss.mAttackInterval = 40;
		}
	}

	/// <summary>
	/// Places the boss relative to the camera point and resets every part's pose and counters. It
	/// writes to mParts, so it must follow Init, and it must run before AnimationROCKY,
	/// RedFlashingROCKY, HitAttack or DrawUpdate, which index these arrays without null checks.
	/// </summary>
	public static void SetUpParams (Boss mBoss, float cameraX, float cameraY)
	{
		// The vector arrays are allocated once with eight entries and cleared to zero on each
		// later call.
		if (mBoss.mBaseDistance == null) {
			mBoss.mBaseDistance = new Vector3[8];
		}
		int length = mBoss.mBaseDistance.Length;
		for (int i = 0; i < length; i++) {
			mBoss.mBaseDistance [i] = default(Vector3);
		}
		// mBasePosition entries 3 and 4 are not set below and stay zero until DrawUpdate derives
		// them from base 2.
		if (mBoss.mBasePosition == null) {
			mBoss.mBasePosition = new Vector3[8];
		}
		length = mBoss.mBasePosition.Length;
		for (int j = 0; j < length; j++) {
			mBoss.mBasePosition [j] = default(Vector3);
		}
		// Every BossParts entry is replaced by a new object, so animation sub-steps, flash
		// counters and flags from a previous fight are dropped.
		if (mBoss.mParameters == null) {
			mBoss.mParameters = new BossParts[8];
		}
		length = mBoss.mParameters.Length;
		for (int k = 0; k < length; k++) {
			mBoss.mParameters [k] = new BossParts ();
		}
		// The whole boss sits 701 units right of the camera point; the AnimNo 1 entrance shrinks
		// this distance to 700.
		mBoss.mAllBasePositionDistance = new Vector3 (701f, 0f, 0f);
		mBoss.mAllBasePosition.x = cameraX + mBoss.mAllBasePositionDistance.x;
		mBoss.mAllBasePosition.y = cameraY + mBoss.mAllBasePositionDistance.y;
		mBoss.mAllBasePosition.z = 0f;
		// The offsets form a chain: 1 is the root, 0 and 2 build on 1, pivots 6 and 7 on 2, and 5
		// sits on the overall base. The small z steps of 0.1 and 0.01 keep the layers at distinct
		// depths.
		mBoss.mBaseDistance [0] = new Vector3 (0f, 0f, 0.1f);
		mBoss.mBaseDistance [1] = new Vector3 (0f, 0f, 9.5f);
		mBoss.mBaseDistance [2] = new Vector3 (-320f, 430f, -0.1f);
		mBoss.mBaseDistance [6] = new Vector3 (-180f, 300f, -0.01f);
		mBoss.mBaseDistance [3] = new Vector3 (0f, 0f, -0.1f);
		mBoss.mBaseDistance [7] = new Vector3 (-180f, -300f, -0.01f);
		mBoss.mBaseDistance [4] = new Vector3 (0f, 0f, -0.1f);
		mBoss.mBaseDistance [5] = new Vector3 (0f, 0f, 0f);
		// Worked with camera (0, 0): overall base (701, 0, 0), part 1 at (701, 0, 9.5), part 0 at
		// (701, 0, 9.6), neck 2 at (381, 430, 9.4), pivot 6 at (201, 730, 9.39), pivot 7 at (201,
		// 130, 9.39), part 5 at (701, 0, 0).
		mBoss.mBasePosition [1].x = mBoss.mAllBasePosition.x + mBoss.mBaseDistance [1].x;
		mBoss.mBasePosition [1].y = mBoss.mAllBasePosition.y + mBoss.mBaseDistance [1].y;
		// Uses the literal 9.5, the same value as mBaseDistance[1].z, which DrawUpdate adds
		// instead.
		mBoss.mBasePosition [1].z = mBoss.mAllBasePosition.z + 9.5f;
		mBoss.mBasePosition [0].x = mBoss.mBasePosition [1].x + mBoss.mBaseDistance [0].x;
		mBoss.mBasePosition [0].y = mBoss.mBasePosition [1].y + mBoss.mBaseDistance [0].y;
		mBoss.mBasePosition [0].z = mBoss.mBasePosition [1].z + mBoss.mBaseDistance [0].z;
		mBoss.mBasePosition [2].x = mBoss.mBasePosition [1].x + mBoss.mBaseDistance [2].x;
		mBoss.mBasePosition [2].y = mBoss.mBasePosition [1].y + mBoss.mBaseDistance [2].y;
		mBoss.mBasePosition [2].z = mBoss.mBasePosition [1].z + mBoss.mBaseDistance [2].z;
		mBoss.mBasePosition [6].x = mBoss.mBasePosition [2].x + mBoss.mBaseDistance [6].x;
		mBoss.mBasePosition [6].y = mBoss.mBasePosition [2].y + mBoss.mBaseDistance [6].y;
		mBoss.mBasePosition [6].z = mBoss.mBasePosition [2].z + mBoss.mBaseDistance [6].z;
		mBoss.mBasePosition [7].x = mBoss.mBasePosition [2].x + mBoss.mBaseDistance [7].x;
		mBoss.mBasePosition [7].y = mBoss.mBasePosition [2].y + mBoss.mBaseDistance [7].y;
		mBoss.mBasePosition [7].z = mBoss.mBasePosition [2].z + mBoss.mBaseDistance [7].z;
		mBoss.mBasePosition [5].x = mBoss.mAllBasePosition.x + mBoss.mBaseDistance [5].x;
		mBoss.mBasePosition [5].y = mBoss.mAllBasePosition.y + mBoss.mBaseDistance [5].y;
		mBoss.mBasePosition [5].z = mBoss.mAllBasePosition.z + mBoss.mBaseDistance [5].z;
		// A shared shift for body, neck and both pivots so they stay aligned; head and jaw take
		// plain local offsets because they inherit the pivots' placement.
		float offsetX = 200f;
		float offsetY = -100f;
		// parentNo names the entry a part's base position is built from in DrawUpdate, and -1
		// marks the roots 1 and 5. Pivots 6 and 7 list 2 but DrawUpdate places them by the neck
		// angle rather than by a fixed offset.
		mBoss.mParameters [0].parentNo = 1;
		mBoss.mParameters [1].parentNo = -1;
		mBoss.mParameters [2].parentNo = 1;
		mBoss.mParameters [6].parentNo = 2;
		mBoss.mParameters [3].parentNo = 2;
		mBoss.mParameters [7].parentNo = 2;
		mBoss.mParameters [4].parentNo = 2;
		mBoss.mParameters [5].parentNo = -1;
		// now* is the live pose: AnimationROCKY changes it and DrawUpdate applies it. Rotation is
		// a z angle in degrees, the unit transform.eulerAngles uses.
		mBoss.mParameters [0].nowPos = new Vector3 (0f, 0f, 0f);
		mBoss.mParameters [0].nowScale = new Vector2 (2f, 2f);
		mBoss.mParameters [0].nowRotate = new Vector3 (0f, 0f, 0f);
		mBoss.mParameters [1].nowPos = new Vector3 (offsetX, offsetY, 0f);
		mBoss.mParameters [1].nowScale = new Vector2 (4f, 4f);
		mBoss.mParameters [1].nowRotate = new Vector3 (0f, 0f, 0f);
		mBoss.mParameters [2].nowPos = new Vector3 (offsetX, offsetY, 0f);
		mBoss.mParameters [2].nowScale = new Vector2 (4f, 4f);
		// The neck starts tilted at 20, the same angle the idle sway (AnimNo 4) returns to, and
		// the entrance lowers it from here.
		mBoss.mParameters [2].nowRotate = new Vector3 (0f, 0f, 20f);
		// With the shared shift the head pivot's offset is (400, -240) and, below, the jaw pivot's
		// is (360, -290).
		mBoss.mParameters [6].nowPos = new Vector3 (200f + offsetX, -140f + offsetY, 1.1f);
		mBoss.mParameters [6].nowScale = new Vector2 (4f, 4f);
		mBoss.mParameters [6].nowRotate = new Vector3 (0f, 0f, -1f);
		// Head and jaw keep scale 1 and small offsets because they sit under pivots whose scale
		// DrawUpdate sets to 4.
		mBoss.mParameters [3].nowPos = new Vector3 (-100f, 0f, 0.1f);
		mBoss.mParameters [3].nowScale = new Vector2 (1f, 1f);
		mBoss.mParameters [3].nowRotate = new Vector3 (0f, 0f, 0f);
		mBoss.mParameters [7].nowPos = new Vector3 (160f + offsetX, -190f + offsetY, -0.1f);
		mBoss.mParameters [7].nowScale = new Vector2 (4f, 4f);
		mBoss.mParameters [7].nowRotate = new Vector3 (0f, 0f, 1f);
		mBoss.mParameters [4].nowPos = new Vector3 (-80f, -30f, 0f);
		mBoss.mParameters [4].nowScale = new Vector2 (1f, 1f);
		mBoss.mParameters [4].nowRotate = new Vector3 (0f, 0f, 0f);
		// The attack part starts at (AttacPosX, AttacPosY), by default (-1300, 700) from its base.
		mBoss.mParameters [5].nowPos = new Vector3 (AttacPosX, AttacPosY, 0f);
		mBoss.mParameters [5].nowScale = new Vector2 (4f, 4f);
		mBoss.mParameters [5].nowRotate = new Vector3 (0f, 0f, 1f);
		// Targets start equal to the current pose and all speeds at zero, so nothing moves until
		// an animation state sets a new target and speed. The work values start at zero, which
		// makes every sway phase begin at 0.
		for (int l = 0; l < 8; l++) {
			mBoss.mParameters [l].workPos = new Vector3 (0f, 0f, 0f);
			mBoss.mParameters [l].workScale = new Vector2 (1f, 1f);
			mBoss.mParameters [l].workRotate = new Vector3 (0f, 0f, 0f);
			mBoss.mParameters [l].targetPos.x = mBoss.mParameters [l].nowPos.x;
			mBoss.mParameters [l].targetPos.y = mBoss.mParameters [l].nowPos.y;
			mBoss.mParameters [l].targetPos.z = mBoss.mParameters [l].nowPos.z;
			mBoss.mParameters [l].targetScale = mBoss.mParameters [l].nowScale;
			mBoss.mParameters [l].targetRotate = mBoss.mParameters [l].nowRotate;
			mBoss.mParameters [l].posMoveSpeed = new Vector3 (0f, 0f, 0f);
			mBoss.mParameters [l].scaleMoveSpeed = new Vector2 (0f, 0f);
			mBoss.mParameters [l].rotateMoveSpeed = new Vector3 (0f, 0f, 0f);
			// Clears all six parameters slots; this class uses slot 0 as an active or fallen flag,
			// 1 as flashes left, 2 as flash phase and 3 as the damage-sprite flag.
			for (int j = 0; j < 6; j++) {
				mBoss.mParameters [l].parameters [j] = 0;
			}
		}
		mBoss.mParameters [1].parameters [1] = 0;
		mBoss.mParameters [1].parameters [2] = 0;
		mBoss.mParameters [2].parameters [1] = 0;
		mBoss.mParameters [2].parameters [2] = 0;
		mBoss.mParameters [6].parameters [1] = 0;
		mBoss.mParameters [6].parameters [2] = 0;
		mBoss.mParameters [7].parameters [1] = 0;
		mBoss.mParameters [7].parameters [2] = 0;
		// Transforms are set here once so the boss looks right before the first DrawUpdate; part 0
		// takes part 1's offset as its local position.
		mBoss.mParts [0].GetComponent<PartsSprite> ().SetParts (16, 0, 0, 1, 1);
		mBoss.mParts [0].transform.localScale = mBoss.mParameters [0].nowScale;
		mBoss.mParts [0].transform.eulerAngles = new Vector3 (0f, 0f, 0f);
		mBoss.mParts [0].transform.localPosition = mBoss.mParameters [1].nowPos;
		mBoss.mParts [1].GetComponent<PartsSprite> ().SetParts (16, 0);
		mBoss.mParts [1].transform.localScale = mBoss.mParameters [1].nowScale;
		mBoss.mParts [1].transform.eulerAngles = mBoss.mParameters [1].nowRotate;
		mBoss.mParts [1].transform.localPosition = mBoss.mParameters [1].nowPos;
		mBoss.mParts [2].GetComponent<PartsSprite> ().SetParts (16, 1);
		mBoss.mParts [2].transform.localScale = mBoss.mParameters [2].nowScale;
		mBoss.mParts [2].transform.eulerAngles = mBoss.mParameters [2].nowRotate;
		mBoss.mParts [2].transform.localPosition = mBoss.mParameters [2].nowPos;
		// Head and jaw receive their local positions here; DrawUpdate skips them, so these offsets
		// under the pivots stay fixed.
		mBoss.mParts [3].GetComponent<PartsSprite> ().SetParts (16, 3);
		mBoss.mParts [3].transform.localScale = mBoss.mParameters [3].nowScale;
		mBoss.mParts [3].transform.eulerAngles = mBoss.mParameters [3].nowRotate;
		mBoss.mParts [3].transform.localPosition = mBoss.mParameters [3].nowPos;
		mBoss.mParts [4].GetComponent<PartsSprite> ().SetParts (16, 2);
		mBoss.mParts [4].transform.localScale = mBoss.mParameters [4].nowScale;
		mBoss.mParts [4].transform.eulerAngles = mBoss.mParameters [4].nowRotate;
		mBoss.mParts [4].transform.localPosition = mBoss.mParameters [4].nowPos;
		mBoss.mParts [5].GetComponent<PartsSprite> ().SetParts (16, 4);
		mBoss.mParts [5].transform.localScale = mBoss.mParameters [5].nowScale;
		mBoss.mParts [5].transform.eulerAngles = mBoss.mParameters [5].nowRotate;
		mBoss.mParts [5].transform.localPosition = mBoss.mParameters [5].nowPos;
		// animState 1 is the first sub-step every animation begins from; parts 3 and 4 keep the
		// value a new BossParts has.
		mBoss.mParameters [0].animState = 1;
		mBoss.mParameters [1].animState = 1;
		mBoss.mParameters [2].animState = 1;
		mBoss.mParameters [6].animState = 1;
		mBoss.mParameters [7].animState = 1;
		mBoss.mParameters [5].animState = 1;
	}

	/// <summary>
	/// Adds stage content above the body through AddStage: two points at y 600, one at part 1's
	/// world x and one 120 further right, with 175 and null. HitAttack calls it for hits that leave
	/// life at 2, 1 or 0 while mCoinCounter is below 3.
	/// </summary>
	public static void HitAction (Boss mBoss, StageData mStageData)
	{
		Vector3 mPos = new Vector3 (0f, 0f, 0f);
		Vector3 mPos2 = new Vector3 (0f, 0f, 0f);
		mPos.x = mBoss.mParts [1].transform.position.x;
		mPos2.x = mPos.x + 120f;
		// Chained assignment: mPos.y becomes 600 and the same value is copied into mPos2.y.
		mPos2.y = (mPos.y = 600f);
		mStageData.AddStage (mPos, mPos2, 175, null);
	}

	/// <summary>
	/// Advances one step of the animation picked by mAnimNo: 0 does nothing, 1 slides in and poses
	/// before switching to 4, 2 swings and then drops the parts off before switching to 3, 3 counts
	/// mEndDirectionWaitTime down, 4 is the idle sway, 5 the wind-up and volley, and 6 the recoil
	/// after a hit. Each is a state machine on mAnimState, and inside it the neck (2) and pivots 6
	/// and 7 each run their own animState sub-steps. RotateDirectionValue is treated as the signed
	/// turn from current to target angle; a speed is that turn, or its absolute value, divided by a
	/// call count.
	/// </summary>
	public static void AnimationROCKY (Boss mBoss)
	{
		float turnAngle = 0f;
		int animNo = mBoss.mAnimNo;
		// The nested tests fall through to 4, 5 and 6 innermost; the else branches near the end
		// handle 3, then 2, then 1.
		if (animNo != 0) {
			if (animNo != 1) {
				if (animNo != 2) {
					if (animNo != 3) {
						// No line in this class moves from AnimNo 4 to AnimNo 5; HitAttack can
						// interrupt it with AnimNo 6.
						if (animNo == 4) {
							// First call of the idle sway: all parts restart at sub-step 1 and the
							// neck aims back at 20 and both pivots at 0.
							if (mBoss.mAnimState == 1) {
								mBoss.mAnimState = 2;
								for (int i = 0; i < 8; i++) {
									mBoss.mParameters [i].animState = 1;
								}
								mBoss.mParameters [2].targetRotate.z = 20f;
								mBoss.mParameters [6].targetRotate.z = 0f;
								mBoss.mParameters [7].targetRotate.z = 0f;
							} else if (mBoss.mAnimState == 2) {
								if (mBoss.mParameters [1].animState == 1) {
								}
								if (mBoss.mParameters [2].animState == 1) {
									// Sub-step 1 spreads the signed turn over 30 calls; with a
									// plain difference a neck at 40 gets -20 / 30 per call.
									turnAngle = Boss.RotateDirectionValue (mBoss.mParameters [2].nowRotate.z, mBoss.mParameters [2].targetRotate.z);
									mBoss.mParameters [2].rotateMoveSpeed.z = turnAngle / 30f;
									mBoss.mParameters [2].animState = 2;
								} else if (mBoss.mParameters [2].animState == 2) {
									turnAngle = Boss.RotateDirectionValue (mBoss.mParameters [2].nowRotate.z, mBoss.mParameters [2].targetRotate.z);
									if (turnAngle < 0f) {
										turnAngle = -turnAngle;
									}
									// Sub-step 2 moves by that speed until the remaining turn is
									// exactly zero, then snaps to the target and starts the sway
									// with amplitude 0.1 and phase 0.
									if (turnAngle == 0f) {
										mBoss.mParameters [2].nowRotate.z = mBoss.mParameters [2].targetRotate.z;
										mBoss.mParameters [2].animState = 3;
										mBoss.mParameters [2].workRotate.z = 0f;
										mBoss.mParameters [2].rotateMoveSpeed.z = 0.1f;
									} else {
										mBoss.mParameters [2].nowRotate.z += mBoss.mParameters [2].rotateMoveSpeed.z;
									}
								} else if (mBoss.mParameters [2].animState == 3) {
									// Sub-step 3 never ends on its own: the phase grows 2 per
									// call, one cycle per 180 calls, and each call adds CosDeg of
									// the phase times 0.1 to the angle.
									mBoss.mParameters [2].workRotate.z += 2f;
									if (mBoss.mParameters [2].workRotate.z > 360f) {
										mBoss.mParameters [2].workRotate.z -= 360f;
									}
									mBoss.mParameters [2].nowRotate.z += Boss.CosDeg (mBoss.mParameters [2].workRotate.z) * mBoss.mParameters [2].rotateMoveSpeed.z;
								}
								if (mBoss.mParameters [6].animState == 1) {
									turnAngle = Boss.RotateDirectionValue (mBoss.mParameters [6].nowRotate.z, mBoss.mParameters [6].targetRotate.z);
									mBoss.mParameters [6].rotateMoveSpeed.z = turnAngle / 30f;
									mBoss.mParameters [6].animState = 2;
								} else if (mBoss.mParameters [6].animState == 2) {
									turnAngle = Boss.RotateDirectionValue (mBoss.mParameters [6].nowRotate.z, mBoss.mParameters [6].targetRotate.z);
									if (turnAngle < 0f) {
										turnAngle = -turnAngle;
									}
									if (turnAngle == 0f) {
										mBoss.mParameters [6].nowRotate.z = mBoss.mParameters [6].targetRotate.z;
										mBoss.mParameters [6].animState = 3;
										mBoss.mParameters [6].workRotate.z = 0f;
										mBoss.mParameters [6].rotateMoveSpeed.z = 0.1f;
									} else {
										mBoss.mParameters [6].nowRotate.z += mBoss.mParameters [6].rotateMoveSpeed.z;
									}
								} else if (mBoss.mParameters [6].animState == 3) {
									mBoss.mParameters [6].workRotate.z += 2f;
									if (mBoss.mParameters [6].workRotate.z > 360f) {
										mBoss.mParameters [6].workRotate.z -= 360f;
									}
									mBoss.mParameters [6].nowRotate.z += Boss.CosDeg (mBoss.mParameters [6].workRotate.z) * mBoss.mParameters [6].rotateMoveSpeed.z;
								}
								if (mBoss.mParameters [7].animState == 1) {
									turnAngle = Boss.RotateDirectionValue (mBoss.mParameters [7].nowRotate.z, mBoss.mParameters [7].targetRotate.z);
									mBoss.mParameters [7].rotateMoveSpeed.z = turnAngle / 30f;
									mBoss.mParameters [7].animState = 2;
								} else if (mBoss.mParameters [7].animState == 2) {
									turnAngle = Boss.RotateDirectionValue (mBoss.mParameters [7].nowRotate.z, mBoss.mParameters [7].targetRotate.z);
									if (turnAngle < 0f) {
										turnAngle = -turnAngle;
									}
									if (turnAngle == 0f) {
										mBoss.mParameters [7].nowRotate.z = mBoss.mParameters [7].targetRotate.z;
										mBoss.mParameters [7].animState = 3;
										mBoss.mParameters [7].workRotate.z = 0f;
										mBoss.mParameters [7].rotateMoveSpeed.z = 0.1f;
									} else {
										mBoss.mParameters [7].nowRotate.z += mBoss.mParameters [7].rotateMoveSpeed.z;
									}
								} else if (mBoss.mParameters [7].animState == 3) {
									mBoss.mParameters [7].workRotate.z += 2f;
									if (mBoss.mParameters [7].workRotate.z > 360f) {
										mBoss.mParameters [7].workRotate.z -= 360f;
									}
									// The jaw pivot uses SinDeg where the neck and head pivot use
									// CosDeg, so it sways at a different phase.
									mBoss.mParameters [7].nowRotate.z += Boss.SinDeg (mBoss.mParameters [7].workRotate.z) * mBoss.mParameters [7].rotateMoveSpeed.z;
								}
							}
						} else if (animNo == 5) {
							// First call of the wind-up: the neck aims at 10, the head pivot at -1
							// and the jaw pivot at 1, each over 60 calls; part 1's target is set
							// but nothing in this branch moves part 1.
							if (mBoss.mAnimState == 1) {
								mBoss.mAnimState = 2;
								for (int i = 0; i < 8; i++) {
									mBoss.mParameters [i].animState = 1;
								}
								mBoss.mParameters [1].targetRotate.z = 0f;
								mBoss.mParameters [2].targetRotate.z = 10f;
								mBoss.mParameters [6].targetRotate.z = -1f;
								mBoss.mParameters [7].targetRotate.z = 1f;
							} else if (mBoss.mAnimState == 2) {
								// This test reads sub-steps left by the previous call, so state 3
								// starts one call after the last part arrives. Part 1 stays at
								// animState 1 because nothing here changes it.
								if (mBoss.mParameters [1].animState == 1 && mBoss.mParameters [2].animState == 3 && mBoss.mParameters [6].animState == 3 && mBoss.mParameters [7].animState == 3) {
									mBoss.mAnimState = 3;
								}
								if (mBoss.mParameters [1].animState == 1) {
								}
								if (mBoss.mParameters [2].animState == 1) {
									mBoss.mParameters [2].animState = 2;
									turnAngle = Boss.RotateDirectionValue (mBoss.mParameters [2].nowRotate.z, mBoss.mParameters [2].targetRotate.z);
									mBoss.mParameters [2].rotateMoveSpeed.z = turnAngle / 60f;
								} else if (mBoss.mParameters [2].animState == 2) {
									turnAngle = Boss.RotateDirectionValue (mBoss.mParameters [2].nowRotate.z, mBoss.mParameters [2].targetRotate.z);
									if (turnAngle < 0f) {
										turnAngle = -turnAngle;
									}
									if (turnAngle == 0f) {
										mBoss.mParameters [2].nowRotate.z = mBoss.mParameters [2].targetRotate.z;
										mBoss.mParameters [2].animState = 3;
									} else {
										mBoss.mParameters [2].nowRotate.z += mBoss.mParameters [2].rotateMoveSpeed.z;
									}
								} else if (mBoss.mParameters [2].animState == 3) {
								}
								if (mBoss.mParameters [6].animState == 1) {
									mBoss.mParameters [6].animState = 2;
									turnAngle = Boss.RotateDirectionValue (mBoss.mParameters [6].nowRotate.z, mBoss.mParameters [6].targetRotate.z);
									mBoss.mParameters [6].rotateMoveSpeed.z = turnAngle / 60f;
								} else if (mBoss.mParameters [6].animState == 2) {
									turnAngle = Boss.RotateDirectionValue (mBoss.mParameters [6].nowRotate.z, mBoss.mParameters [6].targetRotate.z);
									if (turnAngle < 0f) {
										turnAngle = -turnAngle;
									}
									if (turnAngle == 0f) {
										mBoss.mParameters [6].nowRotate.z = mBoss.mParameters [6].targetRotate.z;
										mBoss.mParameters [6].animState = 3;
									} else {
										mBoss.mParameters [6].nowRotate.z += mBoss.mParameters [6].rotateMoveSpeed.z;
									}
								} else if (mBoss.mParameters [6].animState == 3) {
								}
								if (mBoss.mParameters [7].animState == 1) {
									mBoss.mParameters [7].animState = 2;
									turnAngle = Boss.RotateDirectionValue (mBoss.mParameters [7].nowRotate.z, mBoss.mParameters [7].targetRotate.z);
									// Only the jaw pivot checks for a zero turn here and goes
									// straight to arrived.
									if (turnAngle == 0f) {
										mBoss.mParameters [7].animState = 3;
									}
									mBoss.mParameters [7].rotateMoveSpeed.z = turnAngle / 60f;
								} else if (mBoss.mParameters [7].animState == 2) {
									turnAngle = Boss.RotateDirectionValue (mBoss.mParameters [7].nowRotate.z, mBoss.mParameters [7].targetRotate.z);
									if (turnAngle < 0f) {
										turnAngle = -turnAngle;
									}
									if (turnAngle == 0f) {
										mBoss.mParameters [7].nowRotate.z = mBoss.mParameters [7].targetRotate.z;
										mBoss.mParameters [7].animState = 3;
									} else {
										mBoss.mParameters [7].nowRotate.z += mBoss.mParameters [7].rotateMoveSpeed.z;
									}
								} else if (mBoss.mParameters [7].animState == 3) {
								}
							} else if (mBoss.mAnimState == 3) {
								// Second pose: neck down to 8, both pivots to 0, each at the
								// absolute turn over 60 calls. A zero turn is replaced by 1 so the
								// step is never zero.
								mBoss.mAnimState = 4;
								for (int i = 0; i < 8; i++) {
									mBoss.mParameters [i].animState = 1;
								}
								mBoss.mParameters [2].targetRotate.z = 8f;
								turnAngle = Boss.RotateDirectionValue (mBoss.mParameters [2].nowRotate.z, mBoss.mParameters [2].targetRotate.z);
								if (turnAngle < 0f) {
									turnAngle = -turnAngle;
								}
								if (turnAngle == 0f) {
									turnAngle = 1f;
								}
								mBoss.mParameters [2].rotateMoveSpeed.z = turnAngle / 60f;
								mBoss.mParameters [6].targetRotate.z = 0f;
								turnAngle = Boss.RotateDirectionValue (mBoss.mParameters [6].nowRotate.z, mBoss.mParameters [6].targetRotate.z);
								if (turnAngle < 0f) {
									turnAngle = -turnAngle;
								}
								if (turnAngle == 0f) {
									turnAngle = 1f;
								}
								mBoss.mParameters [6].rotateMoveSpeed.z = turnAngle / 60f;
								mBoss.mParameters [7].targetRotate.z = 0f;
								turnAngle = Boss.RotateDirectionValue (mBoss.mParameters [7].nowRotate.z, mBoss.mParameters [7].targetRotate.z);
								if (turnAngle < 0f) {
									turnAngle = -turnAngle;
								}
								if (turnAngle == 0f) {
									turnAngle = 1f;
								}
								mBoss.mParameters [7].rotateMoveSpeed.z = turnAngle / 60f;
							} else if (mBoss.mAnimState == 4) {
								if (mBoss.mParameters [1].animState == 1 && mBoss.mParameters [2].animState == 2 && mBoss.mParameters [6].animState == 2 && mBoss.mParameters [7].animState == 2) {
									mBoss.mAnimState = 5;
								}
								if (mBoss.mParameters [1].animState == 1) {
								}
								if (mBoss.mParameters [2].animState == 1) {
									// These moves have fixed directions: the neck only goes down,
									// pivot 6 only up and pivot 7 only down, so each relies on
									// starting on the matching side, as the first pose leaves them
									// (neck 10, pivot 6 at -1, pivot 7 at 1). Only the neck is
									// clamped; the pivots may pass their target by up to one step,
									// which state 5 removes by snapping.
									if (mBoss.mParameters [2].nowRotate.z >= mBoss.mParameters [2].targetRotate.z) {
										mBoss.mParameters [2].nowRotate.z -= mBoss.mParameters [2].rotateMoveSpeed.z;
										if (mBoss.mParameters [2].nowRotate.z <= mBoss.mParameters [2].targetRotate.z) {
											mBoss.mParameters [2].nowRotate.z = mBoss.mParameters [2].targetRotate.z;
											mBoss.mParameters [2].animState = 2;
										}
									}
								} else if (mBoss.mParameters [2].animState == 2) {
								}
								if (mBoss.mParameters [6].animState == 1) {
									if (mBoss.mParameters [6].nowRotate.z <= mBoss.mParameters [6].targetRotate.z) {
										mBoss.mParameters [6].nowRotate.z += mBoss.mParameters [6].rotateMoveSpeed.z;
										if (mBoss.mParameters [6].nowRotate.z >= mBoss.mParameters [6].targetRotate.z) {
											mBoss.mParameters [6].animState = 2;
										}
									}
								} else if (mBoss.mParameters [6].animState == 2) {
								}
								if (mBoss.mParameters [7].animState == 1) {
									if (mBoss.mParameters [7].nowRotate.z >= mBoss.mParameters [7].targetRotate.z) {
										mBoss.mParameters [7].nowRotate.z -= mBoss.mParameters [7].rotateMoveSpeed.z;
										if (mBoss.mParameters [7].nowRotate.z <= mBoss.mParameters [7].targetRotate.z) {
											mBoss.mParameters [7].animState = 2;
										}
									}
								} else if (mBoss.mParameters [7].animState == 2) {
								}
							} else if (mBoss.mAnimState == 5) {
								// Third pose: pivots are first snapped to their last targets, then
								// the neck aims at 5 and both pivots at -10. With plain
								// differences the neck moves 3 / 60 = 0.05 per call and each pivot
								// 10 / 60.
								mBoss.mAnimState = 6;
								for (int i = 0; i < 8; i++) {
									mBoss.mParameters [i].animState = 1;
								}
								mBoss.mParameters [2].targetRotate.z = 5f;
								turnAngle = Boss.RotateDirectionValue (mBoss.mParameters [2].nowRotate.z, mBoss.mParameters [2].targetRotate.z);
								if (turnAngle < 0f) {
									turnAngle = -turnAngle;
								}
								if (turnAngle == 0f) {
									turnAngle = 1f;
								}
								mBoss.mParameters [2].rotateMoveSpeed.z = turnAngle / 60f;
								mBoss.mParameters [6].nowRotate.z = mBoss.mParameters [6].targetRotate.z;
								mBoss.mParameters [6].targetRotate.z = -10f;
								turnAngle = Boss.RotateDirectionValue (mBoss.mParameters [6].nowRotate.z, mBoss.mParameters [6].targetRotate.z);
								if (turnAngle < 0f) {
									turnAngle = -turnAngle;
								}
								if (turnAngle == 0f) {
									turnAngle = 1f;
								}
								mBoss.mParameters [6].rotateMoveSpeed.z = turnAngle / 60f;
								mBoss.mParameters [7].nowRotate.z = mBoss.mParameters [7].targetRotate.z;
								mBoss.mParameters [7].targetRotate.z = -10f;
								turnAngle = Boss.RotateDirectionValue (mBoss.mParameters [7].nowRotate.z, mBoss.mParameters [7].targetRotate.z);
								if (turnAngle < 0f) {
									turnAngle = -turnAngle;
								}
								if (turnAngle == 0f) {
									turnAngle = 1f;
								}
								mBoss.mParameters [7].rotateMoveSpeed.z = turnAngle / 60f;
							} else if (mBoss.mAnimState == 6) {
								if (mBoss.mParameters [1].animState == 1 && mBoss.mParameters [2].animState == 2 && mBoss.mParameters [6].animState == 2 && mBoss.mParameters [7].animState == 2) {
									mBoss.mAnimState = 7;
								}
								if (mBoss.mParameters [1].animState == 1) {
								}
								// In this state all three angles only decrease, toward 5, -10 and
								// -10.
								if (mBoss.mParameters [2].animState == 1) {
									if (mBoss.mParameters [2].nowRotate.z >= mBoss.mParameters [2].targetRotate.z) {
										mBoss.mParameters [2].nowRotate.z -= mBoss.mParameters [2].rotateMoveSpeed.z;
										if (mBoss.mParameters [2].nowRotate.z <= mBoss.mParameters [2].targetRotate.z) {
											mBoss.mParameters [2].nowRotate.z = mBoss.mParameters [2].targetRotate.z;
											mBoss.mParameters [2].animState = 2;
										}
									}
								} else if (mBoss.mParameters [2].animState == 2) {
								}
								if (mBoss.mParameters [6].animState == 1) {
									if (mBoss.mParameters [6].nowRotate.z >= mBoss.mParameters [6].targetRotate.z) {
										mBoss.mParameters [6].nowRotate.z -= mBoss.mParameters [6].rotateMoveSpeed.z;
										if (mBoss.mParameters [6].nowRotate.z <= mBoss.mParameters [6].targetRotate.z) {
											mBoss.mParameters [6].animState = 2;
										}
									}
								} else if (mBoss.mParameters [6].animState == 2) {
								}
								if (mBoss.mParameters [7].animState == 1) {
									if (mBoss.mParameters [7].nowRotate.z >= mBoss.mParameters [7].targetRotate.z) {
										mBoss.mParameters [7].nowRotate.z -= mBoss.mParameters [7].rotateMoveSpeed.z;
										if (mBoss.mParameters [7].nowRotate.z <= mBoss.mParameters [7].targetRotate.z) {
											mBoss.mParameters [7].animState = 2;
										}
									}
								} else if (mBoss.mParameters [7].animState == 2) {
								}
							} else if (mBoss.mAnimState == 7) {
								// Strike: the attack sound plays once, then fast moves over 10
								// calls using the turn truncated to a whole number. With plain
								// differences the neck goes 5 to 40 at 3.5, the head pivot -10 to
								// -11 at 0.1 and the jaw pivot -10 to 30 at 4 per call.
								mBoss.mAnimState = 8;
								for (int i = 0; i < 8; i++) {
									mBoss.mParameters [i].animState = 1;
								}
								AudioManager.SeOut (SeDataIndex.SE_BOSS_02_ROCKY_ATTACK);
								mBoss.mParameters [2].targetRotate.z = 40f;
								turnAngle = (float)((int)Boss.RotateDirectionValue (mBoss.mParameters [2].nowRotate.z, mBoss.mParameters [2].targetRotate.z));
								if (turnAngle < 0f) {
									turnAngle = -turnAngle;
								}
								if (turnAngle == 0f) {
									turnAngle = 1f;
								}
								mBoss.mParameters [2].rotateMoveSpeed.z = turnAngle / 10f;
								mBoss.mParameters [6].nowRotate.z = mBoss.mParameters [6].targetRotate.z;
								mBoss.mParameters [6].targetRotate.z = -11f;
								turnAngle = (float)((int)Boss.RotateDirectionValue (mBoss.mParameters [6].nowRotate.z, mBoss.mParameters [6].targetRotate.z));
								if (turnAngle < 0f) {
									turnAngle = -turnAngle;
								}
								if (turnAngle == 0f) {
									turnAngle = 1f;
								}
								mBoss.mParameters [6].rotateMoveSpeed.z = turnAngle / 10f;
								mBoss.mParameters [7].nowRotate.z = mBoss.mParameters [7].targetRotate.z;
								mBoss.mParameters [7].targetRotate.z = 30f;
								turnAngle = (float)((int)Boss.RotateDirectionValue (mBoss.mParameters [7].nowRotate.z, mBoss.mParameters [7].targetRotate.z));
								if (turnAngle < 0f) {
									turnAngle = -turnAngle;
								}
								if (turnAngle == 0f) {
									turnAngle = 1f;
								}
								mBoss.mParameters [7].rotateMoveSpeed.z = turnAngle / 10f;
							} else if (mBoss.mAnimState == 8) {
								// Neck and jaw pivot rise while the head pivot falls; none of them
								// is clamped, so state 9 snaps all three to their targets.
								if (mBoss.mParameters [1].animState == 1 && mBoss.mParameters [2].animState == 2 && mBoss.mParameters [6].animState == 2 && mBoss.mParameters [7].animState == 2) {
									mBoss.mAnimState = 9;
								}
								if (mBoss.mParameters [1].animState == 1) {
								}
								if (mBoss.mParameters [2].animState == 1) {
									if (mBoss.mParameters [2].nowRotate.z <= mBoss.mParameters [2].targetRotate.z) {
										mBoss.mParameters [2].nowRotate.z += mBoss.mParameters [2].rotateMoveSpeed.z;
										if (mBoss.mParameters [2].nowRotate.z >= mBoss.mParameters [2].targetRotate.z) {
											mBoss.mParameters [2].animState = 2;
										}
									}
								} else if (mBoss.mParameters [2].animState == 2) {
								}
								if (mBoss.mParameters [6].animState == 1) {
									if (mBoss.mParameters [6].nowRotate.z >= mBoss.mParameters [6].targetRotate.z) {
										mBoss.mParameters [6].nowRotate.z -= mBoss.mParameters [6].rotateMoveSpeed.z;
										if (mBoss.mParameters [6].nowRotate.z <= mBoss.mParameters [6].targetRotate.z) {
											mBoss.mParameters [6].animState = 2;
										}
									}
								} else if (mBoss.mParameters [6].animState == 2) {
								}
								if (mBoss.mParameters [7].animState == 1) {
									if (mBoss.mParameters [7].nowRotate.z <= mBoss.mParameters [7].targetRotate.z) {
										mBoss.mParameters [7].nowRotate.z += mBoss.mParameters [7].rotateMoveSpeed.z;
										if (mBoss.mParameters [7].nowRotate.z >= mBoss.mParameters [7].targetRotate.z) {
											mBoss.mParameters [7].animState = 2;
										}
									}
								} else if (mBoss.mParameters [7].animState == 2) {
								}
							} else if (mBoss.mAnimState == 9) {
								mBoss.mAnimState = 10;
								for (int i = 0; i < 8; i++) {
									mBoss.mParameters [i].animState = 1;
								}
								// After the snap the turn is zero, so the guard makes the neck
								// speed 1 / 60; the pivots ignore their computed turn and take a
								// fixed 0.5 as the sway amplitude for state 10.
								mBoss.mParameters [2].nowRotate.z = mBoss.mParameters [2].targetRotate.z;
								turnAngle = (float)((int)Boss.RotateDirectionValue (mBoss.mParameters [2].nowRotate.z, mBoss.mParameters [2].targetRotate.z));
								if (turnAngle < 0f) {
									turnAngle = -turnAngle;
								}
								if (turnAngle == 0f) {
									turnAngle = 1f;
								}
								mBoss.mParameters [2].rotateMoveSpeed.z = turnAngle / 60f;
								mBoss.mParameters [6].nowRotate.z = mBoss.mParameters [6].targetRotate.z;
								turnAngle = (float)((int)Boss.RotateDirectionValue (mBoss.mParameters [6].nowRotate.z, mBoss.mParameters [6].targetRotate.z));
								if (turnAngle < 0f) {
									turnAngle = -turnAngle;
								}
								if (turnAngle == 0f) {
									turnAngle = 1f;
								}
								mBoss.mParameters [6].rotateMoveSpeed.z = 0.5f;
								mBoss.mParameters [7].nowRotate.z = mBoss.mParameters [7].targetRotate.z;
								turnAngle = (float)((int)Boss.RotateDirectionValue (mBoss.mParameters [7].nowRotate.z, mBoss.mParameters [7].targetRotate.z));
								if (turnAngle < 0f) {
									turnAngle = -turnAngle;
								}
								if (turnAngle == 0f) {
									turnAngle = 1f;
								}
								mBoss.mParameters [7].rotateMoveSpeed.z = 0.5f;
							} else if (mBoss.mAnimState == 10) {
								// Volley: while shots remain, count the interval down and fire
								// when it reaches zero; the wait is mAttackInterval between shots
								// and 80 after the last. With two shots, interval 40 and the
								// counter at 0, the first shot fires on the first call, the second
								// 40 calls later, and idle resumes 80 calls after that.
								if (mBoss.mAttackNumCount > 0) {
									if (mBoss.mAttackIntervalCount > 0) {
										mBoss.mAttackIntervalCount--;
									}
									if (mBoss.mAttackIntervalCount <= 0) {
										mBoss.mAttackNumCount--;
										if (mBoss.mAttackNumCount > 0) {
											mBoss.mAttackIntervalCount = mBoss.mAttackInterval;
										} else if (mBoss.mAttackNumCount <= 0) {
											mBoss.mAttackIntervalCount = 80;
										}
										// Each shot hands the type chosen by ResetAttackTypeParam
										// and the pair -1200, 0 to MakeMechanics.
										int[] addParams = new int[]{-1200, 0
										};
										mBoss.MakeMechanics (mBoss.mAttackType, addParams);
									}
								} else if (mBoss.mAttackNumCount <= 0) {
									if (mBoss.mAttackIntervalCount > 0) {
										mBoss.mAttackIntervalCount--;
									}
									// Back to idle. The interval counter is preloaded with
									// mAttackInterval, so the first shot of the next volley waits
									// that long unless it is reset, and the parameters[3] flags go
									// to 0 so DrawUpdate shows the normal sprites again.
									if (mBoss.mAttackIntervalCount <= 0) {
										mBoss.mAnimNo = 4;
										mBoss.mAnimState = 1;
										mBoss.mAttackIntervalCount = mBoss.mAttackInterval;
										mBoss.mParameters [1].parameters [3] = 0;
										mBoss.mParameters [2].parameters [3] = 0;
										mBoss.mParameters [6].parameters [3] = 0;
										mBoss.mParameters [7].parameters [3] = 0;
									}
								}
								if (mBoss.mParameters [1].animState == 1) {
								}
								// While firing the neck sways slowly (phase +2 per call, amplitude
								// 1 / 60); the pivots step their phase by 45, an eight-call cycle
								// of amplitude 0.5, pivot 6 backwards and pivot 7 forwards.
								if (mBoss.mParameters [2].animState == 1) {
									mBoss.mParameters [2].workRotate.z += 2f;
									mBoss.mParameters [2].workRotate.z %= 360f;
									mBoss.mParameters [2].nowRotate.z += Boss.CosDeg (mBoss.mParameters [2].workRotate.z) * mBoss.mParameters [2].rotateMoveSpeed.z;
								}
								if (mBoss.mParameters [6].animState == 1) {
									mBoss.mParameters [6].workRotate.z -= 45f;
									if (mBoss.mParameters [6].workRotate.z < 0f) {
										mBoss.mParameters [6].workRotate.z += 360f;
									}
									mBoss.mParameters [6].nowRotate.z += Boss.CosDeg (mBoss.mParameters [6].workRotate.z) * mBoss.mParameters [6].rotateMoveSpeed.z;
								}
								if (mBoss.mParameters [7].animState == 1) {
									mBoss.mParameters [7].workRotate.z += 45f;
									if (mBoss.mParameters [7].workRotate.z >= 360f) {
										mBoss.mParameters [7].workRotate.z -= 360f;
									}
									mBoss.mParameters [7].nowRotate.z += Boss.CosDeg (mBoss.mParameters [7].workRotate.z) * mBoss.mParameters [7].rotateMoveSpeed.z;
								}
							}
						} else if (animNo == 6) {
							// Recoil, started by HitAttack: the neck aims at 5 and both pivots at
							// 30, over 10 calls, using the signed turn truncated toward zero.
							if (mBoss.mAnimState == 1) {
								mBoss.mAnimState = 2;
								for (int i = 0; i < 8; i++) {
									mBoss.mParameters [i].animState = 1;
								}
								mBoss.mParameters [2].targetRotate.z = 5f;
								turnAngle = (float)((int)Boss.RotateDirectionValue (mBoss.mParameters [2].nowRotate.z, mBoss.mParameters [2].targetRotate.z));
								mBoss.mParameters [2].rotateMoveSpeed.z = turnAngle / 10f;
								mBoss.mParameters [6].targetRotate.z = 30f;
								turnAngle = (float)((int)Boss.RotateDirectionValue (mBoss.mParameters [6].nowRotate.z, mBoss.mParameters [6].targetRotate.z));
								mBoss.mParameters [6].rotateMoveSpeed.z = turnAngle / 10f;
								mBoss.mParameters [7].targetRotate.z = 30f;
								turnAngle = (float)((int)Boss.RotateDirectionValue (mBoss.mParameters [7].nowRotate.z, mBoss.mParameters [7].targetRotate.z));
								mBoss.mParameters [7].rotateMoveSpeed.z = turnAngle / 10f;
							} else if (mBoss.mAnimState == 2) {
								// When all three have finished both of their moves the boss
								// returns to idle, and parameters[3] = 1 on parts 2, 6 and 7 makes
								// DrawUpdate show the damaged neck, head and jaw; part 1 gets the
								// flag too.
								if (mBoss.mParameters [2].animState == 4 && mBoss.mParameters [6].animState == 4 && mBoss.mParameters [7].animState == 4) {
									mBoss.mAnimNo = 4;
									mBoss.mAnimState = 1;
									mBoss.mParameters [1].parameters [3] = 1;
									mBoss.mParameters [2].parameters [3] = 1;
									mBoss.mParameters [6].parameters [3] = 1;
									mBoss.mParameters [7].parameters [3] = 1;
								}
								if (mBoss.mParameters [2].animState == 1) {
									// % keeps the sign, so the neck angle stays between -360 and
									// 360; the pivots below are wrapped into 0 to 360 instead.
									mBoss.mParameters [2].nowRotate.z += mBoss.mParameters [2].rotateMoveSpeed.z;
									mBoss.mParameters [2].nowRotate.z %= 360f;
									turnAngle = (float)((int)Boss.RotateDirectionValue (mBoss.mParameters [2].nowRotate.z, mBoss.mParameters [2].targetRotate.z));
									// Arrival test: the move ends once the remaining turn is zero
									// or has the opposite sign to the speed, which also catches an
									// overshoot. Because the turn is truncated, anything under one
									// degree counts as zero, e.g. 0.7 ends the move and the angle
									// snaps to the target.
									if ((mBoss.mParameters [2].rotateMoveSpeed.z < 0f && turnAngle >= 0f) || (mBoss.mParameters [2].rotateMoveSpeed.z >= 0f && turnAngle <= 0f)) {
										mBoss.mParameters [2].nowRotate.z = mBoss.mParameters [2].targetRotate.z;
										mBoss.mParameters [2].animState = 2;
									}
								} else if (mBoss.mParameters [2].animState == 2) {
									// Sub-step 2 adds a follow-through: the neck target drops by 3
									// and each pivot target rises by 5, covered over 60 calls,
									// then sub-step 3 repeats the move and arrival test.
									mBoss.mParameters [2].animState = 3;
									mBoss.mParameters [2].targetRotate.z -= 3f;
									turnAngle = (float)((int)Boss.RotateDirectionValue (mBoss.mParameters [2].nowRotate.z, mBoss.mParameters [2].targetRotate.z));
									mBoss.mParameters [2].rotateMoveSpeed.z = turnAngle / 60f;
								} else if (mBoss.mParameters [2].animState == 3) {
									mBoss.mParameters [2].nowRotate.z += mBoss.mParameters [2].rotateMoveSpeed.z;
									mBoss.mParameters [2].nowRotate.z %= 360f;
									turnAngle = (float)((int)Boss.RotateDirectionValue (mBoss.mParameters [2].nowRotate.z, mBoss.mParameters [2].targetRotate.z));
									if ((mBoss.mParameters [2].rotateMoveSpeed.z < 0f && turnAngle >= 0f) || (mBoss.mParameters [2].rotateMoveSpeed.z >= 0f && turnAngle <= 0f)) {
										mBoss.mParameters [2].nowRotate.z = mBoss.mParameters [2].targetRotate.z;
										mBoss.mParameters [2].animState = 4;
									}
								}
								if (mBoss.mParameters [6].animState == 1) {
									mBoss.mParameters [6].nowRotate.z += mBoss.mParameters [6].rotateMoveSpeed.z;
									if (mBoss.mParameters [6].nowRotate.z > 360f) {
										mBoss.mParameters [6].nowRotate.z -= 360f;
									}
									if (mBoss.mParameters [6].nowRotate.z < 0f) {
										mBoss.mParameters [6].nowRotate.z += 360f;
									}
									turnAngle = (float)((int)Boss.RotateDirectionValue (mBoss.mParameters [6].nowRotate.z, mBoss.mParameters [6].targetRotate.z));
									if ((mBoss.mParameters [6].rotateMoveSpeed.z < 0f && turnAngle >= 0f) || (mBoss.mParameters [6].rotateMoveSpeed.z >= 0f && turnAngle <= 0f)) {
										mBoss.mParameters [6].nowRotate.z = mBoss.mParameters [6].targetRotate.z;
										mBoss.mParameters [6].animState = 2;
									}
								} else if (mBoss.mParameters [6].animState == 2) {
									mBoss.mParameters [6].animState = 3;
									mBoss.mParameters [6].targetRotate.z += 5f;
									turnAngle = (float)((int)Boss.RotateDirectionValue (mBoss.mParameters [6].nowRotate.z, mBoss.mParameters [6].targetRotate.z));
									mBoss.mParameters [6].rotateMoveSpeed.z = turnAngle / 60f;
								} else if (mBoss.mParameters [6].animState == 3) {
									mBoss.mParameters [6].nowRotate.z += mBoss.mParameters [6].rotateMoveSpeed.z;
									if (mBoss.mParameters [6].nowRotate.z > 360f) {
										mBoss.mParameters [6].nowRotate.z -= 360f;
									}
									if (mBoss.mParameters [6].nowRotate.z < 0f) {
										mBoss.mParameters [6].nowRotate.z += 360f;
									}
									turnAngle = (float)((int)Boss.RotateDirectionValue (mBoss.mParameters [6].nowRotate.z, mBoss.mParameters [6].targetRotate.z));
									if ((mBoss.mParameters [6].rotateMoveSpeed.z < 0f && turnAngle >= 0f) || (mBoss.mParameters [6].rotateMoveSpeed.z >= 0f && turnAngle <= 0f)) {
										mBoss.mParameters [6].nowRotate.z = mBoss.mParameters [6].targetRotate.z;
										mBoss.mParameters [6].animState = 4;
									}
								}
								if (mBoss.mParameters [7].animState == 1) {
									mBoss.mParameters [7].nowRotate.z += mBoss.mParameters [7].rotateMoveSpeed.z;
									if (mBoss.mParameters [7].nowRotate.z > 360f) {
										mBoss.mParameters [7].nowRotate.z -= 360f;
									}
									if (mBoss.mParameters [7].nowRotate.z < 0f) {
										mBoss.mParameters [7].nowRotate.z += 360f;
									}
									// The jaw pivot's first move uses the untruncated turn, so it
									// continues until the turn reaches or crosses zero rather than
									// stopping within a degree.
									turnAngle = Boss.RotateDirectionValue (mBoss.mParameters [7].nowRotate.z, mBoss.mParameters [7].targetRotate.z);
									if ((mBoss.mParameters [7].rotateMoveSpeed.z < 0f && turnAngle >= 0f) || (mBoss.mParameters [7].rotateMoveSpeed.z >= 0f && turnAngle <= 0f)) {
										mBoss.mParameters [7].nowRotate.z = mBoss.mParameters [7].targetRotate.z;
										mBoss.mParameters [7].animState = 2;
									}
								} else if (mBoss.mParameters [7].animState == 2) {
									mBoss.mParameters [7].animState = 3;
									mBoss.mParameters [7].targetRotate.z += 5f;
									turnAngle = (float)((int)Boss.RotateDirectionValue (mBoss.mParameters [7].nowRotate.z, mBoss.mParameters [7].targetRotate.z));
									mBoss.mParameters [7].rotateMoveSpeed.z = turnAngle / 60f;
								} else if (mBoss.mParameters [7].animState == 3) {
									mBoss.mParameters [7].nowRotate.z += mBoss.mParameters [7].rotateMoveSpeed.z;
									if (mBoss.mParameters [7].nowRotate.z > 360f) {
										mBoss.mParameters [7].nowRotate.z -= 360f;
									}
									if (mBoss.mParameters [7].nowRotate.z < 0f) {
										mBoss.mParameters [7].nowRotate.z += 360f;
									}
									turnAngle = (float)((int)Boss.RotateDirectionValue (mBoss.mParameters [7].nowRotate.z, mBoss.mParameters [7].targetRotate.z));
									if ((mBoss.mParameters [7].rotateMoveSpeed.z < 0f && turnAngle >= 0f) || (mBoss.mParameters [7].rotateMoveSpeed.z >= 0f && turnAngle <= 0f)) {
										mBoss.mParameters [7].nowRotate.z = mBoss.mParameters [7].targetRotate.z;
										mBoss.mParameters [7].animState = 4;
									}
								}
							}
						}
					} else if (mBoss.mEndDirectionWaitTime > 0) {
						mBoss.mEndDirectionWaitTime--;
					}
				} else if (mBoss.mAnimState == 1) {
					mBoss.mAnimState = 2;
					for (int i = 0; i < 8; i++) {
						if (i != 5) {
							mBoss.mParameters [i].animState = 1;
						}
					}
					mBoss.mParameters [2].targetRotate.z = 5f;
					turnAngle = Boss.RotateDirectionValue (mBoss.mParameters [2].nowRotate.z, mBoss.mParameters [2].targetRotate.z);
					mBoss.mParameters [2].rotateMoveSpeed.z = turnAngle / 10f;
					mBoss.mParameters [6].targetRotate.z = 30f;
					turnAngle = Boss.RotateDirectionValue (mBoss.mParameters [6].nowRotate.z, mBoss.mParameters [6].targetRotate.z);
					mBoss.mParameters [6].rotateMoveSpeed.z = turnAngle / 10f;
					mBoss.mParameters [7].targetRotate.z = 30f;
					turnAngle = Boss.RotateDirectionValue (mBoss.mParameters [7].nowRotate.z, mBoss.mParameters [7].targetRotate.z);
					mBoss.mParameters [7].rotateMoveSpeed.z = turnAngle / 10f;
				} else if (mBoss.mAnimState == 2) {
					// Same arrival test as the recoil; state 3 starts one call after the neck and
					// both pivots reach sub-step 2.
					if (mBoss.mParameters [2].animState == 2 && mBoss.mParameters [6].animState == 2 && mBoss.mParameters [7].animState == 2) {
						mBoss.mAnimState = 3;
					}
					if (mBoss.mParameters [1].animState == 1) {
					}
					if (mBoss.mParameters [2].animState == 1) {
						mBoss.mParameters [2].nowRotate.z += mBoss.mParameters [2].rotateMoveSpeed.z;
						if (mBoss.mParameters [2].nowRotate.z > 360f) {
							mBoss.mParameters [2].nowRotate.z -= 360f;
						}
						if (mBoss.mParameters [2].nowRotate.z < 0f) {
							mBoss.mParameters [2].nowRotate.z += 360f;
						}
						turnAngle = Boss.RotateDirectionValue (mBoss.mParameters [2].nowRotate.z, mBoss.mParameters [2].targetRotate.z);
						if ((mBoss.mParameters [2].rotateMoveSpeed.z < 0f && turnAngle >= 0f) || (mBoss.mParameters [2].rotateMoveSpeed.z >= 0f && turnAngle <= 0f)) {
							mBoss.mParameters [2].nowRotate.z = mBoss.mParameters [2].targetRotate.z;
							mBoss.mParameters [2].animState = 2;
						}
					} else if (mBoss.mParameters [2].animState == 2) {
					}
					if (mBoss.mParameters [6].animState == 1) {
						mBoss.mParameters [6].nowRotate.z += mBoss.mParameters [6].rotateMoveSpeed.z;
						if (mBoss.mParameters [6].nowRotate.z > 360f) {
							mBoss.mParameters [6].nowRotate.z -= 360f;
						}
						if (mBoss.mParameters [6].nowRotate.z < 0f) {
							mBoss.mParameters [6].nowRotate.z += 360f;
						}
						turnAngle = Boss.RotateDirectionValue (mBoss.mParameters [6].nowRotate.z, mBoss.mParameters [6].targetRotate.z);
						if ((mBoss.mParameters [6].rotateMoveSpeed.z < 0f && turnAngle >= 0f) || (mBoss.mParameters [6].rotateMoveSpeed.z >= 0f && turnAngle <= 0f)) {
							mBoss.mParameters [6].nowRotate.z = mBoss.mParameters [6].targetRotate.z;
							mBoss.mParameters [6].animState = 2;
						}
					} else if (mBoss.mParameters [6].animState == 2) {
					}
					if (mBoss.mParameters [7].animState == 1) {
						mBoss.mParameters [7].nowRotate.z += mBoss.mParameters [7].rotateMoveSpeed.z;
						if (mBoss.mParameters [7].nowRotate.z > 360f) {
							mBoss.mParameters [7].nowRotate.z -= 360f;
						}
						if (mBoss.mParameters [7].nowRotate.z < 0f) {
							mBoss.mParameters [7].nowRotate.z += 360f;
						}
						turnAngle = Boss.RotateDirectionValue (mBoss.mParameters [7].nowRotate.z, mBoss.mParameters [7].targetRotate.z);
						if ((mBoss.mParameters [7].rotateMoveSpeed.z < 0f && turnAngle >= 0f) || (mBoss.mParameters [7].rotateMoveSpeed.z >= 0f && turnAngle <= 0f)) {
							mBoss.mParameters [7].nowRotate.z = mBoss.mParameters [7].targetRotate.z;
							mBoss.mParameters [7].animState = 2;
						}
					} else if (mBoss.mParameters [7].animState == 2) {
					}
				} else if (mBoss.mAnimState == 3) {
					// Clears parameters[0] on every part but 5 so it can serve as the fallen flag
					// in state 4.
					mBoss.mAnimState = 4;
					for (int i = 0; i < 8; i++) {
						if (i != 5) {
							mBoss.mParameters [i].parameters [0] = 0;
						}
					}
				} else if (mBoss.mAnimState == 4) {
					// Parts drop 30 units per call, each starting only after the next in the chain
					// has flagged itself below -1500: pivot 7 first, then pivot 6, then the neck,
					// then the body, whose drop ends in AnimNo 3. Head and jaw fall with their
					// pivots. From the SetUpParams offsets pivot 7 (y -290) needs 41 calls, pivot
					// 6 (y -240) 43, neck and body (y -100) 47 each.
					if (mBoss.mParameters [1].parameters [0] == 0 && mBoss.mParameters [2].parameters [0] == 1) {
						mBoss.mParameters [1].nowPos.y -= 30f;
						if (mBoss.mParameters [1].nowPos.y < -1500f) {
							mBoss.mAnimNo = 3;
							mBoss.mAnimState = 1;
						}
					}
					if (mBoss.mParameters [2].parameters [0] == 0 && mBoss.mParameters [6].parameters [0] == 1) {
						mBoss.mParameters [2].nowPos.y -= 30f;
						if (mBoss.mParameters [2].nowPos.y < -1500f) {
							mBoss.mParameters [2].parameters [0] = 1;
						}
					}
					if (mBoss.mParameters [6].parameters [0] == 0 && mBoss.mParameters [7].parameters [0] == 1) {
						mBoss.mParameters [6].nowPos.y -= 30f;
						if (mBoss.mParameters [6].nowPos.y < -1500f) {
							mBoss.mParameters [6].parameters [0] = 1;
						}
					}
					if (mBoss.mParameters [7].parameters [0] == 0) {
						mBoss.mParameters [7].nowPos.y -= 30f;
						if (mBoss.mParameters [7].nowPos.y < -1500f) {
							mBoss.mParameters [7].parameters [0] = 1;
						}
					}
				}
			} else {
				// Entrance: the overall offset shrinks by 0.005 per call from the 701 set in
				// SetUpParams to 700, about 200 calls, then is clamped to exactly 700.
				if (mBoss.mAnimState == 1) {
					mBoss.mAllBasePositionDistance.x -= 0.005f;
					if (mBoss.mAllBasePositionDistance.x <= 700f) {
						mBoss.mAnimState = 2;
						mBoss.mAllBasePositionDistance.x = 700f;
					}
				} else if (mBoss.mAnimState == 2) {
					if (mBoss.mParameters [1].animState == 1) {
					}
					// The neck runs a chain of sub-steps: down to 8 over 60 calls, down to 5 over
					// 60, up to 40 over 10, then a sway. From its starting 20, with plain
					// differences, that is 0.2, then 0.05, then 3.5 per call.
					if (mBoss.mParameters [2].animState == 1) {
						mBoss.mParameters [2].animState = 2;
						mBoss.mParameters [2].targetRotate.z = 8f;
						turnAngle = Boss.RotateDirectionValue (mBoss.mParameters [2].nowRotate.z, mBoss.mParameters [2].targetRotate.z);
						if (turnAngle < 0f) {
							turnAngle = -turnAngle;
						}
						if (turnAngle == 0f) {
							turnAngle = 1f;
						}
						mBoss.mParameters [2].rotateMoveSpeed.z = turnAngle / 60f;
					} else if (mBoss.mParameters [2].animState == 2) {
						// Each move has a fixed direction and is clamped to its target on arrival
						// before the next target is set.
						if (mBoss.mParameters [2].nowRotate.z >= mBoss.mParameters [2].targetRotate.z) {
							mBoss.mParameters [2].nowRotate.z -= mBoss.mParameters [2].rotateMoveSpeed.z;
							if (mBoss.mParameters [2].nowRotate.z <= mBoss.mParameters [2].targetRotate.z) {
								mBoss.mParameters [2].nowRotate.z = mBoss.mParameters [2].targetRotate.z;
								mBoss.mParameters [2].animState = 3;
								mBoss.mParameters [2].targetRotate.z = 5f;
								turnAngle = Boss.RotateDirectionValue (mBoss.mParameters [2].nowRotate.z, mBoss.mParameters [2].targetRotate.z);
								if (turnAngle < 0f) {
									turnAngle = -turnAngle;
								}
								if (turnAngle == 0f) {
									turnAngle = 1f;
								}
								mBoss.mParameters [2].rotateMoveSpeed.z = turnAngle / 60f;
							}
						}
					} else if (mBoss.mParameters [2].animState == 3) {
						if (mBoss.mParameters [2].nowRotate.z >= mBoss.mParameters [2].targetRotate.z) {
							mBoss.mParameters [2].nowRotate.z -= mBoss.mParameters [2].rotateMoveSpeed.z;
							if (mBoss.mParameters [2].nowRotate.z <= mBoss.mParameters [2].targetRotate.z) {
								mBoss.mParameters [2].nowRotate.z = mBoss.mParameters [2].targetRotate.z;
								mBoss.mParameters [2].animState = 4;
								mBoss.mParameters [2].targetRotate.z = 40f;
								turnAngle = Boss.RotateDirectionValue (mBoss.mParameters [2].nowRotate.z, mBoss.mParameters [2].targetRotate.z);
								if (turnAngle < 0f) {
									turnAngle = -turnAngle;
								}
								if (turnAngle == 0f) {
									turnAngle = 1f;
								}
								mBoss.mParameters [2].rotateMoveSpeed.z = turnAngle / 10f;
							}
						}
					} else if (mBoss.mParameters [2].animState == 4) {
						if (mBoss.mParameters [2].nowRotate.z <= mBoss.mParameters [2].targetRotate.z) {
							mBoss.mParameters [2].nowRotate.z += mBoss.mParameters [2].rotateMoveSpeed.z;
							if (mBoss.mParameters [2].nowRotate.z >= mBoss.mParameters [2].targetRotate.z) {
								mBoss.mParameters [2].animState = 5;
								mBoss.mParameters [2].nowRotate.z = mBoss.mParameters [2].targetRotate.z;
								turnAngle = Boss.RotateDirectionValue (mBoss.mParameters [2].nowRotate.z, mBoss.mParameters [2].targetRotate.z);
								if (turnAngle < 0f) {
									turnAngle = -turnAngle;
								}
								if (turnAngle == 0f) {
									turnAngle = 1f;
								}
								mBoss.mParameters [2].rotateMoveSpeed.z = turnAngle / 60f;
							}
						}
					} else if (mBoss.mParameters [2].animState == 5) {
						// The sway phase starts at 0 and grows 2 per call; on the 180th call it
						// reaches 360, wraps, and the entrance hands over to the idle sway (AnimNo
						// 4).
						mBoss.mParameters [2].workRotate.z += 2f;
						if (mBoss.mParameters [2].workRotate.z >= 360f) {
							mBoss.mParameters [2].workRotate.z -= 360f;
							mBoss.mAnimNo = 4;
							mBoss.mAnimState = 1;
						}
						mBoss.mParameters [2].nowRotate.z += Boss.CosDeg (mBoss.mParameters [2].workRotate.z) * mBoss.mParameters [2].rotateMoveSpeed.z;
					}
					// Head pivot: up to 0 over 60 calls, down to -10, down to -11, then a
					// 45-per-call phase jitter of amplitude 0.5. The speeds of its second and
					// third moves are computed from the neck's turn in mParameters[2].
					if (mBoss.mParameters [6].animState == 1) {
						mBoss.mParameters [6].animState = 2;
						mBoss.mParameters [6].targetRotate.z = 0f;
						turnAngle = Boss.RotateDirectionValue (mBoss.mParameters [6].nowRotate.z, mBoss.mParameters [6].targetRotate.z);
						if (turnAngle < 0f) {
							turnAngle = -turnAngle;
						}
						if (turnAngle == 0f) {
							turnAngle = 1f;
						}
						mBoss.mParameters [6].rotateMoveSpeed.z = turnAngle / 60f;
					} else if (mBoss.mParameters [6].animState == 2) {
						if (mBoss.mParameters [6].nowRotate.z <= mBoss.mParameters [6].targetRotate.z) {
							mBoss.mParameters [6].nowRotate.z += mBoss.mParameters [6].rotateMoveSpeed.z;
							if (mBoss.mParameters [6].nowRotate.z >= mBoss.mParameters [6].targetRotate.z) {
								mBoss.mParameters [6].animState = 3;
								mBoss.mParameters [6].nowRotate.z = mBoss.mParameters [6].targetRotate.z;
								mBoss.mParameters [6].targetRotate.z = -10f;
								turnAngle = Boss.RotateDirectionValue (mBoss.mParameters [2].nowRotate.z, mBoss.mParameters [2].targetRotate.z);
								if (turnAngle < 0f) {
									turnAngle = -turnAngle;
								}
								if (turnAngle == 0f) {
									turnAngle = 1f;
								}
								mBoss.mParameters [6].rotateMoveSpeed.z = turnAngle / 60f;
							}
						}
					} else if (mBoss.mParameters [6].animState == 3) {
						if (mBoss.mParameters [6].nowRotate.z >= mBoss.mParameters [6].targetRotate.z) {
							mBoss.mParameters [6].nowRotate.z -= mBoss.mParameters [6].rotateMoveSpeed.z;
							if (mBoss.mParameters [6].nowRotate.z <= mBoss.mParameters [6].targetRotate.z) {
								mBoss.mParameters [6].animState = 4;
								mBoss.mParameters [6].nowRotate.z = mBoss.mParameters [6].targetRotate.z;
								mBoss.mParameters [6].targetRotate.z = -11f;
								turnAngle = Boss.RotateDirectionValue (mBoss.mParameters [2].nowRotate.z, mBoss.mParameters [2].targetRotate.z);
								if (turnAngle < 0f) {
									turnAngle = -turnAngle;
								}
								if (turnAngle == 0f) {
									turnAngle = 1f;
								}
								mBoss.mParameters [6].rotateMoveSpeed.z = turnAngle / 10f;
							}
						}
					} else if (mBoss.mParameters [6].animState == 4) {
						if (mBoss.mParameters [6].nowRotate.z >= mBoss.mParameters [6].targetRotate.z) {
							mBoss.mParameters [6].nowRotate.z -= mBoss.mParameters [6].rotateMoveSpeed.z;
							if (mBoss.mParameters [6].nowRotate.z <= mBoss.mParameters [6].targetRotate.z) {
								mBoss.mParameters [6].animState = 5;
								mBoss.mParameters [6].nowRotate.z = mBoss.mParameters [6].targetRotate.z;
								turnAngle = Boss.RotateDirectionValue (mBoss.mParameters [2].nowRotate.z, mBoss.mParameters [2].targetRotate.z);
								if (turnAngle < 0f) {
									turnAngle = -turnAngle;
								}
								if (turnAngle == 0f) {
									turnAngle = 1f;
								}
								mBoss.mParameters [6].rotateMoveSpeed.z = 0.5f;
							}
						}
					} else if (mBoss.mParameters [6].animState == 5) {
						mBoss.mParameters [6].workRotate.z -= 45f;
						if (mBoss.mParameters [6].workRotate.z < 0f) {
							mBoss.mParameters [6].workRotate.z += 360f;
						}
						mBoss.mParameters [6].nowRotate.z += Boss.CosDeg (mBoss.mParameters [6].workRotate.z) * mBoss.mParameters [6].rotateMoveSpeed.z;
					}
					// Jaw pivot: down to 0 over 60 calls, down to -10, then fast up to 30 over 10
					// calls, then the same jitter as pivot 6 with its phase running the other way.
					if (mBoss.mParameters [7].animState == 1) {
						mBoss.mParameters [7].animState = 2;
						mBoss.mParameters [7].targetRotate.z = 0f;
						turnAngle = Boss.RotateDirectionValue (mBoss.mParameters [7].nowRotate.z, mBoss.mParameters [7].targetRotate.z);
						if (turnAngle < 0f) {
							turnAngle = -turnAngle;
						}
						if (turnAngle == 0f) {
							turnAngle = 1f;
						}
						mBoss.mParameters [7].rotateMoveSpeed.z = turnAngle / 60f;
					} else if (mBoss.mParameters [7].animState == 2) {
						if (mBoss.mParameters [7].nowRotate.z >= mBoss.mParameters [7].targetRotate.z) {
							mBoss.mParameters [7].nowRotate.z -= mBoss.mParameters [7].rotateMoveSpeed.z;
							if (mBoss.mParameters [7].nowRotate.z <= mBoss.mParameters [7].targetRotate.z) {
								mBoss.mParameters [7].animState = 3;
								mBoss.mParameters [7].nowRotate.z = mBoss.mParameters [7].targetRotate.z;
								mBoss.mParameters [7].targetRotate.z = -10f;
								turnAngle = Boss.RotateDirectionValue (mBoss.mParameters [7].nowRotate.z, mBoss.mParameters [7].targetRotate.z);
								if (turnAngle < 0f) {
									turnAngle = -turnAngle;
								}
								if (turnAngle == 0f) {
									turnAngle = 1f;
								}
								mBoss.mParameters [7].rotateMoveSpeed.z = turnAngle / 60f;
							}
						}
					} else if (mBoss.mParameters [7].animState == 3) {
						if (mBoss.mParameters [7].nowRotate.z >= mBoss.mParameters [7].targetRotate.z) {
							mBoss.mParameters [7].nowRotate.z -= mBoss.mParameters [7].rotateMoveSpeed.z;
							if (mBoss.mParameters [7].nowRotate.z <= mBoss.mParameters [7].targetRotate.z) {
								// The attack sound plays as the jaw pivot reaches -10, just before
								// its fast swing to 30.
								AudioManager.SeOut (SeDataIndex.SE_BOSS_02_ROCKY_ATTACK);
								mBoss.mParameters [7].animState = 4;
								mBoss.mParameters [7].nowRotate.z = mBoss.mParameters [7].targetRotate.z;
								mBoss.mParameters [7].targetRotate.z = 30f;
								turnAngle = Boss.RotateDirectionValue (mBoss.mParameters [7].nowRotate.z, mBoss.mParameters [7].targetRotate.z);
								if (turnAngle < 0f) {
									turnAngle = -turnAngle;
								}
								if (turnAngle == 0f) {
									turnAngle = 1f;
								}
								mBoss.mParameters [7].rotateMoveSpeed.z = turnAngle / 10f;
							}
						}
					} else if (mBoss.mParameters [7].animState == 4) {
						if (mBoss.mParameters [7].nowRotate.z <= mBoss.mParameters [7].targetRotate.z) {
							mBoss.mParameters [7].nowRotate.z += mBoss.mParameters [7].rotateMoveSpeed.z;
							if (mBoss.mParameters [7].nowRotate.z >= mBoss.mParameters [7].targetRotate.z) {
								mBoss.mParameters [7].animState = 5;
								mBoss.mParameters [7].nowRotate.z = mBoss.mParameters [7].targetRotate.z;
								turnAngle = Boss.RotateDirectionValue (mBoss.mParameters [2].nowRotate.z, mBoss.mParameters [2].targetRotate.z);
								if (turnAngle < 0f) {
									turnAngle = -turnAngle;
								}
								if (turnAngle == 0f) {
									turnAngle = 1f;
								}
								mBoss.mParameters [7].rotateMoveSpeed.z = 0.5f;
							}
						}
					} else if (mBoss.mParameters [7].animState == 5) {
						mBoss.mParameters [7].workRotate.z += 45f;
						if (mBoss.mParameters [7].workRotate.z >= 360f) {
							mBoss.mParameters [7].workRotate.z -= 360f;
						}
						mBoss.mParameters [7].nowRotate.z += Boss.CosDeg (mBoss.mParameters [7].workRotate.z) * mBoss.mParameters [7].rotateMoveSpeed.z;
					}
				}
			}
		}
	}

	/// <summary>
	/// Advances the flash of parts 1 to 4. parameters[1] counts flashes left and parameters[2] is a
	/// phase in degrees that DrawUpdate passes to CosDeg for the green and blue channels.
	/// </summary>
	public static void RedFlashingROCKY (Boss mBoss)
	{
		if (mBoss.mParameters [1].parameters [1] > 0) {
			// The phase climbs 10 per call and jumps from 90 to 270, skipping the span where a
			// cosine is negative. From 0 one flash runs 10 to 80, 270 to 350, then 360 wraps to 0
			// and the count drops: 18 calls per flash.
			mBoss.mParameters [1].parameters [2] += 10;
			if (mBoss.mParameters [1].parameters [2] >= 90 && mBoss.mParameters [1].parameters [2] <= 180) {
				mBoss.mParameters [1].parameters [2] += 180;
			}
			if (mBoss.mParameters [1].parameters [2] >= 360) {
				mBoss.mParameters [1].parameters [2] -= 360;
				mBoss.mParameters [1].parameters [1]--;
			}
		}
		if (mBoss.mParameters [2].parameters [1] > 0) {
			mBoss.mParameters [2].parameters [2] += 10;
			if (mBoss.mParameters [2].parameters [2] >= 90 && mBoss.mParameters [2].parameters [2] <= 180) {
				mBoss.mParameters [2].parameters [2] += 180;
			}
			if (mBoss.mParameters [2].parameters [2] >= 360) {
				mBoss.mParameters [2].parameters [2] -= 360;
				mBoss.mParameters [2].parameters [1]--;
			}
		}
		// Head and jaw flash by the same rule; HitAttack starts all four parts together through
		// StartRedFlashing.
		if (mBoss.mParameters [3].parameters [1] > 0) {
			mBoss.mParameters [3].parameters [2] += 10;
			if (mBoss.mParameters [3].parameters [2] >= 90 && mBoss.mParameters [3].parameters [2] <= 180) {
				mBoss.mParameters [3].parameters [2] += 180;
			}
			if (mBoss.mParameters [3].parameters [2] >= 360) {
				mBoss.mParameters [3].parameters [2] -= 360;
				mBoss.mParameters [3].parameters [1]--;
			}
		}
		if (mBoss.mParameters [4].parameters [1] > 0) {
			mBoss.mParameters [4].parameters [2] += 10;
			if (mBoss.mParameters [4].parameters [2] >= 90 && mBoss.mParameters [4].parameters [2] <= 180) {
				mBoss.mParameters [4].parameters [2] += 180;
			}
			if (mBoss.mParameters [4].parameters [2] >= 360) {
				mBoss.mParameters [4].parameters [2] -= 360;
				mBoss.mParameters [4].parameters [1]--;
			}
		}
	}

	/// <summary>
	/// Hit test for the attack part. It runs only while the attack part's parameters[0] is 1 and
	/// scores only while its parameters[1] is 1; a hit sets parameters[1] to 2, so one attack hits
	/// at most once.
	/// </summary>
	public static void HitAttack (Boss mBoss, StageData stagedata)
	{
		if (mBoss.mParameters [5].parameters [0] == 1) {
			// The attack point is part 5's base plus nowPos, the same sum DrawUpdate uses to place
			// it; the target point is 200 right of pivot 6's base.
			float dx = mBoss.mBasePosition [5].x + mBoss.mParameters [5].nowPos.x;
			float dy = mBoss.mBasePosition [5].y + mBoss.mParameters [5].nowPos.y;
			dx -= mBoss.mBasePosition [6].x + 200f;
			dy -= mBoss.mBasePosition [6].y;
			// 9E+04 is 300 squared, so a hit means the points are under 300 units apart: dx 180,
			// dy 200 gives 32400 + 40000 = 72400, a hit.
			if (mBoss.mParameters [5].parameters [1] == 1 && dx * dx + dy * dy < 9E+04f) {
				mBoss.mParameters [5].parameters [1] = 2;
				// parameters[2] of the attack part drops to 70 percent, truncated (25 becomes 17),
				// and parameters[3] is set to 20.
				mBoss.mParameters [5].parameters [2] = (int)((float)mBoss.mParameters [5].parameters [2] * 0.7f);
				mBoss.mParameters [5].parameters [3] = 20;
				// Switches to the recoil animation from whatever was running, flashes parts 1 to 4
				// with arguments 1, 1, 2, and shows effect 0.
				mBoss.mAnimNo = 6;
				mBoss.mAnimState = 1;
				mBoss.StartRedFlashing (1, 1, 2);
				mBoss.StartRedFlashing (2, 1, 2);
				mBoss.StartRedFlashing (3, 1, 2);
				mBoss.StartRedFlashing (4, 1, 2);
				MakeEffectROCKY (mBoss, 0);
				AudioManager.SeOut (SeDataIndex.SE_BOSS_02_ROCKY_ATTACK);
				// Life is checked after DecreaseLife, so stage content follows hits that leave
				// life at 2, 1 or 0, until mCoinCounter reaches 3.
				mBoss.DecreaseLife ();
				if ((mBoss.mLife == 2 || mBoss.mLife == 1 || mBoss.mLife == 0) && mBoss.mCoinCounter < 3) {
					HitAction (mBoss, stagedata);
					mBoss.mCoinCounter++;
				}
			}
		}
	}

	/// <summary>
	/// Only effect 0 exists: it is flagged active, given parent 3 and sub-step 1, and placed 100
	/// right of the attack part's offset at scale 10; any other number does nothing.
	/// </summary>
	public static void MakeEffectROCKY (Boss mBoss, int no)
	{
		if (no == 0) {
			mBoss.mEffectParameters [0].parameters [0] = 1;
			mBoss.mEffectParameters [0].parentNo = 3;
			mBoss.mEffectParameters [0].animState = 1;
			mBoss.mEffectParameters [0].nowPos.x = mBoss.mParameters [5].nowPos.x + 100f;
			mBoss.mEffectParameters [0].nowPos.y = mBoss.mParameters [5].nowPos.y;
			mBoss.mEffectParameters [0].nowScale = new Vector2 (10f, 10f);
		}
	}

	/// <summary>
	/// Turns pose numbers into transforms: refresh the root bases, derive child bases in index
	/// order, place every part except 3 and 4, then choose damage sprites and apply the flash tint.
	/// Run it after the pose has changed so the drawn frame matches the state.
	/// </summary>
	public static void DrawUpdate (Boss mBoss)
	{
		// Only x and z of root 1 follow mAllBasePosition; its y keeps the value from SetUpParams.
		mBoss.mBasePosition [1].x = mBoss.mAllBasePosition.x + mBoss.mBaseDistance [1].x;
		mBoss.mBasePosition [1].z = mBoss.mAllBasePosition.z + mBoss.mBaseDistance [1].z;
		// Part 5's base already includes its nowPos, and the loop adds nowPos again when placing
		// it; HitAttack builds its point the same way.
		mBoss.mBasePosition [5].x = mBoss.mAllBasePosition.x + mBoss.mBaseDistance [5].x + mBoss.mParameters [5].nowPos.x;
		mBoss.mBasePosition [5].y = mBoss.mAllBasePosition.y + mBoss.mBaseDistance [5].y + mBoss.mParameters [5].nowPos.y;
		mBoss.mBasePosition [5].z = mBoss.mAllBasePosition.z + mBoss.mBaseDistance [5].z + mBoss.mParameters [5].nowPos.z;
		// Runs after the roots are refreshed and before any child base is derived, so the loop
		// below sees whatever it changes.
		mBoss.ApplyDamageShake (1);
		// Index order matters: 1 and 5 are ready above, and 2 is built before 6 and 7, which read
		// it.
		for (int i = 0; i < 8; i++) {
			if (i == 0) {
				mBoss.mBasePosition [i] = mBoss.mParts [mBoss.mParameters [i].parentNo].transform.position;
			}
			if (i == 6) {
				// Pivots swing with the neck: 410 for the head pivot (470 for the jaw) along the
				// neck angle plus 90, 30 along the neck angle, and on y a further -50 along it, a
				// net -20. If CosDeg and SinDeg are degree cosine and sine, a neck at 0 puts pivot
				// 6 at base 2 plus (30, 410).
				mBoss.mBasePosition [6].x = mBoss.mBasePosition [2].x + Boss.CosDeg (mBoss.mParameters [2].nowRotate.z + 90f) * 410f + Boss.CosDeg (mBoss.mParameters [2].nowRotate.z) * 30f;
				mBoss.mBasePosition [6].y = mBoss.mBasePosition [2].y + Boss.SinDeg (mBoss.mParameters [2].nowRotate.z + 90f) * 410f + Boss.SinDeg (mBoss.mParameters [2].nowRotate.z) * 30f + Boss.SinDeg (mBoss.mParameters [2].nowRotate.z) * -50f;
				// Depth still comes from the fixed offsets, so each pivot's z stays 0.01 below the
				// neck's.
				mBoss.mBasePosition [6].z = mBoss.mBasePosition [2].z + mBoss.mBaseDistance [6].z;
			} else if (i == 7) {
				mBoss.mBasePosition [7].x = mBoss.mBasePosition [2].x + Boss.CosDeg (mBoss.mParameters [2].nowRotate.z + 90f) * 470f + Boss.CosDeg (mBoss.mParameters [2].nowRotate.z) * 30f;
				mBoss.mBasePosition [7].y = mBoss.mBasePosition [2].y + Boss.SinDeg (mBoss.mParameters [2].nowRotate.z + 90f) * 470f + Boss.SinDeg (mBoss.mParameters [2].nowRotate.z) * 30f + Boss.SinDeg (mBoss.mParameters [2].nowRotate.z) * -50f;
				mBoss.mBasePosition [7].z = mBoss.mBasePosition [2].z + mBoss.mBaseDistance [7].z;
			} else if (mBoss.mParameters [i].parentNo != -1) {
				mBoss.mBasePosition [i].x = mBoss.mBasePosition [mBoss.mParameters [i].parentNo].x + mBoss.mBaseDistance [i].x;
				mBoss.mBasePosition [i].y = mBoss.mBasePosition [mBoss.mParameters [i].parentNo].y + mBoss.mBaseDistance [i].y;
				mBoss.mBasePosition [i].z = mBoss.mBasePosition [mBoss.mParameters [i].parentNo].z + mBoss.mBaseDistance [i].z;
			}
			if (i == 0) {
				mBoss.mParts [i].transform.localScale = mBoss.mParameters [i].nowScale;
				mBoss.mParts [i].transform.eulerAngles = mBoss.mParameters [i].nowRotate;
				// z comes from the base alone; nowPos.z does not affect placement.
				mBoss.mParts [i].transform.position = new Vector3 (mBoss.mBasePosition [i].x + mBoss.mParameters [i].nowPos.x, mBoss.mBasePosition [i].y + mBoss.mParameters [i].nowPos.y, mBoss.mBasePosition [i].z);
			} else {
				// Head and jaw are positioned through their parent pivots; setting their world
				// transforms here would override that.
				if (i == 3) {
					continue;
				}
				if (i == 4) {
					continue;
				}
				mBoss.mParts [i].transform.localScale = mBoss.mParameters [i].nowScale;
				mBoss.mParts [i].transform.eulerAngles = mBoss.mParameters [i].nowRotate;
				mBoss.mParts [i].transform.position = new Vector3 (mBoss.mBasePosition [i].x + mBoss.mParameters [i].nowPos.x, mBoss.mBasePosition [i].y + mBoss.mParameters [i].nowPos.y, mBoss.mBasePosition [i].z);
			}
		}
		// parameters[3] on pivot 6, pivot 7 and the neck picks the normal or damaged sprite of
		// head, jaw and neck (3 or 5, 2 or 6, 1 or 7); any other value leaves the sprite as it is.
		if (mBoss.mParameters [6].parameters [3] == 0) {
			mBoss.mParts [3].GetComponent<PartsSprite> ().SetParts (16, 3);
		} else if (mBoss.mParameters [6].parameters [3] == 1) {
			mBoss.mParts [3].GetComponent<PartsSprite> ().SetParts (16, 5);
		}
		if (mBoss.mParameters [7].parameters [3] == 0) {
			mBoss.mParts [4].GetComponent<PartsSprite> ().SetParts (16, 2);
		} else if (mBoss.mParameters [7].parameters [3] == 1) {
			mBoss.mParts [4].GetComponent<PartsSprite> ().SetParts (16, 6);
		}
		if (mBoss.mParameters [2].parameters [3] == 0) {
			mBoss.mParts [2].GetComponent<PartsSprite> ().SetParts (16, 1);
		} else if (mBoss.mParameters [2].parameters [3] == 1) {
			mBoss.mParts [2].GetComponent<PartsSprite> ().SetParts (16, 7);
		}
		// Red stays 1 while green and blue follow CosDeg of the flash phase; with a cosine, phase
		// 0 leaves the part white and phase 270 leaves only red.
		mBoss.mParts [1].GetComponent<PartsSprite> ().SetColor (1f, Boss.CosDeg (mBoss.mParameters [1].parameters [2]), Boss.CosDeg (mBoss.mParameters [1].parameters [2]), 1f);
		mBoss.mParts [2].GetComponent<PartsSprite> ().SetColor (1f, Boss.CosDeg (mBoss.mParameters [2].parameters [2]), Boss.CosDeg (mBoss.mParameters [2].parameters [2]), 1f);
		mBoss.mParts [3].GetComponent<PartsSprite> ().SetColor (1f, Boss.CosDeg (mBoss.mParameters [3].parameters [2]), Boss.CosDeg (mBoss.mParameters [3].parameters [2]), 1f);
		mBoss.mParts [4].GetComponent<PartsSprite> ().SetColor (1f, Boss.CosDeg (mBoss.mParameters [4].parameters [2]), Boss.CosDeg (mBoss.mParameters [4].parameters [2]), 1f);
	}
}
