/*
 * Builds and animates one boss out of six sprite parts and one effect sprite, all cloned from the
 * stage's boss prefab. mParts[1] is the soul body, mParts[0] rides on it, mParts[2..4] are three
 * masks and mParts[5] is an attack sprite. Every method is static and keeps its state on the Boss
 * it is given, mostly in the parallel arrays mParts, mParameters, mBaseDistance and mBasePosition,
 * which share index meaning. Init must run before SetUpParams, because SetUpParams dereferences
 * mParts. AnimationSOUL_MAGE and RedFlashingSOUL_MAGE only change numbers, and DrawUpdate turns
 * those numbers into transforms, sprite frames, alpha and colors, so a change shows only once
 * DrawUpdate runs after them.
 */
using UnityEngine;

public class Soulmage {
    /// <summary>
    /// Each member's ordinal matches the second SetParts argument used for that sprite: the masks
    /// are 0–2, the soul frames 3–5, the attack is 6 and the damaged first mask is 7. The ordinals
    /// do not match mParts slots; the soul, for example, lives in mParts[1].
    /// </summary>
    public enum Boss05_Parts {
		boss05_mask_01,
		boss05_mask_02,
		boss05_mask_03,
		boss05_soul_01,
		boss05_soul_02,
		boss05_soul_03,
		boss05_seltabex_attack_01,
		boss05_mask_01_damage,
		boss05_Light,
	}
	
	/// <summary>
	/// Creates the GameObjects for the boss and parents them under it. Every part starts at the
	/// world origin with zero scale, so nothing is visible until SetUpParams gives the parts real
	/// scales.
	/// </summary>
	public static void Init(Boss mBoss,StageData mStageData){
		// Slot meaning is fixed by index and reused by every other method: 0 rides on the soul, 1
		// is the soul, 2–4 are the masks and 5 is the attack sprite.
		mBoss.mParts = new GameObject[6];
		mBoss.mEffectParts = new GameObject[1];
		
		// Resources.Load returns null when the asset is missing, and the parts would then get a
		// null mainTexture.
		Texture2D texture = Resources.Load("Boss/boss05") as Texture2D;
		
		// Only one effect sprite is made. It gets the seven-argument SetParts but no texture
		// assignment, and it stays invisible at zero scale until something rescales it.
		for(int i=0;i<1;i++){
			mBoss.mEffectParts[i] = Object.Instantiate( mStageData.mBossPrefab ,new Vector3( 0.0F , 0.0F , 0.0F ) , Quaternion.identity) as GameObject;
			mBoss.mEffectParts[i].GetComponent<PartsSprite>().SetParts(3,0,1,1,0,1,1);
			mBoss.mEffectParts[i].GetComponent<PartsSprite>().SetAnchor(PartsSprite.ANCHOR_METHOD.MIDDLE_CENTER );
			
			mBoss.mEffectParts[i].transform.localScale = new Vector2( 0.0f , 0.0f );
			mBoss.mEffectParts[i].transform.eulerAngles = new Vector3( 0.0F , 0.0F , 0.0F );
			mBoss.mEffectParts[i].transform.position = new Vector3( 0.0F , 0.0F , 0.0F );
			
			//親IDをせt
			mBoss.mEffectParts[i].transform.parent = mBoss.transform;
		}
		
		
		// Part 0 is given an anchor here but no SetParts call, neither here nor in SetUpParams.
		// Accessing Renderer.material gives each part its own material instance, so setting its
		// texture leaves the prefab's shared material alone.
		mBoss.mParts[0] = Object.Instantiate( mStageData.mBossPrefab ,new Vector3( 0.0F , 0.0F , 0.0F ) , Quaternion.identity) as GameObject;
		mBoss.mParts[0].GetComponent<PartsSprite>().SetAnchor(PartsSprite.ANCHOR_METHOD.MIDDLE_CENTER );
		
		mBoss.mParts[0].transform.localScale = new Vector2( 0.0f , 0.0f );
		mBoss.mParts[0].transform.eulerAngles = new Vector3( 0.0F , 0.0F , 0.0F );
		mBoss.mParts[0].transform.position = new Vector3( 0.0F , 0.0F , 0.0F );
		
		//マテリアルを適用
		mBoss.mParts[0].GetComponent<Renderer>().material.mainTexture = texture;
		
		
		// Unlike the other masks, part 2 gets no SetAnchor call here or in SetUpParams, so it
		// keeps whatever anchor the prefab's PartsSprite starts with.
		mBoss.mParts[2] = Object.Instantiate( mStageData.mBossPrefab ,new Vector3( 0.0F , 0.0F , 0.0F ) , Quaternion.identity) as GameObject;
		mBoss.mParts[2].GetComponent<PartsSprite>().SetParts(19,0);
		
		mBoss.mParts[2].transform.localScale = new Vector2( 0.0f , 0.0f );
		mBoss.mParts[2].transform.eulerAngles = new Vector3( 0.0F , 0.0F , 0.0F );
		mBoss.mParts[2].transform.position = new Vector3( 0.0F , 0.0F , 0.0F );
		
		//マテリアルを適用
		mBoss.mParts[2].GetComponent<Renderer>().material.mainTexture = texture;
		
		mBoss.mParts[2].name = "mask01";
		
		
		mBoss.mParts[3] = Object.Instantiate( mStageData.mBossPrefab ,new Vector3( 0.0F , 0.0F , 0.0F ) , Quaternion.identity) as GameObject;
		mBoss.mParts[3].GetComponent<PartsSprite>().SetParts(19,1);
		mBoss.mParts[3].GetComponent<PartsSprite>().SetAnchor(PartsSprite.ANCHOR_METHOD.MIDDLE_CENTER );
		
		mBoss.mParts[3].transform.localScale = new Vector2( 0.0f , 0.0f );
		mBoss.mParts[3].transform.eulerAngles = new Vector3( 0.0F , 0.0F , 0.0F );
		mBoss.mParts[3].transform.position = new Vector3( 0.0F , 0.0F , 0.0F );
		
		//マテリアルを適用
		mBoss.mParts[3].GetComponent<Renderer>().material.mainTexture = texture;
		
		mBoss.mParts[3].name = "mask02";
		
		
		mBoss.mParts[4] = Object.Instantiate( mStageData.mBossPrefab ,new Vector3( 0.0F , 0.0F , 0.0F ) , Quaternion.identity) as GameObject;
		mBoss.mParts[4].GetComponent<PartsSprite>().SetParts(19,2);
		mBoss.mParts[4].GetComponent<PartsSprite>().SetAnchor(PartsSprite.ANCHOR_METHOD.MIDDLE_CENTER );
		
		mBoss.mParts[4].transform.localScale = new Vector2( 0.0f , 0.0f );
		mBoss.mParts[4].transform.eulerAngles = new Vector3( 0.0F , 0.0F , 0.0F );
		mBoss.mParts[4].transform.position = new Vector3( 0.0F , 0.0F , 0.0F );
		
		//マテリアルを適用
		mBoss.mParts[4].GetComponent<Renderer>().material.mainTexture = texture;
		
		mBoss.mParts[4].name = "mask03";
		
		
		// The soul is created after the masks but stored in slot 1. The code relies on the slot
		// index, not on the creation order.
		mBoss.mParts[1] = Object.Instantiate( mStageData.mBossPrefab ,new Vector3( 0.0F , 0.0F , 0.0F ) , Quaternion.identity) as GameObject;
		mBoss.mParts[1].GetComponent<PartsSprite>().SetParts(19,3);
		mBoss.mParts[1].GetComponent<PartsSprite>().SetAnchor(PartsSprite.ANCHOR_METHOD.MIDDLE_CENTER );
		
		mBoss.mParts[1].transform.localScale = new Vector2( 0.0f , 0.0f );
		mBoss.mParts[1].transform.eulerAngles = new Vector3( 0.0F , 0.0F , 0.0F );
		mBoss.mParts[1].transform.position = new Vector3( 0.0F , 0.0F , 0.0F );
		
		//マテリアルを適用
		mBoss.mParts[1].GetComponent<Renderer>().material.mainTexture = texture;
		
		mBoss.mParts[1].name = "Soul";
		
		
		// The attack sprite uses sprite 6, and SetUpParams hides it by deactivating the object.
		mBoss.mParts[5] = Object.Instantiate( mStageData.mBossPrefab ,new Vector3( 0.0F , 0.0F , 0.0F ) , Quaternion.identity) as GameObject;
		mBoss.mParts[5].GetComponent<PartsSprite>().SetParts(19,6);
		mBoss.mParts[5].GetComponent<PartsSprite>().SetAnchor(PartsSprite.ANCHOR_METHOD.MIDDLE_CENTER );
		
		mBoss.mParts[5].transform.localScale = new Vector2( 0.0f , 0.0f );
		mBoss.mParts[5].transform.eulerAngles = new Vector3( 0.0F , 0.0F , 0.0F );
		mBoss.mParts[5].transform.position = new Vector3( 0.0F , 0.0F , 0.0F );
		
		//マテリアルを適用
		mBoss.mParts[5].GetComponent<Renderer>().material.mainTexture = texture;
		
		mBoss.mParts[5].name = "Attack";
		
		
		//親IDをせt
		mBoss.mParts[0].transform.parent = mBoss.transform;
		// Parenting happens after each world position has been set to the origin. Assigning
		// transform.parent keeps world position, so the local offsets that result depend on where
		// the boss transform is at this moment.
		mBoss.mParts[2].transform.parent = mBoss.transform;
		mBoss.mParts[3].transform.parent = mBoss.transform;
		mBoss.mParts[4].transform.parent = mBoss.transform;
		mBoss.mParts[1].transform.parent = mBoss.transform;
		mBoss.mParts[5].transform.parent = mBoss.transform;
	}
	
	/// <summary>
	/// Sets life and attack counters to their starting values. mAttackNumCount is 0 here, so the
	/// attack loop in AnimationSOUL_MAGE fires nothing until the count is raised.
	/// </summary>
	public static void ResetParam(Boss mBoss){
		
		// Slot 4 of BossSpeed.StartLife belongs to this boss. SetUpParams reads the same slot and
		// writes mLife again.
		mBoss.mLife					= BossSpeed.StartLife[4];		//ライフポイント
		
		mBoss.mAttackType			= 1;			//攻撃タイプ
		mBoss.mNowAttackFlag		= false;		//いま攻撃中フラグ
		
		mBoss.mAttackNum			= 1;			//連続攻撃数
		mBoss.mAttackNumCount		= 0;			//連続攻撃数のカウント
		mBoss.mAttackInterval		= 120;			//攻撃インターバル
		// With the count at 0, the first countdown in attack phase 5 already reaches 0 or less, so
		// a shot is due on its very first tick.
		mBoss.mAttackIntervalCount	= 0;			//攻撃インターバルのカウント
	}
	
	/// <summary>
	/// Picks the attack pattern from the remaining life. Life 3, 2 and 1 map to types 1, 2 and 3.
	/// Any other life leaves mAttackType as it was, and the second block then applies that type's
	/// values again. Neither counter is reset here.
	/// </summary>
	public static void ResetAttackTypeParam( Boss mBoss ){
		if( mBoss.mLife == 3 ){
			mBoss.mAttackType		= 1;
		} else if( mBoss.mLife == 2 ){
			mBoss.mAttackType		= 2;
		} else if( mBoss.mLife == 1 ){
			mBoss.mAttackType		= 3;
		}
		
		//攻撃数など
		if( mBoss.mAttackType == 1 ){
			mBoss.mAttackNum			= 3;		//連続攻撃数
			mBoss.mAttackInterval		= 60;		//攻撃インターバル
		} else if( mBoss.mAttackType == 2 ){
			mBoss.mAttackNum			= 5;
			mBoss.mAttackInterval		= 60;
		} else if( mBoss.mAttackType == 3 ){
			mBoss.mAttackNum			= 9;
			mBoss.mAttackInterval		= 70;
		}
	}
	
	/// <summary>
	/// Fills every part's layout and motion state and places the parts for the first frame. cameraX
	/// and cameraY anchor the whole boss.
	/// </summary>
	public static void SetUpParams(Boss mBoss,float cameraX,float cameraY){
		// Existing arrays are reused, but each element is replaced below. The code later writes
		// slots 0–5 directly, so an array shorter than six would throw.
		if ( mBoss.mBaseDistance == null ){
			mBoss.mBaseDistance = new Vector3[6];
		}
		int length = mBoss.mBaseDistance.Length;
		
		for ( int j = 0; j < length; j++ ){
			mBoss.mBaseDistance[j] = new Vector3();
		}
		
		if ( mBoss.mBasePosition == null ){
			mBoss.mBasePosition = new Vector3[6];
		}
		length = mBoss.mBasePosition.Length;
		for ( int j = 0; j < length; j++ ){
			mBoss.mBasePosition[j] = new Vector3();
		}
		
		if ( mBoss.mParameters == null ){
			mBoss.mParameters = new BossParts[6];
		}
		length = mBoss.mParameters.Length;
		for ( int j = 0; j < length; j++ ){
			// A new BossParts per slot throws away all state from a previous fight, including
			// phases, flash counters and animState.
			mBoss.mParameters[j] = new BossParts();
		}
		
		// The group's offset from the camera starts at (1500, 400). Case 1 of AnimationSOUL_MAGE
		// later reduces its x.
		mBoss.mAllBasePositionDistance.x = 1500;
		mBoss.mAllBasePositionDistance.y = 400;
		mBoss.mAllBasePositionDistance.z = 0;
		
		// For example, a camera at (0, 0) gives mAllBasePosition = (1500, 400, 0).
		mBoss.mAllBasePosition.x = cameraX + mBoss.mAllBasePositionDistance.x;
		mBoss.mAllBasePosition.y = cameraY + mBoss.mAllBasePositionDistance.y;
		mBoss.mAllBasePosition.z = 0;
		
		// Every part's z offset is shifted by -5.9. The small differences between parts then set
		// the draw depth order; the soul, for example, sits at -0.1 - 5.9 = -6.0.
		float z_offset = 5.9f;
		
		
		mBoss.mBaseDistance[0].x = 0;
		mBoss.mBaseDistance[0].y = 0;
		mBoss.mBaseDistance[0].z = 0.1f -z_offset;
		
		mBoss.mBaseDistance[1].x = -80;
		mBoss.mBaseDistance[1].y = -200;
		mBoss.mBaseDistance[1].z = -0.1f -z_offset;
		
		mBoss.mBaseDistance[2].x = 100;
		mBoss.mBaseDistance[2].y = -50;
		mBoss.mBaseDistance[2].z = -0.3f -z_offset;
		
		mBoss.mBaseDistance[3].x = -95;
		mBoss.mBaseDistance[3].y = 267;
		mBoss.mBaseDistance[3].z = -0.2f -z_offset;
		
		mBoss.mBaseDistance[4].x = 76;
		mBoss.mBaseDistance[4].y = 138;
		mBoss.mBaseDistance[4].z = -0.2f -z_offset;
		
		mBoss.mBaseDistance[5].x = 0;
		mBoss.mBaseDistance[5].y = 0;
		mBoss.mBaseDistance[5].z = 0.1f -z_offset;
		
		
		// The soul is placed first because slot 0 is chained onto it, not onto the group base.
		mBoss.mBasePosition[1].x = mBoss.mAllBasePosition.x + mBoss.mBaseDistance[1].x;
		mBoss.mBasePosition[1].y = mBoss.mAllBasePosition.y + mBoss.mBaseDistance[1].y;
		mBoss.mBasePosition[1].z = mBoss.mAllBasePosition.z + mBoss.mBaseDistance[1].z;
		
		// Continuing the example, the soul base is (1420, 200, -6.0), and slot 0 adds (0, 0,
		// -5.8), which gives (1420, 200, -11.8).
		mBoss.mBasePosition[0].x = mBoss.mBasePosition[1].x + mBoss.mBaseDistance[0].x;
		mBoss.mBasePosition[0].y = mBoss.mBasePosition[1].y + mBoss.mBaseDistance[0].y;
		mBoss.mBasePosition[0].z = mBoss.mBasePosition[1].z + mBoss.mBaseDistance[0].z;
		
		mBoss.mBasePosition[2].x = mBoss.mAllBasePosition.x + mBoss.mBaseDistance[2].x;
		mBoss.mBasePosition[2].y = mBoss.mAllBasePosition.y + mBoss.mBaseDistance[2].y;
		// Slot 2 takes the group z without its own offset. DrawUpdate later uses the full offset,
		// so its z becomes -6.2 from the first draw.
		mBoss.mBasePosition[2].z = mBoss.mAllBasePosition.z;
		
		mBoss.mBasePosition[3].x = mBoss.mAllBasePosition.x + mBoss.mBaseDistance[3].x;
		mBoss.mBasePosition[3].y = mBoss.mAllBasePosition.y + mBoss.mBaseDistance[3].y;
		mBoss.mBasePosition[3].z = mBoss.mAllBasePosition.z + mBoss.mBaseDistance[3].z;
		
		mBoss.mBasePosition[4].x = mBoss.mAllBasePosition.x + mBoss.mBaseDistance[4].x;
		mBoss.mBasePosition[4].y = mBoss.mAllBasePosition.y + mBoss.mBaseDistance[4].y;
		mBoss.mBasePosition[4].z = mBoss.mAllBasePosition.z + mBoss.mBaseDistance[4].z;
		
		mBoss.mBasePosition[5].x = mBoss.mAllBasePosition.x + mBoss.mBaseDistance[5].x;
		mBoss.mBasePosition[5].y = mBoss.mAllBasePosition.y + mBoss.mBaseDistance[5].y;
		mBoss.mBasePosition[5].z = mBoss.mAllBasePosition.z + mBoss.mBaseDistance[5].z;
		
		
		
		
		// parentNo 1 makes DrawUpdate take slot 0's base from the soul's transform. A value of -1
		// means the slot's base is the group base plus its own mBaseDistance.
		mBoss.mParameters[0].parentNo = 1;
		mBoss.mParameters[1].parentNo = -1;
		mBoss.mParameters[2].parentNo = -1;
		mBoss.mParameters[3].parentNo = -1;
		mBoss.mParameters[4].parentNo = -1;
		mBoss.mParameters[5].parentNo = -1;
		
		mBoss.mParameters[0].nowPos.x = 0;
		mBoss.mParameters[0].nowPos.y = 0;
		mBoss.mParameters[0].nowPos.z = 0;
		mBoss.mParameters[0].nowScale = new Vector2( 2.0F , 2.0F );
		mBoss.mParameters[0].nowRotate = new Vector3( 0 , 0 , 0 );
		
		mBoss.mParameters[1].nowPos = new Vector3( 0 , 0 , 0 );
		mBoss.mParameters[1].nowScale = new Vector2( 3.0F , 3.0F );
		mBoss.mParameters[1].nowRotate = new Vector3( 0 , 0 , 0 );
		
		mBoss.mParameters[2].nowPos = new Vector3( -260.0f , 290 , -20.0f );
		mBoss.mParameters[2].nowScale = new Vector2( 3.0F , 3.0F );
		mBoss.mParameters[2].nowRotate = new Vector3( 0 , 0 , 0 );
		
		mBoss.mParameters[3].nowPos = new Vector3( -10 , -340 , -20.0f );
		mBoss.mParameters[3].nowScale = new Vector2( 3.0F , 3.0F );
		mBoss.mParameters[3].nowRotate = new Vector3( 0 , 0 , 0 );
		
		mBoss.mParameters[4].nowPos = new Vector3( 45 , -160 , -20.0f );
		mBoss.mParameters[4].nowScale = new Vector2( 3.0F , 3.0F );
		mBoss.mParameters[4].nowRotate = new Vector3( 0 , 0 , 0 );
		
		mBoss.mParameters[5].nowPos.x = 0;
		mBoss.mParameters[5].nowPos.y = 0;
		mBoss.mParameters[5].nowPos.z = 0;
		mBoss.mParameters[5].nowScale = new Vector2( 5.0F , 5.0F );
		mBoss.mParameters[5].nowRotate = new Vector3( 0 , 0 , 0 );
		
		
		// The loop writes parameters[0..5], so each BossParts must hold at least six parameters.
		// The targets start equal to the current values and the speeds start at zero, so nothing
		// drifts until an animation case moves it.
		for( int i = 0 ; i < 6 ; i++ ){
			mBoss.mParameters[i].workPos = new Vector3( 0 , 0 , 0 );
			mBoss.mParameters[i].workScale = new Vector2( 1.0F , 1.0F );
			mBoss.mParameters[i].workRotate = new Vector3( 0 , 0 , 0 );
			
			mBoss.mParameters[i].targetPos.x = mBoss.mParameters[i].nowPos.x;
			mBoss.mParameters[i].targetPos.y = mBoss.mParameters[i].nowPos.y;
			mBoss.mParameters[i].targetPos.z = mBoss.mParameters[i].nowPos.z;
			mBoss.mParameters[i].targetScale = mBoss.mParameters[i].nowScale;
			mBoss.mParameters[i].targetRotate = mBoss.mParameters[i].nowRotate;
			
			mBoss.mParameters[i].posMoveSpeed.x = 0;
			mBoss.mParameters[i].posMoveSpeed.y = 0;
			mBoss.mParameters[i].posMoveSpeed.z = 0;
			mBoss.mParameters[i].scaleMoveSpeed = new Vector2( 0 , 0 );
			mBoss.mParameters[i].rotateMoveSpeed = new Vector3( 0 , 0 , 0 );
			
			for ( int j = 0; j < 6; j++ ){
				mBoss.mParameters[i].parameters[j] = 0;
			}
		}
		
		// Soul parameters[0] is the alpha that DrawUpdate passes to SetAlpha. Case 2 fades it from
		// 255 down to 0.
		mBoss.mParameters[1].parameters[0] = 255;
		
		//分身の数
		mBoss.mParameters[1].parameters[3] = mBoss.mLife = BossSpeed.StartLife[ 4 ];
		
		// For each mask, parameters[0] is the number of red flashes left and parameters[1] is the
		// flash angle. Zeroing both stops any flash in progress.
		mBoss.mParameters[2].parameters[0] = 0;
		mBoss.mParameters[2].parameters[1] = 0;
		mBoss.mParameters[3].parameters[0] = 0;
		mBoss.mParameters[3].parameters[1] = 0;
		mBoss.mParameters[4].parameters[0] = 0;
		mBoss.mParameters[4].parameters[1] = 0;
		
		
		//位置設定
		(mBoss.mParts[0]).GetComponent<PartsSprite>().SetAnchor( PartsSprite.ANCHOR_METHOD.MIDDLE_CENTER );
		// Slot 0 is placed at the soul's nowPos, which is the world origin at this point.
		// DrawUpdate moves it onto the soul on the next draw.
		mBoss.mParts[0].transform.localScale = mBoss.mParameters[0].nowScale;
		mBoss.mParts[0].transform.eulerAngles = new Vector3( 0.0F , 0.0F , 0.0F );
		mBoss.mParts[0].transform.position = mBoss.mParameters[1].nowPos;
		
		mBoss.mParts[1].GetComponent<PartsSprite>().SetParts(19,3 );
		mBoss.mParts[1].GetComponent<PartsSprite>().SetAnchor( PartsSprite.ANCHOR_METHOD.MIDDLE_CENTER );
		
		mBoss.mParts[1].transform.localScale = mBoss.mParameters[1].nowScale;
		mBoss.mParts[1].transform.eulerAngles = mBoss.mParameters[1].nowRotate;
		// Slots 1–4 are set through localPosition, relative to the boss. DrawUpdate later
		// overwrites every part with world positions.
		mBoss.mParts[1].transform.localPosition = mBoss.mParameters[1].nowPos;
		
		
		mBoss.mParts[2].GetComponent<PartsSprite>().SetParts(19,0 );
		
		mBoss.mParts[2].transform.localScale = mBoss.mParameters[2].nowScale;
		mBoss.mParts[2].transform.eulerAngles = mBoss.mParameters[2].nowRotate;
		mBoss.mParts[2].transform.localPosition = mBoss.mParameters[2].nowPos;
		
		
		mBoss.mParts[3].GetComponent<PartsSprite>().SetParts(19,1 );
		
		mBoss.mParts[3].transform.localScale = mBoss.mParameters[3].nowScale;
		mBoss.mParts[3].transform.eulerAngles = mBoss.mParameters[3].nowRotate;
		mBoss.mParts[3].transform.localPosition = mBoss.mParameters[3].nowPos;
		
		
		mBoss.mParts[4].GetComponent<PartsSprite>().SetParts(19,2 );
		
		mBoss.mParts[4].transform.localScale = mBoss.mParameters[4].nowScale;
		mBoss.mParts[4].transform.eulerAngles = mBoss.mParameters[4].nowRotate;
		mBoss.mParts[4].transform.localPosition = mBoss.mParameters[4].nowPos;
		
		
		mBoss.mParts[5].GetComponent<PartsSprite>().SetParts(19,6 );
		mBoss.mParts[5].GetComponent<PartsSprite>().SetAnchor( PartsSprite.ANCHOR_METHOD.MIDDLE_CENTER );
		
		mBoss.mParts[5].transform.localScale = mBoss.mParameters[5].nowScale;
		mBoss.mParts[5].transform.eulerAngles = mBoss.mParameters[5].nowRotate;
		// Slot 5 uses a world position. The next line then hides it, so it draws nothing until it
		// is reactivated.
		mBoss.mParts[5].transform.position = mBoss.mParameters[5].nowPos;
		
		//最初は幽霊攻撃非表示
		mBoss.mParts[5].SetActive(false);
		
		
		//モーション設定
		mBoss.mParameters[1].animState = 1;
		// Every slot starts in animState 1, which is the state that the sway code in cases 4 and 5
		// runs for.
		mBoss.mParameters[0].animState = 1;
		mBoss.mParameters[2].animState = 1;
		mBoss.mParameters[3].animState = 1;
		mBoss.mParameters[4].animState = 1;
		mBoss.mParameters[5].animState = 1;
	}
	
	
	
	/// <summary>
	/// Hands AddStage two points at height 600 that are 120 apart in x, starting at the soul's
	/// current world x, together with the value 175.
	/// </summary>
	public static void HitAction(Boss mBoss,StageData mStageData){
		Vector3 tmpVect1;
		Vector3 tmpVect2;
		
		tmpVect1 = new Vector3(0, 0, 0);
		tmpVect2 = new Vector3(0, 0, 0);
		
		// For example, a soul at x 1420 gives the points (1420, 600, 0) and (1540, 600, 0).
		tmpVect1.x = mBoss.mParts[1].transform.position.x;
		tmpVect2.x = tmpVect1.x + 120.0f;
		tmpVect2.y = tmpVect1.y = 600;
		
		mStageData.AddStage(tmpVect1, tmpVect2, 175);
	}
	
	/// <summary>
	/// Only effect number 0 is handled, and any other value does nothing. The call needs
	/// mEffectParameters to hold at least one entry.
	/// </summary>
	public static void MakeEffectSOUL_MAGE(Boss mBoss,int no){
		
		if(no == 0){
			mBoss.mEffectParameters[0].parameters[0] = 1;
			mBoss.mEffectParameters[0].parentNo = 1;
			mBoss.mEffectParameters[0].animState = 1;
			mBoss.mEffectParameters[0].nowPos.x = 100.0f;
			mBoss.mEffectParameters[0].nowPos.y = 0.0f;
			mBoss.mEffectParameters[0].nowScale = new Vector2( 10.0f , 10.0f );
			
		}
	}
	/// <summary>
	/// Advances the red flash of each mask in slots 2–4 independently. A mask flashes only while
	/// its parameters[0] count is positive.
	/// </summary>
	public static void RedFlashingSOUL_MAGE(Boss mBoss){
		if( mBoss.mParameters[2].parameters[0] > 0 ){
			mBoss.mParameters[2].parameters[1] += 10;
			
			// Once the angle reaches 90 to 180 it jumps ahead by 180, so angles 90 through 260 are
			// never used. Starting from 0, the angle runs 10…80, then 90 turns into 270, then it
			// runs 280…350.
			if( mBoss.mParameters[2].parameters[1] >= 90 && mBoss.mParameters[2].parameters[1] <= 180 ){
				mBoss.mParameters[2].parameters[1] += 180;
			}
			// The wrap at 360 ends one flash. Each flash therefore takes 18 calls, and a count of
			// 3 lasts 54 calls.
			if( mBoss.mParameters[2].parameters[1] >= 360 ){
				mBoss.mParameters[2].parameters[1] -= 360;
				mBoss.mParameters[2].parameters[0]--;
			}
		}
		
		if( mBoss.mParameters[3].parameters[0] > 0 ){
			mBoss.mParameters[3].parameters[1] += 10;
			
			if( mBoss.mParameters[3].parameters[1] >= 90 && mBoss.mParameters[3].parameters[1] <= 180 ){
				mBoss.mParameters[3].parameters[1] += 180;
			}
			if( mBoss.mParameters[3].parameters[1] >= 360 ){
				mBoss.mParameters[3].parameters[1] -= 360;
				mBoss.mParameters[3].parameters[0]--;
			}
		}
		
		if( mBoss.mParameters[4].parameters[0] > 0 ){
			mBoss.mParameters[4].parameters[1] += 10;
			
			if( mBoss.mParameters[4].parameters[1] >= 90 && mBoss.mParameters[4].parameters[1] <= 180 ){
				mBoss.mParameters[4].parameters[1] += 180;
			}
			if( mBoss.mParameters[4].parameters[1] >= 360 ){
				mBoss.mParameters[4].parameters[1] -= 360;
				mBoss.mParameters[4].parameters[0]--;
			}
		}
	}
	/// <summary>
	/// Steps the phase machine chosen by mAnimNo and its sub-state mAnimState. It only changes the
	/// numbers stored on the Boss, and DrawUpdate is what turns them into transforms.
	/// </summary>
	public static void AnimationSOUL_MAGE(Boss mBoss,SeltabexVehicle mSeltabex){
		// The soul's sprite frame advances once every 5 calls, so its three-frame loop repeats
		// every 15 calls.
		int speed = 5;
		
		switch( mBoss.mAnimNo ){
		case 0: // 待機動作
			break;
			
		case 1:	// 登場/ワープ
			if( mBoss.mAnimState == 1 ){	// Tweenで移動
				// Starting from 1500, the distance drops by 2 each call. It first falls below 700
				// on call 401 (698), is then clamped to 700, and the phase switches to 4.
				mBoss.mAllBasePositionDistance.x -= 2;
				if( mBoss.mAllBasePositionDistance.x <700 ){
					mBoss.mAnimNo = 4;		// 戦闘アニメへ
					mBoss.mAnimState = 1;
					mBoss.mAllBasePositionDistance.x = 700;
				}
				
				// parameters[1] counts ticks and parameters[2] is the soul frame, 0 to 2.
				// DrawUpdate shows that frame as sprite 3 plus the frame.
				mBoss.mParameters[1].parameters[1]++;
				if( mBoss.mParameters[1].parameters[1] >= speed ){
					mBoss.mParameters[1].parameters[1] = 0;
					mBoss.mParameters[1].parameters[2] += 1;
					if( mBoss.mParameters[1].parameters[2] >= 3 ){
						mBoss.mParameters[1].parameters[2] = 0;
					}
				}
			}
			break;
		// This phase runs in four steps: launch the masks, let them fall until mask 2 drops out of
		// view, reset the animStates, then fade the soul out and hand over to phase 3.
		case 2:
			mBoss.mParameters[1].parameters[1]++;
			if( mBoss.mParameters[1].parameters[1] >= speed ){
				mBoss.mParameters[1].parameters[1] = 0;
				mBoss.mParameters[1].parameters[2] += 1;
				if( mBoss.mParameters[1].parameters[2] >= 3 ){
					mBoss.mParameters[1].parameters[2] = 0;
				}
			}
			
			if( mBoss.mAnimState == 1 ){
				mBoss.mAnimState = 2;
				
				// Resetting the animState of every slot makes sure all three masks take part in
				// the fall, whatever state they were left in.
				for( int i = 0 ; i < 6 ; i++ ){
					mBoss.mParameters[i].animState = 1;
				}
				
				// Initial launch velocities for the masks. The x velocity then decays and the y
				// velocity loses 1 each call.
				mBoss.mParameters[2].posMoveSpeed.x = -20;
				mBoss.mParameters[2].posMoveSpeed.y = 30;
				
				mBoss.mParameters[3].posMoveSpeed.x = 25;
				mBoss.mParameters[3].posMoveSpeed.y = 25;
				
				mBoss.mParameters[4].posMoveSpeed.x = -5;
				mBoss.mParameters[4].posMoveSpeed.y = -30;
				
			}else if( mBoss.mAnimState == 2 ){
				if( mBoss.mParameters[2].animState == 1 ){
					// Adding -5% of the speed each call means x speed = speed × 0.95, so the
					// horizontal drift eases off geometrically.
					mBoss.mParameters[2].posMoveSpeed.x += mBoss.mParameters[2].posMoveSpeed.x * (-0.05f);
					mBoss.mParameters[2].nowPos.x += mBoss.mParameters[2].posMoveSpeed.x;
					mBoss.mParameters[2].posMoveSpeed.y--;
					mBoss.mParameters[2].nowPos.y += mBoss.mParameters[2].posMoveSpeed.y;
					
					// Only mask 2 ends the fall. Starting from y 290 with a y speed of 30, its y
					// is 290 + 30n - n(n+1)/2, which first drops below -2500 at n = 110 (-2515).
					if( mBoss.mParameters[2].nowPos.y < -2500 ){
						mBoss.mAnimState = 3;
					}
				}
				
				if( mBoss.mParameters[3].animState == 1 ){
					mBoss.mParameters[3].posMoveSpeed.x += mBoss.mParameters[3].posMoveSpeed.x * (-0.05f);
					mBoss.mParameters[3].nowPos.x += mBoss.mParameters[3].posMoveSpeed.x;
					mBoss.mParameters[3].posMoveSpeed.y--;
					mBoss.mParameters[3].nowPos.y += mBoss.mParameters[3].posMoveSpeed.y;
					
				}
				
				if( mBoss.mParameters[4].animState == 1 ){
					mBoss.mParameters[4].posMoveSpeed.x += mBoss.mParameters[4].posMoveSpeed.x * (-0.05f);
					mBoss.mParameters[4].nowPos.x += mBoss.mParameters[4].posMoveSpeed.x;
					mBoss.mParameters[4].posMoveSpeed.y--;
					mBoss.mParameters[4].nowPos.y += mBoss.mParameters[4].posMoveSpeed.y;
				}
				
			}else if( mBoss.mAnimState == 3 ){
				// This state lasts one call. It re-arms every animState so that the fade below
				// runs for the soul.
				mBoss.mAnimState = 4;
				for( int i = 0 ; i < 6 ; i++ ){
					mBoss.mParameters[i].animState = 1;
				}
				
			}else if( mBoss.mAnimState == 4 ){
				if( mBoss.mParameters[1].animState == 1 ){
					// The alpha goes down by 2 from 255 and reaches 0 or less on call 128. It is
					// then clamped at 0 and the phase moves to 3.
					mBoss.mParameters[1].parameters[0] -= 2;
					if( mBoss.mParameters[1].parameters[0] <= 0 ){
						mBoss.mParameters[1].parameters[0] = 0;
						mBoss.mAnimNo = 3;		// 消滅待ち
						mBoss.mAnimState = 1;
					}
				}
			}
			break;
			
		case 3:	// 消滅待ち
			// The timer only counts down to zero here. Nothing in this phase changes mAnimNo.
			if( mBoss.mEndDirectionWaitTime > 0 ){	// 消滅演出の終了待ち時間
				mBoss.mEndDirectionWaitTime--;
			}
			break;
		// Idle combat phase: the soul frames cycle while the soul and the masks bob up and down.
		case 4:	// 戦闘アニメフェイズ
			if( mBoss.mAnimState == 1 ){
				mBoss.mParameters[1].parameters[1]++;
				if( mBoss.mParameters[1].parameters[1] >= speed ){
					mBoss.mParameters[1].parameters[1] = 0;
					mBoss.mParameters[1].parameters[2] += 1;
					if( mBoss.mParameters[1].parameters[2] >= 3 ){
						mBoss.mParameters[1].parameters[2] = 0;
					}
				}
				
				//揺れを追加
				if( mBoss.mParameters[1].animState == 1 ){
					// workRotate.z is used only as a bob phase in degrees, one step per call and
					// wrapped at 360. DrawUpdate draws nowRotate, not workRotate, so the part does
					// not turn. Because the sine step is added to nowPos.y on every call, the y
					// offset itself rises and falls over each 360-call cycle.
					mBoss.mParameters[1].workRotate.z+=1.0f;
					if( mBoss.mParameters[1].workRotate.z >= 360) mBoss.mParameters[1].workRotate.z -= 360;
					mBoss.mParameters[1].nowPos.y += Boss.SinDeg( mBoss.mParameters[1].workRotate.z ) * 1.0f;
				}
				if( mBoss.mParameters[2].animState == 1 ){
					mBoss.mParameters[2].workRotate.z++;
					if( mBoss.mParameters[2].workRotate.z >= 360) mBoss.mParameters[2].workRotate.z -= 360;
					mBoss.mParameters[2].nowPos.y += Boss.SinDeg( mBoss.mParameters[2].workRotate.z ) * 1.0f;
				}
				if( mBoss.mParameters[3].animState == 1 ){
					mBoss.mParameters[3].workRotate.z+=1.0f;
					if( mBoss.mParameters[3].workRotate.z >= 360) mBoss.mParameters[3].workRotate.z -= 360;
					mBoss.mParameters[3].nowPos.y += Boss.SinDeg( mBoss.mParameters[3].workRotate.z ) * 1.0f;
				}
				if( mBoss.mParameters[4].animState == 1 ){
					mBoss.mParameters[4].workRotate.z+=1.0f;
					if( mBoss.mParameters[4].workRotate.z >= 360) mBoss.mParameters[4].workRotate.z -= 360;
					mBoss.mParameters[4].nowPos.y += Boss.SinDeg( mBoss.mParameters[4].workRotate.z ) * 1.0f;
				}
			}
			break;
		// Same as phase 4, except that mask 2 also fires the shots.
		case 5:	// 攻撃アニメフェイズ（待機中）
			if( mBoss.mAnimState == 1 ){
				mBoss.mParameters[1].parameters[1]++;
				if( mBoss.mParameters[1].parameters[1] >= speed ){
					mBoss.mParameters[1].parameters[1] = 0;
					mBoss.mParameters[1].parameters[2] += 1;
					if( mBoss.mParameters[1].parameters[2] >= 3 ){
						mBoss.mParameters[1].parameters[2] = 0;
					}
				}
				
				//揺れを追加
				if( mBoss.mParameters[1].animState == 1 ){
					mBoss.mParameters[1].workRotate.z+=1.0f;
					if( mBoss.mParameters[1].workRotate.z >= 360) mBoss.mParameters[1].workRotate.z -= 360;
					mBoss.mParameters[1].nowPos.y += Boss.SinDeg( mBoss.mParameters[1].workRotate.z ) * 1.0f;
				}
				if( mBoss.mParameters[2].animState == 1 ){
					// The first call only moves mask 2 into state 2, so on that call it neither
					// bobs nor fires.
					mBoss.mParameters[2].animState = 2;
				} else if( mBoss.mParameters[2].animState == 2 ){
					mBoss.mParameters[2].workRotate.z++;
					if( mBoss.mParameters[2].workRotate.z >= 360) mBoss.mParameters[2].workRotate.z -= 360;
					mBoss.mParameters[2].nowPos.y += Boss.SinDeg( mBoss.mParameters[2].workRotate.z ) * 1.0f;
					
					// The shot parameters are refilled on every call before they are passed to
					// MakeMechanics.
					mBoss.mAttackParam[0] = -200;
					mBoss.mAttackParam[1] = 0;
					
					// With mAttackIntervalCount starting at 0, the first call in state 2 fires.
					// After that, an interval of 60 fires on calls 1, 61, 121 and so on.
					mBoss.mAttackIntervalCount--;
					
					if( mBoss.mAttackIntervalCount <= 0 ){
						mBoss.mAttackIntervalCount = mBoss.mAttackInterval;
						// The interval keeps restarting even when no shots are left, and a shot is
						// made only while mAttackNumCount is positive.
						if( mBoss.mAttackNumCount > 0 ){
							mBoss.mAttackNumCount--;
							
							mBoss.MakeMechanics( mBoss.mAttackType , mBoss.mAttackParam );
						}
					}
				}
				if( mBoss.mParameters[3].animState == 1 ){
					mBoss.mParameters[3].workRotate.z+=1.0f;
					if( mBoss.mParameters[3].workRotate.z >= 360) mBoss.mParameters[3].workRotate.z -= 360;
					mBoss.mParameters[3].nowPos.y += Boss.SinDeg( mBoss.mParameters[3].workRotate.z ) * 1.0f;
				}
				if( mBoss.mParameters[4].animState == 1 ){
					mBoss.mParameters[4].workRotate.z+=1.0f;
					if( mBoss.mParameters[4].workRotate.z >= 360) mBoss.mParameters[4].workRotate.z -= 360;
					mBoss.mParameters[4].nowPos.y += Boss.SinDeg( mBoss.mParameters[4].workRotate.z ) * 1.0f;
				}
			}
			break;
		}
		
	}
	
	/// <summary>
	/// Writes the numeric state onto the transforms and sprites. The soul's sprite is set to 3 plus
	/// its frame counter, and the mask sprites and red flash colors are set after the loop.
	/// </summary>
	public static void DrawUpdate(Boss mBoss){
		// Only the soul's x and z follow the group base. Its y keeps the value SetUpParams gave
		// it.
		mBoss.mBasePosition[1].x = mBoss.mAllBasePosition.x + mBoss.mBaseDistance[1].x;
		mBoss.mBasePosition[1].z = mBoss.mAllBasePosition.z + mBoss.mBaseDistance[1].z;
		
		mBoss.ApplyDamageShake(1);
		
		for ( int i = 0; i < 6; i++ ){
			if( i == 0 ){
				// Slot 0 takes the soul's world position as it stands now. The soul is moved later
				// in this same loop, so slot 0 trails the soul's newest position by one draw.
				mBoss.mBasePosition[i] = mBoss.mParts[mBoss.mParameters[i].parentNo].transform.position;
			}
			if( i == 1 ){
				//swfの都合上、座標計算をしない
			} else if( i == 5 ){
				//swfの都合上、座標計算をしない
			} else {
				if( mBoss.mParameters[i].parentNo == -1 ){
					mBoss.mBasePosition[i].x = mBoss.mAllBasePosition.x + mBoss.mBaseDistance[i].x;
					mBoss.mBasePosition[i].y = mBoss.mAllBasePosition.y + mBoss.mBaseDistance[i].y;
					mBoss.mBasePosition[i].z = mBoss.mAllBasePosition.z + mBoss.mBaseDistance[i].z;
				}
			}
			
			if( i == 0 ){
				mBoss.mParts[i].transform.localScale = mBoss.mParameters[i].nowScale;
				mBoss.mParts[i].transform.eulerAngles = mBoss.mParameters[i].nowRotate;
				// The z comes only from the base, so nowPos.z, such as the -20 set for the masks,
				// has no effect here.
				mBoss.mParts[i].transform.position = new Vector3( mBoss.mBasePosition[i].x + mBoss.mParameters[i].nowPos.x ,mBoss.mBasePosition[i].y + mBoss.mParameters[i].nowPos.y ,mBoss.mBasePosition[i].z );
				
			}else if( i == 1 ){
				// The soul's alpha is taken from parameters[0], which is 255 after setup and 0
				// after the fade in phase 2.
				mBoss.mParts[i].transform.localScale = mBoss.mParameters[i].nowScale;
				mBoss.mParts[i].transform.eulerAngles = mBoss.mParameters[i].nowRotate;
				//マテリアルのアルファ値を変更だけど、パーツのクラスに
				mBoss.mParts[i].GetComponent<PartsSprite>().SetAlpha(mBoss.mParameters[i].parameters[0]);
				
				mBoss.mParts[i].transform.position = new Vector3( mBoss.mBasePosition[i].x + mBoss.mParameters[i].nowPos.x ,mBoss.mBasePosition[i].y + mBoss.mParameters[i].nowPos.y ,mBoss.mBasePosition[i].z );
				
			}else if( i == 5 ){
				mBoss.mParts[i].transform.localScale = mBoss.mParameters[i].nowScale;
				mBoss.mParts[i].transform.eulerAngles = mBoss.mParameters[i].nowRotate;
				// Slot 5 ignores the group base for x and y and uses nowPos as a world position.
				// Its z is the base value that SetUpParams left, -5.8 when the group z is 0.
				mBoss.mParts[i].transform.position = new Vector3( mBoss.mParameters[i].nowPos.x ,mBoss.mParameters[i].nowPos.y ,mBoss.mBasePosition[i].z );
				
			}else{
				mBoss.mParts[i].transform.localScale = mBoss.mParameters[i].nowScale;
				mBoss.mParts[i].transform.eulerAngles = mBoss.mParameters[i].nowRotate;
				// For example, with the group at (1500, 400, 0), mask 2 lands at x 1600 - 260 =
				// 1340, y 350 + 290 = 640 and z -6.2.
				mBoss.mParts[i].transform.position = new Vector3( mBoss.mBasePosition[i].x + mBoss.mParameters[i].nowPos.x ,mBoss.mBasePosition[i].y + mBoss.mParameters[i].nowPos.y ,mBoss.mBasePosition[i].z );
			}
		}
		
		//ここにパーツ組み替えと色の点滅（アニメーション）を
		mBoss.mParts[1].GetComponent<PartsSprite>().SetParts(19,3+mBoss.mParameters[1].parameters[2] );
		
		// A value of 0 shows the normal first mask and 1 shows the damaged sprite 7. Any other
		// value leaves the sprite as it was.
		if( mBoss.mParameters[2].parameters[2] == 0 ){
			mBoss.mParts[2].GetComponent<PartsSprite>().SetParts(19,0 );
		} else if( mBoss.mParameters[2].parameters[2] == 1 ){
			mBoss.mParts[2].GetComponent<PartsSprite>().SetParts(19,7 );
		}
		
		// The first and last color arguments stay at 1, and the middle two both come from CosDeg
		// of each mask's flash angle. At rest that angle is 0.
		mBoss.mParts[2].GetComponent<PartsSprite>().SetColor(1 ,Boss.CosDeg( mBoss.mParameters[2].parameters[1] ) ,Boss.CosDeg( mBoss.mParameters[2].parameters[1] ) ,1 );
		mBoss.mParts[3].GetComponent<PartsSprite>().SetColor(1 ,Boss.CosDeg( mBoss.mParameters[3].parameters[1] ) ,Boss.CosDeg( mBoss.mParameters[3].parameters[1] ) ,1 );
		mBoss.mParts[4].GetComponent<PartsSprite>().SetColor(1 ,Boss.CosDeg( mBoss.mParameters[4].parameters[1] ) ,Boss.CosDeg( mBoss.mParameters[4].parameters[1] ) ,1 );
	}
	
}
