/*
 * Simulates one bicycle-like vehicle, either the player or a rival, in fixed 1/60 s steps driven
 * by updateFrame, which the owner calls with cursor and jump input; the Unity Start and Update
 * hooks are empty. Each step runs the rescue phases, reads water, swamp and quicksand state, and
 * for the player counts down item timers around subFixedUpdate (horizontal speed and camera
 * offset), jump and move. move integrates position, clips walls and ceilings, and calls
 * calcHeight, which lands the vehicle using three wheel samples and then resolves coins, items,
 * wind and stage mechanics. All state lives in fields shared by these methods, and setGravitys
 * rebuilds the jump and gravity values from stage parameters. A 24-slot history written every step
 * lets a rescue restart from an earlier position with the power-up it had then.
 */
using UnityEngine;
using System;

//キャラクター制御用クラス
public class SeltabexVehicle : MonoBehaviour {

	/// <summary>
	/// Horizontal camera offsets. resetVehicle puts the portrait value into mCamHorizontalOffset
	/// when AppManager.IsPortrait() holds, and leaves 0.5 otherwise.
	/// </summary>
	public const float LANDSCAPE_CAM_OFFSET_X = 0.50f;
	public const float PORTRAIT_CAM_OFFSET_X = 0.54f;

	/// <summary>
	/// Vehicle type selects a row of three speeds in SELTABEX_VEHICLE_DEFAULT, starting at index
	/// type*3. The shown code only ever assigns the normal type, so every lookup reads elements 0
	/// to 2.
	/// </summary>
	private const int SELTABEX_VEHICLE_TYPE_NORMAL = 0;		//変形なしのチャリ
	private const int SELTABEX_VEHICLE_TYPE_RIVAL =  4;		//ライバルチャリ
	
	//ミスの理由
	public const int FALL = 0;
	/// <summary>
	/// Miss reasons are passed to miss() and kept in mMissReason for GetMissReason. move() lets a
	/// FALL miss keep its last velocity, spins the vehicle for every other reason, and launches the
	/// rider separately only for WALL. A WALL reason also sets mIsCantMoveByWallHit, even when the
	/// miss itself is then skipped.
	/// </summary>
	public const int WALL = 1;
	public const int CRASH = 2;
	public const int SCROLL = 3;
  public const int CRASH_NEEDLE = 4;
  public const int CRASH_DAMAGE = 5;


    /// <summary>
    /// Key flags are set through setKey and cleared by resetKeys; MAX_NUM sizes the array. jump()
    /// refuses to act while KEY_UP or KEY_DOWN is held unless a dragon is active, and a type-1
    /// dragon reads those same two keys to climb or dive.
    /// </summary>
    public enum KEYS {
		KEY_L,	//←
		KEY_K,	//→
		KEY_I,	//↑
		KEY_J,	//↓
		KEY_UP,	//↑
		KEY_DOWN,//↓
		KEY_LEFT,//←
		KEY_RIGHT,//→
		MAX_NUM
	}

    /// <summary>
    /// Compared against mDragonType: type A (0) is steered by screen touches, and the other type
    /// (1) by the up and down keys.
    /// </summary>
    public enum DRAGONTYPE {
        TYPE_A,
        TYPE_B
    }

    /// <summary>
    /// Offsets inside a row of SELTABEX_VEHICLE_DEFAULT. Offset 0 is the cruising speed the vehicle
    /// returns to, offset 1 the floor reached while holding left, and offset 2 the ceiling reached
    /// while holding right.
    /// </summary>
    private const int VEHICLE_SPEED = 0;
	private const int VEHICLE_MIN_SPEED = 1;
	private const int VEHICLE_MAX_SPEED = 2;
	private const int VEHICLE_PARAM_MAX = 3;
	private const int METER_100 = 28;

	/// <summary>
	/// One flag per KEYS value. A key index outside 0..MAX_NUM-1 makes setKey or getKey throw
	/// IndexOutOfRangeException.
	/// </summary>
	private bool[] keys = new bool[(int) KEYS.MAX_NUM];
	//フレームを指定して変化
	public static float sFixedTime = 1.0f / 60.0f;
	/// <summary>
	/// Half a step, used for trapezoid integration: moving by (oldSpeed + newSpeed) *
	/// sFixedTimeHalf equals the average speed times one step.
	/// </summary>
	public float sFixedTimeHalf = 1.0f / 120.0f;
	/// <summary>
	/// Added to each speed taken from SELTABEX_VEHICLE_DEFAULT before the water, swamp and
	/// tumbleweed scaling is applied.
	/// </summary>
	private float stageBaseSpeed;
	/// <summary>
	/// Speed unit used by setGravitys: the three default speeds become 40, 30 and 50 times this
	/// value, so 28 yields 1120, 840 and 1400, the initial array contents.
	/// </summary>
	public int meter100 = 28;
	/// <summary>
	/// Although the trailing notes name kinds of bicycle, every lookup reads these three entries as
	/// cruising, minimum and maximum speed of the current row, in cm/s going by GetStatus's km/h
	/// conversion.
	/// </summary>
	public float[] SELTABEX_VEHICLE_DEFAULT = {	//マシンの初速(ゲーム開始時、マシン変形時の速度)
		1120 ,		//通常チャリ
		840 ,		//ロードバイク
		1400 		//ペダル無しチャリ
	};
	/// <summary>
	/// Horizontal acceleration per step, scaled by 60*sFixedTime on land (35 per step), by
	/// 24*sFixedTime in water (14) and by 30*sFixedTime while a tumbleweed is attached (17.5).
	/// </summary>
	public int sAccelerationX = 35;
	/// <summary>
	/// Limit for mJumpCount in the ordinary jump branch. SetRival forces 2, resetVehicle raises it
	/// to 3 when MainGame.IsHoppingSeltabex is set, and the seven-argument setGravitys copies the
	/// given count.
	/// </summary>
	public int jumpMax = 2;			//ジャンプ回数

	/// <summary>
	/// Inputs to setGravitys. sAirFrames is the number of steps the vehicle hangs at the top of a
	/// manual jump before falling; move() copies it into mPlateauCounter.
	/// </summary>
	public int sJumpHeight = 300;//ジャンプの高さ[cm]
	public int sJumpFrames = 16;//上昇フレーム数
	public int sAirFrames = 3;//滞空時間
	public int sDropFrames = 16;//下降フレーム数
	/// <summary>
	/// CheckAndResetDragonFireTimer rearms the fire timer to 1/sDragonFirePerSec seconds, so 2.0
	/// allows one shot every 0.5 s.
	/// </summary>
	public float sDragonFirePerSec = 2.0f; // 1秒に２発出る

	/// <summary>
	/// Downward acceleration used while falling; setGravitys replaces it. The defaults match what
	/// setGravitys derives for a 300 cm jump with 16 rising and 16 falling frames.
	/// </summary>
	private float sNormalGravityY = -8437;//通常落下時の加速度
	private float sNormalJumpVelocityY = 2250;//通常ジャンプの初速度
	private const float FACTOR = 3.0f;//落下量のファクター　流石にジャンプと落下　フレームあたりの移動量が違いすぎるため導入

	/// <summary>
	/// Downward acceleration while still rising. Many jump speeds are written as Mathf.Sqrt(h *
	/// -sFlightGravityY), the v = sqrt(2gh) launch speed for height h/2.
	/// </summary>
	private float sFlightGravityY = -8437;//滞空時の加速度(=ジャンプ時の加速度)
	private const float sFlightAngleVelocity = 360;//滞空時の回転速度
	private const float sMissAngleVelocity = 1440;//ミス時の回転速度
	/// <summary>
	/// setGravitys sets this to 1.03 times the normal jump speed: 2250 * 1.03 = 2317.5.
	/// </summary>
	private float sRivalJumpVelocityY = 2317;//ライバルのジャンプ初速度

	/// <summary>
	/// Slope drag for grounded motion: move() adds sin(roadAngle) * sSpeedDown * sFixedTime to the
	/// speed, so a 30 degree climb removes about 2109 * 0.5 / 60 = 17.6 per step and a descent adds
	/// the same.
	/// </summary>
	private float sSpeedDown = -2109;//チャリの前進力[cm/(f*f)]

	/// <summary>
	/// Cap for the right-key limit. subFixedUpdate pins cruising, minimum and maximum to 8360, 8320
	/// and 8400 once the computed maximum reaches it.
	/// </summary>
	float stageMaxSpeed = 8400;

	//チャリの位置,速度等
	private float mPosX = 0;
	/// <summary>
	/// mPosX is the midpoint between the wheels. calcHeight samples the floor at mPosX plus and
	/// minus half the wheelbase, and the body reaches 92 above mPosY, going by the ceiling checks
	/// in move().
	/// </summary>
	private float mPosY = 0;
	private float mWheelBase = 80;
	/// <summary>
	/// Where the last miss happened. resetVehicle respawns at this X and 500 above this Y; the
	/// initial -500 therefore respawns at height 0.
	/// </summary>
	private float mMissPosX;
	private float mMissPosY;
	private float mPrevPosX = 0;
	private float mPrevPosY = 0;
	private float mSpeedX = 0;
	private float mSpeedY = 0;
	private float mAngle = 0;
	private float mRoadAngle = 0;
	private float mJetTimer = 0;
	/// <summary>
	/// Multiplier applied every step while the jet timer runs; item parameters are divided by 100
	/// to produce it.
	/// </summary>
	private float mJetRatio = 0;
	private float mGliderTimer = 0;
	private float mWebTimer = 0;
	private float mDrillTimer = 0;
	private float mFrogTimer = 0;
	/// <summary>
	/// Horizontal speed factor: 0.5 while a frog is active, then raised by sFixedTimeHalf per step,
	/// so it takes 60 steps to return to 1.0.
	/// </summary>
	private float mFrogSpeed = 1.0f;
	private float mPropellerTimer = 0;
	private float mWingTimer = 0;
	private float mRabbitTimer = 0;
	/// <summary>
	/// mRabbitJumpCount is the landing window in steps during which a second rabbit jump is allowed
	/// (10, or 7 in reverse gravity); mRabbitJumpPrecedeCount holds an early press for up to 15
	/// steps so it fires when the window opens.
	/// </summary>
	private float mRabbitJumpCount = 0;
	private float mRabbitJumpPrecedeCount = 0;
	private float mDragonTimer = 0;
    private float mDragonFireTimer = 0;
    /// <summary>
    /// Steps the type-0 dragon has been held up or left down; each is used as an index into
    /// dragonUpparams and clamped to its last entry.
    /// </summary>
    private float mDragonActionUp = 0;
    private float mDragonActionDown = 0;
    private float mNinjaTimer = 0;
    private float mNinjaJumpCount = 0;
    private float mTumbleweedTimer = 0;

	
	private float mDreamVegasTimer = 0;
	private float mMaxFlareTimer = 0;
	private float mPrismStoneRedTimer = 0;
	private float mPrismStoneYellowTimer = 0;
	private float mPrismStoneBlueTimer = 0;
	/// <summary>
	/// Extra jumps granted by the blue stone; jump() allows up to three, and ResetOtherJumpCount
	/// clears it whenever the main jump count is reset.
	/// </summary>
	private float mPrismStoneBlueJumpCount = 0;
	private float mPrincessPrecureCureFloraTimer = 0;
	private float mPrincessPrecureCureMermaidTimer = 0;
	private float mPrincessPrecureCureTwinkleTimer = 0;

	/// <summary>
	/// Stones of each colour collected while that colour's effect is off; the fifth one starts the
	/// effect and the count is held at 5 until the timer ends.
	/// </summary>
	private int mPrismStoneRedGetCount = 0;
	private int mPrismStoneYellowGetCount = 0;
	private int mPrismStoneBlueGetCount = 0;

	private int mSeltabexAnimeNo = 0;
	private int mSeltabexLayer = 0;
	private int mJumpCount = 0;
	private bool mIsJumping = false;
	private bool mIsManualJump = false;
	private bool mIsFlight = false;
	private bool mIsFalling = false;
	private int mSeltabexVehicleType = 0;
	/// <summary>
	/// mJumpInterval counts steps since the last ordinary jump; mJumpMinTime and mJumpMaxTime form
	/// the window checkJumpTiming accepts for a further jump.
	/// </summary>
	private int mJumpInterval = 0;
	private int mJumpMinTime = 0;
	private int mJumpMaxTime = 0;
	/// <summary>
	/// Counted down every step. resetJumpCount does nothing while it is 0 or above, so the 6
	/// written by a first jump keeps ground contacts during the next few steps from restoring the
	/// jump count.
	/// </summary>
	private int mJumpResetTimer = 0;
	/// <summary>
	/// Steps left in the apex hover; move() keeps vertical speed at 0 while it is nonzero.
	/// </summary>
	private int mPlateauCounter = 0;

	/// <summary>
	/// Two separate owners of the camera zoom. Code that ends one zoom calls ChangeCameraReset only
	/// when the other flag is clear, so a jump zoom ending does not cancel an item zoom or the
	/// reverse.
	/// </summary>
	private bool mIsJumpZoom = false;
	private bool mIsItemZoom = false;

	private bool mIsVelocitySetBySwamp = false;	//マシンの速度が泥沼の影響を受けているフラグ
	private bool mIsHanamizu = false;	//花水
	private bool mIsRival = false;				//ライバルフラグ

	private bool mIsMiss = false;				//マシン走行中にミスったらtrue
	private bool mIsGoal = false;

	private bool mInvincible = false;
	/// <summary>
	/// True while the vehicle sits inside a cannon; move() then positions it directly instead of
	/// integrating speed, and miss() ignores hits.
	/// </summary>
	private bool mIsKinematic = false;

	/// <summary>
	/// Cooldown in steps between bridge sounds; set to 6 and counted down only while grounded.
	/// </summary>
	private int mBridgeSound = 0;

	/// <summary>
	/// mCoinCount drives the coin sound (the third and later coins use the other sound); mCoinTimer
	/// is counted down on steps where nothing is picked up and clears the count when it reaches 0.
	/// </summary>
	private int mCoinCount = 0;
	private int mCoinTimer = 0;
	private int mCoinR = 0;
	/// <summary>
	/// Jumps left while caught in a web; each jump costs one and the web ends when the count
	/// reaches 0.
	/// </summary>
	private int mWebCount = 0;

	/// <summary>
	/// Steps the vehicle waits, centred in a cannon, before being fired; set to 30.
	/// </summary>
	private int mCannonWait = 0;
	private bool mIsVelocitySetByCannon = false;

	/// <summary>
	/// Set by a WALL miss; the next subFixedUpdate puts speed at the minimum limit, nudges the
	/// camera offset and clears it.
	/// </summary>
	private bool mIsCantMoveByWallHit = false;
	private bool mIsBlowing = false;
	/// <summary>
	/// Propeller lift ramp. A propeller jump sets it to 1, move() raises it each rising step up to
	/// 33 while adding lift, then sets it to 0 so normal gravity resumes.
	/// </summary>
	private int mPropellerUp;

	private bool mIsDX1Glider = false;
	private int mGoalTimer = 0;
	private float mStopPosY;
	private float mGoalPosY;

	/// <summary>
	/// Transformation animation frame: transforming items set it to 1, the owner advances it
	/// through UpdateHenshinFrame, and expiry of the jet, propeller or drill timer sets it back to
	/// 0.
	/// </summary>
	private int mHenshinFrame = 0;

	private bool mDragonStartJumpFlag = false;
	private bool mIsIceSheet = false;
	private float mIsIceSheetPosY = 0;
	private bool mNinjaDownFlag = false;

	/// <summary>
	/// Surface state re-read every step; updateFrame compares the new values with the previous ones
	/// to start and stop looping sounds.
	/// </summary>
	private bool onIce = false;
	private bool inWater = false;
	private bool onQuickSand = false;
	private int jumpFrame = 0;

    //=================================
    //ミスった瞬間のマシンの位置等
    private float mMissPlayerPosX = 0;
	/// <summary>
	/// Separate trajectory for the rider after a WALL miss, integrated in move() and read through
	/// GetPlayerPosX, GetPlayerPosY and GetPlayerAngle.
	/// </summary>
	private float mMissPlayerPosY = 0;
	private float mMissPlayerSpeedX = 0;
	private float mMissPlayerSpeedY = 0;
	private float mMissPlayerAngle = 0;
	private int mMissPlayerChar = 0;

	private MainGame mMainGame = null; 
	private StageData mStage = null;
	/// <summary>
	/// Reciprocal of the visible half width in world units (HALF_WIDTH / cameraScale).
	/// subFixedUpdate multiplies speed differences by it to turn them into camera offset changes.
	/// </summary>
	private float mHalfWidthDivid;

	//カメラ関連
	private float mCamHorizontalOffset = 0.5f;//画面水平オフセット 0.5で画面の中央にマシン 0で右に0.5＋-1.0で左に振り切る
	/// <summary>
	/// Bound for mCamHorizontalOffset in both directions; initVehicle recomputes it from the screen
	/// aspect ratio.
	/// </summary>
	private float mCamHorizontalLimit = 0.95f;
	/// <summary>
	/// Amount the camera offset moves on the step after a wall hit.
	/// </summary>
	private const float mCamHorizontalOffsetSpeed = 0.666666666666667f / 100.0f;//補正との差

	//レスキューキャラで復活する場合の値/////////////////////////////////////////
	private bool IsResurrection = false;//復活判定時利用するフラグ
	/// <summary>
	/// True from ResurrectionControll(true) until the next ResurrectionControll call; while set,
	/// updateFrame rebuilds the vehicle each step at the rescue point.
	/// </summary>
	private bool IsResurrectionOperation =false;//復活用の操作が可能か
	/// <summary>
	/// Lets jump() accept a press regardless of the jump count; calcHeight clears it on landing
	/// unless MainGame.IsTempTank is set.
	/// </summary>
	private bool IsInfiniteJump = false;//無限ジャンプが有効か
	/// <summary>
	/// The window after a rescue ends: mCalledOperationResurrectionCounter counts its 300 steps,
	/// during which the vehicle cannot move down and touching items or mechanics cancels the
	/// window.
	/// </summary>
	private bool IsCalledOperationResurrection = false;//期間限定システム用復活の値
	private int mCalledOperationResurrectionCounter = 0;//期間限定システム用復活カウンター
	/// <summary>
	/// Height added to the rescue point while the rescue is being placed; set from outside through
	/// SetResurrectionY.
	/// </summary>
	private float mResurrectionY = 0;//レスキューＵＩで復活した場合の高さ
	/// <summary>
	/// Steps left in the follow-up window that keeps infinite jump and MainGame.IsTempTank on; set
	/// to 300 and counted down while IsReverberation holds.
	/// </summary>
	private int mTankSeltabexCounter = 0;//期間限定システム用復活終了用カウンター/タンク用

	private bool IsReverberation = false;//残響演出用

	/// <summary>
	/// Vertical adjustment set from outside; during the post-rescue window updateFrame adds it to
	/// mPosY and clears it, and any nonzero value blocks jump input.
	/// </summary>
	private float mControlY = 0;
	/// <summary>
	/// Last height reached while airborne under a ceiling; ResurrectionControll uses it as the
	/// lowest allowed rescue height when no floor is found.
	/// </summary>
	private float mLastInstPosY = 0;
    /// <summary>
    /// IsScreenControll marks the scripted slide to the rescue point. mScreenAdjustmentCount is the
    /// phase (0 slides X, 4 slides Y, 5 finishes; 1 to 3 are advanced from outside through the
    /// setter), and mScreenAdjustmentCountDirect counts steps inside phases 0 and 4.
    /// </summary>
    private bool IsScreenControll = false;
    private int mScreenAdjustmentCount = 0;
    private int mScreenAdjustmentCountDirect = 0;

    /// <summary>
    /// IsWallignored lets the vehicle pass walls during the post-rescue window; IsWallignoredCheck
    /// records that a wall was passed that way and is cleared once no wall is in the way.
    /// </summary>
    private bool IsWallignored = false;//壁判定有効フラグ
    private bool IsWallignoredCheck = false;//壁判定有効用確認フラグ

    /// <summary>
    /// Position history, newest in slot 0. Rescues read slot 8, the position eight recordings
    /// before the latest one.
    /// </summary>
    Vector3[] resurectionPos = new Vector3[24];
	private Vector3 missPos = new Vector3(0,0,0);
	/// <summary>
	/// One row of RESURRECTION_INDEX values per history slot, holding the power-up active when that
	/// slot was recorded.
	/// </summary>
	public float[][] ResurrectionParams = new float[24][];
    /// <summary>
    /// Number of filled history slots, capped at 23 so shifting never writes past index 23.
    /// </summary>
    private int resurectionCounter = 0;
	private const int resurectionCounterMax = 23;
	
	/// <summary>
	/// Columns of a ResurrectionParams row. GLIDER is a 1/0 flag; the others store a remaining
	/// timer, plus the jet ratio.
	/// </summary>
	public enum RESURRECTION_INDEX{
			GLIDER = 0
			, GLIDERCOUNT
			, JETCOUNT
			, JETRATIO		
			, PROPELLERCOUNT	
			, DRILLCOUNT
			, WINGCOUNT
			, FROGCOUNT	
			, NINJACOUNT	
			, DRAGONCOUNT
      , RABBITCOUNT
			, MAX 
	}
	//レスキューキャラで復活する場合の値/////////////////////////////////////////

	// ドラゴン用変数
    private bool isDragonInput = false;
    /// <summary>
    /// 0 selects touch steering and 1 key steering for the dragon.
    /// </summary>
    int mDragonType = 0;
    /// <summary>
    /// Table read by index mDragonActionUp or mDragonActionDown; the chosen entry p gives a
    /// vertical speed of sqrt(p * 25 * -sFlightGravityY). With the default gravity, 0.15 gives
    /// about 178 and the final 6 gives 1125, so holding longer climbs or dives faster.
    /// </summary>
    float[] dragonUpparams = { 0.15f, 0.15f, 0.15f, 0.15f, 0.15f, 0.15f, 0.3f, 0.3f, 0.3f,
                                    1.5f, 1.5f, 1.5f, 1.5f, 1.5f, 1.5f, 1.5f, 3f, 3f, 3f, 3f, 3f, 3f,3.5f, 3.5f, 3.5f, 3.5f,4f, 4f, 4f,  4.5f, 4.5f, 
                                    5f, 6f, 6f,6f, 6f, 6f, 6f, 6f,6f,6f};  

	/// <summary>
	/// Stores the game and stage the vehicle queries every step, then runs initVehicle so position,
	/// flags and the camera limit are ready before the first updateFrame.
	/// </summary>
	public SeltabexVehicle(MainGame mainGame, StageData stage)
	{
		mMainGame = mainGame;
		mStage = stage;
		initVehicle();
	}

	/// <summary>
	/// Marks a key as held; it stays held until resetKeys runs.
	/// </summary>
	public void setKey(int key){

		keys[key] = true;

	}

	public bool getKey(int key){

		return keys[key];

	}

	/// <summary>
	/// Clears every key flag; the class never clears them itself.
	/// </summary>
	public void resetKeys(){
		for (int i = 0; i < (int) KEYS.MAX_NUM; i++) {
			keys[i] = false;
		}
	}

	//------------
	public void setGravitys( int speed, int accel, int jHeight, int upFrame ,int airFrame, int downFrame )
	{
		// Derives all motion constants from stage values. With speed 28, jump height 300 and 16 up
		// and 16 down frames: jump speed 300*120/16 = 2250, rising gravity -2250*60/16 = -8437.5,
		// falling gravity the same, and slope drag a quarter of that, -2109.4.
		meter100 = speed;
		SELTABEX_VEHICLE_DEFAULT[0] = 40*meter100;
		SELTABEX_VEHICLE_DEFAULT[1] = 30*meter100;
		SELTABEX_VEHICLE_DEFAULT[2] = 50*meter100;
		
		sAccelerationX = accel;
		
		sJumpHeight = jHeight;
		sJumpFrames = upFrame;
		sAirFrames = airFrame;
		sDropFrames = downFrame;

		// Launch speed is twice the average speed needed to cover the height in upFrame frames
		// (height*60/frames*2), which a constant deceleration from that speed reaches in exactly
		// upFrame frames.
		sNormalJumpVelocityY = sJumpHeight*120f/sJumpFrames;
        sRivalJumpVelocityY = sNormalJumpVelocityY * 1.030f;
        sFlightGravityY = -sNormalJumpVelocityY*60/sJumpFrames;

		// Same construction for the fall, so a fall of the jump height takes downFrame frames.
		float h2 = sJumpHeight*120f/sDropFrames;
		sNormalGravityY = -h2*60/sDropFrames;

		sSpeedDown = sNormalGravityY*0.25f;
	}

	public void setGravitys( int speed, int accel, int jHeight, int upFrame ,int airFrame, int downFrame, int rivalJumpCount )
	{
		// jumpMax is written first because the six-argument overload never touches it.
		jumpMax = rivalJumpCount;
		setGravitys(speed, accel, jHeight, upFrame, airFrame, downFrame);
	}

    /// <summary>
    /// Marks this vehicle as a rival at the given X and snaps Y to layer 0's floor there. jumpMax
    /// goes back to 2, overriding any earlier setGravitys value.
    /// </summary>
    public void SetRival(float rivalPosX)
	{
		mIsRival = true;
		mPosX = rivalPosX;
		mPosY = mStage.GetHeightLayer(0, mPosX, mPosY, false, false);
		jumpMax = 2;
		mInvincible = false;
	}

	public void SetRival(float rivalPosX, float rivalPosY)
	{
		// The entry sound plays only while player control is enabled, so rivals placed during
		// setup are silent.
		if(mMainGame.IsCtrlEnable) {
			AudioManager.SeOut(SeDataIndex.SE_RIVAL_ENTER);
		}
		Debug.Log("SetRival -> ( "+ rivalPosX + ", " + rivalPosY + ")" );
		mIsRival = true;
		mPosX = rivalPosX;
		mPosY = rivalPosY;
		jumpMax = 2;
		mInvincible = false;
	}

	public bool IsRival()
	{
		return mIsRival;
	}

	public float getSpeedX()
	{
		return mSpeedX;
	}

	public void initVehicle()
	{
		// Full setup: sets the respawn point to X 0, Y -500, which resetVehicle turns into height
		// 0, then resets all state.
		mSeltabexVehicleType = SELTABEX_VEHICLE_TYPE_NORMAL;

		mMissPosX = 0;
		mMissPosY = -500;
		resetVehicle();

		// Landscape uses 9/16. The limit scales with how much wider the screen is than that: a
		// 1920x1080 screen gives 0.95 * 1.778 * 0.5625 = 0.95, and 2400x1080 gives about 1.19.
		float VIRTUAL_ASPECT = AppManager.IsPortrait() ? 16f * AppConst.PortraitGameViewport / 10f : 0.5625f;//9.0f/16.0f;
		mCamHorizontalLimit = 0.95f * Screen.width / Screen.height * VIRTUAL_ASPECT;

	}

	/// <summary>
	/// Clears motion, flags and items for a respawn. mIsRival is cleared too, so a rival needs
	/// SetRival again afterwards.
	/// </summary>
	public void resetVehicle()
	{
		mSeltabexVehicleType = SELTABEX_VEHICLE_TYPE_NORMAL;
		mInReverseGravity = false;
		mOldInReverseGravity = false;
		mReverseImage = 1.0f;
		mIsJumping = false;
		mIsManualJump = false;
		mIsFlight = false;
		mIsFalling = false;
		mIsVelocitySetBySwamp = false;
		mIsHanamizu = false;
		mIsVelocitySetByCannon = false;
		mIsRival = false;
		mIsMiss = false;
		mIsGoal = false;
		mInvincible = false;
		mIsCantMoveByWallHit = false;
		mIsDX1Glider = false;
		mIsIceSheet = false;
		mIsIceSheetPosY = 0.0f;

		mPlateauCounter = 0;

		// Respawns 500 above the last miss; a negative result is raised to 100, so a miss at -700
		// respawns at 100 rather than -200.
		mPosX = mMissPosX;
		mPosY = mMissPosY + 500;
		if(mPosY < 0){
			mPosY = 100;
		}
		mSpeedX = 0;
		mSpeedY = 0;
		mAngle = 0;
		mRoadAngle = 0;
		mWheelBase = 80;
		mCamHorizontalOffset = 0.5f;
		mSeltabexAnimeNo = 0;
		mSeltabexLayer = 0;
		mBridgeSound = 0;

		//coin初期化
		mCoinCount = 0;
		mCoinTimer = 0;
		isDragonInput = false;

		if(AppManager.IsPortrait()) {
			mCamHorizontalOffset = PORTRAIT_CAM_OFFSET_X;
		}

		mIsKinematic = false;

		// ResetItem ends by calling CalledOperationResurrection, so a reset during the post-rescue
		// window turns it into the infinite-jump follow-up window.
		ResetItem();

		mFrogSpeed = 1.0f;
		mJumpCount = 0;
		mRabbitJumpCount = mRabbitJumpPrecedeCount = 0;
		// Hopping mode allows three jumps; otherwise jumpMax keeps whatever value it already had.
		if(MainGame.IsHoppingSeltabex == true) {
			jumpMax = 3;
		}

		mIsJumpZoom = false;
		mIsItemZoom = false;

		// A boss reference survives a reset only on boss stages.
		if(MainGame.IsBoss == false) {
			mBoss = null;
		}


	}

	/// <summary>
	/// Records the height at the goal and the goal height, stops the music and plays the jingle for
	/// the current mode. mIsGoal then blocks jumps, misses and steering, and updateFrame stops once
	/// the vehicle is two half-widths past the camera.
	/// </summary>
	public void SetGoal(float goalY){
		mStopPosY = mPosY;
		mGoalPosY = goalY;
		AudioManager.StopBgm(0);

	  if (MainGame.IsRider){
	  	AudioManager.SeOut(SeDataIndex.SE_RIDER_GOAL_JINGLE);
	  }
	  else if (MainGame.IsCrayon) {
	 		 AudioManager.SeOut(SeDataIndex.SE_CRAYON_GOAL_JINGLE); 
   	}
   	else {
   		AudioManager.SeOut(SeDataIndex.SE_GOAL_JINGLE);
  	}
		mIsGoal = true;
	}

	/// <summary>
	/// mHenshinFrame is only advanced here, by the owner, after an item sets it to 1.
	/// </summary>
	public int GetHenshinFrame() { return mHenshinFrame; }
	public void UpdateHenshinFrame() { mHenshinFrame ++; }


	public float GetStopPosY(){
		return mStopPosY;
	}
	public float GetGoalPosY(){
		return mGoalPosY;
	}
	public bool IsGoalEnd(){
		return true;
	}
	public bool IsGoal(){
		return mIsGoal;
	}
	

	/// <summary>
	/// Debug line. Speed in cm/s times 3600/100000 gives km/h, so 1120 shows 40.32; then the layer,
	/// the height and the floor height, plus one line per active state flag.
	/// </summary>
	public string GetStatus()
	{
		string msg = (mSpeedX*3600/100000f)+ "Km/H("+mSeltabexLayer+") "+(int)mPosY+" "+((int)mStage.GetHeight(mPosX, mPosY, true))	+ "\n";
		
		if(mIsFlight) msg += "Flight\n";
		if(mIsFalling) msg += "Falling\n";
		if(mIsJumping) msg +="Jumping("+mJumpCount+")\n";
		if(mIsMiss) msg +="Miss";
		if(mIsGoal) msg +="GOAL";
		return msg;
	}

	public float GetPosX()
	{
		return mPosX;
	}

	/*占有エリアと段差の判定
	 * 坂道の時に下降中に段差が存在するとチャリがきれいに進んでくれない
	 * Rayで３方向を探すとなぜか処理落ちが発生したので、カメラ専用の処理へ変更
	 */
	public float GetCameraY(){
		// Looks for floor 1000 ahead on layer 0, then any layer, then 2000 ahead; heights below
		// -50000 mean no floor was found.
		float cY = mStage.GetHeightLayer(0, mPosX + 1000, mPosY, false, false);
      
		if(cY < -50000){
			cY = mStage.GetHeight(mPosX + 1000, mPosY + 10, false);
		}
		if(cY < -50000){
			cY = mStage.GetHeight(mPosX + 2000, mPosY + 10, false);
		}
		// The returned height is never more than 300 below the vehicle, so with no floor ahead the
		// camera aims at mPosY - 300.
		if(cY < mPosY - 300){
			return mPosY - 300;
		}
		return cY;
	}
	public void SetPosX(float posx)
	{
		mPosX = posx;
	}
	public void SetPosY(float posy)
	{
		mPosY = posy;
	}

	public void SetCameraOffset(float offset)
	{
		mCamHorizontalOffset = offset;
	}

	/// <summary>
	/// Returns only downward motion, as the distance covered in half a step; rising returns 0.
	/// </summary>
	public float GetCamaraSpeedY(){
		if(mSpeedY >= 0) return 0;
		return mSpeedY * sFixedTimeHalf;
	}

	public float GetPosY()
	{
		return mPosY;
	}

	public float GetAngle()
	{
		return mAngle;
	}

	public float GetPlayerPosX()
	{
		return mMissPlayerPosX;
	}

	public float GetPlayerPosY()
	{
		return mMissPlayerPosY;
	}

	public float GetPlayerAngle()
	{
		return mMissPlayerAngle;
	}

	public float GetWheelBase()
	{
		return mWheelBase;
	}

	public bool IsMiss()
	{
		return mIsMiss;
	}

    //ミスした理由を返す
    public int GetMissReason()
    {
        return mMissReason;
    }

    //ミス位置を返す
    public float GetMissPosX()
    {
        return mMissPosX;
    }

	public int GetSeltabexAnimeNo()
	{
		return mSeltabexAnimeNo;
	}

	public float GetCameraOffset()
	{
		return mCamHorizontalOffset;
	}

	public float GetJetTimer()
	{
		return mJetTimer;
	}

	public float GetFrogTimer()
	{
		return mFrogTimer;
	}

	int mFrogJumpPower = 0;
	public int GetFrogPower()
	{
		return mFrogJumpPower;
	}

	int mFrogAnime = 0;
	int mFrogAnimeTimer = 0;
	public int GetFrogAnime()
	{
		int frogAnime = 0;

		// Target frame: 0 while falling or after a manual jump, 6 while rising from an automatic
		// launch, and 4 whenever frog power is charging with fewer than two jumps used.
		if (mSpeedY < 0){
			frogAnime = 0;
		}
		else{
			if (mSpeedY > 0){
				if (!mIsManualJump) {
					frogAnime = 6;
				}else{
					frogAnime = 0;
				}
			}
		}
		if (mFrogJumpPower > 0 && mJumpCount < 2) {
			frogAnime = 4;
		}
		// While both target and frame are 0 the timer is held at 4 (5 after the increment), so the
		// first call after the target changes steps immediately instead of waiting six calls.
		if (frogAnime == 0 && mFrogAnime == 0) {
			mFrogAnimeTimer = 4;
		}
		mFrogAnimeTimer ++;
		// The frame moves one step toward the target every six calls.
		if (mFrogAnimeTimer >= 6) {
			mFrogAnimeTimer = 0;
			if (mFrogAnime < frogAnime){
				mFrogAnime ++;
			}else 	if (mFrogAnime > frogAnime){
				mFrogAnime --;
				// On the way down frame 4 is skipped unless 4 is the target, so 6 falls to 5, then
				// 3.
				if (frogAnime != 4 && mFrogAnime == 4) {
					mFrogAnime --;
				}
			}
		}

		return mFrogAnime;
	}

	public float GetRabbitTimer()
	{
		return mRabbitTimer;
	}

	public float GetGliderTimer()
	{
		return mGliderTimer;
	}

	public float GetNinjaTimer()
	{
		return mNinjaTimer;
	}

	public float GetPropellerTimer()
	{
		return mPropellerTimer;
	}

	public float GetDrillTimer()
	{
		return mDrillTimer;
	}

	public float GetWingTimer()
	{
		return mWingTimer;
	}

	public bool IsWingMode()
	{
		return mWingTimer > 0;
	}

	public float GetDragonTimer()
	{
		return mDragonTimer;
	}

	public float GetTumbleweedTimer()
	{
		return mTumbleweedTimer;
	}

	public float GetWebTimer()
	{
		return mWebTimer;
	}

	public float GetDreamVegasTimer()
	{
		return mDreamVegasTimer;
	}

	public float GetMaxFlaerTimer()
	{
		return mMaxFlareTimer;
	}

	public float GetPrismstoneRedTimer()
	{
		return mPrismStoneRedTimer;
	}

	public int GetPrismstoneRedGetCount()
	{
		return mPrismStoneRedGetCount;
	}

	public float GetPrismstoneYellowTimer()
	{
		return mPrismStoneYellowTimer;
	}

	public int GetPrismstoneYellowGetCount()
	{
		return mPrismStoneYellowGetCount;
	}

	public float GetPrismstoneBlueTimer()
	{
		return mPrismStoneBlueTimer;
	}

	public int GetPrismstoneBlueGetCount()
	{
		return mPrismStoneBlueGetCount;
	}

	public float GetPrincessPrecureCureFloraTimer()
	{
		return mPrincessPrecureCureFloraTimer;
	}	

	public float GetPrincessPrecureCureMermaidTimer()
	{
		return mPrincessPrecureCureMermaidTimer;
	}

	public float GetPrincessPrecureCureTwinkleTimer()
	{
		return mPrincessPrecureCureTwinkleTimer;
	}

	/// <summary>
	/// swampFrame and hanamizuFrame count 1 to 6 and wrap to 0 while inside the matching area, and
	/// are set to 0 on leaving; swampHeight is refreshed from the stage on each step inside.
	/// </summary>
	int swampFrame = 0;
	int hanamizuFrame = 0;
	float swampHeight = 0;
	public bool InSwamp()
	{
		return swampFrame > 0;
	}

	public bool InHanamizu()
	{
		return hanamizuFrame > 0;
	}

	public float GetSwampHeight()
	{
		return swampHeight;
	}

	public int GetJumpCount()
	{
		return mJumpCount;
	}
	
	public void SetCoinR(int r)
	{
		mCoinR = r;
	}

    public int GetDragonType()
    {
        return mDragonType;
    }

    //ドラゴンの炎を1秒あたり2発出す
    public bool CheckAndResetDragonFireTimer()
    {
        // Returns true at most once per 1/sDragonFirePerSec seconds while a dragon is active;
        // updateFrame counts the fire timer down, so the caller should fire only on true.
        if (mDragonTimer > 0 && mDragonFireTimer <= 0) {
            mDragonFireTimer = 1.0f / sDragonFirePerSec;
            return true;
        }

        return false;
    }

    private int stopCount = 3;
    /// <summary>
    /// Being stepped on freezes horizontal speed for 10 steps (subFixedUpdate zeroes it while
    /// stopTime &gt; 0) and counts as a CRASH miss.
    /// </summary>
    public void Stepped()
    {
        stopTime = 10;
        miss(2);
    }

    private int stopTime;
    public bool IsStepped()
    {
        return stopTime > 0;
    }

    public bool IsIceSheet()
    {
        return mIsIceSheet;
    }

    public bool GetInWater()
    {
        return inWater;
    }
 

	#region キャラクター昇天系
	public bool GetResurrection()
	{
		return IsResurrection;
	}
	public void SetResurrection(bool valuse)
	{
		IsResurrection = valuse;
	}

	public bool GetResurrectionOperation()
	{
		return IsResurrectionOperation;
	}

	public void SetResurrectionOperation(bool valuse)
	{
		IsResurrectionOperation = valuse;
	}

	public float GetResurrectionY() { return mResurrectionY; }

	public void SetResurrectionY(float valuse) { mResurrectionY = valuse; }

	public float GetControlY() { return mControlY; }

	public void SetControlY(float  valuse) { mControlY = valuse; }

	public bool GetCalledOperationResurrection() { return IsCalledOperationResurrection; }

	public void SetCalledOperationResurrection(bool valuse) { IsCalledOperationResurrection = valuse; }

	public bool GetWallignored() { return IsWallignored; }

	public void SetWallignored(bool valuse) { IsWallignored = valuse; }

	public bool GetScreenControll() { return IsScreenControll; }

	public void SetScreenControll(bool valuse) { IsScreenControll = valuse; }

	public bool GetInfiniteJump() { return IsInfiniteJump; }
	
	public void SetInfiniteJump(bool valuse) { IsInfiniteJump = valuse; }

	public int GetScreenAdjustmentCount() { return mScreenAdjustmentCount; }

	public void SetScreenAdjustmentCount(int valuse) { mScreenAdjustmentCount = valuse; }

	//---
	private Boss mBoss;

	public void SetBoss(Boss valuse) { mBoss = valuse; }

	public Boss GetBoss() { return mBoss; }
	//---

	public void ResurrectionControll(bool valuse)
	{

		// Nothing happens without a recorded miss position, or during the post-rescue window.
		if(missPos.x == 0 && mMissPosX == 0) return;
		if(IsCalledOperationResurrection == true) return;

		// Starting a rescue; a call while one is already running falls through to the else branch
		// and ends it, whatever the argument.
		if(valuse == true && IsResurrectionOperation == false)
		{
			IsResurrectionOperation = true;
			IsInfiniteJump = true;
			IsResurrection = true;

			// The rescue point starts from history slot 8, the position eight recordings before
			// the miss.
			float PosY = resurectionPos[8].y;
			float StExhaVeri = -10000;
			float BuExhaVeri = -10000;
            float eE = 0;
            eE = mStage.GetCeiling(resurectionPos[8].x, PosY);

			// Samples floors 150 apart for 19 points ahead from far above, keeping the highest. An
			// improvement found after the tenth sample ends the scan, so a late rise is taken
			// without searching further.
			for (int StExha = 1; StExha < 20; StExha ++)
			{
				StExhaVeri = mStage.GetHeight(resurectionPos[8].x + StExha * 150, PosY + 10000, false);
				if (StExhaVeri > -10000 && BuExhaVeri <= StExhaVeri)
				{
					BuExhaVeri = StExhaVeri; 
					if (StExha > 10) break;
				}
			}
			// If the last sample found no floor, one more sample 5000 ahead may still raise the
			// best height.
			if (StExhaVeri <= -10000)
			{
				StExhaVeri = mStage.GetHeight(resurectionPos[8].x + 5000, PosY + 10000, false);
				if (BuExhaVeri <= StExhaVeri)
				{
					BuExhaVeri = StExhaVeri; 
				}
			}
            // A ceiling below the chosen floor pulls the target 500 under the ceiling.
            if (eE < BuExhaVeri)
            {
                BuExhaVeri = eE - 500;
            }
			// With a floor found the vehicle goes there; otherwise it keeps the recorded height,
			// but not lower than the last height seen in the air.
			if (BuExhaVeri > -10000) PosY = BuExhaVeri;
			else
			{
				if (PosY <= BuExhaVeri) PosY = BuExhaVeri;
				if (PosY < mLastInstPosY ) PosY = mLastInstPosY;
			}

			// 70 of clearance so the vehicle starts above the floor it is placed on.
			resurectionPos[8].y = PosY + 70;

			IsScreenControll = true;
			missPos.x= mMissPosX;
			missPos.y = mMissPosY;
			IsWallignored = true;
			MainGame.IsTempTank = true;
			IsReverberation = false;

      // initVehicle clears the miss and every flag, so the miss position is put back right after;
      // the screen-control phase then slides the vehicle from there toward slot 8.
      initVehicle();
      mPosX = missPos.x;
      mPosY = missPos.y;
			mScreenAdjustmentCountDirect = 0;
			mScreenAdjustmentCount = 0;
		}
		else if(IsResurrectionOperation == true)
		{
			// Ends the placement: the vehicle starts with upward speed 250 and no jumps used, the
			// miss record is cleared, and the 300-step post-rescue window begins.
			IsResurrectionOperation = false;
			IsResurrection = false;
			mSpeedY = 0;
			mAngle = 0;
			mMissPosX = 0;
			mMissPosY = -500;
			mSpeedX = 0;
			mSpeedY = 0;
			mRoadAngle = 0;
			mRoadAngle = 0.8f;
			mSpeedY = 250;
			mIsJumping = false;
			mIsFlight = false;
			mIsFalling = false;
			resetJumpCount();
			// 300 steps is five seconds at the fixed 1/60 step.
			IsCalledOperationResurrection = true;
			mCalledOperationResurrectionCounter = 300;
			mControlY = 0;
			mResurrectionY = 0;

			resurectionCounter =0;
		}
	}

	public void CalledOperationResurrection() {
		// Turns the post-rescue window into the follow-up window: 300 steps of infinite jump and
		// MainGame.IsTempTank, counted down by updateFrame. Jumping, entering a cannon, bouncing
		// on a trampoline and ResetItem all trigger it.
		if (IsCalledOperationResurrection == false) return;

		mCalledOperationResurrectionCounter = 0;
		IsCalledOperationResurrection = false;
		mMainGame.ResetResUI();
		IsInfiniteJump = true;
		MainGame.IsTempTank = true;
		IsReverberation = true;
		mTankSeltabexCounter = 300;
	}

	/// <summary>
	/// Cancels both rescue windows at once; calcHeight calls it when the vehicle touches items,
	/// wind or mechanics during the post-rescue window.
	/// </summary>
	public void CalledResurrection_Reset() {
		mCalledOperationResurrectionCounter = 0;
		IsCalledOperationResurrection = false;
		mMainGame.ResetResUI();
		IsInfiniteJump = false;
		MainGame.IsTempTank = false;
		IsReverberation = false;
		mTankSeltabexCounter = 0;
	}
	#endregion

	//フレームを進めるペースを60fpsで指定
	public void updateFrame(int cursorKey, int jumpKey, int jumpLevel)
	{
		// Jump input is dropped while the owner is moving the vehicle vertically during a rescue.
		if (mControlY != 0) {					//キャラを昇天操作している時はジャンプ受け付けない
			jumpKey = 0;
		}

		// The first jump press in the post-rescue window only converts the window and is then
		// consumed.
		if(jumpKey != 0 && IsCalledOperationResurrection == true)
		{
			CalledOperationResurrection ();
			jumpKey = 0;
		}
    // Scripted slide: input is ignored and the miss state is held off while the vehicle moves into
    // place.
    if (IsScreenControll) // 復活判定
    {
			jumpKey = 0;
			mIsJumping = false;
			resurectionCounter = 0;
			mJumpInterval = 0;
			mJumpResetTimer = 0;
			mIsMiss = false;

			// Each step covers 10 percent of the remaining distance; after 33 steps in phase 0
			// about 3 percent of the X gap is left, and after 49 steps in phase 4 under 1 percent
			// of the Y gap.
			if (mScreenAdjustmentCount == 0
				|| mScreenAdjustmentCount == 4
				)
			{
				float screenAdjustmentAXis = resurectionPos[8].x - mPosX;
				if (mScreenAdjustmentCount == 0)
				{
					screenAdjustmentAXis *= 0.1f;
					mPosX += screenAdjustmentAXis ;
					mScreenAdjustmentCountDirect ++;
				}
				else if(mScreenAdjustmentCount == 4)
				{
					float screenAdjustmentAXisY = resurectionPos[8].y - mPosY;
					screenAdjustmentAXisY *= 0.1f;
					mPosY += screenAdjustmentAXisY ;
					mScreenAdjustmentCountDirect ++;
				}

			}

			// The step counters move the phase on from 0 to 1 and from 4 to 5; phases 1 to 3 have
			// to be advanced from outside.
			if(mScreenAdjustmentCount == 0 && mScreenAdjustmentCountDirect > 32)
			{
				mScreenAdjustmentCountDirect = 0;
				mScreenAdjustmentCount = 1;
			}
			else if(mScreenAdjustmentCount == 4 && mScreenAdjustmentCountDirect > 48)
			{
				mScreenAdjustmentCountDirect = 0;
				mScreenAdjustmentCount = 5;
			}

			else if(mScreenAdjustmentCount == 5)
			{
				// Phase 5 tells the game to show the restart UI and ends screen control.
				mMainGame.OnPrintReStart_FromNGUI(true);
				IsScreenControll = false;
			}
		}
    else if (IsResurrectionOperation) // 昇天操作
		{
			// The vehicle is rebuilt at the rescue point every step, so nothing the player does
			// moves it until the rescue ends.
			jumpKey = 0;
			mIsJumping = false;
			initVehicle();
			mPosX = resurectionPos[8].x;
			mPosY = resurectionPos[8].y + mResurrectionY;

			// Restores the power-up recorded with slot 8, each step, because initVehicle has just
			// cleared it.
			RestackSpecialSeltabexState();

			mAngle = 0;
      float fC = mPosY;
      float eE = 0;
      if (!mInReverseGravity) {
        eE = mStage.GetCeiling(mPosX, fC);
      }
      else {
        eE = mStage.GetCeilingInReverseGravity(mPosX, fC);
      }

      IsWallignored = true;
      resurectionCounter = 0;
			mJumpInterval = 0;
			mJumpResetTimer = 0;
			mIsMiss = false;
    }

    // During the post-rescue window the item is restored and the owner's vertical adjustment
    // applied each step; when the counter runs out, the follow-up window starts, the miss position
    // is forgotten and walls count again.
    if (IsCalledOperationResurrection)
		{
			RestackSpecialSeltabexState();
			mPosY += mControlY;
			mControlY = 0;
			mCalledOperationResurrectionCounter--;
			if (mCalledOperationResurrectionCounter < 0)
			{
				mCalledOperationResurrectionCounter = 0;
				IsCalledOperationResurrection = false;
				mMainGame.ResetResUI();
				missPos.y = missPos.x = 0;
				IsScreenControll = false;
				MainGame.IsTempTank = true;
				IsReverberation = true;
				mTankSeltabexCounter = 300;
				IsWallignored = false;
				resurectionCounter = 0;
			}
		}

    // Ends infinite jump and the temporary tank state after its 300 steps.
    if (IsReverberation)
		{
			mTankSeltabexCounter--;
			if (mTankSeltabexCounter < 0)
			{
				mTankSeltabexCounter = 0;
				IsInfiniteJump = false;
				MainGame.IsTempTank = false;
				IsReverberation =false;
	
				missPos.y = missPos.x = 0;
			}
		}

		// Both counters run every step, including those where the function returns early below.
		mJumpInterval ++;
		mJumpResetTimer --;
		
		// After the goal, updates stop once the vehicle is more than 2 * HALF_WIDTH right of the
		// camera.
		if (mIsGoal && mPosX-mMainGame.cameraX > mMainGame.HALF_WIDTH*2)
			return;
		onIce = mStage.IsIce(mPosX, mSeltabexLayer);
		bool inWaterPre = inWater;
		bool swampPre = mIsVelocitySetBySwamp;
		bool quickSandPre = onQuickSand;
		bool hanamizuPre = mIsHanamizu;

		// Eases the flip value one tenth per step (one fifth for rivals), so a full turn from 1 to
		// -1 takes 20 steps (10 for a rival).
		float addImageRate = 0.1f;
		if (mIsRival) {
			addImageRate = 0.2f;
		}
		if (mInReverseGravity) {
			if (mReverseImage > -1.0f) {
				mReverseImage -= addImageRate;
			}
			else {
				mReverseImage= -1.0f;
			}
		}
		else {
			if (mReverseImage < 1.0f) {
				mReverseImage += addImageRate;
			}
			else {
				mReverseImage= 1.0f;
			}
		}
		// One surface code per step decides water, quicksand, swamp, the nose-water area and ice
		// sheet, and code 3 is an immediate CRASH miss.
		int ws = mStage.IsWaterOrQuickSand(mPosX, mPosY);
		inWater = ws == 1 ? true : false;
		if (ws == 3) {
			miss(2);
		}
		onQuickSand = ws == 2 ? true : false;
		mIsVelocitySetBySwamp = ws == 4 ? true : false;
		mIsIceSheet = ws == 6 ? true : false;

		// Sounds start on the step the vehicle enters an area and stop on the step it leaves, by
		// comparing with the value saved before the re-read.
		if (mIsVelocitySetBySwamp){
			if (!swampPre) {
				AudioManager.SeOut(SeDataIndex.SE_DIVE_IN);
				AudioManager.SeOutWithLoop (SeDataIndex.SE_SWAMP);
			}
			swampFrame = (swampFrame + 1) % 7;
			swampHeight = mStage.IsSwampHeight();
		}
		else {
			if (swampPre) {
				AudioManager.SeStop (SeDataIndex.SE_SWAMP);
			}
			swampFrame = 0;
		}
		mIsHanamizu = ws == 5 ? true : false;

		if (mIsHanamizu){
			if (!hanamizuPre) {
				AudioManager.SeOut(SeDataIndex.SE_DIVE_IN);
				AudioManager.SeOutWithLoop (SeDataIndex.SE_SWAMP);
			}
			hanamizuFrame = (hanamizuFrame + 1) % 7;
			swampHeight = mStage.IsSwampHeight();
		}
		else {
			if (hanamizuPre) {
				AudioManager.SeStop (SeDataIndex.SE_SWAMP);
			}
			hanamizuFrame = 0;
		}

		// Entering water restores all jumps, limits a fall to 300 down and caps speed at 40
		// percent of the maximum.
		if (!inWaterPre && inWater) {
			AudioManager.SeOut(SeDataIndex.SE_DIVE_IN);

			ResetOtherJumpCount();
			mJumpCount = 0;
			if(!mIsRival) {
				mMainGame.SetMySeltabexEffect(mJumpCount);
			}
			if (mSpeedY < -300) {
				mSpeedY = -300;
			}
			// With normal values the cap is (1400 + base) * 0.4, which is 560 when base is 0.
			localRightKeyVelocityLimit = SELTABEX_VEHICLE_DEFAULT[mSeltabexVehicleType*3 + 2] + stageBaseSpeed;
			localRightKeyVelocityLimit *= 0.4f;
			if (mSpeedX > localRightKeyVelocityLimit) {
				mSpeedX = localRightKeyVelocityLimit;
			}
		}
		else if (inWaterPre && !inWater) {
			AudioManager.SeOut( SeDataIndex.SE_DIVE_IN );
		}

		if (!quickSandPre && onQuickSand) {
			AudioManager.SeOutWithLoop (SeDataIndex.SE_QUICKSAND);
		}
		else if (quickSandPre && !onQuickSand) {
			AudioManager.SeStop (SeDataIndex.SE_QUICKSAND);
		}
		
		//ライバルの場合 キー操作に応じた移動ができない
		if(mIsRival)
		{
			// Rivals get no steering, and autoPilot stands in for jump input before moving.
			subFixedUpdate(0);
            autoPilot();
			move();
		}
		else
		{
			// Recomputed each step because the camera scale can change.
			mHalfWidthDivid = 1.0f/((mMainGame.HALF_WIDTH)/mMainGame.cameraScale);
			float w = new float();
			float h = new float();
			w = mWheelBase*Mathf.Cos(mAngle*MathUtil.FACTOR)/2;
			h = mWheelBase*Mathf.Sin(mAngle*MathUtil.FACTOR)/2;
			// Positive means the player landed on a rival: bounce at half jump speed with all
			// jumps restored. Negative means a crash, with horizontal speed frozen for 5 steps.
			int onRival = mMainGame.CheckRival( mPosX, mPosY, w, h, mSpeedY, mIsJumping || mIsFlight || mIsFalling);
			if(onRival > 0)
			{
				print("OnRival");
				mSpeedY = sNormalJumpVelocityY*0.5f;
				mJumpResetTimer = 0;
				mJumpCount = 0;
				ResetOtherJumpCount();
				mMainGame.SetMySeltabexEffect(mJumpCount);
			}else if(onRival < 0){
				print("Crash by Rival");
				miss(CRASH);
                stopTime = 5;//ライバルぶつかった時の移動力調整
			}
      // jumpLevel 1 means the jump button is held. For a frog, a fresh UP press starts the charge
      // at 3 and later held steps add 3 up to 120, consuming the press so no ordinary jump fires.
      if (jumpLevel == 1)
			{
        if (mFrogTimer > 0 && mFrogJumpPower == 0) {
          if (jumpKey == (int)CNControl.BUTTONCODE.UP) {//初期入力
            mFrogJumpPower += 3;
            jumpKey = 0;
          }
        }
        else if (mFrogTimer > 0 && mJumpCount < 2) {
          mFrogJumpPower += 3;
          if (mFrogJumpPower > 120) {
            mFrogJumpPower = 120;
          }
          jumpKey = 0;
        }
      }
      else
			{
        // Releasing fires a charged frog jump if fewer than two were used; power is always cleared
        // afterwards. A quick tap gives power 3, below the 20 needed for the charged formula.
        if (mFrogTimer > 0 && mJumpCount < 2 && mFrogJumpPower > 0) {
          jump();
          mFrogAnimeTimer = 6;
          jumpKey = 0;
        }
        mFrogJumpPower = 0;
      }
      // A press buffered before landing becomes a real jump press once the landing window opens;
      // otherwise the buffer counts down.
      if (mRabbitTimer > 0) {
        if (mRabbitJumpCount > 0) {
          if (mRabbitJumpPrecedeCount > 0) {
            mRabbitJumpPrecedeCount = 0;
            jumpKey = (int)CNControl.BUTTONCODE.UP;
          }
        }
        else
        {
          if (mRabbitJumpPrecedeCount > 0) {
            mRabbitJumpPrecedeCount--;
          }
        }
      }
      // Only UP triggers jump(); the frog and rabbit handling above may have replaced or consumed
      // the key.
      if (jumpKey == (int)CNControl.BUTTONCODE.UP) {
        jump();
      }
			subFixedUpdate(cursorKey);
			move();

			// Power-up timers run in seconds. Reaching zero plays the end sound for the current
			// mode and, for zooming items, gives the zoom back unless a jump zoom still owns the
			// camera.
			if (mJetTimer > 0) {
				mJetTimer-=sFixedTime;
				if (mJetTimer < 0) {
					if (MainGame.IsRider){
						AudioManager.SeOut(SeDataIndex.SE_RIDER_ITEM_EQUIP_OFF);
					}
					else if (MainGame.IsCrayon) {
						AudioManager.SeOut(SeDataIndex.SE_CRAYON_TRANSFORM_OFF);
					}
					else {
						AudioManager.SeOut(SeDataIndex.SE_ITEM_EQUIP);								
					}
					mJetTimer = 0;
					mHenshinFrame = 0;
				}
			}
			if (mGliderTimer > 0) {
				mGliderTimer-=sFixedTime;
				if (mGliderTimer <= 0) {
					if (MainGame.IsRider) {
						AudioManager.SeOut(SeDataIndex.SE_RIDER_ITEM_EQUIP_OFF);
					}
					else if (MainGame.IsCrayon) {
						AudioManager.SeOut(SeDataIndex.SE_CRAYON_TRANSFORM_OFF);
					}
					else {
					AudioManager.SeOut(SeDataIndex.SE_ITEM_EQUIP);								
					}
					mGliderTimer = 0;
					if (mIsItemZoom) {
						mIsItemZoom = false;
						if (!mIsJumpZoom) {
							mMainGame.ChangeCameraReset(16);
						}
					}
				}
			}

			if (mNinjaTimer > 0)
			{
				mNinjaTimer -= sFixedTime;
                if (mNinjaTimer < 0) {
                    AudioManager.SeOut(SeDataIndex.SE_ITEM_EQUIP);
					mNinjaTimer = 0;
                }
			}

			if (mPropellerTimer > 0) {
				mPropellerTimer-=sFixedTime;
				if (mPropellerTimer <= 0) {
					if (MainGame.IsRider) {
						AudioManager.SeOut(SeDataIndex.SE_RIDER_ITEM_EQUIP_OFF);
					}
					else if (MainGame.IsCrayon) {
						AudioManager.SeOut(SeDataIndex.SE_CRAYON_TRANSFORM_OFF);
					}
					else {
						AudioManager.SeOut(SeDataIndex.SE_ITEM_EQUIP);								
					}
					mPropellerTimer = 0;
					mPropellerUp = 0;
					mHenshinFrame = 0;
					if (mIsItemZoom) {
						mIsItemZoom = false;
						if (!mIsJumpZoom) {
							mMainGame.ChangeCameraReset(16);
						}
					}
				}
			}

			if (mWingTimer > 0) {
				mWingTimer-=sFixedTime;
				if (mWingTimer < 0) {
					if (MainGame.IsRider){
						AudioManager.SeOut(SeDataIndex.SE_RIDER_ITEM_EQUIP_OFF);
					}
					else if (MainGame.IsCrayon) {
						AudioManager.SeOut(SeDataIndex.SE_CRAYON_TRANSFORM_OFF);
					}
					else {
						AudioManager.SeOut(SeDataIndex.SE_ITEM_EQUIP);								
					}
					mWingTimer = 0;
				}
			}
			// A dragon keeps the vehicle level unless a miss is spinning it.
			if (mDragonTimer > 0) {
                if (!mIsMiss)
                {
					mAngle = 0;
                }	
                mDragonStartJumpFlag = false;
                if (mDragonType == 0)
                {
                    isDragonInput = false;
                    // Any touch not over the virtual pad counts as dragon input when pad mode is
                    // on.
                    for (int i = 0; i < Input.touches.Length; i++)
                    {
						Touch t = Input.touches[i];
						TouchPhase phase = t.phase;
						int fingerID = t.fingerId;
						int x = (int) t.position.x;
						int y = (int) t.position.y;
						//UI判定
						if(MainGame.IsHandleSeltabex && mMainGame.virtualPad.IsTouch(fingerID) && mMainGame.virtualPad.Contains(t.position)){
							continue;
						}
						//UIでないと判定
						isDragonInput = true;
                    }

                    // Holding climbs with speed growing by table step, releasing dives the same
                    // way; switching direction restarts the other counter from 0.
                    if (isDragonInput)
                    {
	                    mDragonActionDown = 0;
	                    mDragonActionUp += 1;
	                    if (mDragonActionUp > dragonUpparams.Length - 1) mDragonActionUp = dragonUpparams.Length - 1;
	                    float dragonUpCount = dragonUpparams[(int)mDragonActionUp];
	                    mSpeedY = Mathf.Sqrt(dragonUpCount * 25 * -sFlightGravityY);

                    }
                    else
                    {
	                    mDragonActionUp = 0;
	                    mDragonActionDown += 1;
	                    if (mDragonActionDown > dragonUpparams.Length - 1) mDragonActionDown = dragonUpparams.Length - 1;
	                    float dragonUpCount = dragonUpparams[(int)mDragonActionDown];
	                    mSpeedY = Mathf.Sqrt(dragonUpCount * 25 * -sFlightGravityY) * -1f;
                    }
                }
                else if (mDragonType == 1 && mDragonTimer < 9.0f)
                {
                    // Key steering starts only after the first second (timer below 9 of 10), with
                    // a fixed speed of sqrt(50 * 8437.5), about 650, up or down.
                    if (keys[(int)KEYS.KEY_UP])
                    {
	                    mSpeedY = Mathf.Sqrt(50 * -sFlightGravityY);
                    }
                    if (keys[(int)KEYS.KEY_DOWN])
                    {
	                    mSpeedY = Mathf.Sqrt(50 * -sFlightGravityY) * -1f;
                    }
                }
										
				// The wheel animation cycles through 25 frames in DX3 mode outside the
				// collaboration grand prix, and 24 frames otherwise.
				if(AppManager.isCollaboGP() == true && MainGame.IsGrandPrix == true)
				{
					mSeltabexAnimeNo = (mSeltabexAnimeNo+1)%24;
				}else{
					if (MainGame.IsDX3) {
						mSeltabexAnimeNo = (mSeltabexAnimeNo+1)%25;
					}
					else {
						mSeltabexAnimeNo = (mSeltabexAnimeNo+1)%24;
					}
				}
			    // The fire timer runs down with the dragon timer, so CheckAndResetDragonFireTimer
			    // can return true again.
			    mDragonTimer-=sFixedTime;
                mDragonFireTimer-=sFixedTime;
				if (mDragonTimer < 0) {
                    AudioManager.SeOut(SeDataIndex.SE_ITEM_EQUIP);
					mDragonTimer = 0;
				}
			}

			// Frog speed is halved while the frog lasts and then recovers over 60 steps.
			if (mFrogTimer > 0) {
				mFrogSpeed = 0.5f;
				mFrogTimer-=sFixedTime;
				if (mFrogTimer <= 0) {
					if (MainGame.IsRider) {
						AudioManager.SeOut(SeDataIndex.SE_RIDER_ITEM_EQUIP_OFF);
					}
					else if (MainGame.IsCrayon) {
						AudioManager.SeOut(SeDataIndex.SE_CRAYON_TRANSFORM_OFF);
					}
					else {
						AudioManager.SeOut(SeDataIndex.SE_ITEM_EQUIP);								
					}
					mFrogTimer = 0;
					mFrogJumpPower = 0;
					if (mIsItemZoom) {
						mIsItemZoom = false;
						if (!mIsJumpZoom) {
							mMainGame.ChangeCameraReset(16);
						}
					}
				}
			}else if (mFrogSpeed < 1.0f) {
				mFrogSpeed += sFixedTimeHalf;
				if (mFrogSpeed > 1.0f) {
					mFrogSpeed = 1.0f;
				}
			}

      if (mRabbitTimer > 0)
      {
        mRabbitTimer -= sFixedTime;
        // The rabbit landing window closes after its steps run out, and the jump count then
        // returns to 0 so the next press is a first rabbit jump.
        if (mRabbitJumpCount > 0)
        {
          mRabbitJumpCount--;
          if (mRabbitJumpCount <= 0)
          {
            mJumpCount = 0;
          }
        }
        if (mRabbitTimer < 0)
        {
          AudioManager.SeOut(SeDataIndex.SE_ITEM_EQUIP);
          mRabbitTimer = 0;
          mRabbitJumpCount = 0;
        }
      }

			if (mDrillTimer > 0) {
				mDrillTimer -= sFixedTime;
				if (mDrillTimer < 0) {
					if (MainGame.IsRider) {
						AudioManager.SeOut(SeDataIndex.SE_RIDER_ITEM_EQUIP_OFF);
					}
					else if (MainGame.IsCrayon) {
						AudioManager.SeOut(SeDataIndex.SE_CRAYON_TRANSFORM_OFF);
					}
					else {
						AudioManager.SeOut(SeDataIndex.SE_ITEM_EQUIP);								
					}
					mHenshinFrame = 0;
					mDrillTimer = 0;
				}
			}

			if (mTumbleweedTimer > 0) {
				mTumbleweedTimer-=sFixedTime;
				if (mTumbleweedTimer < 0) {
					mTumbleweedTimer = 0;
				}
			}

			if (mWebTimer > 0) {
				mWebTimer -= sFixedTime;
				if (mWebTimer < 0) {
					mWebTimer = 0;
				}
			}

			if (mDreamVegasTimer > 0) {
				mDreamVegasTimer -= sFixedTime;
				if (mDreamVegasTimer < 0) {
					mDreamVegasTimer = 0;
				}
			}

			if (mMaxFlareTimer > 0) {
				mMaxFlareTimer -= sFixedTime;
				if (mMaxFlareTimer < 0) {
					mMaxFlareTimer = 0;
				}
			}

			// When a stone effect ends, the game's spotlight order is reset and that colour's
			// count starts again from 0.
			if (mPrismStoneRedTimer > 0) {
				mPrismStoneRedTimer -= sFixedTime;
				if (mPrismStoneRedTimer < 0) {
					mMainGame.resetPriparaSpotLightOrder();
					mPrismStoneRedTimer = 0;
					mPrismStoneRedGetCount=0;
				}
			}

			if (mPrismStoneYellowTimer > 0) {
				mPrismStoneYellowTimer -= sFixedTime;
				if (mPrismStoneYellowTimer < 0) {
					mMainGame.resetPriparaSpotLightOrder();
					mPrismStoneYellowTimer = 0;
					mPrismStoneYellowGetCount=0;
				}
			}

			if (mPrismStoneBlueTimer > 0) {
				mPrismStoneBlueTimer -= sFixedTime;
				if (mPrismStoneBlueTimer < 0) {
					mMainGame.resetPriparaSpotLightOrder();
					mPrismStoneBlueTimer = 0;
					mPrismStoneBlueGetCount=0;
				}
			}

			if (mPrincessPrecureCureFloraTimer > 0) {
				mPrincessPrecureCureFloraTimer -= sFixedTime;
				if (mPrincessPrecureCureFloraTimer < 0) {
					mPrincessPrecureCureFloraTimer = 0;
				}
			}

			if (mPrincessPrecureCureMermaidTimer > 0) {
				mPrincessPrecureCureMermaidTimer -= sFixedTime;
				if (mPrincessPrecureCureMermaidTimer < 0) {
					mPrincessPrecureCureMermaidTimer = 0;
				}
			}

			if (mPrincessPrecureCureTwinkleTimer > 0) {
				mPrincessPrecureCureTwinkleTimer -= sFixedTime;
				if (mPrincessPrecureCureTwinkleTimer < 0) {
					mPrincessPrecureCureTwinkleTimer = 0;
				}
			}
      
			// Counts steps since the goal.
			if (mIsGoal) {
				mGoalTimer++;
			}

		}
		// Boss contact is checked every step except during the scripted slide; history is recorded
		// only while the vehicle is alive and no rescue is running, so slot 8 never holds a rescue
		// position.
		if (!IsScreenControll) SeltabexHitToBoss(GetBoss());
		if (!IsScreenControll && !IsResurrection && !mIsMiss) ResurrectionUpdate();
	}

	float localDefaultVelocity;
	float localLeftKeyVelocityLimit;
	float localRightKeyVelocityLimit;
	bool moveLeftOrRight = false;
    int noMoveTimer = 0;
	/// <summary>
	/// Computes horizontal speed and camera offset from the cursor key. Nothing changes during a
	/// miss or while a rescue is being placed.
	/// </summary>
	void subFixedUpdate( int cursorKey ){
		if (mIsMiss) {
			return ;
		}
    if (IsResurrectionOperation) return;

		// Dropping 1000 below the camera's lower limit is a FALL miss.
		if (mPosY < mMainGame.GetCameraDownLimit() - 1000) {
			miss(FALL);
			return;
		}

		// Normal values give cruising 1120, minimum 840 and maximum 1400, all plus stageBaseSpeed.
		localDefaultVelocity = SELTABEX_VEHICLE_DEFAULT[mSeltabexVehicleType*3] + stageBaseSpeed;
		localLeftKeyVelocityLimit = SELTABEX_VEHICLE_DEFAULT[mSeltabexVehicleType*3+VEHICLE_MIN_SPEED] + stageBaseSpeed;
		localRightKeyVelocityLimit = SELTABEX_VEHICLE_DEFAULT[mSeltabexVehicleType*3+VEHICLE_MAX_SPEED] + stageBaseSpeed;
		// Water scales all three to 40 percent (448, 336, 560). A swamp halves the table values
		// before adding the base (560, 420, 700) and also cuts the current speed down to the new
		// maximum at once.
		if (inWater) {
			localDefaultVelocity *= 0.4f;
			localLeftKeyVelocityLimit *= 0.4f;
			localRightKeyVelocityLimit *= 0.4f;
		}else if (mIsVelocitySetBySwamp){
			localDefaultVelocity = SELTABEX_VEHICLE_DEFAULT[mSeltabexVehicleType*3] * 0.5f + stageBaseSpeed;
			localLeftKeyVelocityLimit = SELTABEX_VEHICLE_DEFAULT[mSeltabexVehicleType*3+VEHICLE_MIN_SPEED] * 0.5f + stageBaseSpeed;
			localRightKeyVelocityLimit = SELTABEX_VEHICLE_DEFAULT[mSeltabexVehicleType*3+VEHICLE_MAX_SPEED] * 0.5f + stageBaseSpeed;
			if (localRightKeyVelocityLimit> stageMaxSpeed) {
				localRightKeyVelocityLimit = stageMaxSpeed;
			}
			if (mSpeedX > localRightKeyVelocityLimit) {
				mSpeedX = localRightKeyVelocityLimit;
			}
		}

		// Rivals cruise 5 percent faster than the player on the same table.
		if (mIsRival) {
			localDefaultVelocity*=1.05f;
		}
		// With a jet the minimum is raised halfway to cruising: (1120 + 840) / 2 = 980.
		if (mJetTimer > 0) {
			localLeftKeyVelocityLimit = (localDefaultVelocity + localLeftKeyVelocityLimit)*0.5f;
		}
		// A tumbleweed halves all three limits after the other adjustments.
		if (mTumbleweedTimer > 0) {
			localDefaultVelocity*=0.5f;
			localLeftKeyVelocityLimit*=0.5f;
			localRightKeyVelocityLimit*=0.5f;
		}

		// Near the cap the three limits are spaced 40 apart below stageMaxSpeed.
		if (localRightKeyVelocityLimit >= stageMaxSpeed) {
			localDefaultVelocity = stageMaxSpeed - 40;
			localLeftKeyVelocityLimit = stageMaxSpeed - 80;
			localRightKeyVelocityLimit = stageMaxSpeed;
		}
		moveLeftOrRight = false;
		if (!mIsKinematic)
		{
            // Steering is ignored for rivals, right after a wall hit, while flying from a cannon
            // and after the goal.
            if (!mIsRival && !mIsCantMoveByWallHit && !mIsVelocitySetByCannon && !mIsGoal)
			{
				// Left key: slows by a tenth of the cruising-minimum gap each step (28 with normal
				// values) down to the minimum, while the offset grows until it reaches the limit.
				if(cursorKey < 0)
				{//キー押下時位置調整と速度加算処理
					if (mCamHorizontalOffset < mCamHorizontalLimit)				
					{
						moveLeftOrRight = true;
						if (!onIce || mIsJumping || mIsFlight || mIsFalling) {
							mSpeedX-=(localDefaultVelocity-localLeftKeyVelocityLimit)*0.1f;
							if (mSpeedX < localLeftKeyVelocityLimit) {
								mSpeedX = localLeftKeyVelocityLimit;
							}
							// The offset changes by the speed difference over one step scaled to
							// screen units; if HALF_WIDTH / cameraScale were 640, a 280 gap would
							// move it 280 / 60 * 2 / 640, about 0.015 per step.
							mCamHorizontalOffset+=(localDefaultVelocity-localLeftKeyVelocityLimit)*sFixedTime*mHalfWidthDivid*2;
							if (mCamHorizontalOffset > mCamHorizontalLimit) {
								mCamHorizontalOffset = mCamHorizontalLimit;
							}
						} else { // ice
							// Left on ice does not brake while grounded; the flag is cleared so
							// the cruising-speed logic below runs instead.
							if( mSpeedX > localLeftKeyVelocityLimit) {
								moveLeftOrRight = false;
							}
						}
						if (mSpeedX < localLeftKeyVelocityLimit) {
							mSpeedX = localLeftKeyVelocityLimit;
						}
					}

					// Holding left with a glider adds a further sNormalGravityY * sFixedTime *
					// 0.07 (about -9.8) per step to a fall, so the glider sinks faster.
					if ( mGliderTimer > 0) {
						if (mIsJumping || mIsFlight || mIsFalling) {
							if (mSpeedY < 0) {
								mSpeedY += sNormalGravityY*sFixedTime*0.07f;
							}
						}
					}
				}
				else if(cursorKey > 0)
				{
					// Right key: accelerates up to the maximum and moves the offset the other way
					// by how far speed is above cruising, stopping at -limit.
					if (mCamHorizontalOffset > -mCamHorizontalLimit)				
					{
						moveLeftOrRight = true;
						if (!onIce || mIsJumping || mIsFlight || mIsFalling) {
							// Already above the maximum (from a cannon or wind), speed is left
							// alone and only the offset moves, at the full maximum-cruising rate.
							if (mSpeedX > localRightKeyVelocityLimit) {
								mCamHorizontalOffset-=(localRightKeyVelocityLimit-localDefaultVelocity)*sFixedTime*mHalfWidthDivid*2;
								if (mCamHorizontalOffset < -mCamHorizontalLimit) {
									mCamHorizontalOffset = -mCamHorizontalLimit;
								}
							}else{
								// Acceleration per step is 14 in water, 17.5 with a tumbleweed and
								// 35 otherwise, with normal values.
								if (inWater) {
									mSpeedX += sAccelerationX*24*sFixedTime;
								}
								else if (mTumbleweedTimer > 0) {
									mSpeedX += sAccelerationX*30*sFixedTime;
								}
								else {
									mSpeedX += sAccelerationX*60*sFixedTime;
								}
								if (mSpeedX > localRightKeyVelocityLimit) {
									mSpeedX = localRightKeyVelocityLimit;
								}
								if (mSpeedX-localDefaultVelocity < 0) {
									mSpeedX = localDefaultVelocity;
								}
								// Speed is first kept at least at cruising, so the offset never
								// moves back toward the other side here.
								mCamHorizontalOffset-=(mSpeedX-localDefaultVelocity)*sFixedTime*mHalfWidthDivid*2;
								if (mCamHorizontalOffset < -mCamHorizontalLimit) {
									mCamHorizontalOffset = -mCamHorizontalLimit;
								}
							}
						}
						else { // ice
							moveLeftOrRight = false;
						}
					}
				}
			}

			// With no effective key, speed drifts back toward cruising.
			if (!moveLeftOrRight )
			{//条件を満たさない場合トップスピードまで減速する
				// Cannon launches decay by only 2.5 percent per second, so 3000 loses 1.25 per
				// step and the launch carries far.
				if (mIsVelocitySetByCannon) { // 大砲減速
					mSpeedX -= mSpeedX*0.025f*sFixedTime;
				}else if (mSpeedX > localDefaultVelocity) 
				{
					// Above cruising, speed falls off 20 percent per second in the air and 40
					// percent on the ground; on ice it does not fall at all.
					if (mIsJumping || mIsFlight || mIsFalling) {
						mSpeedX-=mSpeedX*0.2f*sFixedTime;
					}
					else if (!onIce) {
						mSpeedX-=mSpeedX*0.4f*sFixedTime;
					}
					if (mSpeedX < localDefaultVelocity) {
						mSpeedX = localDefaultVelocity;
					}
				}
				else if (mSpeedX < localDefaultVelocity) {
					// Below cruising it accelerates by the same amounts as the right key, stopping
					// at cruising.
					if (inWater) {
						mSpeedX += sAccelerationX*24*sFixedTime;
					}
					else if (mTumbleweedTimer > 0) {
						mSpeedX += sAccelerationX*30*sFixedTime;
					}
					else {
						mSpeedX += sAccelerationX*60*sFixedTime;
					}
					if (mSpeedX > localDefaultVelocity) {
						mSpeedX = localDefaultVelocity;
					}
				}
			}

			// The jet clamps to the maximum and then multiplies every step, so with a ratio of 1.5
			// speed settles at 1400 * 1.5 = 2100.
			if (mJetTimer > 0) {
				if (mSpeedX > localRightKeyVelocityLimit) {
					mSpeedX = localRightKeyVelocityLimit;
				}
				mSpeedX*=mJetRatio;
			}

			// A wall hit restarts from the minimum speed and shifts the offset slightly.
			if (mIsCantMoveByWallHit) {
				//SELTABEX_VEHICLE_DEFAULTで打ち消していた速度を復帰させておく
				mSpeedX = localLeftKeyVelocityLimit;
				mCamHorizontalOffset += mCamHorizontalOffsetSpeed;
				mIsCantMoveByWallHit = false;
			}

			// While stopTime runs, horizontal speed is forced to 0 for that many steps.
			if (stopTime > 0)
			{
                stopTime -= 1;
                mSpeedX = 0;
			}
		}
	}

	void resetJumpCount()
	{
    	// Skipped while the reset timer set by a first jump is still 0 or above.
    	if (mJumpResetTimer >= 0) return;
  
		mJumpCount = 0;
		ResetOtherJumpCount();
		if(mIsRival == false) mMainGame.SetMySeltabexEffect( mJumpCount );
	} 

	//ミス処理
	int mMissReason = 0;
	/// <summary>
	/// Records a miss and sets the vehicle tumbling; many conditions let the hit pass without one.
	/// </summary>
	void miss(int reason)
	{
		Debug.Log("Miss by reason " + reason + ".");
		// Debug invincibility puts the player on the floor found below height 10000, or at 0 when
		// none is found.
		if (GameDebug.IsInvincible && !mIsRival) {
			if (reason == FALL) {
				mSpeedY = 0;
			}
			mPosY = mStage.GetHeight(mPosX, 10000, true);
			if (mPosY < -1000) {
				mPosY = 0;
			}
			return;
		}
    // The yellow stone effect and tank mode let the player ignore crashes; only WALL and FALL
    // still count.
    if (mPrismStoneYellowTimer > 0 || MainGame.IsTankMode)
    {
			if (reason != WALL && reason != FALL && mIsRival == false)
			{
        return;
      }
		}

		if(mIsRival)
		{//ライバルの場合、自分自身の画面上で死のうとしていたら音だけ出す
			// Rivals make the crash sound only when within the visible half width, less 40, of the
			// camera centre.
			float a = mMainGame.cameraX - mPosX;
			float b = mMainGame.HALF_WIDTH/mMainGame.cameraScale-40;
			if(a*a< b*b)
			{
				AudioManager.SeOut(SeDataIndex.SE_CRASH);
	  	}
	  } else {
				// The player cannot miss twice, after the goal, or inside a cannon.
				if (mIsMiss) return;
				if (mIsGoal) return;
        if (mIsKinematic)
        {
						return;
				}

				//プレイヤ
				AudioManager.SeOut(SeDataIndex.SE_CRASH);
				// A wall hit always sets the wall-recovery flag, even when invincibility then
				// cancels the miss.
				if (reason == WALL) {
					mIsCantMoveByWallHit = true;
					if(mInvincible){
						return;
					}
				}
				if(mInvincible){
					return;
				}
		}

		// Rivals reach here without the invincibility checks.
		mMissReason = reason;
		mMissPosX = mPosX; // マシンのくっついていた方の左車輪の位置
		mMissPosY = mPosY;
		mMissPlayerPosX = mPosX; // マシンに乗っていたキャラクターの位置
		mMissPlayerPosY = mPosY;
		// Only a wall hit throws the rider backwards; the rider's upward speed is 80 percent of a
		// jump (1800 with normal values).
		if (mMissReason == WALL) {
			mMissPlayerSpeedX = -1000;
		}else {
			mMissPlayerSpeedX = 0;			
		}
		mMissPlayerSpeedY = sNormalJumpVelocityY*0.8f;
		mMissPlayerAngle = 0;
		mMissPlayerChar = 0;
		// Lifted 50 so the tumbling vehicle starts clear of the floor.
		mPosY += 50;
		mIsMiss = true;
		// Any non-fall miss while moving forward bounces the vehicle back with a full jump's
		// upward speed.
		if (reason != FALL && mSpeedX > 0) {
			mSpeedX = -mSpeedX;
			mSpeedY = sNormalJumpVelocityY;
		}
	}

  /// <summary>
  /// Jump decisions for rivals, limited by jumpMax and skipped after a miss.
  /// </summary>
  void autoPilot()
	{
    if (mIsMiss || mJumpCount >= jumpMax)
		{
			return;
		}
		// Checks the front, centre and rear wheel for ground within 1000 below; with none under
		// any of them and no upward speed, it jumps over the gap.
		float height = mStage.GetDistance(mPosX + mWheelBase / 2, mPosY + 10, false);
    if (height > 1000) height = mStage.GetDistance(mPosX, mPosY + 10, false);
    if (height > 1000) height = mStage.GetDistance(mPosX - mWheelBase / 2, mPosY + 10, false);
    if (height > 1000 && mSpeedY <= 0)
		{
			jump();
			return;
		}

		// Also jumps when the floor 200 ahead is at least 40 higher, to clear steps.
		float height2 = mStage.GetHeight(mPosX+200, mPosY+1000, false);
		if(height2 - mPosY >= 40 )
		{
			jump();
		}
	}

	/// <summary>
	/// Applies a jump press. The first active power-up in the chain below decides what happens;
	/// only the last branch follows the ordinary jump count and timing rules.
	/// </summary>
	void jump()
	{
		// No jumping after a miss, after the goal, or once an ice sheet has already bounced the
		// vehicle.
		if (mIsMiss || mIsGoal || mStage.GetOnIceSheetJumpFlag()) {
			return;
		}
		
		// Up and down keys block jumping unless a dragon is active, since the dragon uses them to
		// steer.
		if (mDragonTimer <= 0f) {
			if (keys[(int)KEYS.KEY_UP] || keys[(int)KEYS.KEY_DOWN]) {
				return;
			}
		}
		
		// A web gives small fixed hops, sqrt(20 * 8437.5), about 411, each costing one second of
		// web time and one of the five web jumps.
		if(mWebTimer > 0) {
			mSpeedY = Mathf.Sqrt(20 * -sFlightGravityY);
			mIsJumping = true;
			mIsManualJump = false;
			mWebTimer--;
			mWebCount--;
			if(mWebCount <= 0) {
				mWebTimer = 0;
			}
			if (mWebTimer < 0) {
				mWebTimer = 0;
			}
		} else if (mTumbleweedTimer > 0) {
			// A tumbleweed allows two jumps at 72 percent of normal (1620).
			if (mJumpCount < 2) {
				mJumpCount++;
				mSpeedY = sNormalJumpVelocityY * 0.9f * 0.8f;
				mIsJumping = true;
				mIsManualJump = false;
			}
		} else if(mFrogTimer > 0) {
			// A frog allows two jumps. A charge of 20 or more gives sqrt(height * (power/60 + 1) *
			// 2 * g * 0.33); at power 120 with normal values that is about 2239, and a weaker
			// charge gives a fixed 1299.
			if (mJumpCount >= 2) {
				return;
			}
			if (!mIsRival) AudioManager.SeOut( SeDataIndex.SE_TRAMPOLINE );
			if(mFrogJumpPower >= 20)
			{
				mSpeedY = Mathf.Sqrt(sJumpHeight * (mFrogJumpPower/60f + 1)*2 * -sFlightGravityY*0.33f);
			}else{
				mSpeedY = Mathf.Sqrt(200 * -sFlightGravityY);
			}
			mIsJumping = true;
			mIsManualJump = false;
			mJumpResetTimer = 6;
			mJumpCount ++;
			mMainGame.PlayingData.NumberOfFrogJump ++;
		}
		else if (mRabbitTimer > 0)
		{
			// First rabbit jump: 1.35 times the normal speed (3037.5). It never resets the jump
			// count; landing opens the window for the second jump instead.
			if (mJumpCount == 0)
			{
				AudioManager.SeOut(SeDataIndex.SE_TRAMPOLINE);
				mSpeedY = sNormalJumpVelocityY * (0.9f + (float)mJumpCount * 0.1f) * 1.5f;
				mIsJumping = true;
				mIsManualJump = false;
				mJumpCount++;
			}
			else if(mJumpCount == 1)
			{
				// The second rabbit jump, sqrt(5000 * g), about 6495, is only allowed inside the
				// landing window; an earlier press is buffered for 15 steps.
				if (mRabbitJumpCount > 0)
				{
					AudioManager.SeOut(SeDataIndex.SE_TRAMPOLINE);
					mSpeedY = Mathf.Sqrt(5000 * -sFlightGravityY) * 1.0f;
					mIsJumping = true;
					mIsManualJump = false;
					mJumpCount = 2;
					mRabbitJumpCount = 0f;
					mRabbitJumpPrecedeCount = 0f;
				} 
				else if (mRabbitJumpPrecedeCount <= 0)
				{
					// ウサギのジャンプ入力先行機能 値は仮で15フレーム
					mRabbitJumpPrecedeCount = 15f;
				}
			} 
			else if (mJumpCount >= 2)
			{
				return;
			}
		} else if (IsWingMode()) {
			// Wings allow unlimited jumps at sqrt(200 * g), about 1299.
			AudioManager.SeOut(SeDataIndex.SE_ITEM_WING);
			mSpeedY = Mathf.Sqrt(200 * -sFlightGravityY);
			mIsJumping = true;
			mIsManualJump = false;
			mMainGame.PlayingData.NumberOfWingJump ++;
		} else if (mDragonTimer > 0) {
            // Dragon jumps are ignored for the first 0.2 s of the 10 s dragon; a type-A dragon
            // jump only rises while a finger is down.
            if (!mDragonStartJumpFlag && mDragonTimer < 9.8)
            {
				AudioManager.SeOut(SeDataIndex.SE_SELTABEX_DRAGON_WINGS);
                if(mDragonType == (int) DRAGONTYPE.TYPE_A)
                {
                    if (Input.touchCount > 0)
                    {
	                     mSpeedY = Mathf.Sqrt(50 * -sFlightGravityY);
                    }
                    isDragonInput = true;
                }
				mIsManualJump = false;
			}
		} else if (mNinjaTimer > 0) {
			// A ninja gets two ordinary jumps (count 0 and 1 give 0.9 and 1.0 of normal); the
			// third press becomes a fast dive at about -6495.
			if(mNinjaJumpCount == 2)
			{
                AudioManager.SeOut(SeDataIndex.SE_SELTABEX_NINJA_FALLDOWN);
                mSpeedY = -Mathf.Sqrt(5000 * -sFlightGravityY);
				mIsJumping = true;
				mIsManualJump = false;
                mNinjaJumpCount = 3;
                mNinjaDownFlag = true;
                mJumpCount++;
            }
			else if(mNinjaJumpCount < 2)
			{
                // Reached when the ninja count is 0 or 1.
                AudioManager.SeOut(SeDataIndex.SE_JUMP_1);
				mSpeedY = sNormalJumpVelocityY * (0.9f + (float)mJumpCount * 0.1f);
				mIsJumping = true;
				mIsManualJump = false;
                mNinjaJumpCount++;
				mJumpCount++;
			}
			else if (mJumpCount >= 2)
			{
				return;
			}

        } else if (inWater) {
			// Water jumps are unlimited at sqrt(100 * g), about 919.
			AudioManager.SeOut(SeDataIndex.SE_JUMP_1);
			mSpeedY = Mathf.Sqrt(200 * -sFlightGravityY * 0.5f);
			mIsJumping = true;
			mIsManualJump = false;
			mMainGame.PlayingData.NumberOfWaterJump ++;

		} else if (IsInfiniteJump || MainGame.IsWrightBroSeltabex || (mJumpCount < jumpMax ) || checkJumpTiming() || mInvincible || (mPrismStoneBlueTimer > 0 && mPrismStoneBlueJumpCount < 3)) {
			if (mPropellerTimer > 0 && !MainGame.IsRider && !MainGame.IsCrayon) {
				mMainGame.PlayingData.NumberOfPropellerJump ++;
			}
			// Infinite jump pins the count so every jump uses the second-jump strength.
			if(IsInfiniteJump == true) {
				mJumpCount = 1;
			}
			if (mJumpCount < 0 || mInvincible) {
				mJumpCount = 0;
			}
			// A first jump opens the timing window without limits and starts the reset timer, so
			// touching the ground right after take-off does not count as landing.
			if (mJumpCount == 0) {
				mJumpMinTime = 0;
				mJumpMaxTime = 65535;
				mJumpResetTimer = 6;
			}else{
				// A later jump allows the next press only around the same rhythm: t = 6 - count
				// (at least 2) steps wide, centred on the last gap. After a 20-step gap at count
				// 1, the next jump is accepted 18 to 22 steps later.
				int t = 6 - mJumpCount;
				if (t < 2) {
					t = 2;
				}
				mJumpMinTime = mJumpInterval - t/2;
				mJumpMaxTime = mJumpMinTime + t;
			}
			mJumpInterval = 0;
			mJumpCount ++;
			mPlateauCounter = 0;
			jumpFrame = 0;
			mIsJumping = true;
			mIsManualJump = true;
			// Strength grows with the count: the first jump gets 1.0 (2250), the second 1.1
			// (2475), the third 1.2 (2700); the unlimited-jump mode stops at 1.1.
			float yerd = 0.9f + (float)mJumpCount * 0.1f;
			if (yerd > 1.1f && MainGame.IsWrightBroSeltabex) {
				yerd = 1.1f;
			}
			// Speeds are only ever raised, so a jump never slows an upward motion that is already
			// faster.
			if (mIsRival) {
				if (mSpeedY < sRivalJumpVelocityY) {
					mSpeedY = sRivalJumpVelocityY;
				}
			} else if (mGliderTimer > 0) {
				AudioManager.SeOut( SeDataIndex.SE_ITEM_GLIDER );
				// Glider jumps are half strength; the DX1 glider uses a fixed 0.4814815 of normal,
				// about 1083.
				if (mIsDX1Glider) {
					if (mSpeedY < sNormalJumpVelocityY*0.4814815f) {
						mSpeedY = sNormalJumpVelocityY*0.4814815f;
					}
				}else if (mSpeedY < sNormalJumpVelocityY*yerd*0.5f) {
					mSpeedY = sNormalJumpVelocityY*yerd*0.5f;
				}
				
			} else if (mPropellerTimer > 0 && !MainGame.IsRider && !MainGame.IsCrayon && !MainGame.IsDX1) {
				// A propeller jump only guarantees a small upward speed of 120 and starts the lift
				// ramp that move() applies.
				AudioManager.SeOut( SeDataIndex.SE_ITEM_PROPELLER );
				if (mSpeedY <= 0) {
					mSpeedY = 120;
				}
				mPropellerUp = 1;
			}else if (mPrismStoneBlueTimer > 0) {
				// The blue stone grants three extra jumps at the current strength, then only
				// raises speed like an ordinary jump.
				if(mPrismStoneBlueJumpCount < 3)
				{
					mPrismStoneBlueJumpCount ++;
					mSpeedY = sNormalJumpVelocityY*yerd;
					mIsJumping = true;
					mIsManualJump = false;
					mJumpCount ++;
				}else if(mSpeedY < sNormalJumpVelocityY*yerd){
					mSpeedY = sNormalJumpVelocityY*yerd;
					mIsJumping = true;
					mIsManualJump = false;
					mJumpCount ++;
				}

			} else {
				// Sound by jump number, remapped for the current mode by getJumpSE.
				if (mJumpCount == 1) {
					AudioManager.SeOut(getJumpSE(SeDataIndex.SE_JUMP_1));
				}else if (mJumpCount == 2) {
					AudioManager.SeOut(getJumpSE(SeDataIndex.SE_JUMP_2));
				}else if (mJumpCount >= 3) {
					AudioManager.SeOut(getJumpSE(SeDataIndex.SE_JUMP_3));
				}
				mMainGame.SetMySeltabexEffect( mJumpCount );
				if (mSpeedY < sNormalJumpVelocityY*yerd) {
					mSpeedY = sNormalJumpVelocityY*yerd;
				}

				// Under reverse gravity the jump speed is flipped to point away from the ceiling.
				if(mInReverseGravity && mSpeedY > 0)
				{
					mSpeedY *= -1;
				}
			}
		}
	}

	/// <summary>
	/// Decides whether an ordinary jump is allowed once the count has reached jumpMax.
	/// </summary>
	bool checkJumpTiming(){
		// A propeller allows three jumps; after that only the Rider, Crayon and DX1 modes fall
		// through to the timing window.
		if (mPropellerTimer > 0) {
			if (mJumpCount < 3) {
				return true;				
			}
			if (!MainGame.IsRider && !MainGame.IsCrayon && !MainGame.IsDX1) {
				return false;				
			}
		}
		if (mGliderTimer > 0) {
			return mJumpCount < 3;
		}
		// Otherwise the press must land inside the window set by the previous jump.
		return mJumpInterval >= mJumpMinTime && mJumpInterval < mJumpMaxTime;
	}
	
	/// <summary>
	/// Keeps the sound's distance from 10 and adds it to the mode's base entry, so it depends on
	/// the relative order of SeDataIndex entries.
	/// </summary>
	SeDataIndex getJumpSE(SeDataIndex orgSeNo) {
		if (MainGame.IsRider) {
			if(!mIsRival && isRiderTransformed()) {
				// 魔法効果音
				return (SeDataIndex) ((int)orgSeNo - 10 + SeDataIndex.SE_RIDER_ITEM_POWERUP);
			}
		} else if (MainGame.IsCrayon) {
			// In Crayon mode every jump sound is remapped; in Rider mode only while transformed
			// and not a rival.
			return (SeDataIndex) ((int)orgSeNo - 10 + SeDataIndex.SE_CRAYON_TRANSFORM_ON);
		}
		return orgSeNo;
	}

	bool isRiderTransformed() {
		if (mJetTimer > 0f || mGliderTimer > 0f || mPropellerTimer > 0f || mWingTimer > 0f || mFrogTimer > 0f ||mDrillTimer > 0f) {
			return true;
		}
		return false;
	}
  /// <summary>
  /// Set by a REVERSE_GRAVITY mechanic and re-checked each step by calcHeight; it mirrors gravity
  /// in move(), landing in calcHeight and the jump direction.
  /// </summary>
  bool mInReverseGravity = false;
  bool mOldInReverseGravity = false;
	/// <summary>
	/// Eased toward -1 under reverse gravity and toward 1 otherwise by updateFrame.
	/// </summary>
	public float mReverseImage = 1.0f;

	/// <summary>
	/// Moves the vehicle for one step, then hands off to calcHeight for landing and collisions.
	/// </summary>
	void move(){
		mPrevPosX = mPosX;
		mPrevPosY = mPosY;
		// The previous position is saved before this return so the door check in calcHeight has a
		// valid start point.
		if (IsScreenControll) return;
		if (mIsMiss)
		{
			// After a FALL miss the vehicle keeps drifting at its last velocity with no gravity.
			if (mMissReason == FALL) {
				mPosX += mSpeedX * sFixedTime;
				mPosY += mSpeedY * sFixedTime;
			} else {
 				mPosX += mSpeedX*sFixedTime;
				mPosY += mSpeedY*sFixedTime;
				// Other misses get a weak pull of 2.5 per step and spin 24 degrees per step.
				mSpeedY -= 2.5f;
				mAngle += sMissAngleVelocity*sFixedTime;
				// The rider thrown off by a wall hit moves on its own, with full gravity, its
				// backward speed easing toward 0 by 0.5 per step.
				if (mMissReason == WALL) {
					mMissPlayerPosX += mMissPlayerSpeedX*sFixedTime;
					mMissPlayerPosY += mMissPlayerSpeedY*sFixedTime;
					mMissPlayerSpeedY += sNormalGravityY*sFixedTime;
					float f = mStage.GetHeightLayer(0, mMissPlayerPosX, mMissPlayerPosY, false, false);
					if( f < -50000 ){
						mMissPlayerSpeedX = 0;
					}
					f = -50000;
					if(f >= mMissPlayerPosY)
					{
						mMissPlayerPosY = f;
						mMissPlayerSpeedX = 0;
						mMissPlayerSpeedY = 0;
						if (mMissPlayerAngle <  90) {
							mMissPlayerAngle +=  3;
						}
					}else if(mMissPlayerSpeedX < 0){
						mMissPlayerSpeedX += 0.5f;
						if (mMissPlayerSpeedX >= 0) {
							mMissPlayerSpeedX = 0;
						}
					}else{
						mMissPlayerSpeedX -= 0.5f;
						if (mMissPlayerSpeedX <= 0) {
							mMissPlayerSpeedX = 0;
						}
					}
				}
			}
			// Mechanics are reset around the miss point every step while the miss lasts.
			mMainGame.mechanicsReset(mMissPosX, mMissPosY);
			if (mPosY < mMainGame.GetCameraDownLimit() - 1000) {
			}
		}
		else if (mIsKinematic)
		{
			// In a cannon: the vehicle slides 4 per step toward the middle of the cannon's top
			// edge, following a slope of 0.15 per unit, and fires after 30 steps centred.
			Mechanics mecha = mStage.IsMechanics(mPosX, mPosY, 0, 0, mIsRival, mIsJumping);
			//キャノンの角度は60°
			if(mecha.mechanicsId == STAGEITEM.CANNON)
			{
                float dx = (mecha.topLeft.x + mecha.topRight.x)*0.5f;
                float dy = mecha.topLeft.y;
				if(mPosX < dx)
				{
					dy += (mPosX - mecha.topLeft.x)*0.15f;
					mPosX+=4;
				}

				if(mPosX > dx)
				{
					dy += (mecha.topRight.x - mPosX)*0.15f;
					mPosX-=4;
				}
				mPosY = dy;

                mAngle = 0;
				// Within 4 of the centre it snaps there so the 4-unit steps cannot overshoot back
				// and forth.
				if(mPosX > dx - 4 && mPosX < dx + 4 )
				{
					mPosX = dx;
					mCannonWait--;
					if(mCannonWait <= 0)
					{
						if(!mIsRival){
							AudioManager.SeOut( SeDataIndex.SE_CANNON_FIRE );
							mMainGame.SetMySeltabexEffect( (int)CHARIEFFECT_FRAME.FIRE_CANNON );
						}

						// Launch speed and angle come from the cannon's parameters. Marking the
						// jump as not manual keeps calcHeight from sending it into the cannon
						// again.
						mIsKinematic = false;
                        mIsVelocitySetByCannon = true;              //GameMain.cs内でキャノン取得と判断しスピードの比率変更
                        mIsJumping = true;
                        mIsManualJump = false;
                        mJumpCount = 0;
		                ResetOtherJumpCount();
                        mSpeedX = mecha.parameters[0];
                        mSpeedY = mecha.parameters[1];
                        mAngle = mecha.angle;
					}
				}
			}
		}
		else
		{
			// Free movement; the ceiling above the current position is read once here and used
			// after calcHeight.
			float preX = mPosX;
			float preY = mPosY;
			float nextX = mPosX + Mathf.Cos(mRoadAngle*MathUtil.FACTOR)*mWheelBase/2;
			float nextY = mPosY + Mathf.Sin(mRoadAngle*MathUtil.FACTOR)*mWheelBase/2;
			float fC = 0;
			if (!mInReverseGravity) {
				fC = mStage.GetCeiling(mPosX, preY);
			}
			else {
				fC = mStage.GetCeilingInReverseGravity(mPosX, preY);
			}

			// Airborne X moves at half the rate with a frog or on quicksand; during the
			// post-rescue window it moves a fixed 7 per step (420 per second).
			if (mIsJumping || mIsFlight || mIsFalling) {

				if (mFrogTimer > 0 || onQuickSand) {
					if (IsCalledOperationResurrection)
					{
						mPosX +=  7;
					}
					else
					{
						mPosX += mSpeedX*sFixedTimeHalf;
					}
				}else{
					if (IsCalledOperationResurrection)
					{
						mPosX +=  7;
					}
					else
					{
						mPosX += mSpeedX*sFixedTime*mFrogSpeed;
					}
				}
				// Quicksand limits sinking to a fixed 36 per second.
				if (onQuickSand) {
					if (mSpeedY < 0) {
						mSpeedY = -36;
					}
				}
				//落下について
				float oldSpeedY = mSpeedY;
				// Gravity depends on the power-up. With normal values one step of full gravity is
				// about 140.6. A glider falls at 3 percent of gravity (4.2 per step) and rises at
				// half; the DX1 glider rises at about 15 percent.
				if(mGliderTimer > 0) {
					if (mInReverseGravity) {
						if (mSpeedY > 0) {
							mSpeedY-=sNormalGravityY * sFixedTime * 0.03f;
						}
						else {
							if (mIsDX1Glider)
							{
									mSpeedY-= sFlightGravityY * sFixedTime* 0.151515f;
							}
							else
							{
								mSpeedY-= sFlightGravityY * sFixedTime *0.5f;							
							}	
						}
					}
					else {
						if (mSpeedY < 0) {
							mSpeedY+=sNormalGravityY * sFixedTime * 0.03f;
						}
						else {
							if (mIsDX1Glider)
							{
									mSpeedY+= sFlightGravityY * sFixedTime* 0.151515f;
							}
							else
							{
								mSpeedY+= sFlightGravityY * sFixedTime *0.5f;							
							}
						}
					}
				}
      			else if (IsWingMode()) {
					// Wings fall at a tenth of gravity and rise at full.
					if (mSpeedY < 0) {
							mSpeedY+=sNormalGravityY * sFixedTime * 0.1f;
					}
					else {
							mSpeedY+= sFlightGravityY * sFixedTime;
					}
				}
      			else if(mDragonTimer > 0)
                {
                    // A dragon gets no gravity here; updateFrame sets its vertical speed directly.
                    if (mDragonTimer >= 9)
                    {

                    }
                }
				else if (mFrogTimer > 0) {
					// A frog uses a third of gravity both ways, giving long, floaty jumps.
					if (mSpeedY < 0) {
						mSpeedY+=sNormalGravityY * sFixedTime * 0.33f;
					}
					else {
						mSpeedY+= sFlightGravityY * sFixedTime *0.33f;
					}
				} else if (mPropellerTimer > 0 && !MainGame.IsRider && !MainGame.IsCrayon && !MainGame.IsDX1) {
					// A propeller falls at full gravity but never faster than a jump speed
					// downwards.
					if (mSpeedY < 0) {
						mSpeedY+=sNormalGravityY * sFixedTime;
						if (mSpeedY < -sNormalJumpVelocityY) {
							mSpeedY = -sNormalJumpVelocityY;
						}
					}
					else {
						// During the lift ramp the propeller accelerates upward by 0.11 to 0.43 of
						// gravity, about 15.5 to 60 per step, for 33 steps.
						if (mPropellerUp > 0) {
							mSpeedY += -sFlightGravityY * sFixedTime * (0.1f + mPropellerUp*0.01f);
							if (mPropellerUp > 32) {
								mPropellerUp = 0;
							}
							else {
								mPropellerUp ++;
							}
						}else {
							mSpeedY+= sFlightGravityY * sFixedTime;
						}
					}
				} else if (inWater) {
					// In water sinking is very slow, about 2.55 per step, and rising loses half
					// gravity while the vehicle drifts 2 forward.
					if (mSpeedY < 0) {
						mSpeedY+=sNormalGravityY * sFixedTime * 0.01814059f;
					}
					else {
						mSpeedY+= sFlightGravityY * sFixedTime  * 0.5f;
						mPosY--;		//	for animation
						mPosX+=2;		
					}
				} else if (mInReverseGravity) {
					// Reverse gravity uses the same values with the sign flipped.
					if (mSpeedY > 0) {
						mSpeedY-=sNormalGravityY * sFixedTime;
					}
					else {
						mSpeedY-= sFlightGravityY * sFixedTime;
					}
				}else{
					// While a rescue is being placed or the post-rescue window runs, gravity is
					// not applied at all.
					if (IsResurrectionOperation || IsCalledOperationResurrection) // 昇天用に昇天操作中の処理バイパス
					{

					}
					else
					{
						if (mSpeedY < 0) {
							mSpeedY+=sNormalGravityY * sFixedTime;
						}
						else {
							mSpeedY+= sFlightGravityY * sFixedTime;
						}
					}
				}

				// Apex hover: counting down from 3 keeps vertical speed at 0 for three steps, the
				// step that sets it included, then gravity takes over.
				if(mPlateauCounter > 0)
				{
					mPlateauCounter--;
					if(mPlateauCounter != 0)
					{
						mSpeedY = 0;
					}
				}else if (mIsManualJump && oldSpeedY >= 0 && mSpeedY < 0) {
					// Starts when a manual jump's speed turns downward; the propeller uses 4
					// steps, wings and dragon add 3, and water uses 6.
					mSpeedY = 0;
					mPlateauCounter = sAirFrames;
					if(mPropellerTimer > 0)
					{
						mPlateauCounter = 4;

					}
					if(IsWingMode())
					{
						mPlateauCounter += 3;
					}
                    if(mDragonTimer >0)
                    {
                        mPlateauCounter += 3;
                    }
					if(inWater)
					{
						mPlateauCounter = 6;
					}
				}

				// Quicksand: rising is damped by a quarter each step, the wheels keep animating,
				// and jumps are restored as if grounded.
				if(onQuickSand){
					if (mSpeedY < 0) {
						mSpeedY = -36;
					}else{
						mSpeedY = mSpeedY*3/4;
					}
				if(mIsRival == true){
					mSeltabexAnimeNo = (mSeltabexAnimeNo+1)%24;
				}
				else {

				  if (AppManager.isCollaboGP() == true){
					if(MainGame.IsGrandPrix == true)
					{
					  mSeltabexAnimeNo = (mSeltabexAnimeNo+1)%24;
					}
					else
					{
						if (MainGame.IsDX3) {
							mSeltabexAnimeNo = (mSeltabexAnimeNo+1)%25;
						}
						else {
							mSeltabexAnimeNo = (mSeltabexAnimeNo+1)%24;
						}
					}
				  }
				  else
				  {
					if (MainGame.IsDX3) {
						mSeltabexAnimeNo = (mSeltabexAnimeNo+1)%25;
					}
					else {
						mSeltabexAnimeNo = (mSeltabexAnimeNo+1)%24;
					}
				  }


				}
					// Reached only on quicksand.
					resetJumpCount();
				} else if (mIsVelocitySetBySwamp) {
					// In a swamp a fall is quartered and counts as landed, so jumps come back
					// straight away.
					if (mSpeedY < 0) {
						mSpeedY/=4;
						mIsJumping = false;
						mIsFlight = false;
						mIsFalling = false;
						resetJumpCount();
					}else{
						mSpeedY = mSpeedY*3/4;
					}
				} else if (mIsHanamizu) {
					if (mSpeedY < 0) {
						mIsJumping = false;
						mIsFlight = false;
						mIsFalling = false;
						resetJumpCount();
					}else{
						if (mSpeedY > 1000) {
							mSpeedY = 1000;
						}
						mSpeedY = mSpeedY*3/4;
					}
				} else if (mIsIceSheet) {
					// On an ice sheet the first rising step after stepping on it becomes a fixed
					// 1000 bounce, and the stage flag then blocks further jumps.
					if( mSpeedY < 0 ) {
						mIsJumping = false;
						mIsFlight = false;
						mIsFalling = false;
						resetJumpCount();
					} else {
						if (mStage.GetOnIceSheetFlag ())
						{
							mStage.SetOnIceSheetFlag (false);
							mStage.SetOnIceSheetJumpFlag (true);
							if ( mSpeedY > 1000 ) {
								mSpeedY = 1000;
							}
							mSpeedY = 1000;
						}	
					}
				}


				// Trapezoid step: average of the speeds before and after gravity. Rising from 2250
				// to about 2109 moves (2250 + 2109.4) / 120, about 36.3.
				float deltaPosY = (mSpeedY + oldSpeedY)*sFixedTimeHalf;

				//CalledOperationResurrection中に下向きの速度になる場合は速度を0にする
				if( IsCalledOperationResurrection && deltaPosY < 0 ) {
					// The vehicle cannot go down during the post-rescue window.
					mSpeedY = 0;
					deltaPosY = 0;
					jumpFrame = 0;
				}

				mPosY += deltaPosY;
				// Only heights reached under a ceiling are recorded as fallback rescue heights.
				if( deltaPosY != 0 && fC > -10000) mLastInstPosY = mPosY;
				jumpFrame ++;
			} else {
				// Ground motion works on frog-scaled speed; the stored speed is divided back at
				// the end of the branch.
				mSpeedX *= mFrogSpeed;
				float localWheelBase = mWheelBase*Mathf.Cos(mAngle*MathUtil.FACTOR)/2;
				float newSpeedX;
              
				// Slope drag is halved in water and with a tumbleweed; the new speed is never
				// negative.
				if (inWater) {
					newSpeedX = mSpeedX+Mathf.Sin(mRoadAngle*MathUtil.FACTOR)*sSpeedDown*sFixedTime  * 0.5f;
				}else if (mTumbleweedTimer > 0) {
					newSpeedX = mSpeedX+Mathf.Sin(mRoadAngle*MathUtil.FACTOR)*sSpeedDown*sFixedTime  * 0.5f;
				}else{
					newSpeedX = mSpeedX+Mathf.Sin(mRoadAngle*MathUtil.FACTOR)*sSpeedDown*sFixedTime;
				}
				if (newSpeedX < 0) {
					newSpeedX = 0;
				}
                // Moves along the road by the average of the old and new speed over one step.
                nextX=preX+(mSpeedX+newSpeedX)*sFixedTimeHalf*Mathf.Cos(mRoadAngle*MathUtil.FACTOR);
								// On descents X never advances less than a flat step at the
								// current speed, so steep downhill does not stall.
								if (mRoadAngle < 0 && nextX < mPosX + mSpeedX*sFixedTime) {
									nextX = mPosX + mSpeedX*sFixedTime;
								}
                if (mInReverseGravity) {
                    nextY = preY + (mSpeedX + newSpeedX) * sFixedTimeHalf * Mathf.Cos(mRoadAngle * MathUtil.FACTOR);
                }
                else {
                    nextY=preY+(mSpeedX+newSpeedX)*sFixedTimeHalf*Mathf.Sin(mRoadAngle*MathUtil.FACTOR);
                }

				// X of the next wall on the vehicle's layer ahead of the front wheel.
				float wallX = mStage.GetSameLayerX(mSeltabexLayer, mPosX + localWheelBase);

				// On ice the wheels only animate while the vehicle is losing speed.
				if( !onIce || mSpeedX > newSpeedX ) {
					if(mIsRival == true){
						mSeltabexAnimeNo = (mSeltabexAnimeNo+1)%24;
					}
					else {
					  if (AppManager.isCollaboGP() == true){
						if(MainGame.IsGrandPrix == true)
						{
						  mSeltabexAnimeNo = (mSeltabexAnimeNo+1)%24;
						}
						else
						{
							if (MainGame.IsDX3) {
								mSeltabexAnimeNo = (mSeltabexAnimeNo+1)%25;
							}
							else {
								mSeltabexAnimeNo = (mSeltabexAnimeNo+1)%24;
							}
						}
					  }
					  else
					  {
						if (MainGame.IsDX3) {
							mSeltabexAnimeNo = (mSeltabexAnimeNo+1)%25;
						}
						else {
							mSeltabexAnimeNo = (mSeltabexAnimeNo+1)%24;
						}
					  }


					}
				}
				if (!mInReverseGravity) {
					// With the front wheel short of the wall, the vehicle moves and snaps to the
					// floor if one is within 25 above or below.
					if(nextX+localWheelBase <= wallX)
					{
						mPosX = nextX;
						mPosY = nextY;
						mSpeedX = newSpeedX;
						nextY= mStage.GetHeightLayer(mSeltabexLayer, mPosX, mPosY, true, false);
						if (nextY > mPosY-25 && nextY < mPosY+25) {
							mPosY = nextY;
						}
					}
					else if(wallX > 0)
					{
						//曲がり角で壁を貫通してしまわないために, nextXが壁に衝突する直前までの移動距離に応じて曲線移動を一旦止める
						float xrate2 = sFixedTimeHalf*(wallX-localWheelBase-mPosX)/(nextX-mPosX);
						// Otherwise the step is split: xrate2 is the part of the half step needed
						// to reach the wall, and the vehicle is first placed against it.
						mPosX = wallX-localWheelBase;

						//再スタート
						newSpeedX=mSpeedX+Mathf.Cos(0.017453292f*mRoadAngle)*sSpeedDown*sFixedTime*xrate2/sFixedTimeHalf;
						// Speed change for the part of the step already taken.
						if (newSpeedX < 0) {
							newSpeedX = 0;
						}
						mPosY+=(mSpeedX+newSpeedX)*xrate2*Mathf.Sin(0.017453292f*mRoadAngle);
	                  mSpeedX = newSpeedX;

						float h2=mStage.GetHeightLayer(mSeltabexLayer, mPosX+localWheelBase, mPosY, true, false);

						//角度の決定/
						if (h2 >= -50000){
							// The road angle becomes the average of the old angle and the floor
							// angle at the front wheel; without a floor there the nose tips down
							// 15 degrees.
							mRoadAngle= (mRoadAngle+mStage.GetAngleLayer(mSeltabexLayer, mPosX+localWheelBase, mPosY))/2;
							newSpeedX=mSpeedX+Mathf.Cos(0.017453292f*mRoadAngle)*sSpeedDown*sFixedTime*(sFixedTimeHalf-xrate2)/sFixedTimeHalf;
							if (newSpeedX < 0) {
								newSpeedX = 0;
							}
						} else {
							mRoadAngle-=15;
						}
						//end角度の決定/
						// 坂道を上る為の調整
						if (mRoadAngle < 0) {
							// The rest of the step continues along the new angle.
							mPosX+=(mSpeedX+newSpeedX)*(sFixedTimeHalf-xrate2);
						} else {
							mPosX+=(mSpeedX+newSpeedX)*(sFixedTimeHalf-xrate2)*Mathf.Cos(0.017453292f*mRoadAngle);
						}
						//↑に同じ
						mPosY+=(mSpeedX+newSpeedX)*(sFixedTimeHalf-xrate2)*Mathf.Sin(0.017453292f*mRoadAngle);
						mSpeedX = newSpeedX;

					}else{
						mPosX = nextX;
						mPosY = nextY;
						mSpeedX = newSpeedX;
						nextY= mStage.GetHeightLayer(mSeltabexLayer, mPosX, mPosY, true, false);
						if (nextY > mPosY-25 && nextY < mPosY+25) {
							mPosY = nextY;
						}
					}
                }
                else if (mInReverseGravity) {
                    // Reverse gravity follows the ceiling instead, snapping when it lies within 25
                    // of 90 above the vehicle.
                    if (nextX + localWheelBase <= wallX)
                    {
                        mPosX = nextX;
                        mPosY = nextY;
                        mSpeedX = newSpeedX;
                        nextY = mStage.GetCeilingInReverseGravity(mPosX, mPosY);
                        if (nextY > mPosY + 90 - 25&& nextY < mPosY + 90 + 25)
                        {
                            mPosY = nextY;
                        }
                    }
                    else if (wallX > 0)
                    {
                        // Same wall split as the normal branch, measured against ceiling angles.
                        float xrate2 = sFixedTimeHalf * (wallX - localWheelBase - mPosX) / (nextX - mPosX);
                        mPosX = wallX - localWheelBase;

                        newSpeedX = mSpeedX + Mathf.Cos(0.017453292f * mRoadAngle) * sSpeedDown * sFixedTime * xrate2 / sFixedTimeHalf;
                        if (newSpeedX < 0)
                        {
                            newSpeedX = 0;
                        }
                        mPosY += (mSpeedX + newSpeedX) * xrate2 * Mathf.Sin(0.017453292f * mRoadAngle);
                        mSpeedX = newSpeedX;


                        float h2 = mStage.GetCeilingInReverseGravity(mPosX + localWheelBase, mPosY);

                        //角度の決定/
                        if (h2 <= 60000)
                        {
                            mRoadAngle = (mRoadAngle - mStage.GetAngleInReverseGravity(mPosX + localWheelBase, mPosY)) / 2;
                            newSpeedX = mSpeedX + Mathf.Cos(0.017453292f * mRoadAngle) * sSpeedDown * sFixedTime * (sFixedTimeHalf - xrate2) / sFixedTimeHalf;
                            if (newSpeedX < 0)
                            {
                                newSpeedX = 0;
                            }
                        }
                        else
                        {
                            mRoadAngle += 15;
                        }
                        //end角度の決定/
                        // 坂道を上る為の調整
                        if (mRoadAngle >  0)
                        {
                            mPosX += (mSpeedX + newSpeedX) * (sFixedTimeHalf - xrate2);
                        }
                        else
                        {
                            mPosX += (mSpeedX + newSpeedX) * (sFixedTimeHalf - xrate2) * Mathf.Cos(0.017453292f * mRoadAngle);
                        }
                        //↑に同じ
                        mPosY -= (mSpeedX + newSpeedX) * (sFixedTimeHalf - xrate2) * Mathf.Sin(0.017453292f * mRoadAngle);
                        mSpeedX = newSpeedX;


                    }
                    else
                    {
                        mPosX = nextX;
                        mPosY = nextY;
                        mSpeedX = newSpeedX;
                        nextY = mStage.GetHeightLayer(mSeltabexLayer, mPosX, mPosY, true, false);
                        if (nextY > mPosY - 25&&nextY < mPosY + 25)
                        {
                            mPosY = nextY;
                        }
                    }
                }

				// Undoes the frog scaling so the stored speed stays unscaled.
				mSpeedX /= mFrogSpeed;

			} 

			// calcHeight does landing, angle and collisions; the ceiling checks below run after it
			// so its landing cannot push the body into a ceiling.
			calcHeight(preX, preY);
			if (!mInReverseGravity) {
				// The body needs 92 below the ceiling; touching it stops any upward speed.
				if(fC < mPosY + 92)
				{
					if(mSpeedY > 0)
					{
						mSpeedY = 0;
					}
					mPosY = fC - 92;
				}
			}
			else if (mInReverseGravity) {
				if(fC < mPosY + 89)
				{
					if(mSpeedY > 0)
					{
						mSpeedY = 0;
					}
					mPosY = fC - 89;
				}
				if(mPosY + 89 > fC && fC > preY + 89)
				{
					if(mSpeedY > 0)
					{
						mSpeedY = 0;
					}
					mPosY = fC - 89;
				}
				// Under reverse gravity the vehicle also keeps 90 above the floor, and while
				// jumping 110.
				float f = mStage.GetHeightLayer(0, mPosX, mPosY + 110, true, false);
                    if(mPosY - 90 < f && f < mPosY + 10)
                    {
                        if (mSpeedY < 0)
                        {
                            mSpeedY = 0;
                        }
                        mPosY = f + 90;
                    }
				if(mPosY - 50 > f && f > mPosY - 130 && mIsJumping)
				{
					if(mSpeedY < 0)
					{
						mSpeedY = 0;
					}
					mPosY = f + 110;
				}
			}

			// Wall collision is checked only when the vehicle moved right, between its old X and
			// the front wheel's new position.
			if (mPosX > preX) {

				// The comparison height is raised by the front wheel's rise on an upward slope.
				float posPY = preY;
				if (Mathf.Sin (mRoadAngle * MathUtil.FACTOR) * mWheelBase / 2 > 0) {
					posPY+=Mathf.Sin (mRoadAngle * MathUtil.FACTOR) * mWheelBase / 2;
				}
				bool ped = false;
				bool tankMode = MainGame.IsTankMode;
				float f2 = mStage.GetWall(preX, mPosX +Mathf.Cos (mRoadAngle * MathUtil.FACTOR) * mWheelBase / 2, mPosY + Mathf.Sin (mRoadAngle * MathUtil.FACTOR) * mWheelBase / 2
					, posPY, tankMode, out ped);
				// In tank mode walls that report ped are driven through.
				if (!(ped && MainGame.IsTankMode)) {
				if (f2 < mPosX+Mathf.Cos (mRoadAngle * MathUtil.FACTOR) * mWheelBase / 2) {

					// During the post-rescue window with walls ignored, the wall is passed and
					// only noted.
					if (IsWallignored && IsCalledOperationResurrection)
					{
					IsWallignoredCheck = true;
					}
					else
					{
						f2 -= Mathf.Cos (mRoadAngle * MathUtil.FACTOR) * mWheelBase / 2;
						float xp = mPosX-preX;
						float yp = mPosY-preY;
						// If the wall lies inside the step, Y is cut back in proportion to the
						// part of the step actually taken, and the ceiling rules are applied
						// again.
						if ((f2-preX)/xp >= 1) {

						}else{
							mPosY = preY+yp*(f2-preX)/xp;
							if (!mInReverseGravity) {
								if(fC < mPosY + 92)
								{
									if(mSpeedY > 0)
									{
										mSpeedY = 0;
									}
									mPosY = fC - 92;
								}
							}
							else if (mInReverseGravity) {
								if(fC < mPosY + 92)
								{
									if(mSpeedY > 0)
									{
										mSpeedY = 0;
									}
									mPosY = fC - 92;
								}
								if(mPosY + 92 > fC && fC > preY + 92)
								{
									if(mSpeedY > 0)
									{
										mSpeedY = 0;
									}
									mPosY = fC - 92;
								}

								float f3 = mStage.GetHeightLayer(0, mPosX, mPosY, true, false);
								if(f3 > mPosY - 90 - 100 && f3 < mPosY - 90 && mIsJumping)
								{
									if(mSpeedY < 0)
									{
										mSpeedY = 0;
									}
									mPosY = f3 + 90;
								}
								if(mPosY < f3 && f3 < preY)
								{
									if(mSpeedY < 0)
									{
										mSpeedY = 0;
									}
									mPosY = f3 + 90;
								}
							}
						}
						// The vehicle is set against the wall; a ped wall counts as damage, any
						// other as a wall hit.
						mPosX = f2;
						if (ped) {
							miss (CRASH_DAMAGE);
						}else{
							miss (WALL);
						}
					}
				}else if (IsWallignoredCheck)
				{
					IsWallignoredCheck =false;
				}
				}
            }

			if(!mIsRival){
          // Sends the rear wheel position, 1200 further back, to the stage's background update;
          // rivals do not drive it.
          mStage.PtrUpdate(mPosX - Mathf.Cos(mRoadAngle * MathUtil.FACTOR) * mWheelBase / 2 - 1200);  // ターゲットの位置情報を、背景の章立てレイヤーに送る。
			}
		}
	}

	/// <summary>
	/// Records this step's position and power-up at slot 0 after shifting older slots down.
	/// </summary>
	public void ResurrectionUpdate()
	{
		// The shift runs from the oldest slot up to 1 so no slot is overwritten before it is
		// copied; parameters are copied element by element so each slot keeps its own array.
		if (resurectionCounter >= 1)
		{
			for (int i = resurectionCounter; i >= 1; i --)
			{
				resurectionPos[i] = resurectionPos[i - 1] ;
				for (int j = 0; j < (int)RESURRECTION_INDEX.MAX; j++)
				{
				  // Slot 23 is never allocated by the loop below, so null rows are skipped.
				  if (ResurrectionParams [i] != null) { //互換性
				    ResurrectionParams [i] [j] = ResurrectionParams [i - 1] [j];
				  }
				}
			}
		}

		// After a counter reset every row from 0 to 22 is replaced with zeros, so history from
		// before a rescue cannot be restored.
		if (resurectionCounter == 0)
		{
			for (int j = 0; j < resurectionCounterMax; j ++)
			{
			ResurrectionParams[j] = new float[(int)RESURRECTION_INDEX.MAX] ;
			}
		}

		resurectionPos[0] = new Vector3(mPosX,  mPosY, 0 ) ;
		resurectionCounter ++;
		// Stops at 23 so the next shift still stays inside the 24 slots.
		if(resurectionCounter >= resurectionCounterMax) resurectionCounter = resurectionCounterMax;
		ResurrectionParams [0] = new float[(int)RESURRECTION_INDEX.MAX] ;
		
		// Only the first active power-up in this order is stored, matching the order
		// RestackSpecialSeltabexState reads them in.
		if (mGliderTimer > 0) {
			ResurrectionParams[0][(int)RESURRECTION_INDEX.GLIDER] = 1;
			ResurrectionParams[0][(int)RESURRECTION_INDEX.GLIDERCOUNT] = mGliderTimer;
		}else if (mJetTimer > 0) {
			ResurrectionParams[0][(int)RESURRECTION_INDEX.JETCOUNT] = mJetTimer ;
			ResurrectionParams[0][(int)RESURRECTION_INDEX.JETRATIO] = mJetRatio ;
		}else if (mPropellerTimer > 0) {
			ResurrectionParams[0][(int)RESURRECTION_INDEX.PROPELLERCOUNT] = mPropellerTimer ;
		}else if (mDrillTimer > 0) {
			ResurrectionParams[0][(int)RESURRECTION_INDEX.DRILLCOUNT] = mDrillTimer ;
		}else if (mWingTimer > 0) {
			ResurrectionParams[0][(int)RESURRECTION_INDEX.WINGCOUNT] = mWingTimer ;
		}else if (mFrogTimer > 0) {
			ResurrectionParams[0][(int)RESURRECTION_INDEX.FROGCOUNT] = mFrogTimer ;
		}else if (mNinjaTimer > 0) {
			ResurrectionParams[0][(int)RESURRECTION_INDEX.NINJACOUNT] = mNinjaTimer ;
		}else if (mDragonTimer > 0) {
			ResurrectionParams[0][(int)RESURRECTION_INDEX.DRAGONCOUNT] = mDragonTimer ;
		}else if (mRabbitTimer > 0) {
      	ResurrectionParams[0][(int)RESURRECTION_INDEX.RABBITCOUNT] = mRabbitTimer;
    }
	}

	private void RestackSpecialSeltabexState()
	{
		// Row FROGCOUNT+1 is row 8, the same slot whose position the rescue uses; the first
		// nonzero entry becomes the active timer again.
		if ( ResurrectionParams[(int)RESURRECTION_INDEX.FROGCOUNT+1][(int)RESURRECTION_INDEX.GLIDER] != 0) {
			if (MainGame.IsDX1) {
				mIsDX1Glider = true;
			}
			mGliderTimer = ResurrectionParams[(int)RESURRECTION_INDEX.FROGCOUNT+1][(int)RESURRECTION_INDEX.GLIDERCOUNT];
		}
		else if ( ResurrectionParams[(int)RESURRECTION_INDEX.FROGCOUNT+1][(int)RESURRECTION_INDEX.JETCOUNT] > 0) {
			mJetTimer =  ResurrectionParams[(int)RESURRECTION_INDEX.FROGCOUNT+1][(int)RESURRECTION_INDEX.JETCOUNT];
			mJetRatio =  ResurrectionParams[(int)RESURRECTION_INDEX.FROGCOUNT+1][(int)RESURRECTION_INDEX.JETRATIO];
		} else if ( ResurrectionParams[(int)RESURRECTION_INDEX.FROGCOUNT+1][(int)RESURRECTION_INDEX.PROPELLERCOUNT] > 0) {
			mPropellerTimer = ResurrectionParams[(int)RESURRECTION_INDEX.FROGCOUNT+1][(int)RESURRECTION_INDEX.PROPELLERCOUNT] ;
		} else if ( ResurrectionParams[(int)RESURRECTION_INDEX.FROGCOUNT+1][(int)RESURRECTION_INDEX.DRILLCOUNT] > 0) {
			mDrillTimer =  ResurrectionParams[(int)RESURRECTION_INDEX.FROGCOUNT+1][(int)RESURRECTION_INDEX.DRILLCOUNT] ;
		} else if ( ResurrectionParams[(int)RESURRECTION_INDEX.FROGCOUNT+1][(int)RESURRECTION_INDEX.WINGCOUNT] > 0) {
			mWingTimer =  ResurrectionParams[(int)RESURRECTION_INDEX.FROGCOUNT+1][(int)RESURRECTION_INDEX.WINGCOUNT] ;
		} else if ( ResurrectionParams[(int)RESURRECTION_INDEX.FROGCOUNT+1][(int)RESURRECTION_INDEX.FROGCOUNT] > 0) {
			mFrogTimer = ResurrectionParams[(int)RESURRECTION_INDEX.FROGCOUNT+1][(int)RESURRECTION_INDEX.FROGCOUNT] ;
		} else if ( ResurrectionParams[(int)RESURRECTION_INDEX.FROGCOUNT+1][(int)RESURRECTION_INDEX.NINJACOUNT] > 0) {
			mNinjaTimer =  ResurrectionParams[(int)RESURRECTION_INDEX.FROGCOUNT+1][(int)RESURRECTION_INDEX.NINJACOUNT] ;
		} else if ( ResurrectionParams[(int)RESURRECTION_INDEX.FROGCOUNT+1][(int)RESURRECTION_INDEX.DRAGONCOUNT] > 0) {
			mDragonTimer =  ResurrectionParams[(int)RESURRECTION_INDEX.FROGCOUNT+1][(int)RESURRECTION_INDEX.DRAGONCOUNT] ;
		} else if ( ResurrectionParams[(int)RESURRECTION_INDEX.FROGCOUNT+1][(int)RESURRECTION_INDEX.RABBITCOUNT] > 0) {
      mRabbitTimer = ResurrectionParams[(int)RESURRECTION_INDEX.FROGCOUNT + 1][(int)RESURRECTION_INDEX.RABBITCOUNT];
    }
  }

    /// <summary>
    /// Boss contact by boss id, using distances to particular boss parts.
    /// </summary>
    public void SeltabexHitToBoss(Boss mBoss)
    {
        if (mBoss == null) return;

        switch (mBoss.GetId())
        {

			// Boss 3: any approach within 190 of part 7 is a CRASH miss.
			case 3://dodoemon
				Vector3 armA = mBoss.mParts[7].transform.position;

				float dX = armA.x - mPosX;
				float dY = armA.y - mPosY;
				if (dX * dX + dY * dY < 190 * 190) {
					miss(2);
				}

				break;

			// Boss 7: takes the first active arm among parts 4, 6 and 8.
			case 7://dryad
				Vector3 armD = new Vector3(0, 0, 0);
				int check = -1;
				if (mBoss.GetParameter(4, 0) == 1) {
					armD = mBoss.mParts[4].transform.position;
					check = 4;
				}else if (mBoss.GetParameter(6, 0) == 1) {
					armD = mBoss.mParts[6].transform.position;
					check = 6;
				}else if (mBoss.GetParameter(8, 0) == 1) {
					armD = mBoss.mParts[8].transform.position;
					check = 8;
				}
				
				//チャリより手が上にある状態でチャリが手の範囲に入ったら手をチャリに合わせる
				if (check != -1){
					// Within 300 of that arm, the arm and the part before it are set to state 3
					// when a rabbit is active and to 2 otherwise.
					dX = armD.x - mPosX;
					dY = armD.y - mPosY;

					if(Mathf.Sqrt(dX * dX + dY * dY) < 300){
						if(mRabbitTimer > 0) {
							mBoss.SetParameter(check - 1, 0, 3);
							mBoss.SetParameter(check, 0, 3);
						}else{
							mBoss.SetParameter(check - 1, 0, 2);
							mBoss.SetParameter(check, 0, 2);
						}
					}
				}
				break;

			// Boss 9 can be stomped while the vehicle is alive, part 1's cooldown has run out and
			// the boss has life.
			case 9:
					if (!mIsMiss && mBoss.GetParameter(1, 4) <= 0 && mBoss.mLife > 0) {
						Vector3 armI = mBoss.mParts[1].transform.position;
						dX = armI.x + 100 - mPosX;
						dY = armI.y + 50 - mPosY;
						// A stomp lands within 220 of a point 100 right and 50 above part 1, and
						// only when the boss's parameter (1,0) is not positive; it sets a 60-step
						// cooldown, flashes parts, and costs one life.
						if (mBoss.GetParameter(1, 0) <= 0 && dX * dX + dY * dY < 220 * 220) {
							mBoss.SetParameter(1, 4, 60);
							mBoss.StartRedFlashing(1, 1, 2);
							mBoss.StartRedFlashing(2, 2, 3);
							mBoss.OnHitSeltabexStomp ();
							mBoss.SetParameter(1, 3, 1);
							mBoss.SetParameter(2, 0, 1);
							mBoss.DecreaseLife();
							if(mBoss.mLife == 2 || mBoss.mLife == 1 || mBoss.mLife == 0)
							{
							 Angelo.HitAction(mBoss,mStage);
							 mBoss.mCoinCounter ++;
							}
							// Bounce strength shrinks as part 1 moves away from X 0: div = 1 -
							// min(|x| / 1000, 1) + 0.1, so x = 500 gives 0.6, a first bounce of
							// 2250 * 0.9 * 0.6 = 1215 and a 36-step hold on the boss.
							float hPos = mBoss.mParameters[1].nowPos.x - 300;
							float div = mBoss.mParameters[1].nowPos.x/1000;
							if(div < 0)
							{
								div *= -1;
							}
							if(div >1)
							{
								div = 1;
							}
							div = 1-div+0.1f;

	            			mSpeedY = sNormalJumpVelocityY*(0.9f + (float)mJumpCount*0.1f)*div;
							mBoss.SetParameter(1, 0, (int)(60*div));
						}else{
							// Without a stomp, coming within 220 of a point just below part 1 is a
							// CRASH miss.
							dX = armI.x + 50 - mPosX;
							dY = armI.y - 20 - mPosY;
							if ( dX * dX + dY * dY < 220 * 220) {
								miss(2);
							}
						}
				}
				break;

			case 10://bamba
				Vector3 armB = mBoss.mParts[1].transform.position;

				//ハンマー攻撃
				dX = armB.x - mPosX;
				dY = armB.y - mPosY;
				// Boss 10: touching part 1 within 100 takes the last life when the boss's flags
				// for that part allow it.
				if (dX * dX + dY * dY < 100 * 100 && mBoss.GetLife() == 1 && mBoss.GetParameter(1, 3) == 1 && mBoss.GetParameter(1, 4) <= 0) {
					mBoss.DecreaseLife();
				}
				break;
		}
	}
    public void SeltabexHitToBossUpdate() { }

	void calcHeight(float oldX , float oldY )
	{
		// Horizontal and vertical half wheelbase at the current tilt.
		float localWheelBase = mWheelBase * Mathf.Cos(mAngle * MathUtil.FACTOR) / 2;
		float localWheelBaseY = mWheelBase * Mathf.Sin(mAngle * MathUtil.FACTOR) / 2;
		float py = mPosY;
		// deside height from around point
		float fRA = mRoadAngle;
		float h1 = -100000;
		float h2 = -100000;
		float h3 = -100000;
		int hitLeft, hitCenter, fRF;
		int buNra = 0;
		int chose = mSeltabexLayer;
        bool onRival = false;
        float fLH = 0;

        // Normal gravity: three floor samples decide height, angle and whether the vehicle lands
        // or falls.
        if (!mInReverseGravity) {
          if (mIsJumping || mIsFlight || mIsFalling || mDragonTimer > 0) {

            // When falling, the probe starts 50 above the previous position (or the current one if
            // higher), so a floor crossed during this step is still found.
            if (mSpeedY < 0)
            {
              py = oldY + 50;
              if (mPosY + 50 > py) {
                py = mPosY + 50;
              }
            }
            else {
              py += 10;
            }
            // The front probe is raised by the wheel's rise when the nose points up.
            if( localWheelBaseY < 0 ) {
              h1 = mStage.GetHeight(mPosX + localWheelBase, py, true);
            } else {
              h1 = mStage.GetHeight(mPosX + localWheelBase, py + localWheelBaseY, true);
            }
            // Each sample reports its layer; the vehicle takes the layer of the highest floor, and
            // keeps its previous layer when nothing is found.
            fRF = mSeltabexLayer = mStage.GetUseLayer();
            h2 = mStage.GetHeight(mPosX, py, true);
            hitCenter = mStage.GetUseLayer();
            h3 = mStage.GetHeight(mPosX - localWheelBase, py - localWheelBaseY, true);
            buNra = mStage.GetUseLayer();
            if (h2 > h1) mSeltabexLayer = hitCenter; else mSeltabexLayer = fRF;
            if (h3 > h2 && h3 > h1) mSeltabexLayer = buNra;
            if (h1 < -50000 && h2 < -50000 && h3 < -50000) mSeltabexLayer = chose;	 // 占有エリアの無いレイヤー
            if (mSeltabexLayer < 0) mSeltabexLayer = 0;

            float bH = h1;
            // A wheel with no floor on its own layer is re-read on the chosen layer, but a floor
            // more than 80 above the probe is ignored.
            if (fRF != mSeltabexLayer && h1 < -50000) {
              h1 = mStage.GetHeightLayer(mSeltabexLayer, mPosX + localWheelBase, py + localWheelBaseY, true, false);
              if (h1 > py + 80)
              {
                h1 = bH; 	// 車輪位置が床より上だったら床はないことにして大丈夫
              }
            }
            bH = h2;
            if (hitCenter != mSeltabexLayer && h2 < -50000) {
              h2 = mStage.GetHeightLayer(mSeltabexLayer, mPosX, py, true, false);
              if (h2 > py + 80)
              {
                h2 = bH; 	// 車輪位置が床より上だったら床はないことにして大丈夫
              }
            }
            bH = h3;
            if (buNra != mSeltabexLayer && h3 < -50000) {
              h3 = mStage.GetHeightLayer(mSeltabexLayer, mPosX - localWheelBase, py - localWheelBaseY, true, false);
              if (h3 > py + 80)
              {
                h3 = bH; 	// 車輪位置が床より上だったら床はないことにして大丈夫
              }
            }
          }else{
            // Grounded: layer 4 is not kept, and samples are taken 3 above the wheels.
            if (mSeltabexLayer == 4) {
              mSeltabexLayer = 0;
            }
            h1 = mStage.GetHeightLayer(mSeltabexLayer, mPosX + localWheelBase, py + localWheelBaseY + 3, true, false);
            fRF = mStage.GetUseLayer();
            h2 = mStage.GetHeightLayer(mSeltabexLayer, mPosX, py + 3, true, false);
            hitCenter = mStage.GetUseLayer();
            h3 = mStage.GetHeightLayer(mSeltabexLayer, mPosX - localWheelBase, py - localWheelBaseY + 3, true, false);
            buNra = mStage.GetUseLayer();
            if (h2 > h1) mSeltabexLayer = hitCenter; else mSeltabexLayer = fRF;
            if (h3 > h2 && h3 > h1) mSeltabexLayer = buNra;
            if (mSeltabexLayer < 0) mSeltabexLayer = chose;
          }
          // Highest of the three floors.
          float maxHeight = h1;
          if (maxHeight < h2) maxHeight = h2;
          if (maxHeight < h3) maxHeight = h3;
          // A floor more than 25 below the probe raises the reference to the probe point, so the
          // tolerances below are measured from where the vehicle is.
          if (maxHeight < py-25) maxHeight = py;

          // ここから床判定
          float exHeight = maxHeight - 30;
          // Bits 1, 2 and 4 mark the front, centre and rear wheel as having no usable floor.
          int heightFlags = 0;


          // A grounded front wheel with nothing near re-probes 49 higher to catch a step up, and
          // takes that layer if it is the highest.
          if (h1 < maxHeight - 100 || h1 < -10000)
          {
            if (!mIsJumping && !mIsFlight && !mIsFalling)
            {
              h1 = mStage.GetHeight(mPosX + localWheelBase, py + localWheelBaseY + 49, true);
              if (h1 >= maxHeight) {
                mSeltabexLayer = mStage.GetUseLayer();
                maxHeight = h1;
              }
              exHeight = maxHeight - 40;
            }
          }
          // Tolerances grow toward the rear: 30 below the highest for the front (40 after a
          // re-probe), 70 for the centre, 90 for the rear.
          if( h1 < exHeight || h1 < -50000 ) {
            heightFlags |= 1;
          }

          exHeight = maxHeight - 70;
          if( h2 < exHeight || h2 < -10000 ) {
            heightFlags |= 2;
          }

          exHeight = maxHeight - 90;
          if( h3 < exHeight || h3 < -10000 ) {
            heightFlags |= 4;
          }
          // On a crest, with the centre above both, the front counts as missing so the vehicle
          // tips over.
          if ((heightFlags & 6) == 0 && h2 > h3 && h1 < h2)
          {
            heightFlags |= 1;
          }

          // Bits for wheels actually touching or under their floor (within 10).
          buNra = 0;
          if (mPosY + localWheelBaseY < h1 + 10) {
            buNra |= 1;
          }

          if (mPosY < h2 + 10) {
            buNra |= 2;
          }

          if (mPosY - localWheelBaseY < h3 + 10) {
            buNra |= 4;
          }

          float newPosY = 0;
          float exPosY = 0;

          float slant = 0;
          // The pattern of missing wheels decides the target height and road angle.
          switch (heightFlags)
          {
            // Front and centre have floor: the height is their average and the angle runs front to
            // rear; with h1 110, h2 100, h3 90 and a half wheelbase of 40 that is 105 and
            // atan2(20, 80), about 14 degrees.
            case 0:
            case 2:
              //car bridges the gap
              exPosY = (h1 + h2) / 2;
              if( exPosY - mPosY < 50 || oldY >= (h1 + h2)/ 2) {
                newPosY = (h1 + h2)/ 2;
              } else {
                newPosY = mPosY;
              }
              mRoadAngle = slant = MathUtil.Atan2(h1 - h3, localWheelBase + localWheelBase) * Mathf.Rad2Deg;
              break;
            // Only the front lacks floor: the vehicle sits on the centre and tips 5 more degrees
            // down.
            case 1:
              exPosY = newPosY = h2;
              mRoadAngle = slant = MathUtil.Atan2(h2 - h3, localWheelBase) * Mathf.Rad2Deg;
              if (mRoadAngle <= 0) mRoadAngle -= 5;
              break;
            // Only the rear has floor: tip off the edge, 15 degrees below the floor angle.
            case 3:
              exPosY = newPosY = h3;
              mRoadAngle = slant = mStage.GetAngleLayer(mSeltabexLayer, mPosX - localWheelBase, py);
              mRoadAngle -= 15;
              break;

            // Rear missing: front and centre set the angle, 5 more upward if it points up.
            case 4:
              if( h2 - mPosY < 50 || oldY >= h2) {
                newPosY = h2;
              } else {
                newPosY = mPosY;
              }
              exPosY = h2;
              mRoadAngle = slant = MathUtil.Atan2(h1 - h2, localWheelBase) * Mathf.Rad2Deg;
              if (mRoadAngle >= 0) mRoadAngle += 5;
              break;

            // Only the centre has floor: take its height and angle.
            case 5:
              exPosY = newPosY = h2;
              mRoadAngle = slant = mStage.GetAngleLayer(mSeltabexLayer, mPosX, py);
              break;

            // Only the front has floor, a step up: grounded, the vehicle drops to half the minimum
            // speed (420 with normal values) and noses up 15 degrees.
            case 6:
              if( h1 - mPosY < 50 || oldY >= h1) {
                  if( !mIsJumping && !mIsFlight && !mIsFalling ) {
                    mSpeedX = SELTABEX_VEHICLE_DEFAULT[mSeltabexVehicleType * 3 + VEHICLE_MIN_SPEED] + stageBaseSpeed;
                    mSpeedX *= 0.5f;
                  }
                newPosY = h1;
                mRoadAngle = slant = mStage.GetAngleLayer(mSeltabexLayer, mPosX + localWheelBase, py);
                mRoadAngle += 15;
              } else {
                newPosY = mPosY;
              }
              exPosY = h1;
              break;

            // No floor at all: start falling nose down.
            case 7:
              exPosY = newPosY = -100000;// 落下開始
              mRoadAngle = -15;
              slant = 0;
              break;
          }

        // 着床確認の変数
        onRival = false;
        // Airborne landing needs the vehicle within 49 of the target and, when rising, the floor
        // on layer 0, 4 or the layer it had.
        if(mIsJumping || mIsFlight || mIsFalling || mDragonTimer > 0)
        {


          if (mPosY <= newPosY + 49)
            {
				if(mSpeedY <= 0.0f || mSeltabexLayer == 0 || mSeltabexLayer == 4 || chose == mSeltabexLayer)
				{
							
					// Lands only when velocity does not point away from the surface normal. On
					// flat ground that means falling; on a 45 degree rise, moving right at 1000
					// with 500 upward still lands because the dot product is about -353.
					Vector2 velocity = new Vector2(mSpeedX, mSpeedY) ;
					Vector2 upVector = new Vector2( Mathf.Sin (-slant*MathUtil.FACTOR), Mathf.Cos (-slant*MathUtil.FACTOR));
					float dot = Vector2.Dot(upVector,velocity);
					if(dot <= 0)
					{
	              float comparisonY = oldY;
	              if( localWheelBaseY > 0 ) {
	                comparisonY += localWheelBaseY;
	              }

	              // With no wall before the front wheel, the vehicle goes onto the raw floor
	              // height even if the step is large.
	              float f = mStage.GetWall(oldX, mPosX + localWheelBase, mPosY + localWheelBaseY, comparisonY, MainGame.IsTankMode);
	              if (f >= mPosX + localWheelBase) {
	                newPosY = exPosY;
	              }
	              mIsJumping = false;
	              mIsFlight = false;
	              mIsFalling = false;
	              mIsManualJump = false;
	              mPlateauCounter = 0;
	              mSpeedY = 0;
	              onRival = true;
	              mPosY = newPosY;

	              mIsVelocitySetByCannon = false;
	              // A rabbit's first landing opens the 10-step window instead of resetting jumps;
	              // a ninja also restores its dive.
	              if (mRabbitTimer > 0 && mJumpCount == 1)
	              {
	                mRabbitJumpCount = 10;
	              }
                else if (mNinjaTimer > 0)
                {
                  mNinjaJumpCount = 0;
                  mNinjaDownFlag = false;
                  resetJumpCount();
                }
	              else {
	                resetJumpCount();
	              }

                  // Landing ends a jump zoom.
                  if (mIsJumpZoom) {
										mIsJumpZoom = false;
										if (!mIsItemZoom) {
											mMainGame.ChangeCameraReset(16);
										}
									}
							 }
						}
	          }
          }

        else {
          // Grounded: follows the floor if at most 10 above it; otherwise, with no wheel touching,
          // it starts to fall.
          if (mPosY <= newPosY + 10) {
            mPosY = newPosY;
          } else {
            if (buNra == 0) {
              mIsFalling = true;
              mIsManualJump = false;
              mSpeedY = 0;
            }
          }
        }

        fLH = mPosY;
        // The body angle jumps up to the road angle at once but comes down 6 degrees per step, so
        // from 30 to a road of 20 it goes 24, then 20.
        if (!mIsJumping && !mIsFlight)
        {
            if (mRoadAngle > mAngle)
                mAngle = mRoadAngle;
            else
            {
                mAngle -= 6;

                if (mAngle < mRoadAngle)
                {
                    mAngle = mRoadAngle;
                }
            }


          // Floors re-read at the tilted wheel positions to correct sinking.
          localWheelBase = mWheelBase*Mathf.Cos(mAngle*MathUtil.FACTOR)/2;
          localWheelBaseY = mWheelBase*Mathf.Sin(mAngle*MathUtil.FACTOR)/2;
          h1=mStage.GetHeightLayer(mSeltabexLayer, mPosX+localWheelBase, mPosY+0, true, false);
          h2=mStage.GetHeightLayer(mSeltabexLayer, mPosX, mPosY+0, true, false);
          h3=mStage.GetHeightLayer(mSeltabexLayer, mPosX-localWheelBase, mPosY+0, true, false);

          float maxHeight2 = h1;
          if (maxHeight2 < h2) maxHeight2 = h2;
          if (maxHeight2 < h3) maxHeight2 = h3;
          // Floors more than 50 below the highest, or missing, are not used.
          float a1 = maxHeight2-50;
          buNra=0;
          if (h1 < a1 || h1 < -5000) buNra |= 1;
          if (h2 < a1 || h2 < -5000) buNra |= 2;
          if (h3 < a1 || h3 < -5000) buNra |= 4;

          // On level or rising roads, a wheel up to 25 above its floor is pressed down onto it.
          if (!mIsFalling) {
            if (mRoadAngle >= 0 || mRoadAngle == fRA) {
              if (mPosY+localWheelBaseY > h1 && mPosY+localWheelBaseY < h1+25 && (buNra&0x01)==0 ) {
                mPosY = h1-localWheelBaseY;
              }
              if (mPosY-localWheelBaseY > h3 && mPosY-localWheelBaseY < h3+25 && (buNra&0x04)==0 ) {
                mPosY = h3+localWheelBaseY;
              }
            }
          }
          // A wheel below its floor is lifted when the gap is under 50 or the vehicle came from
          // above; fLH keeps the floor height for the wind lookup.
          if(mPosY < h2 - 2)
          {
            if( h2 - 2 - mPosY < 50 || h2 - 2 < oldY) {
              mPosY = h2-2;
              newPosY = mPosY;
            }
          }


          if(mPosY + localWheelBaseY < h1)
          {
            if( h1 - localWheelBaseY - mPosY < 50 || h1 - localWheelBaseY < oldY) {
              if( mPosY > h1) {
                fLH = h1;
              }
              mPosY = h1-localWheelBaseY;
              newPosY = mPosY;
            }
          }

          if(mPosY - localWheelBaseY < h3)
          {
            if(h3+localWheelBaseY - mPosY < 50 || h3+localWheelBaseY < oldY) {
              if(mPosY < h3) {
                fLH =  h3;
              }
              mPosY = h3+localWheelBaseY;
              newPosY = mPosY;
            }
          }
        }

        localWheelBase = mWheelBase*Mathf.Cos(mAngle*MathUtil.FACTOR)/2;
        localWheelBaseY = mWheelBase*Mathf.Sin(mAngle*MathUtil.FACTOR)/2;
        // In flight when all three wheels are more than 10 above floor, when rising, or when
        // floating in water.
        mIsFlight = (mPosY > h2 + 10 && mPosY + localWheelBaseY > h1 + 10 && mPosY - localWheelBaseY > h3 + 10) || mSpeedY > 0 || (inWater && mPosY > newPosY + 10);
		// Touching ground restores jumps, except during propeller lift and while a rabbit is
		// active.
		if (mJumpCount > 0 && !mIsFlight && mPropellerUp == 0 && mRabbitTimer <= 0) {
			resetJumpCount();
		}
    // Infinite jump ends on touching ground unless the temporary tank state holds it.
    if (IsInfiniteJump == true && mIsFlight == false && !MainGame.IsTempTank)
    {
        IsInfiniteJump = false;
    }
    }
    else if (mInReverseGravity)
    {
        // Entering reverse gravity plays its sound and starts a fall toward the ceiling.
        if (mOldInReverseGravity != mInReverseGravity)
        {
            AudioManager.SeOut(SeDataIndex.SE_MECHA_ENTER_REVERSE_GRAVITY);
            mIsFalling = true;
          }
        if (mIsJumping || mIsFlight || mIsFalling)
        {
            if (mSpeedY > 0)
            {
                py = oldY - 50;
                if (mPosY- 50 < py) {
                    py = mPosY - 50;
                }
            }
            else {
                py -= 10;
            }
        }
        hitLeft = 0;
        localWheelBase = mWheelBase * Mathf.Cos(mAngle * MathUtil.FACTOR) / 2;
        localWheelBaseY = mWheelBase * Mathf.Sin(mAngle * MathUtil.FACTOR) / 2;
        // Ceiling queries are made 100 past the vehicle.
        float bay = 100;

        //上下のため-
        h1 = mStage.GetCeilingInReverseGravity(mPosX + localWheelBase,  mPosY + mWheelBase * Mathf.Sin(mAngle * MathUtil.FACTOR) / 2+ bay);
        h2 = mStage.GetCeilingInReverseGravity(mPosX, mPosY + bay);
        h3 = mStage.GetCeilingInReverseGravity(mPosX - localWheelBase, mPosY + mWheelBase * Mathf.Sin((mAngle + 180) * MathUtil.FACTOR) / 2 + bay);
        // A ceiling more than 110 beyond the offset point counts as missing for that wheel.
        if (h1 > mPosY + 110 + bay) {
            hitLeft |= 1;
        }
        if (h2 > mPosY + 110 + bay) {
            hitLeft |= 2;
        }
        if (h3 > mPosY + 110 + bay) {
            hitLeft |= 4;
        }

        buNra = 0;
        if (mPosY + mWheelBase * Mathf.Sin(mAngle * MathUtil.FACTOR) / 2 + bay < h1 + 10 && mPosY + mWheelBase * Mathf.Sin(mAngle * MathUtil.FACTOR) / 2 + bay > h1 - 110) {
            buNra |= 1;
        }
        if (mPosY + bay < h2 + 10 && mPosY > h2 - 110) {
            buNra |= 2;
        }
        if (mPosY + mWheelBase * Mathf.Sin((mAngle + 180) * MathUtil.FACTOR) / 2 + bay < h3 + 10 && mPosY + mWheelBase * Mathf.Sin((mAngle + 180) * MathUtil.FACTOR) / 2 + bay > h3 - 110) {
            buNra |= 4;
        }

        float heightY = 0;
        float preY = 0;
        float slant = 0;

        // Same patterns as the normal branch, mirrored onto the ceiling.
        switch (hitLeft)
        {
            case 0:
            case 2:
                //car bridges the gap
                preY = (h1 + h2) / 2-bay;
                if (preY - mPosY < 50 || oldY <= (h1 + h2) / 2) {
                    heightY = (h1 + h2) / 2 - bay;
                }
                else {
                    heightY = mPosY;
                }
                mRoadAngle = slant = MathUtil.Atan2(h1 - h3, localWheelBase + localWheelBase) * Mathf.Rad2Deg;
                break;
            case 1:
                preY = heightY = h2 - bay;
                mRoadAngle = slant = MathUtil.Atan2(h2 - h3, localWheelBase) * Mathf.Rad2Deg;
                if (mRoadAngle <= 0) mRoadAngle -= 5;
                break;
            case 3:
                preY = heightY = h3 - bay;
                mRoadAngle = slant = mStage.GetAngleInReverseGravity(mPosX - localWheelBase, h3);
                break;

            case 4:
                if (h2 - mPosY + bay < 50 || oldY <=  h2) {
                    heightY = h2 - bay;
                }
                else {
                    heightY = mPosY;
                }
                preY = h2 - bay;
                mRoadAngle = slant = MathUtil.Atan2(h1 - h2, localWheelBase) * Mathf.Rad2Deg;
                if (mRoadAngle >= 0) mRoadAngle += 5;
                break;

            case 5:
                preY = heightY = h2 - bay;
                mRoadAngle = slant = mStage.GetAngleInReverseGravity(mPosX, h2);
                break;

            case 6:
                if (h1 - mPosY + bay < 50 || oldY <= h1) {
                    if (!mIsJumping && !mIsFlight && !mIsFalling) {
                        mSpeedX = SELTABEX_VEHICLE_DEFAULT[mSeltabexVehicleType * 3 + VEHICLE_MIN_SPEED] + stageBaseSpeed;
                        mSpeedX *= 0.5f;
                    }
                    heightY = h1 - bay;
                    mRoadAngle = slant = mStage.GetAngleInReverseGravity(mPosX + localWheelBase, h1);
                    mRoadAngle -= 15;
                }
                else {
                    heightY = mPosY;
                }
                preY = h1 - bay;
                break;

            case 7:
                preY = heightY = 100000;// 落下開始
                mRoadAngle = 15;
                slant = 0;
                break;
        }
        onRival = false;
        if (mIsJumping || mIsFlight || mIsFalling || mDragonTimer > 0)
        {
            // Landing on the ceiling needs upward motion within 100 of it and velocity toward the
            // surface.
            if (mPosY >= preY - 100  && mSpeedY >= 0)
            {

						Vector2 velocity = new Vector2(mSpeedX, mSpeedY) ;
						Vector2 upVector = new Vector2( Mathf.Sin (-slant*MathUtil.FACTOR), Mathf.Cos (-slant*MathUtil.FACTOR));
						float dot = Vector2.Dot(upVector,velocity);

						if (dot >= 0)
						{
                      float tempoPrePY = oldY;
                      if (localWheelBaseY > 0)
                      {
                          tempoPrePY -= localWheelBaseY;
                      }

                    float cwLocationNearWall = mStage.GetWall(oldX, mPosX + localWheelBase, mPosY - localWheelBaseY, tempoPrePY, MainGame.IsTankMode);
                    if (cwLocationNearWall >= mPosX + localWheelBase)
                    {
                        heightY = preY;
                    }
                    mIsJumping = false;
                    mIsFlight = false;
                    mIsFalling = false;
                    mIsManualJump = false;
                    mPlateauCounter = 0;
                    mSpeedY = 0;
                    onRival = true;
                    mPosY = heightY;
                    mIsVelocitySetByCannon = false;
                    // The reverse rabbit window is 7 steps instead of 10.
                    if (mRabbitTimer > 0 && mJumpCount == 1)
                    {
                        mRabbitJumpCount = 7;
                    }
                    else if (mNinjaTimer > 0)
                    {
                      mNinjaJumpCount = 0;
                      mNinjaDownFlag = false;
                      resetJumpCount();
                    }
                    else {
                        resetJumpCount();
                    }
                    if (mIsJumpZoom)
                    {
                        mIsJumpZoom = false;
                        if (!mIsItemZoom)
                        {
                            mMainGame.ChangeCameraReset(16);
                        }
                    }

					}
                }
            }
        else
        {
            if (mPosY >= heightY - 10)
            {
                mPosY = heightY;
            }
            else {
                if (buNra == 0) {
                    mIsFalling = true;
                    mIsManualJump = false;
                    mSpeedY = 0;
                }
            }
        }

        fLH = mPosY;
        // Body angle follows the road with the directions mirrored.
        if (!mIsJumping && !mIsFlight)
        {
            if (mRoadAngle < mAngle)
                mAngle = mRoadAngle;
            else
            {
                mAngle += 6;

                if (mAngle > mRoadAngle)
                {
                    mAngle = mRoadAngle;
                }
            }


            localWheelBase = mWheelBase * Mathf.Cos(mAngle * MathUtil.FACTOR) / 2;
            localWheelBaseY = mWheelBase * Mathf.Sin(mAngle * MathUtil.FACTOR) / 2;
            h1 = mStage.GetCeilingInReverseGravity(mPosX + localWheelBase, mPosY + mWheelBase * Mathf.Sin(mAngle * MathUtil.FACTOR) / 2 + bay);
            h2 = mStage.GetCeilingInReverseGravity(mPosX, mPosY + bay);
            h3 = mStage.GetCeilingInReverseGravity(mPosX - localWheelBase, mPosY + mWheelBase * Mathf.Sin((mAngle + 180) * MathUtil.FACTOR) / 2 + bay);

            hitLeft = 0;
            if (h1 > mPosY + 999)
            {
                hitLeft |= 1;
            }
            if (h2 > mPosY + 999)
            {
                hitLeft |= 2;
            }
            if (h3 > mPosY + 999)
            {
                hitLeft |= 4;
            }

            if (!mIsFalling) {
                if (mRoadAngle <= 0 || mRoadAngle == fRA) {
                    if (mPosY - localWheelBaseY+ bay <= h1 && mPosY - localWheelBaseY + bay > h1 - 25 && (hitLeft & 0x01) == 0)
                    {
                        mPosY = h1 - localWheelBaseY - bay;
                    }
                    if (mPosY + localWheelBaseY + bay <= h3 && mPosY + localWheelBaseY + bay > h3 - 25 && (hitLeft & 0x04) == 0)
                    {
                        mPosY = h3 + localWheelBaseY - bay;
                    }
                }
            }
            if (mPosY + bay > h2 + 2)
            {
                if (h2 + 2 - mPosY + bay < 50 || h2 + 2 < oldY) {
                    mPosY = h2 + 2 - bay;
                    heightY = mPosY;
                }
            }

            if (mPosY - localWheelBaseY + bay < h1)
            {
                if (h1 + localWheelBaseY - mPosY + bay < 50 || h1 + localWheelBaseY < oldY) {
                    if (mPosY + bay < h1) {
                    fLH = h1;
                    }
                    mPosY = h1 - localWheelBaseY - bay;
                    heightY = mPosY;
                }
            }

            if (mPosY + localWheelBaseY + bay < h3)
            {
                if (h3 + localWheelBaseY - mPosY + bay < 50 || h3 - localWheelBaseY < oldY) {
                    if (mPosY + bay < h3) {
                    fLH = h3;
                    }
                    mPosY = h3 + localWheelBaseY - bay;
                    heightY = mPosY;
                }
            }
        }

        localWheelBase = mWheelBase * Mathf.Cos(mAngle * MathUtil.FACTOR) / 2;
        localWheelBaseY = mWheelBase * Mathf.Sin(mAngle * MathUtil.FACTOR) / 2;
        // Reverse flight is the mirror of the normal test; the ninja is also excluded from the
        // jump reset here.
        mIsFlight = (mPosY < h2 - 10 && mPosY - localWheelBaseY < h1 - 10 && mPosY + localWheelBaseY < h3 - 10) || mSpeedY < 0 || (inWater && mPosY < heightY - 10);
			if (mJumpCount > 0 && !mIsFlight && mPropellerUp == 0 && mRabbitTimer <= 0 && mNinjaTimer <= 0) {
				resetJumpCount();
			}

	    }
	    Mechanics mecha;
		bool oldB = mIsBlowing;
		mIsBlowing = false;
		// Pickups are resolved only for the player and not during the scripted slide.
		if (!mIsRival && !IsScreenControll) {
			mMainGame.mechanicsReset(mPosX, mPosY);
			if (mDrillTimer > 0) {
				mecha = mStage.IsBlock ( mPosX + 130, mPosY + 50, mPosX + 100, mPosY + 70, mPosX + 100, mPosY + 30);
			}
			// The coin and item lookup replaces the drill block result; it is taken 60 above the
			// vehicle with the coin radius.
			mecha = mStage.IsCoin(
				mPosX,
				mPosY + 60,
				mCoinR);

			// Nothing is collected while a rescue is placed or slid into position.
			if (GetScreenControll() ||GetResurrectionOperation())
			{
          mecha = null;
      }
			
			/*アイテム取得以外に当たり判定が出ていた時用の例外UP*/	
			if (IsCalledOperationResurrection == true && mecha != null)
			{
				// Touching any item during the post-rescue window cancels it.
				switch(mecha.mechanicsId){
					case STAGEITEM.ITEM_JET:
					case STAGEITEM.ITEM_RABBIT:
					case STAGEITEM.ITEM_NINJA:
					case STAGEITEM.ITEM_PROPELLER:
					case STAGEITEM.ITEM_DRILL:
					case STAGEITEM.ITEM_DRAGON:
					case STAGEITEM.ITEM_COBWEB:
					case STAGEITEM.ITEM_FROG:
					case STAGEITEM.ITEM_GLIDER:
					case STAGEITEM.ITEM_WING:
					case STAGEITEM.ITEM_TRANSFORM_SCRAPFLAME:
					case STAGEITEM.ITEM_TRANSFORM_HELICOPTOR:
					case STAGEITEM.ITEM_TRANSFORM_UMBRELLA:
					case STAGEITEM.ITEM_RIDER_TRANSFORM_ROBOT:
					case STAGEITEM.ITEM_RIDER_TRANSFORM_TANK:
					case STAGEITEM.ITEM_RIDER_TRANSFORM_WIND:
					case STAGEITEM.ITEM_CRAYON_TRANSFORM_CRAYOLION:
					case STAGEITEM.ITEM_CRAYON_TRANSFORM_AEROPLANE:
						CalledResurrection_Reset();
						break;
				}
			}
			/*アイテム取得以外に当たり判定が出ていた時用の例外DOWN*/	


			if (mecha != null) {
				// A random item becomes one of the three entries starting at
				// ITEM_RIDER_TRANSFORM_ROBOT; Random.Range(0, 3) returns 0, 1 or 2.
				if (mecha.mechanicsId == STAGEITEM.ITEM_RANDOM) {
					mecha.mechanicsId = STAGEITEM.ITEM_RIDER_TRANSFORM_ROBOT + UnityEngine.Random.Range (0, 3);
				}
				switch (mecha.mechanicsId) {

				// A coin counts once: its state becomes eaten.
				case STAGEITEM.COIN:
					if (mecha.parameters[STAGEPARA.COINTYPE_NORMAL] == COINTYPE.NORMAL) {
						if (mCoinCount < 2) {
							AudioManager.SeOut( SeDataIndex.SE_COIN );
						}
						else {
							AudioManager.SeOut( SeDataIndex.SE_COIN_3 );
						}
						mCoinCount ++;
						mCoinTimer = 15;
						mecha.parameters[STAGEPARA.COINTYPE_NORMAL] = COINTYPE.EATEN;
					}
					break;
				// This coin adds the amount stored in its own parameters to the game.
				case STAGEITEM.COIN1000:
					if (mecha.parameters[STAGEPARA.COINTYPE_NORMAL] == 0)
					{
						AudioManager.SeOut( SeDataIndex.SE_COIN_3 );
						mCoinCount ++;
						mCoinTimer = 5;
						mMainGame.GainCoin(mecha.parameters[STAGEPARA.COIN1000VALUE]);
						mecha.parameters[STAGEPARA.COINTYPE_NORMAL] = COINTYPE.EATEN;
					}
					break;

				// This coin uses parameter 12 as its gate, parameter 13 as its taken flag and
				// parameter 14 as its value.
				case STAGEITEM.SPECIAL_COIN:
					if (mecha.parameters[12] == 0) {
						if (mCoinCount < 2) {
							AudioManager.SeOut( SeDataIndex.SE_COIN );
						}
						else {
							AudioManager.SeOut( SeDataIndex.SE_COIN_3 );
						}
						mCoinCount ++;
						mCoinTimer = 15;
						mecha.parameters[13] = 1;
						mMainGame.GainCoin(mecha.parameters[14]);
					}
					break;
					
				case STAGEITEM.ITEM_JET:
				case STAGEITEM.ITEM_TRANSFORM_SCRAPFLAME:
				case STAGEITEM.ITEM_RIDER_TRANSFORM_WIND:
				case STAGEITEM.ITEM_CRAYON_TRANSFORM_AEROPLANE:
					// Each item counts once; it is marked equipped and ResetItem first clears any
					// other power-up, so only one is active.
					if (mecha.parameters[STAGEPARA.ITEMTYPE_NORMAL] == ITEMTYPE.NORMAL) {
                        ResetItem();
                        if (mecha.mechanicsId == STAGEITEM.ITEM_TRANSFORM_SCRAPFLAME){
                            ResetDX1Item(mecha.mechanicsId);
							// Item parameters store hundredths: 500 means 5 seconds, and 150 would
							// make a jet ratio of 1.5.
							mJetTimer = mecha.parameters[(int)STAGEPARA.ITEM_TRANSFORM_SCRAPFLAME_TIME] * 0.01f;
							mJetRatio = mecha.parameters[(int)STAGEPARA.ITEM_TRANSFORM_SCRAPFLAME_PARA] * 0.01f;
                        }
                        else if (mecha.mechanicsId == STAGEITEM.ITEM_RIDER_TRANSFORM_WIND){
							AudioManager.SeOut( SeDataIndex.SE_RIDER_ITEM_EQUIP_ON );
                            mHenshinFrame = 1;
							mJetTimer = 5;
							mJetRatio = mecha.parameters[(int)STAGEPARA.ITEM_RIDER_TRANSFORM_WIND_PARA] * 0.01f;
                        }
		    else if (mecha.mechanicsId == STAGEITEM.ITEM_CRAYON_TRANSFORM_AEROPLANE){
			AudioManager.SeOut( SeDataIndex.SE_CRAYON_ITEM_2);
			AudioManager.SeOut( SeDataIndex.SE_CRAYON_TRANSFORM_ON );
        		   mHenshinFrame = 1;
			   mJetTimer = 5;
			   mJetRatio = mecha.parameters[(int)STAGEPARA.ITEM_CRAYON_TRANSFORM_AEROPLANE_PARA] * 0.01f;
                        }
                        else {
							mJetTimer = 5;
													mJetRatio = mecha.parameters[(int)STAGEPARA.ITEMJET_RATIO] * 0.01f;
                        }
						mecha.parameters[STAGEPARA.ITEMTYPE_NORMAL] = ITEMTYPE.EQUIPPED;
						AudioManager.SeOut(SeDataIndex.SE_ITEM_EQUIP);
						AudioManager.SeOut(SeDataIndex.SE_ITEM_JET);
						mMainGame.PlayingData.NumberOfItemGet ++;
						mMainGame.PlayingData.NumberOfJet ++;
						// Taking a jet ends any item zoom.
						if (mIsItemZoom) {
							mIsItemZoom = false;
							if (!mIsJumpZoom) {
								mMainGame.ChangeCameraReset(16);
							}
						}
					}
					break;

				case STAGEITEM.ITEM_FROG:
					if (mecha.parameters[STAGEPARA.ITEMTYPE_NORMAL] == ITEMTYPE.NORMAL) {
						// Charge and animation only reset when no frog is active, so picking up a
						// second frog keeps the charge.
						if (mFrogTimer == 0) {
							mFrogJumpPower = 0;
							mFrogAnime = 0;
							mFrogAnimeTimer = 0;
						}
						ResetItem();
						mFrogTimer = 10;
						AudioManager.SeOut(SeDataIndex.SE_ITEM_EQUIP);
						AudioManager.SeOut(SeDataIndex.SE_ITEM_FROG);
						mecha.parameters[STAGEPARA.ITEMTYPE_NORMAL] = ITEMTYPE.EQUIPPED;
					}
					break;

        case STAGEITEM.ITEM_RABBIT:
          if (mecha.parameters[STAGEPARA.ITEMTYPE_NORMAL] == ITEMTYPE.NORMAL)
          {
            ResetItem();
            mRabbitTimer = 10;
            AudioManager.SeOut(SeDataIndex.SE_ITEM_EQUIP);
            mecha.parameters[STAGEPARA.ITEMTYPE_NORMAL] = ITEMTYPE.EQUIPPED;
          }
          break;

        // Gliders last 10 seconds, or a parameter time for the DX1 umbrella, and zoom the camera
        // out.
        case STAGEITEM.ITEM_GLIDER:
        case STAGEITEM.ITEM_TRANSFORM_UMBRELLA:
					if (mecha.parameters[STAGEPARA.ITEMTYPE_NORMAL] == ITEMTYPE.NORMAL) {
                        ResetItem();
                        if (mecha.mechanicsId == STAGEITEM.ITEM_TRANSFORM_UMBRELLA){
                            ResetDX1Item(mecha.mechanicsId);
                            mIsDX1Glider = true;
							mGliderTimer = mecha.parameters[(int)STAGEPARA.ITEM_TRANSFORM_UMBRELLA_TIME] * 0.01f;
                        }
                        else{
                            mIsDX1Glider = false;
							mGliderTimer = 10;		
                        }
						AudioManager.SeOut(SeDataIndex.SE_ITEM_EQUIP);
						mecha.parameters[STAGEPARA.ITEMTYPE_NORMAL] = ITEMTYPE.EQUIPPED;
						mMainGame.PlayingData.NumberOfItemGet ++;
						mMainGame.ChangeCameraAuto(1200, 16);
						mIsItemZoom  = true;
					}
					break;

          case STAGEITEM.ITEM_NINJA:
            if (mecha.parameters[STAGEPARA.ITEMTYPE_NORMAL] == ITEMTYPE.NORMAL)
            {
              ResetItem();
              mNinjaTimer = 10;
              mNinjaJumpCount = 0;
              mNinjaDownFlag = false;
              AudioManager.SeOut(SeDataIndex.SE_ITEM_EQUIP);
              mecha.parameters[STAGEPARA.ITEMTYPE_NORMAL] = ITEMTYPE.EQUIPPED;
              mMainGame.PlayingData.NumberOfItemGet++;
              mMainGame.ChangeCameraAuto(1200, 16);
              mIsItemZoom = true;
            }
            break;

				// Propellers and their variants last 10 seconds, or a parameter time for the DX1
				// helicopter.
				case STAGEITEM.ITEM_PROPELLER:
				case STAGEITEM.ITEM_TRANSFORM_HELICOPTOR:
				case STAGEITEM.ITEM_RIDER_TRANSFORM_ROBOT:
				case STAGEITEM.ITEM_CRAYON_TRANSFORM_CRAYOLION:
					if (mecha.parameters[STAGEPARA.ITEMTYPE_NORMAL] == ITEMTYPE.NORMAL) {
                        ResetItem();
                        if (mecha.mechanicsId == STAGEITEM.ITEM_TRANSFORM_HELICOPTOR){
                            ResetDX1Item(mecha.mechanicsId);
							mPropellerTimer = mecha.parameters[(int)STAGEPARA.ITEM_TRANSFORM_HELICOPTOR_TIME] * 0.01f;
                        }	
                        else if (mecha.mechanicsId == STAGEITEM.ITEM_RIDER_TRANSFORM_ROBOT){
							AudioManager.SeOut( SeDataIndex.SE_RIDER_ITEM_EQUIP_ON );
                            mHenshinFrame = 1;
							mPropellerTimer = 10;
                        }
		                else if (mecha.mechanicsId == STAGEITEM.ITEM_CRAYON_TRANSFORM_CRAYOLION){
			          AudioManager.SeOut( SeDataIndex.SE_CRAYON_TRANSFORM_ON );
			          AudioManager.SeOut( SeDataIndex.SE_CRAYON_ITEM_2 );
                    mHenshinFrame = 1;
							mPropellerTimer = 10;
                        }
                        else {
							mPropellerTimer = 10;
                        }
						AudioManager.SeOut(SeDataIndex.SE_ITEM_EQUIP);
						mecha.parameters[STAGEPARA.ITEMTYPE_NORMAL] = ITEMTYPE.EQUIPPED;
						mMainGame.PlayingData.NumberOfItemGet ++;
						mMainGame.ChangeCameraAuto(1000, 16);
						mIsItemZoom  = true;
					}
					break;

				// Drills last 10 seconds; the tank variant plays the transform sound instead.
				case STAGEITEM.ITEM_DRILL:
				case STAGEITEM.ITEM_RIDER_TRANSFORM_TANK:
					if (mecha.parameters[STAGEPARA.ITEMTYPE_NORMAL] == ITEMTYPE.NORMAL) {
						ResetItem();
						mDrillTimer = 10;
                        if (mecha.mechanicsId == STAGEITEM.ITEM_RIDER_TRANSFORM_TANK)
                        {
							AudioManager.SeOut( SeDataIndex.SE_RIDER_ITEM_EQUIP_ON );
                            mHenshinFrame = 1;
                        }
                        else
                        {
							AudioManager.SeOut(SeDataIndex.SE_ITEM_EQUIP);
							AudioManager.SeOut(SeDataIndex.SE_ITEM_DRILL);
                        }
						mecha.parameters[STAGEPARA.ITEMTYPE_NORMAL] = ITEMTYPE.EQUIPPED;
						mMainGame.PlayingData.NumberOfItemGet ++;
						if (mIsItemZoom) {
							mIsItemZoom = false;
							if (!mIsJumpZoom) {
								mMainGame.ChangeCameraReset(16);
							}
						}
					}
					break;

				case STAGEITEM.ITEM_WING:
					if (mecha.parameters[STAGEPARA.ITEMTYPE_NORMAL] == ITEMTYPE.NORMAL) {
						ResetItem();
						mWingTimer = 10;
						AudioManager.SeOut( SeDataIndex.SE_ITEM_EQUIP );
						mecha.parameters[STAGEPARA.ITEMTYPE_NORMAL] = ITEMTYPE.EQUIPPED;
						mMainGame.PlayingData.NumberOfItemGet ++;
						if (mIsItemZoom) {
							mIsItemZoom = false;
							if (!mIsJumpZoom) {
								mMainGame.ChangeCameraReset(16);
							}
						}
					}
					break;
					
				// A dragon lasts 10 seconds, 5 when a boss is present, and starts with a full fire
				// delay.
				case STAGEITEM.ITEM_DRAGON:
                    if (mecha.parameters[STAGEPARA.ITEMTYPE_NORMAL] == ITEMTYPE.NORMAL) {
						ResetItem();
						mDragonTimer = 10;
						if (mBoss != null) {
							mDragonTimer = 5;
						}
						mDragonFireTimer = 1.0f / sDragonFirePerSec;
                       mDragonStartJumpFlag = true;
	                 AudioManager.SeOut(SeDataIndex.SE_ITEM_EQUIP);
						mecha.parameters[STAGEPARA.ITEMTYPE_NORMAL] = ITEMTYPE.EQUIPPED;
						mMainGame.PlayingData.NumberOfItemGet ++;
						if (mIsItemZoom) {
							mIsItemZoom = false;
							if (!mIsJumpZoom) {
								mMainGame.ChangeCameraReset(16);
							}
						}
					}
					break;
					
				case STAGEITEM.ITEM_COBWEB:
					// Webs do not catch the player during the yellow stone effect.
					if (mecha.parameters[(int)STAGEPARA.COBWEB_TYPE]== 0 && GetPrismstoneYellowTimer() <= 0) {
						ResetItem();
						mWebTimer = 10;
						mWebCount = 5;
						AudioManager.SeOut( SeDataIndex.SE_COBWEB );
						mecha.parameters[(int)STAGEPARA.COBWEB_TYPE] = 1;
						mMainGame.PlayingData.NumberOfTrappedWeb ++;
						if (mIsItemZoom) {
							mIsItemZoom = false;
							if (!mIsJumpZoom) {
								mMainGame.ChangeCameraReset(16);
							}
						}
					}
					break;

				// Each capsule adds one gacha entry once.
				case STAGEITEM.BUNBAN_CAPSULE:
					if (mecha.parameters[(int)STAGEPARA.BUNBAN_TYPE]== 0) {
						mMainGame.AddGacha(1);
						mecha.parameters[(int)STAGEPARA.BUNBAN_TYPE] = 1;
					}
					break;
					
				// The goal height is the top of the goal mechanic.
				case STAGEITEM.GOAL:
        case STAGEITEM.GOAL_ZIFF:
					if (!mIsGoal) {
						SetGoal(mecha.topLeft.y);
					}
					break;

				// A tumbleweed slows the vehicle for 3 seconds and counts as a web trap.
				case STAGEITEM.ITEM_TUMBLEWEED:
					if (mecha.parameters[4] == 0) {
						ResetItem();
						mTumbleweedTimer = 3;
						AudioManager.SeOut( SeDataIndex.SE_MECHA_TUMBLEWEED_CAUGHT);
						mecha.parameters[4] = 1;
						mMainGame.PlayingData.NumberOfTrappedWeb ++;
						if (mIsItemZoom) {
							mIsItemZoom = false;
							if (!mIsJumpZoom) {
								mMainGame.ChangeCameraReset(16);
							}
						}
					}
					break;

				// These timed effects hide their mechanic by moving its top far below the stage so
				// it cannot be touched again.
				case STAGEITEM.ITEM_DREAM_VEGAS:
					mDreamVegasTimer = 5;
					mecha.topLeft.y = mecha.topRight.y = -100000;
					break;

				case STAGEITEM.ITEM_MAX_FLARE:
					mMaxFlareTimer = 10;
					mecha.parameters[0] = 0;
					mecha.topLeft.y = mecha.topRight.y = -100000;
					break;

				case STAGEITEM.COIN_TAKO:
					mecha.parameters[0] = 0;
					mecha.topLeft.y = mecha.topRight.y = -100000;
					AudioManager.SeOut( SeDataIndex.SE_COIN_3 );
					mCoinCount ++;
					mCoinTimer = 5;
					mMainGame.GainCoin(mecha.parameters[1]);
					break;

				case STAGEITEM.TAKOYAKI:
					break;

				case STAGEITEM.COIN1000_BANMORI:
					if (mecha.parameters[STAGEPARA.COINTYPE_NORMAL] == 0)
					{
						AudioManager.SeOut( SeDataIndex.SE_COIN_3 );
						mCoinCount ++;
						mCoinTimer = 5;
						mMainGame.GainCoin(mecha.parameters[STAGEPARA.COIN1000VALUE]);
						mecha.parameters[STAGEPARA.COINTYPE_NORMAL] = COINTYPE.EATEN;
					}
					break;
			// These coin mechanics are reset to their starting counters and add the value in
			// parameter 1 each time they are touched.
			case STAGEITEM.COIN1000_GITAN:
				mecha.parameters[0] = 100;
				mecha.parameters[(int)STAGEPARA.COIN1000_GITAN_BOMB_COUNTER] = 0;
				mecha.parameters[(int)STAGEPARA.COIN1000_GITAN_MODE_COUNTER] = 3;
				mecha.parameters[(int)STAGEPARA.COIN1000_GITAN_MODE_SPEED] = 40;
				AudioManager.SeOut( SeDataIndex.SE_COIN_3 );
				mCoinCount ++;
				mCoinTimer = 5;
				mMainGame.GainCoin(mecha.parameters[1]);
				break;

			case STAGEITEM.COIN1000_NAKED_MOLE_RAT:
				mecha.parameters[0] = 100;
				mecha.parameters[(int)STAGEPARA.COIN1000_GITAN_BOMB_COUNTER] = 0;
				mecha.parameters[(int)STAGEPARA.COIN1000_GITAN_MODE_COUNTER] = 3;
				mecha.parameters[(int)STAGEPARA.COIN1000_GITAN_MODE_SPEED] = 40;
				AudioManager.SeOut( SeDataIndex.SE_COIN_3 );
				mCoinCount ++;
				mCoinTimer = 5;
				mMainGame.GainCoin(mecha.parameters[1]);
				break;

			case STAGEITEM.COIN1000_NYORONYORO:
				mecha.parameters[0] = 100;
				mecha.parameters[(int)STAGEPARA.COIN1000_GITAN_BOMB_COUNTER] = 0;
				mecha.parameters[(int)STAGEPARA.COIN1000_GITAN_MODE_COUNTER] = 3;
				mecha.parameters[(int)STAGEPARA.COIN1000_GITAN_MODE_SPEED] = 40;
				AudioManager.SeOut( SeDataIndex.SE_COIN_3 );
				mCoinCount ++;
				mCoinTimer = 5;
				mMainGame.GainCoin(mecha.parameters[1]);
				break;

			case STAGEITEM.COIN1000_VOLT_GUARD:
				mecha.parameters[0] = 100;
				mecha.parameters[(int)STAGEPARA.COIN1000_GITAN_BOMB_COUNTER] = 0;
				mecha.parameters[(int)STAGEPARA.COIN1000_GITAN_MODE_COUNTER] = 3;
				mecha.parameters[(int)STAGEPARA.COIN1000_GITAN_MODE_SPEED] = 40;
				AudioManager.SeOut( SeDataIndex.SE_COIN_3 );
				mCoinCount ++;
				mCoinTimer = 5;
				mMainGame.GainCoin(mecha.parameters[1]);
				break;

			case STAGEITEM.COIN1000_GUARDIAN:
				mecha.parameters[0] = 100;
				mecha.parameters[(int)STAGEPARA.COIN1000_GITAN_BOMB_COUNTER] = 0;
				mecha.parameters[(int)STAGEPARA.COIN1000_GITAN_MODE_COUNTER] = 3;
				mecha.parameters[(int)STAGEPARA.COIN1000_GITAN_MODE_SPEED] = 40;
				AudioManager.SeOut( SeDataIndex.SE_COIN_3 );
				mCoinCount ++;
				mCoinTimer = 5;
				mMainGame.GainCoin(mecha.parameters[1]);
				break;

				// Each stone counts once. Five of a colour collected while its effect is off start
				// the effect: red for 7 seconds, yellow 5 (crash protection in miss), blue 3
				// (three extra jumps).
				case STAGEITEM.PRISMSTONE_RED:
					if (mecha.parameters[(int)STAGEPARA.PRISMSTONE_RED] == 0) {
						mStage.priparaPointZResetCount = 0;
						mStage.priparaPointZ += 0.0001f;
						mecha.paraf[2] = mStage.priparaPointZ;
						mecha.parameters[(int)STAGEPARA.PRISMSTONE_RED] = 1;
						mMainGame.GetPrismStone(STAGEITEM.PRISMSTONE_RED);
						if(mPrismStoneRedTimer > 0) {
							mecha.parameters[(int)STAGEPARA.PRISMSTONE_MIXBARE] = 1;
						}
						if(mPrismStoneRedTimer <= 0) {
							mPrismStoneRedGetCount ++;
							if(mPrismStoneRedGetCount >=5) {
							mMainGame.setPriparaSpotLightOrder(STAGEITEM.PRISMSTONEPARA_DRAW_SIX);
							mPrismStoneRedGetCount=5;
							mPrismStoneRedTimer = 7;
							}
						}
					}
					break;
				case STAGEITEM.PRISMSTONE_YELLOW:
					if (mecha.parameters[(int)STAGEPARA.PRISMSTONE_YELLOW] == 0) {
						mStage.priparaPointZResetCount = 0;
						mStage.priparaPointZ += 0.0001f;
						mecha.paraf[2] = mStage.priparaPointZ;
						mecha.parameters[(int)STAGEPARA.PRISMSTONE_YELLOW] = 1;
						mMainGame.GetPrismStone(STAGEITEM.PRISMSTONE_YELLOW);
						if(mPrismStoneRedTimer > 0) {
							mecha.parameters[(int)STAGEPARA.PRISMSTONE_MIXBARE] = 1;
						}
						if(mPrismStoneYellowTimer <= 0) {
							mPrismStoneYellowGetCount ++;
							if(mPrismStoneYellowGetCount >=5) {
							mMainGame.setPriparaSpotLightOrder(STAGEITEM.PRISMSTONEPARA_DRAW_FIVE);
							mPrismStoneYellowGetCount=5;
							mPrismStoneYellowTimer = 5;
							}
						}
					}
					break;
				case STAGEITEM.PRISMSTONE_BLUE:
					if (mecha.parameters[(int)STAGEPARA.PRISMSTONE_BLUE] == 0) {
						mStage.priparaPointZResetCount = 0;
						mStage.priparaPointZ += 0.0001f;
						mecha.paraf[2] = mStage.priparaPointZ;
						mecha.parameters[(int)STAGEPARA.PRISMSTONE_BLUE] = 1;
						mMainGame.GetPrismStone(STAGEITEM.PRISMSTONE_BLUE);
						if(mPrismStoneRedTimer > 0) {
							mecha.parameters[(int)STAGEPARA.PRISMSTONE_MIXBARE] = 1;
						}
						if(mPrismStoneBlueTimer <= 0) {
							mPrismStoneBlueGetCount ++;
							if(mPrismStoneBlueGetCount >=5) {
							mMainGame.setPriparaSpotLightOrder(STAGEITEM.PRISMSTONEPARA_DRAW_TWENTYSIX);
							mPrismStoneBlueGetCount=5;
							mPrismStoneBlueTimer = 3;
							}
						}
					}
					break;
					case STAGEITEM.ITEM_MAHOUTSUKAINOYOUSEI_FLORA:
						if (mecha.parameters[(int)STAGEPARA.PRINCESS_PRECURE_CURE_FLORA] == 1) {
							mecha.parameters[(int)STAGEPARA.PRINCESS_PRECURE_CURE_FLORA] = 0;
							ResetItem();
							mPrincessPrecureCureFloraTimer = 10;
						}
						break;
					case STAGEITEM.ITEM_MAHOUTSUKAINOYOUSEI_MERMAID:
						if (mecha.parameters[(int)STAGEPARA.PRINCESS_PRECURE_CURE_MERMAID] == 1) {
							mecha.parameters[(int)STAGEPARA.PRINCESS_PRECURE_CURE_MERMAID] = 0;
							ResetItem();
							mPrincessPrecureCureMermaidTimer = 10;
						}
						break;
					case STAGEITEM.ITEM_MAHOUTSUKAINOYOUSEI_TWINKLE:
						if (mecha.parameters[(int)STAGEPARA.PRINCESS_PRECURE_CURE_TWINKLE] == 1) {
							mecha.parameters[(int)STAGEPARA.PRINCESS_PRECURE_CURE_TWINKLE] = 0;
							ResetItem();
							mPrincessPrecureCureTwinkleTimer = 10;
						}
						break;

				default:
					break;
				}
			} else {
				if (mCoinTimer > 0) {
					mCoinTimer --;
					if (mCoinTimer == 0) {
						mCoinCount = 0;
					}
				}
			}
		}
			// Wind is read at the floor height found above, for rivals too.
			mecha = mStage.IsWind ( mPosX, fLH);
            // Touching wind during the post-rescue window cancels it.
            if (IsCalledOperationResurrection == true && mecha != null)
            {
                switch (mecha.mechanicsId)
                {
                    case STAGEITEM.WIND_LEFT:
                    case STAGEITEM.WIND_RIGHT:
                        CalledResurrection_Reset();
                        break;
                }
            }
            if (mecha != null) {
					switch ( mecha.mechanicsId ) {
					case STAGEITEM.WIND_LEFT:
						// A side wind keeps horizontal speed at least cruising plus power*60 in
						// the air (power*40 grounded); with power 10 that is 1720 airborne. A
						// negative power also slows speed above that by power*6 per step.
						if (mIsJumping || mIsFlight || mIsFalling) {
							if (mSpeedX < localDefaultVelocity + mecha.parameters[STAGEPARA.WIND_POW] * 60) {
								mSpeedX = localDefaultVelocity + mecha.parameters[STAGEPARA.WIND_POW] * 60;
							}
							if (mSpeedX > localDefaultVelocity + mecha.parameters[STAGEPARA.WIND_POW] * 60 && mecha.parameters[STAGEPARA.WIND_POW] < 0) {
								mSpeedX += mecha.parameters[STAGEPARA.WIND_POW] * 6;
							}
						}else{
							if (mSpeedX < localDefaultVelocity + mecha.parameters[STAGEPARA.WIND_POW] * 40) {
								mSpeedX = localDefaultVelocity + mecha.parameters[STAGEPARA.WIND_POW] * 40;
							}
							if (mSpeedX > localDefaultVelocity + mecha.parameters[STAGEPARA.WIND_POW] * 40 && mecha.parameters[STAGEPARA.WIND_POW] < 0) {
								mSpeedX += mecha.parameters[STAGEPARA.WIND_POW] * 4;
							}
						}
						// A falling vehicle is slowed to 30 percent per step by a positive wind,
						// or 90 percent by a negative one.
						if (mSpeedY < 0) {
							if (mecha.parameters[STAGEPARA.WIND_POW] > 0) {
								mSpeedY *= 0.3f;
							}else{
								mSpeedY *= 0.9f;
							}
						}
						mIsBlowing = true;
						break;

					// An updraft stops a fall, restores jumps, adds power per second (half for the
					// DX1 glider) and marks the vehicle as jumping.
					case STAGEITEM.WIND_RIGHT:
						if (mSpeedY < 0 && mecha.parameters[STAGEPARA.WIND_POW] > 0) {
							mSpeedY = 0;
						}
						mJumpResetTimer = 0;
								mJumpCount = 0;
						ResetOtherJumpCount();
						if (mIsDX1Glider){
							mSpeedY += mecha.parameters[STAGEPARA.WIND_POW] * sFixedTime*0.5f;
						}
						else {
							mSpeedY += mecha.parameters[STAGEPARA.WIND_POW] * sFixedTime;
						}
						mIsJumping = true;
						mIsBlowing = true;
						break;

					case STAGEITEM.AIR_RABBIT_PLAIN_PINK:
						if (mIsJumping || mIsFlight || mIsFalling) {
							if (mSpeedX < localDefaultVelocity + mecha.parameters[STAGEPARA.WIND_POW] * 60) {
								mSpeedX = localDefaultVelocity + mecha.parameters[STAGEPARA.WIND_POW] * 60;
							}
							if (mSpeedX > localDefaultVelocity + mecha.parameters[STAGEPARA.WIND_POW] * 60 && mecha.parameters[STAGEPARA.WIND_POW] < 0) {
								mSpeedX += mecha.parameters[STAGEPARA.WIND_POW] * 6;
							}
						}else{
							if (mSpeedX < localDefaultVelocity + mecha.parameters[STAGEPARA.WIND_POW] * 40) {
								mSpeedX = localDefaultVelocity + mecha.parameters[STAGEPARA.WIND_POW] * 40;
							}
							if (mSpeedX > localDefaultVelocity + mecha.parameters[STAGEPARA.WIND_POW] * 40 && mecha.parameters[STAGEPARA.WIND_POW] < 0) {
								mSpeedX += mecha.parameters[STAGEPARA.WIND_POW] * 4;
							}
						}
						if (mSpeedY < 0) {
							if (mecha.parameters[STAGEPARA.WIND_POW] > 0) {
								mSpeedY *= 0.3f;
							}else{
								mSpeedY *= 0.9f;
							}
						}
						mIsBlowing = true;
						break;
					// Same updraft without the DX1 glider halving.
					case STAGEITEM.AIR_RABBIT_BASKET:
						if (mSpeedY < 0 && mecha.parameters[STAGEPARA.WIND_POW] > 0) {
							mSpeedY = 0;
						}
						mJumpResetTimer = 0;
							mJumpCount = 0;
						ResetOtherJumpCount();
						mSpeedY += mecha.parameters[STAGEPARA.WIND_POW] * sFixedTime;
						mIsJumping = true;
						mIsBlowing = true;
						break;
					default:
						break;
					}
				}
				// The blowing sound starts on the first windy step and stops on the first calm
				// one; water gets a one-shot sound instead.
				if (!mIsRival) {
					if (!oldB && mIsBlowing) {
						if (inWater) {
							AudioManager.SeOut( SeDataIndex.SE_WATER_STREAM );
						}else {
							AudioManager.SeOutWithLoop( SeDataIndex.SE_BLOW );
						}
					}else if (oldB && !mIsBlowing) {
						AudioManager.SeStop( SeDataIndex.SE_BLOW );
					}
				}

			if (!mInReverseGravity) {
				mOldInReverseGravity = false;
        // Stage mechanics at the wheel positions.
        mecha = mStage.IsMechanics(mPosX, mPosY, localWheelBase, localWheelBaseY, mIsRival, mIsJumping);
                    /*アイテム取得以外に当たり判定が出ていた時用の処理本体1_UP*/
			  		if (IsCalledOperationResurrection  == true && mecha != null)
						{
							// Springs, cannons, reverse gravity and the sword all cancel the
							// post-rescue window.
							switch(mecha.mechanicsId){
								case STAGEITEM.TRAMOLINE:
								case STAGEITEM.CANNON:
								case STAGEITEM.REVERSE_GRAVITY:
								case STAGEITEM.ITEM_SWORD:
									CalledResurrection_Reset();
									break;
							}
						}
				/*アイテム取得以外に当たり判定が出ていた時用の処理本体1_DOWN*/
				if(mecha != null){
					// Hazards that are always a crash.
					switch(mecha.mechanicsId){
					case STAGEITEM.DIE:
					case STAGEITEM.DIE_WITH_COIN:
					case STAGEITEM.DIE_WITH_WAVE:
					case STAGEITEM.BIG_DIE:
						print("miss: "+mecha.mechanicsId);
						miss(CRASH);
						break;
					case STAGEITEM.CANNON:
						// A cannon ignores vehicles in an automatic jump, which includes one just
						// fired from it.
						if (mIsJumping && !mIsManualJump) {
							break;
						}
						if (!mIsKinematic) {
							AudioManager.SeOut( SeDataIndex.SE_CANNON_IN );
							mIsKinematic = true;
							mCannonWait = 30;
							if(!mIsRival){
								mMainGame.PlayingData.NumberOfEnterCanon ++;
							}
						}
						// Entering a cannon also converts the post-rescue window.
						CalledOperationResurrection();
						break;
					case STAGEITEM.SPIKE_BALL:
					case STAGEITEM.NEEDLE:
            case STAGEITEM.BEE_NEEDLE:
						print("miss: "+mecha.mechanicsId);
						miss(CRASH);
						break;

					// Enemy stomp. In the tutorial any falling or landed contact defeats it;
					// otherwise the vehicle must have been at or above the top plus a tenth of
					// MECHA_SACRIFICE, so a top of 1000 and 300 need an old Y of 1030.
					case STAGEITEM.RIVAL:
						if (!mIsRival && !IsCalledOperationResurrection) {
							if (mecha.parameters[STAGEPARA.TUTORIAL]!=0) {
							if (onRival || mSpeedY <= 0) {
								if (mecha.parameters[STAGEPARA.BIRDSTATE] == STAGEPARA.ALIVE) {
									AudioManager.SeOut( SeDataIndex.SE_RIVAL_STUMP );
									mecha.parameters[STAGEPARA.BIRDSTATE] = STAGEPARA.DEAD;
									mMainGame.PlayingData.NumberOfBirdDefeat ++;
									// The stomp bounce is half a jump (1125) with all jumps
									// restored.
									mSpeedY = sNormalJumpVelocityY*0.5f;
									mJumpResetTimer = 0;
											mJumpCount = 0;
											ResetOtherJumpCount();
									mMainGame.SetMySeltabexEffect( mJumpCount );
								}
							}
							
							}else{
							if (onRival || mSpeedY <= 0) {
								if (oldY >= mecha.topLeft.y + mecha.parameters[STAGEPARA.MECHA_SACRIFICE]*0.1f) {
									if (mecha.parameters[STAGEPARA.BIRDSTATE] == STAGEPARA.ALIVE) {
										AudioManager.SeOut( SeDataIndex.SE_RIVAL_STUMP );
										mecha.parameters[STAGEPARA.BIRDSTATE] = STAGEPARA.DEAD;
										mMainGame.PlayingData.NumberOfBirdDefeat ++;
										mSpeedY = sNormalJumpVelocityY*0.5f;
										mJumpResetTimer = 0;
												mJumpCount = 0;
												ResetOtherJumpCount();
										mMainGame.SetMySeltabexEffect( mJumpCount );
									}
									break;
								}
							}

							// If the centre missed, the rear and then the front wheel are checked
							// before it counts as a crash.
							if (mecha.parameters[STAGEPARA.BIRDSTATE] == STAGEPARA.ALIVE) {
								mecha = mStage.IsMechanics(mPosX - localWheelBase, mPosY - localWheelBaseY, 0, 0, mIsRival, mIsJumping);
								if (mecha != null && mecha.mechanicsId == STAGEITEM.RIVAL) {
										if (onRival || mSpeedY <= 0) {
											if (oldY - localWheelBaseY >= mecha.topLeft.y + mecha.parameters[STAGEPARA.MECHA_SACRIFICE]*0.1f) {
												AudioManager.SeOut( SeDataIndex.SE_RIVAL_STUMP );
												mecha.parameters[STAGEPARA.BIRDSTATE] = STAGEPARA.DEAD;
												mMainGame.PlayingData.NumberOfBirdDefeat ++;
												mSpeedY = sNormalJumpVelocityY*0.5f;
												mJumpResetTimer = 0;
														mJumpCount = 0;
														ResetOtherJumpCount();
												mMainGame.SetMySeltabexEffect( mJumpCount );
												break;
											}
										}
								}else {
									mecha = mStage.IsMechanics(mPosX + localWheelBase, mPosY + localWheelBaseY, 0, 0, mIsRival, mIsJumping);
									if (mecha != null && mecha.mechanicsId == STAGEITEM.RIVAL) {
										if (onRival || mSpeedY <= 0) {
											if (oldY + localWheelBaseY >= mecha.topLeft.y + mecha.parameters[STAGEPARA.MECHA_SACRIFICE]*0.1f) {
												AudioManager.SeOut( SeDataIndex.SE_RIVAL_STUMP );
												mecha.parameters[STAGEPARA.BIRDSTATE] = STAGEPARA.DEAD;
												mMainGame.PlayingData.NumberOfBirdDefeat ++;
												mSpeedY = sNormalJumpVelocityY*0.5f;
												mJumpResetTimer = 0;
														mJumpCount = 0;
														ResetOtherJumpCount();
												mMainGame.SetMySeltabexEffect( mJumpCount );
												break;
											}
										}
									}
								}
								miss(CRASH);
							}
							}
						}
						break;
						// These enemies use 0.15 of MECHA_SACRIFICE for the centre check and 0.1
						// for the wheel checks.
						case STAGEITEM.BUTTERFLY:
						case STAGEITEM.DRAGON_FULAN:
							if (!mIsRival && !IsCalledOperationResurrection) {
								if (mecha.parameters[STAGEPARA.TUTORIAL]!=0) {
									if (mecha.parameters[STAGEPARA.BIRDSTATE] == STAGEPARA.ALIVE) {
										AudioManager.SeOut( SeDataIndex.SE_RIVAL_STUMP );
										mecha.parameters[STAGEPARA.BIRDSTATE] = STAGEPARA.DEAD;
										mSpeedY = sNormalJumpVelocityY*0.5f;
										print(">>>>>>>> JUMP BY FISH 1");
										mJumpResetTimer = 0;
												mJumpCount = 0;
												ResetOtherJumpCount();
										mMainGame.SetMySeltabexEffect( mJumpCount );
									}
								}else{
									if (onRival || mSpeedY <= 0) {
										if (oldY >= mecha.topLeft.y + mecha.parameters[STAGEPARA.MECHA_SACRIFICE]*0.15f) {
											if (mecha.parameters[STAGEPARA.BIRDSTATE] == STAGEPARA.ALIVE) {
												AudioManager.SeOut( SeDataIndex.SE_RIVAL_STUMP );
												mecha.parameters[STAGEPARA.BIRDSTATE] = STAGEPARA.DEAD;
												mSpeedY = sNormalJumpVelocityY*0.5f;
												print(">>>>>>>> JUMP BY FISH 2");
												mJumpResetTimer = 0;
														mJumpCount = 0;
														ResetOtherJumpCount();
												mMainGame.SetMySeltabexEffect( mJumpCount );
											}
											break;
										}
									}

									if (mecha.parameters[STAGEPARA.BIRDSTATE] == STAGEPARA.ALIVE) {
										mecha = mStage.IsMechanics(mPosX - localWheelBase, mPosY - localWheelBaseY, 0, 0, mIsRival, mIsJumping);
										if (mecha != null
                      && (mecha.mechanicsId == STAGEITEM.BUTTERFLY || mecha.mechanicsId == STAGEITEM.DRAGON_FULAN))
                    {
											if (onRival || mSpeedY <= 0) {
												if (oldY - localWheelBaseY >= mecha.topLeft.y + mecha.parameters[STAGEPARA.MECHA_SACRIFICE]*0.1f) {
													AudioManager.SeOut( SeDataIndex.SE_RIVAL_STUMP );
													mecha.parameters[STAGEPARA.BIRDSTATE] = STAGEPARA.DEAD;
													mSpeedY = sNormalJumpVelocityY*0.5f;
													print(">>>>>>>> JUMP BY FISH 3");
													mJumpResetTimer = 0;
															mJumpCount = 0;
															ResetOtherJumpCount();
													mMainGame.SetMySeltabexEffect( mJumpCount );
													break;
												}
											}
										}else {
											mecha = mStage.IsMechanics(mPosX + localWheelBase, mPosY + localWheelBaseY, 0, 0, mIsRival, mIsJumping);
											if (mecha != null
		                    && (mecha.mechanicsId == STAGEITEM.BUTTERFLY || mecha.mechanicsId == STAGEITEM.DRAGON_FULAN))
		                  {
												if (onRival || mSpeedY <= 0) {
													if (oldY + localWheelBaseY >= mecha.topLeft.y + mecha.parameters[STAGEPARA.MECHA_SACRIFICE]*0.1f) {
														AudioManager.SeOut( SeDataIndex.SE_RIVAL_STUMP );
														mecha.parameters[STAGEPARA.BIRDSTATE] = STAGEPARA.DEAD;
														mSpeedY = sNormalJumpVelocityY*0.5f;
														print(">>>>>>>> JUMP BY FISH 4");
														mJumpResetTimer = 0;
																mJumpCount = 0;
																ResetOtherJumpCount();
														mMainGame.SetMySeltabexEffect( mJumpCount );
														break;
													}
												}
											}
										}
										if (mecha != null) {
											print("miss: "+mecha.mechanicsId);
										}
										miss(CRASH);
									}
								}
							}
						break;
						
					case STAGEITEM.MAXIMUM_HEART:
						if (!mIsRival) {
							print("miss: "+mecha.mechanicsId);
							miss(CRASH);
						}
						break;
						
					case STAGEITEM.BEAUTIFULEYES_FLOWER:
						mecha.parameters[4] = 2;
						if (!MainGame.IsTankMode) {
							print("miss: "+mecha.mechanicsId);
							miss(CRASH);
						}
						break;

					// A moving floor carries the vehicle by parameter 0 along its own slope: 5
					// along a floor rising 50 over 200 moves 5 right and 1.25 up.
					case STAGEITEM.BIG_COIN:
					case STAGEITEM.MOVE_FLOOR:
						if (mecha.parameters[2] == 1) {
							float dX = mecha.topRight.x - mecha.topLeft.x;
							float dY = mecha.topRight.y - mecha.topLeft.y;
							mPosX += mecha.parameters[0];
							mPosY += mecha.parameters[0]*dY/dX;
						}
						break;
					case STAGEITEM.NUSKUMA:
					case STAGEITEM.HIBASHIRA:
					case STAGEITEM.NUSKUMA_RED:
						Debug.Log("Hit HIBASHIRA");
						miss(CRASH);
						break;
						
					case STAGEITEM.FALL_SPRING:
						miss(FALL);
						break;

					// A door only hurts below a height set by its width; there a false result from
					// BridgeUtil.ChackColSegments for the path against the door's top edge is a
					// crash.
					case STAGEITEM.MOVE_DOOR:
						localWheelBase = mecha.topRight.x-mecha.topLeft.x;
						float localWheelBaseX = mecha.topLeft.x-mecha.paraf[0];
						float localWheelBaseSignedY = mecha.topLeft.y-mecha.paraf[1];
						float yesY = mecha.topLeft.y-0.5f*localWheelBase*0.3f;
						if(mPosY < yesY)
						{
							if(!BridgeUtil.ChackColSegments( mPrevPosX, mPrevPosY, mPosX + localWheelBaseX, mPosY + localWheelBaseSignedY, mecha.topLeft.x, mecha.topLeft.y, mecha.topRight.x, mecha.topRight.y))
							{
								miss(CRASH);
							}
						}
						break;

					case STAGEITEM.BIRD:
						if (!mIsRival && !IsCalledOperationResurrection) {
							// Any active power-up defeats a bird on contact.
							if (mJetTimer > 0 || mGliderTimer > 0 || mPropellerTimer > 0 || mWingTimer > 0 || mFrogTimer > 0 || mDrillTimer > 0) {
								if (mecha.parameters[STAGEPARA.BIRDSTATE] == STAGEPARA.ALIVE) {
									AudioManager.SeOut( SeDataIndex.SE_RIDER_ENEMY_DEFEAT );
									mecha.parameters[STAGEPARA.BIRDSTATE] = STAGEPARA.DEAD;
									mSpeedY = sNormalJumpVelocityY*0.5f;
									mJumpResetTimer = 0;
											mJumpCount = 0;
									mMainGame.SetMySeltabexEffect( mJumpCount );
								}
							}else if (mecha.parameters[STAGEPARA.TUTORIAL]!=0) {
								if (mecha.parameters[STAGEPARA.BIRDSTATE] == STAGEPARA.ALIVE) {
									AudioManager.SeOut( SeDataIndex.SE_RIVAL_STUMP );
									mecha.parameters[STAGEPARA.BIRDSTATE] = STAGEPARA.DEAD;
									mSpeedY = sNormalJumpVelocityY*0.5f;
									mJumpResetTimer = 0;
											mJumpCount = 0;
											ResetOtherJumpCount();
									mMainGame.SetMySeltabexEffect( mJumpCount );
								}
							}else{
								if (onRival || mSpeedY <= 0) {
									if (oldY >= mecha.topLeft.y + mecha.parameters[STAGEPARA.MECHA_SACRIFICE]*0.15f) {
										if (mecha.parameters[STAGEPARA.BIRDSTATE] == STAGEPARA.ALIVE) {
											AudioManager.SeOut( SeDataIndex.SE_RIVAL_STUMP );
											mecha.parameters[STAGEPARA.BIRDSTATE] = STAGEPARA.DEAD;
											mSpeedY = sNormalJumpVelocityY*0.5f;
											mJumpResetTimer = 0;
													mJumpCount = 0;
											ResetOtherJumpCount();
											mMainGame.SetMySeltabexEffect( mJumpCount );
										}
										break;
									}
								}
								if (mecha.parameters[STAGEPARA.BIRDSTATE] == STAGEPARA.ALIVE) {
									mecha = mStage.IsMechanics(mPosX - localWheelBase, mPosY - localWheelBaseY, 0, 0, mIsRival, mIsJumping);
									if (mecha != null && (mecha.mechanicsId == STAGEITEM.BUTTERFLY || mecha.mechanicsId == STAGEITEM.DRAGON_FULAN)) {
										if (onRival || mSpeedY <= 0) {
											if (oldY - localWheelBaseY >= mecha.topLeft.y + mecha.parameters[STAGEPARA.MECHA_SACRIFICE]*0.1f) {
												AudioManager.SeOut( SeDataIndex.SE_RIVAL_STUMP );
												mecha.parameters[STAGEPARA.BIRDSTATE] = STAGEPARA.DEAD;
												mSpeedY = sNormalJumpVelocityY*0.5f;
												mJumpResetTimer = 0;
														mJumpCount = 0;
														ResetOtherJumpCount();
												mMainGame.SetMySeltabexEffect( mJumpCount );
												break;
											}
										}
									}else {
										mecha = mStage.IsMechanics(mPosX + localWheelBase, mPosY + localWheelBaseY, 0, 0, mIsRival, mIsJumping);
										if (mecha != null && (mecha.mechanicsId == STAGEITEM.BUTTERFLY || mecha.mechanicsId == STAGEITEM.DRAGON_FULAN)) {
											if (onRival || mSpeedY <= 0) {
												if (oldY + localWheelBaseY >= mecha.topLeft.y + mecha.parameters[STAGEPARA.MECHA_SACRIFICE]*0.1f) {
													AudioManager.SeOut( SeDataIndex.SE_RIVAL_STUMP );
													mecha.parameters[STAGEPARA.BIRDSTATE] = STAGEPARA.DEAD;
													mSpeedY = sNormalJumpVelocityY*0.5f;
													mJumpResetTimer = 0;
															mJumpCount = 0;
															ResetOtherJumpCount();
													mMainGame.SetMySeltabexEffect( mJumpCount );
													break;
												}
											}
										}
									}
									if (mecha != null) {
										print("miss: "+mecha.mechanicsId);
									}
									miss(CRASH);
								}
							}
						}
						break;

						case STAGEITEM.NIJUKEN:
							if (!mIsRival) {
								print("miss: "+mecha.mechanicsId);
								miss(CRASH);
							}
							break;

						case STAGEITEM.HIVER:
							break;

						case STAGEITEM.NIJUKEN_FULAN:
							break;
											
						case STAGEITEM.MUMMY_RED:
						case STAGEITEM.MUMMY_YELLOW:
							if (!mIsRival && !IsCalledOperationResurrection) {
								if (mecha.parameters[STAGEPARA.TUTORIAL]!=0) {
									if (mecha.parameters[STAGEPARA.BIRDSTATE] == STAGEPARA.ALIVE) {
										AudioManager.SeOut(  SeDataIndex.SE_RIVAL_STUMP );
										mecha.parameters[STAGEPARA.BIRDSTATE] = STAGEPARA.DEAD;
										mSpeedY = sNormalJumpVelocityY*0.5f;
										print(">>>>>>>> JUMP BY MUMMY 1");
										mJumpResetTimer = 0;
												mJumpCount = 0;
												ResetOtherJumpCount();
									}
								}else{
									if (onRival || mSpeedY <= 0) {
										if (oldY >= mecha.topLeft.y + mecha.parameters[STAGEPARA.MECHA_SACRIFICE]*0.15f) {
											if (mecha.parameters[STAGEPARA.BIRDSTATE] == STAGEPARA.ALIVE) {
												AudioManager.SeOut( SeDataIndex.SE_RIVAL_STUMP);
												mecha.parameters[STAGEPARA.BIRDSTATE] = STAGEPARA.DEAD;
												mSpeedY = sNormalJumpVelocityY*0.5f;
												print(">>>>>>>> JUMP BY MUMMY 2");
												mJumpResetTimer = 0;
														mJumpCount = 0;
														ResetOtherJumpCount();
											}
											break;
										}
									}
									if (mecha.parameters[STAGEPARA.BIRDSTATE] == STAGEPARA.ALIVE) {
										mecha = mStage.IsMechanics(mPosX - localWheelBase, mPosY - localWheelBaseY, 0, 0, mIsRival, mIsJumping);
										if (mecha != null && (mecha.mechanicsId == STAGEITEM.BUTTERFLY || mecha.mechanicsId == STAGEITEM.DRAGON_FULAN)) {
											if (onRival || mSpeedY <= 0) {
												if (oldY - localWheelBaseY >= mecha.topLeft.y + mecha.parameters[STAGEPARA.MECHA_SACRIFICE]*0.1f) {
													AudioManager.SeOut( SeDataIndex.SE_RIVAL_STUMP );
													mecha.parameters[STAGEPARA.BIRDSTATE] = STAGEPARA.DEAD;
													mSpeedY = sNormalJumpVelocityY*0.5f;
													print(">>>>>>>> JUMP BY MUMMY 3");
													mJumpResetTimer = 0;
															mJumpCount = 0;
															ResetOtherJumpCount();
													break;
												}
											}
										}else {
											mecha = mStage.IsMechanics(mPosX + localWheelBase, mPosY + localWheelBaseY, 0, 0, mIsRival, mIsJumping);
											if (mecha != null && (mecha.mechanicsId == STAGEITEM.BUTTERFLY || mecha.mechanicsId == STAGEITEM.DRAGON_FULAN)) {
												if (onRival || mSpeedY <= 0) {
													if (oldY + localWheelBaseY >= mecha.topLeft.y + mecha.parameters[STAGEPARA.MECHA_SACRIFICE]*0.1f) {
														AudioManager.SeOut( SeDataIndex.SE_RIVAL_STUMP );
														mecha.parameters[STAGEPARA.BIRDSTATE] = STAGEPARA.DEAD;
														mSpeedY = sNormalJumpVelocityY*0.5f;
														print(">>>>>>>> JUMP BY MUMMY 4");
														mJumpResetTimer = 0;
																mJumpCount = 0;
																ResetOtherJumpCount();
														break;
													}
												}
											}
										}
										if(mecha != null)
										{
											print("miss: "+mecha.mechanicsId);
										}
											miss(CRASH);
									}
								}
							}
							break;

						case STAGEITEM.ITEM_TUMBLEWEED:
							break;
					
						// Parameter TUTORIAL selects the rabbit's behaviour: 1 crashes, 2 is
						// stomped.
						case STAGEITEM.RABBIT:
							if (!mIsRival && !IsCalledOperationResurrection) {
								if (mecha.parameters[STAGEPARA.TUTORIAL] == 1) {
									print("miss: "+mecha.mechanicsId);
									miss(CRASH);
								}else if (mecha.parameters[STAGEPARA.TUTORIAL] == 2) {
									AudioManager.SeOut( SeDataIndex.SE_RIVAL_STUMP );
									mecha.parameters[STAGEPARA.BIRDSTATE] = STAGEPARA.DEAD;
									mSpeedY = sNormalJumpVelocityY*0.5f;
									print(">>>>>>>> JUMP BY RABBIT");
									mJumpResetTimer = 0;
											mJumpCount = 0;
											ResetOtherJumpCount();
								}
							}
							break;
							
						case STAGEITEM.INVISIBLE_WALL:
                            print("miss: "+mecha.mechanicsId);
							miss(CRASH);
							break;
							
						case STAGEITEM.SWING:
							break;
					
						// Reverse gravity starts here; the reverse branch below re-checks it every
						// step.
						case STAGEITEM.REVERSE_GRAVITY:
            mInReverseGravity = true;
  
							break;
					
						case STAGEITEM.EDEN_BARRIER:
							print("miss: "+mecha.mechanicsId);
							miss(CRASH);
							break;
					
						case STAGEITEM.BIRD_HIVER:
							break;
					
						case STAGEITEM.BIRD_UMINEKO:
							break;
					
						case STAGEITEM.BIRD_KOKOROBOI_FLEEN_IDLE:
							print("miss: "+mecha.mechanicsId);
							miss(CRASH);
							break;
					
						case STAGEITEM.BIRD_KOKOROBOI_FLEEN_FLYING:
							print("miss: "+mecha.mechanicsId);
							miss(CRASH);
							break;

						case STAGEITEM.GLACIER_BRIDGE:
							break;

						case STAGEITEM.SASAYUKI_REGULATION_HORIZONTAL500:
							break;

						case STAGEITEM.SASAYUKI_REGULATION_VERTICAL1500:
							break;

						case STAGEITEM.SASAYUKI_REGULATION_HORIZONTAL1000:
							break;
					
						// The sword levels the nose 5 degrees per step, restores jumps and pushes
						// upward by its power.
						case STAGEITEM.ITEM_SWORD:
							if (mAngle <  0) {
								mAngle +=  5;
							}	
							mJumpCount = 0;
									ResetOtherJumpCount();
							if (mSpeedY < 0) {
								mSpeedY = 0;
							}	
							mSpeedY += mecha.parameters[STAGEPARA.SWITCHITEMPOWER_POW];
							break;
							
						case STAGEITEM.BUTTERFLY_HORYUJI:
							print("miss: "+mecha.mechanicsId);
							miss(CRASH);
							break;
					
						case STAGEITEM.MUSHROOM_BEE:
							print("miss: "+mecha.mechanicsId);
							miss(CRASH);
							break;
					
						case STAGEITEM.MUSHROOM_BEE_YELLOW:
							print("miss: "+mecha.mechanicsId);
							miss(CRASH);
							break;

						case STAGEITEM.MUSHROOM_BEE_RED:
							print("miss: "+mecha.mechanicsId);
							miss(CRASH);
							break;

						// A conveyor carries the vehicle and moves the camera offset back by the
						// same screen amount; a vertical value of 1 is cleared before use.
						case STAGEITEM.CONVEYOR:
							mPosX += mecha.parameters[2];
							mCamHorizontalOffset -= (float)mecha.parameters[2] / mMainGame.HALF_WIDTH;
							if (mecha.parameters[3] == 1) {
								mecha.parameters[3] = 0;
							}
							mPosY += mecha.parameters[3];
							mMainGame.SetCameraSlowMove(true, 60);
							break;
					
						case STAGEITEM.ALICE:
							if (!mIsRival) {
								if (mecha.parameters[STAGEPARA.TUTORIAL]!=0) {
									if (mecha.parameters[STAGEPARA.BIRDSTATE] == STAGEPARA.ALIVE) {
										AudioManager.SeOut( SeDataIndex.SE_RIVAL_STUMP);
										mecha.parameters[STAGEPARA.BIRDSTATE] = STAGEPARA.DEAD;
										mSpeedY = sNormalJumpVelocityY*0.5f;
										print(">>>>>>>> JUMP BY ENEMY 1");
										mJumpResetTimer = 0;
												mJumpCount = 0;
												ResetOtherJumpCount();
									}
								}else{
									if (onRival || mSpeedY <= 0) {
										if (oldY >= mecha.topLeft.y + mecha.parameters[STAGEPARA.MECHA_SACRIFICE]*0.15f) {
											if (mecha.parameters[STAGEPARA.BIRDSTATE] == STAGEPARA.ALIVE) {
												AudioManager.SeOut( SeDataIndex.SE_RIVAL_STUMP );
												mecha.parameters[STAGEPARA.BIRDSTATE] = STAGEPARA.DEAD;
												mSpeedY = sNormalJumpVelocityY*0.5f;
												print(">>>>>>>> JUMP BY ENEMY 2");
												mJumpResetTimer = 0;
														mJumpCount = 0;
														ResetOtherJumpCount();
											}
											break;
										}
									}
									if (mecha.parameters[STAGEPARA.BIRDSTATE] == STAGEPARA.ALIVE) {
										mecha = mStage.IsMechanics(mPosX - localWheelBase, mPosY - localWheelBaseY, 0, 0, mIsRival, mIsJumping);
										if (mecha != null
                      && (mecha.mechanicsId == STAGEITEM.BUTTERFLY || mecha.mechanicsId == STAGEITEM.DRAGON_FULAN))
                    {
											if (onRival || mSpeedY <= 0) {
												if (oldY - localWheelBaseY >= mecha.topLeft.y + mecha.parameters[STAGEPARA.MECHA_SACRIFICE]*0.1f) {
													AudioManager.SeOut( SeDataIndex.SE_RIVAL_STUMP );
													mecha.parameters[STAGEPARA.BIRDSTATE] = STAGEPARA.DEAD;
													mSpeedY = sNormalJumpVelocityY*0.5f;
													print(">>>>>>>> JUMP BY ENEMY 3");
													mJumpResetTimer = 0;
															mJumpCount = 0;
															ResetOtherJumpCount();
													break;
												}
											}
										}else {
											mecha = mStage.IsMechanics(mPosX + localWheelBase, mPosY + localWheelBaseY, 0, 0, mIsRival, mIsJumping);
											if (mecha != null
		                    && (mecha.mechanicsId == STAGEITEM.BUTTERFLY || mecha.mechanicsId == STAGEITEM.DRAGON_FULAN))
		                  {
												if (onRival || mSpeedY <= 0) {
													if (oldY + localWheelBaseY >= mecha.topLeft.y + mecha.parameters[STAGEPARA.MECHA_SACRIFICE]*0.1f) {
														AudioManager.SeOut( SeDataIndex.SE_RIVAL_STUMP );
														mecha.parameters[STAGEPARA.BIRDSTATE] = STAGEPARA.DEAD;
														mSpeedY = sNormalJumpVelocityY*0.5f;
														print(">>>>>>>> JUMP BY ENEMY 4");
														mJumpResetTimer = 0;
																mJumpCount = 0;
																ResetOtherJumpCount();
														break;
													}
												}
											}
										}
										miss(CRASH);
									}
								}
							}
							break;

						case STAGEITEM.BIRD_FULAN:
							break;
					
						case STAGEITEM.BIRD_FULAN_WING:
							break;

						case STAGEITEM.SWORD_OFFICER:
							break;

						case STAGEITEM.CUSHION:
							break;

						case STAGEITEM.BIRD_SASAYUKI_FLEEN_FLYING:
							print("miss: "+mecha.mechanicsId);
							miss(CRASH);
							break;

						case STAGEITEM.TAKOYAKI:
							break;

						case STAGEITEM.COIN1000_BANMORI:
							break;
					
						case STAGEITEM.COIN1000_GITAN:
							if(!mIsRival && mecha.parameters[0]<100){
							}
							break;
					
						case STAGEITEM.COIN1000_NAKED_MOLE_RAT:
							if(!mIsRival && mecha.parameters[0]<100){
							}
							break;
					
						case STAGEITEM.COIN1000_NYORONYORO:
						if(!mIsRival && mecha.parameters[0]<100){
						}
						break;

						case STAGEITEM.COIN1000_VOLT_GUARD:
							if(!mIsRival && mecha.parameters[0]<100){
						}
						break;

						case STAGEITEM.COIN1000_GUARDIAN:
							if(!mIsRival && mecha.parameters[0]<100){
							}
							break;

						// Marks the cane as touched, started and taken, each only the first time.
						case STAGEITEM.ITEM_CANE:
							if(mecha.parameters[STAGEPARA.ITEM_CANE_COUNT] == 0){
								mecha.parameters[STAGEPARA.ITEM_CANE_COUNT ] = 1;
								mecha.parameters[STAGEPARA.ITEM_CANE_STATUS] = 30;
								mecha.parameters[STAGEPARA.ITEM_CANE_WAIT_FRAME] = 30;
							}
							if(mecha.parameters[STAGEPARA.ITEM_CANE_GET]== 0){
								mecha.parameters[STAGEPARA.ITEM_CANE_GET] = 1;
							}
							if(mecha.parameters[STAGEPARA.ITEM_CANE_ITEM] == 0){
                mecha.parameters[STAGEPARA.ITEM_CANE_ITEM] = 1;
							}
							break;

						case STAGEITEM.BUTTERFLY_SAPO:
							miss(CRASH);
							break;

						case STAGEITEM.BIRD_KOKOROBOI_FLEEN_CRAZY:
							miss(CRASH);
							break;

						case STAGEITEM.BIRD_KOKOROBOI_LION_FLYING:
							miss(CRASH);
							break;

						case STAGEITEM.ITEM_KONPEITO:
							break;

						case STAGEITEM.HUMBERT:
							break;

						case STAGEITEM.ITEM_SYMBOL:
							break;

						case STAGEITEM.NIJUKEN_MUMMY:
							miss(CRASH);
							break;

						case STAGEITEM.BOIN:
							break;

						// If a darkness mechanic is already showing, its parameter 2 is set back
						// to 180; otherwise this one starts.
						case STAGEITEM.PRINCESS_PRECURE_DARKNESS:
							Mechanics darkness = mStage.GetPrincessPrecureShowingDarkness();
							if (darkness != null) {
								darkness.parameters[2] = 180;
							} else if (mecha.parameters[0] == 0) {
								mecha.parameters[0] = 1;
								mecha.parameters[1] = 0;
								mecha.parameters[2] = 180;
							}
							break;

						case STAGEITEM.YOUSEI_CURE_FLORA:
							break;

						case STAGEITEM.YOUSEI_CURE_MERMAID:
							break;

						default:
							break;
					}
				}

				// Flight angle: the nose rises 6 degrees per step while jumping and drops 0.3 per
				// step while falling, kept between -30 and 40; a propeller stays level and
				// quicksand wobbles 3 degrees each way.
				if (mIsFlight) {
					if (mPropellerTimer > 0 && !MainGame.IsRider && !MainGame.IsCrayon && !MainGame.IsDX1) {
						mAngle = 0;
					}
					else if (onQuickSand) {
						if (mAngle <= 0) {
							mAngle = 3;
						}else{
							mAngle = -3;
						}
					} else if (mIsJumping) {
						mAngle += sFlightAngleVelocity*sFixedTime;
					} else if (mIsFalling || buNra == 0) {
						mIsFalling = true;
						mAngle -= sFlightAngleVelocity*sFixedTime*0.05f;
					}
					if (mAngle >  40) {
						mAngle =  40;
					}
					if (mAngle < -30) {
						mAngle = -30;
					}
				} else if (mIsJumping) {
					// Jumping without flight raises the nose toward the road.
					if (mAngle < mRoadAngle) {
						mAngle += sFlightAngleVelocity*sFixedTime;
					}
				} else {
	        if (mecha != null) {
	          switch ( mecha.mechanicsId ) {
						// A spring launches to its power height: sqrt(power * 2 * g), so 300 gives
						// 2250, the same as a normal jump.
						case STAGEITEM.TRAMOLINE:
						case STAGEITEM.NUS_BALLOON:
						case STAGEITEM.MUSHROOM_FULAN:
							mSpeedY = Mathf.Sqrt(mecha.parameters[STAGEPARA.TRAMOLINE_POW]*2 * -sFlightGravityY);
							mIsJumping = true;
							mIsManualJump = false;
							mecha.parameters[STAGEPARA.TRAMOLINE_STATE] = 1;
              if(!mIsRival){
                mMainGame.PlayingData.NumberOfTrampolineJump ++;
                if (MainGame.IsCrayon == true) {
                  AudioManager.SeOut (SeDataIndex.SE_CRAYON_FART);
                }
                else {
									AudioManager.SeOut( SeDataIndex.SE_TRAMPOLINE );
								}
								mMainGame.ChangeCameraAuto(1000, 16);
								mIsJumpZoom = true;
							}
							// Bouncing on a spring converts the post-rescue window.
							CalledOperationResurrection();
							break;
						// Bridges report which span the wheels cover; the sound waits 6 steps
						// between plays.
						case STAGEITEM.SASAYUKI_REGULATION:
							if (!mIsRival && mBridgeSound == 0) {
								AudioManager.SeOut( SeDataIndex.SE_BRIDGE );
								mBridgeSound = 6;
							}
							mMainGame.onBridge(mecha.id, mPosX-localWheelBase, mPosX + localWheelBase);
							break;
						case STAGEITEM.GLACIER_BRIDGE:
							if (!mIsRival && mBridgeSound == 0) {
								AudioManager.SeOut( SeDataIndex.SE_BRIDGE );
								mBridgeSound = 6;
							}
							mMainGame.onBridge(mecha.id, mPosX-localWheelBase, mPosX + localWheelBase);
							break;
						case STAGEITEM.SASAYUKI_REGULATION_HORIZONTAL500:
							if (!mIsRival && mBridgeSound == 0) {
								AudioManager.SeOut( SeDataIndex.SE_BRIDGE );
								mBridgeSound = 6;
							}
							mMainGame.onBridge(mecha.id, mPosX-localWheelBase, mPosX + localWheelBase);
							break;
						case STAGEITEM.SASAYUKI_REGULATION_VERTICAL1500:
							break;
						case STAGEITEM.SASAYUKI_REGULATION_HORIZONTAL1000:
							break;
						case STAGEITEM.CUSHION:
							mSpeedY = Mathf.Sqrt(mecha.parameters[STAGEPARA.TRAMOLINE_POW]*2 * -sFlightGravityY);
							mIsJumping = true;
							mIsManualJump = false;
							mecha.parameters[STAGEPARA.TRAMOLINE_STATE] = 1;
							if(!mIsRival){
								mMainGame.PlayingData.NumberOfTrampolineJump += 1;
								AudioManager.SeOut( SeDataIndex.SE_TRAMPOLINE );
								mMainGame.ChangeCameraAuto(1000, 16);
								mIsJumpZoom = true;
							}
							break;
						case STAGEITEM.BOIN:
							mSpeedY = Mathf.Sqrt(mecha.parameters[STAGEPARA.TRAMOLINE_POW]*2 * -sFlightGravityY);
							mIsJumping = true;
							mIsManualJump = false;
							mecha.parameters[STAGEPARA.TRAMOLINE_STATE] = 1;
							if(!mIsRival){
								mMainGame.PlayingData.NumberOfTrampolineJump += 1;
								AudioManager.SeOut( SeDataIndex.SE_TRAMPOLINE );
								mMainGame.ChangeCameraAuto(1000, 16);
								mIsJumpZoom = true;
							}
							break;
						}
	        }

					if (mBridgeSound > 0) {
						mBridgeSound --;
					}
				}
			} else if (mInReverseGravity)
			{
				// Reverse gravity stays on only while the vehicle still touches a REVERSE_GRAVITY
				// mechanic; the previous value lets calcHeight detect the next entry.
				mOldInReverseGravity = mInReverseGravity;
				mInReverseGravity = false;
				mecha = mStage.IsMechanics(mPosX, mPosY, localWheelBase, localWheelBaseY, mIsRival, mIsJumping);
				if (mecha != null && mecha.mechanicsId == STAGEITEM.REVERSE_GRAVITY)
				{
					mInReverseGravity = true;
				}


				if (mIsFlight)
				{
					if (mPropellerTimer > 0 && !MainGame.IsRider && !MainGame.IsCrayon && !MainGame.IsDX1)
					{
						mAngle = 0;
					}
					else if (onQuickSand)
					{
						if (mAngle <= 0)
						{
							mAngle = 3;
						}
						else {
							mAngle = -3;
						}
					}
					else if (mIsJumping)
					{
						// Flight angles are mirrored and kept between -40 and 30.
						mAngle -= sFlightAngleVelocity * sFixedTime;
					}
					else if (mIsFalling || buNra == 0) {
						mIsFalling = true;
						mAngle += sFlightAngleVelocity * sFixedTime * 0.05f;
					}
					if (mAngle > 30)
					{
						mAngle = 30;
					}
					if (mAngle < -40)
					{
						mAngle = -40;
					}
				}
				else if (mIsJumping)
				{
					if (mAngle < mRoadAngle)
					{
						mAngle += sFlightAngleVelocity * sFixedTime;
					}
				}
				else {
					// Only springs and one bridge type work under reverse gravity.
					if (mecha != null) {
						switch (mecha.mechanicsId) {
						case STAGEITEM.TRAMOLINE:
						case STAGEITEM.NUS_BALLOON:
						case STAGEITEM.MUSHROOM_FULAN:
							mSpeedY = Mathf.Sqrt(mecha.parameters[STAGEPARA.TRAMOLINE_POW] * 2 * -sFlightGravityY);
							mIsJumping = true;
							mIsManualJump = false;
							mecha.parameters[STAGEPARA.TRAMOLINE_STATE] = 1;
							if (!mIsRival) {
								mMainGame.PlayingData.NumberOfTrampolineJump += 1;
								AudioManager.SeOut(SeDataIndex.SE_TRAMPOLINE);
								mMainGame.ChangeCameraAuto(1000, 16);
								mIsJumpZoom = true;
							}
							break;
						case STAGEITEM.SASAYUKI_REGULATION:
							if (!mIsRival && mBridgeSound == 0) {
								AudioManager.SeOut(SeDataIndex.SE_BRIDGE);
								mBridgeSound = 6;
							}
							mMainGame.onBridge(mecha.id, mPosX - localWheelBase, mPosX + localWheelBase);
							break;
						}
					}

					if (mBridgeSound > 0) {
						mBridgeSound--;
					}
				}
			}
    }

		/// <summary>
		/// Clears every power-up and stone effect so a new one can start alone.
		/// </summary>
		void ResetItem() {
			mJetTimer = 0;
			mFrogTimer = 0;
      mRabbitTimer = 0;
      mRabbitJumpCount = 0;
			mGliderTimer = 0;
      mNinjaTimer = 0;
      mNinjaJumpCount = 0;
      mNinjaDownFlag = false;
			mPropellerTimer = 0;
			mPropellerUp = 0;
			mDrillTimer =0;
			// Set to true here, so a dragon taken right after a reset cannot jump until
			// updateFrame clears the flag.
			mDragonStartJumpFlag = true;
			mWingTimer = 0;
			mDragonTimer =0;
            mDragonActionUp = 0;
            mDragonActionDown = 0;
			mTumbleweedTimer = 0;
			mWebTimer = 0;
			mWebCount = 0;
			mDreamVegasTimer = 0;
			mMaxFlareTimer = 0;
			mPrismStoneRedTimer = 0;
			mPrismStoneRedGetCount = 0;
			mPrismStoneYellowTimer = 0;
			mPrismStoneYellowGetCount = 0;
			mPrismStoneBlueTimer = 0;
			mPrismStoneBlueGetCount = 0;
			mPrismStoneBlueJumpCount = 0;
			// The null check allows this to run before the game reference is set.
			if(mMainGame != null) {
				mMainGame.allResetPriparaSpotLightOrder();
			}
			mPrincessPrecureCureFloraTimer = 0;
			mPrincessPrecureCureMermaidTimer = 0;
			mPrincessPrecureCureTwinkleTimer = 0;
			mHenshinFrame = 0;

			// Every item reset also converts the post-rescue window.
			CalledOperationResurrection();
    }

    /// <summary>
    /// DX1 transforms, apart from the scrap frame, cut speed back to the last computed maximum
    /// unless the vehicle is flying from a cannon.
    /// </summary>
    void ResetDX1Item(int mechanicsId) {
        if (mechanicsId == STAGEITEM.ITEM_TRANSFORM_SCRAPFLAME) {
            return;
        }

        if (!mIsVelocitySetByCannon && mSpeedX > localRightKeyVelocityLimit) {
		mSpeedX = localRightKeyVelocityLimit;
	}
    }

	/// <summary>
	/// Called wherever the main jump count is reset, so the blue stone's three extra jumps come
	/// back too.
	/// </summary>
	void ResetOtherJumpCount() {
		mPrismStoneBlueJumpCount = 0;
	}

	/// <summary>
	/// Both Unity hooks are empty; all movement happens in updateFrame.
	/// </summary>
	void Start()
	{}
	void Update()
	{}
}
