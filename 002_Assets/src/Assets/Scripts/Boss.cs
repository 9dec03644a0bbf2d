/*
 * Builds, resets, animates and draws a boss made of one effect object and three sprite parts, with
 * every value kept on the Boss passed in. Init creates the objects and must run before
 * SetUpParams, which lays the parts out around the camera and resets each slot's motion record in
 * mBoss.mParameters. AnimationANGELO steps a two-level state machine (mAnimNo, then mAnimState)
 * that only changes those records. RedFlashingANGELO advances the flash angles. DrawUpdate then
 * turns the records into transforms, sprite frames and a red tint. Slot 1 is the root part, and
 * slots 0 and 2 are placed relative to it.
 */
using System;
using UnityEngine;

/// <summary>
/// Holds no state of its own: every method is static and works on fields of the Boss handed in, so
/// each call must receive the same Boss instance.
/// </summary>
public class Angelo
{

	/// <summary>
	/// Values serve two roles: 0 to 2 index the three-slot mParts and mParameters arrays, while the
	/// full range 0 to 7 is passed to PartsSprite.SetParts as a frame number. The slot named
	/// boss09_wing_01 is given the body, body_damage and body_empty frames, and the slot named
	/// boss09_wing_02 is given frames wing_01 to wing_empty, so a slot's name and the frame it
	/// shows differ.
	/// </summary>
	public enum Boss09_Parts
	{
		boss09_body,
		boss09_wing_01,
		boss09_wing_02,
		boss09_wing_03,
		boss09_wing_04,
		boss09_wing_empty,
		boss09_body_damage,
		boss09_body_empty,
	}


	/// <summary>
	/// Creates one effect object and three part objects from the stage's boss prefab and parents
	/// them under the boss; SetUpParams and DrawUpdate read mParts[0..2] directly, so this must run
	/// first.
	/// </summary>
	public static void Init(Boss mBoss, StageData mStageData)
	{
		mBoss.mParts = new GameObject[3];
		mBoss.mEffectParts = new GameObject[1];

		// Loaded once and assigned to every part's material; the as cast yields null if the asset
		// is missing or is not a texture.
		Texture2D textureSource = Resources.Load("Boss/boss09") as Texture2D;

		// The effect part only gets an anchor and a zero scale, which keeps it invisible; nothing
		// in this file changes it afterwards.
		for (int no = 0; no < 1; ++no)
		{
			mBoss.mEffectParts[no] = (GameObject)UnityEngine.Object.Instantiate(mStageData.mBossPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
			mBoss.mEffectParts[no].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
			mBoss.mEffectParts[no].transform.localScale = new Vector2(0f, 0f);
			mBoss.mEffectParts[no].transform.eulerAngles = new Vector3(0f, 0f, 0f);
			mBoss.mEffectParts[no].transform.position = new Vector3(0f, 0f, 0f);
			mBoss.mEffectParts[no].transform.parent = mBoss.transform;
		}

		// Slot 0 starts at scale zero; SetUpParams later gives it scale 2 from
		// mParameters[0].nowScale.
		mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_body] = (GameObject)UnityEngine.Object.Instantiate(mStageData.mBossPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
		mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_body].GetComponent<PartsSprite>().SetParts(23, (int)Angelo.Boss09_Parts.boss09_body, 0, 1, 1);
		mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_body].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
		mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_body].transform.localScale = new Vector2(0f, 0f);
		mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_body].transform.eulerAngles = new Vector3(0f, 0f, 0f);
		mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_body].transform.position = new Vector3(0f, 0f, 0f);
		mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_body].GetComponent<Renderer>().material.mainTexture = textureSource;

		// Slot 1 is the only part created at scale 1, bottom-anchored here and re-anchored at
		// middle-center by SetUpParams.
		mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_wing_01] = (GameObject)UnityEngine.Object.Instantiate(mStageData.mBossPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
		mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_wing_01].GetComponent<PartsSprite>().SetParts(23, (int)Angelo.Boss09_Parts.boss09_body);
		mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_wing_01].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER);
		mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_wing_01].transform.localScale = new Vector2(1f, 1f);
		mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_wing_01].transform.eulerAngles = new Vector3(0f, 0f, 0f);
		mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_wing_01].transform.position = new Vector3(0f, 0f, 0f);
		mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_wing_01].GetComponent<Renderer>().material.mainTexture = textureSource;

		// Slot 2 starts with the wing_01 frame at zero scale; SetUpParams switches it to
		// middle-left so its left edge sits on the transform position.
		mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_wing_02] = (GameObject)UnityEngine.Object.Instantiate(mStageData.mBossPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
		mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_wing_02].GetComponent<PartsSprite>().SetParts(23, (int)Angelo.Boss09_Parts.boss09_wing_01);
		mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_wing_02].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
		mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_wing_02].transform.localScale = new Vector2(0f, 0f);
		mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_wing_02].transform.eulerAngles = new Vector3(0f, 0f, 0f);
		mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_wing_02].transform.position = new Vector3(0f, 0f, 0f);
		mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_wing_02].GetComponent<Renderer>().material.mainTexture = textureSource;

		// The later transform.position writes in DrawUpdate are world-space, so the boss
		// transform's own position does not offset the parts.
		mBoss.mParts[0].transform.parent = mBoss.transform;
		mBoss.mParts[1].transform.parent = mBoss.transform;
		mBoss.mParts[2].transform.parent = mBoss.transform;
	}


	/// <summary>
	/// Restores life and the attack counters; life comes from entry 8 of BossSpeed.StartLife.
	/// </summary>
	public static void ResetParam(Boss mBoss)
	{
		mBoss.mLife = BossSpeed.StartLife[8];

		mBoss.mAttackType = 1;
		mBoss.mNowAttackFlag = false;
		// These count and interval values are replaced whenever ResetAttackTypeParam runs, since
		// it always sets both.
		mBoss.mAttackNum = 3;
		mBoss.mAttackNumCount = 0;
		mBoss.mAttackInterval = 180;
		mBoss.mAttackIntervalCount = 0;
	}


	/// <summary>
	/// Picks the attack type from the current endless-course table number. Table 16 gives type 4:
	/// one attack, interval 0 and mAnimNo 6. Any other number gives type 1 with one attack and
	/// interval 0.
	/// </summary>
	public static void ResetAttackTypeParam(Boss mBoss, StageData mStageData)
	{
		int i = mStageData.GetNowEndlessCourseTableNo1();

		mBoss.mAttackType = 1;
		if (i == 16)
		{
			mBoss.mAttackType = 4;
		}

		if (mBoss.mAttackType == 1)
		{
			mBoss.mAttackNum = 1;
			mBoss.mAttackInterval = 0;
		}
		else if (mBoss.mAttackType == 2)
		{
			mBoss.mAttackNum = 2;
			mBoss.mAttackInterval = 0;
		}
		else if (mBoss.mAttackType == 3)
		{
			mBoss.mAttackNum = 3;
			mBoss.mAttackInterval = 0;
		}
		else if (mBoss.mAttackType == 4)
		{
			mBoss.mAttackNum = 1;
			mBoss.mAttackInterval = 0;
			// Only type 4 changes the animation; it selects sequence 6 in AnimationANGELO, which
			// moves slot 1 out to x -1600 and holds it there for 180 calls.
			mBoss.mAnimNo = 6;
		}
	}


	/// <summary>
	/// Arrays that already exist are reused and cleared, but mParameters entries are always
	/// replaced with new BossParts, so any earlier per-slot counters are lost.
	/// </summary>
	public static void SetUpParams(Boss mBoss, float cameraX, float cameraY)
	{
		if (mBoss.mBaseDistance == null)
		{
			mBoss.mBaseDistance = new Vector3[3];
		}
		int length = mBoss.mBaseDistance.Length;
		for (int i = 0; i < length; i++)
		{
			mBoss.mBaseDistance[i] = default(Vector3);
		}
		if (mBoss.mBasePosition == null)
		{
			mBoss.mBasePosition = new Vector3[3];
		}
		length = mBoss.mBasePosition.Length;
		for (int i = 0; i < length; i++)
		{
			mBoss.mBaseDistance[i] = default(Vector3);
		}
		if (mBoss.mParameters == null)
		{
			mBoss.mParameters = new BossParts[3];
		}
		length = mBoss.mParameters.Length;
		for (int i = 0; i < length; i++)
		{
			mBoss.mParameters[i] = new BossParts();
		}
		// The whole-boss base is the camera position plus a zero offset; for example, camera (100,
		// 50) gives (100, 50, 0).
		mBoss.mAllBasePositionDistance = new Vector3(0f, 0f, 0f);
		mBoss.mAllBasePosition.x = cameraX + mBoss.mAllBasePositionDistance.x;
		mBoss.mAllBasePosition.y = cameraY + mBoss.mAllBasePositionDistance.y;
		mBoss.mAllBasePosition.z = 0f;
		// Subtracting -9 gives slot 1 a z offset of +9, while slots 0 and 2 sit 0.1 lower in z
		// than their parent.
		float bodyDepth = -9f;
		mBoss.mBaseDistance[0].x = 0f;
		mBoss.mBaseDistance[0].y = 0f;
		mBoss.mBaseDistance[0].z = -0.1f;
		// Slot 1 sits 700 right of and 200 above the whole-boss base; with camera x 100 its base x
		// is 800.
		mBoss.mBaseDistance[1].x = 700f;
		mBoss.mBaseDistance[1].y = 200f;
		mBoss.mBaseDistance[1].z = 0f - bodyDepth;
		mBoss.mBaseDistance[2].x = 200f;
		mBoss.mBaseDistance[2].y = 200f;
		mBoss.mBaseDistance[2].z = -0.1f;
		mBoss.mBasePosition[1].x = mBoss.mAllBasePosition.x + mBoss.mBaseDistance[1].x;
		mBoss.mBasePosition[1].y = mBoss.mAllBasePosition.x + mBoss.mBaseDistance[1].y;
		mBoss.mBasePosition[1].z = mBoss.mAllBasePosition.x + mBoss.mBaseDistance[1].z;
		mBoss.mBasePosition[0].x = mBoss.mBasePosition[1].x + mBoss.mBaseDistance[0].x;
		mBoss.mBasePosition[0].y = mBoss.mBasePosition[1].y + mBoss.mBaseDistance[0].y;
		mBoss.mBasePosition[0].z = mBoss.mBasePosition[1].z + mBoss.mBaseDistance[0].z;
		mBoss.mBasePosition[2].x = mBoss.mBasePosition[1].x + mBoss.mBaseDistance[2].x;
		mBoss.mBasePosition[2].y = mBoss.mBasePosition[1].y + mBoss.mBaseDistance[2].y;
		mBoss.mBasePosition[2].z = mBoss.mBasePosition[1].z + mBoss.mBaseDistance[2].z;
		// Slot 1 is the root and slots 0 and 2 follow it. DrawUpdate indexes mParts with slot 0's
		// parentNo unconditionally, so that value must never be -1.
		mBoss.mParameters[0].parentNo = 1;
		mBoss.mParameters[1].parentNo = -1;
		mBoss.mParameters[2].parentNo = 1;
		mBoss.mParameters[0].nowPos.x = 0f;
		mBoss.mParameters[0].nowPos.y = 0f;
		mBoss.mParameters[0].nowPos.z = 0f;
		mBoss.mParameters[0].nowScale = new Vector2(2f, 2f);
		mBoss.mParameters[0].nowRotate = new Vector3(0f, 0f, 0f);
		// Slot 1 starts offset (500, 700) and rotated 135 degrees; entrance sequence 1 replaces
		// this with (1000, 1500) before sliding it in.
		mBoss.mParameters[1].nowPos.x = 500f;
		mBoss.mParameters[1].nowPos.y = 700f;
		mBoss.mParameters[1].nowPos.z = 0f;
		mBoss.mParameters[1].nowScale = new Vector2(1.5f, 1.5f);
		mBoss.mParameters[1].nowRotate = new Vector3(0f, 0f, 135f);
		mBoss.mParameters[2].nowPos.x = 0f;
		mBoss.mParameters[2].nowPos.y = 0f;
		mBoss.mParameters[2].nowPos.z = 0f;
		mBoss.mParameters[2].nowScale = new Vector2(1.5f, 1.5f);
		mBoss.mParameters[2].nowRotate = new Vector3(0f, 0f, 0f);
		// Targets copy the starting pose and every speed is zeroed. The inner loop writes
		// parameters[0..5], so each BossParts must hold at least six entries. They store the flash
		// counters, flash angles, the wing frame timer and offset, and the body frame selector.
		for (int j = 0; j < 3; j++)
		{
			mBoss.mParameters[j].workPos = new Vector3(0f, 0f, 0f);
			mBoss.mParameters[j].workScale = new Vector2(1f, 1f);
			mBoss.mParameters[j].workRotate = new Vector3(0f, 0f, 0f);
			mBoss.mParameters[j].targetPos.x = mBoss.mParameters[j].nowPos.x;
			mBoss.mParameters[j].targetPos.y = mBoss.mParameters[j].nowPos.y;
			mBoss.mParameters[j].targetPos.z = mBoss.mParameters[j].nowPos.z;
			mBoss.mParameters[j].targetScale = mBoss.mParameters[j].nowScale;
			mBoss.mParameters[j].targetRotate = mBoss.mParameters[j].nowRotate;
			mBoss.mParameters[j].posMoveSpeed.x = 0f;
			mBoss.mParameters[j].posMoveSpeed.y = 0f;
			mBoss.mParameters[j].posMoveSpeed.z = 0f;
			mBoss.mParameters[j].scaleMoveSpeed = new Vector2(0f, 0f);
			mBoss.mParameters[j].rotateMoveSpeed = new Vector3(0f, 0f, 0f);
			for (int k = 0; k < 6; k++)
			{
				mBoss.mParameters[j].parameters[k] = 0;
			}
		}
		// Reapplies frames and anchors over those set by Init: slot 1 becomes middle-center and
		// slot 2 middle-left. DrawUpdate recomputes all positions from the base positions, so the
		// positions set here are provisional.
		mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_body].GetComponent<PartsSprite>().SetParts(23, (int)Angelo.Boss09_Parts.boss09_body, 0, 1, 1);
		mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_body].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
		mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_body].transform.localScale = mBoss.mParameters[0].nowScale;
		mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_body].transform.eulerAngles = new Vector3(0f, 0f, 0f);
		mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_body].transform.position = mBoss.mParameters[1].nowPos;
		mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_wing_01].GetComponent<PartsSprite>().SetParts(23, (int)Angelo.Boss09_Parts.boss09_body);
		mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_wing_01].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
		mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_wing_01].transform.localScale = mBoss.mParameters[1].nowScale;
		mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_wing_01].transform.eulerAngles = mBoss.mParameters[1].nowRotate;
		mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_wing_01].transform.position = mBoss.mParameters[1].nowPos;
		mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_wing_02].GetComponent<PartsSprite>().SetParts(23, (int)Angelo.Boss09_Parts.boss09_wing_01);
		mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_wing_02].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_LEFT);
		mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_wing_02].transform.localScale = mBoss.mParameters[2].nowScale;
		mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_wing_02].transform.eulerAngles = mBoss.mParameters[2].nowRotate;
		mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_wing_02].transform.position = mBoss.mParameters[2].nowPos;
		// animState 1 enables the per-slot movement blocks in AnimationANGELO, which test it
		// before moving a part.
		mBoss.mParameters[0].animState = 1;
		mBoss.mParameters[1].animState = 1;
		mBoss.mParameters[2].animState = 1;
	}


	/// <summary>
	/// Advances the red flash on slots 1 and 2. On slot 1, parameters[1] counts the remaining
	/// flashes and parameters[2] is an angle in degrees. Slot 2 uses parameters[2] and
	/// parameters[3] for the same roles. DrawUpdate feeds each angle through CosDeg into the green
	/// and blue channels.
	/// </summary>
	public static void RedFlashingANGELO(Boss mBoss)
	{
		if (mBoss.mParameters[1].parameters[1] > 0)
		{
			// Steps 10 degrees per call. Landing anywhere in 90..180 jumps ahead by 180, so the
			// angle only takes values in 0..80 and 270..350, where the cosine stays at or above
			// zero.
			mBoss.mParameters[1].parameters[2] += 10;
			if (mBoss.mParameters[1].parameters[2] >= 90 && mBoss.mParameters[1].parameters[2] <= 180)
			{
				mBoss.mParameters[1].parameters[2] += 180;
			}
			// From 0, one flash takes 18 calls: 10..80 in eight, 270 on the ninth, 280..350 in
			// eight more, then the wrap to 0 on the eighteenth, which spends one flash.
			if (mBoss.mParameters[1].parameters[2] >= 360)
			{
				mBoss.mParameters[1].parameters[2] -= 360;
				mBoss.mParameters[1].parameters[1]--;
			}
		}
		if (mBoss.mParameters[2].parameters[2] > 0)
		{
			// Same stepping for slot 2, with counter and angle one index higher, so each of its
			// flashes also takes 18 calls.
			mBoss.mParameters[2].parameters[3] += 10;
			if (mBoss.mParameters[2].parameters[3] >= 90 && mBoss.mParameters[2].parameters[3] <= 180)
			{
				mBoss.mParameters[2].parameters[3] += 180;
			}
			if (mBoss.mParameters[2].parameters[3] >= 360)
			{
				mBoss.mParameters[2].parameters[3] -= 360;
				mBoss.mParameters[2].parameters[2]--;
			}
		}
	}


	/// <summary>
	/// Passes two points taken from slot 1's current transform to StageData.AddStage with 175. Both
	/// points lie 200 above slot 1; the first is 200 to its right and the second 120 further. For
	/// example, slot 1 at (300, 100) gives (500, 300) and (620, 300), with z left at 0.
	/// </summary>
	public static void HitAction(Boss mBoss, StageData mStageData)
	{
		Vector3 vector = new Vector3(0f, 0f, 0f);
		Vector3 vector2 = new Vector3(0f, 0f, 0f);
		vector.x = mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_wing_01].transform.position.x + 200f;
		vector2.x = vector.x + 120f;
		// The chained assignment gives both points the same y.
		vector2.y = (vector.y = mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_wing_01].transform.position.y + 200f);
		mStageData.AddStage(vector, vector2, 175, null);
	}


	/// <summary>
	/// Runs one step of the sequence chosen by mAnimNo. Within it, state 1 sets up and the later
	/// states run once per call. Sequences 1, 5 and 6 end in sequence 4, and sequence 2 ends in 3.
	/// Only mParameters changes here, except that sequence 4 also reads slot 1's transform from the
	/// last DrawUpdate.
	/// </summary>
	public static void AnimationANGELO(Boss mBoss, StageData mStageData, SeltabexVehicle mSeltabex)
	{
		switch (mBoss.mAnimNo)
		{
		// Sequence 0 leaves every part where it is.
		case 0:
			break;

		case 1:
			switch (mBoss.mAnimState)
			{
			case 1:
				// Entrance setup: slot 1 starts at offset (1000, 1500) and slides toward zero at
				// 100/42 ≈ 2.38 and 150/42 ≈ 3.57 per call, so both axes need 420 calls. Rotation
				// starts at 135; its speed begins at 45/280 ≈ 0.161 and grows by about 0.00096
				// each call, so it reaches zero in roughly 390 calls.
				mBoss.mAnimState = 2;
				mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].nowPos.x = 1000f;
				mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].nowPos.y = 1500f;
				mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].nowRotate.z = 135f;
				mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].posMoveSpeed.x = 100f / 42f;
				mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].posMoveSpeed.y = 150f / 42f;
				mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].rotateMoveSpeed.z = 45f / 280f;
				mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].workRotate.z = 45f / 280f / 168f;
				break;

			case 2:
			{
				// doneCount is rebuilt each call and counts the axes already at or below zero.
				// Sequence 4 starts only when x, y and rotation are all done in the same call.
				// Each test comes before its subtraction, so a value can end slightly below zero.
				int doneCount = 0;
				if (mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].animState == 1)
				{
					doneCount = 0;
					if (mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].nowPos.x > 0f)
					{
						mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].nowPos.x -= mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].posMoveSpeed.x;
					}
					else
					{
						doneCount++;
					}
					if (mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].nowPos.y > 0f)
					{
						mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].nowPos.y -= mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].posMoveSpeed.y;
					}
					else
					{
						doneCount++;
					}
					if (mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].nowRotate.z > 0f)
					{
						mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].rotateMoveSpeed.z += mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].workRotate.z;
						mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].nowRotate.z -= mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].rotateMoveSpeed.z;
					}
					else
					{
						mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].rotateMoveSpeed.z = 45f / 280f;
						doneCount++;
					}
					if (doneCount == 3)
					{
						mBoss.mAnimNo = 4;
						mBoss.mAnimState = 1;
					}
				}
				// Slot 2 bobs meanwhile: workRotate.z advances 2 degrees per call, giving nowPos.y
				// a 30-unit sine with a 180-call period.
				if (mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_02].animState == 1)
				{
					mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_02].workRotate.z += 2f;
					if (mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_02].workRotate.z > 360f)
					{
						mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_02].workRotate.z -= 360f;
					}
					mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_02].nowPos.y = Boss.SinDeg(mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_02].workRotate.z) * 30f;
				}
				break;
			}
			}
			break;

		// Sequence 2 sinks slot 1. Its speed starts at -0.2, gains -0.1 per call and is capped at
		// -5, which takes 48 calls. Slot 1 also turns 0.4 degrees per call, kept within 0..360.
		case 2:
			switch (mBoss.mAnimState)
			{
			case 1:
				mBoss.mAnimState = 2;
				for (int i = 0; i < 3; i++)
				{
					mBoss.mParameters[i].animState = 1;
				}
				mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].posMoveSpeed.y = -0.2f;
				break;

			case 2:
				// The test runs before this call's move, and the move below still applies on the
				// call that switches to sequence 3.
				if (mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].nowPos.y < -1300f)
				{
					mBoss.mAnimNo = 3;
					mBoss.mAnimState = 1;
				}
				if (mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].animState == 1)
				{
					mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].posMoveSpeed.y -= 0.1f;
					if (mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].posMoveSpeed.y < -5f)
					{
						mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].posMoveSpeed.y = -5f;
					}
					mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].nowPos.y += mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].posMoveSpeed.y;
					mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].nowRotate.z -= 0.4f;
					if (mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].nowRotate.z < 0f)
					{
						mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].nowRotate.z += 360f;
					}
					break;
				}
				break;

			case 3:
				mBoss.mAnimNo = 3;
				break;
			}
			break;

		case 3:
			// Sequence 3 moves nothing; it only counts mEndDirectionWaitTime down to zero and
			// never below.
			if (mBoss.mEndDirectionWaitTime > 0)
			{
				mBoss.mEndDirectionWaitTime--;
			}
			break;

		case 4:
			switch (mBoss.mAnimState)
			{
			case 1:
				mBoss.mAnimState = 2;
				for (int j = 0; j < 3; j++)
				{
					mBoss.mParameters[j].animState = 1;
				}
				// Picks a target x offset from GetRandom(500, 700), measured from the whole-boss
				// base.
				mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].workPos.x = (float)mStageData.GetRandom(500, 700);
				break;

			case 2:
			{
				// Leftover tilt unwinds 2 degrees per call; from 135 it stops at -1, because the
				// test comes before the step.
				if (mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].nowRotate.z > 0f)
				{
					mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].nowRotate.z -= 2f;
				}
				if (mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].animState == 1)
				{
					if (!mSeltabex.IsMiss())
					{
						// Unless mSeltabex reports a miss, slot 1 closes 1% of the vertical gap to
						// mSeltabex each call, measured from its drawn y; a 300-unit gap moves it
						// by 3.
						mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].nowPos.y += (mSeltabex.GetPosY() - mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_wing_01].transform.position.y) * 0.01f;
					}
					// The horizontal pull uses the same 1% toward the base plus the random offset.
					// Mathf.Sqrt(diffX * diffX) is |diffX|, so a new target is drawn once slot 1
					// is within 100 of the current one.
					float diffX = mBoss.mAllBasePosition.x + mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].workPos.x - mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_wing_01].transform.position.x;
					mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].nowPos.x += diffX * 0.01f;
					if (Mathf.Sqrt(diffX * diffX) < 100f)
					{
						mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].workPos.x = (float)mStageData.GetRandom(500, 700);
					}
				}
				if (mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_02].animState == 1)
				{
					mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_02].workRotate.z += 2f;
					if (mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_02].workRotate.z > 360f)
					{
						mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_02].workRotate.z -= 360f;
					}
					mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_02].nowPos.y = Boss.SinDeg(mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_02].workRotate.z) * 30f;
				}
				break;
			}
			}
			break;

		// Sequence 5 has four states. State 1 plays the attack sound and sets a 30-call wait.
		// State 2 tilts slot 1 and then runs it left. State 3 drifts and calls MakeMechanics on a
		// frame cycle. State 4 brings slot 1 back to offset zero.
		case 5:
			switch (mBoss.mAnimState)
			{
			case 1:
				mBoss.mAnimState = 2;
				mBoss.mSeWaitTime = 30;
				AudioManager.SeOut(SeDataIndex.SE_BOSS_09_ANGELO_ATTACK);
				for (int k = 0; k < 3; k++)
				{
					mBoss.mParameters[k].animState = 1;
				}
				break;

			case 2:
				// mSeWaitTime-- tests the value before decrementing. While the tilt is under 30,
				// the else-if adds the 1 back, so the wait holds until slot 1 has tilted 30
				// degrees (15 calls from 0). It then counts 30 down, and the run starts on the
				// 31st call.
				if (mBoss.mSeWaitTime-- <= 0)
				{
					mBoss.mSeWaitTime = 0;
					// Runs 12 left and 2 down per call; from x 0, reaching -1350 takes 113 calls.
					mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].nowPos.x -= 12f;
					if (mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].nowPos.x <= -1350f)
					{
						mBoss.mAnimState = 3;
					}
					mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].nowPos.y -= 2f;
				}
				else if (mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].nowRotate.z < 30f)
				{
					mBoss.mSeWaitTime++;
					mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].nowRotate.z += 2f;
				}
				else
				{
					mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].rotateMoveSpeed.z = 45f / 280f;
				}
				break;

			case 3:
				if (!mSeltabex.IsMiss())
				{
					mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].nowPos.x -= 8f;
					mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].nowPos.y -= 1f;
				}
				// Slot 2's parameters[1] is a 7-call frame timer and parameters[0] is the wing
				// frame offset 0..3. Each time the offset reaches 4 it wraps and MakeMechanics is
				// called, so once the timer is running this happens every 28 calls.
				mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_02].parameters[1]--;
				if (mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_02].parameters[1] <= 0)
				{
					mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_02].parameters[1] = 7;
					mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_02].parameters[0]++;
					if (mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_02].parameters[0] >= 4)
					{
						mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_02].parameters[0] = 0;
						mBoss.MakeMechanics(mBoss.mAttackType, null);
						// A count of 1 or less starts the return. Otherwise the count drops by one
						// and the cycle repeats, so a count of 3 gives three MakeMechanics calls
						// before the return.
						if (mBoss.mAttackNumCount <= 1)
						{
							// Sets a velocity back toward offset zero, capped at 30 per call; a
							// vector shorter than 30 is used whole, so the next step lands
							// exactly. From (-1400, -100) the distance is about 1403.6 and the
							// step about (29.9, 2.1).
							float backX = 0f - mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].nowPos.x;
							float backY = 0f - mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].nowPos.y;
							float backDist = Mathf.Sqrt(backX * backX + backY * backY);
							if (backDist < 30f)
							{
								mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].posMoveSpeed.x = backX;
								mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].posMoveSpeed.y = backY;
							}
							else
							{
								mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].posMoveSpeed.x = 30f * backX / backDist;
								mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].posMoveSpeed.y = 30f * backY / backDist;
							}
							mBoss.mAnimState = 4;
						}
						else
						{
							mBoss.mAttackNumCount--;
						}
					}
				}
				break;

			case 4:
				// Arrival needs |x| under 50. The x step never exceeds 30, so this 100-wide window
				// cannot be skipped. On arrival mAnimNo becomes 4 and mAttackNumCount drops,
				// floored at 0.
				mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].nowPos.x += mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].posMoveSpeed.x;
				mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].nowPos.y += mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].posMoveSpeed.y;
				float offsetX = 0f - mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].nowPos.x;
				if (offsetX > -50f && offsetX < 50f)
				{
					mBoss.mAnimNo = 4;
					if ((mBoss.mAttackNumCount -= 1) <= 0)
					{
						mBoss.mAttackNumCount = 0;
					}
				}
				// The wing frames keep cycling every 7 calls during the return, with no
				// MakeMechanics call.
				mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_02].parameters[1] -= 1;
				if (mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_02].parameters[1] <= 0)
				{
					mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_02].parameters[1] = 7;
					mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_02].parameters[0] += 1;
					if (mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_02].parameters[0] >= 4)
					{
						mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_02].parameters[0] = 0;
					}
				}
				break;
			}
			break;

		case 6:
			switch (mBoss.mAnimState)
			{
			case 1:
				mBoss.mAnimState = 2;
				for (int l = 0; l < 3; l++)
				{
					mBoss.mParameters[l].animState = 1;
				}
				// Offset 4 shows the wing_empty frame, and parameters[3] = 2 makes DrawUpdate show
				// body_empty on slot 1. The velocity toward (-1600, 300) is capped at 8 per call.
				// From (0, 0) the step is about (-7.86, 1.47), and x enters the ±30 window in
				// about 200 calls.
				mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_02].parameters[0] = 4;
				mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].parameters[3] = 2;
				{
					float moveX = -1600f - mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].nowPos.x;
					float moveY = 300f - mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].nowPos.y;
					float moveDist = Mathf.Sqrt(moveX * moveX + moveY * moveY);
					if (moveDist < 8f)
					{
						mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].posMoveSpeed.x = moveX;
						mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].posMoveSpeed.y = moveY;
					}
					else
					{
						mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].posMoveSpeed.x = 8f * moveX / moveDist;
						mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].posMoveSpeed.y = 8f * moveY / moveDist;
					}
				}
				break;

			case 2:
			{
				mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].nowPos.x += mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].posMoveSpeed.x;
				mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].nowPos.y += mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].posMoveSpeed.y;
				float leftX = -1600f - mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].nowPos.x;
				// The 60-wide window exceeds the largest 8-unit step, so it cannot be overshot.
				// Arrival starts a 180-call hold in state 3.
				if (leftX > -30f && leftX < 30f)
				{
					mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_02].parameters[1] = 180;
					mBoss.mAnimState = 3;
				}
				break;
			}
			case 3:
				mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_02].parameters[1]--;
				// After the hold, the frames return to wing offset 0 and the normal body frame,
				// and a return velocity capped at 30 is set as in sequence 5.
				if (mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_02].parameters[1] <= 0)
				{
					mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_02].parameters[0] = 0;
					mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].parameters[3] = 0;
					{
						float returnX = 0f - mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].nowPos.x;
						float returnY = 0f - mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].nowPos.y;
						float returnDist = Mathf.Sqrt(returnX * returnX + returnY * returnY);
						if (returnDist < 30f)
						{
							mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].posMoveSpeed.x = returnX;
							mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].posMoveSpeed.y = returnY;
						}
						else
						{
							mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].posMoveSpeed.x = 30f * returnX / returnDist;
							mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].posMoveSpeed.y = 30f * returnY / returnDist;
						}
						mBoss.mAnimState = 4;
					}
				}
				break;

			case 4:
			{
				// Same return as sequence 5 state 4: arrival within 50 of zero switches to
				// sequence 4 and lowers mAttackNumCount, floored at 0.
				mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].nowPos.x += mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].posMoveSpeed.x;
				mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].nowPos.y += mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].posMoveSpeed.y;
				float centerX = 0f - mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].nowPos.x;
				if (centerX > -50f && centerX < 50f)
				{
					mBoss.mAnimNo = 4;
					if ((mBoss.mAttackNumCount -= 1) <= 0)
					{
						mBoss.mAttackNumCount = 0;
					}
				}
				mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_02].parameters[1] -= 1;
				if (mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_02].parameters[1] <= 0)
				{
					mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_02].parameters[1] = 7;
					mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_02].parameters[0] += 1;
					if (mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_02].parameters[0] >= 4)
					{
						mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_02].parameters[0] = 0;
					}
				}
				break;
			}
			}
			// Runs after every state of sequence 6: workRotate.z advances 1 degree per call, and
			// slot 1's nowPos.y becomes a 20-unit sine of it, with a 360-call period.
			mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].workRotate.z++;
			if (mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].workRotate.z > 360f)
			{
				mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].workRotate.z -= 360f;
			}
			mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].nowPos.y = Boss.SinDeg(mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].workRotate.z) * 20f;
			break;
		}
	}


	/// <summary>
	/// Turns the per-slot records into transforms, sprite frames and tint. Slot 1's base is
	/// refreshed first because slots 0 and 2 add their offsets to it inside the loop, before i
	/// reaches 1.
	/// </summary>
	public static void DrawUpdate(Boss mBoss)
	{
		mBoss.mBasePosition[1].x = mBoss.mAllBasePosition.x + mBoss.mBaseDistance[1].x;
		mBoss.mBasePosition[1].y = mBoss.mAllBasePosition.y + mBoss.mBaseDistance[1].y;
		mBoss.mBasePosition[1].z = mBoss.mAllBasePosition.z + mBoss.mBaseDistance[1].z;
		// Runs after slot 1's base is rebuilt and before any part is placed from it.
		mBoss.ApplyDamageShake(1);
		for (int i = 0; i < 3; i++)
		{
			if (i == 0)
			{
				mBoss.mBasePosition[i] = mBoss.mParts[mBoss.mParameters[i].parentNo].transform.position;
			}
			if (mBoss.mParameters[i].parentNo != -1)
			{
				// A child's base is its parent's base plus its fixed distance; with slot 1 at
				// (800, 250, 9), slot 0 gets (800, 250, 8.9) and slot 2 gets (1000, 450, 8.9).
				mBoss.mBasePosition[i].x = mBoss.mBasePosition[mBoss.mParameters[i].parentNo].x + mBoss.mBaseDistance[i].x;
				mBoss.mBasePosition[i].y = mBoss.mBasePosition[mBoss.mParameters[i].parentNo].y + mBoss.mBaseDistance[i].y;
				mBoss.mBasePosition[i].z = mBoss.mBasePosition[mBoss.mParameters[i].parentNo].z + mBoss.mBaseDistance[i].z;
			}
			if (i == 0)
			{
				mBoss.mParts[i].transform.localScale = mBoss.mParameters[i].nowScale;
				mBoss.mParts[i].transform.eulerAngles = mBoss.mParameters[i].nowRotate;
				// Slots 0 and 1 sit at their base plus nowPos in x and y; z comes from the base
				// alone.
				mBoss.mParts[i].transform.position = new Vector3(mBoss.mBasePosition[i].x + mBoss.mParameters[i].nowPos.x, mBoss.mBasePosition[i].y + mBoss.mParameters[i].nowPos.y, mBoss.mBasePosition[i].z);
			}
			else if (i == 2)
			{
				// Slot 2 adds slot 1's rotation to its own and is placed from slot 1's transform,
				// written at i = 1 in this same loop. Its nowPos.x is scaled by the cosine and
				// nowPos.y by the sine of slot 1's angle, so at 90 degrees a bob of 30 rises the
				// full 30.
				mBoss.mParts[i].transform.localScale = mBoss.mParameters[i].nowScale;
				mBoss.mParts[i].transform.eulerAngles = new Vector3(mBoss.mParameters[i].nowRotate.x, mBoss.mParameters[i].nowRotate.y, mBoss.mParameters[i].nowRotate.z + mBoss.mParameters[1].nowRotate.z);
				mBoss.mParts[i].transform.position = new Vector3(mBoss.mParts[1].transform.position.x + Boss.CosDeg(mBoss.mParameters[1].nowRotate.z) * mBoss.mParameters[i].nowPos.x, mBoss.mParts[1].transform.position.y + Boss.SinDeg(mBoss.mParameters[1].nowRotate.z) * mBoss.mParameters[i].nowPos.y, mBoss.mBasePosition[i].z);
			}
			else
			{
				mBoss.mParts[i].transform.localScale = mBoss.mParameters[i].nowScale;
				mBoss.mParts[i].transform.eulerAngles = mBoss.mParameters[i].nowRotate;
				mBoss.mParts[i].transform.position = new Vector3(mBoss.mBasePosition[i].x + mBoss.mParameters[i].nowPos.x, mBoss.mBasePosition[i].y + mBoss.mParameters[i].nowPos.y, mBoss.mBasePosition[i].z);
			}
		}
		// Slot 1's parameters[3] picks the body, body_damage or body_empty frame; any other value
		// leaves the last frame set.
		if (mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].parameters[3] == 0)
		{
			mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_wing_01].GetComponent<PartsSprite>().SetParts(23, (int)Angelo.Boss09_Parts.boss09_body);
		}
		else if (mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].parameters[3] == 1)
		{
			mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_wing_01].GetComponent<PartsSprite>().SetParts(23, (int)Angelo.Boss09_Parts.boss09_body_damage);
		}
		else if (mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].parameters[3] == 2)
		{
			mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_wing_01].GetComponent<PartsSprite>().SetParts(23, (int)Angelo.Boss09_Parts.boss09_body_empty);
		}
		// The wing frame is wing_01 plus an offset of 0..4, giving frames 1 to 5, so offset 4
		// shows wing_empty.
		mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_wing_02].GetComponent<PartsSprite>().SetParts(23, (int)Angelo.Boss09_Parts.boss09_wing_01 + mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_02].parameters[0]);
		// Red stays at 1 while green and blue follow the cosine of each flash angle: 0 degrees
		// draws untinted, 60 gives 0.5 and 270 gives full red.
		mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_wing_01].GetComponent<PartsSprite>().SetColor(1f, Boss.CosDeg(mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].parameters[2]), Boss.CosDeg(mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_01].parameters[2]), 1f);
		mBoss.mParts[(int)Angelo.Boss09_Parts.boss09_wing_02].GetComponent<PartsSprite>().SetColor(1f, Boss.CosDeg(mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_02].parameters[3]), Boss.CosDeg(mBoss.mParameters[(int)Angelo.Boss09_Parts.boss09_wing_02].parameters[3]), 1f);
	}
}
