/*
 * Simulates one vehicle's vertical and angular motion at a fixed step of 1/60 s and shows the
 * result on this object's transform. Each Update reads a left mouse press and calls updateFrame,
 * which ticks the jump reset timer, runs jump before move so a new upward speed is integrated in
 * the same frame, then moves the vehicle. move integrates either airborne motion (gravity, apex
 * plateau) or ground motion along the road angle, then calls calcHeight. calcHeight settles the
 * position against three sampled road heights and updates the jump, flight and fall flags and the
 * tilt. LateUpdate copies mPosY and mAngle to the transform.
 */
using UnityEngine;

//----------------------------------------------------------------------
// クラス定義
//----------------------------------------------------------------------

// シンプルチャリ
public class SimpleSeltabex : MonoBehaviour {

	int		mSeltabexAnimeNo;			// チャリアニメ番号
	int		mSeltabexLayer;			// チャリレイヤー

	// チャリ物理値
	float	mPosX, mPosY;			// チャリＸＹ座標
	float	mPrevPosX, mPrevPosY;	// 前回のチャリＸＹ座標
	float	mSpeedX, mSpeedY;		// チャリモーター速度
	float	mAngle;					// チャリ角度
	float	mRoadAngle;				// 道路角度
	/// <summary>
	/// Half of this value gives each wheel's offset from the centre: cos(mAngle) of it is the
	/// horizontal half-span and sin(mAngle) of it is the front wheel's height above the centre. It
	/// is set to 80 in resetVehicle.
	/// </summary>
	float	mWheelBase;				// チャリタイヤ径

	// ジャンプ値
	int		mJumpCount;				// ジャンプ回数
	/// <summary>
	/// Counts airborne frames. It is reset on each jump and raised once per air frame in move.
	/// </summary>
	int		mJumpFrame;				// ジャンプフレーム
	/// <summary>
	/// Together with mJumpMaxTime this forms the window [min, max) that mJumpInterval must fall in
	/// for checkJumpTiming to allow a jump past mJumpMax.
	/// </summary>
	int		mJumpMinTime;			// ジャンプ可能最短時間
	int		mJumpMaxTime;			// ジャンプ可能最長時間
	/// <summary>
	/// Set to 6 on a first jump and lowered once per updateFrame. resetJumpCount clears the jump
	/// count only after it goes below zero.
	/// </summary>
	int		mJumpResetTimer;		// ジャンプカウンタリセットタイマ
	int		mJumpInterval;			// ジャンプ間フレーム
	/// <summary>
	/// Frames left in the hover at the top of a manual jump. While it is above zero, move holds the
	/// vertical speed at 0.
	/// </summary>
	int		mPlateauCounter;		// プラトーカウンタ
	bool	mIsJumping;				// ジャンプ状態
	bool	mIsManualJump;			// 手動ジャンプ状態
	bool	mIsFlight;				// フライト状態
	bool	mIsFalling;				// 落下状態

	// その他
	bool	mInvincible;			// 無敵状態

	// フレーム時間
	float mFixedTime		= 0.016666668f;
	/// <summary>
	/// Half of the 1/60 s step, used for trapezoid integration: distance = (old speed + new speed)
	/// × half step.
	/// </summary>
	float mFixedTimeHalf	= 0.008333334f;

	//
	// チャリ物理定数値
	//
	float mNormalGravityY		= -8437f;		// 空中重力加速度［通常時］
	/// <summary>
	/// First jump speed. With yubi at 1.0 it is 2250; on the second jump it is 2250 × 1.1 = 2475.
	/// </summary>
	float mNormalJumpVelocityY	= +2250f;		// ジャンプ時に与えられる上昇速度
	float mFlightGravityY		= -8437f;		// 空中重力加速度［フライト時］

	/// <summary>
	/// Scaled by sin(road angle) per frame. On a −30° road the ground speed grows by 0.5 × 2109 /
	/// 60 ≈ 17.6 per frame, and it shrinks by the same amount on a +30° road.
	/// </summary>
	float mSpeedDown			= -2109f;		// 下り坂ダウン速度
	/// <summary>
	/// Degrees per second, so 6° per frame while jumping and 0.3° per frame (×0.05) while falling.
	/// </summary>
	float mFlightAngleVelocity	= 360f;			// フライト中の進行方向への傾き速度

	//
	// むずいオプション
	//
	int mAirFrames = 3;
	/// <summary>
	/// Number of jumps allowed without the timing window. Once mJumpCount reaches it, further jumps
	/// need checkJumpTiming.
	/// </summary>
	int mJumpMax = 2;

	void Update (){
		int		jumpKey = 0;

		if ( Input.GetMouseButtonDown(0) )
		{
			jumpKey = 1;
		}

		updateFrame( jumpKey );
	}

	void LateUpdate () {
		// X is passed as 0 and mPosX is not used, so the horizontal travel stays inside the
		// simulation fields.
		Helper.SetPos( gameObject, 0f, mPosY );
		Helper.SetRotZ( gameObject, mAngle );
	}

	void resetVehicle()
	{
		//
		// ジャンプ値
		//
		mIsJumping				= false;		// ジャンプ状態
		mIsManualJump			= false;		// 手動ジャンプ状態
		mIsFlight				= false;		// フライト状態
		mIsFalling				= false;		// 落下状態
		mInvincible				= false;		// 無敵状態
		
		mPlateauCounter			= 0;			// プラトーカウンタ
		mPosX					= 0f;			// チャリＸ座標
		mPosY					= 0f;			// チャリＹ座標

		mSpeedX					= 0f;			// チャリモーター速度
		mSpeedY					= 0f;
		
		mAngle					= 0f;			// チャリ角度
		mRoadAngle				= 0f;			// 道路角度
		
		mWheelBase				= 80f;

		mSeltabexAnimeNo			= 0;			// チャリアニメ番号
		mSeltabexLayer				= 0;			// チャリレイヤー
		
		mJumpCount				= 0;				// ジャンプ回数

		if ( mPosY < 0 )
		{// ゲーム初期処理中だと、Ｙの座標が異常値になることがあるので補正する
			mPosY = 100;
		}
	}

	void updateFrame ( int jumpKey ) {
		// Runs every frame, before any jump that happens in this frame, so a first jump that sets
		// the timer to 6 is only counted down from the next frame.
		mJumpResetTimer --;
		if(jumpKey == 1){
			jump();
		}
		
		//---------------------------------
		//足
		move();

		//---------------------------------


	}

	/// ジャンプ
	void jump() {
		//ジャンプ
		//ｱｸﾃｨﾌﾞﾌﾚｰﾑがｾｯﾄされているか、ｼﾞｬﾝﾌﾟﾀｲﾐﾝｸﾞ内の場合
		if ( mJumpCount < mJumpMax || checkJumpTiming() )
		{
			// Invincibility also forces the count back to 0, so every jump in that state takes the
			// first-jump branch.
			if ( mJumpCount < 0 || mInvincible )
			{// 何かしら不具合があって消えなかったジャンプカウンタは強制リセットする
				mJumpCount = 0;
			}

			if ( mJumpCount == 0 )
			{// 初回
				mJumpMinTime = 0;						// ジャンプ可能最短時間
				mJumpMaxTime = 65535;					// ジャンプ可能最長時間
				mJumpResetTimer = 6;					// ジャンプカウンタリセットタイマ
			}
			else
			{// ２回目以降
				// The window narrows as the count rises: count 1 gives 5 frames, count 2 gives 4,
				// and count 4 or more is clamped to 2. It is centred on the current mJumpInterval,
				// so count 1 gives min = interval − 2 and max = min + 5.
				int interval = 6 - mJumpCount;
				if ( interval < 2 )
					interval = 2;
				mJumpMinTime	= mJumpInterval - (interval / 2);	// ジャンプ可能最短時間
				mJumpMaxTime	= mJumpMinTime + interval;			// ジャンプ可能最長時間
			}
			mJumpInterval = 0;						// ジャンプ間フレーム
			
			mJumpCount++;							// ジャンプ回数更新
			
			mPlateauCounter		= 0;
			mJumpFrame = 0;
			mIsJumping = true;						// ジャンプ中
			mIsManualJump = true;					// 手動でのジャンプ
			
			// Count after the increment: 1 gives 1.0, 2 gives 1.1 and 3 gives 1.2. It is capped at
			// 1.1 only when MainGame.IsWrightBroSeltabex is set.
			float yubi = 0.9f + (mJumpCount * 0.1f);
			
			if ( yubi > 1.1f && MainGame.IsWrightBroSeltabex )
			{
				yubi = 1.1f;
			}

			SetMySeltabexEffect( mJumpCount );
			
			// Only raises the upward speed, so a jump made while already rising faster keeps the
			// faster speed.
			if ( mSpeedY < mNormalJumpVelocityY * yubi )
			{// ジャンプのY方向の速度
				mSpeedY = mNormalJumpVelocityY * yubi;
			}
		}
	}

	bool checkJumpTiming() {

		return ( mJumpInterval >= mJumpMinTime ) && ( mJumpInterval < mJumpMaxTime );
	}
	/// 移動
	void move() {
		mPrevPosX = mPosX;
		mPrevPosY = mPosY;
		float prevPosX = mPosX;
		float prevPosY = mPosY;

		//-------------------------------------------------
		// 前車輪の地形座標更新

		// 前車輪座標
		float frontWheelX = mPosX + (Mathf.Cos(mRoadAngle*Mathf.Deg2Rad)*mWheelBase)/2;
		float frontWheelY = mPosY + (Mathf.Sin(mRoadAngle*Mathf.Deg2Rad)*mWheelBase)/2;

		float nextPlateHeight = 1000.0f ;

		//
		//-------------------------------------------------
		//
		if ( mIsJumping || mIsFlight || mIsFalling ) {
			//---------------------------------
			// 空中で加速度を作る

			/////////////////////////////////////////////////////
			// 航空機状態

			// フレーム中のＸ移動
			mPosX += ( mSpeedX * mFixedTime );

			// フレーム中のＹ移動(初速)
			float firstSpeedY = mSpeedY;
			
			
			//--------------------------------
			// マイチャリの空中加速度計算

			if ( mSpeedY < 0 ) {
				// Both branches use −8437, which is about −140.6 per frame.
				mSpeedY += (mNormalGravityY * mFixedTime);	// 地上 // 上昇値
			} else {
				mSpeedY += (mFlightGravityY * mFixedTime);	// 空中 // 上昇値
			}

			//--------------------------------
			// マイチャリのプラトー処理

			if ( mPlateauCounter > 0 )
			{// プラトー中
				// Gravity has already been applied in this frame. Frames where the counter is
				// still above zero overwrite it with 0, and the frame that reaches zero keeps it.
				// With mAirFrames 3, the apex frame and two more frames hover.
				mPlateauCounter--;
				
				if ( mPlateauCounter == 0 ){	// ラスト
				} else {						// 中継
					mSpeedY = 0;	// 最高点保存
				}
			}
			else
			{// 通常状態

				// Only a manual jump crossing from rising to falling in this frame starts the
				// hover; a plain fall never does.
				if ( mIsManualJump && firstSpeedY >= 0 && mSpeedY < 0 )
				{// プレイヤージャンプで上昇から下降への繰上りが発生
					mSpeedY = 0;	// 最高点保存
					mPlateauCounter = mAirFrames;
				}

			}

			// フレーム中のＹ移動(終速)
			mPosY += ((mSpeedY + firstSpeedY) * mFixedTimeHalf );

			// Advanced only in the air branch.
			mJumpFrame++;
		} else {
			//-------------------------------------------------
			// 地上状態

			// サーフェス
			float dakotaiAngle = mWheelBase * Mathf.Cos(mAngle*Mathf.Deg2Rad)/2;
			
			// 坂下架空速度
			float nextWheelSpeed = mSpeedX + Mathf.Sin(mRoadAngle*Mathf.Deg2Rad) * mSpeedDown * mFixedTime;
			// Clamping at zero stops a climb from rolling the vehicle backwards.
			if ( nextWheelSpeed < 0 )
				nextWheelSpeed = 0;

			// Moves along the road using the average of old and new speed. On a downhill (negative
			// angle) the X step is never allowed below the flat step speed × 1/60.
			float newX = mPosX + (mSpeedX + nextWheelSpeed) * mFixedTimeHalf * Mathf.Cos(mRoadAngle*Mathf.Deg2Rad);
			if ( mRoadAngle < 0 && newX < mPosX + mSpeedX * mFixedTime) {
				newX = mPosX + mSpeedX * mFixedTime;
			}

				float newY = mPosY + (mSpeedX + nextWheelSpeed) * mFixedTimeHalf * Mathf.Sin(mRoadAngle*Mathf.Deg2Rad);
				// Cycles from 0 to 24 only while on the ground.
				mSeltabexAnimeNo = (mSeltabexAnimeNo+1) % 25;	// チャリアニメ番号更新

				mPosX = newX;
				mPosY = newY;
				mSpeedX = nextWheelSpeed;
		}

		// Gets the pre-move position so the landing and snap rules can tell whether the vehicle
		// was already above a surface.
		calcHeight( prevPosX, prevPosY );

		//-----------------------------------------
		// 地中穴阻止
		
		if ( nextPlateHeight < mPosY + 92.0f )
		{
			// With nextPlateHeight at 1000, this caps mPosY at 908. It also cancels upward speed
			// there, so the vehicle falls away from the ceiling.
			if ( mSpeedY > 0 )
			{
				mSpeedY = 0;
			}
			
			mPosY = nextPlateHeight - 92.0f;
		}
	}

	//
	//
	void calcHeight(float oldX, float oldY) {

		// サーフェス
		float dakotaiAngle = mWheelBase * Mathf.Cos(mAngle*Mathf.Deg2Rad)/2;
		// Vertical offset of the front wheel from the centre; the rear wheel sits the same amount
		// below. At an angle of 30° with a wheel base of 80 this is 20.
		float dakotaiAngle2 = mWheelBase * Mathf.Sin(mAngle*Mathf.Deg2Rad)/2;

		// 坂用高さジャンプ対応
		float oldMrA = mRoadAngle;			// 道路角度

		// 初期値
		float newPosY = mPosY;
		float newRoadAngle = 0;
		float Height1 = 0;
		float Height2 = 0;
		float Height3 = 0;

		int fukashiFlag=0;
		float jikanUE = 0;
		
		// Snapshot of the layer, compared later with mSeltabexLayer in the landing test.
		int PlateFlag1 = mSeltabexLayer;
		
		//---------------------------------------------
		// トンネルのような空中で天井Y値を求める
		
		if ( mIsJumping || mIsFlight || mIsFalling )
		{//ジャンプ中とフライト中は下方向にレイを飛ばす
			if( mSpeedY < 0 ) {	// 下降速度がマイナスならジャンプ中
				float temp = oldY + 50;
				if ( mPosY+50 > temp )
				{
					temp = mPosY + 50;
				}
				newPosY = temp;
			}
			else
			{// 上昇中
				newPosY += 10;
			}
		}
		
		// 255と比較する最新の値を持つ座標を選んで変数に詰める
		float rayPosition = Height1;
		// rayPosition is the highest of the three samples. If that is more than 25 below mPosY,
		// mPosY is used instead. With all heights 0 and mPosY 100, it becomes 100.
		if ( rayPosition < Height2 )
			rayPosition = Height2;
		
		if ( rayPosition < Height3 )
			rayPosition = Height3;
		
		if ( rayPosition < mPosY - 25 )
		{// 目の高さより下は無視する
			rayPosition = mPosY;
		}
		
		float jampCollisionCheckHeight = rayPosition - 30 ;	// データチェック上限値
		
		int flagFlags = 0;	// 判定用フラグ
		// Values below −10000 (−50000 for the front check further down) count as no road at all.
		if ( Height1 < rayPosition - 100 || Height1 < -10000 )//少し前のｾｯﾄされた道の高さ
		{// 頭上に道なし
			if ( mIsJumping == false && mIsFlight == false && mIsFalling == false )
			{// ジャンプしてない
				if ( Height1 >= rayPosition )
				{
					rayPosition = Height1;
				}
				jampCollisionCheckHeight = rayPosition - 40;
			}
		}
		// Bits mark samples too far below rayPosition: 0x01 front (30 or 40 below), 0x02 middle
		// (70 below), 0x04 rear (90 below).
		if ( Height1 < jampCollisionCheckHeight || Height1 < -50000 )//前輪より前方のrayが落ちた場合
		{
			flagFlags |= 0x01;
		}

		jampCollisionCheckHeight = rayPosition - 70;
		if ( Height2 < jampCollisionCheckHeight || Height2 < -10000 )//チャリ中央のｾｯﾄ道
		{
			flagFlags |= 0x02;
		}
		
		jampCollisionCheckHeight = rayPosition - 90;
		if ( Height3 < jampCollisionCheckHeight || Height3 < -10000 )//後輪より後方のray
		{
			flagFlags |= 0x04;
		}
		
		// When the middle and rear samples are valid but the middle is a peak above both
		// neighbours, the front sample is also marked bad.
		if ( (flagFlags & 0x06) == 0 && Height2 > Height3 && Height1 < Height2 )//1棚後ろの道高さが高い場合
		{
			flagFlags |= 0x01;	// 全違反
		}
		
		//----------------------------------------------
		// 地形との衝突判定
		
		fukashiFlag = 0;
		// fukashiFlag bits record which wheel points are within 10 of their sample: 0x01 front,
		// 0x02 centre, 0x04 rear. A value of 0 means nothing touches.
		if((mPosY+ dakotaiAngle2) < Height1 + 10f)	// 上方報告
			fukashiFlag = fukashiFlag | 0x01;
		if(mPosY < Height2 + 10f)					// 中間報告
			fukashiFlag = fukashiFlag | 0x02;
		if((mPosY - dakotaiAngle2) < Height3 + 10f)	// 下方報告
			fukashiFlag = fukashiFlag | 0x04;

		float h2=0;
		
		//----------
		// 一棚クランプ

		switch( flagFlags )
		{// ０接触時
		// Only flag values 0 and 2 (front and rear valid) set a target height and road angle. For
		// any other value, jikanUE and h2 stay 0 and mRoadAngle keeps its previous value.
		case 0:
		case 2:
			
			h2	= (Height1 + Height2) / 2;
			// Snapping up to the front and middle average is allowed when it is less than 50
			// above, or when the old Y was already at or above it.
			if ( h2 - mPosY < 50 || oldY >= (Height1 + Height2) / 2 )// 前輪から吸着させた場合50以上高くならないなら許す。
			{
				jikanUE	= (Height1 + Height2) / 2;
			}
			else
			{
				jikanUE	= mPosY;
			}
			// Slope between the front and rear samples across the full wheel span. For example, H1
			// 20, H3 0 and a half span of 40 give atan2(20, 80) ≈ 14°.
			mRoadAngle = newRoadAngle = Mathf.Atan2(Height1 - Height3, dakotaiAngle+dakotaiAngle) * Mathf.Rad2Deg;
			
			break;

		}

		float soko;
		//---------------------------------
		//---------------------------------
		//
		if ( mIsJumping || mIsFlight || mIsFalling )
		{// 飛行中
			// Landing is only considered within 49 above the target height.
			if ( mPosY <= (jikanUE + 49) )	// トンネル以外
			{
				//前のレイヤからレイヤが変わっていたら直下判定を外す
				if ( ( mSpeedY <= 0 ) || ( mSeltabexLayer == 0 || mSeltabexLayer == 4 || PlateFlag1 == mSeltabexLayer ) )
				{	// 上昇速度が正でもいい気がしてきた
					Vector2 speed	= new Vector2( mSpeedX, mSpeedY );
					
					// Unit normal of the road. The vehicle lands when its velocity does not point
					// away from the road: on a flat road, (300, −50) lands and (300, 100) does
					// not.
					Vector2 normal	= new Vector2( Mathf.Sin( -newRoadAngle * Mathf.Deg2Rad ), Mathf.Cos(-newRoadAngle * Mathf.Deg2Rad ) );

					if (Vector2.Dot( normal, speed ) <= 0)
					{

						//地面方向と進行方向の内積が0以下なので着地してよし
						soko	= oldY;	// キャラクタから下のゲージ高さまで

						if ( dakotaiAngle2 > 0 )
						{
							soko += dakotaiAngle2; // 落ち終わる座標を保存
						}
						
						// Lands on h2, the front and middle average from the switch. This is 0
						// when that branch did not run.
						jikanUE = h2;

						mIsJumping = false					   ;	// ジャンプ状態
						mIsFlight = false						;	// フライト状態
						mIsFalling = false						;	// 落下状態
						mIsManualJump = false					;						// 手動ジャンプ状態
						mPlateauCounter = 0						;					// プラトーカウンタ
						mSpeedY = 0								;	// チャリモーター速度
						mPosY = jikanUE						;			// チャリＹ座標
						resetJumpCount();
					}
				}
			}
		}
		else
		{
			//---------------------------------
			// 通常走行中
			if(mPosY <= (jikanUE + 10 ))
			{
				// On the ground, up to 10 above the target height snaps down onto it. Beyond that,
				// the vehicle starts falling only if no wheel point is touching.
				mPosY = jikanUE;
			}
			else
			{
				if ( fukashiFlag == 0 )
				{
					mIsFalling = true;
					mIsManualJump = false;
					mSpeedY = 0;
				}
			}
		}

		soko = mPosY;
		
		if ( mIsJumping == false && mIsFlight == false )
		{
			/// ジャンプ中以外は道の角度にチャリを傾ける
			
			if ( mRoadAngle > mAngle )
			{
				// Tilts up to a steeper road at once but tips down at 6° per frame: from 20° to a
				// flat road it goes 14, 8, 2, 0.
				mAngle = mRoadAngle;
			}
			else
			{
				mAngle -= 6;
				if ( mAngle < mRoadAngle )
				{
					mAngle = mRoadAngle;
				}
			}
				
			//---------------------------------
			// 通常走行中断層補正

			dakotaiAngle = mWheelBase * Mathf.Cos(mAngle*Mathf.Deg2Rad)/2;
			dakotaiAngle2 = mWheelBase * Mathf.Sin(mAngle*Mathf.Deg2Rad)/2;

			rayPosition = Height1;
			
			if ( rayPosition < Height2 )
				rayPosition = Height2;
			
			if ( rayPosition < Height3 )
				rayPosition = Height3;
			
			jampCollisionCheckHeight = rayPosition - 50;	// データチェック上限値
			
			flagFlags = 0;
			
			// Second validity pass with a flat 50 threshold below the highest sample and −5000 as
			// the missing-road limit.
			if ( Height1 < jampCollisionCheckHeight || Height1 < -5000)
			{
				flagFlags |= 0x01;
			}
			
			if ( Height2 < jampCollisionCheckHeight || Height2 < -5000)
			{
				flagFlags |= 0x02;
			}
			
			if ( Height3 < jampCollisionCheckHeight || Height3 < -5000)
			{
				flagFlags |= 0x04;
			}
			
			
			if ( mIsFalling == false )
			{
				// The front and rear surface clamps run only when not falling, and only when the
				// road is level or rising or its angle did not change in this call.
				if ( mRoadAngle >= 0 || mRoadAngle == oldMrA )
				{
					// A wheel point that sits up to 25 above a valid sample is pulled down so the
					// wheel rests on it.
					if( mPosY + dakotaiAngle2 > Height1 && mPosY + dakotaiAngle2 < (Height1 + 25) && (flagFlags & 0x01) == 0)
					{// 前方障害物
						mPosY = Height1 - dakotaiAngle2 ;	// ｻｰﾌｪｲｽ抑制
					}
					if( mPosY - dakotaiAngle2 > Height3 && mPosY - dakotaiAngle2 < (Height3 + 25) && (flagFlags & 0x04) == 0 )
					{// 後方障害物
						mPosY = Height3 + dakotaiAngle2 ;	// ｻｰﾌｪｲｽ抑制
					}
				}
			}
			
			// Each lift below raises the vehicle only when the rise is under 50 or the old Y was
			// above the target, so tall steps block it instead of teleporting it.
			if ( mPosY < Height2 - 2 )
			{
				if ( Height2 - 2 - mPosY < 50 || Height2 - 2 < oldY )
				{
					mPosY = Height2 - 2 ;
					soko = mPosY;
				}
			}
			
			if ( mPosY + dakotaiAngle2 < Height1 )
			{
				if ( Height1 - dakotaiAngle2 - mPosY < 50 || Height1 - dakotaiAngle2 < oldY )
				{
					if ( mPosY > Height1 )
					{
						newPosY = Height1;
					}
					
					mPosY = Height1 - dakotaiAngle2 ;
					soko = mPosY;
				}
			}

			if ( mPosY - dakotaiAngle2 < Height3 )
			{
				if ( Height3 + dakotaiAngle2 - mPosY < 50 || Height3 + dakotaiAngle2 < oldY )
				{
					if ( mPosY < Height3 )
					{
						newPosY = Height3;
					}

					mPosY = Height3 + dakotaiAngle2 ;
					soko = mPosY;
				}
			}
		}

		//ジャンプ中で前輪後輪のレイキャストが短くなる場合、最小の道の距離でジャンプ中を解除する。
		dakotaiAngle = mWheelBase * Mathf.Cos(mAngle*Mathf.Deg2Rad)/2;
		dakotaiAngle2 = mWheelBase * Mathf.Sin(mAngle*Mathf.Deg2Rad)/2;
		// Airborne means every wheel point is more than 10 above its sample, or the vehicle is
		// still moving upward.
		mIsFlight = ((mPosY > Height2 + 10) 
			&& (mPosY + dakotaiAngle2 > Height1 + 10) 
			&& (mPosY - dakotaiAngle2 > Height3 + 10)) 
				|| mSpeedY > 0;
		
		// Contact with the ground clears the jump count, but only once the reset timer has run
		// out.
		if ( mJumpCount > 0 && !mIsFlight ) {
			resetJumpCount();
		}
		
		//---------------------------------
		// ジャンプ中の角度	
		if(mIsFlight)
		{
			//---------------------------------
			// ｼﾞｬﾝﾌﾟ中ｱﾝｸﾞﾙ計算

			if(mIsJumping)
			{
				mAngle = mAngle + (mFlightAngleVelocity * mFixedTime);
			}
			else if(mIsFalling)
			{
				// Falling tips the nose down slowly, by 0.3° per frame.
				mAngle = mAngle - (mFlightAngleVelocity * mFixedTime) * 0.05f;
			}
			else if ( fukashiFlag == 0 )
			{// 通常走行で空中判定になった場合はかかる
				mIsFalling = true;
				mAngle = mAngle - (mFlightAngleVelocity * mFixedTime) * 0.05f;
			}
			
			//---------------------------------
			// ｼﾞｬﾝﾌﾟ中ｱﾝｸﾞﾙ制限	

			if(mAngle > 40)
				mAngle = 40;
			// While airborne, the tilt is limited to the range −30° to 40°.
			if(mAngle < -30)
				mAngle = -30;
		}
		else if ( mIsJumping )
		{
			if ( mAngle < mRoadAngle )
			{
				mAngle = mAngle + (mFlightAngleVelocity * mFixedTime);
			}
		}
	}
	
	
	void SetMySeltabexEffect( int jumpCount )
	{
	}

	private void resetJumpCount() {
		// The timer is 6 right after a first jump and drops by one per frame, so the count can
		// clear from the seventh frame after that jump.
		if ( mJumpResetTimer < 0 ) {
			mJumpCount = 0	;
			SetMySeltabexEffect( mJumpCount );
		}
	}
}
