/*
 * Builds and runs a boss made of seven sprite objects cloned from the stage's boss prefab, using
 * static methods that all work on one Boss instance. Init creates the sprites and must run before
 * SetUpParams. SetUpParams allocates the per-part arrays, sets base offsets, the parent chain and
 * starting transforms, then pushes them onto the sprites. AnimationSTRATEGIST and
 * RedFlashingSTRATEGIST change that per-part state on each call. DrawUpdate then resolves each
 * part's position through its parent and writes scale, angle, position and tint to the transforms.
 * ResetParam and ResetAttackTypeParam only set life and attack pacing fields.
 */
using UnityEngine;

/// <summary>
/// The class holds only constants and keeps no state of its own. Every value lives on the Boss
/// passed in, so that Boss must have been through Init and then SetUpParams before the per-call
/// methods run.
/// </summary>
public class Strategist
{
	/// <summary>
	/// Seven slots: indices 0 to 5 come from Boss08_Parts and index 6 is PARTS_CORD_SUB. mParts,
	/// mBaseDistance, mBasePosition and mParameters are sized from it, and loops in SetUpParams,
	/// AnimationSTRATEGIST and DrawUpdate run over every slot. Adding a part means raising this and
	/// adding its setup in each of those places.
	/// </summary>
	private const int PARTS_MAX=7;			//パーツ数
	/// <summary>
	/// Index of the extra cord sprite that has no enum entry. Its parentNo is -1, and DrawUpdate
	/// places it from its own nowPos x and y rather than from a parent. It must stay below
	/// PARTS_MAX and clear of every enum value.
	/// </summary>
	private const int PARTS_CORD_SUB=6;		//単体で中心に置くコード

	//--------------------------------------------------------------------------------

	///<summary>
	///引数2+nでリソースデータの登録を出来るようにしておく
	///</summary>
	//--------------------------------------------------------------------------------
	public static void Init(Boss mBoss,StageData mStageData)
	{
		// Allocating here replaces any previous arrays. SetUpParams calls GetComponent on every
		// slot of mParts, so all seven entries must be filled below before it runs.
		mBoss.mParts=new GameObject[PARTS_MAX];
		mBoss.mEffectParts=new GameObject[1];

		//このファイル名の指定でアトラスになっていても動くようにしている
		Texture2D	mTexture=Resources.Load("Boss/boss08") as Texture2D;


		// Exactly one effect sprite is made. It starts at zero scale, so it stays invisible until
		// something gives it a scale; MakeEffectSTRATEGIST prepares its parameters with a scale of
		// 10. Parenting it to the boss transform keeps it in the boss's hierarchy.
		for(int i=0;i<1;i++){
			mBoss.mEffectParts[i]=(GameObject)Object.Instantiate(mStageData.mBossPrefab,new Vector3(0.0f,0.0f,0.0f),Quaternion.identity);
			mBoss.mEffectParts[i].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
			mBoss.mEffectParts[i].GetComponent<PartsSprite>().SetParts(Vanquish.PARTS_NO.eff_hane,0,1,1,0,1,1);
			mBoss.mEffectParts[i].transform.localScale=new Vector2(0.0f,0.0f);
			mBoss.mEffectParts[i].transform.eulerAngles=new Vector3(0.0f,0.0f,0.0f);
			mBoss.mEffectParts[i].transform.position=new Vector3(0.0f,0.0f,0.0f);
			mBoss.mEffectParts[i].transform.parent=mBoss.transform;
		}

		// Each part below follows the same pattern: clone the prefab at the origin, pick the
		// anchor and sprite frame, set the scale, and give the renderer the loaded texture. Zero
		// scale keeps a part hidden until SetUpParams assigns its real size. SetUpParams later
		// sets anchor and frame again, and for the body it switches the SetParts call to
		// Vanquish.PARTS_NO.boss08_cord.
		mBoss.mParts[(int)Boss08_Parts.boss08_body]=(GameObject)Object.Instantiate(mStageData.mBossPrefab,new Vector3(0.0f,0.0f,0.0f),Quaternion.identity);
		mBoss.mParts[(int)Boss08_Parts.boss08_body].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
		mBoss.mParts[(int)Boss08_Parts.boss08_body].GetComponent<PartsSprite>().SetParts(Vanquish.PARTS_NO.boss08_body,0,0,1,1);
		mBoss.mParts[(int)Boss08_Parts.boss08_body].transform.localScale=new Vector2(0.0f,0.0f);
		mBoss.mParts[(int)Boss08_Parts.boss08_body].transform.eulerAngles=new Vector3(0.0f,0.0f,0.0f);
		mBoss.mParts[(int)Boss08_Parts.boss08_body].transform.position=new Vector3(0.0f,0.0f,0.0f);
		// Reading Renderer.material gives the renderer its own material instance. Each part
		// therefore gets its own copy carrying the same texture, and the prefab's shared material
		// is left unchanged.
		mBoss.mParts[(int)Boss08_Parts.boss08_body].GetComponent<Renderer>().material.mainTexture=mTexture;

		// The cord starts at scale 1 rather than 0, so it is the only part visible between Init
		// and SetUpParams; SetUpParams then sets it to 2 by 2.
		mBoss.mParts[(int)Boss08_Parts.boss08_cord]=(GameObject)Object.Instantiate(mStageData.mBossPrefab,new Vector3(0.0f,0.0f,0.0f),Quaternion.identity);
		mBoss.mParts[(int)Boss08_Parts.boss08_cord].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
		mBoss.mParts[(int)Boss08_Parts.boss08_cord].GetComponent<PartsSprite>().SetParts(Vanquish.PARTS_NO.boss08_cord,0);
		mBoss.mParts[(int)Boss08_Parts.boss08_cord].transform.localScale=new Vector2(1.0f,1.0f);
		mBoss.mParts[(int)Boss08_Parts.boss08_cord].transform.eulerAngles=new Vector3(0.0f,0.0f,0.0f);
		mBoss.mParts[(int)Boss08_Parts.boss08_cord].transform.position=new Vector3(0.0f,0.0f,0.0f);
		mBoss.mParts[(int)Boss08_Parts.boss08_cord].GetComponent<Renderer>().material.mainTexture=mTexture;

		// MIDDLE_RIGHT places the sprite so its right middle sits on the transform's origin. The
		// 45-degree start angle and the sway set in AnimationSTRATEGIST therefore turn the soldier
		// about that point rather than its centre.
		mBoss.mParts[(int)Boss08_Parts.boss08_soldier]=(GameObject)Object.Instantiate(mStageData.mBossPrefab,new Vector3(0.0f,0.0f,0.0f),Quaternion.identity);
		mBoss.mParts[(int)Boss08_Parts.boss08_soldier].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_RIGHT);
		mBoss.mParts[(int)Boss08_Parts.boss08_soldier].GetComponent<PartsSprite>().SetParts(Vanquish.PARTS_NO.boss08_cord,1);
		mBoss.mParts[(int)Boss08_Parts.boss08_soldier].transform.localScale=new Vector2(0.0f,0.0f);
		mBoss.mParts[(int)Boss08_Parts.boss08_soldier].transform.eulerAngles=new Vector3(0.0f,0.0f,0.0f);
		mBoss.mParts[(int)Boss08_Parts.boss08_soldier].transform.position=new Vector3(0.0f,0.0f,0.0f);
		mBoss.mParts[(int)Boss08_Parts.boss08_soldier].GetComponent<Renderer>().material.mainTexture=mTexture;
		
		// The three layered parts use frame 2 with UPPER_CENTER here, but SetUpParams resets all
		// three to MIDDLE_RIGHT. Their z values of -0.01, -0.02 and -0.03 match the nowPos.z
		// values set in SetUpParams, which keep the three sprites at separate depths.
		mBoss.mParts[(int)Boss08_Parts.boss08_body_damage_01]=(GameObject)Object.Instantiate(mStageData.mBossPrefab,new Vector3(0.0f,0.0f,0.0f),Quaternion.identity);
		mBoss.mParts[(int)Boss08_Parts.boss08_body_damage_01].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_CENTER);
		mBoss.mParts[(int)Boss08_Parts.boss08_body_damage_01].GetComponent<PartsSprite>().SetParts(Vanquish.PARTS_NO.boss08_cord,2);
		mBoss.mParts[(int)Boss08_Parts.boss08_body_damage_01].transform.localScale=new Vector2(0.0f,0.0f);
		mBoss.mParts[(int)Boss08_Parts.boss08_body_damage_01].transform.eulerAngles=new Vector3(0.0f,0.0f,0.0f);
		mBoss.mParts[(int)Boss08_Parts.boss08_body_damage_01].transform.position=new Vector3(0.0f, 0.0f, -0.01f);
		mBoss.mParts[(int)Boss08_Parts.boss08_body_damage_01].GetComponent<Renderer>().material.mainTexture=mTexture;

		mBoss.mParts[(int)Boss08_Parts.boss08_seltabex_attack_01]=(GameObject)Object.Instantiate(mStageData.mBossPrefab,new Vector3(0.0f,0.0f,0.0f),Quaternion.identity);
		mBoss.mParts[(int)Boss08_Parts.boss08_seltabex_attack_01].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_CENTER);
		mBoss.mParts[(int)Boss08_Parts.boss08_seltabex_attack_01].GetComponent<PartsSprite>().SetParts(Vanquish.PARTS_NO.boss08_cord,2);
		mBoss.mParts[(int)Boss08_Parts.boss08_seltabex_attack_01].transform.localScale=new Vector2(0.0f,0.0f);
		mBoss.mParts[(int)Boss08_Parts.boss08_seltabex_attack_01].transform.eulerAngles=new Vector3(0.0f,0.0f,0.0f);
		mBoss.mParts[(int)Boss08_Parts.boss08_seltabex_attack_01].transform.position=new Vector3(0.0f, 0.0f, -0.02f);
		mBoss.mParts[(int)Boss08_Parts.boss08_seltabex_attack_01].GetComponent<Renderer>().material.mainTexture=mTexture;
		
		mBoss.mParts[(int)Boss08_Parts.boss08_body_damage_02]=(GameObject)Object.Instantiate(mStageData.mBossPrefab,new Vector3(0.0f,0.0f,0.0f),Quaternion.identity);
		mBoss.mParts[(int)Boss08_Parts.boss08_body_damage_02].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_CENTER);
		mBoss.mParts[(int)Boss08_Parts.boss08_body_damage_02].GetComponent<PartsSprite>().SetParts(Vanquish.PARTS_NO.boss08_cord,2);
		mBoss.mParts[(int)Boss08_Parts.boss08_body_damage_02].transform.localScale=new Vector2(0.0f,0.0f);
		mBoss.mParts[(int)Boss08_Parts.boss08_body_damage_02].transform.eulerAngles=new Vector3(0.0f,0.0f,0.0f);
		mBoss.mParts[(int)Boss08_Parts.boss08_body_damage_02].transform.position=new Vector3(0.0f, 0.0f, -0.03f);
		mBoss.mParts[(int)Boss08_Parts.boss08_body_damage_02].GetComponent<Renderer>().material.mainTexture=mTexture;
		
		// Slot 6 uses frame 4 anchored at BOTTOM_CENTER. It is addressed through the constant
		// because Boss08_Parts has no member for it.
		mBoss.mParts[PARTS_CORD_SUB]=(GameObject)Object.Instantiate(mStageData.mBossPrefab,new Vector3(0.0f,0.0f,0.0f),Quaternion.identity);
		mBoss.mParts[PARTS_CORD_SUB].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER);
		mBoss.mParts[PARTS_CORD_SUB].GetComponent<PartsSprite>().SetParts(Vanquish.PARTS_NO.boss08_cord,4);
		mBoss.mParts[PARTS_CORD_SUB].transform.localScale=new Vector2(0.0f,0.0f);
		mBoss.mParts[PARTS_CORD_SUB].transform.eulerAngles=new Vector3(0.0f,0.0f,0.0f);
		mBoss.mParts[PARTS_CORD_SUB].transform.position=new Vector3(0.0f,0.0f,0.0f);
		mBoss.mParts[PARTS_CORD_SUB].GetComponent<Renderer>().material.mainTexture=mTexture;

		// Parenting happens only after all seven parts exist. The transform.parent setter keeps
		// world position, and every part is still at the origin. DrawUpdate writes world position
		// and eulerAngles but local scale, so the boss transform's own scale still multiplies
		// every part's size.
		mBoss.mParts[(int)Boss08_Parts.boss08_body].transform.parent=mBoss.transform;
		mBoss.mParts[(int)Boss08_Parts.boss08_cord].transform.parent=mBoss.transform;
		mBoss.mParts[(int)Boss08_Parts.boss08_soldier].transform.parent=mBoss.transform;
		mBoss.mParts[(int)Boss08_Parts.boss08_body_damage_01].transform.parent=mBoss.transform;
		mBoss.mParts[(int)Boss08_Parts.boss08_seltabex_attack_01].transform.parent=mBoss.transform;
		mBoss.mParts[(int)Boss08_Parts.boss08_body_damage_02].transform.parent=mBoss.transform;
		mBoss.mParts[PARTS_CORD_SUB].transform.parent=mBoss.transform;
	}

	//--------------------------------------------------------------------------------

	///<summary>
	///ボス戦初期化
	///</summary>
	//--------------------------------------------------------------------------------
	public static void ResetParam(Boss mBoss)
	{
		// The starting life comes from entry 7 of BossSpeed.StartLife. ResetAttackTypeParam reacts
		// only when mLife is exactly 3, 2 or 1. For any other life it leaves mAttackType as set
		// here.
		mBoss.mLife=BossSpeed.StartLife[7];	//残りの命

		// These defaults differ from what ResetAttackTypeParam assigns for type 1, which is 5
		// attacks every 18. The 3-attack, 30-interval pacing therefore holds only until that
		// method first runs. Both counters start at zero, with no attack in progress.
		mBoss.mAttackType=1;				//攻撃種類
		mBoss.mNowAttackFlag=false;			//攻撃中か判断
		mBoss.mAttackNum=3;					//一度の攻撃で行う回数
		mBoss.mAttackNumCount=0;			//攻撃回数のカウント
		mBoss.mAttackInterval=30;			//攻撃の間隔
		mBoss.mAttackIntervalCount=0;		//攻撃間隔のカウント
	}

	//--------------------------------------------------------------------------------

	///<summary>
	///残り体力によってパターン変化
	///</summary>
	//--------------------------------------------------------------------------------
	public static void ResetAttackTypeParam(Boss mBoss,StageData mStageData)
	{
		//多少ランダム性を持たせる
		if(mBoss.mLife==3){
			// Life 3 picks a type by adding 1 to GetRandom(0,2), so the type starts at 1 and its
			// upper end depends on GetRandom's bounds. Life 2 and life 1 fix types 3 and 4. Any
			// other life keeps the current mAttackType, and the block below still reapplies that
			// type's counts.
			mBoss.mAttackType=mStageData.GetRandom(0,2)+1;
		}else if(mBoss.mLife==2){
			mBoss.mAttackType=3;
		}else if(mBoss.mLife==1){
			mBoss.mAttackType=4;
		}

		//攻撃種類によって攻撃回数を変える
		if(mBoss.mAttackType==1){
			mBoss.mAttackNum=5;				//一度の攻撃で行う回数
			mBoss.mAttackInterval=18;		//攻撃の間隔
		}else if(mBoss.mAttackType==2){
			mBoss.mAttackNum=1;				//一度の攻撃で行う回数
			mBoss.mAttackInterval=30;		//攻撃の間隔
		}else if(mBoss.mAttackType==3){
			mBoss.mAttackNum=2;				//一度の攻撃で行う回数
			mBoss.mAttackInterval=30;		//攻撃の間隔
		}else if(mBoss.mAttackType==4){
			mBoss.mAttackNum=3;				//一度の攻撃で行う回数
			mBoss.mAttackInterval=30;		//攻撃の間隔
		}
	}

	//--------------------------------------------------------------------------------

	///<summary>
	///ボスのパラメータを設定
	///カメラ座標を引数にもらって、それを基本座標に設定
	///</summary>
	//--------------------------------------------------------------------------------
	public static void SetUpParams(Boss mBoss,float cameraX,float cameraY)
	{
		// The arrays are allocated only on the first call and reused afterwards. Each element is
		// still replaced with a fresh value, so calling SetUpParams again discards all positions
		// and per-part state built up by earlier animation. The indices below go up to 6, so the
		// arrays need at least PARTS_MAX entries.
		if(mBoss.mBaseDistance==null)mBoss.mBaseDistance=new Vector3[PARTS_MAX];
		int max=mBoss.mBaseDistance.Length;
		for(int i=0;i<max;i++){
			mBoss.mBaseDistance[i]=new Vector3();
		}

		if(mBoss.mBasePosition==null)mBoss.mBasePosition=new Vector3[PARTS_MAX];
		max=mBoss.mBasePosition.Length;
		for(int i=0;i<max;i++){
			mBoss.mBasePosition[i]=new Vector3();
		}

		if(mBoss.mParameters==null)mBoss.mParameters=new BossParts[PARTS_MAX];
		max=mBoss.mParameters.Length;
		for(int i=0;i<max;i++){
			mBoss.mParameters[i]=new BossParts();
		}

		// The boss anchor sits at a fixed positive x and y offset from the camera coordinates
		// passed in, with different offsets for portrait and landscape.
		if (AppManager.IsPortrait() == true) {
			mBoss.mAllBasePositionDistance=new Vector3(300.0f,550.0f,0.0f);
		} else {
			mBoss.mAllBasePositionDistance=new Vector3(500.0f,500.0f,0.0f);
		}
		
		// Example: landscape with the camera at (1000, 200) gives mAllBasePosition (1500, 700, 0).
		// DrawUpdate reads this anchor on each call to rebuild the cord's base.
		mBoss.mAllBasePosition.x=cameraX+mBoss.mAllBasePositionDistance.x;
		mBoss.mAllBasePosition.y=cameraY+mBoss.mAllBasePositionDistance.y;
		mBoss.mAllBasePosition.z=0.0f;

		//★各座標は中心からどれだけ離れているか！順番に注意
		//body
		mBoss.mBaseDistance[(int)Boss08_Parts.boss08_body].x=0;
		mBoss.mBaseDistance[(int)Boss08_Parts.boss08_body].y=0;
		mBoss.mBaseDistance[(int)Boss08_Parts.boss08_body].z=0.1f;

		//cord 胴体が中心の場所なので
		mBoss.mBaseDistance[(int)Boss08_Parts.boss08_cord].x=600.0f;
		// The cord's (600, 800) offset from the anchor is its starting spot. Its y of 800 is also
		// the clearance the hover code in AnimationSTRATEGIST keeps above the height it queries.
		// The z of 0.1 is added in DrawUpdate but not in the base position computed below.
		mBoss.mBaseDistance[(int)Boss08_Parts.boss08_cord].y=800.0f;
		mBoss.mBaseDistance[(int)Boss08_Parts.boss08_cord].z=0.1f;

		//solder 矢のアンカーを中心にしたいのでCord 矢の中心に変えて座標
		mBoss.mBaseDistance[(int)Boss08_Parts.boss08_soldier].x=0;
		mBoss.mBaseDistance[(int)Boss08_Parts.boss08_soldier].y=0;
		mBoss.mBaseDistance[(int)Boss08_Parts.boss08_soldier].z=0;

		//body_damage_01
		mBoss.mBaseDistance[(int)Boss08_Parts.boss08_body_damage_01].x=750;
		// Part 3's 750 is added into its starting base below, but DrawUpdate does not add it.
		// AnimationSTRATEGIST uses it as the radius of part 3's swing around the soldier. The 80
		// values of parts 4 and 5 serve the same way as their swing radii.
		mBoss.mBaseDistance[(int)Boss08_Parts.boss08_body_damage_01].y=750;
		mBoss.mBaseDistance[(int)Boss08_Parts.boss08_body_damage_01].z=0;

		//seltabex_attack
		mBoss.mBaseDistance[(int)Boss08_Parts.boss08_seltabex_attack_01].x=80;
		mBoss.mBaseDistance[(int)Boss08_Parts.boss08_seltabex_attack_01].y=80;
		mBoss.mBaseDistance[(int)Boss08_Parts.boss08_seltabex_attack_01].z=0;

		//body_damage_02
		mBoss.mBaseDistance[(int)Boss08_Parts.boss08_body_damage_02].x=80;
		mBoss.mBaseDistance[(int)Boss08_Parts.boss08_body_damage_02].y=80;
		mBoss.mBaseDistance[(int)Boss08_Parts.boss08_body_damage_02].z=0;

		//cord 単体も中心にする時
		mBoss.mBaseDistance[PARTS_CORD_SUB].x=0;
		mBoss.mBaseDistance[PARTS_CORD_SUB].y=0;
		mBoss.mBaseDistance[PARTS_CORD_SUB].z=0;


		//(計算がめんどいのでコードで基本座標確定)
		//cord
		mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].x=mBoss.mAllBasePosition.x+mBoss.mBaseDistance[(int)Boss08_Parts.boss08_cord].x;
		mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].y=mBoss.mAllBasePosition.y+mBoss.mBaseDistance[(int)Boss08_Parts.boss08_cord].y;
		mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].z=mBoss.mAllBasePosition.z;
		
		//detail
		mBoss.mBasePosition[(int)Boss08_Parts.boss08_body].x=mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].x+mBoss.mBaseDistance[(int)Boss08_Parts.boss08_body].x;
		mBoss.mBasePosition[(int)Boss08_Parts.boss08_body].y=mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].y+mBoss.mBaseDistance[(int)Boss08_Parts.boss08_body].y;
		mBoss.mBasePosition[(int)Boss08_Parts.boss08_body].z=mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].z+mBoss.mBaseDistance[(int)Boss08_Parts.boss08_body].z;

		//soldier
		mBoss.mBasePosition[(int)Boss08_Parts.boss08_soldier].x=mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].x+mBoss.mBaseDistance[(int)Boss08_Parts.boss08_soldier].x;
		mBoss.mBasePosition[(int)Boss08_Parts.boss08_soldier].y=mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].y+mBoss.mBaseDistance[(int)Boss08_Parts.boss08_soldier].y;
		mBoss.mBasePosition[(int)Boss08_Parts.boss08_soldier].z=mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].z+mBoss.mBaseDistance[(int)Boss08_Parts.boss08_soldier].z;

		//body_damage_01
		mBoss.mBasePosition[(int)Boss08_Parts.boss08_body_damage_01].x=mBoss.mBasePosition[(int)Boss08_Parts.boss08_soldier].x+mBoss.mBaseDistance[(int)Boss08_Parts.boss08_body_damage_01].x;
		mBoss.mBasePosition[(int)Boss08_Parts.boss08_body_damage_01].y=mBoss.mBasePosition[(int)Boss08_Parts.boss08_soldier].y+mBoss.mBaseDistance[(int)Boss08_Parts.boss08_body_damage_01].y;
		mBoss.mBasePosition[(int)Boss08_Parts.boss08_body_damage_01].z=mBoss.mBasePosition[(int)Boss08_Parts.boss08_soldier].z+mBoss.mBaseDistance[(int)Boss08_Parts.boss08_body_damage_01].z;

		//seltabex_attack
		mBoss.mBasePosition[(int)Boss08_Parts.boss08_seltabex_attack_01].x=mBoss.mBasePosition[(int)Boss08_Parts.boss08_body_damage_01].x+mBoss.mBaseDistance[(int)Boss08_Parts.boss08_seltabex_attack_01].x;
		mBoss.mBasePosition[(int)Boss08_Parts.boss08_seltabex_attack_01].y=mBoss.mBasePosition[(int)Boss08_Parts.boss08_body_damage_01].y+mBoss.mBaseDistance[(int)Boss08_Parts.boss08_seltabex_attack_01].y;
		mBoss.mBasePosition[(int)Boss08_Parts.boss08_seltabex_attack_01].z=mBoss.mBasePosition[(int)Boss08_Parts.boss08_body_damage_01].z+mBoss.mBaseDistance[(int)Boss08_Parts.boss08_seltabex_attack_01].z;

		//body_damage_02
		mBoss.mBasePosition[(int)Boss08_Parts.boss08_body_damage_02].x=mBoss.mBasePosition[(int)Boss08_Parts.boss08_seltabex_attack_01].x+mBoss.mBaseDistance[(int)Boss08_Parts.boss08_body_damage_02].x;
		mBoss.mBasePosition[(int)Boss08_Parts.boss08_body_damage_02].y=mBoss.mBasePosition[(int)Boss08_Parts.boss08_seltabex_attack_01].y+mBoss.mBaseDistance[(int)Boss08_Parts.boss08_body_damage_02].y;
		mBoss.mBasePosition[(int)Boss08_Parts.boss08_body_damage_02].z=mBoss.mBasePosition[(int)Boss08_Parts.boss08_seltabex_attack_01].z+mBoss.mBaseDistance[(int)Boss08_Parts.boss08_body_damage_02].z;

		//detail
		mBoss.mBasePosition[PARTS_CORD_SUB].x=mBoss.mAllBasePosition.x+mBoss.mBaseDistance[PARTS_CORD_SUB].x;
		mBoss.mBasePosition[PARTS_CORD_SUB].y=mBoss.mAllBasePosition.y+mBoss.mBaseDistance[PARTS_CORD_SUB].y;
		mBoss.mBasePosition[PARTS_CORD_SUB].z=mBoss.mAllBasePosition.z+mBoss.mBaseDistance[PARTS_CORD_SUB].z;

		//--------親子関係--------

		mBoss.mParameters[(int)Boss08_Parts.boss08_body].parentNo           =(int)Boss08_Parts.boss08_cord;
		mBoss.mParameters[(int)Boss08_Parts.boss08_cord].parentNo           =-1;
		mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].parentNo        =(int)Boss08_Parts.boss08_cord;
		mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].parentNo   =(int)Boss08_Parts.boss08_soldier;
		mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].parentNo=(int)Boss08_Parts.boss08_body_damage_01;
		mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].parentNo   =(int)Boss08_Parts.boss08_seltabex_attack_01;
		mBoss.mParameters[PARTS_CORD_SUB].parentNo                     =-1;

		//--------現在の座標--------

		//body
		mBoss.mParameters[(int)Boss08_Parts.boss08_body].nowPos.x = 0; 
		mBoss.mParameters[(int)Boss08_Parts.boss08_body].nowPos.y = 0; 
		mBoss.mParameters[(int)Boss08_Parts.boss08_body].nowPos.z = 0.000f; 
		//スケールを親に連動させるので
		mBoss.mParameters[(int)Boss08_Parts.boss08_body].nowScale = new Vector2(  2 ,  2 );
		mBoss.mParameters[(int)Boss08_Parts.boss08_body].nowRotate= new Vector3(  0 ,  0 ,  0 );

		//cord
		mBoss.mParameters[(int)Boss08_Parts.boss08_cord].nowPos.x = 0; 
		mBoss.mParameters[(int)Boss08_Parts.boss08_cord].nowPos.y = 0; 
		mBoss.mParameters[(int)Boss08_Parts.boss08_cord].nowPos.z = 0.000f; 
		mBoss.mParameters[(int)Boss08_Parts.boss08_cord].nowScale = new Vector2(  2 ,  2 );
		mBoss.mParameters[(int)Boss08_Parts.boss08_cord].nowRotate= new Vector3(  0 ,  0 ,  0 );

		//soldier
		mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowPos.x = 0; 
		mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowPos.y = 0; 
		mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowPos.z = 0.000f; 
		// The soldier starts at 6 by 4 and 45 degrees, the same centre its state-3 sway in
		// AnimationSTRATEGIST oscillates around, at 45 plus or minus 2.5.
		mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowScale = new Vector2(  6 ,  4 );
		mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowRotate= new Vector3(  0 ,  0 ,  45 );

		//body_damage_01
		mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].nowPos.x = 0; 
		mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].nowPos.y = 0; 
		// DrawUpdate adds nowPos.z for parts 3 to 5 while they follow the chain, which keeps the
		// three at separate depths. The animation writes only nowPos x and y, so these z values
		// stay as set here.
		mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].nowPos.z = -0.010f; 
		mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].nowScale = new Vector2(  2 ,  2 );
		mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].nowRotate= new Vector3(  0 ,  0 ,  0 );

		//seltabex_attack_01
		mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].nowPos.x = 0; 
		mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].nowPos.y = 0; 
		mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].nowPos.z = -0.020f; 
		mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].nowScale = new Vector2(  2 ,  2 );
		mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].nowRotate= new Vector3(  0 ,  0 ,  0 );

		//body_damage_02
		mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].nowPos.x = 0; 
		mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].nowPos.y = 0; 
		mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].nowPos.z = -0.030f; 
		mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].nowScale = new Vector2(  2 ,  2 );
		mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].nowRotate= new Vector3(  0 ,  0 ,  0 );

		//cord 単体
		mBoss.mParameters[PARTS_CORD_SUB].nowPos.x = 0; 
		mBoss.mParameters[PARTS_CORD_SUB].nowPos.y = 0; 
		mBoss.mParameters[PARTS_CORD_SUB].nowPos.z = 0.000f; 
		// Slot 6 is 4 by 2. DrawUpdate uses its nowPos x and y as an absolute position, so this
		// zero start puts it at world x 0, y 0 until nowPos is changed.
		mBoss.mParameters[PARTS_CORD_SUB].nowScale = new Vector2(  4 ,  2 );
		mBoss.mParameters[PARTS_CORD_SUB].nowRotate= new Vector3(  0 ,  0 ,  0 );

		//--------移動ワーク--------
		for(int i=0;i<PARTS_MAX;i++){
			//最初から指定したい時
			mBoss.mParameters[i].workPos   = new Vector3(  0,  0 ,  0 );
			// Targets start equal to the current values and all speeds start at zero, so the
			// target-driven steps have nothing to do until an animation state assigns new ones.
			// workScale of (1, 1) is the only non-zero work value.
			mBoss.mParameters[i].workScale = new Vector2(  1 ,  1 );
			mBoss.mParameters[i].workRotate= new Vector3(  0 ,  0 ,  0 );
			
			mBoss.mParameters[i].targetPos.x    = mBoss.mParameters[i].nowPos.x; 
			mBoss.mParameters[i].targetPos.y    = mBoss.mParameters[i].nowPos.y; 
			mBoss.mParameters[i].targetPos.z    = mBoss.mParameters[i].nowPos.z; 
			mBoss.mParameters[i].targetScale    = mBoss.mParameters[i].nowScale;
			mBoss.mParameters[i].targetRotate   = mBoss.mParameters[i].nowRotate;

			mBoss.mParameters[i].posMoveSpeed.x   = 0.0f;
			mBoss.mParameters[i].posMoveSpeed.y   = 0.0f;
			mBoss.mParameters[i].posMoveSpeed.z   = 0.0f;
			mBoss.mParameters[i].scaleMoveSpeed = new Vector2(  0 ,  0 );
			mBoss.mParameters[i].rotateMoveSpeed= new Vector3(  0 ,  0 ,  0 );
			
			// The loop clears six slots of parameters, so each BossParts needs a parameters array
			// of at least six. Here the slots mean: for the cord, [0] flash cycles left, [1] flash
			// angle, [2] sprite mode and [3] a frame counter. Parts 2 to 5 use [1] for flash
			// cycles and [2] for the flash angle. Parts 3 to 5 use [0] to choose chain or absolute
			// placement. For the soldier, [0] adds [0]/10 degrees to one sway in animation 4.
			for(int j=0;j<6;j++){
				mBoss.mParameters[i].parameters[j]=0;
			}
		}
		// These are the counters RedFlashingSTRATEGIST and DrawUpdate read. With them at zero, no
		// part is flashing or tinted right after setup.
		mBoss.mParameters[(int)Boss08_Parts.boss08_cord].parameters[0]=0;
		mBoss.mParameters[(int)Boss08_Parts.boss08_cord].parameters[1]=0;
		mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].parameters[1]=0;
		mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].parameters[2]=0;
		mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].parameters[1]=0;
		mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].parameters[2]=0;
		mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].parameters[1]=0;
		mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].parameters[2]=0;
		mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].parameters[1]=0;
		mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].parameters[2]=0;

		//--------描画--------
		
		mBoss.mParts[(int)Boss08_Parts.boss08_body].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER); //先に変なところからのパーツセットをしておかないと描画がおかしいことになる
		// The body is switched to the boss08_cord entry, keeping the extra arguments Init used
		// with boss08_body. Its eulerAngles are set to zero rather than to nowRotate.
		mBoss.mParts[(int)Boss08_Parts.boss08_body].GetComponent<PartsSprite>().SetParts(Vanquish.PARTS_NO.boss08_cord,0,0,1,1);
		// Assigning a Vector2 to localScale converts it to a Vector3 with z 0. Position here gets
		// nowPos, which is still a near-zero offset; real placement waits for DrawUpdate.
		mBoss.mParts[(int)Boss08_Parts.boss08_body].transform.localScale=mBoss.mParameters[(int)Boss08_Parts.boss08_body].nowScale;
		mBoss.mParts[(int)Boss08_Parts.boss08_body].transform.eulerAngles=new Vector3(0.0f,0.0f,0.0f);
		mBoss.mParts[(int)Boss08_Parts.boss08_body].transform.position=mBoss.mParameters[(int)Boss08_Parts.boss08_body].nowPos;

		mBoss.mParts[(int)Boss08_Parts.boss08_cord].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
		mBoss.mParts[(int)Boss08_Parts.boss08_cord].GetComponent<PartsSprite>().SetParts(Vanquish.PARTS_NO.boss08_cord,0);
		mBoss.mParts[(int)Boss08_Parts.boss08_cord].transform.localScale=mBoss.mParameters[(int)Boss08_Parts.boss08_cord].nowScale;
		mBoss.mParts[(int)Boss08_Parts.boss08_cord].transform.eulerAngles=mBoss.mParameters[(int)Boss08_Parts.boss08_cord].nowRotate;
		mBoss.mParts[(int)Boss08_Parts.boss08_cord].transform.position=mBoss.mParameters[(int)Boss08_Parts.boss08_cord].nowPos;

		mBoss.mParts[(int)Boss08_Parts.boss08_soldier].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_RIGHT);
		mBoss.mParts[(int)Boss08_Parts.boss08_soldier].GetComponent<PartsSprite>().SetParts(Vanquish.PARTS_NO.boss08_cord,1);
		mBoss.mParts[(int)Boss08_Parts.boss08_soldier].transform.localScale=mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowScale;
		mBoss.mParts[(int)Boss08_Parts.boss08_soldier].transform.eulerAngles=mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowRotate;
		mBoss.mParts[(int)Boss08_Parts.boss08_soldier].transform.position=mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowPos;

		// Parts 3 to 5 switch here from Init's UPPER_CENTER to MIDDLE_RIGHT, so their
		// plus-or-minus 5 degree wobble turns about their right middle point.
		mBoss.mParts[(int)Boss08_Parts.boss08_body_damage_01].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_RIGHT);
		mBoss.mParts[(int)Boss08_Parts.boss08_body_damage_01].GetComponent<PartsSprite>().SetParts(Vanquish.PARTS_NO.boss08_cord,2);
		mBoss.mParts[(int)Boss08_Parts.boss08_body_damage_01].transform.localScale=mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].nowScale;
		mBoss.mParts[(int)Boss08_Parts.boss08_body_damage_01].transform.eulerAngles=mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].nowRotate;
		mBoss.mParts[(int)Boss08_Parts.boss08_body_damage_01].transform.position=mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].nowPos;

		mBoss.mParts[(int)Boss08_Parts.boss08_seltabex_attack_01].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_RIGHT);
		mBoss.mParts[(int)Boss08_Parts.boss08_seltabex_attack_01].GetComponent<PartsSprite>().SetParts(Vanquish.PARTS_NO.boss08_cord,2);
		mBoss.mParts[(int)Boss08_Parts.boss08_seltabex_attack_01].transform.localScale=mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].nowScale;
		mBoss.mParts[(int)Boss08_Parts.boss08_seltabex_attack_01].transform.eulerAngles=mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].nowRotate;
		mBoss.mParts[(int)Boss08_Parts.boss08_seltabex_attack_01].transform.position=mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].nowPos;

		mBoss.mParts[(int)Boss08_Parts.boss08_body_damage_02].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_RIGHT);
		mBoss.mParts[(int)Boss08_Parts.boss08_body_damage_02].GetComponent<PartsSprite>().SetParts(Vanquish.PARTS_NO.boss08_cord,2);
		mBoss.mParts[(int)Boss08_Parts.boss08_body_damage_02].transform.localScale=mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].nowScale;
		mBoss.mParts[(int)Boss08_Parts.boss08_body_damage_02].transform.eulerAngles=mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].nowRotate;
		mBoss.mParts[(int)Boss08_Parts.boss08_body_damage_02].transform.position=mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].nowPos;

		// Slot 6 keeps the BOTTOM_CENTER anchor and frame 4 it had in Init.
		mBoss.mParts[PARTS_CORD_SUB].GetComponent<PartsSprite>().SetAnchor(SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER);
		mBoss.mParts[PARTS_CORD_SUB].GetComponent<PartsSprite>().SetParts(Vanquish.PARTS_NO.boss08_cord,4);
		mBoss.mParts[PARTS_CORD_SUB].transform.localScale=mBoss.mParameters[PARTS_CORD_SUB].nowScale;
		mBoss.mParts[PARTS_CORD_SUB].transform.eulerAngles=mBoss.mParameters[PARTS_CORD_SUB].nowRotate;
		mBoss.mParts[PARTS_CORD_SUB].transform.position=mBoss.mParameters[PARTS_CORD_SUB].nowPos;

		//--------アニメフラグ--------
		
		mBoss.mParameters[(int)Boss08_Parts.boss08_body].animState=1;
		mBoss.mParameters[(int)Boss08_Parts.boss08_cord].animState=1;
		mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].animState=1;
		mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].animState=1;
		mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].animState=1;
		mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].animState=1;
		mBoss.mParameters[PARTS_CORD_SUB].animState=1;
	}

	///------------------------------------------------------------

	///<summary>
	///ダメージ時に赤く点滅させる
	///</summary>
	///------------------------------------------------------------
	public static void RedFlashingSTRATEGIST(Boss mBoss)
	{
		// Each call advances the flash angle by 10 and jumps from the 90-to-180 band to 270. With
		// DrawUpdate's cosine tint, green and blue therefore fade from 1 to 0 and back without
		// going negative. Trace from 0: 10 up to 80, then 90 becomes 270, then 280 up to 350, then
		// 360 wraps to 0 and uses up one cycle, for 18 calls per cycle. With [0] at 2 the cord
		// flashes twice and stops at angle 0, which is untinted.
		if(mBoss.mParameters[(int)Boss08_Parts.boss08_cord].parameters[0]>0){
		    mBoss.mParameters[(int)Boss08_Parts.boss08_cord].parameters[1]+=10;
			if(mBoss.mParameters[(int)Boss08_Parts.boss08_cord].parameters[1]>=90 && mBoss.mParameters[(int)Boss08_Parts.boss08_cord].parameters[1]<=180){
				mBoss.mParameters[(int)Boss08_Parts.boss08_cord].parameters[1]+=180;
			}
			if(mBoss.mParameters[(int)Boss08_Parts.boss08_cord].parameters[1]>=360){
				mBoss.mParameters[(int)Boss08_Parts.boss08_cord].parameters[1]-=360;
				mBoss.mParameters[(int)Boss08_Parts.boss08_cord].parameters[0]--;
			}
		}
		// Parts 4, 3, 2 and 5 repeat the same stepping with [1] as the cycle count and [2] as the
		// angle, one slot later than the cord. On parts 3 to 5, [0] already holds the placement
		// mode that DrawUpdate and MakeEffectSTRATEGIST read.
		if(mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].parameters[1]>0){
		    mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].parameters[2]+=10;
			if(mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].parameters[2]>=90 && mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].parameters[2]<=180){
				mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].parameters[2]+=180;
			}
			if(mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].parameters[2]>=360){
				mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].parameters[2]-=360;
				mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].parameters[1]--;
			}
		}
		if(mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].parameters[1]>0){
		    mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].parameters[2]+=10;
			if(mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].parameters[2]>=90 && mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].parameters[2]<=180){
				mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].parameters[2]+=180;
			}
			if(mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].parameters[2]>=360){
				mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].parameters[2]-=360;
				mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].parameters[1]--;
			}
		}
		if(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].parameters[1]>0){
		    mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].parameters[2]+=10;
			if(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].parameters[2]>=90 && mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].parameters[2]<=180){
				mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].parameters[2]+=180;
			}
			if(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].parameters[2]>=360){
				mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].parameters[2]-=360;
				mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].parameters[1]--;
			}
		}
		if(mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].parameters[1]>0){
		    mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].parameters[2]+=10;
			if(mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].parameters[2]>=90 && mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].parameters[2]<=180){
				mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].parameters[2]+=180;
			}
			if(mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].parameters[2]>=360){
				mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].parameters[2]-=360;
				mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].parameters[1]--;
			}
		}
	}

	//--------------------------------------------------------------------------------

	///<summary>
	///追加ステージ
	///</summary>
	//--------------------------------------------------------------------------------
	public static void HitAction(Boss mBoss,StageData mStageData)
	{
		// Adds one stage segment ahead of the cord. Both points lie at y 600 and z 0; the first is
		// 1000 units past the cord's current transform x and the second is 120 further. Example:
		// the cord at x 3000 gives p1 (4000, 600, 0) and p2 (4120, 600, 0), passed to AddStage
		// with 175 and null.
		Vector3 p1=new Vector3(0.0f,0.0f,0.0f);
		Vector3 p2=new Vector3(0.0f,0.0f,0.0f);

		p1.x=mBoss.mParts[(int)Boss08_Parts.boss08_cord].transform.position.x+1000;
		p2.x=p1.x+120;
		p1.y=p2.y=600;
		mStageData.AddStage(p1,p2,175,null);
	}

	//--------------------------------------------------------------------------------

	///<summary>
	///アニメーションを毎回変える
	///</summary>
	//--------------------------------------------------------------------------------
	public static void AnimationSTRATEGIST(Boss mBoss,StageData mStageData,SeltabexVehicle mSeltabex)
	{
		// dy lowers body_damage_01 by 100 on top of its swing in cases 1, 4 and 5.
		float	dy=-100.0f;

		// mAnimNo selects the sequence. Case 0 does nothing. Case 1 runs the hover until its
		// countdown ends, then switches to 4. Case 2 spins and shrinks parts until the cord
		// reaches zero scale, then switches to 3. Case 3 counts mEndDirectionWaitTime down. Cases
		// 4 and 5 run the hover with one-sided movement. Cases 1, 4 and 5 act only while
		// mAnimState is 1.
		switch(mBoss.mAnimNo){
			case 0:
			
				break;


			case 1:
				if(mBoss.mAnimState==1){
					// Among these methods mAllBasePositionDistance is read only by SetUpParams, so
					// here the decrement works as a countdown. After 550 decrements in portrait,
					// or 500 in landscape, the next call switches to animation 4.
					if(mBoss.mAllBasePositionDistance.y>0){
						mBoss.mAllBasePositionDistance.y--;
					}else{
						mBoss.mAnimNo=4;
					}
					if(mBoss.mParameters[(int)Boss08_Parts.boss08_cord].animState==1){
						// A height above -10000 counts as valid. The speed closes part of the gap
						// between the 800 clearance and the cord's height above that value: fast
						// (divided by 50) when too low, slow (divided by 100) otherwise. Example
						// with height 1000: cord y 1500 gives (800 - 500) / 50 = 6 upward, and
						// cord y 2000 gives (800 - 1000) / 100 = -2. An invalid height keeps the
						// previous speed.
						float	height=mStageData.GetHeightLayer(0,mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].x,mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].y,false,false);
						if(height>-10000.0f && mBoss.mBaseDistance[(int)Boss08_Parts.boss08_cord].y>(mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].y-height)){
							mBoss.mParameters[(int)Boss08_Parts.boss08_cord].posMoveSpeed.y=(mBoss.mBaseDistance[(int)Boss08_Parts.boss08_cord].y-(mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].y-height))/50.0f;
						}else
						if(height>-10000.0f){
							mBoss.mParameters[(int)Boss08_Parts.boss08_cord].posMoveSpeed.y=(mBoss.mBaseDistance[(int)Boss08_Parts.boss08_cord].y-(mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].y-height))/100.0f;
						}
						height=mStageData.GetHeightLayer(0,mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].x,mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].y,false,false);
						// height2 and distance2 are sampled 1500 units out from the soldier's base
						// along the soldier's angle plus 160 degrees, so the probe point follows
						// the sway. In this case both branches add the same speed, so the cord
						// moves whenever height2 is valid, whatever the distances.
						float	height2=mStageData.GetHeightLayer(0,mBoss.mBasePosition[(int)Boss08_Parts.boss08_soldier].x+Boss.CosDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowRotate.z+180.0f-20.0f)*1500.0f,mBoss.mBasePosition[(int)Boss08_Parts.boss08_soldier].y+Boss.SinDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowRotate.z+180.0f-20.0f)*1500.0f,false,false);
						float	distance=mStageData.GetDistance(mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].x,mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].y,false);
						float	distance2=mStageData.GetDistance(mBoss.mBasePosition[(int)Boss08_Parts.boss08_soldier].x+Boss.CosDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowRotate.z+180.0f-20.0f)*1500.0f,mBoss.mBasePosition[(int)Boss08_Parts.boss08_soldier].y+Boss.SinDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowRotate.z+180.0f-20.0f)*1500.0f,false);
						if(height2>-10000.0f){
							if(distance2<10000.0f && distance2>500.0f){
								mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].y+=mBoss.mParameters[(int)Boss08_Parts.boss08_cord].posMoveSpeed.y;
							}else{
									mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].y+=mBoss.mParameters[(int)Boss08_Parts.boss08_cord].posMoveSpeed.y;
							}
						}
					}
					// Soldier state 1 aims for 20 degrees and clears the work angles. It then
					// spreads the value from Boss.RotateDirectionValue over 60 calls as a per-call
					// speed, going straight to state 3 if that value is 0. State 2 steps the angle
					// while it is above 20. State 3 sways and rewrites the angle around 45, so the
					// 20-degree target matters only in state 2.
					if(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].animState==1){
						mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].animState=2;
						mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].targetRotate.z=20.0f;
						mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].workRotate.x=0.0f;
						mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].workRotate.y=0.0f;
						mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].workRotate.z=0.0f;
						int	vd=(int)Boss.RotateDirectionValue(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowRotate.z,(int)(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].targetRotate.z));
						if(vd==0){
							mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].animState=3;
						}
						mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].rotateMoveSpeed.z=vd/60.0f;
					}else
					if(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].animState==2){
						if(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowRotate.z>mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].targetRotate.z){
							mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowRotate.z+=mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].rotateMoveSpeed.z;
						}else{
							mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].animState=3;
						}
					}else
					if(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].animState==3){
						// In state 3 the x offset swings plus or minus 30 with a 360-call period.
						// The angle follows sin(workRotate.z) times 2.5 plus 45, so it sways
						// between 42.5 and 47.5 degrees over 360 calls.
						mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].workRotate.x++;
						if(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].workRotate.x>360.0f){
							mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].workRotate.x-=360.0f;
						}
						mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowPos.x=Boss.CosDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].workRotate.x)*30.0f;
						mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowPos.y=Boss.SinDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].workRotate.y)*30.0f;

						mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].workRotate.z+=1.0f;
						if(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].workRotate.z>360.0f){
							mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].workRotate.z-=360.0f;
						}
						mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowRotate.z=Boss.SinDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].workRotate.z)*2.5f+45.0f;
					}
					// This runs only while part 3 follows the chain, with [0] at 0. Part 3 then
					// sits on a circle of radius 750 at the soldier's angle plus 180, lowered by
					// dy. Example with the soldier at 45 degrees: angle 225 gives about (-530,
					// -630). Its own angle wobbles plus or minus 5 degrees over 240 calls, at 1.5
					// per call.
					if(mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].animState==1 && mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].parameters[0]==0){
						mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].nowPos.x=Boss.CosDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowRotate.z+180.0f)*mBoss.mBaseDistance[(int)Boss08_Parts.boss08_body_damage_01].x;
						mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].nowPos.y=Boss.SinDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowRotate.z+180.0f)*mBoss.mBaseDistance[(int)Boss08_Parts.boss08_body_damage_01].y+dy;
						mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].workRotate.z+=1.5f;
						if(mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].workRotate.z>360.0f){
							mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].workRotate.z-=360.0f;
						}
						mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].nowRotate.z=Boss.SinDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].workRotate.z)*5.0f;
					}

					// Parts 4 and 5 swing on 80-unit circles using their own angle from the
					// previous call plus 180. They wobble plus or minus 5 degrees with periods of
					// 180 and 120 calls (2 and 3 per call). DrawUpdate stacks each swing on the
					// parent's, so the offsets accumulate down the chain.
					if(mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].animState==1 && mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].parameters[0]==0){
						mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].nowPos.x=Boss.CosDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].nowRotate.z+180.0f)*mBoss.mBaseDistance[(int)Boss08_Parts.boss08_seltabex_attack_01].x;
						mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].nowPos.y=Boss.SinDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].nowRotate.z+180.0f)*mBoss.mBaseDistance[(int)Boss08_Parts.boss08_seltabex_attack_01].y;

						mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].workRotate.z+=2.0f;
						if(mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].workRotate.z>360.0f){
							mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].workRotate.z-=360.0f;
						}
						mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].nowRotate.z=Boss.SinDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].workRotate.z)*5.0f;
					}
					
					if(mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].animState==1 && mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].parameters[0]==0){
						mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].nowPos.x=Boss.CosDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].nowRotate.z+180.0f)*mBoss.mBaseDistance[(int)Boss08_Parts.boss08_body_damage_02].x;
						mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].nowPos.y=Boss.SinDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].nowRotate.z+180.0f)*mBoss.mBaseDistance[(int)Boss08_Parts.boss08_body_damage_02].y;

						mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].workRotate.z+=3.0f;
						if(mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].workRotate.z>360.0f){
							mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].workRotate.z-=360.0f;
						}
						mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].nowRotate.z=Boss.SinDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].workRotate.z)*5.0f;
					}

				}
				break;


			// The first call with mAnimState 1 resets every part to animState 1 and moves to
			// mAnimState 2. Each part then spends one call switching to its state 2 before its
			// per-call change starts.
			case 2:
				if(mBoss.mAnimState==1){
					for(int i=0;i<PARTS_MAX;i++){
						mBoss.mParameters[i].animState=1;
					}
					mBoss.mAnimState=2;
				}else if(mBoss.mAnimState==2){
					if(mBoss.mParameters[(int)Boss08_Parts.boss08_cord].animState==1){
						mBoss.mParameters[(int)Boss08_Parts.boss08_cord].animState=2;
					}else if(mBoss.mParameters[(int)Boss08_Parts.boss08_cord].animState==2){
						// Each call moves the cord base 3 in x and 6 in y, turns it 5 degrees and
						// shrinks it 0.01 per axis, clamped at 0. From scale 2 that takes about
						// 200 calls before mAnimNo becomes 3. DrawUpdate rebuilds the cord's base
						// x from the anchor each call, so the y drift is the part of this movement
						// that lasts.
						mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].x+=3.0f;
						mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].y+=6.0f;
						mBoss.mParameters[(int)Boss08_Parts.boss08_cord].nowRotate.z+=5.0f;
						if(mBoss.mParameters[(int)Boss08_Parts.boss08_cord].nowRotate.z>360.0f){
							mBoss.mParameters[(int)Boss08_Parts.boss08_cord].nowRotate.z-=360.0f;
						}

						mBoss.mParameters[(int)Boss08_Parts.boss08_cord].nowScale.x-=0.01f;
						mBoss.mParameters[(int)Boss08_Parts.boss08_cord].nowScale.y-=0.01f;
						if(mBoss.mParameters[(int)Boss08_Parts.boss08_cord].nowScale.x<0.0f){
							mBoss.mParameters[(int)Boss08_Parts.boss08_cord].nowScale.x=0.0f;
						}
						if(mBoss.mParameters[(int)Boss08_Parts.boss08_cord].nowScale.y<0.0f){
							mBoss.mParameters[(int)Boss08_Parts.boss08_cord].nowScale.y=0.0f;
						}
						if(mBoss.mParameters[(int)Boss08_Parts.boss08_cord].nowScale.x<=0.0f && mBoss.mParameters[(int)Boss08_Parts.boss08_cord].nowScale.y<=0.0f){
							mBoss.mAnimNo=3;
						}
					}
					if(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].animState==1){
						mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].animState=2;
					}else if(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].animState==2){
						// The soldier shrinks 0.02 in x and 0.01 in y per call from 6 by 4. When
						// the cord ends this case after about 200 calls, the soldier is still
						// about 2 by 2.
						mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowScale.x-=0.02f;
						mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowScale.y-=0.01f;
						if(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowScale.x<0.0f){
							mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowScale.x=0.0f;
						}
						if(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowScale.y<0.0f){
							mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowScale.y=0.0f;
						}
					}
					if(mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].animState==1){
						mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].animState=2;
						// Part 3 shrinks with an accelerating step: the speed starts at -0.01 and
						// drops by another 0.01 before each use. The scale goes 1.98, 1.95, 1.91
						// and so on, reaching 0 after 19 calls while spinning 5 degrees per call.
						// Only the cord, the soldier and part 3 change in this case.
						mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].scaleMoveSpeed.x=-0.01f;
						mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].scaleMoveSpeed.y=-0.01f;
					}else if(mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].animState==2){
						mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].nowRotate.z+=5.0f;
						if(mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].nowRotate.z>360.0f){
							mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].nowRotate.z-=360.0f;
						}
						mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].scaleMoveSpeed.x-=0.01f;
						mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].scaleMoveSpeed.y-=0.01f;

						mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].nowScale.x+=mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].scaleMoveSpeed.x;
						mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].nowScale.y+=mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].scaleMoveSpeed.y;
						if(mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].nowScale.x<0.0f){
							mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].nowScale.x=0.0f;
						}
						if(mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].nowScale.y<0.0f){
							mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].nowScale.y=0.0f;
						}
					}
				}
				break;


			case 3:
				// mEndDirectionWaitTime counts down by 1 per call and stops at 0; nothing else
				// changes in this case.
				if(mBoss.mEndDirectionWaitTime>0)mBoss.mEndDirectionWaitTime--;
				break;
			case 4:
				if(mBoss.mAnimState==1){
					if(mBoss.mParameters[(int)Boss08_Parts.boss08_cord].animState==1){
						// The cord's [3] cycles through 1 to 60 and then 0, a 61-call period. When
						// the cord's [2] is 1, DrawUpdate shows frame 3 for values 0 to 29 and
						// frame 5 for 30 to 60.
						mBoss.mParameters[(int)Boss08_Parts.boss08_cord].parameters[3]++;
						if(mBoss.mParameters[(int)Boss08_Parts.boss08_cord].parameters[3]>60){
							mBoss.mParameters[(int)Boss08_Parts.boss08_cord].parameters[3]=0;
						}
						float	height=mStageData.GetHeightLayer(0,mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].x,mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].y,false,false);
						if(height>-10000.0f && mBoss.mBaseDistance[(int)Boss08_Parts.boss08_cord].y>(mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].y-height)){
							mBoss.mParameters[(int)Boss08_Parts.boss08_cord].posMoveSpeed.y=(mBoss.mBaseDistance[(int)Boss08_Parts.boss08_cord].y-(mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].y-height))/50.0f;
						}else
						if(height>-10000.0f){
							mBoss.mParameters[(int)Boss08_Parts.boss08_cord].posMoveSpeed.y=(mBoss.mBaseDistance[(int)Boss08_Parts.boss08_cord].y-(mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].y-height))/100.0f;
						}
						height=mStageData.GetHeightLayer(0,mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].x,mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].y,false,false);
						// Here the probe point lies 1000 units from the cord's base, not the
						// soldier's, along the soldier's angle plus 160 degrees.
						float	height2=mStageData.GetHeightLayer(0,mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].x+Boss.CosDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowRotate.z+180.0f-20.0f)*1000.0f,mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].y+Boss.SinDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowRotate.z+180.0f-20.0f)*1000.0f,false,false);
						float	distance=mStageData.GetDistance(mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].x,mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].y,false);
						float	distance2=mStageData.GetDistance(mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].x+Boss.CosDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowRotate.z+180.0f-20.0f)*1000.0f,mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].y+Boss.SinDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowRotate.z+180.0f-20.0f)*1000.0f,false);
						// When either height is valid, movement is one-sided. If distance is
						// between 800 (the cord's clearance) and 10000, and distance2 is between
						// 500 and 10000, only a negative speed is applied. Otherwise only a
						// positive speed is applied. Example: speed -2 with both distances in
						// range lowers the cord by 2, while speed 6 with distance 600 raises it by
						// 6.
						if(height>-10000.0f || height2>-10000.0f){
							if(distance<10000.0f && distance>mBoss.mBaseDistance[(int)Boss08_Parts.boss08_cord].y && distance2<10000.0f && distance2>500.0f){
								if(mBoss.mParameters[(int)Boss08_Parts.boss08_cord].posMoveSpeed.y<0.0f){
									mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].y+=mBoss.mParameters[(int)Boss08_Parts.boss08_cord].posMoveSpeed.y;
								}
							}else{
								if(mBoss.mParameters[(int)Boss08_Parts.boss08_cord].posMoveSpeed.y>0.0f){
									mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].y+=mBoss.mParameters[(int)Boss08_Parts.boss08_cord].posMoveSpeed.y;
								}
							}
						}
					}
					if(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].animState==1){
						mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].animState=2;
						mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].targetRotate.z=20.0f;
						int	vd=(int)Boss.RotateDirectionValue(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowRotate.z,(int)(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].targetRotate.z));
						if(vd==0){
							mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].animState=3;
						}
						mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].rotateMoveSpeed.z=vd/60.0f;
					}else
					if(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].animState==2){
						if(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowRotate.z>mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].targetRotate.z){
							mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowRotate.z+=mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].rotateMoveSpeed.z;
						}else{
							mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].animState=3;
						}
					}else
					if(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].animState==3){
						mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].workRotate.z+=1.0f;
						if(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].workRotate.z>360.0f){
							mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].workRotate.z-=360.0f;
						}
						mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowRotate.z=Boss.SinDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].workRotate.z)*2.5f+45.0f;
					}

					// This second soldier block runs right after the first in the same call. On
					// the first call, the first block sets state 2 and this block takes a rotation
					// step at once. In state 3 both blocks add to workRotate.z, so the sway
					// advances 2 per call over a 180-call period, and this assignment wins by
					// adding parameters[0]/10 degrees. Example: [0] at 50 moves the sway centre
					// from 45 to 50.
					if(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].animState==1){
						mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].animState=2;
						mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].targetRotate.z=20.0f;
						int	vd=(int)Boss.RotateDirectionValue(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowRotate.z,mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].targetRotate.z);
						if(vd==0){
							mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].animState=3;
						}
						mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].rotateMoveSpeed.z=vd/60.0f;
					}else
					if(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].animState==2){
						if(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowRotate.z>mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].targetRotate.z){
							mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowRotate.z+=mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].rotateMoveSpeed.z;
						}else{
							mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].animState=3;
						}
					}else
					if(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].animState==3){
						mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].workRotate.z++;
						if(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].workRotate.z>360.0f){
							mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].workRotate.z-=360.0f;
						}
						mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowRotate.z=Boss.SinDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].workRotate.z)*2.5f+45.0f+mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].parameters[0]/10.0f;
					}

					if(mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].animState==1 && mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].parameters[0]==0){
						mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].nowPos.x=Boss.CosDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowRotate.z+180.0f)*mBoss.mBaseDistance[(int)Boss08_Parts.boss08_body_damage_01].x;
						mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].nowPos.y=Boss.SinDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowRotate.z+180.0f)*mBoss.mBaseDistance[(int)Boss08_Parts.boss08_body_damage_01].y+dy;
						mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].workRotate.z+=1.5f;
						if(mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].workRotate.z>360.0f){
							mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].workRotate.z-=360.0f;
						}
						mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].nowRotate.z=Boss.SinDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].workRotate.z)*5.0f;
					}

					if(mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].animState==1 && mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].parameters[0]==0){
						mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].nowPos.x=Boss.CosDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].nowRotate.z+180.0f)*mBoss.mBaseDistance[(int)Boss08_Parts.boss08_seltabex_attack_01].x;
						mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].nowPos.y=Boss.SinDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].nowRotate.z+180.0f)*mBoss.mBaseDistance[(int)Boss08_Parts.boss08_seltabex_attack_01].y;

						mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].workRotate.z+=2.0f;
						if(mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].workRotate.z>360.0f){
							mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].workRotate.z-=360.0f;
						}
						mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].nowRotate.z=Boss.SinDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].workRotate.z)*5.0f;
					}
					
					if(mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].animState==1 && mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].parameters[0]==0){
						mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].nowPos.x=Boss.CosDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].nowRotate.z+180.0f)*mBoss.mBaseDistance[(int)Boss08_Parts.boss08_body_damage_02].x;
						mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].nowPos.y=Boss.SinDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].nowRotate.z+180.0f)*mBoss.mBaseDistance[(int)Boss08_Parts.boss08_body_damage_02].y;

						mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].workRotate.z+=3.0f;
						if(mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].workRotate.z>360.0f){
							mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].workRotate.z-=360.0f;
						}
						mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].nowRotate.z=Boss.SinDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].workRotate.z)*5.0f;
					}
				}
				break;
			// Case 5 repeats case 4's cord hover and frame counter. It runs the soldier state
			// machine only once, so the sway advances 1 per call around a fixed 45 degrees.
			case 5:
				if(mBoss.mAnimState==1){
					if(mBoss.mParameters[(int)Boss08_Parts.boss08_cord].animState==1){
						mBoss.mParameters[(int)Boss08_Parts.boss08_cord].parameters[3]++;
						if(mBoss.mParameters[(int)Boss08_Parts.boss08_cord].parameters[3]>60){
							mBoss.mParameters[(int)Boss08_Parts.boss08_cord].parameters[3]=0;
						}
						float	height=mStageData.GetHeightLayer(0,mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].x,mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].y,false,false);
						if(height>-10000.0f && mBoss.mBaseDistance[(int)Boss08_Parts.boss08_cord].y>(mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].y-height)){
							mBoss.mParameters[(int)Boss08_Parts.boss08_cord].posMoveSpeed.y=(mBoss.mBaseDistance[(int)Boss08_Parts.boss08_cord].y-(mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].y-height))/50.0f;
						}else
						if(height>-10000.0f){
							mBoss.mParameters[(int)Boss08_Parts.boss08_cord].posMoveSpeed.y=(mBoss.mBaseDistance[(int)Boss08_Parts.boss08_cord].y-(mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].y-height))/100.0f;
						}
						height=mStageData.GetHeightLayer(0,mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].x,mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].y,false,false);
						float	height2=mStageData.GetHeightLayer(0,mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].x+Boss.CosDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowRotate.z+180.0f-20.0f)*1000.0f,mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].y+Boss.SinDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowRotate.z+180.0f-20.0f)*1000.0f,false,false);
						float	distance=mStageData.GetDistance(mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].x,mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].y,false);
						float	distance2=mStageData.GetDistance(mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].x+Boss.CosDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowRotate.z+180.0f-20.0f)*1000.0f,mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].y+Boss.SinDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowRotate.z+180.0f-20.0f)*1000.0f,false);
						if(height>-10000.0f || height2>-10000.0f){
							if(distance<10000.0f && distance>mBoss.mBaseDistance[(int)Boss08_Parts.boss08_cord].y && distance2<10000.0f && distance2>500.0f){
								if(mBoss.mParameters[(int)Boss08_Parts.boss08_cord].posMoveSpeed.y<0.0f){
									mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].y+=mBoss.mParameters[(int)Boss08_Parts.boss08_cord].posMoveSpeed.y;
								}
							}else{
								if(mBoss.mParameters[(int)Boss08_Parts.boss08_cord].posMoveSpeed.y>0.0f){
									mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].y+=mBoss.mParameters[(int)Boss08_Parts.boss08_cord].posMoveSpeed.y;
								}
							}
						}
					}
					if(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].animState==1){
						mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].animState=2;
						mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].targetRotate.z=20.0f;
						int	vd=(int)Boss.RotateDirectionValue(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowRotate.z,mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].targetRotate.z);
						if(vd==0){
							mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].animState=3;
						}
						mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].rotateMoveSpeed.z=vd/60.0f;
					}else
					if(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].animState==2){
						if(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowRotate.z>mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].targetRotate.z){
							mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowRotate.z+=mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].rotateMoveSpeed.z;
						}else{
							mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].animState=3;
						}
					}else
					if(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].animState==3){
						mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].workRotate.z+=1.0f;
						if(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].workRotate.z>360.0f){
							mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].workRotate.z-=360.0f;
						}
						mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowRotate.z=Boss.SinDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].workRotate.z)*2.5f+45.0f;
					}

					if(mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].animState==1 && mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].parameters[0]==0){
						mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].nowPos.x=Boss.CosDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowRotate.z+180.0f)*mBoss.mBaseDistance[(int)Boss08_Parts.boss08_body_damage_01].x;
						mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].nowPos.y=Boss.SinDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].nowRotate.z+180.0f)*mBoss.mBaseDistance[(int)Boss08_Parts.boss08_body_damage_01].y+dy;
						mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].workRotate.z+=1.5f;
						if(mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].workRotate.z>360.0f){
							mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].workRotate.z-=360.0f;
						}
						mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].nowRotate.z=Boss.SinDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].workRotate.z)*5.0f;
					}

					if(mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].animState==1 && mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].parameters[0]==0){
						mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].nowPos.x=Boss.CosDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].nowRotate.z+180.0f)*mBoss.mBaseDistance[(int)Boss08_Parts.boss08_seltabex_attack_01].x;
						mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].nowPos.y=Boss.SinDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].nowRotate.z+180.0f)*mBoss.mBaseDistance[(int)Boss08_Parts.boss08_seltabex_attack_01].y;

						mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].workRotate.z+=2.0f;
						if(mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].workRotate.z>360.0f){
							mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].workRotate.z-=360.0f;
						}
						mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].nowRotate.z=Boss.SinDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].workRotate.z)*5.0f;
					}
					
					if(mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].animState==1 && mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].parameters[0]==0){
						mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].nowPos.x=Boss.CosDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].nowRotate.z+180.0f)*mBoss.mBaseDistance[(int)Boss08_Parts.boss08_body_damage_02].x;
						mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].nowPos.y=Boss.SinDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].nowRotate.z+180.0f)*mBoss.mBaseDistance[(int)Boss08_Parts.boss08_body_damage_02].y;

						mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].workRotate.z+=3.0f;
						if(mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].workRotate.z>360.0f){
							mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].workRotate.z-=360.0f;
						}
						mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].nowRotate.z=Boss.SinDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].workRotate.z)*5.0f;
					}
				}
				break;
		}
	}

	//--------------------------------------------------------------------------------

	///<summary>
	///エフェクト作る
	///</summary>
	//--------------------------------------------------------------------------------
	public static void MakeEffectSTRATEGIST(Boss mBoss,int no)
	{
		// Only effect number 0 is handled; other values do nothing. The effect is tied to the
		// first of parts 3, 4 and 5 whose [0] is 1, checked in that order. If none is, parentNo
		// keeps its previous value. The effect's animation restarts at state 1 with zero offset
		// and scale 10.
		if(no==0){
			mBoss.mEffectParameters[0].parameters[0]=1;
			if(mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].parameters[0]==1){
				mBoss.mEffectParameters[0].parentNo=(int)Boss08_Parts.boss08_body_damage_01;
			}else if(mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].parameters[0]==1){
				mBoss.mEffectParameters[0].parentNo=(int)Boss08_Parts.boss08_seltabex_attack_01;
			}else if(mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].parameters[0]==1){
				mBoss.mEffectParameters[0].parentNo=(int)Boss08_Parts.boss08_body_damage_02;
			}
			mBoss.mEffectParameters[0].animState=1;
			mBoss.mEffectParameters[0].nowPos.x=0.0f;
			mBoss.mEffectParameters[0].nowPos.y=0.0f;
			mBoss.mEffectParameters[0].nowScale=new Vector2(10.0f,10.0f);
		}
	}

	//--------------------------------------------------------------------------------

	///<summary>
	///描画アップデート
	///</summary>
	//--------------------------------------------------------------------------------
	public static void DrawUpdate(Boss mBoss )
	{
		//矢の矢印は上下に浮いているアニメがあるので、Distanceで動いたものに追従するように

		mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].x=mBoss.mAllBasePosition.x+mBoss.mBaseDistance[(int)Boss08_Parts.boss08_cord].x;
		mBoss.mBasePosition[(int)Boss08_Parts.boss08_cord].z=mBoss.mAllBasePosition.z+mBoss.mBaseDistance[(int)Boss08_Parts.boss08_cord].z;
		mBoss.ApplyDamageShake((int)Boss08_Parts.boss08_cord);
		
		// The pass runs in ascending index order. The cord's base is ready before the loop, and
		// every other parent has a lower index than its child, so each part reads a parent base
		// already updated in this call. The roots, the cord and slot 6, keep their bases.
		for(int i=0;i<PARTS_MAX;i++){
			if(i==(int)Boss08_Parts.boss08_body ){
				mBoss.mBasePosition[i]=mBoss.mParts[mBoss.mParameters[i].parentNo].transform.position;
			}
			if(i==(int)Boss08_Parts.boss08_body_damage_01){
				// Part 3 copies the soldier's base with no base distance, so its 750 acts only
				// through the swing stored in nowPos.
				mBoss.mBasePosition[i].x=mBoss.mBasePosition[mBoss.mParameters[i].parentNo].x;
				mBoss.mBasePosition[i].y=mBoss.mBasePosition[mBoss.mParameters[i].parentNo].y;
				mBoss.mBasePosition[i].z=mBoss.mBasePosition[mBoss.mParameters[i].parentNo].z;
			}else if(i==(int)Boss08_Parts.boss08_seltabex_attack_01 || i==(int)Boss08_Parts.boss08_body_damage_02){
				// Parts 4 and 5 add the parent's swing offset and their own to the parent's base.
				// Their z is the parent's z plus their base distance, which is 0.
				mBoss.mBasePosition[i].x=mBoss.mBasePosition[mBoss.mParameters[i].parentNo].x+mBoss.mParameters[mBoss.mParameters[i].parentNo].nowPos.x+mBoss.mParameters[i].nowPos.x;	//角度座標も変化しているので
				mBoss.mBasePosition[i].y=mBoss.mBasePosition[mBoss.mParameters[i].parentNo].y+mBoss.mParameters[mBoss.mParameters[i].parentNo].nowPos.y+mBoss.mParameters[i].nowPos.y;	//角度座標も変化するように
				mBoss.mBasePosition[i].z=mBoss.mBasePosition[mBoss.mParameters[i].parentNo].z+mBoss.mBaseDistance[i].z;		//角度座標も変化しているので
			}else if(mBoss.mParameters[i].parentNo!=-1){
				// The body and the soldier land here, at parent base plus base distance. Example:
				// body = cord base + (0, 0, 0.1), so with the cord at z 0.1 the body's base z is
				// 0.2.
				mBoss.mBasePosition[i].x=mBoss.mBasePosition[mBoss.mParameters[i].parentNo].x+mBoss.mBaseDistance[i].x;
				mBoss.mBasePosition[i].y=mBoss.mBasePosition[mBoss.mParameters[i].parentNo].y+mBoss.mBaseDistance[i].y;
				mBoss.mBasePosition[i].z=mBoss.mBasePosition[mBoss.mParameters[i].parentNo].z+mBoss.mBaseDistance[i].z;
			}
			
			if(i==(int)Boss08_Parts.boss08_cord){
				mBoss.mParts[i].transform.localScale=mBoss.mParameters[i].nowScale;
				mBoss.mParts[i].transform.eulerAngles=mBoss.mParameters[i].nowRotate;
				// The cord adds nowPos to x and y but keeps its base z.
				mBoss.mParts[i].transform.position=new Vector3(mBoss.mBasePosition[i].x+mBoss.mParameters[i].nowPos.x,mBoss.mBasePosition[i].y+mBoss.mParameters[i].nowPos.y,mBoss.mBasePosition[i].z);
			}else if(i==(int)Boss08_Parts.boss08_body_damage_01 || i==(int)Boss08_Parts.boss08_seltabex_attack_01 || i==(int)Boss08_Parts.boss08_body_damage_02){
				// [0] chooses how parts 3 to 5 are placed. With 0, they are drawn at the chain
				// base plus nowPos, including z. With 1, nowPos x and y are used as world
				// coordinates and the base z is kept. Any other value leaves the transform
				// unchanged this call.
				if(mBoss.mParameters[i].parameters[0]==0){
					mBoss.mParts[i].transform.localScale=mBoss.mParameters[i].nowScale;
					mBoss.mParts[i].transform.eulerAngles=new Vector3(mBoss.mParameters[i].nowRotate.x,mBoss.mParameters[i].nowRotate.y,mBoss.mParameters[i].nowRotate.z);
					mBoss.mParts[i].transform.position=new Vector3(mBoss.mBasePosition[i].x+mBoss.mParameters[i].nowPos.x,mBoss.mBasePosition[i].y+mBoss.mParameters[i].nowPos.y,mBoss.mBasePosition[i].z+mBoss.mParameters[i].nowPos.z);
				}else if(mBoss.mParameters[i].parameters[0]==1){
					mBoss.mParts[i].transform.localScale=mBoss.mParameters[i].nowScale;
					mBoss.mParts[i].transform.eulerAngles=new Vector3(mBoss.mParameters[i].nowRotate.x,mBoss.mParameters[i].nowRotate.y,mBoss.mParameters[i].nowRotate.z);
					mBoss.mParts[i].transform.position=new Vector3(mBoss.mParameters[i].nowPos.x,mBoss.mParameters[i].nowPos.y,mBoss.mBasePosition[i].z);
				}
			}else if(i==PARTS_CORD_SUB){
				mBoss.mParts[i].transform.localScale=mBoss.mParameters[i].nowScale;
				mBoss.mParts[i].transform.eulerAngles=mBoss.mParameters[i].nowRotate;
				mBoss.mParts[i].transform.position=new Vector3(mBoss.mParameters[i].nowPos.x,mBoss.mParameters[i].nowPos.y,mBoss.mBasePosition[i].z);
			}else{
				mBoss.mParts[i].transform.localScale=mBoss.mParameters[i].nowScale;
				mBoss.mParts[i].transform.eulerAngles=mBoss.mParameters[i].nowRotate;
				mBoss.mParts[i].transform.position=new Vector3(mBoss.mBasePosition[i].x+mBoss.mParameters[i].nowPos.x,mBoss.mBasePosition[i].y+mBoss.mParameters[i].nowPos.y,mBoss.mBasePosition[i].z);
			}		
		}

		// The cord's frame is chosen by its [2]: 0 shows frame 0, and 1 alternates frames 3 and 5
		// from the [3] counter advanced in animations 4 and 5. Other values keep the frame last
		// set.
		if(mBoss.mParameters[(int)Boss08_Parts.boss08_cord].parameters[2]==0){
			mBoss.mParts[(int)Boss08_Parts.boss08_cord].GetComponent<PartsSprite>().SetParts(Vanquish.PARTS_NO.boss08_cord,0);
		}else if(mBoss.mParameters[(int)Boss08_Parts.boss08_cord].parameters[2]==1){
			if(mBoss.mParameters[(int)Boss08_Parts.boss08_cord].parameters[3]>=30){
				mBoss.mParts[(int)Boss08_Parts.boss08_cord].GetComponent<PartsSprite>().SetParts(Vanquish.PARTS_NO.boss08_cord,5);
			}else if(mBoss.mParameters[(int)Boss08_Parts.boss08_cord].parameters[3]>=0){
				mBoss.mParts[(int)Boss08_Parts.boss08_cord].GetComponent<PartsSprite>().SetParts(Vanquish.PARTS_NO.boss08_cord,3);
			}
		}

		// The tint keeps red at 1 and sets green and blue to the cosine of the flash angle. Angle
		// 0 is untinted, and the band RedFlashingSTRATEGIST steps through reaches pure red near 90
		// and 270. The cord reads [1] and the others read [2]; the body and slot 6 are not tinted
		// here.
		mBoss.mParts[(int)Boss08_Parts.boss08_cord].GetComponent<PartsSprite>().SetColor(1.0f,Boss.CosDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_cord].parameters[1]),Boss.CosDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_cord].parameters[1]),1.0f);
		mBoss.mParts[(int)Boss08_Parts.boss08_seltabex_attack_01].GetComponent<PartsSprite>().SetColor(1.0f,Boss.CosDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].parameters[2]),Boss.CosDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_seltabex_attack_01].parameters[2]),1.0f);
		mBoss.mParts[(int)Boss08_Parts.boss08_body_damage_01].GetComponent<PartsSprite>().SetColor(1.0f,Boss.CosDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].parameters[2]),Boss.CosDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_01].parameters[2]),1.0f);
		mBoss.mParts[(int)Boss08_Parts.boss08_soldier].GetComponent<PartsSprite>().SetColor(1,Boss.CosDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].parameters[2]),Boss.CosDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_soldier].parameters[2]),1);
		mBoss.mParts[(int)Boss08_Parts.boss08_body_damage_02].GetComponent<PartsSprite>().SetColor(1.0f,Boss.CosDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].parameters[2]),Boss.CosDeg(mBoss.mParameters[(int)Boss08_Parts.boss08_body_damage_02].parameters[2]),1.0f);
	}

	/// <summary>
	/// These values index every per-part array. DrawUpdate relies on each non-root parent having a
	/// lower index than its child, and index 6 must stay free for PARTS_CORD_SUB, so renumbering
	/// can break the single-pass resolution or collide with that slot.
	/// </summary>
	public enum Boss08_Parts : int
	{
		boss08_body=0,
		boss08_cord=1,
		boss08_soldier=2,
		boss08_body_damage_01=3,
		boss08_seltabex_attack_01=4,
		boss08_body_damage_02=5,
	}
}
