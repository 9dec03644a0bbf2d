/*
 * Builds and runs a two-part boss and one wing effect, all made from the stage's boss prefab. Init
 * creates the objects. SetUpParams sets the base offsets and the per-part state in mParameters.
 * AnimationGALMEVIK advances one step of a state machine keyed by mAnimNo and mAnimState.
 * DrawUpdate copies that state onto the part transforms and sprites. Init must run before
 * SetUpParams, which configures mParts, and SetUpParams must run before the per-frame methods,
 * which index the arrays it fills; all state lives on the passed Boss.
 */
using UnityEngine;
using System;
using JsonFx.Json;
using LitJson;

public class Galmevik
{
	/// <summary>
	/// Horizontal limit in world units: SetUpParams offsets the parent part 70% of it (700) from
	/// the shared base, and animation 2 stops spinning once the parent's x offset passes it.
	/// </summary>
	const int GALMEVIK_MOVE_MAX_X = 1000;
	public enum Boss11
	{
		boss11_body_01,
		boss11_body_02,
		boss11_body_03,
		boss11_body_04,
		boss11_body_05,
		boss11_body_06,
		boss11_body_07,
		boss11_body_08,
		boss11_body_09,
	}

	/// <summary>
	/// Creates one wing effect and two parts, each at zero scale so nothing shows until SetUpParams
	/// gives them real scales. Both parts share the single loaded texture; the effect does not get
	/// it.
	/// </summary>
	public static void Init( Boss mBoss ,StageData mStageData)
	{
		mBoss.mParts = new GameObject[2]; // Bossは２パーツ（本体、おもちゃ)
		mBoss.mEffectParts = new GameObject[1]; // エフェクトは1パーツ（羽)
		
		GameObject prefab = mStageData.mBossPrefab;
		
		// ボスの羽
		// テクスチャロード
		Texture2D loadTex = Resources.Load("Boss/boss11") as Texture2D;
		// エフェクトを用意しておく
		for(int i = 0; i < 1; ++i)
		{
			// 羽
			mBoss.mEffectParts[i] = (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(0, 0, 0), Quaternion.identity);
			// 羽パーツ
			mBoss.mEffectParts[i].GetComponent<PartsSprite>().SetParts((int)BossBase.BossExTexNo.boss11_body_01, 0, 0, 1, 1,0,1,1);
			mBoss.mEffectParts[i].transform.localScale = new Vector2(0,0);
			mBoss.mEffectParts[i].transform.eulerAngles = new Vector3(0, 0, 0);
			mBoss.mEffectParts[i].transform.position = new Vector3(0, 0, 0);	
			mBoss.mEffectParts[i].transform.parent = mBoss.transform;			
		}
		
		// ボスのパーツその１（本体）
		//キャラクタ作成・・・
		mBoss.mParts[0] = (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(0, 0, 0), Quaternion.identity);
		mBoss.mParts[0].transform.localScale = new Vector2(0,0);
		mBoss.mParts[0].transform.eulerAngles = new Vector3(0, 0, 0);
		mBoss.mParts[0].transform.position = new Vector3(0, 0, 0);		
		// テクスチャ設定
		mBoss.mParts[0].GetComponent<Renderer>().material.mainTexture = loadTex;
		
		 // ボスのパーツその２（おもちゃ）		
		//キャラクタ作成・・・
		mBoss.mParts[1] = (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(0, 0, 0), Quaternion.identity);
		mBoss.mParts[1].GetComponent<PartsSprite>().SetParts((int)BossBase.BossExTexNo.boss11_body_01,0);
		mBoss.mParts[1].transform.localScale = new Vector2(0,0);
		mBoss.mParts[1].transform.eulerAngles = new Vector3(0, 0, 0);
		mBoss.mParts[1].transform.position = new Vector3(0, 0, 0);		
		// テクスチャ設定
		mBoss.mParts[1].GetComponent<Renderer>().material.mainTexture = loadTex;
		
		// Assigning parent keeps the world pose, so the parts stay at world origin until
		// SetUpParams sets their localPosition.
		mBoss.mParts[0].transform.parent = mBoss.transform;
		mBoss.mParts[1].transform.parent = mBoss.transform;
		
	}
	/// <summary>
	/// Starting values: three lives, attack type 1, three attacks per volley and a 180-step
	/// interval, with both counters cleared.
	/// </summary>
	public static void ResetParam(Boss mBoss)
	{
		mBoss.mLife					 = 3;
		mBoss.mAttackType			 = 1;	
		mBoss.mNowAttackFlag 		 = false;
		mBoss.mAttackNum 			 = 3;
		mBoss.mAttackNumCount		 = 0;
		mBoss.mAttackInterval 		 = 180;
		mBoss.mAttackIntervalCount 	 = 0;
	}
	
	/// <summary>
	/// Maps remaining life to attack type (3 gives 1, 2 gives 2, 1 gives 3), then the type to
	/// volley size and interval. A life outside 1..3, such as 0, leaves mAttackType unchanged, and
	/// the second chain then reapplies that type's values.
	/// </summary>
	public static void ResetAttackTypeParam(Boss mBoss ,StageData mStageData)
	{
		// ボスの攻撃パラメータ
		if(mBoss.mLife == 3)
		{
			mBoss.mAttackType 		= 1;
		}
		else if(mBoss.mLife == 2)
		{
			mBoss.mAttackType 		= 2;
		}
		else if(mBoss.mLife == 1)
		{
			mBoss.mAttackType 		= 3;
		}
		
		if(mBoss.mAttackType == 1)
		{
			mBoss.mAttackNum 		= 3;
			mBoss.mAttackInterval 	= 60;
		}
		else if(mBoss.mAttackType == 2)
		{
			mBoss.mAttackNum 		= 4;
			mBoss.mAttackInterval 	= 60;
			
		}
		else if(mBoss.mAttackType == 3)
		{
			mBoss.mAttackNum 		= 3;
			mBoss.mAttackInterval 	= 60;
		}
	}
	
	/// <summary>
	/// Arrays are allocated only when null, but every element is replaced on each call, so calling
	/// this again fully resets part state.
	/// </summary>
	public static void SetUpParams(Boss mBoss ,float cameraX ,float cameraY)
	{
		// ボスパーツの初期化
		if (mBoss.mBaseDistance == null)
		{
			mBoss.mBaseDistance = new Vector3[2];
		}
		
		 int _max0 = mBoss.mBaseDistance.Length;
		for (int i0 = 0; i0 < _max0; i0++)
		{
			mBoss.mBaseDistance[i0] = new Vector3();
		}
		if (mBoss.mBasePosition == null)
		{
			mBoss.mBasePosition = new Vector3[2];
		}
		 _max0 = mBoss.mBasePosition.Length;
		for (int i0 = 0; i0 < _max0; i0++)
		{
			mBoss.mBasePosition[i0] = new Vector3();
		}
		if (mBoss.mParameters == null)
		{
			mBoss.mParameters = new BossParts[2];
		}
		 _max0 = mBoss.mParameters.Length;
		for (int i0 = 0; i0 < _max0; i0++)
		{
			mBoss.mParameters[i0] = new BossParts();
		}
		
		// The shared base sits exactly on the camera position because its offset is zero.
		mBoss.mAllBasePositionDistance = new Vector3(0, 0, 0);
		mBoss.mAllBasePosition.x = cameraX + mBoss.mAllBasePositionDistance.x;
		mBoss.mAllBasePosition.y = cameraY + mBoss.mAllBasePositionDistance.y;
		mBoss.mAllBasePosition.z = 0;
		
		
		mBoss.mBaseDistance[(int)BossBase.BossExNo.Galmevik_Son]= new Vector3(0, 0,0.1f);  // 陰
		// The parent sits 700 units right of the shared base and nearer the camera in z than the
		// child, whose offset is only a z step of 0.1.
		mBoss.mBaseDistance[(int)BossBase.BossExNo.Galmevik]= new Vector3(GALMEVIK_MOVE_MAX_X*0.7f, 0, -0.2f);  // 親。

		// With the camera at (0,0) the parent base becomes (700, 0, -0.2), and the child base
		// below becomes (700, 0, -0.1).
		mBoss.mBasePosition[(int)BossBase.BossExNo.Galmevik].x = mBoss.mAllBasePosition.x + mBoss.mBaseDistance[(int)BossBase.BossExNo.Galmevik].x;
		mBoss.mBasePosition[(int)BossBase.BossExNo.Galmevik].y = mBoss.mAllBasePosition.y + mBoss.mBaseDistance[(int)BossBase.BossExNo.Galmevik].y;
		mBoss.mBasePosition[(int)BossBase.BossExNo.Galmevik].z = mBoss.mAllBasePosition.z + mBoss.mBaseDistance[(int)BossBase.BossExNo.Galmevik].z;
		
		mBoss.mBasePosition[0].x = mBoss.mBasePosition[(int)BossBase.BossExNo.Galmevik].x + mBoss.mBaseDistance[(int)BossBase.BossExNo.Galmevik_Son].x;  // 陰
		mBoss.mBasePosition[0].y = mBoss.mBasePosition[(int)BossBase.BossExNo.Galmevik].y + mBoss.mBaseDistance[(int)BossBase.BossExNo.Galmevik_Son].y;
		mBoss.mBasePosition[0].z = mBoss.mBasePosition[(int)BossBase.BossExNo.Galmevik].z + mBoss.mBaseDistance[(int)BossBase.BossExNo.Galmevik_Son].z;
		
		
		
		// parentNo links the child to the parent; -1 marks a root, and DrawUpdate branches on it
		// to decide whose base a part inherits.
		mBoss.mParameters[(int)BossBase.BossExNo.Galmevik_Son].parentNo = (int)BossBase.BossExNo.Galmevik;
		mBoss.mParameters[(int)BossBase.BossExNo.Galmevik].parentNo = -1;
		
		mBoss.mParameters[(int)BossBase.BossExNo.Galmevik_Son].nowPos = new Vector3(0,0,0);
		mBoss.mParameters[(int)BossBase.BossExNo.Galmevik_Son].nowScale = new Vector2(2,2);
		mBoss.mParameters[(int)BossBase.BossExNo.Galmevik_Son].nowRotate = new Vector3(0,0,0);
		
		mBoss.mParameters[(int)BossBase.BossExNo.Galmevik].nowPos = new Vector3(0,0,0);
		// Both parts are drawn at double size; the negative x scale mirrors the parent
		// horizontally.
		mBoss.mParameters[(int)BossBase.BossExNo.Galmevik].nowScale = new Vector2(-2, 2);
		mBoss.mParameters[(int)BossBase.BossExNo.Galmevik].nowRotate = new Vector3(0,0,0);

		
		// Targets equal the current values and all speeds are zero, so no movement is pending. The
		// cleared parameters are used below as blink count [0], blink angle [1] and sprite frame
		// counter [2].
		for (int i = 0; i < 2; i++)
		{
			mBoss.mParameters[i].workPos = new Vector3(0, 0, 0);
			mBoss.mParameters[i].workScale = new Vector2(1, 1);
			mBoss.mParameters[i].workRotate = new Vector3(0, 0, 0);
			mBoss.mParameters[i].targetPos.x = mBoss.mParameters[i].nowPos.x;
			mBoss.mParameters[i].targetPos.y = mBoss.mParameters[i].nowPos.y;
			mBoss.mParameters[i].targetPos.z = mBoss.mParameters[i].nowPos.z;
			mBoss.mParameters[i].targetScale = mBoss.mParameters[i].nowScale;
			mBoss.mParameters[i].targetRotate = mBoss.mParameters[i].nowRotate;
			mBoss.mParameters[i].posMoveSpeed = new Vector3(0, 0, 0);
			mBoss.mParameters[i].scaleMoveSpeed = new Vector2(0, 0);
			mBoss.mParameters[i].rotateMoveSpeed = new Vector3(0, 0, 0);
			for (int j = 0; j < 6; j++)
			{
				mBoss.mParameters[i].parameters[j] = 0;
			}
		}
		
		
		
		// Part 0 takes the child's scale only, while part 1 takes the parent's full scale,
		// rotation and position.
		mBoss.mParts[0].GetComponent<PartsSprite>().SetParts((int)BossBase.BossExTexNo.boss11_body_01, 0, 0, 1, 1);
		mBoss.mParts[0].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
		mBoss.mParts[0].transform.localScale = mBoss.mParameters[(int)BossBase.BossExNo.Galmevik_Son].nowScale;
		mBoss.mParts[0].transform.eulerAngles = new Vector3(0, 0,0);
		mBoss.mParts[0].transform.localPosition = new Vector3(0, 0, 0);

		mBoss.mParts[1].GetComponent<PartsSprite>().SetParts((int)BossBase.BossExTexNo.boss11_body_01,0);
		mBoss.mParts[1].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
		mBoss.mParts[1].transform.localScale = mBoss.mParameters[(int)BossBase.BossExNo.Galmevik].nowScale;
		mBoss.mParts[1].transform.eulerAngles = mBoss.mParameters[(int)BossBase.BossExNo.Galmevik].nowRotate;
		mBoss.mParts[1].transform.localPosition = mBoss.mParameters[(int)BossBase.BossExNo.Galmevik].nowPos; 
		mBoss.mParameters[(int)BossBase.BossExNo.Galmevik_Son].animState = 1;
		mBoss.mParameters[(int)BossBase.BossExNo.Galmevik].animState = 1;
		
	}
	
	/// <summary>
	/// Runs one step per call. Animation 1 immediately hands over to 4, 2 spins the parent off
	/// screen and then switches to 3, 3 counts the end wait down to 0 and holds, 4 swings the
	/// parent sideways, and 5 paces attacks.
	/// </summary>
	public static void AnimationGALMEVIK(Boss mBoss)
	{
		switch (mBoss.mAnimNo)
		{
		case 0:
			break;
		    
		case 1:
		    // ボスLEFT → RIGHT
			if (mBoss.mAnimState == 1)
			{
				mBoss.mAnimNo = 4;
				mBoss.mAnimState = 1;
			}			
			break;
			
		case 2:
		    // ボスRIGHT → LEFT 
			if (mBoss.mAnimState == 1)
			{
				mBoss.mAnimState = 2;
			}
			else if (mBoss.mAnimState == 2)
			{
				// 回転する・・・
				mBoss.mParameters[(int)BossBase.BossExNo.Galmevik].nowPos.x += 20;
				mBoss.mParameters[(int)BossBase.BossExNo.Galmevik].nowPos.y += 20;
				mBoss.mParameters[(int)BossBase.BossExNo.Galmevik].nowRotate.z -= 20;
				if (mBoss.mParameters[(int)BossBase.BossExNo.Galmevik].nowRotate.z < 0)
				{
					mBoss.mParameters[(int)BossBase.BossExNo.Galmevik].nowRotate.z += 360;
				}
				
				// Starting from 0, x reaches 1000 after 50 steps, which does not pass the limit,
				// so the change to state 3 happens on step 51 at 1020.
				if(mBoss.mParameters[(int)BossBase.BossExNo.Galmevik].nowPos.x > GALMEVIK_MOVE_MAX_X)
				{
					mBoss.mAnimState = 3;
				}	
			}
			else if (mBoss.mAnimState == 3)
			{
				mBoss.mAnimNo = 3;
			}	
			
			break;
			
		case 3:
			
			if(mBoss.mEndDirectionWaitTime > 0)
			{
				mBoss.mEndDirectionWaitTime--;
			}
		    // ボスエンド
			break;
			
		case 4:
			// ボスおもちゃ回し
			if (mBoss.mAnimState == 1)
			{				
				mBoss.mAnimState = 2;
				mBoss.mParameters[(int)BossBase.BossExNo.Galmevik].workRotate.x = 0; 
			}
			else if (mBoss.mAnimState == 2)
			{
				// The frame counter cycles through 0..49; DrawUpdate divides part 1's counter by
				// 10, giving sprite frames 0..4.
				mBoss.mParameters[(int)BossBase.BossExNo.Galmevik].parameters[2] ++;
				mBoss.mParameters[(int)BossBase.BossExNo.Galmevik].parameters[2] = mBoss.mParameters[(int)BossBase.BossExNo.Galmevik].parameters[2] % 50;				
				
				// The swing angle grows by 1 per step and wraps after passing 360 (361 becomes 1),
				// so x follows CosDeg of it scaled by 200 with a 360-step cycle.
				mBoss.mParameters[(int)BossBase.BossExNo.Galmevik].workRotate.x += 1;													// 角度を増やして
				if (mBoss.mParameters[(int)BossBase.BossExNo.Galmevik].workRotate.x > 360)
				{
					mBoss.mParameters[(int)BossBase.BossExNo.Galmevik].workRotate.x -= 360;
				}
				
				mBoss.mParameters[(int)BossBase.BossExNo.Galmevik].nowPos.x = Boss.CosDeg(mBoss.mParameters[(int)BossBase.BossExNo.Galmevik].workRotate.x) * 200; 
			}								
			break;			
			
		case 5:
			if (mBoss.mAnimState == 1)
			{
				// Counting from 0 reaches -1 on the first step, so the first attack fires at once;
				// later ones follow every mAttackInterval steps, and only while mAttackNumCount is
				// still positive.
				mBoss.mAttackIntervalCount--;
				if (mBoss.mAttackIntervalCount <= 0)
				{
					mBoss.mAttackIntervalCount = mBoss.mAttackInterval;
					if (mBoss.mAttackNumCount > 0)
					{
						mBoss.mAttackNumCount--;
						mBoss.MakeMechanics(mBoss.mAttackType ,null);
					}
				}
			}
			break;
			
		}
	}
	
	/// <summary>
	/// While blinks remain in parameters[0], the angle in [1] advances 10 per call. On reaching
	/// 90..180 it jumps ahead 180, so from 0 it visits 10..90, jumps to 270, then runs up to 360,
	/// where it wraps to 0 and uses up one blink: 18 calls per blink. DrawUpdate feeds CosDeg of
	/// this angle into two colour channels.
	/// </summary>
	public static void RedFlashingGALMEVIK(Boss mBoss)
	{
	if (mBoss.mParameters[(int)BossBase.BossExNo.Galmevik].parameters[0] > 0)
			{
				// 明滅処理
				mBoss.mParameters[(int)BossBase.BossExNo.Galmevik].parameters[1] += 10;
				if (mBoss.mParameters[(int)BossBase.BossExNo.Galmevik].parameters[1] >= 90 && mBoss.mParameters[(int)BossBase.BossExNo.Galmevik].parameters[1] <= 180)
				{
					mBoss.mParameters[(int)BossBase.BossExNo.Galmevik].parameters[1] += 180;
				}
				if (mBoss.mParameters[(int)BossBase.BossExNo.Galmevik].parameters[1] >= 360)
				{
					mBoss.mParameters[(int)BossBase.BossExNo.Galmevik].parameters[1] -= 360;
					mBoss.mParameters[(int)BossBase.BossExNo.Galmevik].parameters[0]--;
				}
			}
	}
	
	
	
	/// <summary>
	/// The parent's base x and z are refreshed from the shared base before the damage shake is
	/// applied.
	/// </summary>
	public static void DrawUpdate(Boss mBoss)
	{
		// ボスを更新する
		mBoss.mBasePosition[(int)BossBase.BossExNo.Galmevik].x = mBoss.mAllBasePosition.x + mBoss.mBaseDistance[(int)BossBase.BossExNo.Galmevik].x;
		mBoss.mBasePosition[(int)BossBase.BossExNo.Galmevik].z = mBoss.mAllBasePosition.z + mBoss.mBaseDistance[(int)BossBase.BossExNo.Galmevik].z;  

		// 揺れを適応
		mBoss.ApplyDamageShake((int)BossBase.BossExNo.Galmevik);

		
		for (int i = 0; i < 2; i++)
		{
			// 親のポインタを入れ直す
			if(i == (int)BossBase.BossExNo.Galmevik_Son)
			{
				mBoss.mBasePosition[i] = mBoss.mParts[mBoss.mParameters[i].parentNo].transform.position;
			}
			
			// 親だったら継承しない
			if (mBoss.mParameters[i].parentNo == -1)
			{
				mBoss.mBasePosition[i].x = mBoss.mAllBasePosition.x + mBoss.mBaseDistance[i].x;
				mBoss.mBasePosition[i].y = mBoss.mAllBasePosition.y + mBoss.mBaseDistance[i].y;
				mBoss.mBasePosition[i].z = mBoss.mAllBasePosition.z + mBoss.mBaseDistance[i].z;
			}
			// 子だったら親の位置を継承する
			else if (mBoss.mParameters[i].parentNo != -1)
			{
				mBoss.mBasePosition[i].x = mBoss.mBasePosition[mBoss.mParameters[i].parentNo].x + mBoss.mBaseDistance[i].x;
				mBoss.mBasePosition[i].y = mBoss.mBasePosition[mBoss.mParameters[i].parentNo].y + mBoss.mBaseDistance[i].y;
				mBoss.mBasePosition[i].z = mBoss.mBasePosition[mBoss.mParameters[i].parentNo].z + mBoss.mBaseDistance[i].z;
			}
			
			// ボスの位置指定
			if(i==0)
			{
				mBoss.mParts[i].transform.localScale = mBoss.mParameters[i].nowScale;
				mBoss.mParts[i].transform.eulerAngles = mBoss.mParameters[i].nowRotate;
				mBoss.mParts[i].transform.position = new Vector3( 
					mBoss.mBasePosition[i].x + mBoss.mParameters[i].nowPos.x, 
					mBoss.mBasePosition[i].y + mBoss.mParameters[i].nowPos.y,
					mBoss.mBasePosition[i].z + 0);
				
			}else{
				mBoss.mParts[i].transform.localScale = mBoss.mParameters[i].nowScale;
				mBoss.mParts[i].transform.eulerAngles = mBoss.mParameters[i].nowRotate;
				mBoss.mParts[i].transform.position = new Vector3( 
					mBoss.mBasePosition[i].x + mBoss.mParameters[i].nowPos.x, 
					mBoss.mBasePosition[i].y + mBoss.mParameters[i].nowPos.y,
					mBoss.mBasePosition[i].z + 0);
			}

		}
		
		// テクスチャをスプライト単位で貼り変える
		mBoss.mParts[1].GetComponent<PartsSprite>().SetParts((int)BossBase.BossExTexNo.boss11_body_01, (int)mBoss.mParameters[1].parameters[2]/10);
		// 明滅設定（白地をまぜこぜする感じ）割合はcos
		mBoss.mParts[1].GetComponent<PartsSprite>().SetColor(1,Boss.CosDeg(mBoss.mParameters[1].parameters[1]),Boss.CosDeg(mBoss.mParameters[1].parameters[1]),1);
		
		
		
		
	}
}
