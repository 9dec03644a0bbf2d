/*
 * Drives a boss made of eleven sprite objects, all cut from one prefab and one shared texture,
 * plus one effect object. Init creates the objects hidden at scale zero. SetUpParams, which must
 * follow Init, lays them out from the camera position and fills each part's BossParts record,
 * while ResetParam and ResetAttackTypeParam set life and attack pacing. Each frame,
 * AnimationGHOST_SHIP advances a state machine keyed by mBoss.mAnimNo and mAnimState, with a
 * nested animState per part, and writes its results into mParameters. RedFlashingGHOST_SHIP
 * advances flash counters, and DrawUpdate turns mBasePosition, mBaseDistance and mParameters into
 * transforms, sprite cells, colours and alpha. The animation reads back cannon and dark part
 * transforms, so the positions it sees are those written by the last DrawUpdate call.
 */
using UnityEngine;

/// <summary>
/// Has no fields of its own. Every value these static methods read or write sits on the Boss or
/// StageData passed in, so Boss instances driven by this class share no state through it.
/// </summary>
public class Ghostship
{
	/// <summary>
	/// Each value is an index into mParts, mParameters, mBaseDistance and mBasePosition, which are
	/// created with 11 slots to match the 11 members here. The members from boss06_element_01 to
	/// boss06_hitodama_02 hold the values 5 to 9 and must stay consecutive, because the attack code
	/// walks them as boss06_element_01 + i for i from 0 to 4. Inserting or reordering members would
	/// shift every index, and so would break those loops and the literal 11 used in SetUpParams and
	/// DrawUpdate.
	/// </summary>
	public enum Boss06_Parts
	{
		boss06_ghost_ship,
		boss06_cannon,
		boss06_cannon_base,
		boss06_dark,
		boss06_light_ball,
		boss06_element_01,
		boss06_element_02,
		boss06_ghost_ship_damage,
		boss06_hitodama_01,
		boss06_hitodama_02,
		boss06_hitodama_03
	}
	
	/// <summary>
	/// Creates the eleven parts and the single effect object from mStageData.mBossPrefab. Each one
	/// is placed at the world origin with scale zero, so nothing shows yet, and every part gets the
	/// shared boss texture. Everything is then parented to the Boss transform. Must run before
	/// SetUpParams, which reads mParts and overwrites the scale, rotation and position written
	/// here.
	/// </summary>
	public static void Init(Boss mBoss, StageData mStageData)
	{									
		// The sizes follow Boss06_Parts (11 members) and the single effect slot that
		// MakeEffectGHOST_SHIP fills as index 0.
		mBoss.mParts							= new GameObject[11];
		mBoss.mEffectParts						= new GameObject[1];
		
		// Resources.Load returns null when no asset exists at this path, and the as-cast also
		// gives null for an asset that is not a Texture2D. In either case every part below
		// receives a null mainTexture, and this line throws no exception.
		Texture2D BossTexture					= Resources.Load("Boss/boss06") as Texture2D;

		// Runs once. The effect object is set up the same way as the parts, and its zero scale
		// keeps it invisible until something writes a non-zero scale.
		for(int i=0; i<1; i++)
		{
			mBoss.mEffectParts[i]				= Object.Instantiate(mStageData.mBossPrefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
			mBoss.mEffectParts[i].GetComponent<PartsSprite>().SetParts(0, 0, 1, 1, 0, 1, 1);
			mBoss.mEffectParts[i].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
			mBoss.mEffectParts[i].transform.localScale		        = new Vector2(0.0f, 0.0f);
			mBoss.mEffectParts[i].transform.eulerAngles		        = new Vector3(0.0f, 0.0f, 0.0f);
			mBoss.mEffectParts[i].transform.position			    = new Vector3(0.0f, 0.0f, 0.0f);
			// Assigning transform.parent keeps the current world position, so the object stays at
			// the world origin and only gains the Boss as its parent.
			mBoss.mEffectParts[i].transform.parent					= mBoss.transform;
		}
		
		// Unlike the other parts, the ghost ship gets no SetParts call here. SetUpParams later
		// sets only its anchor.
		mBoss.mParts[(int)Boss06_Parts.boss06_ghost_ship]	= Object.Instantiate(mStageData.mBossPrefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
		mBoss.mParts[(int)Boss06_Parts.boss06_ghost_ship].transform.localScale		= new Vector2(0.0f, 0.0f);
		mBoss.mParts[(int)Boss06_Parts.boss06_ghost_ship].transform.eulerAngles	= new Vector3(0.0f, 0.0f, 0.0f);
		mBoss.mParts[(int)Boss06_Parts.boss06_ghost_ship].transform.position		= new Vector3(0.0f, 0.0f, 0.0f);
		// Reading Renderer.material gives this object its own material instance, so the texture
		// assignment does not touch the prefab's shared material. Each part ends up with a
		// separate instance that carries the same texture.
		mBoss.mParts[(int)Boss06_Parts.boss06_ghost_ship].GetComponent<Renderer>().material.mainTexture = BossTexture;
		
		mBoss.mParts[(int)Boss06_Parts.boss06_cannon]	    = Object.Instantiate(mStageData.mBossPrefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
		// The second SetParts argument is the one that differs between parts, and it is the value
		// DrawUpdate changes to switch cells. The cannon starts on cell 0, the cell DrawUpdate
		// selects while the cannon's parameters[2] is 0.
		mBoss.mParts[(int)Boss06_Parts.boss06_cannon].GetComponent<PartsSprite>().SetParts(20, 0);
		mBoss.mParts[(int)Boss06_Parts.boss06_cannon].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
        mBoss.mParts[(int)Boss06_Parts.boss06_cannon].transform.localScale          = new Vector2(0.0f, 0.0f);
        mBoss.mParts[(int)Boss06_Parts.boss06_cannon].transform.eulerAngles         = new Vector3(0.0f, 0.0f, 0.0f);
        mBoss.mParts[(int)Boss06_Parts.boss06_cannon].transform.position            = new Vector3(0.0f, 0.0f, 0.0f);
		mBoss.mParts[(int)Boss06_Parts.boss06_cannon].GetComponent<Renderer>().material.mainTexture = BossTexture;
		// The GameObject names do not match the enum labels: boss06_cannon is named Ship,
		// boss06_dark is Cannon and boss06_light_ball is Dark. Any lookup by name must use these
		// strings.
		mBoss.mParts[(int)Boss06_Parts.boss06_cannon].name						= "Ship";
		
		mBoss.mParts[(int)Boss06_Parts.boss06_cannon_base] = Object.Instantiate(mStageData.mBossPrefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
		mBoss.mParts[(int)Boss06_Parts.boss06_cannon_base].GetComponent<PartsSprite>().SetParts(20, 2);
		mBoss.mParts[(int)Boss06_Parts.boss06_cannon_base].transform.localScale		= new Vector2(0.0f, 0.0f);
		mBoss.mParts[(int)Boss06_Parts.boss06_cannon_base].transform.eulerAngles	= new Vector3(0.0f, 0.0f, 0.0f);
		mBoss.mParts[(int)Boss06_Parts.boss06_cannon_base].transform.position		= new Vector3(0.0f, 0.0f, 0.0f);
		mBoss.mParts[(int)Boss06_Parts.boss06_cannon_base].GetComponent<Renderer>().material.mainTexture = BossTexture;
		mBoss.mParts[(int)Boss06_Parts.boss06_cannon_base].name					= "CannonBase";

		mBoss.mParts[(int)Boss06_Parts.boss06_dark]	        = Object.Instantiate(mStageData.mBossPrefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
		mBoss.mParts[(int)Boss06_Parts.boss06_dark].GetComponent<PartsSprite>().SetParts(20, 1);
		mBoss.mParts[(int)Boss06_Parts.boss06_dark].transform.localScale			= new Vector2(0.0f, 0.0f);
		mBoss.mParts[(int)Boss06_Parts.boss06_dark].transform.eulerAngles		    = new Vector3(0.0f, 0.0f, 0.0f);
		mBoss.mParts[(int)Boss06_Parts.boss06_dark].transform.position			    = new Vector3(0.0f, 0.0f, 0.0f);
		mBoss.mParts[(int)Boss06_Parts.boss06_dark].GetComponent<Renderer>().material.mainTexture = BossTexture;
		mBoss.mParts[(int)Boss06_Parts.boss06_dark].name						    = "Cannon";
		
		mBoss.mParts[(int)Boss06_Parts.boss06_light_ball]	= Object.Instantiate(mStageData.mBossPrefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
		mBoss.mParts[(int)Boss06_Parts.boss06_light_ball].GetComponent<PartsSprite>().SetParts(20, 3);
		mBoss.mParts[(int)Boss06_Parts.boss06_light_ball].transform.localScale		= new Vector2(0.0f, 0.0f);
		mBoss.mParts[(int)Boss06_Parts.boss06_light_ball].transform.eulerAngles		= new Vector3(0.0f, 0.0f, 0.0f);
		mBoss.mParts[(int)Boss06_Parts.boss06_light_ball].transform.position		= new Vector3(0.0f, 0.0f, 0.0f);
		mBoss.mParts[(int)Boss06_Parts.boss06_light_ball].GetComponent<Renderer>().material.mainTexture = BossTexture;
		mBoss.mParts[(int)Boss06_Parts.boss06_light_ball].name					   	= "Dark";
		// The light ball starts inactive. DrawUpdate switches it on or off every frame from its
		// alpha in parameters[0], so this setting only covers the frames before the first
		// DrawUpdate.
		mBoss.mParts[(int)Boss06_Parts.boss06_light_ball].SetActive(false);

		mBoss.mParts[(int)Boss06_Parts.boss06_element_01]	= Object.Instantiate(mStageData.mBossPrefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
		// The five parts from element_01 to hitodama_02 all start on cell 8. DrawUpdate later
		// steps them through cells 8, 9 and 10 from each part's parameters[4] counter.
		mBoss.mParts[(int)Boss06_Parts.boss06_element_01].GetComponent<PartsSprite>().SetParts(20, 8);
		mBoss.mParts[(int)Boss06_Parts.boss06_element_01].transform.localScale		= new Vector2(0.0f, 0.0f);
		mBoss.mParts[(int)Boss06_Parts.boss06_element_01].transform.eulerAngles	    = new Vector3(0.0f, 0.0f, 0.0f);
		mBoss.mParts[(int)Boss06_Parts.boss06_element_01].transform.position		= new Vector3(0.0f, 0.0f, 0.0f);
		mBoss.mParts[(int)Boss06_Parts.boss06_element_01].GetComponent<Renderer>().material.mainTexture = BossTexture;
		mBoss.mParts[(int)Boss06_Parts.boss06_element_01].name = "Element1";

		mBoss.mParts[(int)Boss06_Parts.boss06_element_02]	= Object.Instantiate(mStageData.mBossPrefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
		mBoss.mParts[(int)Boss06_Parts.boss06_element_02].GetComponent<PartsSprite>().SetParts(20, 8);
		mBoss.mParts[(int)Boss06_Parts.boss06_element_02].transform.localScale		= new Vector2(0.0f, 0.0f);
		mBoss.mParts[(int)Boss06_Parts.boss06_element_02].transform.eulerAngles	= new Vector3(0.0f, 0.0f, 0.0f);
		mBoss.mParts[(int)Boss06_Parts.boss06_element_02].transform.position		= new Vector3(0.0f, 0.0f, 0.0f);
		mBoss.mParts[(int)Boss06_Parts.boss06_element_02].GetComponent<Renderer>().material.mainTexture = BossTexture;
		mBoss.mParts[(int)Boss06_Parts.boss06_element_02].name = "Element2";

		mBoss.mParts[(int)Boss06_Parts.boss06_ghost_ship_damage]	= Object.Instantiate(mStageData.mBossPrefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
		mBoss.mParts[(int)Boss06_Parts.boss06_ghost_ship_damage].GetComponent<PartsSprite>().SetParts(20, 8);
		mBoss.mParts[(int)Boss06_Parts.boss06_ghost_ship_damage].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
		mBoss.mParts[(int)Boss06_Parts.boss06_ghost_ship_damage].transform.localScale		= new Vector2(0.0f, 0.0f);
		mBoss.mParts[(int)Boss06_Parts.boss06_ghost_ship_damage].transform.eulerAngles	= new Vector3(0.0f, 0.0f, 0.0f);
		mBoss.mParts[(int)Boss06_Parts.boss06_ghost_ship_damage].transform.position		= new Vector3(0.0f, 0.0f, 0.0f);
		mBoss.mParts[(int)Boss06_Parts.boss06_ghost_ship_damage].GetComponent<Renderer>().material.mainTexture = BossTexture;
		mBoss.mParts[(int)Boss06_Parts.boss06_ghost_ship_damage].name = "Element3";

		mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_01]	= Object.Instantiate(mStageData.mBossPrefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
		mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_01].GetComponent<PartsSprite>().SetParts(20, 8);
		mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_01].transform.localScale		= new Vector2(0.0f, 0.0f);
		mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_01].transform.eulerAngles	= new Vector3(0.0f, 0.0f, 0.0f);
		mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_01].transform.position		= new Vector3(0.0f, 0.0f, 0.0f);
		mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_01].GetComponent<Renderer>().material.mainTexture = BossTexture;
		mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_01].name = "Element4";

		mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_02]	= Object.Instantiate(mStageData.mBossPrefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
		mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_02].GetComponent<PartsSprite>().SetParts(20, 8);
		mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_02].transform.localScale		= new Vector2(0.0f, 0.0f);
		mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_02].transform.eulerAngles	= new Vector3(0.0f, 0.0f, 0.0f);
		mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_02].transform.position		= new Vector3(0.0f, 0.0f, 0.0f);
		mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_02].GetComponent<Renderer>().material.mainTexture = BossTexture;
		mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_02].name = "Element5";

		mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_03]	= Object.Instantiate(mStageData.mBossPrefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
		// hitodama_03 uses a different cell from the five orbiting parts. After the
		// SetActive(false) below, nothing in this class activates it again, although DrawUpdate
		// keeps updating its transform and alpha.
		mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_03].GetComponent<PartsSprite>().SetParts(20, 4);
		mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_03].transform.localScale		= new Vector2(0.0f, 0.0f);
		mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_03].transform.eulerAngles		= new Vector3(0.0f, 0.0f, 0.0f);
		mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_03].transform.position		= new Vector3(0.0f, 0.0f, 0.0f);
		mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_03].GetComponent<Renderer>().material.mainTexture = BossTexture;
		mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_03].name						= "Attack";
		mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_03].SetActive(false);
		
		// All parts become children of the Boss transform. DrawUpdate, however, writes world
		// positions through transform.position every frame, so the placement comes from
		// mAllBasePosition and the offsets, not from where the Boss object itself sits.
		mBoss.mParts[(int)Boss06_Parts.boss06_ghost_ship].transform.parent						= mBoss.transform;
		mBoss.mParts[(int)Boss06_Parts.boss06_cannon].transform.parent	                     	= mBoss.transform;
		mBoss.mParts[(int)Boss06_Parts.boss06_cannon_base].transform.parent				        = mBoss.transform;
		mBoss.mParts[(int)Boss06_Parts.boss06_dark].transform.parent						    = mBoss.transform;
		mBoss.mParts[(int)Boss06_Parts.boss06_light_ball].transform.parent						= mBoss.transform;
		mBoss.mParts[(int)Boss06_Parts.boss06_element_01].transform.parent					    = mBoss.transform;
		mBoss.mParts[(int)Boss06_Parts.boss06_element_02].transform.parent		    			= mBoss.transform;
		mBoss.mParts[(int)Boss06_Parts.boss06_ghost_ship_damage].transform.parent  				= mBoss.transform;
		mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_01].transform.parent     		   	    = mBoss.transform;
		mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_02].transform.parent			    	    = mBoss.transform;
		mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_03].transform.parent						= mBoss.transform;
	}
	
	/// <summary>
	/// Restores the starting values of the fight: full life from the shared table, attack type 1,
	/// no attack in progress, a pending volley count of 0 and a long first interval.
	/// </summary>
	public static void ResetParam(Boss mBoss)
	{										
		// Life is read from slot 5 of the BossSpeed.StartLife table. ResetAttackTypeParam later
		// maps the life values 3, 2 and 1 to attack types.
		mBoss.mLife								= BossSpeed.StartLife[5];
		mBoss.mAttackType						= 1;
		mBoss.mNowAttackFlag 					= false;
		mBoss.mAttackNum	 					= 1;
		mBoss.mAttackNumCount   				= 0;
		// mAttackIntervalCount is 0 here, so the first time case 5 runs its post-decrement test (0
		// <= 0), the test passes on the first frame and a volley is tried at once, whatever
		// interval is stored.
		mBoss.mAttackInterval					= 120;
		mBoss.mAttackIntervalCount				= 0;
	}
	
	/// <summary>
	/// Chooses the attack type from the remaining life, then loads the pacing for that type.
	/// </summary>
	public static void ResetAttackTypeParam(Boss mBoss)
	{
		// Life 3 gives type 1, life 2 gives type 2 and life 1 gives type 3. Any other life value
		// keeps the current mAttackType. A type outside 1 to 3 then leaves all three counters
		// below unchanged.
		if(mBoss.mLife == 3)
		{
			mBoss.mAttackType               = 1;
		}
		else if(mBoss.mLife == 2)
		{
			mBoss.mAttackType               = 2;
		}
		else if(mBoss.mLife == 1)
		{
			mBoss.mAttackType               = 3;
		}
		
		// All three types queue five volleys through mAttackNumCount with an interval of 30, which
		// case 5 turns into one volley attempt every 31 frames. Only mAttackNum differs: 3 for
		// type 2 and 1 for the others. The launch pattern itself differs by type in state 8 of
		// each orbiting part in case 5.
		if(mBoss.mAttackType == 1)
		{
			mBoss.mAttackNumCount			= 5;
			mBoss.mAttackNum				= 1;
			mBoss.mAttackInterval			= 30;
		}
		else if(mBoss.mAttackType == 2)
		{
			mBoss.mAttackNumCount			= 5;
			mBoss.mAttackNum				= 3;
			mBoss.mAttackInterval			= 30;
		}
		else if(mBoss.mAttackType == 3)
		{
			mBoss.mAttackNumCount			= 5;
			mBoss.mAttackNum				= 1;
			mBoss.mAttackInterval			= 30;
		}
	}
	
	/// <summary>
	/// Builds the starting layout and per-part state from the camera position, then copies it onto
	/// the part transforms. The arrays are allocated only when missing, so a later call reuses
	/// them, but every slot is refilled. Reads mParts, so it must follow Init, and it must run
	/// before AnimationGHOST_SHIP or DrawUpdate, which index into the arrays made here.
	/// </summary>
	public static void SetUpParams(Boss mBoss, float cameraX, float cameraY)
	{										
		if(mBoss.mBaseDistance == null){
			mBoss.mBaseDistance					= new Vector3[11];
		}
		// Each slot is replaced with a zero vector before the offsets below are written, so values
		// left from an earlier fight do not carry over.
		int cnt = mBoss.mBaseDistance.Length;
		for(int i=0; i<cnt; i++)
		   mBoss.mBaseDistance[i] = new Vector3();
		
		if(mBoss.mBasePosition == null){
			mBoss.mBasePosition					= new Vector3[11];
		}
		cnt = mBoss.mBasePosition.Length;
		for(int i=0; i<cnt; i++)
		   mBoss.mBaseDistance[i] = new Vector3();
		

		// Each entry is replaced with a new BossParts, so the states and counters from an earlier
		// fight are discarded before the values below are written.
		if(mBoss.mParameters == null){
			mBoss.mParameters						= new BossParts[11];
		}
		cnt = mBoss.mParameters.Length;
		for(int i=0; i<cnt; i++)
		   mBoss.mParameters[i] = new BossParts();
		
		// Anchors the whole boss 1100 units right of and 800 units above the camera point passed
		// in. Case 1 of the animation later slides this x distance down to 700.
		mBoss.mAllBasePositionDistance.x		= 1100.0f;	
		mBoss.mAllBasePositionDistance.y		= 800.0f;	
		mBoss.mAllBasePositionDistance.z		= 0.0f;	

		// Worked example: with cameraX = 0 and cameraY = 0 the anchor is (1100, 800, 0). The
		// offsets below then put the cannon at (1100, 700, 8.5), the ghost ship at (1100, 700,
		// 8.6), the cannon base at (1100, 395, 8.2) and the dark part at (1100, 445, 8.3).
		mBoss.mAllBasePosition.x				= cameraX + mBoss.mAllBasePositionDistance.x;
		mBoss.mAllBasePosition.y				= cameraY + mBoss.mAllBasePositionDistance.y;
		mBoss.mAllBasePosition.z				= 0.0f;
		
		float distance							= 8.5f;	// 物体の重なりがズレないように小数で調整
		// Each offset is relative to the part's parent as set in parentNo below. The ghost ship
		// and cannon base are relative to the cannon, the dark part to the cannon base, and every
		// other part to mAllBasePosition.
		mBoss.mBaseDistance[(int)Boss06_Parts.boss06_ghost_ship].x	                = 0.0f;
		mBoss.mBaseDistance[(int)Boss06_Parts.boss06_ghost_ship].y	                = 0.0f;
		mBoss.mBaseDistance[(int)Boss06_Parts.boss06_ghost_ship].z	                = 0.1f;
		mBoss.mBaseDistance[(int)Boss06_Parts.boss06_cannon].x						= 0.0f;	
		mBoss.mBaseDistance[(int)Boss06_Parts.boss06_cannon].y						= -100.0f;	
		mBoss.mBaseDistance[(int)Boss06_Parts.boss06_cannon].z						= distance;
		mBoss.mBaseDistance[(int)Boss06_Parts.boss06_cannon_base].x				    = 0.0f;
		mBoss.mBaseDistance[(int)Boss06_Parts.boss06_cannon_base].y					= -305.0f;	
		mBoss.mBaseDistance[(int)Boss06_Parts.boss06_cannon_base].z					= -0.3f;
		mBoss.mBaseDistance[(int)Boss06_Parts.boss06_dark].x						= 0.0f;	
		mBoss.mBaseDistance[(int)Boss06_Parts.boss06_dark].y						= 50.0f;	
		mBoss.mBaseDistance[(int)Boss06_Parts.boss06_dark].z						= 0.1f;
		mBoss.mBaseDistance[(int)Boss06_Parts.boss06_light_ball].x				    = 0.0f;	
		mBoss.mBaseDistance[(int)Boss06_Parts.boss06_light_ball].y				    = 0.0f;	
		mBoss.mBaseDistance[(int)Boss06_Parts.boss06_light_ball].z				    = -0.5f;
		mBoss.mBaseDistance[(int)Boss06_Parts.boss06_element_01].x					= 0.0f;	
		mBoss.mBaseDistance[(int)Boss06_Parts.boss06_element_01].y					= 0.0f;	
		mBoss.mBaseDistance[(int)Boss06_Parts.boss06_element_01].z					= -2.5f;
		mBoss.mBaseDistance[(int)Boss06_Parts.boss06_element_02].x					= 0.0f;
		mBoss.mBaseDistance[(int)Boss06_Parts.boss06_element_02].y					= 0.0f;	
		mBoss.mBaseDistance[(int)Boss06_Parts.boss06_element_02].z					= -2.5f;
		mBoss.mBaseDistance[(int)Boss06_Parts.boss06_ghost_ship_damage].x		    = 0.0f;	
		mBoss.mBaseDistance[(int)Boss06_Parts.boss06_ghost_ship_damage].y		    = 0.0f;
		mBoss.mBaseDistance[(int)Boss06_Parts.boss06_ghost_ship_damage].z		    = -2.5f;
		mBoss.mBaseDistance[(int)Boss06_Parts.boss06_hitodama_01].x				    = 0.0f;	
		mBoss.mBaseDistance[(int)Boss06_Parts.boss06_hitodama_01].y				    = 0.0f;
		mBoss.mBaseDistance[(int)Boss06_Parts.boss06_hitodama_01].z				    = -2.5f;
		mBoss.mBaseDistance[(int)Boss06_Parts.boss06_hitodama_02].x				    = 0.0f;	
		mBoss.mBaseDistance[(int)Boss06_Parts.boss06_hitodama_02].y				    = 0.0f;
		mBoss.mBaseDistance[(int)Boss06_Parts.boss06_hitodama_02].z				    = -2.5f;
		mBoss.mBaseDistance[(int)Boss06_Parts.boss06_hitodama_03].x			        = 0.0f;	
		mBoss.mBaseDistance[(int)Boss06_Parts.boss06_hitodama_03].y			        = 0.0f;	
		// Subtracting distance puts hitodama_03 at z -8.4 relative to the anchor, on the opposite
		// side of zero from the cannon's 8.5.
		mBoss.mBaseDistance[(int)Boss06_Parts.boss06_hitodama_03].z			        = 0.1f - distance;
		
		// The cannon is computed first because the ghost ship and cannon base below add their
		// offsets to the cannon's base, and the dark part in turn reads the cannon base's result.
		mBoss.mBasePosition[(int)Boss06_Parts.boss06_cannon].x						                = mBoss.mAllBasePosition.x +	mBoss.mBaseDistance[(int)Boss06_Parts.boss06_cannon].x;
		mBoss.mBasePosition[(int)Boss06_Parts.boss06_cannon].y						                = mBoss.mAllBasePosition.y +	mBoss.mBaseDistance[(int)Boss06_Parts.boss06_cannon].y;
		mBoss.mBasePosition[(int)Boss06_Parts.boss06_cannon].z						                = mBoss.mAllBasePosition.z +	mBoss.mBaseDistance[(int)Boss06_Parts.boss06_cannon].z;
		mBoss.mBasePosition[(int)Boss06_Parts.boss06_ghost_ship].x					                = mBoss.mBasePosition[(int)Boss06_Parts.boss06_cannon].x +	mBoss.mBaseDistance[(int)Boss06_Parts.boss06_ghost_ship].x;
		mBoss.mBasePosition[(int)Boss06_Parts.boss06_ghost_ship].y					                = mBoss.mBasePosition[(int)Boss06_Parts.boss06_cannon].y +	mBoss.mBaseDistance[(int)Boss06_Parts.boss06_ghost_ship].y;
		mBoss.mBasePosition[(int)Boss06_Parts.boss06_ghost_ship].z					                = mBoss.mBasePosition[(int)Boss06_Parts.boss06_cannon].z +	mBoss.mBaseDistance[(int)Boss06_Parts.boss06_ghost_ship].z;
		mBoss.mBasePosition[(int)Boss06_Parts.boss06_cannon_base].x					                = mBoss.mBasePosition[(int)Boss06_Parts.boss06_cannon].x +	mBoss.mBaseDistance[(int)Boss06_Parts.boss06_cannon_base].x;
		mBoss.mBasePosition[(int)Boss06_Parts.boss06_cannon_base].y					                = mBoss.mBasePosition[(int)Boss06_Parts.boss06_cannon].y +	mBoss.mBaseDistance[(int)Boss06_Parts.boss06_cannon_base].y;
		mBoss.mBasePosition[(int)Boss06_Parts.boss06_cannon_base].z					                = mBoss.mBasePosition[(int)Boss06_Parts.boss06_cannon].z +	mBoss.mBaseDistance[(int)Boss06_Parts.boss06_cannon_base].z;
		mBoss.mBasePosition[(int)Boss06_Parts.boss06_dark].x						                = mBoss.mBasePosition[(int)Boss06_Parts.boss06_cannon_base].x +	mBoss.mBaseDistance[(int)Boss06_Parts.boss06_dark].x;
		mBoss.mBasePosition[(int)Boss06_Parts.boss06_dark].y						                = mBoss.mBasePosition[(int)Boss06_Parts.boss06_cannon_base].y +	mBoss.mBaseDistance[(int)Boss06_Parts.boss06_dark].y;
		mBoss.mBasePosition[(int)Boss06_Parts.boss06_dark].z						                = mBoss.mBasePosition[(int)Boss06_Parts.boss06_cannon_base].z +	mBoss.mBaseDistance[(int)Boss06_Parts.boss06_dark].z;
		// Parts without a parent are placed straight from mAllBasePosition. DrawUpdate recomputes
		// this base for the five orbiting parts but places them from nowPos alone, so for
		// unparented parts the base matters only to the light ball and hitodama_03.
		mBoss.mBasePosition[(int)Boss06_Parts.boss06_light_ball].x					                = mBoss.mAllBasePosition.x + mBoss.mBaseDistance[(int)Boss06_Parts.boss06_light_ball].x;
		mBoss.mBasePosition[(int)Boss06_Parts.boss06_light_ball].y					                = mBoss.mAllBasePosition.y + mBoss.mBaseDistance[(int)Boss06_Parts.boss06_light_ball].y;
		mBoss.mBasePosition[(int)Boss06_Parts.boss06_light_ball].z					                = mBoss.mAllBasePosition.z + mBoss.mBaseDistance[(int)Boss06_Parts.boss06_light_ball].z;
		mBoss.mBasePosition[(int)Boss06_Parts.boss06_element_01].x					                = mBoss.mAllBasePosition.x + mBoss.mBaseDistance[(int)Boss06_Parts.boss06_element_01].x;
		mBoss.mBasePosition[(int)Boss06_Parts.boss06_element_01].y					                = mBoss.mAllBasePosition.y + mBoss.mBaseDistance[(int)Boss06_Parts.boss06_element_01].y;
		mBoss.mBasePosition[(int)Boss06_Parts.boss06_element_01].z					                = mBoss.mAllBasePosition.z + mBoss.mBaseDistance[(int)Boss06_Parts.boss06_element_01].z;
		mBoss.mBasePosition[(int)Boss06_Parts.boss06_element_02].x					                = mBoss.mAllBasePosition.x + mBoss.mBaseDistance[(int)Boss06_Parts.boss06_element_02].x;
		mBoss.mBasePosition[(int)Boss06_Parts.boss06_element_02].y					                = mBoss.mAllBasePosition.y + mBoss.mBaseDistance[(int)Boss06_Parts.boss06_element_02].y;
		mBoss.mBasePosition[(int)Boss06_Parts.boss06_element_02].z					                = mBoss.mAllBasePosition.z + mBoss.mBaseDistance[(int)Boss06_Parts.boss06_element_02].z;
		mBoss.mBasePosition[(int)Boss06_Parts.boss06_ghost_ship_damage].x			            = mBoss.mAllBasePosition.x + mBoss.mBaseDistance[(int)Boss06_Parts.boss06_ghost_ship_damage].x;
		mBoss.mBasePosition[(int)Boss06_Parts.boss06_ghost_ship_damage].y			            = mBoss.mAllBasePosition.y + mBoss.mBaseDistance[(int)Boss06_Parts.boss06_ghost_ship_damage].y;
		mBoss.mBasePosition[(int)Boss06_Parts.boss06_ghost_ship_damage].z			            = mBoss.mAllBasePosition.z + mBoss.mBaseDistance[(int)Boss06_Parts.boss06_ghost_ship_damage].z;
		mBoss.mBasePosition[(int)Boss06_Parts.boss06_hitodama_01].x					            = mBoss.mAllBasePosition.x + mBoss.mBaseDistance[(int)Boss06_Parts.boss06_hitodama_01].x;
		mBoss.mBasePosition[(int)Boss06_Parts.boss06_hitodama_01].y					            = mBoss.mAllBasePosition.y + mBoss.mBaseDistance[(int)Boss06_Parts.boss06_hitodama_01].y;
		mBoss.mBasePosition[(int)Boss06_Parts.boss06_hitodama_01].z					            = mBoss.mAllBasePosition.z + mBoss.mBaseDistance[(int)Boss06_Parts.boss06_hitodama_01].z;
		mBoss.mBasePosition[(int)Boss06_Parts.boss06_hitodama_02].x					            = mBoss.mAllBasePosition.x + mBoss.mBaseDistance[(int)Boss06_Parts.boss06_hitodama_02].x;
		mBoss.mBasePosition[(int)Boss06_Parts.boss06_hitodama_02].y					            = mBoss.mAllBasePosition.y + mBoss.mBaseDistance[(int)Boss06_Parts.boss06_hitodama_02].y;
		mBoss.mBasePosition[(int)Boss06_Parts.boss06_hitodama_02].z					            = mBoss.mAllBasePosition.z + mBoss.mBaseDistance[(int)Boss06_Parts.boss06_hitodama_02].z;
        mBoss.mBasePosition[(int)Boss06_Parts.boss06_hitodama_03].x			                = mBoss.mAllBasePosition.x +	mBoss.mBaseDistance[(int)Boss06_Parts.boss06_hitodama_03].x;
		mBoss.mBasePosition[(int)Boss06_Parts.boss06_hitodama_03].y			                = mBoss.mAllBasePosition.y +	mBoss.mBaseDistance[(int)Boss06_Parts.boss06_hitodama_03].y;
		mBoss.mBasePosition[(int)Boss06_Parts.boss06_hitodama_03].z			                = mBoss.mAllBasePosition.z +	mBoss.mBaseDistance[(int)Boss06_Parts.boss06_hitodama_03].z;
		
		// parentNo drives DrawUpdate. An index means the part's base is the parent's base plus the
		// part's offset, and -1 means the base is mAllBasePosition plus the offset. The parent's
		// nowPos is not included, so a bob applied to the cannon is not inherited and has to be
		// applied to each moving part separately.
		mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship].parentNo				= (int)Boss06_Parts.boss06_cannon;
		mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].parentNo					= -1;
		mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].parentNo			= (int)Boss06_Parts.boss06_cannon;
		mBoss.mParameters[(int)Boss06_Parts.boss06_dark].parentNo					= (int)Boss06_Parts.boss06_cannon_base;
		mBoss.mParameters[(int)Boss06_Parts.boss06_light_ball].parentNo				= -1;
		mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].parentNo				= -1;
		mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].parentNo				= -1;
		mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].parentNo		= -1;
		mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].parentNo			= -1;
		mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].parentNo			= -1;
		mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_03].parentNo			= -1;
		
		// For most parts, nowPos is the animated offset that DrawUpdate adds to the base. For the
		// five orbiting parts, the animation writes absolute world x and y into it instead.
		// nowScale is copied straight into localScale, so these are the drawn sizes: 2 for the
		// ghost ship, 5 for the cannon, 1.4 for the dark part and 200 for the light ball.
		mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship].nowPos.x				= 0.0f;	
		mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship].nowPos.y				= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship].nowPos.z				= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship].nowScale.x			= 2.0f;	
		mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship].nowScale.y			= 2.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship].nowScale.z			= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship].nowRotate.x			= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship].nowRotate.y			= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship].nowRotate.z			= 0.0f;
		
		mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].nowPos.x					= 0.0f;	
		mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].nowPos.y					= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].nowPos.z					= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].nowScale.x				= 5.0f;	
		mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].nowScale.y				= 5.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].nowScale.z				= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].nowRotate.x				= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].nowRotate.y				= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].nowRotate.z				= 0.0f;

		mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].nowPos.x			= 0.0f;	
		mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].nowPos.y			= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].nowPos.z			= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].nowScale.x			= 1.0f;	
		mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].nowScale.y			= 1.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].nowScale.z			= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].nowRotate.x			= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].nowRotate.y			= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].nowRotate.z			= 0.0f;

		mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowPos.x					= 0.0f;	
		mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowPos.y					= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowPos.z					= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowScale.x					= 1.4f;	
		mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowScale.y					= 1.4f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowScale.z					= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowRotate.x				= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowRotate.y				= 0.0f;
		// The dark part keeps this fixed 155 degree z rotation, because none of the animation
		// steps write its nowRotate.
		mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowRotate.z				= 155.0f;

		mBoss.mParameters[(int)Boss06_Parts.boss06_light_ball].nowPos.x				= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_light_ball].nowPos.y				= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_light_ball].nowPos.z				= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_light_ball].nowScale.x			= 200.0f;	
		mBoss.mParameters[(int)Boss06_Parts.boss06_light_ball].nowScale.y			= 200.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_light_ball].nowScale.z			= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_light_ball].nowRotate.x			= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_light_ball].nowRotate.y			= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_light_ball].nowRotate.z			= 0.0f;
		
		mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].nowPos.x				= 0.0f;	
		mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].nowPos.y				= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].nowPos.z				= -9.2f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].nowScale.x			= 1.0f;	
		mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].nowScale.y			= 1.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].nowScale.z			= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].nowRotate.x			= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].nowRotate.y			= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].nowRotate.z			= 0.0f;

		mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].nowPos.x				= 0.0f;	
		mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].nowPos.y				= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].nowPos.z				= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].nowScale.x			= 1.0f;	
		mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].nowScale.y			= 1.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].nowScale.z			= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].nowRotate.x			= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].nowRotate.y			= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].nowRotate.z			= 0.0f;

		mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].nowPos.x		= 0.0f;	
		mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].nowPos.y		= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].nowPos.z		= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].nowScale.x	= 1.0f;	
		mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].nowScale.y	= 1.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].nowScale.z	= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].nowRotate.x	= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].nowRotate.y	= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].nowRotate.z	= 0.0f;
										
		mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].nowPos.x			= 0.0f;	
		mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].nowPos.y			= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].nowPos.z			= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].nowScale.x			= 1.0f;	
		mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].nowScale.y			= 1.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].nowScale.z			= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].nowRotate.x			= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].nowRotate.y			= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].nowRotate.z			= 0.0f;
		
		mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].nowPos.x			= 0.0f;	
		mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].nowPos.y			= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].nowPos.z			= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].nowScale.x			= 1.0f;	
		mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].nowScale.y			= 1.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].nowScale.z			= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].nowRotate.x			= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].nowRotate.y			= 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].nowRotate.z			= 0.0f;

		mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_03].nowPos.x		    = 0.0f;	
		mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_03].nowPos.y		    = 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_03].nowPos.z		    = 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_03].nowScale.x		    = 1.0f;	
		mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_03].nowScale.y		    = 1.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_03].nowScale.z		    = 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_03].nowRotate.x		    = 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_03].nowRotate.y		    = 0.0f;
		mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_03].nowRotate.z		    = 0.0f;
		
		// Resets the shared working state of all eleven parts. Work values are cleared, targets
		// equal the current values and every move speed is zero, so no part changes until an
		// animation state gives it a speed or a target.
		for(int i=0; i<11; i++)
		{
			mBoss.mParameters[i].workPos.x				= 0.0f;	
			mBoss.mParameters[i].workPos.y				= 0.0f;
			mBoss.mParameters[i].workPos.z				= 0.0f;
			mBoss.mParameters[i].workScale.x			= 1.0f;	
			mBoss.mParameters[i].workScale.y			= 1.0f;
			mBoss.mParameters[i].workScale.z			= 0.0f;
			mBoss.mParameters[i].workRotate.x			= 0.0f;
			mBoss.mParameters[i].workRotate.y			= 0.0f;
			mBoss.mParameters[i].workRotate.z			= 0.0f;
			
			mBoss.mParameters[i].targetPos.x			= mBoss.mParameters[i].nowPos.x;	
			mBoss.mParameters[i].targetPos.y			= mBoss.mParameters[i].nowPos.y;
			mBoss.mParameters[i].targetPos.z			= mBoss.mParameters[i].nowPos.z;
			mBoss.mParameters[i].targetScale.x			= mBoss.mParameters[i].nowScale.x;	
			mBoss.mParameters[i].targetScale.y			= mBoss.mParameters[i].nowScale.y;
			mBoss.mParameters[i].targetScale.z			= mBoss.mParameters[i].nowScale.z;
			mBoss.mParameters[i].targetRotate.x			= mBoss.mParameters[i].nowRotate.x;	
			mBoss.mParameters[i].targetRotate.y			= mBoss.mParameters[i].nowRotate.y;
			mBoss.mParameters[i].targetRotate.z			= mBoss.mParameters[i].nowRotate.z;
			
			mBoss.mParameters[i].posMoveSpeed.x			= 0.0f;	
			mBoss.mParameters[i].posMoveSpeed.y			= 0.0f;
			mBoss.mParameters[i].posMoveSpeed.z			= 0.0f;
			mBoss.mParameters[i].scaleMoveSpeed.x		= 0.0f;	
			mBoss.mParameters[i].scaleMoveSpeed.y		= 0.0f;
			mBoss.mParameters[i].scaleMoveSpeed.z		= 0.0f;
			mBoss.mParameters[i].rotateMoveSpeed.x		= 0.0f;	
			mBoss.mParameters[i].rotateMoveSpeed.y		= 0.0f;
			mBoss.mParameters[i].rotateMoveSpeed.z		= 0.0f;
			
			// Clears the first six counters of every part, so the parameters array must have at
			// least six entries. Slot meanings in this class: for the cannon, [0] is alpha, [1] a
			// flash count and [2] a flash angle. For the cannon base and dark part, [0] is a flash
			// count and [1] a flash angle. For the light ball, [0] is alpha and [1] its target.
			// For the orbiting parts, [1] is -1 while unspawned, [2] is 1 while queued, [3] is a
			// countdown and [4] a frame counter.
			for(int j=0; j<6; j++)
			{
				mBoss.mParameters[i].parameters[j]		= 0;
			}
		}
		
		mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].parameters[1]       = 0;		
		mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].parameters[2]       = 0;
		mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].parameters[0]  = 0;
		mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].parameters[1]  = 0;
		mBoss.mParameters[(int)Boss06_Parts.boss06_dark].parameters[0]         = 0;
		mBoss.mParameters[(int)Boss06_Parts.boss06_dark].parameters[1]         = 0;
		// The cannon's alpha starts at 255, the top of the range that the fade in case 2 counts
		// down through. DrawUpdate also passes this value as alpha to the cannon base, the dark
		// part and the orbiting parts.
		mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].parameters[0]       = 255;
		mBoss.mParameters[(int)Boss06_Parts.boss06_light_ball].parameters[0]   = 0;
		
		// -1 marks each orbiting part as not yet spawned. Case 4 spawns and grows the parts still
		// at -1, and moves the others straight to their grown state.
		for(int i=0; i<5; i++)
		{
			mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].parameters[1]                            = -1;
		}
		
		// hitodama_03 takes its alpha from its own parameters[2], so it is drawn at 200 and does
		// not follow the cannon's fade.
		mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_03].parameters[2] = 200;
		
		// Pushes the values just set onto the transforms, so the layout shows before the first
		// DrawUpdate. SetParts is called again here with the same cells Init used.
		mBoss.mParts[(int)Boss06_Parts.boss06_ghost_ship].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
        mBoss.mParts[(int)Boss06_Parts.boss06_ghost_ship].transform.localScale = mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship].nowScale;
        mBoss.mParts[(int)Boss06_Parts.boss06_ghost_ship].transform.eulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
        // The ghost ship is given the cannon's nowPos, which is zero at this point, as a world
        // position, while the parts below use localPosition. DrawUpdate replaces both with world
        // positions on its first call.
        mBoss.mParts[(int)Boss06_Parts.boss06_ghost_ship].transform.position = mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].nowPos;
		
		mBoss.mParts[(int)Boss06_Parts.boss06_cannon].GetComponent<PartsSprite>().SetParts(20, 0);
		mBoss.mParts[(int)Boss06_Parts.boss06_cannon].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
        mBoss.mParts[(int)Boss06_Parts.boss06_cannon].transform.localScale = mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].nowScale;
        mBoss.mParts[(int)Boss06_Parts.boss06_cannon].transform.eulerAngles = mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].nowRotate;
        mBoss.mParts[(int)Boss06_Parts.boss06_cannon].transform.localPosition = mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].nowPos;

		mBoss.mParts[(int)Boss06_Parts.boss06_cannon_base].GetComponent<PartsSprite>().SetParts(20, 2);
		mBoss.mParts[(int)Boss06_Parts.boss06_cannon_base].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
        mBoss.mParts[(int)Boss06_Parts.boss06_cannon_base].transform.localScale = mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].nowScale;
        mBoss.mParts[(int)Boss06_Parts.boss06_cannon_base].transform.eulerAngles = mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].nowRotate;
        mBoss.mParts[(int)Boss06_Parts.boss06_cannon_base].transform.localPosition = mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].nowPos;

		mBoss.mParts[(int)Boss06_Parts.boss06_dark].GetComponent<PartsSprite>().SetParts(20, 1);
		mBoss.mParts[(int)Boss06_Parts.boss06_dark].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
        mBoss.mParts[(int)Boss06_Parts.boss06_dark].transform.localScale = mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowScale;
        mBoss.mParts[(int)Boss06_Parts.boss06_dark].transform.eulerAngles = mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowRotate;
        mBoss.mParts[(int)Boss06_Parts.boss06_dark].transform.localPosition = mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowPos;

		mBoss.mParts[(int)Boss06_Parts.boss06_light_ball].GetComponent<PartsSprite>().SetParts(20, 3);
		mBoss.mParts[(int)Boss06_Parts.boss06_light_ball].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
        mBoss.mParts[(int)Boss06_Parts.boss06_light_ball].transform.localScale = mBoss.mParameters[(int)Boss06_Parts.boss06_light_ball].nowScale;
        mBoss.mParts[(int)Boss06_Parts.boss06_light_ball].transform.eulerAngles = mBoss.mParameters[(int)Boss06_Parts.boss06_light_ball].nowRotate;
        mBoss.mParts[(int)Boss06_Parts.boss06_light_ball].transform.localPosition = mBoss.mParameters[(int)Boss06_Parts.boss06_light_ball].nowPos;

		mBoss.mParts[(int)Boss06_Parts.boss06_element_01].GetComponent<PartsSprite>().SetParts(20, 8);
		mBoss.mParts[(int)Boss06_Parts.boss06_element_01].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
        mBoss.mParts[(int)Boss06_Parts.boss06_element_01].transform.localScale = mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].nowScale;
        mBoss.mParts[(int)Boss06_Parts.boss06_element_01].transform.eulerAngles = mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].nowRotate;
        mBoss.mParts[(int)Boss06_Parts.boss06_element_01].transform.localPosition = mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].nowPos;

		mBoss.mParts[(int)Boss06_Parts.boss06_element_02].GetComponent<PartsSprite>().SetParts(20, 8);
		mBoss.mParts[(int)Boss06_Parts.boss06_element_02].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
        mBoss.mParts[(int)Boss06_Parts.boss06_element_02].transform.localScale = mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].nowScale;
        mBoss.mParts[(int)Boss06_Parts.boss06_element_02].transform.eulerAngles = mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].nowRotate;
        mBoss.mParts[(int)Boss06_Parts.boss06_element_02].transform.localPosition = mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].nowPos;

		mBoss.mParts[(int)Boss06_Parts.boss06_ghost_ship_damage].GetComponent<PartsSprite>().SetParts(20, 8);
		mBoss.mParts[(int)Boss06_Parts.boss06_ghost_ship_damage].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
        mBoss.mParts[(int)Boss06_Parts.boss06_ghost_ship_damage].transform.localScale = mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].nowScale;
        mBoss.mParts[(int)Boss06_Parts.boss06_ghost_ship_damage].transform.eulerAngles = mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].nowRotate;
        mBoss.mParts[(int)Boss06_Parts.boss06_ghost_ship_damage].transform.localPosition = mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].nowPos;

		mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_01].GetComponent<PartsSprite>().SetParts(20, 8);
		mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_01].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
        mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_01].transform.localScale = mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].nowScale;
        mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_01].transform.eulerAngles = mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].nowRotate;
        mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_01].transform.localPosition = mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].nowPos;

		mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_02].GetComponent<PartsSprite>().SetParts(20, 8);
		mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_02].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
        mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_02].transform.localScale = mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].nowScale;
        mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_02].transform.eulerAngles = mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].nowRotate;
        mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_02].transform.localPosition = mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].nowPos;

		mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_03].GetComponent<PartsSprite>().SetParts(20, 4);
		mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_03].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
        mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_03].transform.localScale = mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_03].nowScale;
        mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_03].transform.eulerAngles = mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_03].nowRotate;
        mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_03].transform.localPosition = mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_03].nowPos;
		
		// Every part starts in animState 1. For the cannon and cannon base this enables bobbing,
		// for the dark part it means the pulse is idle, and for the orbiting parts it means ready
		// to spawn or orbit, depending on the boss step.
		mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship].animState = 1;
		mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].animState = 1;
		mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].animState = 1;
		mBoss.mParameters[(int)Boss06_Parts.boss06_dark].animState = 1;
		mBoss.mParameters[(int)Boss06_Parts.boss06_light_ball].animState = 1;
		mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].animState = 1;
		mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].animState = 1;
		mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].animState = 1;
		mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].animState = 1;
		mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].animState = 1;
		mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_03].animState = 1;
	}
	
	/// <summary>
	/// Adds a horizontal stage segment at height 600 through mStageData.AddStage. The segment
	/// starts at the dark part's current world x and extends 120 units to the right, and the call
	/// passes the values 175 and null.
	/// </summary>
	public static void HitAction(Boss mBoss, StageData mStageData)
	{
		Vector3 posA = new Vector3(0.0f, 0.0f, 0.0f);
		Vector3 posB = new Vector3(0.0f, 0.0f, 0.0f);
		posA.x = mBoss.mParts[(int)Boss06_Parts.boss06_dark].transform.position.x;
		posB.x = posA.x + 120.0f;
		// Both ends share y 600, wherever the boss is vertically. With the dark part at x 1100,
		// the segment runs from (1100, 600) to (1220, 600).
		posB.y = posA.y = 600.0f;
		mStageData.AddStage(posA, posB, 175, null);
	}
	
	/// <summary>
	/// Advances the boss by one frame. mBoss.mAnimNo picks the phase: 0 idle, 1 slide in, 2 fade
	/// and sink, 3 end wait countdown, 4 spawn and orbit, 5 volley attack. mAnimState is the step
	/// within the phase, and each part also carries its own animState in mParameters. DrawUpdate
	/// has to run afterwards to show what this method writes.
	/// </summary>
	public static void AnimationGHOST_SHIP(Boss mBoss, StageData mStageData, SeltabexVehicle mSeltabex)
	{		
		// dx, dy and rot are scratch values. In case 2, dy also carries the sink distance of the
		// current frame, which the orbiting parts subtract.
		float dx = 0.0f;
		float dy = 0.0f;
		float rot  = 0.0f;
		
		switch(mBoss.mAnimNo)
		{
	    case 0:
	        break;
	    
		// Slide-in phase. Step 1 runs for a single frame to hide the orbiting parts; step 2 slides
		// the boss in and then hands over to case 4.
		case 1:
			if(mBoss.mAnimState == 1)
			{
			    mBoss.mAnimState = 2;
				// パーツ達を消す
				mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].nowScale.x		= 0.0f;	
				mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].nowScale.y		= 0.0f;	
				mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].scaleMoveSpeed.x	= 0.0f;	
				mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].scaleMoveSpeed.y	= 0.0f;	
				// Scale and scale speed are zeroed as well as the part being deactivated, so when
				// case 4 reactivates a part it grows from nothing.
				mBoss.mParts[(int)Boss06_Parts.boss06_element_01].SetActive(false);
				
				mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].nowScale.x		= 0.0f;	
				mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].nowScale.y		= 0.0f;	
				mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].scaleMoveSpeed.x	= 0.0f;	
				mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].scaleMoveSpeed.y	= 0.0f;	
				mBoss.mParts[(int)Boss06_Parts.boss06_element_02].SetActive(false);

				mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].nowScale.x		= 0.0f;	
				mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].nowScale.y		= 0.0f;	
				mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].scaleMoveSpeed.x	= 0.0f;	
				mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].scaleMoveSpeed.y	= 0.0f;	
				mBoss.mParts[(int)Boss06_Parts.boss06_ghost_ship_damage].SetActive(false);
				
				mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].nowScale.x		= 0.0f;	
				mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].nowScale.y		= 0.0f;	
				mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].scaleMoveSpeed.x	= 0.0f;	
				mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].scaleMoveSpeed.y	= 0.0f;	
				mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_01].SetActive(false);

				mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].nowScale.x		= 0.0f;	
				mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].nowScale.y		= 0.0f;	
				mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].scaleMoveSpeed.x	= 0.0f;	
				mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].scaleMoveSpeed.y	= 0.0f;	
				mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_02].SetActive(false);

				// Clearing parameters[2] removes any queued attack from every orbiting part.
				mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].parameters[2] = 0;
				mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].parameters[2] = 0;
				mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].parameters[2] = 0;
				mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].parameters[2] = 0;
				mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].parameters[2] = 0;
				
				// A random starting value staggers the three-cell sprite cycles so the parts do
				// not change cells in step. Wherever the counter advances, the modulo keeps it
				// below 15.
				mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].parameters[4] = mStageData.GetRandom(0,15);
				mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].parameters[4] = mStageData.GetRandom(0,15);
				mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].parameters[4] = mStageData.GetRandom(0,15);
				mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].parameters[4] = mStageData.GetRandom(0,15);
				mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].parameters[4] = mStageData.GetRandom(0,15);
			}
			else if(mBoss.mAnimState == 2)
			{
			    // Moves the anchor distance 2 units per frame. From the 1100 set in SetUpParams it
			    // reaches 700 after 200 frames; it is then clamped and case 4 starts at step 1.
			    // This method changes only the distance and does not add it to the camera position
			    // again.
			    mBoss.mAllBasePositionDistance.x -= 2.0f;
			    if(mBoss.mAllBasePositionDistance.x <= 700.0f)
			    {
			        mBoss.mAllBasePositionDistance.x = 700.0f;
			        mBoss.mAnimNo = 4;
			        mBoss.mAnimState = 1;
			    }
			}
			break;
			
		// Fade-and-sink phase. Step 1 runs once and may release a queued part. Step 2 lowers the
		// cannon's alpha by 1 per frame while sinking the cannon, cannon base and dark part, and
		// moves on to case 3 once the alpha drops below zero.
		case 2:
			if(mBoss.mAnimState == 1)
			{
			    mBoss.mAnimState = 2;
				// パーツ達をとばす
				if(mBoss.mAttackNumCount <= 0)
			    {
					// Runs only when no volleys remain. The loop finds the first orbiting part
					// still queued (parameters[2] == 1) and sets its animState to 2. If no part is
					// queued, i reaches 5 and ResetAttackParam runs instead. Both paths leave the
					// loop with break.
					for(int i=0; i<=5; i++)
					{
						if(i == 5)
						{
							mBoss.ResetAttackParam();
							mBoss.mAnimState = 2;
							break;
						}
						
						if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].parameters[2] == 1)
						{
							mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].animState = 2;
							break;
						}
					}
			    }
			}
			else if(mBoss.mAnimState == 2)
			{
				// Starting from 255, the alpha reaches -1 on the 256th frame of this step. It is
				// then clamped to 0 and the phase ends. The Debug.Log below prints the value on
				// every frame of the fade.
				mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].parameters[0]--;
				Debug.Log("ANIM_END "+ mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].parameters[0]);
				if(mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].parameters[0]<0)
				{
					mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].parameters[0] = 0;
					mBoss.mAnimNo = 3;
					mBoss.mAnimState = 1;
				}

				// The sink speed grows as the alpha falls. At alpha 255, dy is 0; after 100 frames
				// (alpha 155) it is 10 units per frame; on the final, clamped frame it is 25.5.
				// Summed over the whole fade, the three parts drop about 3290 units.
				dy = (255-mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].parameters[0])*0.1f;
				mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].nowPos.y -= dy;
				mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].nowPos.y -= dy;
				mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowPos.y -= dy;

				// The light ball loses one alpha step per frame and never goes below zero.
				// DrawUpdate deactivates it once it reaches 0.
				if(mBoss.mParameters[(int)Boss06_Parts.boss06_light_ball].parameters[0]>0)
				{
					mBoss.mParameters[(int)Boss06_Parts.boss06_light_ball].parameters[0]--;
				}
				
			    // Parts still orbiting (animState 1) keep their slot around the cannon while it
			    // sinks. The slots lie on a circle of radius 400 centred 400 below the cannon, at
			    // 30, 60, 90, 120 and 150 degrees for the five parts. The slot at 90 degrees sits
			    // on the cannon itself, and the others fan out below it on either side.
			    if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].animState == 1)
			    {
			        // Worked example for 30 degrees, with CosDeg and SinDeg taking degrees, as the
			        // Atan2 conversion in case 5 shows: with the cannon at (1100, 700), the slot
			        // is (1100 + 346.4, 700 - 400 + 200) = (1446.4, 500).
			        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].nowPos.x = mBoss.mParts[(int)Boss06_Parts.boss06_cannon].transform.position.x + Boss.CosDeg(30)*400.0f;
			        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].nowPos.y = mBoss.mParts[(int)Boss06_Parts.boss06_cannon].transform.position.y - 400.0f + Boss.SinDeg(30)*400.0f;
			        // workRotate.z serves as a phase that advances one degree per frame and wraps
			        // at 360, giving a full wobble cycle every 360 frames.
			        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].workRotate.z++;
			        if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].workRotate.z >= 360.0f)
			        {
			            mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].workRotate.z -= 360.0f;
			        }
			        // nowPos.y was just reassigned, so the sine term is only a wobble of plus or
			        // minus 1 unit, not a drift that builds up. Subtracting dy keeps the part in
			        // step with the sink the cannon gets this frame, because the cannon transform
			        // read above has not moved yet.
			        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].nowPos.y += Boss.SinDeg(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].workRotate.z)*1.0f - dy;
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].nowRotate.z > 360.0f)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].nowRotate.z -= 360.0f;
				    }
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].nowRotate.z < 0.0f)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].nowRotate.z += 360.0f;
				    }
				    // The frame counter keeps advancing during the fade, so the sprite keeps
				    // cycling; 14 + 1 wraps to 0.
				    mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].parameters[4]++;
					mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].parameters[4] %= 15;
			    }
			    if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].animState == 1)
			    {
			        // The same slot formula at 60 degrees puts the part 200 units right of the
			        // cannon and about 53.6 units below it.
			        mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].nowPos.x = mBoss.mParts[(int)Boss06_Parts.boss06_cannon].transform.position.x + Boss.CosDeg(60)*400.0f;
			        mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].nowPos.y = mBoss.mParts[(int)Boss06_Parts.boss06_cannon].transform.position.y - 400.0f + Boss.SinDeg(60)*400.0f;
			        mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].workRotate.z++;
			        if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].workRotate.z >= 360.0f)
			        {
			            mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].workRotate.z -= 360.0f;
			        }
			        mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].nowPos.y += Boss.SinDeg(mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].workRotate.z)*1.0f - dy;
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].nowRotate.z > 360.0f)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].nowRotate.z -= 360.0f;
				    }
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].nowRotate.z < 0.0f)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].nowRotate.z += 360.0f;
				    }
				    mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].parameters[4]++;
					mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].parameters[4] %= 15;
			    }
			    if(mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].animState == 1)
			    {
			        // At 90 degrees the cosine term is zero and the sine term cancels the 400
			        // offset, so this part's slot is the cannon's own position.
			        mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].nowPos.x = mBoss.mParts[(int)Boss06_Parts.boss06_cannon].transform.position.x + Boss.CosDeg(90)*400.0f;
			        mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].nowPos.y = mBoss.mParts[(int)Boss06_Parts.boss06_cannon].transform.position.y - 400.0f + Boss.SinDeg(90)*400.0f;
			        mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].workRotate.z++;
			        if(mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].workRotate.z >= 360.0f)
			        {
			            mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].workRotate.z -= 360.0f;
			        }
			        mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].nowPos.y += Boss.SinDeg(mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].workRotate.z)*1.0f - dy;
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].nowRotate.z > 360.0f)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].nowRotate.z -= 360.0f;
				    }
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].nowRotate.z < 0.0f)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].nowRotate.z += 360.0f;
				    }
				    mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].parameters[4]++;
					mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].parameters[4] %= 15;
			    }
			    if(mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].animState == 1)
			    {
			        // 120 degrees mirrors the 60 degree slot: 200 units left of the cannon and
			        // about 53.6 units below it.
			        mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].nowPos.x = mBoss.mParts[(int)Boss06_Parts.boss06_cannon].transform.position.x + Boss.CosDeg(120)*400.0f;
			        mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].nowPos.y = mBoss.mParts[(int)Boss06_Parts.boss06_cannon].transform.position.y - 400.0f + Boss.SinDeg(120)*400.0f;
			        mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].workRotate.z++;
			        if(mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].workRotate.z >= 360.0f)
			        {
			            mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].workRotate.z -= 360.0f;
			        }
			        mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].nowPos.y += Boss.SinDeg(mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].workRotate.z)*1.0f - dy;
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].nowRotate.z > 360.0f)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].nowRotate.z -= 360.0f;
				    }
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].nowRotate.z < 0.0f)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].nowRotate.z += 360.0f;
				    }
				    mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].parameters[4]++;
					mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].parameters[4] %= 15;
			    }
			    if(mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].animState == 1)
			    {
			        // 150 degrees mirrors element_01's slot: about 346.4 units left of the cannon
			        // and 200 units below it.
			        mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].nowPos.x = mBoss.mParts[(int)Boss06_Parts.boss06_cannon].transform.position.x + Boss.CosDeg(150)*400.0f;
			        mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].nowPos.y = mBoss.mParts[(int)Boss06_Parts.boss06_cannon].transform.position.y - 400.0f + Boss.SinDeg(150)*400.0f;
			        mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].workRotate.z++;
			        if(mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].workRotate.z >= 360.0f)
			        {
			            mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].workRotate.z -= 360.0f;
			        }
			        mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].nowPos.y += Boss.SinDeg(mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].workRotate.z)*1.0f - dy;
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].nowRotate.z > 360.0f)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].nowRotate.z -= 360.0f;
				    }
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].nowRotate.z < 0.0f)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].nowRotate.z += 360.0f;
				    }
				    mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].parameters[4]++;
					mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].parameters[4] %= 15;
			    }
			}
		    break;
		    
		// End wait: counts mEndDirectionWaitTime down by one per frame and stops at zero. No step
		// of case 3 changes mAnimNo.
		case 3:
			if(mBoss.mEndDirectionWaitTime > 0)
			{
			    mBoss.mEndDirectionWaitTime--;
			}
			break;

		// Spawn-and-orbit phase. Step 1 runs once and decides which parts need spawning. Step 2
		// bobs the ship and grows each part until all five are full size. Step 3 runs once to
		// switch them to orbiting, and step 4 keeps them orbiting. No step here changes mAnimNo,
		// so leaving step 4 needs mAnimNo to be set outside this method.
		case 4:
			if(mBoss.mAnimState == 1)
			{
			    mBoss.mAnimState = 2;
				for(int i=0; i<5; i++)
				{
					// parameters[1] is -1 only for a part that has not been spawned since it was
					// last cleared. Those parts restart at 1 (spawn), while parts already spawned
					// go straight to 3 (grown) and are not grown again.
					if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].parameters[1] != -1)
					{
						mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].animState = 3;
					}
					else
					{
						mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].animState = 1;
					}
				}
			}
			else if(mBoss.mAnimState == 2)
			{
				// Step 2 ends only when all five parts report 3, so a single part still growing
				// keeps the boss in this step.
				if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].animState == 3 &&
				   mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].animState == 3 &&
				   mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].animState == 3 &&
				   mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].animState == 3 &&
				   mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].animState == 3)
				{
				    mBoss.mAnimState = 3;
				}
				// 船の動きを制御
				if(mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].animState == 1)
				{
					// workRotate.z is the bob phase in degrees, and nowPos.y adds sin(phase) on
					// every frame. The offset therefore traces a slow wave, not a small wobble:
					// over the first 180 frames it rises by about 114.6 units (the sum of sin 1 to
					// sin 179 degrees), and the next 180 frames bring it back to its start.
					mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].workRotate.z += 1.0f;
					if(mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].workRotate.z >= 360.0f)
					{
						mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].workRotate.z -= 360.0f;
					}
					mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].nowPos.y += Boss.SinDeg(mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].workRotate.z)*1.0f;
				}
				
				if(mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].animState == 1)
				{
					// The cannon base runs the same phase from the same starting value as the
					// cannon, so the two move together. The base does not inherit the cannon's
					// nowPos through parentNo, so it needs its own copy of the bob.
					mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].workRotate.z += 1.0f;
					if(mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].workRotate.z >= 360.0f)
					{
						mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].workRotate.z -= 360.0f;
					}
					mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].nowPos.y += Boss.SinDeg(mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].workRotate.z)*1.0f;
				}
				
				// The dark part bobs on every frame of this step, whatever its animState, because
				// its animState drives the pulse below and does not switch the bob.
				mBoss.mParameters[(int)Boss06_Parts.boss06_dark].workRotate.z++;
				if(mBoss.mParameters[(int)Boss06_Parts.boss06_dark].workRotate.z >= 360.0f)
				{
					mBoss.mParameters[(int)Boss06_Parts.boss06_dark].workRotate.z -= 360.0f;
				}
				mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowPos.y += Boss.SinDeg(mBoss.mParameters[(int)Boss06_Parts.boss06_dark].workRotate.z)*1.0f;
				
				// Dark part pulse. State 1 is idle. State 2 is a one-frame setup to grow toward
				// 2.0 at 0.1 per frame. State 3 grows until the scale passes the target, then
				// clamps. State 4 is a one-frame setup to shrink toward 1.4 at -0.1 per frame.
				// State 5 shrinks until the scale is below the target, clamps and returns to 1.
				// State 2 is set by an orbiting part launching in case 5.
				if(mBoss.mParameters[(int)Boss06_Parts.boss06_dark].animState == 1)
				{
				}
				else if(mBoss.mParameters[(int)Boss06_Parts.boss06_dark].animState == 2)
				{
				    mBoss.mParameters[(int)Boss06_Parts.boss06_dark].animState = 3;
				    mBoss.mParameters[(int)Boss06_Parts.boss06_dark].targetScale.x = 2.0f;
				    mBoss.mParameters[(int)Boss06_Parts.boss06_dark].targetScale.y = 2.0f;
			        mBoss.mParameters[(int)Boss06_Parts.boss06_dark].scaleMoveSpeed.x = 0.1f;	
			        mBoss.mParameters[(int)Boss06_Parts.boss06_dark].scaleMoveSpeed.y = 0.1f;	
				}
				else if(mBoss.mParameters[(int)Boss06_Parts.boss06_dark].animState == 3)
				{
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowScale.x > mBoss.mParameters[(int)Boss06_Parts.boss06_dark].targetScale.x)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_dark].animState = 4;
				        mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowScale.x = mBoss.mParameters[(int)Boss06_Parts.boss06_dark].targetScale.x;
				        mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowScale.y = mBoss.mParameters[(int)Boss06_Parts.boss06_dark].targetScale.y;
				    }
				    mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowScale.x += mBoss.mParameters[(int)Boss06_Parts.boss06_dark].scaleMoveSpeed.x;
				    mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowScale.y += mBoss.mParameters[(int)Boss06_Parts.boss06_dark].scaleMoveSpeed.y;
				}
				else if(mBoss.mParameters[(int)Boss06_Parts.boss06_dark].animState == 4)
				{
				    mBoss.mParameters[(int)Boss06_Parts.boss06_dark].animState = 5;
				    mBoss.mParameters[(int)Boss06_Parts.boss06_dark].targetScale.x = 1.4f;
				    mBoss.mParameters[(int)Boss06_Parts.boss06_dark].targetScale.y = 1.4f;
			        mBoss.mParameters[(int)Boss06_Parts.boss06_dark].scaleMoveSpeed.x = -0.1f;
			        mBoss.mParameters[(int)Boss06_Parts.boss06_dark].scaleMoveSpeed.y = -0.1f;
				}
				else if(mBoss.mParameters[(int)Boss06_Parts.boss06_dark].animState == 5)
				{
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowScale.x < mBoss.mParameters[(int)Boss06_Parts.boss06_dark].targetScale.x)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_dark].animState = 1;
				        mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowScale.x = mBoss.mParameters[(int)Boss06_Parts.boss06_dark].targetScale.x;
				        mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowScale.y = mBoss.mParameters[(int)Boss06_Parts.boss06_dark].targetScale.y;
				    }
				    mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowScale.x += mBoss.mParameters[(int)Boss06_Parts.boss06_dark].scaleMoveSpeed.x;
				    mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowScale.y += mBoss.mParameters[(int)Boss06_Parts.boss06_dark].scaleMoveSpeed.y;
				}
				
				// The spawn position is written on every frame of step 2, so each part tracks its
				// slot around the cannon while it grows, without the wobble used in step 4.
				mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].nowPos.x = mBoss.mParts[(int)Boss06_Parts.boss06_cannon].transform.position.x + Boss.CosDeg(30)*400.0f;
				mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].nowPos.y = mBoss.mParts[(int)Boss06_Parts.boss06_cannon].transform.position.y - 400.0f + Boss.SinDeg(30)*400.0f;
				
				// Spawn: the part is activated and set to grow from its zeroed scale.
				// parameters[1] gets GetRandom(0, 2) + 5, and any value other than -1 marks the
				// part as spawned for the next pass through step 1.
				if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].animState == 1)
				{
				    mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].animState = 2;
			        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].parameters[1] = mStageData.GetRandom(0,2)+5;
					mBoss.mParts[(int)Boss06_Parts.boss06_element_01].SetActive(true);
			        // Growing by 1/30 per frame from zero takes about 30 frames to reach full size
			        // 1. Float rounding can add one more frame before both axes read >= 1.
			        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].scaleMoveSpeed.x	= 1.0f/30;	
			        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].scaleMoveSpeed.y	= 1.0f/30;
                    mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].nowRotate.z = 0.0f;
                    // The spin speed is a tenth of GetRandom(0, 50), with a random sign. State 2
                    // of case 5 later replaces it with exactly plus or minus 1.
                    mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].rotateMoveSpeed.z = mStageData.GetRandom(0, 50) * 0.1f;
					if(mStageData.GetRandom(0,2) == 0)
					   mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].rotateMoveSpeed.z *= 1.0f;
					else
					   mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].rotateMoveSpeed.z *= -1.0f;
				}
				else if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].animState == 2)
				{
				    // Each axis grows only while it is below 1, so neither axis overshoots by more
				    // than one step. The state moves to 3 once both axes have reached 1.
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].nowScale.x < 1.0f)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].nowScale.x += mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].scaleMoveSpeed.x;
				    }
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].nowScale.y < 1.0f)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].nowScale.y += mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].scaleMoveSpeed.y;
				    }
					if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].nowScale.x >= 1.0f && mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].nowScale.y >= 1.0f)
					{
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].animState = 3;
					}
				}
				else if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].animState == 3)
				{
				    // A grown part only has its rotation kept inside 0 to 360 here. Its position
				    // is still set on every frame by the slot assignment above.
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].nowRotate.z > 360.0f)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].nowRotate.z -= 360.0f;
				    }
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].nowRotate.z < 0.0f)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].nowRotate.z += 360.0f;
				    }
				}
				
				mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].nowPos.x = mBoss.mParts[(int)Boss06_Parts.boss06_cannon].transform.position.x + Boss.CosDeg(60)*400.0f;
				mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].nowPos.y = mBoss.mParts[(int)Boss06_Parts.boss06_cannon].transform.position.y - 400.0f + Boss.SinDeg(60)*400.0f;
				
				if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].animState == 1)
				{
				    mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].animState = 2;
			        mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].parameters[1] = mStageData.GetRandom(0,2)+5;
					mBoss.mParts[(int)Boss06_Parts.boss06_element_02].SetActive(true);
			        mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].scaleMoveSpeed.x	= 1.0f/30;	
			        mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].scaleMoveSpeed.y	= 1.0f/30;
                    mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].nowRotate.z = 0.0f;
                    mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].rotateMoveSpeed.z = mStageData.GetRandom(0, 50) * 0.1f;
					if(mStageData.GetRandom(0,2) == 0)
					   mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].rotateMoveSpeed.z *= 1.0f;
					else
					   mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].rotateMoveSpeed.z *= -1.0f;
				}
				else if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].animState == 2)
				{
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].nowScale.x < 1.0f)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].nowScale.x += mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].scaleMoveSpeed.x;
				    }
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].nowScale.y < 1.0f)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].nowScale.y += mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].scaleMoveSpeed.y;
				    }
					if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].nowScale.x >= 1.0f && mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].nowScale.y >= 1.0f)
					{
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].animState = 3;
					}
				}
				else if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].animState == 3)
				{
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].nowRotate.z > 360.0f)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].nowRotate.z -= 360.0f;
				    }
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].nowRotate.z < 0.0f)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].nowRotate.z += 360.0f;
				    }
				}
				
				// The remaining three parts repeat element_01's spawn and grow sequence with their
				// own slot angles.
				mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].nowPos.x = mBoss.mParts[(int)Boss06_Parts.boss06_cannon].transform.position.x + Boss.CosDeg(90)*400.0f;
				mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].nowPos.y = mBoss.mParts[(int)Boss06_Parts.boss06_cannon].transform.position.y - 400.0f + Boss.SinDeg(90)*400.0f;
				if(mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].animState == 1)
				{
				    mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].animState = 2;
			        mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].parameters[1] = mStageData.GetRandom(0,2)+5;
					mBoss.mParts[(int)Boss06_Parts.boss06_ghost_ship_damage].SetActive(true);
			        mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].scaleMoveSpeed.x	= 1.0f/30;	
			        mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].scaleMoveSpeed.y	= 1.0f/30;
                    mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].nowRotate.z = 0.0f;
                    mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].rotateMoveSpeed.z = mStageData.GetRandom(0, 50) * 0.1f;
					if(mStageData.GetRandom(0,2) == 0)
					   mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].rotateMoveSpeed.z *= 1.0f;
					else
					   mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].rotateMoveSpeed.z *= -1.0f;
				}
				else if(mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].animState == 2)
				{
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].nowScale.x < 1.0f)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].nowScale.x += mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].scaleMoveSpeed.x;
				    }
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].nowScale.y < 1.0f)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].nowScale.y += mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].scaleMoveSpeed.y;
				    }
					if(mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].nowScale.x >= 1.0f && mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].nowScale.y >= 1.0f)
					{
				        mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].animState = 3;
					}
				}
				else if(mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].animState == 3)
				{
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].nowRotate.z > 360.0f)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].nowRotate.z -= 360.0f;
				    }
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].nowRotate.z < 0.0f)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].nowRotate.z += 360.0f;
				    }
				}
				
				mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].nowPos.x = mBoss.mParts[(int)Boss06_Parts.boss06_cannon].transform.position.x + Boss.CosDeg(120)*400.0f;
				mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].nowPos.y = mBoss.mParts[(int)Boss06_Parts.boss06_cannon].transform.position.y - 400.0f + Boss.SinDeg(120)*400.0f;
				if(mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].animState == 1)
				{
				    mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].animState = 2;
			        mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].parameters[1] = mStageData.GetRandom(0,2)+5;
					mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_01].SetActive(true);
			        mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].scaleMoveSpeed.x	= 1.0f/30;	
			        mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].scaleMoveSpeed.y	= 1.0f/30;
                    mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].nowRotate.z = 0.0f;
                    mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].rotateMoveSpeed.z = mStageData.GetRandom(0, 50) * 0.1f;
					if(mStageData.GetRandom(0,2) == 0)
					   mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].rotateMoveSpeed.z *= 1.0f;
					else
					   mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].rotateMoveSpeed.z *= -1.0f;
				}
				else if(mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].animState == 2)
				{
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].nowScale.x < 1.0f)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].nowScale.x += mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].scaleMoveSpeed.x;
				    }
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].nowScale.y < 1.0f)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].nowScale.y += mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].scaleMoveSpeed.y;
				    }
					if(mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].nowScale.x >= 1.0f && mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].nowScale.y >= 1.0f)
					{
				        mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].animState = 3;
					}
				}
				else if(mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].animState == 3)
				{
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].nowRotate.z > 360.0f)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].nowRotate.z -= 360.0f;
				    }
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].nowRotate.z < 0.0f)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].nowRotate.z += 360.0f;
				    }
				}

				mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].nowPos.x = mBoss.mParts[(int)Boss06_Parts.boss06_cannon].transform.position.x + Boss.CosDeg(150)*400.0f;
				mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].nowPos.y = mBoss.mParts[(int)Boss06_Parts.boss06_cannon].transform.position.y - 400.0f + Boss.SinDeg(150)*400.0f;
				if(mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].animState == 1)
				{
				    mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].animState = 2;
			        mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].parameters[1] = mStageData.GetRandom(0,2)+5;
					mBoss.mParts[(int)Boss06_Parts.boss06_hitodama_02].SetActive(true);
			        mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].scaleMoveSpeed.x	= 1.0f/30;	
			        mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].scaleMoveSpeed.y	= 1.0f/30;
                    mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].nowRotate.z = 0.0f;
                    mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].rotateMoveSpeed.z = mStageData.GetRandom(0, 50) * 0.1f;
					if(mStageData.GetRandom(0,2) == 0)
					   mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].rotateMoveSpeed.z *= 1.0f;
					else
					   mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].rotateMoveSpeed.z *= -1.0f;
				}
				else if(mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].animState == 2)
				{
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].nowScale.x < 1.0f)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].nowScale.x += mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].scaleMoveSpeed.x;
				    }
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].nowScale.y < 1.0f)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].nowScale.y += mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].scaleMoveSpeed.y;
				    }
					if(mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].nowScale.x >= 1.0f && mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].nowScale.y >= 1.0f)
					{
				        mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].animState = 3;
					}
				}
				else if(mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].animState == 3)
				{
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].nowRotate.z > 360.0f)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].nowRotate.z -= 360.0f;
				    }
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].nowRotate.z < 0.0f)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].nowRotate.z += 360.0f;
				    }
				}
			}
			else if(mBoss.mAnimState == 3)
			{
				// Runs once, after all five parts have grown. Each orbiting part returns to
				// animState 1, which in step 4 and in case 5 means following its slot around the
				// cannon.
				mBoss.mAnimState = 4;
				
			    mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].animState = 1;
			    mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].animState = 1;
			    mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].animState = 1;
			    mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].animState = 1;
			    mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].animState = 1;
			}
			else if(mBoss.mAnimState == 4)
			{
				// Step 4 repeats step 2's bob and dark part pulse, so the ship keeps moving while
				// the parts orbit.
				if(mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].animState == 1)
				{
					mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].workRotate.z += 1.0f;
					if(mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].workRotate.z >= 360.0f)
					{
						mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].workRotate.z -= 360.0f;
					}
					mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].nowPos.y += Boss.SinDeg(mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].workRotate.z)*1.0f;
				}
				
				if(mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].animState == 1)
				{
					mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].workRotate.z += 1.0f;
					if(mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].workRotate.z >= 360.0f)
					{
						mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].workRotate.z -= 360.0f;
					}
					mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].nowPos.y += Boss.SinDeg(mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].workRotate.z)*1.0f;
				}
				
				mBoss.mParameters[(int)Boss06_Parts.boss06_dark].workRotate.z++;
				if(mBoss.mParameters[(int)Boss06_Parts.boss06_dark].workRotate.z >= 360.0f)
				{
					mBoss.mParameters[(int)Boss06_Parts.boss06_dark].workRotate.z -= 360.0f;
				}
				mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowPos.y += Boss.SinDeg(mBoss.mParameters[(int)Boss06_Parts.boss06_dark].workRotate.z)*1.0f;
				
				if(mBoss.mParameters[(int)Boss06_Parts.boss06_dark].animState == 1)
				{
				}
				else if(mBoss.mParameters[(int)Boss06_Parts.boss06_dark].animState == 2)
				{
				    mBoss.mParameters[(int)Boss06_Parts.boss06_dark].animState = 3;
				    mBoss.mParameters[(int)Boss06_Parts.boss06_dark].targetScale.x = 2.0f;
				    mBoss.mParameters[(int)Boss06_Parts.boss06_dark].targetScale.y = 2.0f;
			        mBoss.mParameters[(int)Boss06_Parts.boss06_dark].scaleMoveSpeed.x = 0.1f;	
			        mBoss.mParameters[(int)Boss06_Parts.boss06_dark].scaleMoveSpeed.y = 0.1f;	
				}
				else if(mBoss.mParameters[(int)Boss06_Parts.boss06_dark].animState == 3)
				{
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowScale.x > mBoss.mParameters[(int)Boss06_Parts.boss06_dark].targetScale.x)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_dark].animState = 4;
				        mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowScale.x = mBoss.mParameters[(int)Boss06_Parts.boss06_dark].targetScale.x;
				        mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowScale.y = mBoss.mParameters[(int)Boss06_Parts.boss06_dark].targetScale.y;
				    }
				    mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowScale.x += mBoss.mParameters[(int)Boss06_Parts.boss06_dark].scaleMoveSpeed.x;
				    mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowScale.y += mBoss.mParameters[(int)Boss06_Parts.boss06_dark].scaleMoveSpeed.y;
				}
				else if(mBoss.mParameters[(int)Boss06_Parts.boss06_dark].animState == 4)
				{
				    mBoss.mParameters[(int)Boss06_Parts.boss06_dark].animState = 5;
				    mBoss.mParameters[(int)Boss06_Parts.boss06_dark].targetScale.x = 1.4f;
				    mBoss.mParameters[(int)Boss06_Parts.boss06_dark].targetScale.y = 1.4f;
			        mBoss.mParameters[(int)Boss06_Parts.boss06_dark].scaleMoveSpeed.x = -0.1f;
			        mBoss.mParameters[(int)Boss06_Parts.boss06_dark].scaleMoveSpeed.y = -0.1f;
				}
				else if(mBoss.mParameters[(int)Boss06_Parts.boss06_dark].animState == 5)
				{
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowScale.x < mBoss.mParameters[(int)Boss06_Parts.boss06_dark].targetScale.x)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_dark].animState = 1;
				        mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowScale.x = mBoss.mParameters[(int)Boss06_Parts.boss06_dark].targetScale.x;
				        mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowScale.y = mBoss.mParameters[(int)Boss06_Parts.boss06_dark].targetScale.y;
				    }
				    mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowScale.x += mBoss.mParameters[(int)Boss06_Parts.boss06_dark].scaleMoveSpeed.x;
				    mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowScale.y += mBoss.mParameters[(int)Boss06_Parts.boss06_dark].scaleMoveSpeed.y;
				}
				
				// Clearing the light ball's target and lowering its alpha by one per frame fades
				// out any glow left from the last volley.
				mBoss.mParameters[(int)Boss06_Parts.boss06_light_ball].parameters[1] = 0;
				if(mBoss.mParameters[(int)Boss06_Parts.boss06_light_ball].parameters[0] > 0)
				{
					mBoss.mParameters[(int)Boss06_Parts.boss06_light_ball].parameters[0]--;
				}
				
				// Orbiting uses the same slot formula as case 2, without the sink term, plus a
				// one-unit sine wobble from the part's own phase.
				if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].animState == 1)
				{
			        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].nowPos.x = mBoss.mParts[(int)Boss06_Parts.boss06_cannon].transform.position.x + Boss.CosDeg(30)*400.0f;
			        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].nowPos.y = mBoss.mParts[(int)Boss06_Parts.boss06_cannon].transform.position.y - 400.0f + Boss.SinDeg(30)*400.0f;
			        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].workRotate.z++;
			        if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].workRotate.z >= 360.0f)
			        {
			            mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].workRotate.z -= 360.0f;
			        }
			        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].nowPos.y += Boss.SinDeg(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].workRotate.z)*1.0f;
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].nowRotate.z > 360.0f)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].nowRotate.z -= 360.0f;
				    }
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].nowRotate.z < 0.0f)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].nowRotate.z += 360.0f;
				    }
				    // The frame counter advances only for parts in animState 1. After step 3 every
				    // part is in that state, so all five cycle here.
				    mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].parameters[4]++;
					mBoss.mParameters[(int)Boss06_Parts.boss06_element_01].parameters[4] %= 15;
				}
				
			    if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].animState == 1)
			    {
			        mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].nowPos.x = mBoss.mParts[(int)Boss06_Parts.boss06_cannon].transform.position.x + Boss.CosDeg(60)*400.0f;
			        mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].nowPos.y = mBoss.mParts[(int)Boss06_Parts.boss06_cannon].transform.position.y - 400.0f + Boss.SinDeg(60)*400.0f;
			        mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].workRotate.z++;
			        if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].workRotate.z >= 360.0f)
			        {
			            mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].workRotate.z -= 360.0f;
			        }
			        mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].nowPos.y += Boss.SinDeg(mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].workRotate.z)*1.0f;
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].nowRotate.z > 360.0f)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].nowRotate.z -= 360.0f;
				    }
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].nowRotate.z < 0.0f)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].nowRotate.z += 360.0f;
				    }
				    mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].parameters[4]++;
					mBoss.mParameters[(int)Boss06_Parts.boss06_element_02].parameters[4] %= 15;
			    }
				
			    if(mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].animState == 1)
			    {
			        mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].nowPos.x = mBoss.mParts[(int)Boss06_Parts.boss06_cannon].transform.position.x + Boss.CosDeg(90)*400.0f;
			        mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].nowPos.y = mBoss.mParts[(int)Boss06_Parts.boss06_cannon].transform.position.y - 400.0f + Boss.SinDeg(90)*400.0f;
			        mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].workRotate.z++;
			        if(mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].workRotate.z >= 360.0f)
			        {
			            mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].workRotate.z -= 360.0f;
			        }
			        mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].nowPos.y += Boss.SinDeg(mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].workRotate.z)*1.0f;
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].nowRotate.z > 360.0f)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].nowRotate.z -= 360.0f;
				    }
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].nowRotate.z < 0.0f)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].nowRotate.z += 360.0f;
				    }
				    mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].parameters[4]++;
					mBoss.mParameters[(int)Boss06_Parts.boss06_ghost_ship_damage].parameters[4] %= 15;
				}
				
			    if(mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].animState == 1)
			    {
			        mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].nowPos.x = mBoss.mParts[(int)Boss06_Parts.boss06_cannon].transform.position.x + Boss.CosDeg(120)*400.0f;
			        mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].nowPos.y = mBoss.mParts[(int)Boss06_Parts.boss06_cannon].transform.position.y - 400.0f + Boss.SinDeg(120)*400.0f;
			        mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].workRotate.z++;
			        if(mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].workRotate.z >= 360.0f)
			        {
			            mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].workRotate.z -= 360.0f;
			        }
			        mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].nowPos.y += Boss.SinDeg(mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].workRotate.z)*1.0f;
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].nowRotate.z > 360.0f)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].nowRotate.z -= 360.0f;
				    }
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].nowRotate.z < 0.0f)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].nowRotate.z += 360.0f;
				    }
				    mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].parameters[4]++;
					mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_01].parameters[4] %= 15;
				}
				
			    if(mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].animState == 1)
			    {
			        mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].nowPos.x = mBoss.mParts[(int)Boss06_Parts.boss06_cannon].transform.position.x + Boss.CosDeg(150)*400.0f;
			        mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].nowPos.y = mBoss.mParts[(int)Boss06_Parts.boss06_cannon].transform.position.y - 400.0f + Boss.SinDeg(150)*400.0f;
			        mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].workRotate.z++;
			        if(mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].workRotate.z >= 360.0f)
			        {
			            mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].workRotate.z -= 360.0f;
			        }
			        mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].nowPos.y += Boss.SinDeg(mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].workRotate.z)*1.0f;
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].nowRotate.z > 360.0f)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].nowRotate.z -= 360.0f;
				    }
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].nowRotate.z < 0.0f)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].nowRotate.z += 360.0f;
				    }
				    mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].parameters[4]++;
					mBoss.mParameters[(int)Boss06_Parts.boss06_hitodama_02].parameters[4] %= 15;
				}
			}
			break;

		// Volley attack phase. Each frame the ship bobs, volleys are queued on a timer, the dark
		// part pulses, the light ball brightens after each pulse, and each orbiting part runs its
		// own attack states 1 to 9. Once no volleys remain and no part is still queued, the boss
		// returns to case 4, step 1, to respawn its parts.
		case 5:
			if(mBoss.mAnimState == 1)
			{
				// パーツ達の動きを制御
				if(mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].animState == 1)
				{
					// The same bob as in case 4 keeps the ship moving during the attack.
					mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].workRotate.z += 1.0f;
					if(mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].workRotate.z >= 360.0f)
					{
						mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].workRotate.z -= 360.0f;
					}
					mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].nowPos.y += Boss.SinDeg(mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].workRotate.z)*1.0f;
				}
				
				if(mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].animState == 1)
				{
					mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].workRotate.z += 1.0f;
					if(mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].workRotate.z >= 360.0f)
					{
						mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].workRotate.z -= 360.0f;
					}
					mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].nowPos.y += Boss.SinDeg(mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].workRotate.z)*1.0f;
				}
				
				// The dark part's bob is again unconditional, while its animState runs the pulse
				// further down.
				mBoss.mParameters[(int)Boss06_Parts.boss06_dark].workRotate.z++;
				if(mBoss.mParameters[(int)Boss06_Parts.boss06_dark].workRotate.z >= 360.0f)
				{
					mBoss.mParameters[(int)Boss06_Parts.boss06_dark].workRotate.z -= 360.0f;
				}
				mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowPos.y += Boss.SinDeg(mBoss.mParameters[(int)Boss06_Parts.boss06_dark].workRotate.z)*1.0f;
				
				// Volleys are queued only while mAttackNumCount is positive.
				if(mBoss.mAttackNumCount > 0)
				{
					// The post-decrement test passes when the counter was 0 or less before this
					// frame, and the counter is then reloaded. With mAttackInterval at 30 the
					// counter runs from 30 down to 0, so a volley is tried once every 31 frames.
					if(mBoss.mAttackIntervalCount-- <= 0)
				    {
					   mBoss.mAttackIntervalCount = mBoss.mAttackInterval;
						// The first loop only asks whether any orbiting part is idle
						// (parameters[2] == 0). i stays at 5 when all five are already queued.
						int i = 0;
						for(; i<5; i++)
						{
							if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].parameters[2] == 0)
							   break;
						}
						// A volley spends one unit of mAttackNumCount and queues every idle part
						// at once. If all five parts are still busy, the timer still reloads but
						// no count is spent.
						if(i!=5)
						{
							mBoss.mAttackNumCount--;
							for(i=0; i<5; i++)
							{
								if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].parameters[2] == 0)
								   mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].parameters[2] = 1;
							}
						}
					}
				}
				
				// The same dark part pulse as in case 4, with one addition when the shrink ends.
				if(mBoss.mParameters[(int)Boss06_Parts.boss06_dark].animState == 1)
				{
				}
				else if(mBoss.mParameters[(int)Boss06_Parts.boss06_dark].animState == 2)
				{
				    mBoss.mParameters[(int)Boss06_Parts.boss06_dark].animState = 3;
				    mBoss.mParameters[(int)Boss06_Parts.boss06_dark].targetScale.x = 2.0f;
				    mBoss.mParameters[(int)Boss06_Parts.boss06_dark].targetScale.y = 2.0f;
			        mBoss.mParameters[(int)Boss06_Parts.boss06_dark].scaleMoveSpeed.x = 0.1f;	
			        mBoss.mParameters[(int)Boss06_Parts.boss06_dark].scaleMoveSpeed.y = 0.1f;	
				}
				else if(mBoss.mParameters[(int)Boss06_Parts.boss06_dark].animState == 3)
				{
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowScale.x > mBoss.mParameters[(int)Boss06_Parts.boss06_dark].targetScale.x)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowScale.x = mBoss.mParameters[(int)Boss06_Parts.boss06_dark].targetScale.x;
				        mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowScale.y = mBoss.mParameters[(int)Boss06_Parts.boss06_dark].targetScale.y;
				        mBoss.mParameters[(int)Boss06_Parts.boss06_dark].animState = 4;
				    }
				    mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowScale.x += mBoss.mParameters[(int)Boss06_Parts.boss06_dark].scaleMoveSpeed.x;
				    mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowScale.y += mBoss.mParameters[(int)Boss06_Parts.boss06_dark].scaleMoveSpeed.y;
				}
				else if(mBoss.mParameters[(int)Boss06_Parts.boss06_dark].animState == 4)
				{
				    mBoss.mParameters[(int)Boss06_Parts.boss06_dark].animState = 5;
				    mBoss.mParameters[(int)Boss06_Parts.boss06_dark].targetScale.x = 1.4f;
				    mBoss.mParameters[(int)Boss06_Parts.boss06_dark].targetScale.y = 1.4f;
			        mBoss.mParameters[(int)Boss06_Parts.boss06_dark].scaleMoveSpeed.x = -0.1f;
			        mBoss.mParameters[(int)Boss06_Parts.boss06_dark].scaleMoveSpeed.y = -0.1f;
				}
				else if(mBoss.mParameters[(int)Boss06_Parts.boss06_dark].animState == 5)
				{
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowScale.x < mBoss.mParameters[(int)Boss06_Parts.boss06_dark].targetScale.x)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowScale.x = mBoss.mParameters[(int)Boss06_Parts.boss06_dark].targetScale.x;
				        mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowScale.y = mBoss.mParameters[(int)Boss06_Parts.boss06_dark].targetScale.y;
				        mBoss.mParameters[(int)Boss06_Parts.boss06_dark].animState = 1;
						// When the shrink finishes, the boss plays effect 0 and the cannon fire
						// sound, and sets the light ball's target alpha to 150. A launch in state
						// 8 sets the pulse to state 2 and restarts it if a pulse is already
						// running.
						mBoss.SetBossEffect(0);
						AudioManager.SeOut(SeDataIndex.SE_CANNON_FIRE);
						mBoss.mParameters[(int)Boss06_Parts.boss06_light_ball].parameters[1] = 150;
				    }
				    mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowScale.x += mBoss.mParameters[(int)Boss06_Parts.boss06_dark].scaleMoveSpeed.x;
				    mBoss.mParameters[(int)Boss06_Parts.boss06_dark].nowScale.y += mBoss.mParameters[(int)Boss06_Parts.boss06_dark].scaleMoveSpeed.y;
				}
				
				// The light ball gains 20 per frame while it is below its target. From 0 with a
				// target of 150 it goes 20, 40 and so on up to 160, stopping after 8 frames, 10
				// above the target.
				if(mBoss.mParameters[(int)Boss06_Parts.boss06_light_ball].parameters[0] < mBoss.mParameters[(int)Boss06_Parts.boss06_light_ball].parameters[1])
				{
				    mBoss.mParameters[(int)Boss06_Parts.boss06_light_ball].parameters[0] += 20;
				    if(mBoss.mParameters[(int)Boss06_Parts.boss06_light_ball].parameters[0] > 255)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_light_ball].parameters[0] = 255;
				        mBoss.mParameters[(int)Boss06_Parts.boss06_light_ball].parameters[1] = 0;
				    }
				}
				
			    // Attack cycle for the five orbiting parts. The states are: 1 orbit and wait for
			    // the queue flag; 2 play the attack sound and pick a spin direction; 3 one more
			    // orbit frame; 4 aim at the dark part; 5 fly toward it; 6 arm the countdown; 7
			    // hold on the dark part and spin up; 8 launch toward the player and start the dark
			    // part's pulse; 9 clear and hide.
			    for(int i=0; i<5; i++)
			    {
					// Here the frame counter advances for every part in every state, unlike case
					// 4, where only orbiting parts advance.
					mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].parameters[4]++;
					mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].parameters[4] %= 15;
					
			        if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].animState == 1)
			        {
						// A queued part changes state but still takes its orbit position this
						// frame, so its flight starts from its current slot.
						if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].parameters[2] == 1)
						{
							mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].animState = 2;
						}
				        // 30 + 30i gives the same slots at 30, 60, 90, 120 and 150 degrees used in
				        // cases 2 and 4, computed from i instead of written out per part.
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].nowPos.x = mBoss.mParts[(int)Boss06_Parts.boss06_cannon].transform.position.x + Boss.CosDeg(30.0f + 30.0f*i)*400.0f;
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].nowPos.y = mBoss.mParts[(int)Boss06_Parts.boss06_cannon].transform.position.y - 400.0f + Boss.SinDeg(30.0f + 30.0f*i)*400.0f;
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].workRotate.z++;
				        if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].workRotate.z >= 360.0f)
				        {
				            mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].workRotate.z -= 360.0f;
				        }
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].nowPos.y += Boss.SinDeg(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].workRotate.z)*1.0f;
					    if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].nowRotate.z > 360.0f)
					    {
					        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].nowRotate.z -= 360.0f;
					    }
					    if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].nowRotate.z < 0.0f)
					    {
					        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].nowRotate.z += 360.0f;
					    }
					}
					else if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].animState == 2)
				    {
						// The sound plays once, on the single frame this state lasts. The spin
						// speed is set to exactly plus or minus 1, so states 3 and 7 can grow it
						// away from zero.
						AudioManager.SeOut(SeDataIndex.SE_BOSS_06_GHOST_SHIP_ATTACK);
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].animState = 3;
						if(mStageData.GetRandom(0,2) == 0)
						   mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].rotateMoveSpeed.z = -1.0f;
						else
						   mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].rotateMoveSpeed.z = 1.0f;
				    }
				    else if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].animState == 3)
				    {
				        // One more orbit frame before aiming, so the flight begins from the slot
				        // position computed here.
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].animState = 4;
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].nowPos.x = mBoss.mParts[(int)Boss06_Parts.boss06_cannon].transform.position.x + Boss.CosDeg(30.0f + 30.0f*i)*400.0f;
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].nowPos.y = mBoss.mParts[(int)Boss06_Parts.boss06_cannon].transform.position.y - 400.0f + Boss.SinDeg(30.0f + 30.0f*i)*400.0f;
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].workRotate.z++;
				        if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].workRotate.z >= 360.0f)
				        {
				            mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].workRotate.z -= 360.0f;
				        }
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].nowPos.y += Boss.SinDeg(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].workRotate.z)*1.0f;
						// Grows the spin speed's magnitude by 0.2 while keeping its sign, so 1
						// becomes 1.2 and -1 becomes -1.2. A speed of exactly zero would stay
						// zero, which state 2 rules out.
						if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].rotateMoveSpeed.z > 0.0f)
						   mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].rotateMoveSpeed.z += 0.2f;
						else if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].rotateMoveSpeed.z < 0.0f)
						   mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].rotateMoveSpeed.z -= 0.2f;
					    if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].nowRotate.z < 0.0f)
					    {
					        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].nowRotate.z += 360.0f;
					    }
					    if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].nowRotate.z >= 360.0f)
					    {
					        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].nowRotate.z -= 360.0f;
					    }
				    }
				    else if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].animState == 4)
				    {
						// A second attack sound marks the moment the part starts its flight.
						AudioManager.SeOut(SeDataIndex.SE_BOSS_06_GHOST_SHIP_ATTACK);
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].animState = 5;
				        
				        dx = mBoss.mParts[(int)Boss06_Parts.boss06_dark].transform.position.x - mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].nowPos.x;
				        dy = mBoss.mParts[(int)Boss06_Parts.boss06_dark].transform.position.y - mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].nowPos.y;
				        // Atan2 gives the direction from the part to the dark part in radians,
				        // converted here to degrees for CosDeg and SinDeg. For example, a dark
				        // part 300 units to the left at the same height gives 180 degrees.
				        rot = Mathf.Atan2(dy, dx);
				        rot = rot*180.0f/3.14159265f;
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].workRotate.z = rot;
				        // A speed of 50 on both axes, combined with the unit direction, moves the
				        // part 50 units straight toward the dark part each frame.
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].posMoveSpeed.x = mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].posMoveSpeed.y = 50.0f;
				    }
				    else if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].animState == 5)
				    {
				        // Homing flight: the direction is recomputed every frame from the dark
				        // part's current transform, so the part follows the dark part's bob.
				        if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].nowRotate.z < 0.0f)
				        {
				            mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].nowRotate.z += 360.0f;
				        }
				        if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].nowRotate.z >= 360.0f)
				        {
				            mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].nowRotate.z -= 360.0f;
				        }
				        
				        dx = mBoss.mParts[(int)Boss06_Parts.boss06_dark].transform.position.x - mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].nowPos.x;
				        dy = mBoss.mParts[(int)Boss06_Parts.boss06_dark].transform.position.y - mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].nowPos.y;
				        rot = Mathf.Atan2(dy, dx);
				        rot = rot*180.0f/3.14159265f;
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].workRotate.z = rot;
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].nowPos.x += Boss.CosDeg(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].workRotate.z)*mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].posMoveSpeed.x;
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].nowPos.y += Boss.SinDeg(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].workRotate.z)*mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].posMoveSpeed.y;
				        
				        dx = mBoss.mParts[(int)Boss06_Parts.boss06_dark].transform.position.x - mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].nowPos.x;
				        dy = mBoss.mParts[(int)Boss06_Parts.boss06_dark].transform.position.y - mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].nowPos.y;
				        // The arrival test uses the position after this frame's step. Each step is
				        // 50 units and the radius is 100, so a part starting 400 away (ignoring
				        // the dark part's own motion) needs 7 frames: 350, 300, 250, 200, 150, 100
				        // (not yet inside), then 50.
				        if(Mathf.Sqrt(dx*dx + dy*dy) < 100.0f)
				        {
				            mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].animState = 6;
				        }
				    }
				    else if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].animState == 6)
				    {
				        // Sets the hold countdown to 0, so state 7 lasts a single frame before the
				        // launch.
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].animState = 7;
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].parameters[3] = 0;
				    }
				    else if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].animState == 7)
				    {
				        // The part sits exactly on the dark part and spins at its growing speed.
				        // This is the only state where nowRotate.z advances by rotateMoveSpeed.
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].nowPos.x = mBoss.mParts[(int)Boss06_Parts.boss06_dark].transform.position.x;
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].nowPos.y = mBoss.mParts[(int)Boss06_Parts.boss06_dark].transform.position.y;
						if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].rotateMoveSpeed.z > 0.0f)
						   mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].rotateMoveSpeed.z += 0.2f;
						else if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].rotateMoveSpeed.z < 0.0f)
						   mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].rotateMoveSpeed.z -= 0.2f;
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].nowRotate.z += mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].rotateMoveSpeed.z;
					    if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].nowRotate.z < 0.0f)
					    {
					        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].nowRotate.z += 360.0f;
					    }
					    if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].nowRotate.z >= 360.0f)
					    {
					        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].nowRotate.z -= 360.0f;
					    }
				        
				        // Post-decrement: with the countdown at 0 the test passes on the first
				        // frame and leaves the countdown at -1. A countdown of n holds the part
				        // for n + 1 frames.
				        if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].parameters[3]-- <= 0)
				        {
				            mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].animState = 8;
				        }
				    }
				    else if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].animState == 8)
				    {
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].animState = 9;
				        // dx is the part's horizontal distance from the player. Forcing it to zero
				        // or below makes its share of the x speed point left, whichever side the
				        // player is on.
				        dx = mBoss.mParts[(int)Boss06_Parts.boss06_element_01+i].transform.position.x - mSeltabex.GetPosX();
				        if(dx > 0.0f)
				        {
				            dx *= -1.0f;
				        }
						if(mBoss.mAttackType == 1 || mBoss.mAttackType == 2)
						{
					        // Types 1 and 2: a part 500 units from the player gets an x speed of
					        // -500/100 - 1 = -6, a y speed of 20 and a random rotation from
					        // GetRandom(0, 360).
					        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].posMoveSpeed.x = dx/100-1.0f;
					        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].posMoveSpeed.y = 20.0f;
					        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].nowRotate.z = mStageData.GetRandom(0, 360);
					    }
						else if(mBoss.mAttackType == 3)
						{
							// Type 3 fans the five parts: the outer pair add 13 to dx/100, the
							// next pair add 6 and the middle part adds 1. With a part 500 units
							// from the player, the outer pair get 8, the next pair get 1 and the
							// middle part gets -4.
							if(i == 0 || i == 4)
							{
								mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].posMoveSpeed.x = dx/100+13.0f;
							}
							else if(i == 1 || i == 3)
							{
								mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].posMoveSpeed.x = dx/100+6.0f;
							}
							else if(i == 2)
							{
								mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].posMoveSpeed.x = dx/100+1.0f;
							}
					        // The y speed falls by 12 per index: 50, 38, 26, 14 and 2 for i = 0 to
					        // 4.
					        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].posMoveSpeed.y = 50.0f-i*12;
					        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].nowRotate.z = mStageData.GetRandom(0, 360);
					    }
				        
				        // Each launch restarts the dark part's pulse at state 2. When that pulse's
				        // shrink ends, it plays the cannon effect and lights the light ball.
				        mBoss.mParameters[(int)Boss06_Parts.boss06_dark].animState = 2;
				    }
				    else if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].animState == 9)
				    {
				        // Clearing marks the part as unspawned (-1) and unqueued (0) at zero
				        // scale, and hides it. The part stays in state 9, repeating this on every
				        // frame, until case 4, step 1, gives it a new state.
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].parameters[1] = -1;
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].parameters[2] = 0;
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].nowScale.x = 0.0f;
				        mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].nowScale.y = 0.0f;
						mBoss.mParts[(int)Boss06_Parts.boss06_element_01+i].SetActive(false);
				    }
			    }
			    
				// Type 3 only: once any part is holding in state 7 with its countdown at 1 or
				// less, every part's countdown is set to 0. Parts that reach state 7 later then
				// also leave it on their first frame there.
				if(mBoss.mAttackType == 3)
				{
			        for(int i=0; i<5; i++)
			        {
				        if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].animState == 7 &&
						   mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].parameters[3] <= 1)
				        {
				            for(int j=0; j<5; j++)
				            {
				                mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+j].parameters[3] = 0;
				            }
				            break;
				        }
			        }
				}
				
				// End of the attack. When no volleys are left, the loop looks for a part that is
				// still queued and breaks if it finds one, so the phase continues until every
				// launched part has been cleared. Reaching i == 5 means no part is queued.
				if(mBoss.mAttackNumCount <= 0)
				{
					for(int i=0; i<=5; i++)
					{
						if(i == 5)
						{
							mBoss.ResetAttackParam();
							mBoss.mAnimNo = 4;
							mBoss.mAnimState = 1;
							// Resets the cannon's flash angle to 0, which DrawUpdate draws with
							// cell 0 and a cosine of 1, the plain colour.
							mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].parameters[2] = 0;
							break;
						}
						
						if(mBoss.mParameters[(int)Boss06_Parts.boss06_element_01+i].parameters[2] == 1)
						{
							break;
						}
					}
				}
			}
			break;
		}	
	}
	
	/// <summary>
	/// Sets up effect slot 0 for effect number 0: marked active in parameters[0], attached to the
	/// cannon through parentNo, at zero offset with a scale of 10. Any other number does nothing.
	/// mEffectParameters must already hold an entry at index 0.
	/// </summary>
	public static void MakeEffectGHOST_SHIP(Boss mBoss, int no)
	{										
		switch(no)
		{
		case 0:
			mBoss.mEffectParameters[0].parameters[0] = 1;
			mBoss.mEffectParameters[0].parentNo = (int)Boss06_Parts.boss06_cannon;
			mBoss.mEffectParameters[0].animState = 1;
			mBoss.mEffectParameters[0].nowPos.x = 0.0f;
			mBoss.mEffectParameters[0].nowPos.y = 0.0f;
			mBoss.mEffectParameters[0].nowScale.x = 10.0f;
			mBoss.mEffectParameters[0].nowScale.y = 10.0f;
			mBoss.mEffectParameters[0].nowScale.z = 0.0f;
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Advances up to three independent flash cycles by one step. The cannon uses parameters[1] as
	/// its remaining flash count and [2] as its angle; the cannon base and dark part use [0] as the
	/// count and [1] as the angle. DrawUpdate turns each angle into colour through its cosine.
	/// </summary>
	public static void RedFlashingGHOST_SHIP(Boss mBoss)
	{										
	    // Each step adds 10 degrees, and an angle landing between 90 and 180 jumps ahead by 180,
	    // skipping the stretch where the cosine would be negative. From 0 the angle runs 10, 20 up
	    // to 80, then 90 becomes 270, then 280 up to 350, then 360 wraps to 0 and one flash is
	    // spent. Each flash therefore takes 18 calls.
	    if(mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].parameters[1] > 0)
	    {
	        mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].parameters[2] += 10;
	        if(mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].parameters[2] >= 90 && mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].parameters[2] <= 180)
	        {
	            mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].parameters[2] += 180;
	        }
	        if(mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].parameters[2] >= 360)
	        {
	            mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].parameters[2] -= 360;
	            mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].parameters[1]--;
	        }
	    }
	    // The same cycle for the cannon base, with its count in [0] and its angle in [1].
	    if(mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].parameters[0] > 0)
	    {
	        mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].parameters[1] += 10;
	        if(mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].parameters[1] >= 90 && mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].parameters[1] <= 180)
	        {
	            mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].parameters[1] += 180;
	        }
	        if(mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].parameters[1] >= 360)
	        {
	            mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].parameters[1] -= 360;
	            mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].parameters[0]--;
	        }
	    }
	    // The same cycle again for the dark part.
	    if(mBoss.mParameters[(int)Boss06_Parts.boss06_dark].parameters[0] > 0)
	    {
	        mBoss.mParameters[(int)Boss06_Parts.boss06_dark].parameters[1] += 10;
	        if(mBoss.mParameters[(int)Boss06_Parts.boss06_dark].parameters[1] >= 90 && mBoss.mParameters[(int)Boss06_Parts.boss06_dark].parameters[1] <= 180)
	        {
	            mBoss.mParameters[(int)Boss06_Parts.boss06_dark].parameters[1] += 180;
	        }
	        if(mBoss.mParameters[(int)Boss06_Parts.boss06_dark].parameters[1] >= 360)
	        {
	            mBoss.mParameters[(int)Boss06_Parts.boss06_dark].parameters[1] -= 360;
	            mBoss.mParameters[(int)Boss06_Parts.boss06_dark].parameters[0]--;
	        }
	    }
	}
	
	/// <summary>
	/// Turns the state left by the animation into transforms, sprite cells, colours and alpha for
	/// all eleven parts. It only reads the results of AnimationGHOST_SHIP and
	/// RedFlashingGHOST_SHIP, so it belongs after them in a frame. The animation reads back
	/// transforms written here, so it sees the positions from the most recent call.
	/// </summary>
	public static void DrawUpdate(Boss mBoss)
	{										
		// Only x and z of the cannon's base are refreshed. Its y keeps the value from SetUpParams,
		// and vertical motion comes from nowPos.y instead. An x change in mAllBasePosition moves
		// the cannon and, through parentNo, its children.
		mBoss.mBasePosition[(int)Boss06_Parts.boss06_cannon].x = mBoss.mAllBasePosition.x +	mBoss.mBaseDistance[(int)Boss06_Parts.boss06_cannon].x;
		mBoss.mBasePosition[(int)Boss06_Parts.boss06_cannon].z = mBoss.mAllBasePosition.z +	mBoss.mBaseDistance[(int)Boss06_Parts.boss06_cannon].z;
		
		// parameters[2] is also the flash angle, so cell 7 is chosen only when it is exactly 1.
		// Other values leave the cell as it was last set.
		if(mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].parameters[2] == 0)
		{
		    mBoss.mParts[(int)Boss06_Parts.boss06_cannon].GetComponent<PartsSprite>().SetParts(20, 0);
		}
		else if(mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].parameters[2] == 1)
		{
		    mBoss.mParts[(int)Boss06_Parts.boss06_cannon].GetComponent<PartsSprite>().SetParts(20, 7);
		}
		
		// Colour comes from the cosine of the flash angle in the two middle arguments, with the
		// first and last held at 1. Angle 0 gives (1, 1, 1, 1), angle 60 gives (1, 0.5, 0.5, 1)
		// and angle 270 gives (1, 0, 0, 1), so each flash tints toward the first channel and back.
		mBoss.mParts[(int)Boss06_Parts.boss06_cannon].GetComponent<PartsSprite>().SetColor(1.0f, Boss.CosDeg(mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].parameters[2]), Boss.CosDeg(mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].parameters[2]), 1.0f);
		mBoss.mParts[(int)Boss06_Parts.boss06_cannon_base].GetComponent<PartsSprite>().SetColor(1.0f, Boss.CosDeg(mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].parameters[1]), Boss.CosDeg(mBoss.mParameters[(int)Boss06_Parts.boss06_cannon_base].parameters[1]), 1.0f);
		mBoss.mParts[(int)Boss06_Parts.boss06_dark].GetComponent<PartsSprite>().SetColor(1.0f, Boss.CosDeg(mBoss.mParameters[(int)Boss06_Parts.boss06_dark].parameters[1]), Boss.CosDeg(mBoss.mParameters[(int)Boss06_Parts.boss06_dark].parameters[1]), 1.0f);
		
	    mBoss.ApplyDamageShake((int)Boss06_Parts.boss06_cannon);
		// Parts are placed in index order, and a child's base reads its parent's base from this
		// same array. A parent must therefore have a lower index or have been refreshed above: the
		// dark part (3) follows its parent, the cannon base (2), and the cannon (1) was refreshed
		// before the loop.
		for(int i=0; i<11; i++)
		{
            if (i == 0)
            {
                mBoss.mBasePosition[i] = mBoss.mParts[mBoss.mParameters[i].parentNo].transform.position;
            }

		    // The cannon is skipped because its base was already refreshed before the loop, with
		    // its y kept from SetUpParams.
		    if (i == 1)
		    {
		    }
		    else if(mBoss.mParameters[i].parentNo != -1)
			{
                // The parent's base plus this part's fixed offset. With the numbers from
                // SetUpParams, the dark part lands 255 below the cannon's base (-305 + 50).
                mBoss.mBasePosition[i].x = mBoss.mBasePosition[mBoss.mParameters[i].parentNo].x + mBoss.mBaseDistance[i].x;
				mBoss.mBasePosition[i].y = mBoss.mBasePosition[mBoss.mParameters[i].parentNo].y + mBoss.mBaseDistance[i].y;
				mBoss.mBasePosition[i].z = mBoss.mBasePosition[mBoss.mParameters[i].parentNo].z + mBoss.mBaseDistance[i].z;
			}
			else if(mBoss.mParameters[i].parentNo == -1)
			{
                // Unparented parts sit at the anchor plus their offset.
                mBoss.mBasePosition[i].x = mBoss.mAllBasePosition.x + mBoss.mBaseDistance[i].x;
				mBoss.mBasePosition[i].y = mBoss.mAllBasePosition.y + mBoss.mBaseDistance[i].y;
				mBoss.mBasePosition[i].z = mBoss.mAllBasePosition.z + mBoss.mBaseDistance[i].z;
			}
			
			// The ghost ship takes its base plus nowPos in x and y, but only the base's z, so its
			// depth never animates.
			if(i == (int)Boss06_Parts.boss06_ghost_ship)
			{
		        mBoss.mParts[i].transform.localScale = mBoss.mParameters[i].nowScale;
		        mBoss.mParts[i].transform.eulerAngles = mBoss.mParameters[i].nowRotate;
			    mBoss.mParts[i].transform.position = new Vector3(mBoss.mBasePosition[i].x + mBoss.mParameters[i].nowPos.x, mBoss.mBasePosition[i].y + mBoss.mParameters[i].nowPos.y, mBoss.mBasePosition[i].z);
			}
			else if(i == (int)Boss06_Parts.boss06_cannon)
			{
		        // The cannon's own parameters[0] is its alpha. The cannon base, the dark part and
		        // the orbiting parts read the same value, so the fade in case 2 reaches all of
		        // them at once.
		        mBoss.mParts[i].transform.localScale = mBoss.mParameters[i].nowScale;
		        mBoss.mParts[i].transform.eulerAngles = mBoss.mParameters[i].nowRotate;
			    mBoss.mParts[i].GetComponent<PartsSprite>().SetAlpha(mBoss.mParameters[i].parameters[0]);
			    mBoss.mParts[i].transform.position = new Vector3(mBoss.mBasePosition[i].x + mBoss.mParameters[i].nowPos.x, mBoss.mBasePosition[i].y + mBoss.mParameters[i].nowPos.y, mBoss.mBasePosition[i].z);
			}
			else if(i == (int)Boss06_Parts.boss06_light_ball)
			{
		        // The light ball ignores nowPos and sits exactly on its base, which, with zero x
		        // and y offsets, is the anchor itself at z -0.5 from it.
		        mBoss.mParts[i].transform.localScale = mBoss.mParameters[i].nowScale;
		        mBoss.mParts[i].transform.eulerAngles = mBoss.mParameters[i].nowRotate;
			    mBoss.mParts[i].GetComponent<PartsSprite>().SetAlpha(mBoss.mParameters[i].parameters[0]);
			    mBoss.mParts[i].transform.position = new Vector3(mBoss.mBasePosition[i].x, mBoss.mBasePosition[i].y, mBoss.mBasePosition[i].z);
			    // The light ball's visibility follows its alpha each frame: it is shown while
			    // parameters[0] is above 0 and hidden at 0.
			    mBoss.mParts[i].SetActive((mBoss.mParameters[i].parameters[0]>0)?true:false);
			}
			else if(i == (int)Boss06_Parts.boss06_element_01 ||
					i == (int)Boss06_Parts.boss06_element_02 ||
					i == (int)Boss06_Parts.boss06_ghost_ship_damage ||
					i == (int)Boss06_Parts.boss06_hitodama_01 ||
					i == (int)Boss06_Parts.boss06_hitodama_02)
			{
				// parameters[4] runs from 0 to 14, and integer division by 5 changes the cell
				// every five frames: 0 to 4 give cell 8, 5 to 9 give cell 9, and 10 to 14 give
				// cell 10.
				mBoss.mParts[i].GetComponent<PartsSprite>().SetParts(20, 8+mBoss.mParameters[i].parameters[4]/5);
				mBoss.mParts[i].transform.localScale = mBoss.mParameters[i].nowScale;
				mBoss.mParts[i].transform.eulerAngles = mBoss.mParameters[i].nowRotate;
				mBoss.mParts[i].GetComponent<PartsSprite>().SetAlpha(mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].parameters[0]);
				// These parts are placed at absolute world x and y from nowPos, ignoring their
				// base, at 0.1 less z than the dark part. The dark part's transform was set
				// earlier in this loop, so its z is current.
				mBoss.mParts[i].transform.position = new Vector3(mBoss.mParameters[i].nowPos.x, mBoss.mParameters[i].nowPos.y, mBoss.mParts[(int)Boss06_Parts.boss06_dark].transform.position.z - 0.1f);
			}		
			else if(i == (int)Boss06_Parts.boss06_hitodama_03)
			{
		        // hitodama_03 is drawn with its own alpha of 200 from parameters[2], and its
		        // transform is updated even while it stays inactive.
		        mBoss.mParts[i].transform.localScale = mBoss.mParameters[i].nowScale;
		        mBoss.mParts[i].GetComponent<PartsSprite>().SetAlpha(mBoss.mParameters[i].parameters[2]);
		        mBoss.mParts[i].transform.eulerAngles = mBoss.mParameters[i].nowRotate;
			    mBoss.mParts[i].transform.position = new Vector3(mBoss.mBasePosition[i].x + mBoss.mParameters[i].nowPos.x, mBoss.mBasePosition[i].y + mBoss.mParameters[i].nowPos.y, mBoss.mBasePosition[i].z);
			}		
			else
			{
		        // The remaining parts are the cannon base and the dark part: each is placed at its
		        // base plus nowPos and drawn with the cannon's alpha.
		        mBoss.mParts[i].transform.localScale = mBoss.mParameters[i].nowScale;
		        mBoss.mParts[i].transform.eulerAngles = mBoss.mParameters[i].nowRotate;
			    mBoss.mParts[i].GetComponent<PartsSprite>().SetAlpha(mBoss.mParameters[(int)Boss06_Parts.boss06_cannon].parameters[0]);
			    mBoss.mParts[i].transform.position = new Vector3(mBoss.mBasePosition[i].x + mBoss.mParameters[i].nowPos.x, mBoss.mBasePosition[i].y + mBoss.mParameters[i].nowPos.y, mBoss.mBasePosition[i].z);
			}		
		}
	}	
}
