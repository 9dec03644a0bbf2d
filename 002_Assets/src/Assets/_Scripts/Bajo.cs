/*
 * Drives one boss built from eight parts, keeping its state on the Boss object passed in and in
 * two static course-pattern fields on MainGame. Init clones the parts from the stage's boss prefab
 * and builds their transform hierarchy. SetUpParams reads those parts, so it must follow Init; it
 * lays out camera-relative base positions and fresh per-part BossParts records. AnimationBAJO
 * advances a state machine keyed by mAnimNo, mAnimState and each part's animState, RedFlashingBAJO
 * advances flash phases, and DrawUpdate turns the results into transforms, sprite frames and
 * colours. ResetParam and ResetAttackTypeParam set the life and attack pacing that the strike in
 * AnimationBAJO uses.
 */
using UnityEngine;

/// <summary>
/// Has no fields of its own; every method is static and reads and writes state on the objects it is
/// passed and on MainGame's static fields.
/// </summary>
public class Bajo
{
	/// <summary>
	/// Names seven parts, numbered 0 to 6 in declaration order; the methods below index mParts and
	/// mParameters with plain integers, and slot 7, the arm pivot, has no entry here.
	/// </summary>
	public enum Boss01_Parts
	{
		boss01_body_01,
		boss01_body_02,
		boss01_arm,
		boss01_broom,
		boss01_broom_head1,
		boss01_broom_head2,
		boss01_broom_head3
	}

	/// <summary>
	/// Builds the boss's objects: one effect part and eight slots in mParts, each a clone of
	/// mStageData.mBossPrefab except slot 7, which is an empty object used as a pivot. SetParts(15,
	/// n) picks the sprite frame, so slot 1 shows frame 0, slot 2 frame 2 and slots 3 to 5 frames 3
	/// to 5. Every slot except 2 is parented to the boss, and slot 2 hangs under slot 7.
	/// SetUpParams and DrawUpdate later overwrite the positions and scales set here.
	/// </summary>
	public static void Init(Boss mBoss, StageData mStageData)
	{
		// xParam is the amplitude of the sine bob that AnimationBAJO applies to nowPos.y, so 75
		// gives a swing of plus or minus 75 units. Case 5 raises it in steps of 5 up to 150 during
		// a strike, and cases 1, 2, 4 and 7 lower it by 5 per call while it is above 75.
		mBoss.xParam = 75f;
		mBoss.mParts = new GameObject[8];
		mBoss.mEffectParts = new GameObject[1];
		// The loop runs once, creating a single effect part at zero scale, so it stays invisible
		// until its scale is changed; parenting it to the boss makes it move with the boss.
		for (int i = 0; i < 1; i++)
		{
			mBoss.mEffectParts[i] = (GameObject)Object.Instantiate(mStageData.mBossPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
			mBoss.mEffectParts[i].GetComponent<PartsSprite>().SetParts(0, 0, 1, 1, 0, 1, 1);
			mBoss.mEffectParts[i].GetComponent<PartsSprite>().SetScale(new Vector2(0f, 0f));
			mBoss.mEffectParts[i].transform.eulerAngles = new Vector3(0f, 0f, 0f);
			mBoss.mEffectParts[i].GetComponent<PartsSprite>().SetTranslate(new Vector3(0f, 0f, 0f));
			mBoss.mEffectParts[i].transform.parent = mBoss.transform;
		}
		// Slot 0 starts at zero scale; SetUpParams gives it a scale of 2 through
		// mParameters[0].nowScale, and DrawUpdate places it relative to the body base.
		mBoss.mParts[0] = (GameObject)Object.Instantiate(mStageData.mBossPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
		mBoss.mParts[0].GetComponent<PartsSprite>().SetParts(15, 0, 0, 1, 1);
		mBoss.mParts[0].transform.localScale = new Vector2(0f, 0f);
		mBoss.mParts[0].transform.eulerAngles = new Vector3(0f, 0f, 0f);
		mBoss.mParts[0].transform.position = new Vector3(0f, 0f, 0f);
		mBoss.mParts[1] = (GameObject)Object.Instantiate(mStageData.mBossPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
		mBoss.mParts[1].GetComponent<PartsSprite>().SetParts(15, 0);
		mBoss.mParts[1].transform.localScale = new Vector2(1f, 1f);
		mBoss.mParts[1].transform.position = new Vector3(0f, 0f, 0f);
		mBoss.mParts[1].name = "Body";
		mBoss.mParts[2] = (GameObject)Object.Instantiate(mStageData.mBossPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
		mBoss.mParts[2].GetComponent<PartsSprite>().SetParts(15, 2);
		mBoss.mParts[2].transform.localScale = new Vector2(1f, 1f);
		mBoss.mParts[2].transform.position = new Vector3(0f, 0f, 0f);
		mBoss.mParts[2].name = "Arm";
		// Slot 7 has no PartsSprite, and no call in these methods asks it for one. It serves only
		// as a transform whose rotation, mParameters[7].nowRotate, swings the arm parented under
		// it.
		mBoss.mParts[7] = Object.Instantiate(new GameObject(), new Vector3(0f, 0f, 0f), Quaternion.identity);
		mBoss.mParts[7].transform.localScale = new Vector2(1f, 1f);
		mBoss.mParts[7].transform.position = new Vector3(0f, 0f, 0f);
		mBoss.mParts[7].name = "ArmOffset";
		mBoss.mParts[3] = (GameObject)Object.Instantiate(mStageData.mBossPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
		mBoss.mParts[3].GetComponent<PartsSprite>().SetParts(15, 3);
		mBoss.mParts[3].transform.localScale = new Vector2(1f, 1f);
		mBoss.mParts[3].transform.position = new Vector3(0f, 0f, 0f);
		mBoss.mParts[3].name = "Broom";
		mBoss.mParts[4] = (GameObject)Object.Instantiate(mStageData.mBossPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
		mBoss.mParts[4].GetComponent<PartsSprite>().SetParts(15, 4);
		mBoss.mParts[4].transform.localScale = new Vector2(1f, 1f);
		mBoss.mParts[4].transform.position = new Vector3(0f, 0f, 0f);
		mBoss.mParts[4].name = "BroomHWeek";
		mBoss.mParts[5] = (GameObject)Object.Instantiate(mStageData.mBossPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
		mBoss.mParts[5].GetComponent<PartsSprite>().SetParts(15, 5);
		mBoss.mParts[5].transform.localScale = new Vector2(1f, 1f);
		mBoss.mParts[5].transform.position = new Vector3(0f, 0f, 0f);
		mBoss.mParts[5].name = "BroomHArmour";
		mBoss.mParts[6] = (GameObject)Object.Instantiate(mStageData.mBossPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
		// Slot 6 is anchored bottom-left and is never placed on its own account: DrawUpdate ends
		// by copying slot 5's world position onto it.
		mBoss.mParts[6].GetComponent<PartsSprite>().SetParts(15, 0, 0, 1, 1);
		mBoss.mParts[6].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.BOTTOM_LEFT);
		mBoss.mParts[6].transform.localScale = new Vector2(1f, 1f);
		mBoss.mParts[6].transform.position = new Vector3(0f, 0f, 0f);
		mBoss.mParts[0].transform.parent = mBoss.transform;
		mBoss.mParts[1].transform.parent = mBoss.transform;
		mBoss.mParts[3].transform.parent = mBoss.transform;
		mBoss.mParts[4].transform.parent = mBoss.transform;
		mBoss.mParts[5].transform.parent = mBoss.transform;
		mBoss.mParts[6].transform.parent = mBoss.transform;
		mBoss.mParts[7].transform.parent = mBoss.transform;
		// With the arm under ArmOffset, DrawUpdate never writes slot 2's transform. Moving or
		// rotating slot 7 carries the arm, which keeps the local offset it has when SetUpParams
		// places it.
		mBoss.mParts[2].transform.parent = mBoss.mParts[7].transform;
	}

	/// <summary>
	/// Resets a fight to its opening values. Life comes from BossSpeed.StartLife[0], attack type is
	/// 1 with the MainGame course pattern range 0 to 3, and mAttackNum is 3. No attack is flagged,
	/// and DrawUpdate's sway counter is back at zero. The interval of 30 set here differs from the
	/// 155 or 150 that ResetAttackTypeParam assigns.
	/// </summary>
	public static void ResetParam(Boss mBoss)
	{
		MainGame.mBossCoursePatternStart = 0;
		MainGame.mBossCoursePatternMax = 3;
		mBoss.mLife = BossSpeed.StartLife[0];
		mBoss.mAttackType = 1;
		mBoss.mNowAttackFlag = false;
		mBoss.mAttackNum = 3;
		mBoss.mAttackNumCount = 0;
		mBoss.mAttackInterval = 30;
		mBoss.mAttackIntervalCount = 0;
		mBoss.mBossMoveParam = 0;
	}

	/// <summary>
	/// Chooses the attack set from remaining life. Life 3 gives type 1 and life 2 gives type 2,
	/// both with course patterns 0 to 3; life 1 gives type 3 with patterns 3 to 6. Any other life
	/// value leaves the type and the MainGame range as they were, and the second chain then sizes
	/// the volley for whatever type is current. Example: life 2 gives type 2, mAttackNum 3 and
	/// mAttackInterval 150, which case 5 of AnimationBAJO uses as the number of calls between
	/// spawns.
	/// </summary>
	public static void ResetAttackTypeParam(Boss mBoss)
	{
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
		// A type outside 1 to 3 leaves mAttackNum and mAttackInterval unchanged.
		if (mBoss.mAttackType == 1)
		{
			mBoss.mAttackNum = 3;
			mBoss.mAttackInterval = 155;
		}
		else if (mBoss.mAttackType == 2)
		{
			mBoss.mAttackNum = 3;
			mBoss.mAttackInterval = 150;
		}
		else if (mBoss.mAttackType == 3)
		{
			mBoss.mAttackNum = 3;
			mBoss.mAttackInterval = 150;
		}
	}

	/// <summary>
	/// Adds a horizontal stage segment 120 units wide at height 600, starting at the body's current
	/// world x. Example: with the body at x 2000 the segment runs from (2000, 600, 0) to (2120,
	/// 600, 0). The 175 is passed to AddStage unchanged.
	/// </summary>
	public static void HitAction(Boss mBoss, StageData mStageData)
	{
		Debug.Log("HIT BAJO");
		Vector3 leftPos = new Vector3(0f, 0f, 0f);
		Vector3 rightPos = new Vector3(0f, 0f, 0f);
		leftPos.x = mBoss.mParts[1].transform.position.x;
		rightPos.x = leftPos.x + 120f;
		rightPos.y = (leftPos.y = 600f);
		mStageData.AddStage(leftPos, rightPos, 175);
	}

	/// <summary>
	/// Prepares per-fight layout state and must follow Init, since it writes to the transforms and
	/// sprites in mParts. The three arrays are allocated at length 8 only when null and are cleared
	/// on every call, so repeated calls reuse them. Each slot gets a new BossParts, which drops any
	/// counters from an earlier fight. It then places the whole-boss anchor relative to the camera,
	/// derives each part's base position from its parent, and seeds the now, target and work
	/// values.
	/// </summary>
	public static void SetUpParams(Boss mBoss, float cameraX, float cameraY)
	{
		if (mBoss.mBaseDistance == null)
		{
			mBoss.mBaseDistance = new Vector3[8];
		}
		int length = mBoss.mBaseDistance.Length;
		for (int i = 0; i < length; i++)
		{
			mBoss.mBaseDistance[i] = default(Vector3);
		}
		if (mBoss.mBasePosition == null)
		{
			mBoss.mBasePosition = new Vector3[8];
		}
		length = mBoss.mBasePosition.Length;
		for (int j = 0; j < length; j++)
		{
			mBoss.mBasePosition[j] = default(Vector3);
		}
		if (mBoss.mParameters == null)
		{
			mBoss.mParameters = new BossParts[8];
		}
		length = mBoss.mParameters.Length;
		for (int k = 0; k < length; k++)
		{
			// The loop near the end of this method writes parameters[0] to parameters[5], so each
			// new BossParts must come with a parameters array of at least six entries.
			mBoss.mParameters[k] = new BossParts();
		}
		// zOffset changes only the body's depth: its distance z becomes 0.1 - 8 = -7.9, which
		// DrawUpdate adds to the anchor z on each call. The body base computed just below ignores
		// that z and uses the anchor z alone.
		float zOffset = -8f;
		// The anchor sits 1500 right of and 300 above the camera point. Example: camera (1000, 0)
		// gives anchor (2500, 300, 0) and body base (3150, 600, 0). The broom, slot 3, lands at
		// (2600, 100, 0.01), and broom head slots 4 and 5 land at (2190, 170, 0.02) and (2190,
		// 175, -0.01). Case 1 of AnimationBAJO later shrinks this distance's x.
		mBoss.mAllBasePositionDistance = new Vector3(1500f, 300f, 0f);
		mBoss.mAllBasePosition.x = cameraX + mBoss.mAllBasePositionDistance.x;
		mBoss.mAllBasePosition.y = cameraY + mBoss.mAllBasePositionDistance.y;
		mBoss.mAllBasePosition.z = 0f;
		mBoss.mBaseDistance[0] = new Vector3(0f, 0f, 0.1f);
		mBoss.mBaseDistance[1] = new Vector3(650f, 300f, 0.1f + zOffset);
		// Slot 7's distance is measured from the body base, putting the arm pivot 100 left of and
		// 30 below it. Slot 2 gets zero, since it follows slot 7 through the transform hierarchy.
		mBoss.mBaseDistance[7] = new Vector3(-100f, -30f, 0.05f);
		mBoss.mBaseDistance[2] = new Vector3(0f, 0f, 0f);
		mBoss.mBaseDistance[3] = new Vector3(100f, -200f, 0.01f);
		mBoss.mBaseDistance[4] = new Vector3(-410f, 70f, 0.01f);
		mBoss.mBaseDistance[5] = new Vector3(-410f, 75f, -0.02f);
		mBoss.mBasePosition[1].x = mBoss.mAllBasePosition.x + mBoss.mBaseDistance[1].x;
		mBoss.mBasePosition[1].y = mBoss.mAllBasePosition.y + mBoss.mBaseDistance[1].y;
		mBoss.mBasePosition[1].z = mBoss.mAllBasePosition.z;
		mBoss.mBasePosition[0].x = mBoss.mBasePosition[1].x + mBoss.mBaseDistance[0].x;
		mBoss.mBasePosition[0].y = mBoss.mBasePosition[1].y + mBoss.mBaseDistance[0].y;
		mBoss.mBasePosition[0].z = mBoss.mBasePosition[1].z + mBoss.mBaseDistance[0].z;
		mBoss.mBasePosition[7].x = mBoss.mBasePosition[1].x + mBoss.mBaseDistance[7].x;
		mBoss.mBasePosition[7].y = mBoss.mBasePosition[1].y + mBoss.mBaseDistance[7].y;
		mBoss.mBasePosition[7].z = mBoss.mBasePosition[1].z + mBoss.mBaseDistance[7].z;
		mBoss.mBasePosition[3].x = mBoss.mAllBasePosition.x + mBoss.mBaseDistance[3].x;
		mBoss.mBasePosition[3].y = mBoss.mAllBasePosition.y + mBoss.mBaseDistance[3].y;
		mBoss.mBasePosition[3].z = mBoss.mAllBasePosition.z + mBoss.mBaseDistance[3].z;
		mBoss.mBasePosition[4].x = mBoss.mBasePosition[3].x + mBoss.mBaseDistance[4].x;
		mBoss.mBasePosition[4].y = mBoss.mBasePosition[3].y + mBoss.mBaseDistance[4].y;
		mBoss.mBasePosition[4].z = mBoss.mBasePosition[3].z + mBoss.mBaseDistance[4].z;
		mBoss.mBasePosition[5].x = mBoss.mBasePosition[3].x + mBoss.mBaseDistance[5].x;
		mBoss.mBasePosition[5].y = mBoss.mBasePosition[3].y + mBoss.mBaseDistance[5].y;
		mBoss.mBasePosition[5].z = mBoss.mBasePosition[3].z + mBoss.mBaseDistance[5].z;
		// Slot 6's own distance entry stays zero, and here it borrows slot 5's, so it starts where
		// slot 5 is. DrawUpdate keeps the two together by copying slot 5's transform position.
		mBoss.mBasePosition[6].x = mBoss.mBasePosition[3].x + mBoss.mBaseDistance[5].x;
		mBoss.mBasePosition[6].y = mBoss.mBasePosition[3].y + mBoss.mBaseDistance[5].y;
		mBoss.mBasePosition[6].z = mBoss.mBasePosition[3].z + mBoss.mBaseDistance[5].z;
		// parentNo links each slot to the slot whose base position it is offset from, and -1 marks
		// the body as the root. Slots 0, 3 and 7 hang off the body, and slots 4 to 6 hang off the
		// broom (slot 3). Slot 2 is given no parent here, and DrawUpdate does not write its
		// transform.
		mBoss.mParameters[0].parentNo = 1;
		mBoss.mParameters[1].parentNo = -1;
		mBoss.mParameters[7].parentNo = 1;
		mBoss.mParameters[3].parentNo = 1;
		mBoss.mParameters[4].parentNo = 3;
		mBoss.mParameters[5].parentNo = 3;
		mBoss.mParameters[6].parentNo = 3;
		mBoss.mParameters[0].nowPos = new Vector3(0f, 0f, 0f);
		// Most parts start at scale 2, broom head slot 5 at 3, and slots 2 and 6 at 1. Slots 7 and
		// 2 start tilted 20 degrees, the rest angle that cases 4 and 7 restore for slot 7.
		mBoss.mParameters[0].nowScale = new Vector2(2f, 2f);
		mBoss.mParameters[0].nowRotate = new Vector3(0f, 0f, 0f);
		mBoss.mParameters[1].nowPos = new Vector3(0f, 0f, 0f);
		mBoss.mParameters[1].nowScale = new Vector2(2f, 2f);
		mBoss.mParameters[1].nowRotate = new Vector3(0f, 0f, 0f);
		mBoss.mParameters[7].nowPos = new Vector3(0f, 0f, 0f);
		mBoss.mParameters[7].nowScale = new Vector2(2f, 2f);
		mBoss.mParameters[7].nowRotate = new Vector3(0f, 0f, 20f);
		mBoss.mParameters[2].nowPos = new Vector3(-70f, -30f, 0f);
		mBoss.mParameters[2].nowScale = new Vector2(1f, 1f);
		mBoss.mParameters[2].nowRotate = new Vector3(0f, 0f, 20f);
		mBoss.mParameters[3].nowPos = new Vector3(0f, 0f, 0f);
		mBoss.mParameters[3].nowScale = new Vector2(2f, 2f);
		mBoss.mParameters[3].nowRotate = new Vector3(0f, 0f, 0f);
		mBoss.mParameters[4].nowPos = new Vector3(0f, 0f, 0f);
		mBoss.mParameters[4].nowScale = new Vector2(2f, 2f);
		mBoss.mParameters[4].nowRotate = new Vector3(0f, 0f, 0f);
		mBoss.mParameters[5].nowPos = new Vector3(0f, 0f, 0f);
		mBoss.mParameters[5].nowScale = new Vector2(3f, 3f);
		mBoss.mParameters[5].nowRotate = new Vector3(0f, 0f, 0f);
		mBoss.mParameters[6].nowPos = new Vector3(0f, 0f, 0f);
		mBoss.mParameters[6].nowScale = new Vector2(1f, 1f);
		mBoss.mParameters[6].nowRotate = new Vector3(0f, 0f, 0f);
		// For each slot the work angles are zeroed; they drive the sine bobs and the case 5 rise.
		// Targets are copied from the starting values so no interpolation begins, and move speeds
		// are zeroed. The six counters are cleared, which also clears every flash counter
		// RedFlashingBAJO reads.
		for (int l = 0; l < 8; l++)
		{
			mBoss.mParameters[l].workPos = new Vector3(0f, 0f, 0f);
			mBoss.mParameters[l].workScale = new Vector2(1f, 1f);
			mBoss.mParameters[l].workRotate = new Vector3(0f, 0f, 0f);
			mBoss.mParameters[l].targetPos.x = mBoss.mParameters[l].nowPos.x;
			mBoss.mParameters[l].targetPos.y = mBoss.mParameters[l].nowPos.y;
			mBoss.mParameters[l].targetPos.z = mBoss.mParameters[l].nowPos.z;
			mBoss.mParameters[l].targetScale = mBoss.mParameters[l].nowScale;
			mBoss.mParameters[l].targetRotate = mBoss.mParameters[l].nowRotate;
			mBoss.mParameters[l].posMoveSpeed = new Vector3(0f, 0f, 0f);
			mBoss.mParameters[l].scaleMoveSpeed = new Vector2(0f, 0f);
			mBoss.mParameters[l].rotateMoveSpeed = new Vector3(0f, 0f, 0f);
			for (int m = 0; m < 6; m++)
			{
				mBoss.mParameters[l].parameters[m] = 0;
			}
		}
		mBoss.mParameters[4].parameters[0] = 0;
		mBoss.mParameters[4].parameters[1] = 0;
		// Applies the setup values to the transforms at once. The positions are the nowPos offsets
		// alone, without base positions, so the parts sit at or near the world origin until
		// DrawUpdate adds the bases. Slot 0 takes the body's offset rather than its own, and slot
		// 6 is not touched.
		mBoss.mParts[0].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
		mBoss.mParts[0].transform.localScale = mBoss.mParameters[0].nowScale;
		mBoss.mParts[0].transform.eulerAngles = new Vector3(0f, 0f, 0f);
		mBoss.mParts[0].transform.position = mBoss.mParameters[1].nowPos;
		mBoss.mParts[1].GetComponent<PartsSprite>().SetParts(15, 0);
		mBoss.mParts[1].transform.localScale = mBoss.mParameters[1].nowScale;
		mBoss.mParts[1].transform.eulerAngles = mBoss.mParameters[1].nowRotate;
		mBoss.mParts[1].transform.position = mBoss.mParameters[1].nowPos;
		mBoss.mParts[2].GetComponent<PartsSprite>().SetParts(15, 2);
		mBoss.mParts[2].transform.localScale = mBoss.mParameters[2].nowScale;
		mBoss.mParts[2].transform.eulerAngles = mBoss.mParameters[2].nowRotate;
		mBoss.mParts[2].transform.position = mBoss.mParameters[2].nowPos;
		mBoss.mParts[7].transform.localScale = mBoss.mParameters[7].nowScale;
		mBoss.mParts[7].transform.eulerAngles = mBoss.mParameters[7].nowRotate;
		mBoss.mParts[7].transform.position = mBoss.mParameters[7].nowPos;
		mBoss.mParts[3].GetComponent<PartsSprite>().SetParts(15, 3);
		mBoss.mParts[3].transform.localScale = mBoss.mParameters[3].nowScale;
		mBoss.mParts[3].transform.eulerAngles = mBoss.mParameters[3].nowRotate;
		mBoss.mParts[3].transform.position = mBoss.mParameters[3].nowPos;
		mBoss.mParts[4].GetComponent<PartsSprite>().SetParts(15, 4);
		mBoss.mParts[4].transform.localScale = mBoss.mParameters[4].nowScale;
		mBoss.mParts[4].transform.eulerAngles = mBoss.mParameters[4].nowRotate;
		mBoss.mParts[4].transform.position = mBoss.mParameters[4].nowPos;
		mBoss.mParts[5].GetComponent<PartsSprite>().SetParts(15, 5);
		mBoss.mParts[5].transform.localScale = mBoss.mParameters[5].nowScale;
		mBoss.mParts[5].transform.eulerAngles = mBoss.mParameters[5].nowRotate;
		mBoss.mParts[5].transform.position = mBoss.mParameters[5].nowPos;
		// animState 1 is the entry phase for every part branch in AnimationBAJO; slot 6 is left
		// unset here, and no branch there reads it.
		mBoss.mParameters[0].animState = 1;
		mBoss.mParameters[1].animState = 1;
		mBoss.mParameters[7].animState = 1;
		mBoss.mParameters[2].animState = 1;
		mBoss.mParameters[3].animState = 1;
		mBoss.mParameters[4].animState = 1;
		mBoss.mParameters[5].animState = 1;
	}

	/// <summary>
	/// Advances the boss one step for the state in mAnimNo. Case 0 does nothing, 1 slides in and
	/// bobs, 2 spins the parts while scaling them up and then down to zero, and 3 counts down a
	/// wait. Cases 4 and 7 idle with a damage window, and case 5 runs an arm strike that spawns
	/// attacks. Case 1 switches to 7, case 2 to 3 and case 5 to 4; only case 2 changes mAnimState.
	/// Each bob adds 3 degrees per call to workRotate.z and sets nowPos.y to sin(workRotate.z) ×
	/// xParam, so a cycle takes 120 calls.
	/// </summary>
	public static void AnimationBAJO(Boss mBoss, SeltabexVehicle mSeltabex, StageData mStageData)
	{
		// heightOffset lifts all three body height targets in cases 4 and 7 by 300.
		int heightOffset = 300;
		switch (mBoss.mAnimNo)
		{
		case 0:
			break;
		case 1:
			if (mBoss.xParam > 75f)
			{
				mBoss.xParam -= 5f;
			}
			if (mBoss.mAnimState == 1)
			{
				// Only the anchor distance shrinks here, 3 per call; this method does not
				// recompute mAllBasePosition from it. Starting from SetUpParams' 1500, it reaches
				// 0 after 500 calls, and that same call switches mAnimNo to 7.
				if (mBoss.mAllBasePositionDistance.x > 0f)
				{
					mBoss.mAllBasePositionDistance.x -= 3f;
				}
				if (mBoss.mAllBasePositionDistance.x <= 0f)
				{
					mBoss.mAnimNo = 7;
				}
				// Each part bobs on its own workRotate.z. SetUpParams zeroed them all, so parts
				// advanced together stay in phase.
				if (mBoss.mParameters[1].animState == 1)
				{
					mBoss.mParameters[1].workRotate.z += 3f;
					mBoss.mParameters[1].workRotate.z %= 360f;
					mBoss.mParameters[1].nowPos.y = Boss.SinDeg(mBoss.mParameters[1].workRotate.z) * mBoss.xParam;
				}
				if (mBoss.mParameters[7].animState == 1)
				{
					mBoss.mParameters[7].workRotate.z += 3f;
					mBoss.mParameters[7].workRotate.z %= 360f;
					mBoss.mParameters[7].nowPos.y = Boss.SinDeg(mBoss.mParameters[7].workRotate.z) * mBoss.xParam;
				}
				if (mBoss.mParameters[3].animState == 1)
				{
					mBoss.mParameters[3].workRotate.z += 3f;
					mBoss.mParameters[3].workRotate.z %= 360f;
					mBoss.mParameters[3].nowPos.y = Boss.SinDeg(mBoss.mParameters[3].workRotate.z) * mBoss.xParam;
				}
				if (mBoss.mParameters[4].animState == 1)
				{
					mBoss.mParameters[4].workRotate.z += 3f;
					mBoss.mParameters[4].workRotate.z %= 360f;
					mBoss.mParameters[4].nowPos.y = Boss.SinDeg(mBoss.mParameters[4].workRotate.z) * mBoss.xParam;
				}
				if (mBoss.mParameters[5].animState == 1)
				{
					mBoss.mParameters[5].workRotate.z += 3f;
					mBoss.mParameters[5].workRotate.z %= 360f;
					mBoss.mParameters[5].nowPos.y = Boss.SinDeg(mBoss.mParameters[5].workRotate.z) * mBoss.xParam;
				}
			}
			break;
		case 2:
			if (mBoss.xParam > 75f)
			{
				mBoss.xParam -= 5f;
			}
			// On the first call of the burst the damage effect is played at the body and every
			// slot's animState returns to 1. mAnimState moves to 2 so this setup runs only once.
			if (mBoss.mAnimState == 1)
			{
				mStageData.mMainGame.SetDamageEffect(mBoss.mParts[1].transform, 1);
				for (int j = 0; j < 8; j++)
				{
					mBoss.mParameters[j].animState = 1;
				}
				mBoss.mAnimState = 2;
			}
			else if (mBoss.mAnimState == 2)
			{
				// Body burst, phase 1: the target becomes 1.5 times the current scale, the scale
				// step 2% of that target, and the spin 20 degrees per call.
				if (mBoss.mParameters[1].animState == 1)
				{
					mBoss.mParameters[1].targetScale = mBoss.mParameters[1].nowScale;
					mBoss.mParameters[1].targetScale.x *= 1.5f;
					mBoss.mParameters[1].targetScale.y *= 1.5f;
					mBoss.mParameters[1].scaleMoveSpeed.x = mBoss.mParameters[1].targetScale.x * 0.02f;
					mBoss.mParameters[1].scaleMoveSpeed.y = mBoss.mParameters[1].targetScale.y * 0.02f;
					mBoss.mParameters[1].rotateMoveSpeed.z = 20f;
					mBoss.mParameters[1].animState = 2;
				}
				else if (mBoss.mParameters[1].animState == 2)
				{
					mBoss.mParameters[1].nowRotate.z += mBoss.mParameters[1].rotateMoveSpeed.z;
					mBoss.mParameters[1].nowRotate.z %= 360f;
					if (mBoss.mParameters[1].nowScale.x > mBoss.mParameters[1].targetScale.x)
					{
						mBoss.mParameters[1].nowScale.x += mBoss.mParameters[1].scaleMoveSpeed.x;
					}
					if (mBoss.mParameters[1].nowScale.y < mBoss.mParameters[1].targetScale.y)
					{
						mBoss.mParameters[1].nowScale.y += mBoss.mParameters[1].scaleMoveSpeed.y;
					}
					if (mBoss.mParameters[1].nowScale.x > mBoss.mParameters[1].targetScale.x || mBoss.mParameters[1].nowScale.y > mBoss.mParameters[1].targetScale.y)
					{
						mBoss.mParameters[1].targetScale = new Vector2(0f, 0f);
						mBoss.mParameters[1].animState = 3;
						mBoss.mParameters[1].scaleMoveSpeed.x *= 1.5f;
						mBoss.mParameters[1].scaleMoveSpeed.y *= 1.5f;
					}
				}
				else if (mBoss.mParameters[1].animState == 3)
				{
					mBoss.mParameters[1].nowRotate.z += mBoss.mParameters[1].rotateMoveSpeed.z;
					mBoss.mParameters[1].nowRotate.z %= 360f;
					if (mBoss.mParameters[1].nowScale.x < mBoss.mParameters[1].targetScale.x)
					{
						mBoss.mParameters[1].nowScale.x -= mBoss.mParameters[1].scaleMoveSpeed.x;
					}
					if (mBoss.mParameters[1].nowScale.y > mBoss.mParameters[1].targetScale.y)
					{
						mBoss.mParameters[1].nowScale.y -= mBoss.mParameters[1].scaleMoveSpeed.y;
					}
					// Once either scale component of the body is at or below the zero target,
					// mAnimNo becomes 3 and the scale is pinned at exactly zero. The other parts'
					// endings do not change mAnimNo.
					if (mBoss.mParameters[1].nowScale.x <= mBoss.mParameters[1].targetScale.x || mBoss.mParameters[1].nowScale.y <= mBoss.mParameters[1].targetScale.y)
					{
						mBoss.mAnimNo = 3;
						mBoss.mParameters[1].targetScale = new Vector2(0f, 0f);
						if (mBoss.mParameters[1].nowScale.x != 0f)
						{
							mBoss.mParameters[1].nowScale.x = 0f;
						}
						if (mBoss.mParameters[1].nowScale.y != 0f)
						{
							mBoss.mParameters[1].nowScale.y = 0f;
						}
					}
				}
				// Arm pivot burst, starting at scale 2: the target is 3 and the step 0.06, so
				// phase 2 passes 3 after 17 calls, reaching 3.02. Phase 3 uses a step of 0.09 and
				// takes 34 calls to reach zero or below, after which the scale is pinned at 0.
				if (mBoss.mParameters[7].animState == 1)
				{
					mBoss.mParameters[7].targetScale = mBoss.mParameters[7].nowScale;
					mBoss.mParameters[7].targetScale.x *= 1.5f;
					mBoss.mParameters[7].targetScale.y *= 1.5f;
					mBoss.mParameters[7].scaleMoveSpeed.x = mBoss.mParameters[7].targetScale.x * 0.02f;
					mBoss.mParameters[7].scaleMoveSpeed.y = mBoss.mParameters[7].targetScale.y * 0.02f;
					mBoss.mParameters[7].rotateMoveSpeed.z = 20f;
					mBoss.mParameters[7].animState = 2;
				}
				else if (mBoss.mParameters[7].animState == 2)
				{
					mBoss.mParameters[7].nowRotate.z += mBoss.mParameters[7].rotateMoveSpeed.z;
					mBoss.mParameters[7].nowRotate.z %= 360f;
					if (mBoss.mParameters[7].nowScale.x < mBoss.mParameters[7].targetScale.x)
					{
						mBoss.mParameters[7].nowScale.x += mBoss.mParameters[7].scaleMoveSpeed.x;
					}
					if (mBoss.mParameters[7].nowScale.y < mBoss.mParameters[7].targetScale.y)
					{
						mBoss.mParameters[7].nowScale.y += mBoss.mParameters[7].scaleMoveSpeed.y;
					}
					if (mBoss.mParameters[7].nowScale.x > mBoss.mParameters[7].targetScale.x || mBoss.mParameters[7].nowScale.y > mBoss.mParameters[7].targetScale.y)
					{
						mBoss.mParameters[7].targetScale = new Vector2(0f, 0f);
						mBoss.mParameters[7].animState = 3;
						mBoss.mParameters[7].scaleMoveSpeed.x *= 1.5f;
						mBoss.mParameters[7].scaleMoveSpeed.y *= 1.5f;
					}
				}
				else if (mBoss.mParameters[7].animState == 3)
				{
					mBoss.mParameters[7].nowRotate.z += mBoss.mParameters[7].rotateMoveSpeed.z;
					mBoss.mParameters[7].nowRotate.z %= 360f;
					if (mBoss.mParameters[7].nowScale.x > mBoss.mParameters[7].targetScale.x)
					{
						mBoss.mParameters[7].nowScale.x -= mBoss.mParameters[7].scaleMoveSpeed.x;
					}
					if (mBoss.mParameters[7].nowScale.y > mBoss.mParameters[7].targetScale.y)
					{
						mBoss.mParameters[7].nowScale.y -= mBoss.mParameters[7].scaleMoveSpeed.y;
					}
					if (mBoss.mParameters[7].nowScale.x <= mBoss.mParameters[7].targetScale.x || mBoss.mParameters[7].nowScale.y <= mBoss.mParameters[7].targetScale.y)
					{
						mBoss.mParameters[7].targetScale = new Vector2(0f, 0f);
						if (mBoss.mParameters[7].nowScale.x != 0f)
						{
							mBoss.mParameters[7].nowScale.x = 0f;
						}
						if (mBoss.mParameters[7].nowScale.y != 0f)
						{
							mBoss.mParameters[7].nowScale.y = 0f;
						}
					}
				}
				if (mBoss.mParameters[3].animState == 1)
				{
					mBoss.mParameters[3].targetScale = mBoss.mParameters[3].nowScale;
					mBoss.mParameters[3].targetScale.x *= 1.5f;
					mBoss.mParameters[3].targetScale.y *= 1.5f;
					mBoss.mParameters[3].scaleMoveSpeed.x = mBoss.mParameters[3].targetScale.x * 0.02f;
					mBoss.mParameters[3].scaleMoveSpeed.y = mBoss.mParameters[3].targetScale.y * 0.02f;
					mBoss.mParameters[3].rotateMoveSpeed.z = 20f;
					mBoss.mParameters[3].animState = 2;
				}
				else if (mBoss.mParameters[3].animState == 2)
				{
					mBoss.mParameters[3].nowRotate.z += mBoss.mParameters[3].rotateMoveSpeed.z;
					// The broom keeps its angle between 0 and 360 by adding or subtracting 360,
					// which handles either spin direction.
					if (mBoss.mParameters[3].nowRotate.z > 360f)
					{
						mBoss.mParameters[3].nowRotate.z -= 360f;
					}
					else if (mBoss.mParameters[3].nowRotate.z < 0f)
					{
						mBoss.mParameters[3].nowRotate.z += 360f;
					}
					if (mBoss.mParameters[3].nowScale.x < mBoss.mParameters[3].targetScale.x)
					{
						mBoss.mParameters[3].nowScale.x += mBoss.mParameters[3].scaleMoveSpeed.x;
					}
					if (mBoss.mParameters[3].nowScale.y < mBoss.mParameters[3].targetScale.y)
					{
						mBoss.mParameters[3].nowScale.y += mBoss.mParameters[3].scaleMoveSpeed.y;
					}
					if (mBoss.mParameters[3].nowScale.x > mBoss.mParameters[3].targetScale.x || mBoss.mParameters[3].nowScale.y > mBoss.mParameters[3].targetScale.y)
					{
						mBoss.mParameters[3].targetScale = new Vector2(0f, 0f);
						mBoss.mParameters[3].animState = 3;
						mBoss.mParameters[3].scaleMoveSpeed.x *= 1.5f;
						mBoss.mParameters[3].scaleMoveSpeed.y *= 1.5f;
					}
				}
				else if (mBoss.mParameters[3].animState == 3)
				{
					mBoss.mParameters[3].nowRotate.z += mBoss.mParameters[3].rotateMoveSpeed.z;
					if (mBoss.mParameters[3].nowRotate.z > 360f)
					{
						mBoss.mParameters[3].nowRotate.z -= 360f;
					}
					else if (mBoss.mParameters[3].nowRotate.z < 0f)
					{
						mBoss.mParameters[3].nowRotate.z += 360f;
					}
					if (mBoss.mParameters[3].nowScale.x > mBoss.mParameters[3].targetScale.x)
					{
						mBoss.mParameters[3].nowScale.x -= mBoss.mParameters[3].scaleMoveSpeed.x;
					}
					if (mBoss.mParameters[3].nowScale.y > mBoss.mParameters[3].targetScale.y)
					{
						mBoss.mParameters[3].nowScale.y -= mBoss.mParameters[3].scaleMoveSpeed.y;
					}
					if (mBoss.mParameters[3].nowScale.x <= mBoss.mParameters[3].targetScale.x || mBoss.mParameters[3].nowScale.y <= mBoss.mParameters[3].targetScale.y)
					{
						mBoss.mParameters[3].targetScale = new Vector2(0f, 0f);
						if (mBoss.mParameters[3].nowScale.x != 0f)
						{
							mBoss.mParameters[3].nowScale.x = 0f;
						}
						if (mBoss.mParameters[3].nowScale.y != 0f)
						{
							mBoss.mParameters[3].nowScale.y = 0f;
						}
					}
				}
				if (mBoss.mParameters[4].animState == 1)
				{
					mBoss.mParameters[4].targetScale = mBoss.mParameters[4].nowScale;
					mBoss.mParameters[4].targetScale.x *= 1.5f;
					mBoss.mParameters[4].targetScale.y *= 1.5f;
					mBoss.mParameters[4].scaleMoveSpeed.x = mBoss.mParameters[4].targetScale.x * 0.02f;
					mBoss.mParameters[4].scaleMoveSpeed.y = mBoss.mParameters[4].targetScale.y * 0.02f;
					mBoss.mParameters[4].rotateMoveSpeed.z = 20f;
					mBoss.mParameters[4].animState = 2;
				}
				else if (mBoss.mParameters[4].animState == 2)
				{
					mBoss.mParameters[4].nowRotate.z += mBoss.mParameters[4].rotateMoveSpeed.z;
					if (mBoss.mParameters[4].nowRotate.z > 360f)
					{
						mBoss.mParameters[4].nowRotate.z -= 360f;
					}
					else if (mBoss.mParameters[4].nowRotate.z < 0f)
					{
						mBoss.mParameters[4].nowRotate.z += 360f;
					}
					if (mBoss.mParameters[4].nowScale.x < mBoss.mParameters[4].targetScale.x)
					{
						mBoss.mParameters[4].nowScale.x += mBoss.mParameters[4].scaleMoveSpeed.x;
					}
					if (mBoss.mParameters[4].nowScale.y < mBoss.mParameters[4].targetScale.y)
					{
						mBoss.mParameters[4].nowScale.y += mBoss.mParameters[4].scaleMoveSpeed.y;
					}
					if (mBoss.mParameters[4].nowScale.x > mBoss.mParameters[4].targetScale.x || mBoss.mParameters[4].nowScale.y > mBoss.mParameters[4].targetScale.y)
					{
						mBoss.mParameters[4].targetScale = new Vector2(0f, 0f);
						mBoss.mParameters[4].animState = 3;
						mBoss.mParameters[4].scaleMoveSpeed.x *= 1.5f;
						mBoss.mParameters[4].scaleMoveSpeed.y *= 1.5f;
					}
				}
				else if (mBoss.mParameters[4].animState == 3)
				{
					mBoss.mParameters[4].nowRotate.z += mBoss.mParameters[4].rotateMoveSpeed.z;
					if (mBoss.mParameters[4].nowRotate.z > 360f)
					{
						mBoss.mParameters[4].nowRotate.z -= 360f;
					}
					else if (mBoss.mParameters[4].nowRotate.z < 0f)
					{
						mBoss.mParameters[4].nowRotate.z += 360f;
					}
					if (mBoss.mParameters[4].nowScale.x > mBoss.mParameters[4].targetScale.x)
					{
						mBoss.mParameters[4].nowScale.x -= mBoss.mParameters[4].scaleMoveSpeed.x;
					}
					if (mBoss.mParameters[4].nowScale.y > mBoss.mParameters[4].targetScale.y)
					{
						mBoss.mParameters[4].nowScale.y -= mBoss.mParameters[4].scaleMoveSpeed.y;
					}
					if (mBoss.mParameters[4].nowScale.x <= mBoss.mParameters[4].targetScale.x || mBoss.mParameters[4].nowScale.y <= mBoss.mParameters[4].targetScale.y)
					{
						mBoss.mParameters[4].targetScale = new Vector2(0f, 0f);
						if (mBoss.mParameters[4].nowScale.x != 0f)
						{
							mBoss.mParameters[4].nowScale.x = 0f;
						}
						if (mBoss.mParameters[4].nowScale.y != 0f)
						{
							mBoss.mParameters[4].nowScale.y = 0f;
						}
					}
				}
				if (mBoss.mParameters[5].animState == 1)
				{
					mBoss.mParameters[5].targetScale = mBoss.mParameters[5].nowScale;
					mBoss.mParameters[5].targetScale.x *= 1.5f;
					mBoss.mParameters[5].targetScale.y *= 1.5f;
					mBoss.mParameters[5].scaleMoveSpeed.x = mBoss.mParameters[5].targetScale.x * 0.02f;
					mBoss.mParameters[5].scaleMoveSpeed.y = mBoss.mParameters[5].targetScale.y * 0.02f;
					// Broom head slot 5 spins the other way, at -20 degrees per call.
					mBoss.mParameters[5].rotateMoveSpeed.z = -20f;
					mBoss.mParameters[5].animState = 2;
				}
				else if (mBoss.mParameters[5].animState == 2)
				{
					mBoss.mParameters[5].nowRotate.z += mBoss.mParameters[5].rotateMoveSpeed.z;
					mBoss.mParameters[5].nowRotate.z %= 360f;
					if (mBoss.mParameters[5].nowScale.x > mBoss.mParameters[5].targetScale.x)
					{
						mBoss.mParameters[5].nowScale.x += mBoss.mParameters[5].scaleMoveSpeed.x;
					}
					if (mBoss.mParameters[5].nowScale.y < mBoss.mParameters[5].targetScale.y)
					{
						mBoss.mParameters[5].nowScale.y += mBoss.mParameters[5].scaleMoveSpeed.y;
					}
					if (mBoss.mParameters[5].nowScale.x < mBoss.mParameters[5].targetScale.x || mBoss.mParameters[5].nowScale.y > mBoss.mParameters[5].targetScale.y)
					{
						mBoss.mParameters[5].targetScale = new Vector2(0f, 0f);
						mBoss.mParameters[5].animState = 3;
						mBoss.mParameters[5].scaleMoveSpeed.x *= 1.5f;
						mBoss.mParameters[5].scaleMoveSpeed.y *= 1.5f;
					}
				}
				else if (mBoss.mParameters[5].animState == 3)
				{
					mBoss.mParameters[5].nowRotate.z += mBoss.mParameters[5].rotateMoveSpeed.z;
					if (mBoss.mParameters[5].nowRotate.z > 360f)
					{
						mBoss.mParameters[5].nowRotate.z -= 360f;
					}
					else if (mBoss.mParameters[5].nowRotate.z < 0f)
					{
						mBoss.mParameters[5].nowRotate.z += 360f;
					}
					if (mBoss.mParameters[5].nowScale.x < mBoss.mParameters[5].targetScale.x)
					{
						mBoss.mParameters[5].nowScale.x -= mBoss.mParameters[5].scaleMoveSpeed.x;
					}
					if (mBoss.mParameters[5].nowScale.y > mBoss.mParameters[5].targetScale.y)
					{
						mBoss.mParameters[5].nowScale.y -= mBoss.mParameters[5].scaleMoveSpeed.y;
					}
					if (mBoss.mParameters[5].nowScale.x >= mBoss.mParameters[5].targetScale.x || mBoss.mParameters[5].nowScale.y <= mBoss.mParameters[5].targetScale.y)
					{
						mBoss.mParameters[5].targetScale = new Vector2(0f, 0f);
						if (mBoss.mParameters[5].nowScale.x != 0f)
						{
							mBoss.mParameters[5].nowScale.x = 0f;
						}
						if (mBoss.mParameters[5].nowScale.y != 0f)
						{
							mBoss.mParameters[5].nowScale.y = 0f;
						}
					}
				}
			}
			break;
		// Holds while mEndDirectionWaitTime counts down to 0; no code in this method leaves case
		// 3.
		case 3:
			if (mBoss.mEndDirectionWaitTime > 0)
			{
				mBoss.mEndDirectionWaitTime--;
			}
			break;
		case 4:
		case 7:
			if (mBoss.xParam > 75f)
			{
				mBoss.xParam -= 5f;
			}
			if (mBoss.mAnimState == 1)
			{
				if (mBoss.mParameters[1].animState == 1)
				{
					// The body picks a height flag when life is below 3, its flag is clear and the
					// vehicle's dragon timer is running: -1 at life 2, 1 at life 1. workRotate.y
					// is reset for the rise used in case 5. Otherwise the flag is cleared.
					if (mBoss.mLife < 3 && mBoss.mParameters[1].parameters[3] == 0 && mSeltabex.GetDragonTimer() > 0f)
					{
						if (mBoss.mLife == 2)
						{
							mBoss.mParameters[1].parameters[3] = -1;
						}
						else if (mBoss.mLife == 1)
						{
							mBoss.mParameters[1].parameters[3] = 1;
						}
						mBoss.mParameters[1].workRotate.y = 0f;
					}
					else
					{
						mBoss.mParameters[1].parameters[3] = 0;
					}
					// The body base eases 1% of the remaining gap per call toward 600 for flag 0,
					// 1400 for flag 1 and -200 for flag -1, each target including heightOffset.
					// Example: base y 600 with flag 1 moves by (1400 - 600) × 0.01 = 8, to 608.
					if (mBoss.mParameters[1].parameters[3] == 0)
					{
						mBoss.mBasePosition[1].y += (300f + (float)heightOffset - mBoss.mBasePosition[1].y) * 0.01f;
					}
					if (mBoss.mParameters[1].parameters[3] == 1)
					{
						mBoss.mBasePosition[1].y += (1100f + (float)heightOffset - mBoss.mBasePosition[1].y) * 0.01f;
					}
					if (mBoss.mParameters[1].parameters[3] == -1)
					{
						mBoss.mBasePosition[1].y += (-500f + (float)heightOffset - mBoss.mBasePosition[1].y) * 0.01f;
					}
					// Body sprite frame 0; DrawUpdate passes parameters[0] to SetParts, and case 5
					// sets it to 1 during the strike.
					mBoss.mParameters[1].parameters[0] = 0;
					mBoss.mParameters[1].workRotate.z += 3f;
					if (mBoss.mParameters[1].workRotate.z >= 360f)
					{
						mBoss.mParameters[1].workRotate.z -= 360f;
					}
					mBoss.mParameters[1].nowPos.y = Boss.SinDeg(mBoss.mParameters[1].workRotate.z) * mBoss.xParam;
				}
				// The arm pivot climbs back toward its 20 degree rest angle at one degree per
				// call, after the strike in case 5 left it at 0.
				if (mBoss.mParameters[7].animState == 1)
				{
					if (mBoss.mParameters[7].nowRotate.z < 20f)
					{
						mBoss.mParameters[7].nowRotate.z++;
					}
					mBoss.mParameters[7].workRotate.z += 3f;
					if (mBoss.mParameters[7].workRotate.z >= 360f)
					{
						mBoss.mParameters[7].workRotate.z -= 360f;
					}
					mBoss.mParameters[7].nowPos.y = Boss.SinDeg(mBoss.mParameters[7].workRotate.z) * mBoss.xParam;
				}
				if (mBoss.mParameters[3].animState == 1)
				{
					mBoss.mParameters[3].workRotate.z += 3f;
					if (mBoss.mParameters[3].workRotate.z >= 360f)
					{
						mBoss.mParameters[3].workRotate.z -= 360f;
					}
					mBoss.mParameters[3].nowPos.y = Boss.SinDeg(mBoss.mParameters[3].workRotate.z) * mBoss.xParam;
				}
				if (mBoss.mParameters[4].animState == 1)
				{
					mBoss.mParameters[4].workRotate.z += 3f;
					if (mBoss.mParameters[4].workRotate.z >= 360f)
					{
						mBoss.mParameters[4].workRotate.z -= 360f;
					}
					mBoss.mParameters[4].nowPos.y = Boss.SinDeg(mBoss.mParameters[4].workRotate.z) * mBoss.xParam;
				}
				// Broom head slot 5 carries the damage window opened at the end of case 5, with
				// parameters[1] as its countdown. A value of 1 in parameters[2] ends the window
				// early: it clears the countdown and aims the head back at 0 at 10 degrees per
				// call. The head turns toward targetRotate by rotateMoveSpeed and is clamped so it
				// cannot overshoot.
				if (mBoss.mParameters[5].animState == 1)
				{
					if (mBoss.mParameters[5].parameters[2] == 1)
					{
						mBoss.mParameters[5].parameters[1] = 0;
						mBoss.mParameters[5].parameters[2] = 0;
						mBoss.mParameters[5].targetRotate.z = 0f;
						mBoss.mParameters[5].rotateMoveSpeed.z = 10f;
					}
					if (mBoss.mParameters[5].nowRotate.z > mBoss.mParameters[5].targetRotate.z)
					{
						mBoss.mParameters[5].nowRotate.z -= mBoss.mParameters[5].rotateMoveSpeed.z;
						if (mBoss.mParameters[5].nowRotate.z < mBoss.mParameters[5].targetRotate.z)
						{
							mBoss.mParameters[5].nowRotate.z = mBoss.mParameters[5].targetRotate.z;
						}
					}
					else if (mBoss.mParameters[5].nowRotate.z < mBoss.mParameters[5].targetRotate.z)
					{
						mBoss.mParameters[5].nowRotate.z += mBoss.mParameters[5].rotateMoveSpeed.z;
						if (mBoss.mParameters[5].nowRotate.z > mBoss.mParameters[5].targetRotate.z)
						{
							mBoss.mParameters[5].nowRotate.z = mBoss.mParameters[5].targetRotate.z;
						}
					}
					if (mBoss.mParameters[5].parameters[1] > 0)
					{
						mBoss.mParameters[5].parameters[1]--;
					}
					// Once the countdown is at zero, the head returns to 0 and damage is switched
					// off with the hit target deactivated. This block repeats on each later call
					// while the countdown stays at zero. Example: a 300-call window opened at the
					// end of case 5 closes here 300 calls later.
					if (mBoss.mParameters[5].parameters[1] <= 0)
					{
						mBoss.mParameters[5].parameters[1] = 0;
						mBoss.mParameters[5].targetRotate.z = 0f;
						mBoss.mParameters[5].rotateMoveSpeed.z = 5f;
						mBoss.mEnableDamageFlg = false;
						mBoss.mBossTarget.SetActiveRecursively(false);
					}
					mBoss.mParameters[5].workRotate.z += 3f;
					if (mBoss.mParameters[5].workRotate.z >= 360f)
					{
						mBoss.mParameters[5].workRotate.z -= 360f;
					}
					mBoss.mParameters[5].nowPos.y = Boss.SinDeg(mBoss.mParameters[5].workRotate.z) * mBoss.xParam;
				}
			}
			break;
		// Strike phase: the bob amplitude grows toward 150. The arm pivot winds back, holds,
		// swings forward, and then spawns attacks spaced by mAttackInterval.
		case 5:
			if (mBoss.xParam < 150f)
			{
				mBoss.xParam += 5f;
			}
			if (mBoss.mAnimState == 1 || mBoss.mAnimState == 2 || mBoss.mAnimState == 3)
			{
				// At life 1, the first call sets the body's flag to 1 and skips that call's bob.
				// While the flag is 1 and workRotate.y is below 180, workRotate.y climbs one
				// degree per call and sin(workRotate.y) is added to the body base y. That totals a
				// rise of about 115 units over 180 calls.
				if (mBoss.mLife == 1 && mBoss.mParameters[1].parameters[3] == 0)
				{
					mBoss.mParameters[1].parameters[3] = 1;
					mBoss.mParameters[1].workRotate.y = 0f;
				}
				else if (mBoss.mParameters[1].animState == 1)
				{
					if (mBoss.mParameters[1].parameters[3] == 1 && mBoss.mParameters[1].workRotate.y < 180f)
					{
						mBoss.mParameters[1].workRotate.y++;
						mBoss.mBasePosition[1].y += Boss.SinDeg(mBoss.mParameters[1].workRotate.y) * 1f;
					}
					// While the arm pivot is in phase 3, the body shows sprite frame 1 through
					// DrawUpdate; this case does not set it back, only cases 4 and 7 do.
					if (mBoss.mParameters[7].animState == 3)
					{
						mBoss.mParameters[1].parameters[0] = 1;
					}
					mBoss.mParameters[1].workRotate.z += 3f;
					mBoss.mParameters[1].workRotate.z %= 360f;
					mBoss.mParameters[1].nowPos.y = Boss.SinDeg(mBoss.mParameters[1].workRotate.z) * mBoss.xParam;
				}
				// Arm pivot, phase 1: loads a 180-call hold counter into parameters[0] and starts
				// winding back.
				if (mBoss.mParameters[7].animState == 1)
				{
					mBoss.mParameters[7].parameters[0] = 180;
					mBoss.mParameters[7].animState = 2;
				}
				else if (mBoss.mParameters[7].animState == 2)
				{
					// Winds back 3 degrees per call while above -60; from the 20 degree rest angle
					// that takes 27 calls and ends at -61. The 180-call hold counts down only
					// after that, and when it expires the attack sound plays and phase 3 begins.
					if (mBoss.mParameters[7].nowRotate.z > -60f)
					{
						mBoss.mParameters[7].nowRotate.z -= 3f;
					}
					mBoss.mParameters[7].workRotate.z += 3f;
					mBoss.mParameters[7].workRotate.z %= 360f;
					mBoss.mParameters[7].nowPos.y = Boss.SinDeg(mBoss.mParameters[7].workRotate.z) * mBoss.xParam;
					if (mBoss.mParameters[7].nowRotate.z <= -60f && mBoss.mParameters[7].parameters[0] > 0)
					{
						mBoss.mParameters[7].parameters[0]--;
					}
					if (mBoss.mParameters[7].parameters[0] <= 0)
					{
						AudioManager.SeOut(SeDataIndex.SE_BOSS_01_BAJO_ATTACK);
						mBoss.mParameters[7].parameters[0] = 0;
						mBoss.mParameters[7].animState = 3;
					}
				}
				else if (mBoss.mParameters[7].animState == 3)
				{
					// Swings forward 5 degrees per call and is pinned at 0 once it reaches or
					// passes it; from -61 that takes 13 calls.
					if (mBoss.mParameters[7].nowRotate.z < 0f)
					{
						mBoss.mParameters[7].nowRotate.z += 5f;
					}
					mBoss.mParameters[7].workRotate.z += 3f;
					mBoss.mParameters[7].workRotate.z %= 360f;
					mBoss.mParameters[7].nowPos.y = Boss.SinDeg(mBoss.mParameters[7].workRotate.z) * mBoss.xParam;
					if (mBoss.mParameters[7].nowRotate.z >= 0f)
					{
						mBoss.mParameters[7].nowRotate.z = 0f;
						// With the arm at rest, each call counts mAttackIntervalCount down. When
						// it runs out, MakeMechanics spawns one attack of mAttackType,
						// mAttackNumCount drops by one and the interval restarts. Example: with
						// mAttackNumCount 3, interval 150 and count 0 on arrival, spawns come at
						// once and then 150 and 300 calls later. The third spawn ends the strike
						// in that same call.
						if (mBoss.mAttackIntervalCount > 0)
						{
							mBoss.mAttackIntervalCount--;
						}
						if (mBoss.mAttackIntervalCount <= 0)
						{
							mBoss.mAttackNumCount--;
							mBoss.mAttackIntervalCount = mBoss.mAttackInterval;
							mBoss.MakeMechanics(mBoss.mAttackType);
						}
						// Ending the strike hands over to case 4. Slot 4 is set to show frame 4,
						// the arm pivot takes the body's work angles so their bobs line up, and
						// broom head slot 5 turns toward -60 at 5 degrees per call. The damage
						// window lasts 300 calls the first time (IsSetUp false) and 600 after
						// that, and the hit target is enabled for it.
						if (mBoss.mAttackNumCount <= 0)
						{
							mBoss.mAnimNo = 4;
							mBoss.mParameters[4].parameters[2] = 0;
							mBoss.mParameters[7].workRotate = mBoss.mParameters[1].workRotate;
							mBoss.mParameters[7].animState = 1;
							mBoss.mParameters[5].targetRotate.z = -60f;
							mBoss.mParameters[5].rotateMoveSpeed.z = 5f;
							if (!mBoss.IsSetUp)
							{
								mBoss.mParameters[5].parameters[1] = 300;
							}
							else
							{
								mBoss.mParameters[5].parameters[1] = 600;
							}
							mBoss.IsSetUp = true;
							mBoss.mEnableDamageFlg = true;
							mBoss.mBossTarget.SetActiveRecursively(true);
						}
					}
				}
				if (mBoss.mParameters[3].animState == 1)
				{
					mBoss.mParameters[3].workRotate.z += 3f;
					mBoss.mParameters[3].workRotate.z %= 360f;
					mBoss.mParameters[3].nowPos.y = Boss.SinDeg(mBoss.mParameters[3].workRotate.z) * mBoss.xParam;
				}
				if (mBoss.mParameters[4].animState == 1)
				{
					mBoss.mParameters[4].workRotate.z += 3f;
					mBoss.mParameters[4].workRotate.z %= 360f;
					mBoss.mParameters[4].nowPos.y = Boss.SinDeg(mBoss.mParameters[4].workRotate.z) * mBoss.xParam;
				}
				// While the arm is in phase 3, broom head slot 5 rocks between 0 and 20 degrees as
				// |cos(2 × workRotate.z)| × 20. With workRotate.z moving 3 degrees per call, that
				// pattern repeats every 30 calls.
				if (mBoss.mParameters[5].animState == 1)
				{
					if (mBoss.mParameters[7].animState == 3)
					{
						mBoss.mParameters[5].nowRotate.z = Boss.CosDeg(mBoss.mParameters[5].workRotate.z * 2f) * 20f;
						if (mBoss.mParameters[5].nowRotate.z < 0f)
						{
							mBoss.mParameters[5].nowRotate.z *= -1f;
						}
					}
					mBoss.mParameters[5].workRotate.z += 3f;
					mBoss.mParameters[5].workRotate.z %= 360f;
					mBoss.mParameters[5].nowPos.y = Boss.SinDeg(mBoss.mParameters[5].workRotate.z) * mBoss.xParam;
				}
			}
			break;
		}
	}

	/// <summary>
	/// Advances the flash counters of slots 1, 7, 3, 4 and 5 by one step per call. Each pair is a
	/// remaining-flash count and a phase in degrees, and a positive count starts a flash.
	/// DrawUpdate feeds the phases of slots 1, 3 and 5 to cosine for their colour and uses slot 4's
	/// to pick a sprite frame.
	/// </summary>
	public static void RedFlashingBAJO(Boss mBoss)
	{
		int partNo = 1;
		if (mBoss.mParameters[partNo].parameters[1] > 0)
		{
			mBoss.mParameters[partNo].parameters[2] += 10;
			// The phase climbs 10 per call and jumps from 90 to 270, so it never rests between 90
			// and 270, where cosine is negative. One flash runs 0, 10 … 80, 270, 280 … 350 and
			// wraps to 0 on the 18th call, when the count drops by one.
			if (mBoss.mParameters[partNo].parameters[2] >= 90 && mBoss.mParameters[partNo].parameters[2] <= 180)
			{
				mBoss.mParameters[partNo].parameters[2] += 180;
			}
			if (mBoss.mParameters[partNo].parameters[2] >= 360)
			{
				mBoss.mParameters[partNo].parameters[2] -= 360;
				mBoss.mParameters[partNo].parameters[1]--;
			}
		}
		partNo = 7;
		if (mBoss.mParameters[partNo].parameters[1] > 0)
		{
			mBoss.mParameters[partNo].parameters[2] += 10;
			if (mBoss.mParameters[partNo].parameters[2] >= 90 && mBoss.mParameters[partNo].parameters[2] <= 180)
			{
				mBoss.mParameters[partNo].parameters[2] += 180;
			}
			if (mBoss.mParameters[partNo].parameters[2] >= 360)
			{
				mBoss.mParameters[partNo].parameters[2] -= 360;
				mBoss.mParameters[partNo].parameters[1]--;
			}
		}
		partNo = 3;
		if (mBoss.mParameters[partNo].parameters[0] > 0)
		{
			mBoss.mParameters[partNo].parameters[1] += 10;
			if (mBoss.mParameters[partNo].parameters[1] >= 90 && mBoss.mParameters[partNo].parameters[1] <= 180)
			{
				mBoss.mParameters[partNo].parameters[1] += 180;
			}
			if (mBoss.mParameters[partNo].parameters[1] >= 360)
			{
				mBoss.mParameters[partNo].parameters[1] -= 360;
				mBoss.mParameters[partNo].parameters[0]--;
			}
		}
		// Slot 4 steps 30 degrees with no jump, so one cycle takes 12 calls. DrawUpdate shows
		// frame 6 for phases below 180 and frame 4 otherwise.
		partNo = 4;
		if (mBoss.mParameters[partNo].parameters[0] > 0)
		{
			mBoss.mParameters[partNo].parameters[1] += 30;
			if (mBoss.mParameters[partNo].parameters[1] >= 360)
			{
				mBoss.mParameters[partNo].parameters[1] -= 360;
				mBoss.mParameters[partNo].parameters[0]--;
			}
		}
		partNo = 5;
		if (mBoss.mParameters[partNo].parameters[3] > 0)
		{
			mBoss.mParameters[partNo].parameters[4] += 10;
			if (mBoss.mParameters[partNo].parameters[4] >= 90 && mBoss.mParameters[partNo].parameters[4] <= 180)
			{
				mBoss.mParameters[partNo].parameters[4] += 180;
			}
			if (mBoss.mParameters[partNo].parameters[4] >= 360)
			{
				mBoss.mParameters[partNo].parameters[4] -= 360;
				mBoss.mParameters[partNo].parameters[3]--;
			}
		}
	}

	/// <summary>
	/// Writes the current layout to the transforms. The body base takes x and z from the anchor
	/// plus distance on each call and keeps the y the animation cases set. The sway and the damage
	/// shake are applied next, each slot's base is then rebuilt from its parent, and sprite frames
	/// and flash colours come last.
	/// </summary>
	public static void DrawUpdate(Boss mBoss)
	{
		mBoss.mBasePosition[1].x = mBoss.mAllBasePosition.x + mBoss.mBaseDistance[1].x;
		mBoss.mBasePosition[1].z = mBoss.mAllBasePosition.z + mBoss.mBaseDistance[1].z;
		// mBossMoveParam rises by one per call up to 100 while an attack is flagged and falls back
		// to 0 otherwise. It scales a horizontal sway of cos(body workRotate.z) × mBossMoveParam;
		// at 100 with workRotate.z at 60, the body shifts 50 units right.
		if (mBoss.mNowAttackFlag)
		{
			if (mBoss.mBossMoveParam < 100)
			{
				mBoss.mBossMoveParam++;
			}
		}
		else if (mBoss.mBossMoveParam > 0)
		{
			mBoss.mBossMoveParam--;
		}
		mBoss.mBasePosition[1].x += Boss.CosDeg(mBoss.mParameters[1].workRotate.z) * (float)mBoss.mBossMoveParam;
		// ApplyDamageShake runs after the sway and before the loop, so any change it makes to the
		// body base reaches the children below.
		mBoss.ApplyDamageShake(1);
		// The body base is finished above, and every other parent has a lower index than its
		// children, so each child reads a parent base already updated in this call. A part's world
		// x and y are its base plus nowPos; z comes from the base alone.
		for (int i = 0; i < 8; i++)
		{
			if (i == 0)
			{
				mBoss.mBasePosition[i] = mBoss.mParts[mBoss.mParameters[i].parentNo].transform.position;
			}
			if (mBoss.mParameters[i].parentNo != -1)
			{
				mBoss.mBasePosition[i].x = mBoss.mBasePosition[mBoss.mParameters[i].parentNo].x + mBoss.mBaseDistance[i].x;
				mBoss.mBasePosition[i].y = mBoss.mBasePosition[mBoss.mParameters[i].parentNo].y + mBoss.mBaseDistance[i].y;
				mBoss.mBasePosition[i].z = mBoss.mBasePosition[mBoss.mParameters[i].parentNo].z + mBoss.mBaseDistance[i].z;
			}
			if (i == 0)
			{
				mBoss.mParts[i].transform.localScale = mBoss.mParameters[i].nowScale;
				mBoss.mParts[i].transform.eulerAngles = mBoss.mParameters[i].nowRotate;
				mBoss.mParts[i].transform.position = new Vector3(mBoss.mBasePosition[i].x + mBoss.mParameters[i].nowPos.x, mBoss.mBasePosition[i].y + mBoss.mParameters[i].nowPos.y, mBoss.mBasePosition[i].z);
			}
			else if (i == 1)
			{
				mBoss.mParts[i].transform.localScale = mBoss.mParameters[i].nowScale;
				mBoss.mParts[i].transform.eulerAngles = mBoss.mParameters[i].nowRotate;
				mBoss.mParts[i].transform.position = new Vector3(mBoss.mBasePosition[i].x + mBoss.mParameters[i].nowPos.x, mBoss.mBasePosition[i].y + mBoss.mParameters[i].nowPos.y, mBoss.mBasePosition[i].z);
			}
			else
			{
				// Slot 2 gets a base computed above but no transform write; it moves with slot 7
				// as that slot's child.
				if (i == 2)
				{
					continue;
				}
				mBoss.mParts[i].transform.localScale = mBoss.mParameters[i].nowScale;
				mBoss.mParts[i].transform.eulerAngles = mBoss.mParameters[i].nowRotate;
				mBoss.mParts[i].transform.position = new Vector3(mBoss.mBasePosition[i].x + mBoss.mParameters[i].nowPos.x, mBoss.mBasePosition[i].y + mBoss.mParameters[i].nowPos.y, mBoss.mBasePosition[i].z);
			}
		}
		// The body's frame comes from its parameters[0]: 0 in cases 4 and 7, and 1 while the arm
		// strikes in case 5.
		mBoss.mParts[1].GetComponent<PartsSprite>().SetParts(15, mBoss.mParameters[1].parameters[0]);
		if (mBoss.mParameters[4].parameters[0] > 0)
		{
			if (mBoss.mParameters[4].parameters[1] < 180)
			{
				mBoss.mParts[4].GetComponent<PartsSprite>().SetParts(15, 6);
			}
			else
			{
				mBoss.mParts[4].GetComponent<PartsSprite>().SetParts(15, 4);
			}
		}
		// This check runs after the blink above, so when slot 4's parameters[2] is 0 or 1, it
		// picks frame 4 or 6 whatever the blink chose.
		if (mBoss.mParameters[4].parameters[2] == 0)
		{
			mBoss.mParts[4].GetComponent<PartsSprite>().SetParts(15, 4);
		}
		else if (mBoss.mParameters[4].parameters[2] == 1)
		{
			mBoss.mParts[4].GetComponent<PartsSprite>().SetParts(15, 6);
		}
		// The second and third colour values are the cosine of each part's flash phase: 1 at phase
		// 0, about 0.17 at 80 and 0 at 270, then back toward 1.
		mBoss.mParts[1].GetComponent<PartsSprite>().SetColor(1f, Boss.CosDeg(mBoss.mParameters[1].parameters[2]), Boss.CosDeg(mBoss.mParameters[1].parameters[2]), 1f);
		mBoss.mParts[2].GetComponent<PartsSprite>().SetColor(1f, Boss.CosDeg(mBoss.mParameters[2].parameters[2]), Boss.CosDeg(mBoss.mParameters[2].parameters[2]), 1f);
		mBoss.mParts[3].GetComponent<PartsSprite>().SetColor(1f, Boss.CosDeg(mBoss.mParameters[3].parameters[1]), Boss.CosDeg(mBoss.mParameters[3].parameters[1]), 1f);
		mBoss.mParts[5].GetComponent<PartsSprite>().SetColor(1f, Boss.CosDeg(mBoss.mParameters[5].parameters[4]), Boss.CosDeg(mBoss.mParameters[5].parameters[4]), 1f);
		// Slot 6 is moved onto slot 5 last, replacing the position the loop gave it.
		mBoss.mParts[6].transform.position = mBoss.mParts[5].transform.position;
	}
}
