/*
 * Builds and queries one stage's list of mechanics and its three terrain courses. AddStage turns
 * two top corners and an id into a Mechanics entry, seeds its int and float arrays with per-id
 * starting values, and appends it to the shared mechanics list. SetSwitchTarget and
 * ResetSwitchTarget later find entries by list index and write per-id marker values into those
 * same arrays, mostly -1 on set and 0 or 1 on reset. PtrUpdate moves the per-course cursors
 * forward as x grows. mechaPtr, set by SetCheckMechaPtr, is the index that IsIce,
 * IsWaterOrQuickSand and IsWind start scanning from, and their early exits assume later entries
 * start further right. IsWaterOrQuickSand also stores waterLine, mSwampHeight and the ice-sheet
 * flags, which the plain getters below return.
 */
using UnityEngine;
using System.Collections.Generic;

// ステージ情報
public partial class StageData : MonoBehaviour
{
	/// <summary>
	/// Only the x and y of the two positions are used, and the width rightPos.x - leftPos.x fills
	/// several parameter slots. param is read only by ids 8, 2003, 2006 and 2007, and only id 8
	/// checks it for null.
	/// </summary>
	public void AddStage( Vector3 leftPos,
						  Vector3 rightPos,
						  int mechanicsId,
						  int[] param )
	{
		// Id 501 returns before an entry is built, so it takes no serial number and adds nothing
		// to mechanics.
		if ( mechanicsId == 501 )
		{
			return;
		}

        Mechanics mecha = new Mechanics();
		// Id 101 numbers from serialNo and every other id from bossMechaSerialNo, so the two
		// counters can produce the same id. GetCourceMechanicsPosition matches on id alone and
		// returns the first hit.
		if ( mechanicsId == 101 )
		{
			mecha.id = serialNo++;
			mecha.mechanicsId = mechanicsId;
		}
		else
		{
			mecha.id = bossMechaSerialNo++;
			mecha.mechanicsId = mechanicsId;			
		}
	
	
		mecha.topLeft.x = leftPos.x;
		mecha.topLeft.y = leftPos.y;
		mecha.topRight.x = rightPos.x;
		mecha.topRight.y = rightPos.y;
		mecha.skipOkay = false;
        mecha.isBeam = false;
        mecha.isFall = false;
		
		// Ids with no case below get no arrays assigned by this method.
		switch ( mechanicsId )
		{
			// レンガ
		    case 8:
				mecha.parameters = new int[5];
				mecha.parameters[0] = 1;
				mecha.parameters[1] = -200;
				mecha.parameters[2] = -20;
				// Trigger width, e.g. left x 100 and right x 356 give 256.
				mecha.parameters[3] = (int)(mecha.topRight.x - mecha.topLeft.x);
                if (param != null)
                {
                    // With param[0] = 64 and width 256, slot 1 becomes 320 instead of -200, and
                    // paraf[0] below copies that value.
                    mecha.parameters[1] = param[0] + mecha.parameters[3];
                }							
				mecha.parameters[4] = 0;														
				
				mecha.paraf = new float[2];
				mecha.paraf[0] = mecha.parameters[1];	// 左
				mecha.paraf[1] = 0;						// 上
				
				mecha.isBeam = true;
				
				break;
			// 走り亀
		    case 9:
				mecha.parameters = new int[8];
				mecha.parameters[0] = 0;	// 亀が出現するか
				mecha.parameters[1] = (int)mecha.topLeft.y;	// 亀のY
				mecha.parameters[2] = -300;	// 走る速度
				mecha.parameters[3] = 0;	// 亀の現在位置
				mecha.parameters[4] = 0;	// 亀の動作パターン
				// Slot 6 is not set here and keeps the array default of 0.
				mecha.parameters[5] = (int)(mecha.topRight.x - mecha.topLeft.x);	// 引き金エリアの大きさ
				mecha.parameters[7] = 0;	// bit0: 転倒
				
				mecha.paraf = new float[3];
				mecha.paraf[0] = 0;									// 描画用のX
				mecha.paraf[1] = 0;									// 描画用のY
				mecha.paraf[2] = 36f;								// 描画用の角度
				mecha.skipOkay = false;
				
				mecha.isBeam = true;
				
				break;
				// 噛み付き魚
		    case 2010:
				mecha.parameters = new int[6];
				mecha.parameters[0] = 0;	// 魚が出現するか
				mecha.parameters[1] = -100;	// 上Y
				mecha.parameters[2] = -10;	// 移動する速度
				mecha.parameters[3] = (int)(mecha.topRight.x - mecha.topLeft.x);	// 引き金エリアの大きさ
				// Ten times the width, e.g. width 256 gives 2560.
				mecha.parameters[4] = (int)((mecha.topRight.x - mecha.topLeft.x)*10);	// X移動量
				mecha.parameters[5] = 10;	// 現在位置
				
				mecha.paraf = new float[2];
				mecha.paraf[0] = mecha.parameters[1];	// 左
				// Slot 1 is -100 at this point, so this starts at -2100.
				mecha.paraf[1] = mecha.parameters[1]-2000;	// 上
				mecha.skipOkay = false;
				mecha.isBeam = true;
				break;
			// リングをつけるリンクポイント(縦)
			case 2003:
				mecha.parameters = new int[9];
				mecha.parameters[0] = 1;
				// Slots 1 and 2 come from param, and slots 4 to 6 stay at the array default of 0.
				mecha.parameters[1] = param[0];
				mecha.parameters[2] = param[1];
				mecha.parameters[3] = (int)(mecha.topRight.x - mecha.topLeft.x);
				mecha.parameters[7] = 0;	// 距離
				mecha.parameters[8] = 1;	// 触れている数
				
				mecha.paraf = new float[2];
				mecha.paraf[0] = mecha.parameters[1];
				mecha.paraf[1] = 0;
				mecha.skipOkay = false;
				mecha.isBeam = true;
				break;
			// レール付きリング
			case 2006:
				mecha.parameters = new int[15];
				mecha.parameters[0] = 0;	// 動作開始？
				mecha.parameters[1] = 0;	// 始点X
				mecha.parameters[2] = 0;	// 始点Y
				mecha.parameters[3] = (int)(mecha.topRight.x - mecha.topLeft.x);	// 幅
				mecha.parameters[4] = 0;	// 始点X
				mecha.parameters[5] = (int)(mecha.topRight.x - mecha.topLeft.x);	// 終点X
				mecha.parameters[6] = 0;	// 終点Y
				mecha.parameters[7] = 0; // 現在位置
				// The timing slots 8 to 10 come straight from param, and the countdown slots 13
				// and 14 start at 0.
				mecha.parameters[8] = param[0];	// 通過する時間
				mecha.parameters[9] = param[1];	// 停止時間
				mecha.parameters[10] = param[2];	// 開始時間
				mecha.parameters[11] = 0;	// フェード中敵味方判定変化
				mecha.parameters[12] = 0;	// フェード中介護変化？
				mecha.parameters[13] = 0;	// リング・レールカウンター（通過する時間からカウントダウン）
				mecha.parameters[14] = 0;	// 停止カウンター（停止時間からカウントダウン）
				
				mecha.paraf = new float[2];
				mecha.paraf[0] = mecha.parameters[1];	// 円X座標
				mecha.paraf[1] = 0; // 円Y座標
				mecha.skipOkay = false;
				mecha.isBeam = true;
				break;
			// ロケットパンチ？
			case 400:
				mecha.parameters = new int[4];
				mecha.parameters[0] = -14;	// 移動量
				mecha.parameters[1] = 0;	// Y座標
				// Starts equal to slot 0, so -14. IsWind copies slot 2 into slot 0 each time it
				// returns this entry.
				mecha.parameters[2] = mecha.parameters[0]; // 加算対象 
				mecha.parameters[3] = 0;	// 動いているなら1
				// No paraf is made for this id, and isBeam stays false.
				break;
			// きゅうにあたる噴水
			case 2007:
				mecha.parameters = new int[9];
				mecha.parameters[0] = 1;	// 触れている数
				mecha.parameters[1] = 0;	// 0:動作開始していない
				mecha.parameters[2] = param[0]; // パーティクルの発射方向 
				mecha.parameters[3] = param[1]; // パーティクルの移動量(アリとキリギリスの距離に依存)
				mecha.parameters[4] = param[2]; // 出現時間
				mecha.parameters[5] = 0; // 出現カウンタ
				mecha.parameters[6] = 0; // パーティクル停止カウンタ
				mecha.parameters[7] = 1; // パーティクル移動+の加算
				mecha.parameters[8] = 1; // 距離
				
				mecha.paraf = new float[2];
				// The offset points in the direction param[0] plus 180 and has length param[1],
				// passed through Boss.CosDeg and Boss.SinDeg.
				mecha.paraf[0] = Boss.CosDeg( mecha.parameters[2] + 180f ) * mecha.parameters[3];	// X
				mecha.paraf[1] = Boss.SinDeg( mecha.parameters[2] + 180f ) * mecha.parameters[3];	// Y
				break;
			// まわる掲示板
			case 175:
				mecha.parameters = new int[15];
				mecha.parameters[0] = 0;	// Active ： 動いているかどうか
				mecha.parameters[1] = 200;	// Spin Speed ： 掲示板の回転速度
				mecha.parameters[2] = -700;	// Launch Speed ： コインの射出速度
				mecha.parameters[3] = 10;	// Launch Angle ： コインの射出角
				mecha.parameters[4] = -1000;	// Recoil Accel ： コインの射出量
				mecha.parameters[5] = 0;	// Have Coin ： コイン所持
				mecha.parameters[6] = 10000;	// Recoil Time ： コインの飛行時間
				mecha.parameters[7] = 70;	// Respawn Time ： 復活時間
				mecha.parameters[8] = 0;	// Recoil Counter ： コインの飛行時間を数える
				mecha.parameters[9] = (int)(mecha.topRight.x - mecha.topLeft.x);	// 当たり判定の大きさ
				mecha.parameters[10] = 0;	// Coin X Accel ： コインの射出X
				mecha.parameters[11] = 0;	// Coin Y Accel ： コインの射出Y
				mecha.parameters[12] = 0;	// Coin Angle ： コインの角度
				mecha.parameters[13] = 0;	// reserved
				// coinId goes up once for each id-175 entry, so each board stores its own number
				// here.
				mecha.parameters[14] = coinId++;	// reserved
				mecha.paraf = new float[4];
				mecha.paraf[0] = mecha.parameters[1];	// 掲示板の角度
				mecha.paraf[1] = mecha.parameters[2];	// コインのX
				// Slot 5 is 0 here, so paraf[2] always starts at 0.
				mecha.paraf[2] = mecha.parameters[5]==0?0:7;	// コインのY
				mecha.paraf[3] = mecha.parameters[6];	// コインの角度
				mecha.skipOkay = false;
				mecha.isBeam = true;
				break;
			// ねぷねぷさんちょ(2018/03/20)
			case 63000:
				mecha.parameters[0] = 0;	// 動くかどうか
				mecha.parameters[1] = -500;	// 上
				mecha.parameters[2] = -10;	// カウント
				mecha.parameters[3] = (int)(mecha.topRight.x - mecha.topLeft.x);	// カウント
				mecha.parameters[4] = 0;	// 状態
				mecha.parameters[5] = 0;	// 状態
				mecha.parameters[6] = 0;	// 状態
				mecha.parameters[7] = 250;	// 限界
				mecha.parameters[8] = 50;	// メロンパン生成速度
				
				mecha.paraf[0] = mecha.parameters[1];	// 上
				mecha.paraf[1] = 0;	// 上
				mecha.skipOkay = false;
				break;
		}
		
		// Entries are appended in call order. The list index, not mecha.id, is what the switch
		// methods and GetCourceMechanics take.
		mechanics.Add( mecha );
	}

	/// <summary>
	/// targetPtr is a list index. Indexes at or past the end do nothing.
	/// </summary>
	public void SetSwitchTarget( int targetPtr )
	{
		// When MainGame.IsQ is set, switching has no effect at all, but ResetSwitchTarget has no
		// such guard.
		if (MainGame.IsQ) return;
		
		if ( targetPtr < mechanics.Count )
		{
			Mechanics mec = mechanics[ targetPtr ];
			// Specific ids are tested before the range fallback at the end. A new id in the 2000s
			// needs its own branch, or it falls through untouched.
			if ( mec.mechanicsId == 4 )
			{
				// 浮き岩はスイッチでONで終わり
				mec.parameters[0] = -1;
			}
			else if ( mec.mechanicsId == 8 ) // レンガ
			{
				// レンガは消えたままに
				mec.parameters[0] = -1;
			}
			else if ( mec.mechanicsId == 5 ) // 浮き，機雷
			{
				// Id 5 is changed only when MainGame.IsDX3 is set. Otherwise switching it does
				// nothing.
				if( MainGame.IsDX3 )
				{
					mec.parameters[7] = -1;
				}
			}
			else if ( mec.mechanicsId == 60 ) // アイスブロック
			{
				// アイスブロックは戻ってこない
				mec.parameters[0] = -1;
			}
			else if ( mec.mechanicsId == 72 )
			{
				mec.parameters[0] = -1;
			}
			else if ( mec.mechanicsId == 1600 )
			{
				mec.parameters[0] = -1;
			}
			else if ( mec.mechanicsId == 11 ) // ミサイル
			{
				// ミサイルは発射で終わり
				mec.parameters[6] = -1;
			}
			else if ( mec.mechanicsId == 12 ) // 魚雷
			{
				// 魚雷は発射で終わり
				mec.parameters[6] = -1;
				// Only under MainGame.IsDX3 does slot 7 also get 1000. ResetSwitchTarget clears it
				// again under the same condition.
				if ( MainGame.IsDX3 )
				{
					mec.parameters[7] = 1000;	// 封印時間を置く
				}
			}
			else if ( mec.mechanicsId == 17 ) // パイプ（潜水
			{
				//パイプは発射で終わり
				mec.parameters[2] = 0;
			}
			else if ( mec.mechanicsId == 71 ) // デスゲール？
			{
				//発射で終わり
				mec.parameters[2] = 0;
			}
			else if ( mec.mechanicsId == 600 ) // しお
			{
				// しおは何もしない
			}
			else if ( mec.mechanicsId == 1500 ) // ハチ(左)
			{
				mec.parameters[0] = -1;
			}
			else if ( mec.mechanicsId == 1508 ) // ミツバチの巣分割あり（全部消える）
			{
				mec.parameters[0] = -1;
			}
			else if ( mec.mechanicsId == 1509 ) // ミツバチの巣分割あり
			{
				// 消える
				mec.parameters[0] = -1;
			}
			else if ( mec.mechanicsId == 1501 ) // ハチ(右か上)
			{
				mec.parameters[9] = -1;
			}
			else if ( mec.mechanicsId == 1512 )	// 竜巻(Packaged Cyclone) DX3
			{
				mec.parameters[1] = -1;
			}
			else if ( mec.mechanicsId == 2002 )	// 花水男 (Hana Mizuo) DX3
			{
				// Id 2002 is the reverse of most: slot 0 goes to 0 on set and to 1 on reset, and
				// depth slot 11 moves between 100 and 0.
				mec.parameters[0] = 0;
				//Depth 100
				mec.parameters[11] = 100;
			}
			else if ( mec.mechanicsId == 2003 )	// Move parallel to the timing
			{
				mec.parameters[0] = -1;
			}
			else if( mec.mechanicsId == 2004 )	
			{
				mec.parameters[0] = -1;
			}
			else if ( mec.mechanicsId == 2008 )	// Drifting Swing
			{
				mec.parameters[0] = 0;
			}
			// Orbital （軌道）
			else if ( mec.mechanicsId == 2010 )
			{
				mec.parameters[0] = -1;
			}
			// Roller Seesaw
			else if ( mec.mechanicsId == 2011 )
			{
				mec.parameters[0] = 0;
			}
			// Massive Roller
			else if ( mec.mechanicsId == 2012 )
			{
				mec.parameters[0] = 0;
			}
			// Massive Conveyor
			else if ( mec.mechanicsId == 2013 )
			{
				mec.parameters[0] = 0;
			}
			// (Rolling) Saw
			else if ( mec.mechanicsId == 2014 )
			{
				mec.parameters[0] = 0;
			}
			// The Punch
			else if ( mec.mechanicsId == 2019 )
			{
				mec.parameters[0] = 0;
			}
			// Mine Bonar
			else if ( mec.mechanicsId == 2021 )
			{
               mec.parameters[0] = -1;
			}
			// Sasa Mann Manta
			else if ( mec.mechanicsId == 2024 )
			{
				mec.parameters[1] = 0;
			}
			// Chain Saw
			else if ( mec.mechanicsId == 2026 )
			{
				mec.parameters[0] = -1;
			}
			// Trap Door
			else if ( mec.mechanicsId == 2029 )
			{
				mec.parameters[0] = -1;
			}
			// Fuki Sagari (August 6, 2018)
			else if ( mec.mechanicsId == 2030 )
			{
				mec.parameters[0] = -1;
			}
			else if ( mec.mechanicsId == 2031 )
			{
				mec.parameters[7] = -1;
			}
			// Greasy Bath
			else if ( mec.mechanicsId == 2041 )
			{
				mec.parameters[0] = -1;
			}
			// Introspective Permuter
			else if ( mec.mechanicsId == 2045 )
			{
				mec.parameters[0] = -1;
			}
			// Horror Rails
			else if ( mec.mechanicsId == 2046 )
			{
				mec.parameters[0] = -1;
			}
			// Dig Curtain
			else if ( mec.mechanicsId == 2047 )
			{
				mec.parameters[7] = -1;
			}
			// Dig Wall
			else if ( mec.mechanicsId == 2048 )
			{
				mec.parameters[0] = -1;
			}
			else if ( mec.mechanicsId == 2049 )
			{
				// Slot 3 is the slot IsWind requires to be 0, so switching ids 2049 and 2050 stops
				// IsWind from returning them.
				mec.parameters[3] = -1;
			}
			else if ( mec.mechanicsId == 2050 )
			{
				mec.parameters[3] = -1;
			}
			else if ( mec.mechanicsId < 2000 ) 
			{
				// Fallback for ids under 2000 not matched above. Ids 500 to 1999 are left alone,
				// 400 to 499 get slot 3 set to -1, and 175 gets slots 0 and 13. The remaining ids
				// from 100 to 399 get slot 1 set to -1. Ids under 100 without a branch are
				// untouched.
				if ( mec.mechanicsId >= 500 ) 
				{
					// 敵は何もしない
				}
				else if ( mec.mechanicsId >= 400 )
				{
					// As with 2049 and 2050, this disables ids 400 and 401 in IsWind.
					mec.parameters[3] = -1;
				}
				else if ( mec.mechanicsId == 175 )
				{
					mec.parameters[0] = -1;
					mec.parameters[13] = -1;
				}
				else if ( mec.mechanicsId >= 100 ) 
				{
					// Logs on every switch in this range.
					Debug.Log( "SetSwitchTo -> " + targetPtr );
					mec.parameters[1] = -1;
				}
			}
		}
	}

	/// <summary>
	/// Undoes SetSwitchTarget for the same index, usually writing 0 or 1 into the slot that set
	/// wrote -1 into. Id 1 and id 2000 are handled only here. Id 501 and the fallback range 500 to
	/// 1999 spawn a rival through mMainGame instead of changing the entry.
	/// </summary>
	public void ResetSwitchTarget( int targetPtr )
	{
		if ( targetPtr < mechanics.Count )
		{
			Mechanics mec = mechanics[ targetPtr ];
			if ( mec.mechanicsId == 1 )
			{
				// ジャンプ台
				mec.parameters[1] = 1;
			}
			else if ( mec.mechanicsId == 4 )
			{
				// ジャンプ台
				mec.parameters[0] = 0;
			}
			else if ( mec.mechanicsId == 8 ) // レンガ
			{
				// ジャンプ台
				mec.parameters[0] = 0;
			}
			else if ( mec.mechanicsId == 5 ) // 浮き，機雷
			{
				if( MainGame.IsDX3 )
				{
					mec.parameters[7] = 0;
				}
			}
			else if ( mec.mechanicsId == 60 ) // アイスブロック
			{
				mec.parameters[0] = 0;
			}
			else if ( mec.mechanicsId == 72 )
			{
				mec.parameters[0] = 0;
			}
			else if ( mec.mechanicsId == 1600 )
			{
				mec.parameters[0] = 0;
			}
			else if ( mec.mechanicsId == 11 ) // ミサイル
			{
				// ミサイルは発射で終わり
				mec.parameters[6] = 0;
				// Rounds mechaMoveTiming to the nearest whole number for non-negative values: 12.6
				// gives 13.1, which truncates to 13.
				mec.parameters[7] = (int)(mechaMoveTiming + 0.5f);
			}
			else if ( mec.mechanicsId == 12 ) // 魚雷
			{
				// 魚雷は発射で終わり
				mec.parameters[6] = 0;
				if ( MainGame.IsDX3 )
				{
					mec.parameters[7] = 0;
				}
			}
			else if ( mec.mechanicsId == 17 ) // パイプ（潜水
			{
				//パイプは発射で終わり
				mec.parameters[2] = 1;
				
			}
			else if ( mec.mechanicsId == 71 ) // デスゲール？
			{
				//発射で終わり
				mec.parameters[2] = 1;
				
			}
			else if ( mec.mechanicsId == 600 ) // しお
			{
				// しおは何もしない
			}
			else if ( mec.mechanicsId == 501 ) // 敵は固定値で
			{
				// Id 501 passes its own stored slots 1 to 3 to AddRival.
				mMainGame.AddRival( mec.topLeft.x, mec.topLeft.y, mec.parameters[1], mec.parameters[2], mec.parameters[3] );
			}
			else if ( mec.mechanicsId == 1500 ) // ハチ(左)
			{
				mec.parameters[0] = 1;
			}
			else if ( mec.mechanicsId == 1508 ) // ミツバチの巣分割あり（全部消える）
			{
				mec.parameters[0] = 1;
			}
			else if ( mec.mechanicsId == 1509 ) // ミツバチの巣分割あり
			{
				mec.parameters[0] = 1;
			}
			else if ( mec.mechanicsId == 1501 ) // ハチ(右か上)
			{
				mec.parameters[9] = 1;
			}
			else if ( mec.mechanicsId == 1512 )	// 竜巻(Packaged Cyclone) DX3
			{
				mec.parameters[1] = 0;
			}
			else if ( mec.mechanicsId == 2000 )	// 花水男 (Hana Mizuo) DX3
			{
				mec.parameters[6] = 1;
			}	
			else if ( mec.mechanicsId == 2002 )	// 花水男 (Hana Mizuo) DX3
			{
				mec.parameters[0] = 1;
				mec.parameters[11] = 0;
			}
			else if ( mec.mechanicsId == 2003 ) // タイミング同期で横移動
			{
				mec.parameters[0] = 0;
			}
			else if( mec.mechanicsId == 2004 ) 
			{
				mec.parameters[0] = 0;
			}
			else if ( mec.mechanicsId == 2008 )	// 自在ブランコ
			{
				mec.parameters[0] = 1;
			}
			// 軌道
			else if ( mec.mechanicsId == 2010 )	
			{
				mec.parameters[0] = 1;
			}
			// silt roller?
			else if ( mec.mechanicsId == 2011 )	
			{
				mec.parameters[0] = 1;
			}
			// Massive Roller
			else if ( mec.mechanicsId == 2012 )	
			{
				mec.parameters[0] = 1;
			}
			// Massive Conveyor
			else if ( mec.mechanicsId == 2013 )	
			{
				mec.parameters[0] = 1;
			}
			// (Rolling) Saw
			else if ( mec.mechanicsId == 2014 )	
			{
				mec.parameters[0] = 1;
			}
			// The Punch
			else if ( mec.mechanicsId == 2019 )	
			{
				mec.parameters[0] = 1;
			}
			// Mine Bonar
			else if ( mec.mechanicsId == 2021 )	
			{
               mec.parameters[0] = 1;
			}
			// Sasa Mann Manta
			else if ( mec.mechanicsId == 2024 )	
			{
				mec.parameters[1] = 1;
			}
			// Chain Saw
			else if ( mec.mechanicsId == 2026 )	
			{
				mec.parameters[0] = 0;
			}
			// Trap Door
			else if ( mec.mechanicsId == 2029 )
			{
				mec.parameters[0] = 0;
			}
			// Fuki Sagari (August 6, 2018)
			else if ( mec.mechanicsId == 2030 )
			{
				mec.parameters[0] = 0;
			}
			else if ( mec.mechanicsId == 2031 )
			{
				mec.parameters[7] = 0;
			}
			// Greasy Bath
			else if ( mec.mechanicsId == 2041 )
			{
				mec.parameters[0] = 1;
			}
			// Introspective Permuter
			else if ( mec.mechanicsId == 2045 )
			{
				mec.parameters[0] = 0;
			}
			// Horror Rails
			else if ( mec.mechanicsId == 2046 )
			{
				mec.parameters[0] = 0;
			}
			// Dig Curtain
			else if ( mec.mechanicsId == 2047 )
			{
				mec.parameters[7] = 0;
			}
			// Dig Wall
			else if ( mec.mechanicsId == 2048 )
			{
				mec.parameters[0] = 1;
			}
			else if ( mec.mechanicsId == 2050 )
			{
				mec.parameters[3] = 0;
			}
			else if ( mec.mechanicsId == 2049 )
			{
				mec.parameters[3] = 0;
			}
			else if ( mec.mechanicsId < 2000 ) 
			{
				// Ids from 500 to 1999 not handled above spawn a rival at the entry's top-left
				// corner with the fixed values 30, 300 and 2.
				if ( mec.mechanicsId >= 500 ) {
	
					// 敵
					mMainGame.AddRival( mec.topLeft.x, mec.topLeft.y, 30, 300, 2 );
				}
				else if ( mec.mechanicsId >= 400 )
				{
					mec.parameters[3] = 0;
				}
				else if ( mec.mechanicsId == 175 )
				{
					mec.parameters[0] = 0;
					mec.parameters[13] = 0;
				}
				else if ( mec.mechanicsId >= HANAMIZU_DEPTH ) {
	
					// とりあえず100だけリセットで
					mec.parameters[1] = 0;
				}
			}
		}		
	}

	// 地形取得
	public Vector2 GetCourceData( int courceNo, int idx )
	{
		// Course numbers 0, 1 and 2 pick course1 to course3. Any other number returns noData.
		if ( courceNo == 0 )
		{
			return GetCourceData( course1, idx );
		}
		else if ( courceNo == 1 )
		{
			return GetCourceData( course2, idx );
		}
		else if ( courceNo == 2 )
		{
			return GetCourceData( course3, idx );
		}
		return noData;
	}
	
	/// <summary>
	/// Linear search from index 0 for the first entry whose id matches. It returns -1 if no entry
	/// matches, and it stops at the first null entry.
	/// </summary>
	public int GetCourceMechanicsPosition( int Id )
	{
		int ret = -1;
		int idx = 0;
		for ( ; idx < mechanics.Count; idx++ )
		{
			Mechanics obj = mechanics[idx];
			if ( obj == null )
			{
				break;
			}
			if ( obj != null && obj.id == Id )
			{
				ret = idx;
				break;
			}
		}
		return ret;
	}

	public Mechanics GetCourceMechanics( int idx )
	{
		// Both bounds are checked, so a bad index gives null instead of throwing.
		if ( idx >= mechanics.Count || idx < 0  )
		{
			return null;
		}
		return mechanics[ idx ];
	}

	// 地形取得
	public Vector2 GetCourceData( List<Vector2> cource, int idx )
	{
		// An index at or past the end of the list returns noData.
		if ( cource.Count <= idx )
		{
			return noData;
		}
		return cource[ idx ];
	}
	
	// ポインタの更新
	public void PtrUpdate( float x )
	{
		// Each cursor moves forward to the last point whose x is at or below the given x, and
		// never moves back. For points at x 0, 100, 200 and 300, cursor 0 and x = 250 end at
		// cursor 2. A course needs at least two points to be updated.
		if ( course1.Count >= 2 )
		{
			// なんらかの処理が入るまでとりあえずここで
			int idx = course1ptr;
			for ( ; idx < course1.Count-1; idx++ )
			{
				if ( course1[ idx+1 ].x > x )
				{
					break;
				}
				course1ptr = idx + 1;
			}	
		}
		
		if ( course2.Count >= 2 )
		{
			int idx = course2ptr;
			for ( ; idx < course2.Count-1; idx++ )
			{
				if ( course2[ idx+1 ].x > x )
				{
					break;
				}
				course2ptr = idx + 1;
			}	
		}
		
		if ( course3.Count >= 2 )
		{
			int idx = course3ptr;
			for ( ; idx < course3.Count-1; idx++ )
			{
				if ( course3[ idx+1 ].x > x )
				{
					break;
				}
				course3ptr = idx + 1;
			}	
		}
	}

	public void SetCheckMechaPtr( int idx )
	{
		// mechaPtr is the shared start index for the IsIce, IsWaterOrQuickSand and IsWind scans.
		mechaPtr = idx;
	}
	
	/// <summary>
	/// layer only has to be 0 to 2 and plays no other part. The scan returns false at the first
	/// entry that starts right of x. Otherwise the first id-1000 entry whose right edge reaches x
	/// decides the result: true only when its slot 0 is 3.
	/// </summary>
	public bool IsIce( float x, int layer )
	{
		if ( layer >= 0 && layer < 3 && mechanics.Count > 0 )
		{
			int idx = mechaPtr;
			for ( ; idx < mechanics.Count; idx++ )
			{
				Mechanics obj = mechanics[ idx ];
				if ( obj.topLeft.x > x )
				{
					return false;
				}
				if ( obj.topRight.x >= x && obj.mechanicsId == 1000 )
				{
					return ( obj.parameters[ 0 ] == 3 );
				}
			}
		}
		return false;
	}
	
	public float WaterLine()
	{
		// Holds the value from the last time IsWaterOrQuickSand returned 1 for an id-1001 entry.
		// The id-2057 path does not update it.
		return waterLine;
	}
	
	/// <summary>
	/// Return codes: 0 none, 1 water (ids 1001 or 2057), 2 or 3 for id 1002, 4 for id 1003, 5 on an
	/// id-71 slope, and 6 on an id-2001 ice sheet. The first entry that spans x and passes its test
	/// wins.
	/// </summary>
	public int IsWaterOrQuickSand( float x, float y )
	{
		if ( mechanics.Count > 0 )
		{
			int idx = mechaPtr;
			for ( ; idx < mechanics.Count; idx++ )
			{
				Mechanics obj = mechanics[ idx ];
				if ( obj.topLeft.x <= x && obj.topRight.x >= x )
				{
					if ( obj.topLeft.y >= y+100f && obj.mechanicsId == 1001 )
					{
						waterLine = obj.topLeft.y;
						return 1;
					}
					else if ( obj.topLeft.y >= y-10f && obj.mechanicsId == 1002 && obj.parameters[0] < y )
					{
						// Splits id 1002 at the midpoint between topLeft.y and slot 0. With
						// topLeft.y 400 and slot 0 at 200, the midpoint is 300. A y of 250 returns
						// 3, and a y of 350 returns 2.
						if( ( obj.topLeft.y + obj.parameters[0] ) / 2 > y )
						{
							return 3;
						}
						return 2;
					}
					else if ( obj.mechanicsId == 1003 && obj.topLeft.y >= y-6f && obj.parameters[0] < y )
					{
						//水流砂
						mSwampHeight = obj.topLeft.y;
						return 4;
					}
					//デスゲール走行
					else if (obj.mechanicsId == 71 )
					{
						// Surface height is interpolated along the line between the two top
						// corners. For corners (0,100) and (200,300), x = 50 gives 100 +
						// 200*50/200 = 150. The test passes when y is above groundY-128 and no
						// more than groundY+6.
						float halfWidth = obj.topRight.x - obj.topLeft.x;
						float height = obj.topRight.y - obj.topLeft.y;
						float groundY = obj.topLeft.y + height * (x - obj.topLeft.x) / halfWidth;
                        
						if ( groundY >= y-6f && groundY-128f < y )
						{
							//水流砂
							mSwampHeight = groundY;
							return 5;
						}
					}
					else if ( obj.mechanicsId == 2001 ) //Ice Sheet
					{
						// This flag is set whenever x is over an id-2001 entry, even if the height
						// test below fails. Nothing in this method clears it.
						SetIsIceSheetFlag( true );
						
						float halfWidth = obj.topRight.x - obj.topLeft.x;
						float height = obj.topRight.y - obj.topLeft.y;
						float groundY = obj.topLeft.y + height * (x - obj.topLeft.x) / halfWidth;
						if ( groundY >= y-6f && groundY-128f < y )
						{
							SetOnIceSheetFlag( true );
							SetOnIceSheetJumpFlag( false );
							return 6;
						}
					}
					else if (obj.mechanicsId == 2057) 
					{
                        // Returns water when topLeft.y is at least y+100 and topLeft.y minus slot
                        // 1 is no more than y+100.
                        if (obj.topLeft.y >= y + 100f && obj.topLeft.y - obj.parameters[1] <= y + 100f)
                        {
                            return 1;
                        }
                    }
				}
				else if ( obj.skipOkay && obj.topLeft.x > x )
				{
					break;
				}
			}
		}
		return 0;
	}
	
	public float IsSwampHeight()
	{
		// Holds the surface height from the last time IsWaterOrQuickSand returned 4 or 5.
		return mSwampHeight;
	}
	
	public void SetIsIceSheetFlag( bool flag )
	{
		mIsIceSheetFlag = flag;
	}
	
	public bool GetIsIceSheetFlag()
	{
		return mIsIceSheetFlag;
	}
	
	public void SetOnIceSheetFlag( bool flag )
	{
		mOnIceSheetFlag = flag;
	}
	
	public bool GetOnIceSheetFlag()
	{
		return mOnIceSheetFlag;
	}
	
	public void SetOnIceSheetJumpFlag( bool flag )
	{
		mOnIceSheetJumpFlag = flag;
	}
	
	public bool GetOnIceSheetJumpFlag()
	{
		return mOnIceSheetJumpFlag;
	}
	
	/// <summary>
	/// Returns the first wind-type entry (400, 401, 2049 or 2050) that spans x, passes its vertical
	/// test, and has slot 3 at 0, or null if there is none. Returning an entry also copies slot 2
	/// into slot 0, so the caller reads the push from slot 0.
	/// </summary>
	public Mechanics IsWind( float x, float y )
	{
		int idx = mechaPtr;
		for ( ; idx < mechanics.Count; idx++ )
		{
			Mechanics obj = mechanics[ idx ];
			//風
			if ( obj.mechanicsId == 400 ||
			     obj.mechanicsId == 401 ||
			     obj.mechanicsId == 2049 ||
			     obj.mechanicsId == 2050
			     )
			{
				if ( obj.topLeft.x <= x && obj.topRight.x >= x )
				{
					float joudan = obj.topLeft.y;
					// 400:	Wind -> Updraft
					if ( obj.mechanicsId == 400 )
					{
						// Ids 400 and 2049 catch y when topLeft.y lies between y and y+420.
						if (
							 joudan <= y + 100f + 320 &&
							 joudan >= y &&	// 風の発射地点
							 obj.parameters[3] == 0 )
						{
							obj.parameters[0] = obj.parameters[2];
							return obj;
						}
					}
					//401	Falling
					if ( obj.mechanicsId == 401 )
					{
						//風
						if (
							 y < joudan + 100f &&
							 y >= joudan - 1280 - 100f &&	// 風の発射地点
							 obj.parameters[3] == 0 )
						{
							obj.parameters[0] = obj.parameters[2];
							return obj;
						}
					}
					//2049	Cyclone
					if ( obj.mechanicsId == 2049 )
					{
						if (
							 joudan <= y + 100f + 320 &&
							 joudan >= y &&	// 風の発射地点
							 obj.parameters[3] == 0 )
						{
							obj.parameters[0] = obj.parameters[2];
							return obj;
						}
					}
					//2050	Wind
					if ( obj.mechanicsId == 2050 )
					{
						if (
							 y < joudan + 100f &&
							 y >= joudan - 1280 - 100f &&	// 風の発射地点
							 obj.parameters[3] == 0 )
						{
							obj.parameters[0] = obj.parameters[2];
							return obj;
						}
					}
					
				}
			}
			// The early exit allows a 110 margin past x and checks every entry, not only wind
			// types.
			if ( obj.skipOkay && obj.topLeft.x > x + 110f )
			{
				break;
			}
		}
		return null;
	}
}
