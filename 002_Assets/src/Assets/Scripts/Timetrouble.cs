/*
 * Builds and runs a clock-shaped boss made of fourteen sprite parts that share one texture and one
 * Boss object. Init creates the GameObjects. SetUpParams then fills each part's layout and motion
 * record and writes the starting pose onto the transforms, so it must run after Init. ResetParam
 * and ResetAttackTypeParam set life, attack type, attack count and interval. AnimationTIME_TROUBLE
 * advances a state machine keyed on mBoss.mAnimNo and mBoss.mAnimState and mostly edits the
 * BossParts records, which DrawUpdate then copies onto transforms and sprites.
 * RedFlashingTIME_TROUBLE steps the flash phase that DrawUpdate turns into color.
 */
using System;
using UnityEngine;

public class Timetrouble
{
	/// <summary>
	/// The class never refers to this enum, but its ordinals line up with the cell index passed as
	/// the second SetParts argument. For example, boss10_h is 2 and the part named TroubleH uses
	/// cell 2, and boss10_clock2 is 1, the cell part 1 switches to at zero life.
	/// </summary>
	public enum Boss10_Parts
	{
		boss10_clock1,
		boss10_clock2,
		boss10_h,
		boss10_m,
		boss10_s,
		boss10_center,
		boss10_center2,
		boss10_majic,
		boss10_h2,
		boss10_m2,
		boss10_s2,
		boss10_wild_west_01,
		boss10_ghost_ship_01,
		boss10_ghost_ship_02,
		boss10_right
	}

	/// <summary>
	/// Instantiates one effect part and fourteen body parts from mStageData.mBossPrefab and parents
	/// them all under the boss transform. Every part starts at the origin with zero rotation and
	/// zero scale, so each stays collapsed until SetUpParams gives it a scale. Only the body parts
	/// get the Boss/boss10 texture; the effect part keeps the prefab's material.
	/// </summary>
	public static void Init(Boss mBoss, StageData mStageData)
	{
		mBoss.mParts = new GameObject[14];
		mBoss.mEffectParts = new GameObject[1];
		// Loaded once and assigned to every body part's material below; the as-cast yields null if
		// the resource is absent or is not a Texture2D.
		Texture2D texture = Resources.Load("Boss/boss10") as Texture2D;
		for (int i = 0; i < 1; i++)
		{
			mBoss.mEffectParts[i] = UnityEngine.Object.Instantiate(mStageData.mBossPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
			mBoss.mEffectParts[i].GetComponent<PartsSprite>().SetParts(0, 0, 1, 1, 0, 1, 1);
			mBoss.mEffectParts[i].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
			mBoss.mEffectParts[i].transform.localScale = new Vector2(0f, 0f);
			mBoss.mEffectParts[i].transform.eulerAngles = new Vector3(0f, 0f, 0f);
			mBoss.mEffectParts[i].transform.position = new Vector3(0f, 0f, 0f);
			mBoss.mEffectParts[i].transform.parent = mBoss.transform;
		}
		// Part 0 gets no cell here; SetUpParams later picks its cell with the five-argument
		// SetParts overload.
		mBoss.mParts[0] = UnityEngine.Object.Instantiate(mStageData.mBossPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
		mBoss.mParts[0].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
		mBoss.mParts[0].transform.localScale = new Vector2(0f, 0f);
		mBoss.mParts[0].transform.eulerAngles = new Vector3(0f, 0f, 0f);
		mBoss.mParts[0].transform.position = new Vector3(0f, 0f, 0f);
		mBoss.mParts[0].GetComponent<Renderer>().material.mainTexture = texture;
		mBoss.mParts[1] = UnityEngine.Object.Instantiate(mStageData.mBossPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
		mBoss.mParts[1].GetComponent<PartsSprite>().SetParts(24, 0);
		mBoss.mParts[1].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
		mBoss.mParts[1].transform.localScale = new Vector2(0f, 0f);
		mBoss.mParts[1].transform.eulerAngles = new Vector3(0f, 0f, 0f);
		mBoss.mParts[1].transform.position = new Vector3(0f, 0f, 0f);
		mBoss.mParts[1].GetComponent<Renderer>().material.mainTexture = texture;
		mBoss.mParts[1].name = "TroubleClock";
		mBoss.mParts[2] = UnityEngine.Object.Instantiate(mStageData.mBossPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
		mBoss.mParts[2].GetComponent<PartsSprite>().SetParts(24, 2);
		// Parts 2 to 4 are anchored at bottom center, so the z rotations set in
		// AnimationTIME_TROUBLE turn them about their base rather than their middle.
		mBoss.mParts[2].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER);
		mBoss.mParts[2].transform.localScale = new Vector2(0f, 0f);
		mBoss.mParts[2].transform.eulerAngles = new Vector3(0f, 0f, 0f);
		mBoss.mParts[2].transform.position = new Vector3(0f, 0f, 0f);
		mBoss.mParts[2].GetComponent<Renderer>().material.mainTexture = texture;
		mBoss.mParts[2].name = "TroubleH";
		mBoss.mParts[3] = UnityEngine.Object.Instantiate(mStageData.mBossPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
		mBoss.mParts[3].GetComponent<PartsSprite>().SetParts(24, 3);
		mBoss.mParts[3].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER);
		mBoss.mParts[3].transform.localScale = new Vector2(0f, 0f);
		mBoss.mParts[3].transform.eulerAngles = new Vector3(0f, 0f, 0f);
		mBoss.mParts[3].transform.position = new Vector3(0f, 0f, 0f);
		mBoss.mParts[3].GetComponent<Renderer>().material.mainTexture = texture;
		mBoss.mParts[3].name = "TroubleM";
		mBoss.mParts[4] = UnityEngine.Object.Instantiate(mStageData.mBossPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
		mBoss.mParts[4].GetComponent<PartsSprite>().SetParts(24, 4);
		mBoss.mParts[4].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER);
		mBoss.mParts[4].transform.localScale = new Vector2(0f, 0f);
		mBoss.mParts[4].transform.eulerAngles = new Vector3(0f, 0f, 0f);
		mBoss.mParts[4].transform.position = new Vector3(0f, 0f, 0f);
		mBoss.mParts[4].GetComponent<Renderer>().material.mainTexture = texture;
		mBoss.mParts[4].name = "TroubleS";
		mBoss.mParts[5] = UnityEngine.Object.Instantiate(mStageData.mBossPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
		mBoss.mParts[5].GetComponent<PartsSprite>().SetParts(24, 5);
		mBoss.mParts[5].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
		mBoss.mParts[5].transform.localScale = new Vector2(0f, 0f);
		mBoss.mParts[5].transform.eulerAngles = new Vector3(0f, 0f, 0f);
		mBoss.mParts[5].transform.position = new Vector3(0f, 0f, 0f);
		mBoss.mParts[5].GetComponent<Renderer>().material.mainTexture = texture;
		mBoss.mParts[5].name = "TroubleCeneter";
		mBoss.mParts[6] = UnityEngine.Object.Instantiate(mStageData.mBossPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
		mBoss.mParts[6].GetComponent<PartsSprite>().SetParts(24, 7);
		mBoss.mParts[6].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
		mBoss.mParts[6].transform.localScale = new Vector2(0f, 0f);
		mBoss.mParts[6].transform.eulerAngles = new Vector3(0f, 0f, 0f);
		mBoss.mParts[6].transform.position = new Vector3(0f, 0f, 0f);
		mBoss.mParts[6].GetComponent<Renderer>().material.mainTexture = texture;
		mBoss.mParts[6].name = "TroubleMajic";
		mBoss.mParts[7] = UnityEngine.Object.Instantiate(mStageData.mBossPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
		mBoss.mParts[7].GetComponent<PartsSprite>().SetParts(24, 11);
		mBoss.mParts[7].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
		mBoss.mParts[7].transform.localScale = new Vector2(0f, 0f);
		mBoss.mParts[7].transform.eulerAngles = new Vector3(0f, 0f, 0f);
		mBoss.mParts[7].transform.position = new Vector3(0f, 0f, 0f);
		mBoss.mParts[7].GetComponent<Renderer>().material.mainTexture = texture;
		mBoss.mParts[7].name = "TroubleWestElement";
		// Parts 8 to 12 share cell 12 and differ only by the index suffix on their names.
		for (int j = 0; j < 5; j++)
		{
			mBoss.mParts[8 + j] = UnityEngine.Object.Instantiate(mStageData.mBossPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
			mBoss.mParts[8 + j].GetComponent<PartsSprite>().SetParts(24, 12);
			mBoss.mParts[8 + j].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
			mBoss.mParts[8 + j].transform.localScale = new Vector2(0f, 0f);
			mBoss.mParts[8 + j].transform.eulerAngles = new Vector3(0f, 0f, 0f);
			mBoss.mParts[8 + j].transform.position = new Vector3(0f, 0f, 0f);
			mBoss.mParts[8 + j].GetComponent<Renderer>().material.mainTexture = texture;
			mBoss.mParts[8 + j].name = "TroubleShipElement" + j;
		}
		mBoss.mParts[13] = UnityEngine.Object.Instantiate(mStageData.mBossPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
		mBoss.mParts[13].GetComponent<PartsSprite>().SetParts(24, 14);
		mBoss.mParts[13].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
		mBoss.mParts[13].transform.localScale = new Vector2(0f, 0f);
		mBoss.mParts[13].transform.eulerAngles = new Vector3(0f, 0f, 0f);
		mBoss.mParts[13].transform.position = new Vector3(0f, 0f, 0f);
		mBoss.mParts[13].GetComponent<Renderer>().material.mainTexture = texture;
		// Part 13 starts inactive, while DrawUpdate still writes its alpha, scale and position
		// every call.
		mBoss.mParts[13].name = "Light";
		mBoss.mParts[13].SetActive(false);
		// Parenting happens after every part exists; each part sits at the origin with zero
		// rotation, and assigning transform.parent keeps that world pose.
		mBoss.mParts[0].transform.parent = mBoss.transform;
		mBoss.mParts[1].transform.parent = mBoss.transform;
		mBoss.mParts[2].transform.parent = mBoss.transform;
		mBoss.mParts[3].transform.parent = mBoss.transform;
		mBoss.mParts[4].transform.parent = mBoss.transform;
		mBoss.mParts[5].transform.parent = mBoss.transform;
		mBoss.mParts[6].transform.parent = mBoss.transform;
		mBoss.mParts[7].transform.parent = mBoss.transform;
		for (int k = 0; k < 5; k++)
		{
			mBoss.mParts[8 + k].transform.parent = mBoss.transform;
		}
		mBoss.mParts[13].transform.parent = mBoss.transform;
	}

	/// <summary>
	/// Restores the starting values of the fight: full life, attack type 1, three attacks at
	/// interval 180 and cleared counters. ResetAttackTypeParam later replaces the type, count and
	/// interval once life is between 1 and 9.
	/// </summary>
	public static void ResetParam(Boss mBoss)
	{
		// Index 9 selects this boss's entry; the same index selects its row of
		// BossSpeed.MedalOutTable in animation 6.
		mBoss.mLife = BossSpeed.StartLife[9];
		mBoss.mAttackType = 1;
		mBoss.mNowAttackFlag = false;
		mBoss.mAttackNum = 3;
		mBoss.mAttackNumCount = 0;
		mBoss.mAttackInterval = 180;
		mBoss.mAttackIntervalCount = 0;
	}

	/// <summary>
	/// Picks the next attack from the current life and sets the window of course patterns in
	/// MainGame. Only a life of 1 to 9 rerolls the attack type. Any other life keeps the previous
	/// type, and its count and interval are reloaded only when that type is one of 101 to 109.
	/// </summary>
	public static void ResetAttackTypeParam(Boss mBoss, StageData mStageData)
	{
		// Random.Range with int arguments excludes the upper bound, so Range(1, 10) yields 1 to 9
		// and the type lands on 101 to 109, each of which is matched below.
		if (mBoss.mLife == 9 || mBoss.mLife == 8 || mBoss.mLife == 7 || mBoss.mLife == 6 || mBoss.mLife == 5 || mBoss.mLife == 4 || mBoss.mLife == 3 || mBoss.mLife == 2 || mBoss.mLife == 1)
		{
			mBoss.mAttackType = 100 + UnityEngine.Random.Range(1, 10);
		}
		// Each type pairs an attack count with an interval. For example, type 105 fires 10 times
		// at interval 20, type 107 fires 10 times at 15, and types 101 and 103 fire once at 30.
		if (mBoss.mAttackType == 101)
		{
			mBoss.mAttackNum = 1;
			mBoss.mAttackInterval = 30;
		}
		else if (mBoss.mAttackType == 102)
		{
			mBoss.mAttackNum = 3;
			mBoss.mAttackInterval = 60;
		}
		else if (mBoss.mAttackType == 103)
		{
			mBoss.mAttackNum = 1;
			mBoss.mAttackInterval = 30;
		}
		else if (mBoss.mAttackType == 104)
		{
			mBoss.mAttackNum = 3;
			mBoss.mAttackInterval = 60;
		}
		else if (mBoss.mAttackType == 105)
		{
			mBoss.mAttackNum = 10;
			mBoss.mAttackInterval = 20;
		}
		else if (mBoss.mAttackType == 106)
		{
			mBoss.mAttackNum = 2;
			mBoss.mAttackInterval = 30;
		}
		else if (mBoss.mAttackType == 107)
		{
			mBoss.mAttackNum = 10;
			mBoss.mAttackInterval = 15;
		}
		else if (mBoss.mAttackType == 108)
		{
			mBoss.mAttackNum = 2;
			mBoss.mAttackInterval = 60;
		}
		else if (mBoss.mAttackType == 109)
		{
			mBoss.mAttackNum = 5;
			mBoss.mAttackInterval = 30;
		}
		// Each pair of life values maps to a three-wide window of course patterns. Life 9 or 8
		// gives 0 to 3, life 7 or 6 gives 3 to 6, and life 1 or 0 gives 12 to 15. A life outside 0
		// to 9 leaves both MainGame values unchanged.
		if (mBoss.mLife == 9 || mBoss.mLife == 8)
		{
			MainGame.mBossCoursePatternStart = 0;
			MainGame.mBossCoursePatternMax = 3;
		}
		else if (mBoss.mLife == 7 || mBoss.mLife == 6)
		{
			MainGame.mBossCoursePatternStart = 3;
			MainGame.mBossCoursePatternMax = 6;
		}
		else if (mBoss.mLife == 5 || mBoss.mLife == 4)
		{
			MainGame.mBossCoursePatternStart = 6;
			MainGame.mBossCoursePatternMax = 9;
		}
		else if (mBoss.mLife == 3 || mBoss.mLife == 2)
		{
			MainGame.mBossCoursePatternStart = 9;
			MainGame.mBossCoursePatternMax = 12;
		}
		else if (mBoss.mLife == 1 || mBoss.mLife == 0)
		{
			MainGame.mBossCoursePatternStart = 12;
			MainGame.mBossCoursePatternMax = 15;
		}
		// Clearing the cooldown means the next pass through animation 6 takes a life at once.
		mBoss.mHitReset = 0;
	}

	/// <summary>
	/// Queues one stage object through mStageData.AddStage, placed relative to part 5's current
	/// world x. With part 5 at x = 200, pos becomes (1200, 600, 0) and velo becomes (1550, 600, 0);
	/// the integer 175 is passed through as given.
	/// </summary>
	public static void HitAction(Boss mBoss, StageData mStageData)
	{
		Vector3 pos = new Vector3(0f, 0f, 0f);
		Vector3 velo = new Vector3(0f, 0f, 0f);
		pos.x = mBoss.mParts[5].transform.position.x + 1000f;
		velo.x = pos.x + 350f;
		// The chained assignment sets pos.y and velo.y both to 600.
		velo.y = (pos.y = 600f);
		mStageData.AddStage(pos, velo, 175, null);
	}

	/// <summary>
	/// Lays out all fourteen parts around the camera point, resets their motion records and writes
	/// the starting scale, rotation and position to each transform. Existing arrays are reused, but
	/// every entry is cleared or replaced, so calling this again fully restarts the pose. It reads
	/// mBoss.mParts, so Init must already have filled them.
	/// </summary>
	public static void SetUpParams(Boss mBoss, float cameraX, float cameraY)
	{
		// A reused array keeps its length, and the code below indexes up to 13, so it needs at
		// least fourteen entries.
		if (mBoss.mBaseDistance == null)
		{
			mBoss.mBaseDistance = new Vector3[14];
		}
		int length = mBoss.mBaseDistance.Length;
		for (int i = 0; i < length; i++)
		{
			mBoss.mBaseDistance[i] = default(Vector3);
		}
		if (mBoss.mBasePosition == null)
		{
			mBoss.mBasePosition = new Vector3[14];
		}
		length = mBoss.mBasePosition.Length;
		for (int j = 0; j < length; j++)
		{
			mBoss.mBasePosition[j] = default(Vector3);
		}
		if (mBoss.mParameters == null)
		{
			mBoss.mParameters = new BossParts[14];
		}
		length = mBoss.mParameters.Length;
		for (int k = 0; k < length; k++)
		{
			// Each record is replaced with a new BossParts, and the reset loop further down writes
			// six entries of its parameters array.
			mBoss.mParameters[k] = new BossParts();
		}
		// Depth shift: parts 1 and 6 get +1200 on z and parts 8 to 12 get -1200. The small
		// fractional steps (-0.001 to -0.004 for parts 2 to 5, 0.1 for part 0) order sprites that
		// share one depth.
		float zOffset = 1200f;
		mBoss.mAllBasePositionDistance = new Vector3(0f, 0f, 0f);
		mBoss.mAllBasePosition.x = cameraX + mBoss.mAllBasePositionDistance.x;
		mBoss.mAllBasePosition.y = cameraY + mBoss.mAllBasePositionDistance.y;
		mBoss.mAllBasePosition.z = 0f;
		mBoss.mBaseDistance[0] = new Vector3(0f, 0f, 0.1f);
		mBoss.mBaseDistance[1] = new Vector3(0f, -100f, -0.3f + zOffset);
		mBoss.mBaseDistance[2] = new Vector3(0f, 0f, -0.001f);
		mBoss.mBaseDistance[3] = new Vector3(0f, 0f, -0.002f);
		mBoss.mBaseDistance[4] = new Vector3(0f, 0f, -0.003f);
		mBoss.mBaseDistance[5] = new Vector3(0f, 0f, -0.004f);
		mBoss.mBaseDistance[6] = new Vector3(0f, 0f, -0.1f + zOffset);
		mBoss.mBaseDistance[7] = new Vector3(0f, 0f, -0.1f);
		for (int l = 0; l < 5; l++)
		{
			mBoss.mBaseDistance[8 + l].x = 0f;
			mBoss.mBaseDistance[8 + l].y = 0f;
			mBoss.mBaseDistance[8 + l].z = -0.1f - zOffset;
		}
		mBoss.mBaseDistance[13] = new Vector3(0f, 0f, -0.5f);
		// Part 1's base is computed first because parts 0 and 2 to 5 are offset from it. Here
		// parts 2 to 5 take part 1's z unchanged, while DrawUpdate later adds their own z
		// distances.
		mBoss.mBasePosition[1].x = mBoss.mAllBasePosition.x + mBoss.mBaseDistance[1].x;
		mBoss.mBasePosition[1].y = mBoss.mAllBasePosition.y + mBoss.mBaseDistance[1].y;
		mBoss.mBasePosition[1].z = mBoss.mAllBasePosition.z + mBoss.mBaseDistance[1].z;
		mBoss.mBasePosition[0].x = mBoss.mBasePosition[1].x + mBoss.mBaseDistance[0].x;
		mBoss.mBasePosition[0].y = mBoss.mBasePosition[1].y + mBoss.mBaseDistance[0].y;
		mBoss.mBasePosition[0].z = mBoss.mBasePosition[1].z + mBoss.mBaseDistance[0].z;
		mBoss.mBasePosition[2].x = mBoss.mBasePosition[1].x + mBoss.mBaseDistance[2].x;
		mBoss.mBasePosition[2].y = mBoss.mBasePosition[1].y + mBoss.mBaseDistance[2].y;
		mBoss.mBasePosition[2].z = mBoss.mBasePosition[1].z;
		mBoss.mBasePosition[3].x = mBoss.mBasePosition[1].x + mBoss.mBaseDistance[3].x;
		mBoss.mBasePosition[3].y = mBoss.mBasePosition[1].y + mBoss.mBaseDistance[3].y;
		mBoss.mBasePosition[3].z = mBoss.mBasePosition[1].z;
		mBoss.mBasePosition[4].x = mBoss.mBasePosition[1].x + mBoss.mBaseDistance[4].x;
		mBoss.mBasePosition[4].y = mBoss.mBasePosition[1].y + mBoss.mBaseDistance[4].y;
		mBoss.mBasePosition[4].z = mBoss.mBasePosition[1].z;
		mBoss.mBasePosition[5].x = mBoss.mBasePosition[1].x + mBoss.mBaseDistance[5].x;
		mBoss.mBasePosition[5].y = mBoss.mBasePosition[1].y + mBoss.mBaseDistance[5].y;
		mBoss.mBasePosition[5].z = mBoss.mBasePosition[1].z;
		mBoss.mBasePosition[6].x = mBoss.mAllBasePosition.x + mBoss.mBaseDistance[6].x;
		mBoss.mBasePosition[6].y = mBoss.mAllBasePosition.y + mBoss.mBaseDistance[6].y;
		mBoss.mBasePosition[6].z = mBoss.mAllBasePosition.z;
		mBoss.mBasePosition[7].x = mBoss.mAllBasePosition.x + mBoss.mBaseDistance[7].x;
		mBoss.mBasePosition[7].y = mBoss.mAllBasePosition.y + mBoss.mBaseDistance[7].y;
		mBoss.mBasePosition[7].z = mBoss.mAllBasePosition.z;
		for (int m = 0; m < 5; m++)
		{
			mBoss.mBasePosition[8 + m].x = mBoss.mAllBasePosition.x + mBoss.mBaseDistance[8 + m].x;
			mBoss.mBasePosition[8 + m].y = mBoss.mAllBasePosition.y + mBoss.mBaseDistance[8 + m].y;
			mBoss.mBasePosition[8 + m].z = mBoss.mAllBasePosition.z;
		}
		mBoss.mBasePosition[13].x = mBoss.mAllBasePosition.x + mBoss.mBaseDistance[13].x;
		mBoss.mBasePosition[13].y = mBoss.mAllBasePosition.y + mBoss.mBaseDistance[13].y;
		mBoss.mBasePosition[13].z = mBoss.mAllBasePosition.z;
		// parentNo names the part whose base position a part follows in DrawUpdate; -1 means the
		// part is placed from mAllBasePosition instead. Only parts 0 and 2 to 5 follow part 1.
		mBoss.mParameters[0].parentNo = 1;
		mBoss.mParameters[1].parentNo = -1;
		mBoss.mParameters[2].parentNo = 1;
		mBoss.mParameters[3].parentNo = 1;
		mBoss.mParameters[4].parentNo = 1;
		mBoss.mParameters[5].parentNo = 1;
		mBoss.mParameters[6].parentNo = -1;
		mBoss.mParameters[7].parentNo = -1;
		for (int n = 0; n < 5; n++)
		{
			mBoss.mParameters[8 + n].parentNo = -1;
		}
		mBoss.mParameters[13].parentNo = -1;
		// For most parts nowPos is an offset added to the base. For parts 7 to 12, DrawUpdate uses
		// it as world x and y directly, so zero here puts them at the world origin until an
		// animation moves them.
		mBoss.mParameters[0].nowPos = new Vector3(0f, 50f, 0f);
		mBoss.mParameters[0].nowScale = new Vector2(3f, 3f);
		mBoss.mParameters[0].nowRotate = new Vector3(0f, 0f, 0f);
		mBoss.mParameters[1].nowPos = new Vector3(0f, 0f, 0f);
		mBoss.mParameters[1].nowScale = new Vector2(4f, 4f);
		mBoss.mParameters[1].nowRotate = new Vector3(0f, 0f, 0f);
		mBoss.mParameters[2].nowPos = new Vector3(0f, 0f, 0f);
		mBoss.mParameters[2].nowScale = new Vector2(1.5f, 1.5f);
		mBoss.mParameters[2].nowRotate = new Vector3(0f, 0f, 0f);
		mBoss.mParameters[3].nowPos = new Vector3(0f, 0f, 0f);
		mBoss.mParameters[3].nowScale = new Vector2(1.5f, 1.5f);
		mBoss.mParameters[3].nowRotate = new Vector3(0f, 0f, 0f);
		mBoss.mParameters[4].nowPos = new Vector3(0f, 0f, 0f);
		mBoss.mParameters[4].nowScale = new Vector2(1.5f, 1.5f);
		mBoss.mParameters[4].nowRotate = new Vector3(0f, 0f, 0f);
		mBoss.mParameters[5].nowPos = new Vector3(0f, 0f, 0f);
		mBoss.mParameters[5].nowScale = new Vector2(3f, 3f);
		mBoss.mParameters[5].nowRotate = new Vector3(0f, 0f, 0f);
		mBoss.mParameters[6].nowPos = new Vector3(0f, 0f, 0f);
		mBoss.mParameters[6].nowScale = new Vector2(1f, 1f);
		mBoss.mParameters[6].nowRotate = new Vector3(0f, 0f, 0f);
		mBoss.mParameters[7].nowPos = new Vector3(0f, 0f, 0f);
		mBoss.mParameters[7].nowScale = new Vector2(1f, 1f);
		mBoss.mParameters[7].nowRotate = new Vector3(0f, 0f, 0f);
		for (int i = 0; i < 5; i++)
		{
			mBoss.mParameters[8 + i].nowPos = new Vector3(0f, 0f, 0f);
			mBoss.mParameters[8 + i].nowScale = new Vector2(1f, 1f);
			mBoss.mParameters[8 + i].nowRotate = new Vector3(0f, 0f, 0f);
		}
		mBoss.mParameters[13].nowPos = new Vector3(0f, 0f, 0f);
		// Part 13 is scaled up a hundredfold, and its alpha (parameters[0], set below) starts at
		// 0.
		mBoss.mParameters[13].nowScale = new Vector2(100f, 100f);
		mBoss.mParameters[13].nowRotate = new Vector3(0f, 0f, 0f);
		// Every part starts at rest: targets equal the current pose, every speed is zero and
		// workScale is 1.
		for (int i = 0; i < 14; i++)
		{
			mBoss.mParameters[i].workPos = new Vector3(0f, 0f, 0f);
			mBoss.mParameters[i].workScale = new Vector2(1f, 1f);
			mBoss.mParameters[i].workRotate = new Vector3(0f, 0f, 0f);
			mBoss.mParameters[i].targetPos.x = mBoss.mParameters[i].nowPos.x;
			mBoss.mParameters[i].targetPos.y = mBoss.mParameters[i].nowPos.y;
			mBoss.mParameters[i].targetPos.z = mBoss.mParameters[i].nowPos.z;
			mBoss.mParameters[i].targetScale = mBoss.mParameters[i].nowScale;
			mBoss.mParameters[i].targetRotate = mBoss.mParameters[i].nowRotate;
			mBoss.mParameters[i].posMoveSpeed.x = 0f;
			mBoss.mParameters[i].posMoveSpeed.y = 0f;
			mBoss.mParameters[i].posMoveSpeed.z = 0f;
			mBoss.mParameters[i].scaleMoveSpeed = new Vector2(0f, 0f);
			mBoss.mParameters[i].rotateMoveSpeed = new Vector3(0f, 0f, 0f);
			for (int j = 0; j < 6; j++)
			{
				mBoss.mParameters[i].parameters[j] = 0;
			}
		}
		// For parts 2 to 4, parameters[0] is the clock value shown in animation 2, and
		// parameters[4] is the alpha DrawUpdate applies. parameters[5] becomes 1 once animation 6
		// has stopped the hand.
		mBoss.mParameters[2].parameters[0] = 1;
		mBoss.mParameters[3].parameters[0] = 1;
		mBoss.mParameters[4].parameters[0] = 1;
		mBoss.mParameters[2].parameters[4] = 255;
		mBoss.mParameters[3].parameters[4] = 255;
		mBoss.mParameters[4].parameters[4] = 255;
		mBoss.mParameters[13].parameters[0] = 0;
		// Part 0 alone uses the five-argument SetParts overload, and its rotation is forced to
		// zero rather than taken from its record.
		mBoss.mParts[0].GetComponent<PartsSprite>().SetParts(24, 0, 0, 1, 1);
		mBoss.mParts[0].transform.localScale = mBoss.mParameters[0].nowScale;
		mBoss.mParts[0].transform.eulerAngles = new Vector3(0f, 0f, 0f);
		mBoss.mParts[0].transform.localPosition = mBoss.mParameters[0].nowPos;
		mBoss.mParts[1].GetComponent<PartsSprite>().SetParts(24, 0);
		mBoss.mParts[1].transform.localScale = mBoss.mParameters[1].nowScale;
		mBoss.mParts[1].transform.eulerAngles = mBoss.mParameters[1].nowRotate;
		mBoss.mParts[1].transform.localPosition = mBoss.mParameters[1].nowPos;
		mBoss.mParts[2].GetComponent<PartsSprite>().SetParts(24, 2);
		mBoss.mParts[2].transform.localScale = mBoss.mParameters[2].nowScale;
		mBoss.mParts[2].transform.eulerAngles = mBoss.mParameters[2].nowRotate;
		mBoss.mParts[2].transform.localPosition = mBoss.mParameters[2].nowPos;
		mBoss.mParts[3].GetComponent<PartsSprite>().SetParts(24, 3);
		mBoss.mParts[3].transform.localScale = mBoss.mParameters[3].nowScale;
		mBoss.mParts[3].transform.eulerAngles = mBoss.mParameters[3].nowRotate;
		mBoss.mParts[3].transform.localPosition = mBoss.mParameters[3].nowPos;
		mBoss.mParts[4].GetComponent<PartsSprite>().SetParts(24, 4);
		mBoss.mParts[4].transform.localScale = mBoss.mParameters[4].nowScale;
		mBoss.mParts[4].transform.eulerAngles = mBoss.mParameters[4].nowRotate;
		mBoss.mParts[4].transform.localPosition = mBoss.mParameters[4].nowPos;
		mBoss.mParts[5].GetComponent<PartsSprite>().SetParts(24, 5);
		mBoss.mParts[5].transform.localScale = mBoss.mParameters[5].nowScale;
		mBoss.mParts[5].transform.eulerAngles = mBoss.mParameters[5].nowRotate;
		mBoss.mParts[5].transform.localPosition = mBoss.mParameters[5].nowPos;
		mBoss.mParts[6].GetComponent<PartsSprite>().SetParts(24, 7);
		mBoss.mParts[6].transform.localScale = mBoss.mParameters[6].nowScale;
		mBoss.mParts[6].transform.eulerAngles = mBoss.mParameters[6].nowRotate;
		mBoss.mParts[6].transform.localPosition = mBoss.mParameters[6].nowPos;
		mBoss.mParts[7].GetComponent<PartsSprite>().SetParts(24, 11);
		mBoss.mParts[7].transform.localScale = mBoss.mParameters[7].nowScale;
		mBoss.mParts[7].transform.eulerAngles = mBoss.mParameters[7].nowRotate;
		mBoss.mParts[7].transform.localPosition = mBoss.mParameters[7].nowPos;
		for (int i = 0; i < 5; i++)
		{
			mBoss.mParts[8 + i].GetComponent<PartsSprite>().SetParts(24, 12);
			mBoss.mParts[8 + i].transform.localScale = mBoss.mParameters[8 + i].nowScale;
			mBoss.mParts[8 + i].transform.eulerAngles = mBoss.mParameters[8 + i].nowRotate;
			mBoss.mParts[8 + i].transform.localPosition = mBoss.mParameters[8 + i].nowPos;
		}
		mBoss.mParts[13].GetComponent<PartsSprite>().SetParts(24, 14);
		mBoss.mParts[13].transform.localScale = mBoss.mParameters[13].nowScale;
		mBoss.mParts[13].transform.eulerAngles = mBoss.mParameters[13].nowRotate;
		mBoss.mParts[13].transform.localPosition = mBoss.mParameters[13].nowPos;
		// animState 1 is the first step of each part's own sub-state machine in
		// AnimationTIME_TROUBLE.
		mBoss.mParameters[0].animState = 1;
		mBoss.mParameters[1].animState = 1;
		mBoss.mParameters[2].animState = 1;
		mBoss.mParameters[3].animState = 1;
		mBoss.mParameters[4].animState = 1;
		mBoss.mParameters[5].animState = 1;
		mBoss.mParameters[6].animState = 1;
		mBoss.mParameters[7].animState = 1;
		for (int i = 0; i < 5; i++)
		{
			mBoss.mParameters[8 + i].animState = 1;
		}
		mBoss.mParameters[13].animState = 1;
	}

	/// <summary>
	/// Advances the flash phase of parts 1 to 4. parameters[1] counts the remaining cycles, and
	/// parameters[2] is a phase in degrees that DrawUpdate passes through CosDeg into the color.
	/// Each call adds 10, and reaching 90 jumps the phase to 270, so values from 90 to 260 are
	/// never held and the cosine never goes negative. From 0, one cycle takes 18 calls: 10 up to
	/// 80, then 270, then 280 up to 350, then 360 wraps to 0 and the count drops by one.
	/// </summary>
	public static void RedFlashingTIME_TROUBLE(Boss mBoss)
	{
		// Because each cycle ends with the phase wrapped to 0, a part whose count has run out
		// rests at phase 0, where the cosine is 1.
		if (mBoss.mParameters[1].parameters[1] > 0)
		{
			mBoss.mParameters[1].parameters[2] += 10;
			if (mBoss.mParameters[1].parameters[2] >= 90 && mBoss.mParameters[1].parameters[2] <= 180)
			{
				mBoss.mParameters[1].parameters[2] += 180;
			}
			if (mBoss.mParameters[1].parameters[2] >= 360)
			{
				mBoss.mParameters[1].parameters[2] -= 360;
				mBoss.mParameters[1].parameters[1]--;
			}
		}
		if (mBoss.mParameters[2].parameters[1] > 0)
		{
			mBoss.mParameters[2].parameters[2] += 10;
			if (mBoss.mParameters[2].parameters[2] >= 90 && mBoss.mParameters[2].parameters[2] <= 180)
			{
				mBoss.mParameters[2].parameters[2] += 180;
			}
			if (mBoss.mParameters[2].parameters[2] >= 360)
			{
				mBoss.mParameters[2].parameters[2] -= 360;
				mBoss.mParameters[2].parameters[1]--;
			}
		}
		if (mBoss.mParameters[3].parameters[1] > 0)
		{
			mBoss.mParameters[3].parameters[2] += 10;
			if (mBoss.mParameters[3].parameters[2] >= 90 && mBoss.mParameters[3].parameters[2] <= 180)
			{
				mBoss.mParameters[3].parameters[2] += 180;
			}
			if (mBoss.mParameters[3].parameters[2] >= 360)
			{
				mBoss.mParameters[3].parameters[2] -= 360;
				mBoss.mParameters[3].parameters[1]--;
			}
		}
		if (mBoss.mParameters[4].parameters[1] > 0)
		{
			mBoss.mParameters[4].parameters[2] += 10;
			if (mBoss.mParameters[4].parameters[2] >= 90 && mBoss.mParameters[4].parameters[2] <= 180)
			{
				mBoss.mParameters[4].parameters[2] += 180;
			}
			if (mBoss.mParameters[4].parameters[2] >= 360)
			{
				mBoss.mParameters[4].parameters[2] -= 360;
				mBoss.mParameters[4].parameters[1]--;
			}
		}
	}

	/// <summary>
	/// Runs one step of the boss animation chosen by mBoss.mAnimNo, using mBoss.mAnimState as the
	/// step within it. Animation 1 spins the hands and then flashes part 13, 2 ticks the hands like
	/// a clock, 3 counts down a wait, 4 is the idle loop, 5 is the attack and 6 reacts to a hit.
	/// Animations 1, 5 and 6 return control to 4 with mAnimState 1, and animation 2 moves on to 3.
	/// </summary>
	public static void AnimationTIME_TROUBLE(Boss mBoss, StageData mStageData, SeltabexVehicle mSeltabex)
	{
		switch (mBoss.mAnimNo)
		{
		// Animation 0 leaves everything unchanged.
		case 0:
			break;
		case 1:
			if (mBoss.mAnimState == 1)
			{
				// parameters[1] of part 13 is reused here as a countdown of 300 spin steps before
				// the flash.
				mBoss.mParameters[13].parameters[1] = 300;
				mBoss.mAnimState = 2;
				// Spin rates in degrees per call for parts 2, 3 and 4; the differing rates make
				// the hands drift apart.
				mBoss.mParameters[2].workRotate.z = 7f;
				mBoss.mParameters[3].workRotate.z = 10f;
				mBoss.mParameters[4].workRotate.z = 13f;
				mBoss.mParameters[13].parameters[4] = 10;
			}
			else if (mBoss.mAnimState == 2)
			{
				if (mBoss.mParameters[13].parameters[1] <= 0)
				{
					mBoss.mAnimState = 3;
					mBoss.mParameters[13].animState = 1;
				}
				else
				{
					mBoss.mParameters[13].parameters[1]--;
					// A hand whose parameters[5] is 1 has been stopped by animation 6 and is
					// skipped. The two wraps keep nowRotate.z within 0 to 360.
					if (mBoss.mParameters[2].parameters[5] == 0)
					{
						mBoss.mParameters[2].nowRotate.z += mBoss.mParameters[2].workRotate.z;
						if (mBoss.mParameters[2].nowRotate.z < 0f)
						{
							mBoss.mParameters[2].nowRotate.z += 360f;
						}
						if (mBoss.mParameters[2].nowRotate.z > 360f)
						{
							mBoss.mParameters[2].nowRotate.z -= 360f;
						}
					}
					if (mBoss.mParameters[3].parameters[5] == 0)
					{
						mBoss.mParameters[3].nowRotate.z += mBoss.mParameters[3].workRotate.z;
						if (mBoss.mParameters[3].nowRotate.z < 0f)
						{
							mBoss.mParameters[3].nowRotate.z += 360f;
						}
						if (mBoss.mParameters[3].nowRotate.z > 360f)
						{
							mBoss.mParameters[3].nowRotate.z -= 360f;
						}
					}
					if (mBoss.mParameters[4].parameters[5] == 0)
					{
						mBoss.mParameters[4].nowRotate.z += mBoss.mParameters[4].workRotate.z;
						if (mBoss.mParameters[4].nowRotate.z < 0f)
						{
							mBoss.mParameters[4].nowRotate.z += 360f;
						}
						if (mBoss.mParameters[4].nowRotate.z > 360f)
						{
							mBoss.mParameters[4].nowRotate.z -= 360f;
						}
					}
				}
			}
			else if (mBoss.mAnimState == 3 && mBoss.mParameters[13].animState == 1)
			{
				// Fades part 13 in by 20 per step, clamping at 255, then fades it out to 0 and
				// hands control to animation 4. From 0 each direction takes 13 steps: 20, 40 ...
				// 240, then 260 clamps to 255.
				mBoss.mParameters[13].parameters[0] += 20;
				if (mBoss.mParameters[13].parameters[0] > 255)
				{
					mBoss.mParameters[13].parameters[0] = 255;
					mBoss.mParameters[13].animState = 2;
				}
			}
			else if (mBoss.mAnimState == 3 && mBoss.mParameters[13].animState == 2)
			{
				mBoss.mParameters[13].parameters[0] -= 20;
				if (mBoss.mParameters[13].parameters[0] <= 0)
				{
					mBoss.mParameters[13].parameters[0] = 0;
					mBoss.mAnimNo = 4;
					mBoss.mAnimState = 1;
				}
			}
			break;
		case 2:
			if (mBoss.mAnimState == 1)
			{
				mBoss.mAnimState = 2;
				// Part 1's parameters[0] counts calls within a tick. Parts 2, 3 and 4 hold hour,
				// minute and second counters, as the carry logic below shows. The hour starts at
				// 60, which maps to -360 degrees and so wraps to 0 like the others.
				mBoss.mParameters[1].parameters[0] = 0;
				mBoss.mParameters[2].parameters[0] = 60;
				mBoss.mParameters[3].parameters[0] = 0;
				mBoss.mParameters[4].parameters[0] = 0;
				mBoss.mParameters[2].targetRotate.z = 0f;
				mBoss.mParameters[3].targetRotate.z = 0f;
				mBoss.mParameters[4].targetRotate.z = 0f;
				mBoss.mParameters[2].nowRotate.z = 0f;
				mBoss.mParameters[3].nowRotate.z = 0f;
				mBoss.mParameters[4].nowRotate.z = 0f;
				mBoss.mParameters[2].rotateMoveSpeed.z = 1f;
				mBoss.mParameters[3].rotateMoveSpeed.z = 1f;
				mBoss.mParameters[4].rotateMoveSpeed.z = 1f;
				// Setting every animState to 1 enables the hand-following blocks below, which run
				// only for parts in state 1.
				for (int i = 0; i < 14; i++)
				{
					mBoss.mParameters[i].animState = 1;
				}
			}
			else if (mBoss.mAnimState == 2)
			{
				// Ends the clock run once the second counter reaches 5, about 300 calls at 60
				// calls per tick. The rest of this step still runs before animation 3 takes over.
				if (mBoss.mParameters[4].parameters[0] != 0 && mBoss.mParameters[4].parameters[0] >= 5)
				{
					mBoss.mAnimNo = 3;
					mBoss.mAnimState = 1;
				}
				if (mBoss.mParameters[1].animState == 1)
				{
					// Every 60 calls the second counter advances. It carries into the minute past
					// 60, and the minute carries into the hour, which wraps from 13 back to 1.
					mBoss.mParameters[1].parameters[0]++;
					if (mBoss.mParameters[1].parameters[0] >= 60)
					{
						mBoss.mParameters[1].parameters[0] = 0;
						mBoss.mParameters[4].parameters[0]++;
						if (mBoss.mParameters[4].parameters[0] > 60)
						{
							mBoss.mParameters[4].parameters[0] = 1;
							mBoss.mParameters[3].parameters[0]++;
							if (mBoss.mParameters[3].parameters[0] > 60)
							{
								mBoss.mParameters[3].parameters[0] = 1;
								mBoss.mParameters[2].parameters[0]++;
								if (mBoss.mParameters[2].parameters[0] > 12)
								{
									mBoss.mParameters[2].parameters[0] = 1;
								}
							}
						}
						// Each counter unit is 6 degrees, stored as a negative angle wrapped into
						// 0 to 360. Second 1 gives -6, stored as 354; hour 60 gives -360, stored
						// as 0.
						if (mBoss.mParameters[2].parameters[0] != 0)
						{
							mBoss.mParameters[2].targetRotate.z = -6f * (float)mBoss.mParameters[2].parameters[0];
						}
						else
						{
							mBoss.mParameters[2].targetRotate.z = 0f;
						}
						if (mBoss.mParameters[2].targetRotate.z < 0f)
						{
							mBoss.mParameters[2].targetRotate.z += 360f;
						}
						if (mBoss.mParameters[3].parameters[0] != 0)
						{
							mBoss.mParameters[3].targetRotate.z = -6f * (float)mBoss.mParameters[3].parameters[0];
						}
						else
						{
							mBoss.mParameters[3].targetRotate.z = 0f;
						}
						if (mBoss.mParameters[3].targetRotate.z < 0f)
						{
							mBoss.mParameters[3].targetRotate.z += 360f;
						}
						if (mBoss.mParameters[4].parameters[0] != 0)
						{
							mBoss.mParameters[4].targetRotate.z = -6f * (float)mBoss.mParameters[4].parameters[0];
						}
						else
						{
							mBoss.mParameters[4].targetRotate.z = 0f;
						}
						if (mBoss.mParameters[4].targetRotate.z < 0f)
						{
							mBoss.mParameters[4].targetRotate.z += 360f;
						}
					}
				}
				int turnAngle;
				if (mBoss.mParameters[2].animState == 1)
				{
					// While Boss.RotateDirectionValue returns a negative value, the hand steps
					// down by rotateMoveSpeed.z (1 degree per call); otherwise it snaps straight
					// to the target. With that sign holding, a 6-degree change takes 6 calls, for
					// example 0 through 359 down to 354.
					turnAngle = (int)Boss.RotateDirectionValue(mBoss.mParameters[2].nowRotate.z, mBoss.mParameters[2].targetRotate.z);
					if (turnAngle < 0)
					{
						mBoss.mParameters[2].nowRotate.z -= mBoss.mParameters[2].rotateMoveSpeed.z;
					}
					else
					{
						mBoss.mParameters[2].nowRotate.z = mBoss.mParameters[2].targetRotate.z;
					}
					if (mBoss.mParameters[2].nowRotate.z < 0f)
					{
						mBoss.mParameters[2].nowRotate.z += 360f;
					}
				}
				if (mBoss.mParameters[3].animState == 1)
				{
					turnAngle = (int)Boss.RotateDirectionValue(mBoss.mParameters[3].nowRotate.z, mBoss.mParameters[3].targetRotate.z);
					if (turnAngle < 0)
					{
						mBoss.mParameters[3].nowRotate.z -= mBoss.mParameters[3].rotateMoveSpeed.z;
					}
					else
					{
						mBoss.mParameters[3].nowRotate.z = mBoss.mParameters[3].targetRotate.z;
					}
					if (mBoss.mParameters[3].nowRotate.z < 0f)
					{
						mBoss.mParameters[3].nowRotate.z += 360f;
					}
				}
				if (mBoss.mParameters[4].animState == 1)
				{
					turnAngle = (int)Boss.RotateDirectionValue(mBoss.mParameters[4].nowRotate.z, mBoss.mParameters[4].targetRotate.z);
					if (turnAngle < 0)
					{
						mBoss.mParameters[4].nowRotate.z -= mBoss.mParameters[4].rotateMoveSpeed.z;
					}
					else
					{
						mBoss.mParameters[4].nowRotate.z = mBoss.mParameters[4].targetRotate.z;
					}
					if (mBoss.mParameters[4].nowRotate.z < 0f)
					{
						mBoss.mParameters[4].nowRotate.z += 360f;
					}
				}
			}
			break;
		case 3:
			// Animation 3 only counts mEndDirectionWaitTime down to zero; it never changes mAnimNo
			// itself.
			if (mBoss.mEndDirectionWaitTime > 0)
			{
				mBoss.mEndDirectionWaitTime--;
			}
			break;
		case 4:
			// Entering the idle loop resets every part's animState to 1, which also stops a part
			// 13 flash and any ship-element sub-state in progress.
			if (mBoss.mAnimState == 1)
			{
				mBoss.mAnimState = 2;
				for (int j = 0; j < 14; j++)
				{
					mBoss.mParameters[j].animState = 1;
				}
			}
			else if (mBoss.mAnimState == 2)
			{
				// Part 6 moves only while its parameters[0] is 1, a value this class only ever
				// clears. It travels 10 units per call along the angle in targetRotate.z for
				// parameters[1] calls and is then hidden.
				if (mBoss.mParameters[6].parameters[0] == 1)
				{
					mBoss.mParameters[6].nowPos.x += Boss.CosDeg(mBoss.mParameters[6].targetRotate.z) * 10f;
					mBoss.mParameters[6].nowPos.y += Boss.SinDeg(mBoss.mParameters[6].targetRotate.z) * 10f;
					mBoss.mParameters[6].parameters[1]--;
					if (mBoss.mParameters[6].parameters[1] <= 0)
					{
						mBoss.mParts[6].GetComponent<PartsSprite>().SetVisible(false);
						mBoss.mParameters[6].parameters[0] = 0;
					}
				}
				// Part 7 flies as a projectile with integer velocities in hundredths of a unit.
				// parameters[1] is the horizontal speed, raised each call by parameters[2] and
				// capped at 1000 (10 units per call); parameters[3] is the vertical speed, raised
				// by parameters[4]. For example, parameters[1] = 500 moves it 5 units per call.
				if (mBoss.mParameters[7].parameters[0] == 1)
				{
					mBoss.mParameters[7].parameters[1] += mBoss.mParameters[7].parameters[2];
					if (mBoss.mParameters[7].parameters[1] > 1000)
					{
						mBoss.mParameters[7].parameters[1] = 1000;
					}
					mBoss.mParameters[7].nowPos.x += (float)mBoss.mParameters[7].parameters[1] * 0.01f;
					mBoss.mParameters[7].parameters[3] += mBoss.mParameters[7].parameters[4];
					mBoss.mParameters[7].nowPos.y += (float)mBoss.mParameters[7].parameters[3] * 0.01f;
					// The motion ends once part 7 drops below y = -1000 or is more than 2000 left
					// of part 1's world x. This branch sets it visible, while the matching branch
					// in animation 5 hides it.
					if (mBoss.mParameters[7].nowPos.y < -1000f || mBoss.mParameters[7].nowPos.x < mBoss.mParts[1].transform.position.x - 2000f)
					{
						mBoss.mParts[7].GetComponent<PartsSprite>().SetVisible(true);
						mBoss.mParameters[7].parameters[0] = 0;
					}
				}
				// Part 13 flash, driven by its animState: 1 is idle, 2 fades in by 20 up to 255,
				// and 3 fades out to 0 and returns to idle.
				if (mBoss.mParameters[13].animState == 1)
				{
				}
				else if (mBoss.mParameters[13].animState == 2)
				{
					mBoss.mParameters[13].parameters[0] += 20;
					if (mBoss.mParameters[13].parameters[0] > 255)
					{
						mBoss.mParameters[13].parameters[0] = 255;
						mBoss.mParameters[13].animState = 3;
					}
				}
				else if (mBoss.mParameters[13].animState == 3)
				{
					mBoss.mParameters[13].parameters[0] -= 20;
					if (mBoss.mParameters[13].parameters[0] <= 0)
					{
						mBoss.mParameters[13].parameters[0] = 0;
						mBoss.mParameters[13].animState = 1;
					}
				}
			}
			break;
		case 5:
			// The hands spin as in animation 1 until mBoss.mNowAttackFlag goes false. Step 3 then
			// starts a part 13 flash, and the flash's end returns control to animation 4.
			if (mBoss.mAnimState == 1)
			{
				mBoss.mAnimState = 2;
				mBoss.mParameters[2].workRotate.z = 7f;
				mBoss.mParameters[3].workRotate.z = 10f;
				mBoss.mParameters[4].workRotate.z = 13f;
			}
			else if (mBoss.mAnimState == 2)
			{
				if (!mBoss.mNowAttackFlag)
				{
					mBoss.mAnimState = 3;
				}
				if (mBoss.mParameters[2].parameters[5] == 0)
				{
					mBoss.mParameters[2].nowRotate.z += mBoss.mParameters[2].workRotate.z;
					if (mBoss.mParameters[2].nowRotate.z < 0f)
					{
						mBoss.mParameters[2].nowRotate.z += 360f;
					}
					if (mBoss.mParameters[2].nowRotate.z > 360f)
					{
						mBoss.mParameters[2].nowRotate.z -= 360f;
					}
				}
				if (mBoss.mParameters[3].parameters[5] == 0)
				{
					mBoss.mParameters[3].nowRotate.z += mBoss.mParameters[3].workRotate.z;
					if (mBoss.mParameters[3].nowRotate.z < 0f)
					{
						mBoss.mParameters[3].nowRotate.z += 360f;
					}
					if (mBoss.mParameters[3].nowRotate.z > 360f)
					{
						mBoss.mParameters[3].nowRotate.z -= 360f;
					}
				}
				if (mBoss.mParameters[4].parameters[5] == 0)
				{
					mBoss.mParameters[4].nowRotate.z += mBoss.mParameters[4].workRotate.z;
					if (mBoss.mParameters[4].nowRotate.z < 0f)
					{
						mBoss.mParameters[4].nowRotate.z += 360f;
					}
					if (mBoss.mParameters[4].nowRotate.z > 360f)
					{
						mBoss.mParameters[4].nowRotate.z -= 360f;
					}
				}
			}
			else if (mBoss.mAnimState == 3)
			{
				mBoss.mAnimState = 4;
				mBoss.mParameters[13].animState = 2;
			}
			if (mBoss.mParameters[13].animState == 1)
			{
			}
			else if (mBoss.mParameters[13].animState == 2)
			{
				mBoss.mParameters[13].parameters[0] += 20;
				if (mBoss.mParameters[13].parameters[0] > 255)
				{
					mBoss.mParameters[13].parameters[0] = 255;
					mBoss.mParameters[13].animState = 3;
				}
			}
			else if (mBoss.mParameters[13].animState == 3)
			{
				mBoss.mParameters[13].parameters[0] -= 20;
				if (mBoss.mParameters[13].parameters[0] <= 0)
				{
					mBoss.mParameters[13].parameters[0] = 0;
					mBoss.mParameters[13].animState = 1;
					mBoss.mAnimNo = 4;
					mBoss.mAnimState = 1;
				}
			}
			// Same part 7 motion as in animation 4, except that on finishing this copy hides the
			// part.
			if (mBoss.mParameters[7].parameters[0] == 1)
			{
				mBoss.mParameters[7].parameters[1] += mBoss.mParameters[7].parameters[2];
				if (mBoss.mParameters[7].parameters[1] > 1000)
				{
					mBoss.mParameters[7].parameters[1] = 1000;
				}
				mBoss.mParameters[7].nowPos.x += (float)mBoss.mParameters[7].parameters[1] * 0.01f;
				mBoss.mParameters[7].parameters[3] += mBoss.mParameters[7].parameters[4];
				mBoss.mParameters[7].nowPos.y += (float)mBoss.mParameters[7].parameters[3] * 0.01f;
				if (mBoss.mParameters[7].nowPos.y < -1000f || mBoss.mParameters[7].nowPos.x < mBoss.mParts[1].transform.position.x - 2000f)
				{
					mBoss.mParts[7].GetComponent<PartsSprite>().SetVisible(false);
					mBoss.mParameters[7].parameters[0] = 0;
				}
			}
			// yOffset stays 0, so the arc positions below are centered exactly on part 1.
			float yOffset = 0f;
			// On the first shot of attack type 106, parts 8 to 12 run a sub-state machine kept in
			// each part's animState; index k picks the element's slot on the arc.
			if (mBoss.mAttackType == 106 && mBoss.mAttackNumCount == 1)
			{
				for (int k = 0; k < 5; k++)
				{
					// State 1 holds the element on an arc of radius 400 around part 1 at 30, 60,
					// 90, 120 and 150 degrees, bobbing by up to 1 unit and spinning. For k = 0 the
					// slot is cos 30 × 400 ≈ 346 to the right and sin 30 × 400 = 200 up. The
					// element waits here until its parameters[2] is 1.
					if (mBoss.mParameters[8 + k].animState == 1)
					{
						if (mBoss.mParameters[8 + k].parameters[2] == 1)
						{
							mBoss.mParameters[8 + k].animState = 2;
						}
						mBoss.mParameters[8 + k].nowPos.x = mBoss.mParts[1].transform.position.x + Boss.CosDeg(30f * (float)(k + 1)) * 400f;
						mBoss.mParameters[8 + k].nowPos.y = mBoss.mParts[1].transform.position.y - yOffset + Boss.SinDeg(30f * (float)(k + 1)) * 400f;
						mBoss.mParameters[8 + k].workRotate.z += 1f;
						if (mBoss.mParameters[8 + k].workRotate.z >= 360f)
						{
							mBoss.mParameters[8 + k].workRotate.z -= 360f;
						}
						mBoss.mParameters[8 + k].nowPos.y += Boss.SinDeg(mBoss.mParameters[8 + k].workRotate.z) * 1f;
						mBoss.mParameters[8 + k].nowRotate.z += mBoss.mParameters[8 + k].rotateMoveSpeed.z;
						if (mBoss.mParameters[8 + k].nowRotate.z > 360f)
						{
							mBoss.mParameters[8 + k].nowRotate.z -= 360f;
						}
						if (mBoss.mParameters[8 + k].nowRotate.z < 0f)
						{
							mBoss.mParameters[8 + k].nowRotate.z += 360f;
						}
					}
					else if (mBoss.mParameters[8 + k].animState == 2)
					{
						mBoss.mParameters[8 + k].animState = 3;
						if (mStageData.GetRandom(0, 2) == 0)
						{
							mBoss.mParameters[8 + k].rotateMoveSpeed.z = -1f;
						}
						else
						{
							mBoss.mParameters[8 + k].rotateMoveSpeed.z = 1f;
						}
					}
					else if (mBoss.mParameters[8 + k].animState == 3)
					{
						// State 3 keeps the element on the arc while its spin grows by 0.2 per
						// call in the direction of its sign. Starting from 1, the spin passes 30
						// after about 146 calls, which moves the element to state 4.
						if (mBoss.mParameters[8 + k].rotateMoveSpeed.z > 30f || mBoss.mParameters[8 + k].rotateMoveSpeed.z < -30f)
						{
							mBoss.mParameters[8 + k].animState = 4;
						}
						mBoss.mParameters[8 + k].nowPos.x = mBoss.mParts[1].transform.position.x + Boss.CosDeg(30f * (float)(k + 1)) * 400f;
						mBoss.mParameters[8 + k].nowPos.y = mBoss.mParts[1].transform.position.y - yOffset + Boss.SinDeg(30f * (float)(k + 1)) * 400f;
						mBoss.mParameters[8 + k].workRotate.z += 1f;
						if (mBoss.mParameters[8 + k].workRotate.z >= 360f)
						{
							mBoss.mParameters[8 + k].workRotate.z -= 360f;
						}
						mBoss.mParameters[8 + k].nowPos.y += Boss.SinDeg(mBoss.mParameters[8 + k].workRotate.z) * 1f;
						if (mBoss.mParameters[8 + k].rotateMoveSpeed.z > 0f)
						{
							mBoss.mParameters[8 + k].rotateMoveSpeed.z += 0.2f;
						}
						else if (mBoss.mParameters[8 + k].rotateMoveSpeed.z < 0f)
						{
							mBoss.mParameters[8 + k].rotateMoveSpeed.z -= 0.2f;
						}
						mBoss.mParameters[8 + k].nowRotate.z += mBoss.mParameters[8 + k].rotateMoveSpeed.z;
						if (mBoss.mParameters[8 + k].nowRotate.z < 0f)
						{
							mBoss.mParameters[8 + k].nowRotate.z += 360f;
						}
						if (mBoss.mParameters[8 + k].nowRotate.z >= 360f)
						{
							mBoss.mParameters[8 + k].nowRotate.z -= 360f;
						}
					}
					else if (mBoss.mParameters[8 + k].animState == 4)
					{
						// State 4 aims at part 1's world position with Boss.Atan2Deg(dy, dx) and
						// sets a speed of 30 units per call on both axes.
						mBoss.mParameters[8 + k].animState = 5;
						float dx = mBoss.mParts[1].transform.position.x - mBoss.mParameters[8 + k].nowPos.x;
						float dy = mBoss.mParts[1].transform.position.y - mBoss.mParameters[8 + k].nowPos.y;
						mBoss.mParameters[8 + k].workRotate.z = Boss.Atan2Deg(dy, dx);
						mBoss.mParameters[8 + k].posMoveSpeed.x = (mBoss.mParameters[8 + k].posMoveSpeed.y = 30f);
					}
					else if (mBoss.mParameters[8 + k].animState == 5)
					{
						// State 5 re-aims every call and moves 30 units toward part 1, switching
						// to state 6 inside 100 units. From the 400-unit arc that takes 11 calls
						// (400 - 11 × 30 = 70).
						mBoss.mParameters[8 + k].nowRotate.z += mBoss.mParameters[8 + k].rotateMoveSpeed.z;
						if (mBoss.mParameters[8 + k].nowRotate.z < 0f)
						{
							mBoss.mParameters[8 + k].nowRotate.z += 360f;
						}
						if (mBoss.mParameters[8 + k].nowRotate.z >= 360f)
						{
							mBoss.mParameters[8 + k].nowRotate.z -= 360f;
						}
						float dx = mBoss.mParts[1].transform.position.x - mBoss.mParameters[8 + k].nowPos.x;
						float dy = mBoss.mParts[1].transform.position.y - mBoss.mParameters[8 + k].nowPos.y;
						mBoss.mParameters[8 + k].workRotate.z = Boss.Atan2Deg(dy, dx);
						mBoss.mParameters[8 + k].nowPos.x += Boss.CosDeg(mBoss.mParameters[8 + k].workRotate.z) * mBoss.mParameters[8 + k].posMoveSpeed.x;
						mBoss.mParameters[8 + k].nowPos.y += Boss.SinDeg(mBoss.mParameters[8 + k].workRotate.z) * mBoss.mParameters[8 + k].posMoveSpeed.y;
						dx = mBoss.mParts[1].transform.position.x - mBoss.mParameters[8 + k].nowPos.x;
						dy = mBoss.mParts[1].transform.position.y - mBoss.mParameters[8 + k].nowPos.y;
						if (Mathf.Sqrt(dx * dx + dy * dy) < 100f)
						{
							mBoss.mParameters[8 + k].animState = 6;
						}
					}
					else if (mBoss.mParameters[8 + k].animState == 6)
					{
						// State 6 loads a 180-call hold. State 7 then pins the element to part 1's
						// center, keeps accelerating its spin and counts the hold down.
						mBoss.mParameters[8 + k].animState = 7;
						mBoss.mParameters[8 + k].parameters[3] = 180;
					}
					else if (mBoss.mParameters[8 + k].animState == 7)
					{
						mBoss.mParameters[8 + k].nowPos.x = mBoss.mParts[1].transform.position.x;
						mBoss.mParameters[8 + k].nowPos.y = mBoss.mParts[1].transform.position.y;
						if (mBoss.mParameters[8 + k].rotateMoveSpeed.z > 0f)
						{
							mBoss.mParameters[8 + k].rotateMoveSpeed.z += 0.2f;
						}
						else if (mBoss.mParameters[8 + k].rotateMoveSpeed.z < 0f)
						{
							mBoss.mParameters[8 + k].rotateMoveSpeed.z -= 0.2f;
						}
						mBoss.mParameters[8 + k].nowRotate.z += mBoss.mParameters[8 + k].rotateMoveSpeed.z;
						if (mBoss.mParameters[8 + k].nowRotate.z < 0f)
						{
							mBoss.mParameters[8 + k].nowRotate.z += 360f;
						}
						if (mBoss.mParameters[8 + k].nowRotate.z >= 360f)
						{
							mBoss.mParameters[8 + k].nowRotate.z -= 360f;
						}
						// The post-decrement tests the value before subtracting, so a count of 180
						// lasts 181 calls before state 8.
						if (mBoss.mParameters[8 + k].parameters[3]-- <= 0)
						{
							mBoss.mParameters[8 + k].animState = 8;
						}
					}
					else if (mBoss.mParameters[8 + k].animState == 8)
					{
						mBoss.mParameters[8 + k].animState = 9;
						// State 8 launches the element relative to mSeltabex.GetPosX(). dx is
						// forced to zero or below, so the horizontal speed is -|dx| / 100 plus a
						// bias: 13 for the outer slots, 6 for the next pair and 1 for the middle.
						// The vertical speed is 50 - 12k, giving 50, 38, 26, 14 and 2. For
						// example, k = 0 at 800 units away gets -8 + 13 = 5 units per call.
						float dx = mBoss.mParts[8 + k].transform.position.x - mSeltabex.GetPosX();
						if (dx > 0f)
						{
							dx *= -1f;
						}
						if (k == 0 || k == 4)
						{
							mBoss.mParameters[8 + k].posMoveSpeed.x = dx / 100f + 13f;
						}
						else if (k == 1 || k == 3)
						{
							mBoss.mParameters[8 + k].posMoveSpeed.x = dx / 100f + 6f;
						}
						else
						{
							mBoss.mParameters[8 + k].posMoveSpeed.x = dx / 100f + 1f;
						}
						mBoss.mParameters[8 + k].posMoveSpeed.y = (float)(50 - k * 12);
						mBoss.mParameters[8 + k].nowRotate.z = (float)mStageData.GetRandom(0, 360);
					}
					else if (mBoss.mParameters[8 + k].animState == 9)
					{
						// State 9 falls with the vertical speed reduced by 1 each call. Below y =
						// -1500 the element clears parameters[2] and zeroes its nowScale.
						mBoss.mParameters[8 + k].posMoveSpeed.y -= 1f;
						mBoss.mParameters[8 + k].nowPos.x += mBoss.mParameters[8 + k].posMoveSpeed.x;
						mBoss.mParameters[8 + k].nowPos.y += mBoss.mParameters[8 + k].posMoveSpeed.y;
						if (mBoss.mParameters[8 + k].nowPos.y < -1500f)
						{
							mBoss.mParameters[8 + k].parameters[2] = 0;
							mBoss.mParameters[8 + k].nowScale.x = 0f;
							mBoss.mParameters[8 + k].nowScale.y = 0f;
						}
					}
				}
				// Syncs the release: when any element in state 7 has a count of 1 or less, every
				// count is set to 0. Elements already in state 7 then leave on their next call,
				// while one still in state 5 or 6 is reloaded to 180 on passing through state 6.
				for (int l = 0; l < 5; l++)
				{
					if (mBoss.mParameters[8 + l].animState == 7 && mBoss.mParameters[8 + l].parameters[3] <= 1)
					{
						for (int m = 0; m < 5; m++)
						{
							mBoss.mParameters[8 + m].parameters[3] = 0;
						}
						break;
					}
				}
				// The attack ends once none of the five elements has parameters[2] equal to 1; n
				// reaching 5 calls mBoss.ResetAttackParam and returns to animation 4. The check
				// runs from the attack's first step, including before any element is released.
				if (mBoss.mAttackNumCount == 1)
				{
					int n = 0;
					while (n <= 5)
					{
						if (n == 5)
						{
							mBoss.ResetAttackParam();
							mBoss.mAnimNo = 4;
							mBoss.mAnimState = 1;
							break;
						}
						if (mBoss.mParameters[8 + n].parameters[2] == 1)
						{
							break;
						}
						n++;
					}
				}
			}
			break;
		case 6:
			// The first call with mHitReset at 0 takes one life, arms a 60-call cooldown and
			// starts a red flash. At life 1 it also sets part 1's parameters[3] and parameters[4].
			if (mBoss.mHitReset == 0)
			{
				mBoss.DecreaseLife();
				mBoss.mHitReset = 60;
				if (mBoss.mLife == 1)
				{
					mBoss.mParameters[1].parameters[3] = 1;
					mBoss.mParameters[1].parameters[4] = 60;
				}
				mBoss.StartRedFlashing(1, 1, 2);
			}
			// If life differs from this boss's BossSpeed.MedalOutTable entry for mCoinCounter, the
			// cooldown runs out over 60 calls, counting this one, and control returns to animation
			// 4. If it matches, the first of parts 2, 3 and 4 whose parameters[5] is still 0 is
			// stopped instead, and the cooldown is not counted down on that path.
			if (mBoss.mLife != BossSpeed.MedalOutTable[9][mBoss.mCoinCounter])
			{
				mBoss.mHitReset--;
				if (mBoss.mHitReset <= 0)
				{
					mBoss.mAnimNo = 4;
					mBoss.mAnimState = 1;
					mBoss.mHitReset = 0;
				}
			}
			else if (mBoss.mParameters[2].parameters[5] == 0)
			{
				int turnAngle;
				// Phase 0 (parameters[3]) computes the signed turn to angle 0 and spreads it over
				// about 60 calls by multiplying by 0.0166. Phase 1 applies that step until the
				// hand is within 3 degrees of 0, then snaps it to 0, marks it stopped and returns
				// to animation 4. For example, a turn of -90 gives about -1.49 degrees per call
				// and ends after about 59 calls.
				if (mBoss.mParameters[2].parameters[3] == 0)
				{
					mBoss.mParameters[2].parameters[3] = 1;
					turnAngle = (int)Boss.RotateDirectionValue(mBoss.mParameters[2].nowRotate.z, 0f);
					mBoss.mParameters[2].workRotate.z = (float)turnAngle * 0.0166f;
				}
				else if (mBoss.mParameters[2].parameters[3] == 1)
				{
					mBoss.mParameters[2].nowRotate.z += mBoss.mParameters[2].workRotate.z;
					if (mBoss.mParameters[2].nowRotate.z < 0f)
					{
						mBoss.mParameters[2].nowRotate.z += 360f;
					}
					if (mBoss.mParameters[2].nowRotate.z > 360f)
					{
						mBoss.mParameters[2].nowRotate.z -= 360f;
					}
					turnAngle = (int)Boss.RotateDirectionValue(mBoss.mParameters[2].nowRotate.z, 0f);
					if (turnAngle < 3 && -3 < turnAngle)
					{
						mBoss.mParameters[2].parameters[3] = 2;
						mBoss.mParameters[2].parameters[5] = 1;
						mBoss.mParameters[2].nowRotate.z = 0f;
						mBoss.mAnimNo = 4;
						mBoss.mAnimState = 1;
						mBoss.mHitReset = 0;
					}
				}
			}
			else if (mBoss.mParameters[3].parameters[5] == 0)
			{
				int turnAngle;
				if (mBoss.mParameters[3].parameters[3] == 0)
				{
					mBoss.mParameters[3].parameters[3] = 1;
					// Parts 3 and 4 pass truncated integer angles to the integer overload of
					// RotateDirectionValue; the stop sequence is otherwise the same as for part 2.
					turnAngle = Boss.RotateDirectionValue((int)mBoss.mParameters[3].nowRotate.z, 0);
					mBoss.mParameters[3].workRotate.z = (float)turnAngle * 0.0166f;
				}
				else if (mBoss.mParameters[3].parameters[3] == 1)
				{
					mBoss.mParameters[3].nowRotate.z += mBoss.mParameters[3].workRotate.z;
					if (mBoss.mParameters[3].nowRotate.z < 0f)
					{
						mBoss.mParameters[3].nowRotate.z += 360f;
					}
					if (mBoss.mParameters[3].nowRotate.z > 360f)
					{
						mBoss.mParameters[3].nowRotate.z -= 360f;
					}
					turnAngle = Boss.RotateDirectionValue((int)mBoss.mParameters[3].nowRotate.z, 0);
					if (turnAngle < 3 && -3 < turnAngle)
					{
						mBoss.mParameters[3].parameters[3] = 2;
						mBoss.mParameters[3].parameters[5] = 1;
						mBoss.mParameters[3].nowRotate.z = 0f;
						mBoss.mAnimNo = 4;
						mBoss.mAnimState = 1;
						mBoss.mHitReset = 0;
					}
				}
			}
			else if (mBoss.mParameters[4].parameters[5] == 0)
			{
				int turnAngle;
				if (mBoss.mParameters[4].parameters[3] == 0)
				{
					mBoss.mParameters[4].parameters[3] = 1;
					turnAngle = Boss.RotateDirectionValue((int)mBoss.mParameters[4].nowRotate.z, 0);
					mBoss.mParameters[4].workRotate.z = (float)turnAngle * 0.0166f;
				}
				else if (mBoss.mParameters[4].parameters[3] == 1)
				{
					mBoss.mParameters[4].nowRotate.z += mBoss.mParameters[4].workRotate.z;
					if (mBoss.mParameters[4].nowRotate.z < 0f)
					{
						mBoss.mParameters[4].nowRotate.z += 360f;
					}
					if (mBoss.mParameters[4].nowRotate.z > 360f)
					{
						mBoss.mParameters[4].nowRotate.z -= 360f;
					}
					turnAngle = Boss.RotateDirectionValue((int)mBoss.mParameters[4].nowRotate.z, 0);
					if (turnAngle < 3 && -3 < turnAngle)
					{
						mBoss.mParameters[4].parameters[3] = 2;
						mBoss.mParameters[4].parameters[5] = 1;
						mBoss.mParameters[4].nowRotate.z = 0f;
						mBoss.mAnimNo = 4;
						mBoss.mAnimState = 1;
						mBoss.mHitReset = 0;
					}
				}
			}
			break;
		}
	}

	/// <summary>
	/// Copies the animation records onto the scene. Each part's base position comes from
	/// mAllBasePosition or from its parent's base; the loop then sets scale, rotation, world
	/// position, alpha and sprite cell, and finally tints parts 1 to 4 from their flash phases.
	/// Changes made by AnimationTIME_TROUBLE become visible only when this runs.
	/// </summary>
	public static void DrawUpdate(Boss mBoss)
	{
		// Part 1's base y follows the boss transform, so moving the boss object carries part 1 and
		// the parts that follow it. Boss.ApplyDamageShake(1) runs with this base in place.
		mBoss.mBasePosition[1].x = mBoss.mAllBasePosition.x + mBoss.mBaseDistance[1].x;
		mBoss.mBasePosition[1].y = mBoss.transform.position.y;
		mBoss.mBasePosition[1].z = mBoss.mAllBasePosition.z + mBoss.mBaseDistance[1].z;
		mBoss.ApplyDamageShake(1);
		// Index order matters here. Part 0 is placed before part 1 is updated in this loop, so it
		// builds on the part 1 base set above (at boss y). Parts 2 to 5 come after part 1 and use
		// the loop's value, boss y plus 200.
		for (int i = 0; i < 14; i++)
		{
			if (i == 0)
			{
				mBoss.mBasePosition[i] = mBoss.mParts[mBoss.mParameters[i].parentNo].transform.position;
			}
			// A part without a parent sits at mAllBasePosition plus its fixed distance, except
			// part 1, which tracks the boss transform 200 units up.
			if (mBoss.mParameters[i].parentNo == -1)
			{
				if (i == 1)
				{
					mBoss.mBasePosition[1].x = mBoss.mAllBasePosition.x + mBoss.mBaseDistance[1].x;
					mBoss.mBasePosition[1].y = mBoss.transform.position.y + 200f;
					mBoss.mBasePosition[1].z = mBoss.mAllBasePosition.z + mBoss.mBaseDistance[1].z;
				}
				else
				{
					mBoss.mBasePosition[i].x = mBoss.mAllBasePosition.x + mBoss.mBaseDistance[i].x;
					mBoss.mBasePosition[i].y = mBoss.mAllBasePosition.y + mBoss.mBaseDistance[i].y;
					mBoss.mBasePosition[i].z = mBoss.mAllBasePosition.z + mBoss.mBaseDistance[i].z;
				}
			}
			else if (mBoss.mParameters[i].parentNo != -1)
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
			else if (i == 2 || i == 3 || i == 4)
			{
				// Hands take their alpha from parameters[4], which SetUpParams sets to 255.
				mBoss.mParts[i].GetComponent<PartsSprite>().SetAlpha(mBoss.mParameters[i].parameters[4]);
				mBoss.mParts[i].transform.localScale = mBoss.mParameters[i].nowScale;
				mBoss.mParts[i].transform.eulerAngles = mBoss.mParameters[i].nowRotate;
				mBoss.mParts[i].transform.position = new Vector3(mBoss.mBasePosition[i].x + mBoss.mParameters[i].nowPos.x, mBoss.mBasePosition[i].y + mBoss.mParameters[i].nowPos.y, mBoss.mBasePosition[i].z);
			}
			else if (8 <= i && i <= 12)
			{
				// For parts 8 to 12, any parameters[1] other than -1 sets the sprite cell every
				// call. Scale is not written here, so these parts keep their last written scale,
				// and their x and y come straight from nowPos as world coordinates.
				if (mBoss.mParameters[i].parameters[1] != -1)
				{
					mBoss.mParts[i].GetComponent<PartsSprite>().SetParts(24, mBoss.mParameters[i].parameters[1]);
				}
				mBoss.mParts[i].transform.eulerAngles = mBoss.mParameters[i].nowRotate;
				mBoss.mParts[i].transform.position = new Vector3(mBoss.mParameters[i].nowPos.x, mBoss.mParameters[i].nowPos.y, mBoss.mBasePosition[i].z);
			}
			else if (i == 7)
			{
				// Part 7 likewise takes nowPos as world x and y and keeps its last written scale.
				mBoss.mParts[i].transform.eulerAngles = mBoss.mParameters[i].nowRotate;
				mBoss.mParts[i].transform.position = new Vector3(mBoss.mParameters[i].nowPos.x, mBoss.mParameters[i].nowPos.y, mBoss.mBasePosition[i].z);
			}
			else if (i == 13)
			{
				// Part 13's alpha is parameters[0], the value the flash steps raise and lower.
				mBoss.mParts[i].GetComponent<PartsSprite>().SetAlpha(mBoss.mParameters[i].parameters[0]);
				mBoss.mParts[i].transform.localScale = mBoss.mParameters[i].nowScale;
				mBoss.mParts[i].transform.eulerAngles = mBoss.mParameters[i].nowRotate;
				mBoss.mParts[i].transform.position = new Vector3(mBoss.mBasePosition[i].x + mBoss.mParameters[i].nowPos.x, mBoss.mBasePosition[i].y + mBoss.mParameters[i].nowPos.y, mBoss.mBasePosition[i].z);
			}
			else
			{
				mBoss.mParts[i].transform.localScale = mBoss.mParameters[i].nowScale;
				mBoss.mParts[i].transform.eulerAngles = mBoss.mParameters[i].nowRotate;
				mBoss.mParts[i].transform.position = new Vector3(mBoss.mBasePosition[i].x + mBoss.mParameters[i].nowPos.x, mBoss.mBasePosition[i].y + mBoss.mParameters[i].nowPos.y, mBoss.mBasePosition[i].z);
			}
		}
		// Stopped hands (parameters[5] = 1) switch to cells 8, 9 and 10, while running hands show
		// cells 2, 3 and 4.
		if (mBoss.mParameters[2].parameters[5] == 0)
		{
			mBoss.mParts[2].GetComponent<PartsSprite>().SetParts(24, 2);
		}
		else if (mBoss.mParameters[2].parameters[5] == 1)
		{
			mBoss.mParts[2].GetComponent<PartsSprite>().SetParts(24, 8);
		}
		if (mBoss.mParameters[3].parameters[5] == 0)
		{
			mBoss.mParts[3].GetComponent<PartsSprite>().SetParts(24, 3);
		}
		else if (mBoss.mParameters[3].parameters[5] == 1)
		{
			mBoss.mParts[3].GetComponent<PartsSprite>().SetParts(24, 9);
		}
		if (mBoss.mParameters[4].parameters[5] == 0)
		{
			mBoss.mParts[4].GetComponent<PartsSprite>().SetParts(24, 4);
		}
		else if (mBoss.mParameters[4].parameters[5] == 1)
		{
			mBoss.mParts[4].GetComponent<PartsSprite>().SetParts(24, 10);
		}
		// At life 0 the clock face and center switch to cells 1 and 6; a negative life matches
		// neither branch and leaves the last cell in place.
		if (mBoss.mLife > 0)
		{
			mBoss.mParts[1].GetComponent<PartsSprite>().SetParts(24, 0);
		}
		else if (mBoss.mLife == 0)
		{
			mBoss.mParts[1].GetComponent<PartsSprite>().SetParts(24, 1);
		}
		if (mBoss.mLife > 0)
		{
			mBoss.mParts[5].GetComponent<PartsSprite>().SetParts(24, 5);
		}
		else if (mBoss.mLife == 0)
		{
			mBoss.mParts[5].GetComponent<PartsSprite>().SetParts(24, 6);
		}
		// The two middle color arguments follow the cosine of each part's flash phase, and the
		// outer two stay at 1. That cosine is 1 at phase 0, about 0.17 at 80 and 0 at 270.
		mBoss.mParts[1].GetComponent<PartsSprite>().SetColor(1f, Boss.CosDeg(mBoss.mParameters[1].parameters[2]), Boss.CosDeg(mBoss.mParameters[1].parameters[2]), 1f);
		mBoss.mParts[2].GetComponent<PartsSprite>().SetColor(1f, Boss.CosDeg(mBoss.mParameters[2].parameters[2]), Boss.CosDeg(mBoss.mParameters[2].parameters[2]), 1f);
		mBoss.mParts[3].GetComponent<PartsSprite>().SetColor(1f, Boss.CosDeg(mBoss.mParameters[3].parameters[2]), Boss.CosDeg(mBoss.mParameters[3].parameters[2]), 1f);
		mBoss.mParts[4].GetComponent<PartsSprite>().SetColor(1f, Boss.CosDeg(mBoss.mParameters[4].parameters[2]), Boss.CosDeg(mBoss.mParameters[4].parameters[2]), 1f);
	}
}
