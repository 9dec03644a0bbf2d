/*
 * Turns the edited course into one flat int array and handles copy and paste of the GUI selection.
 * setParts runs sortFloor and sortMecha first. sortMecha reorders the mecha array by x position,
 * and ids stay with array slots. It then points the triggers of the cookie2 mechanisms (20–22,
 * 120–122) and the 2034 beam at the new ids. setParts next counts the exact array size per
 * mechanism type, writes a two-int header, the floor segments and then one record per mecha, and
 * passes the result to a new BlockData object. copy fills copyBlocks and copyMecha from the GUI
 * selection, and paste inserts them again near the main camera.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class CourseController : MonoBehaviour
{

	/////////////////////////////////////////////////////////////////////////
	//
	//  setParts 関連関数
	//
	/////////////////////////////////////////////////////////////////////////

	//****************************
	//  設置物ソート
	//****************************
	public void sortMecha()
	{
		// First pass. changeID keeps each mecha's id from before the sort, so the remap below can
		// find references that still hold the old number. The eight isTrigger flags are cleared so
		// every trigger slot can be rewritten once in this call. Every entry up to mechaSize is
		// used here without a null check.
		for(var i=0;i<mechaSize;i++)
		{
			// 場所移動元のmechaとそれを参照するcooke2機構の時のための番号を保持しておく
			mecha[i].changeID = mecha[i].id;
			// Cookie2機構のトリガーをリセット
			for(int t = 0;t < 8;t ++)
			{
				mecha[i].isTrigger[t] = false;
			}
			// Cookie2ビーム
			if(mecha[i].mechanicsId == 2034)
			{
				// The beam keeps its five targets in parameters[4..8]. They are copied into
				// trigger[0..4] so the remap loop can handle them like cookie2 triggers.
				for(int tr=0;tr<5;tr++)
				{
					mecha[i].trigger[tr] = mecha[i].parameters[4+tr];
				}
			}
		}
		// Bubble sort by topLeft.x, lowest first. The objects trade slots, but the id values are
		// swapped back so each slot keeps its id. changeID moves with its object, so afterwards
		// changeID != id marks a moved mecha. Example: slots 0 and 1 have ids 0 and 1 and x values
		// 50 and 10. After the swap, slot 0 holds the x=10 object with id 0 and changeID 1.
		for(var i=0;i<mechaSize;i++)
		{
			for(int j=1; j<mechaSize-i; j++)
			{
				if(mecha[j]!=null&&mecha[j-1]!=null&&mecha[j].topLeft.x < mecha[j-1].topLeft.x)
				{
					Mecha t = mecha[j];
					int t1 = t.id;
					int t2 = t.mechanicsId;
					int ccc = t.changeID;
					mecha[j]=mecha[j-1];
					int tt1 = mecha[j].id;
					int tt2 = mecha[j].mechanicsId;
					int cccc = mecha[j].changeID;
					mecha[j-1]=t;
					mecha[j].id = t1;
					mecha[j-1].id = tt1;
				}
			}
		}
		// 場所移動があったら参照も変更する
		for(var i=0;i<mechaSize;i++)
		{
			// For each moved mecha, every cookie2 or beam trigger that still holds its old id gets
			// the new id, and isTrigger marks it as done. Example: A moves 1→0 and B moves 0→1. A
			// trigger holding 1 becomes 0 and is flagged. When B is handled, that 0 matches B's
			// old id but is left alone, so it does not become 1.
			if(mecha[i].changeID != mecha[i].id)
			{
				// 設置物の数だけリピート
				for(int j=0;j<mechaSize;j++)
				{
					switch(mecha[j].mechanicsId)
					{
						// Cookie2機構
						case 20:
						case 21:
						case 22:
						case 120:
						case 121:
						case 122:

							// トリガー数分だけリピート
							for(int k=0;k<8;k++)
							{
								// 参照が一致して、さらにこの蓋が動作対象に無ければ（１個のトリガーがmechaを参照している時に起きるバグ防止）
								if(mecha[j].trigger[k] == mecha[i].changeID && !mecha[j].isTrigger[k])
								{
									mecha[j].trigger[k] = mecha[i].id;
									mecha[j].isTrigger[k]=true;
								}
							}
							break;
						// Cookie2ビーム
						case 2034:
							for(int k=0;k<5;k++)
							{
								if(mecha[j].trigger[k] == mecha[i].changeID && !mecha[j].isTrigger[k])
								{
									mecha[j].trigger[k] = mecha[i].id;
									// setParts writes parameters, not trigger, for the beam, so
									// the mirrored parameters[4+k] must also get the new id.
									mecha[j].parameters[4 + k] = mecha[i].id;
									mecha[j].isTrigger[k]=true;
								}
							}
							break;


					}
				}
				// changeID goes back to -1 in both branches, so a stale old id can't match a
				// trigger on the next sort.
				mecha[i].changeID=-1;
			}else
			{
				mecha[i].changeID=-1;
			}
		}

		// Each beam stores its own final id in parameters[3], which setParts writes into the
		// beam's record.
		for(var i=0;i<mechaSize;i++)
		{
			if(mecha[i].mechanicsId == 2034)
			{
				mecha[i].parameters[3] = mecha[i].id;
			}
		}


	}
    
	//***************************
	//  コース生成対象取得
	//***************************
	public int[] setParts()
	{
		// 設置物をソートする
		sortFloor();
		// Both sorts must finish before counting and writing. The cookie2 relative offsets below
		// are computed from the final ids.
		sortMecha();
        
		// ヘルパー設置処理
		int hell = insertHell();
        

		// 床とスタート・ゴール・ポールをリストに登録していく セーブするデータの容量を確定
		int len = (hell+ floorSize[0] + floorSize[1] + floorSize[2]) * 4 + 3 + 2;

		// The starting len gives each floor block and each hell entry four ints, then adds 3 for
		// the per-floor -1 terminators and 2 for the header. This loop adds each mecha's record
		// size: 5 ints (type id, topLeft x/y, topRight x/y) plus the extra ints for its type.
		for(int i=0; i<mechaSize; i++)
		{
			// cookie2機構
			if(mecha[i].mechanicsId >= 20 && mecha[i].mechanicsId <= 22 || 
				mecha[i].mechanicsId >= 120 && mecha[i].mechanicsId <= 122)
			{
				// cookie2機構設定値を修正
				mecha[i].parameters[0] = (0);
                
				// parameters[1..8] become trigger ids minus the mecha's own id, that is, relative
				// offsets. A trigger of 65536 ends the list: it is stored as 0 and the loop stops.
				// Example: id 7 with triggers 9, 3, 65536 gives 2, -4, 0.
				for(int j=0;j<8;j++)
				{
					mecha[i].parameters[1+j] = mecha[i].trigger[j];
                    
					mecha[i].parameters[1+j]-=mecha[i].id;//相対値なおっとく

					if(mecha[i].trigger[j] == 65536)
					{
						mecha[i].parameters[1+j] = 0;
						break;
					}
				}
			}

			// Each count here is 5 plus the number of extras that the writing switch below emits,
			// and the two switches must stay in step. For example, 5 adds 8: 5 plus
			// parameters[4..6]. Counts are keyed by the type id before the remapping in the
			// writing loop. So 13 and 14 add 9 to match the four ints written once they become 43
			// or 44, and 30 adds 7 to match 31. Any unlisted type gets only the 5.
			switch(mecha[i].mechanicsId)
			{
			// 予備
			case 4:
			case 6:
			case 17:
			case 70:
			case 71:
			case 1001:
			case 1002:
			case 0:
				len += 6;
				break;

			case 5:
				len += 8;
				break;

			case 12:
				len += 8;
				break;

			case 9:
				len += 8;
				break;

			case 60:
				len += 7;
				break;

			case 7:
			case 8:
				len += 7;
				break;

			case 11:
			case 15:
			case 16:
			case 102:
			case 103:
			case 104:
			case 105:
			case 106:
			case 107:
			case 109:
			case 110:
			case 111:
			case 112:
			case 113:
			case 72:
			case 160:
			case 161:
			case 162:
			case 170:
			case 171:
				len += 7;
				break;

			case 18:
			case 19:
				len += 6;
				break;

			// cookie2機構
			case 20:
			case 21:
			case 22:
			case 120:
			case 121:
			case 122:
				// トリガー数
				int n = 5;
				// n begins at the 5 header ints and grows by one for each trigger written,
				// including the first 0. Example: 2, -4, 0 gives n = 8. With no 0 among the eight
				// values, n = 13.
				for(int nn=0; nn<8; nn++)
				{
					n++;
					if(mecha[i].parameters[nn+1] == 0)
					{
						break;
					}
				}
				len += n;
				break;
            
			case 400:
			case 401:
				len += 6;
				break;

			case 30:
			case 31:
				len += 7;
				break;

			case 32:
			case 33:
			case 132:
			case 133:
				len += 8;
				break;

			case 34:
			case 35:
				len += 8;
				break;

			case 36:
				len += 11;
				break;

			case 37:
			case 38:
			case 39:
				len += 8;
				break;
			
			case 13:
			case 14:
				// Both branches add 9, so 13 and 14 take the same room whether or not they are
				// later renamed 43 or 44.
				if(mecha[i].parameters.Length >= 8)
				{
					len += 9;
				}
				else
				{
					len += 9;
				}
				break;

			case 43:
			case 44:
				len += 9;
				break;
			
			case 114:
			case 115:
			case 116:
				len += 6;
				break;

			case 501:
				len += 8;
				break;
				
			case 1600:
			case 1700:
			case 1800:
				len += 8;
				break;

			case 1200:
				len += 15;
				break;

			case 1302:
				len += 7;
				break;
	
			case 2000:
				len += 10;
				break;

			case 2001:
				len += 6;
				break;

			case 2002:
				len += 11;
				break;
			
			case 2003:
			case 2004:
				len += 7;
				break;

			case 2005:
				len += 9;
				break;

			case 2006:
				len += 8;
				break;

			case 2007:
				len += 10;
				break;

			case 2008:
				len += 9;
				break;

			case 2009:
				len += 5;
				break;

			case 2010:
				len += 8;
				break;

			case 2011:
				len += 11;
				break;

			case 2012:
				len += 10;
				break;

			case 2013:
				len += 9;
				break;

			case 2014:
				len += 9;
				break;
			
			case 2015:
				len += 5;
				break;
				
			case 2016:
				len += 5;
				break;

			case 2017:
				len += 6;
				break;

			case 2018:
				len += 6;
				break;

			case 2019:
				len += 12;
				break;
				
			case 2020:
				len += 6;
				break;
			
			case 2021:
				len += 7;
				break;

			case 2022:
				len += 12;
				break;

			case 2023:
				len += 11;
				break;

			case 2024:
				len += 8;
				break;
			case 2026:
				len += 7;
				break;
			case 2027:
				len += 5;
				break;
			case 2028:
				len += 5;
				break;
			case 2029:
				len += 6;
				break;
			case 2030:
				len += 6;
				break;
			case 2031:
				len += 8;
				break;
			case 2032:
				len += 6;
				break;
			case 2033:
				len += 6;
				break;
			
			// Cookie2ビーム
			case 2034:
				len += 13;
				break;

			case 2035:
				len += 5;
				break;

			case 2036:
				len += 6;
				break;
			case 2037:
				len += 6;
				break;
			case 2038:
				len += 6;
				break;
			case 2040:
				len += 6;
				break;
			case 2043:
				len += 6;
				break;

			case 2039:
				len += 5;
				break;

			case 2041:
				len += 7;
				break;

			case 2042:
				len += 6;
				break;
			case 2044:
				len += 6;
				break;

			case 2045:
				len += 6;
				break;
			case 2046:
				len += 6;
				break;

			case 2047:
				len += 8;
				break;
		
			case 2048:
				len += 7;
				break;
			
			case 2051:
				len += 6;
				break;
			
			case 2052:
				len += 5;
				break;
			case 2053:
				len += 5;
				break;
			case 2054:
				len += 5;
				break;
			
			case 2049:
			case 2050:
				len += 6;
				break;

			case 2055:
				len += 5;
				break;
			case 2056:
				len += 5;
				break;
			case 2057:
				len += 6;
				break;
			
			case 2058:
				len += 5;
				break;
			case 2059:
				len += 5;
				break;
			case 2060:
				len += 5;
				break;

			default:
				len += 5;
				break;
			}
		}

		// One more slot for the -1 that ends the mecha records. The new array is zero-filled, so
		// any counted slot that is never written stays 0.
		len+=1;
		int[] blockDatta = new int[len];

		int cnt = 0;              //配列＋カーソル操作結果格納

		// 前のデータ消費
		if(saveData!=null)
		{
			// The previous BlockData object is destroyed. A fresh one is then instantiated from
			// the Resources prefab of that name and marked with isRead.
			UnityEngine.Object.Destroy(saveData);
		}
		saveData = (GameObject)UnityEngine.Object.Instantiate( UnityEngine.Resources.Load( "BlockData" ) );
		saveData.name = "BlockData";
		saveData.GetComponent<PartsData>().isRead = true;
		// ゴールの位置を出す為の一時保存
		int gxd = 0;
		// The header's start y comes from the first block of floor 0, so blk[0,0] must exist.
		// Floor data is written from index 2, and indexes 0 and 1 are filled after everything
		// else.
		float startx = 0;
		float starty = blk[0,0].vertex[0].y + blk[0,0].position.y;
		// startx begins at the first block's right edge (vertex 3) and then follows the previous
		// block's right edge. Where the next left edge (vertex 0) lies further right, a gap record
		// with y = -100000 is written first. Example: a block ends at 300 and the next starts at
		// 400, which gives 300, -100000, 400, -100000, and then the block's own four ints.
		for(int f = 0; f < floorSize.Length; f++)
		{
			if(floorSize[f] > 0)
			{
				startx = blk[f,0].vertex[3].x + blk[f,0].position.x;
			}
			for(var j=0; j<floorSize[f]; j++)
			{
				//真ん中が空いてたら
				if(startx < blk[f,j].vertex[0].x + blk[f,j].position.x)
				{
					blockDatta[2 + cnt++] = (int)startx;
					blockDatta[2 + cnt++] = -100000;
					blockDatta[2 + cnt++] = (int)(blk[f,j].vertex[0].x + blk[f,j].position.x);
					blockDatta[2 + cnt++] = -100000;
				}
				blockDatta[2 + cnt++] = (int)(blk[f,j].vertex[0].x + blk[f,j].position.x);
				blockDatta[2 + cnt++] = (int)(blk[f,j].vertex[0].y + blk[f,j].position.y);
				blockDatta[2 + cnt++] = (int)(blk[f,j].vertex[3].x + blk[f,j].position.x);
				blockDatta[2 + cnt++] = (int)(blk[f,j].vertex[3].y + blk[f,j].position.y);

				startx = blk[f, j].vertex[3].x + blk[f,j].position.x;
				
				Debug.Log("x = "+blk[f,j].position.x+", vec0 = "+blk[f,j].vertex[0]+", vec[3] = "+ blk[f,j].vertex[3]);
				// gxd adds up the right-edge x of every floor-0 block; it does not take the
				// largest. Edges at 300 and 600 give 900.
				if(f  == 0)
				{	
					gxd += (int)(blk[f,j].vertex[3].x + blk[f,j].position.x);
				}
			}
			// -1 closes each floor's list, and cnt steps past it.
			blockDatta[2 + cnt] = -1;
			cnt++;
		}
		
		for(var i=0; i<mechaSize;	i++)
		{
			Mecha m = mecha[i];
			// Some types are renamed before writing: 30 with parameters[0]==1 becomes 31, 32 and
			// 132 take the id in parameters[10], 4 with parameters[3]==18 becomes 18, 13 and 14
			// with eight or more parameters become 43 and 44, and 1 with parameters[0]==1 becomes
			// 25. m is the stored entry (entries are null-checked, so they are references), so the
			// change remains on the mecha.
			if(m.mechanicsId == 30 && m.parameters[0] == 1)
			{
				m.mechanicsId = 31;
			}
			if(m.mechanicsId == 32
				||  m.mechanicsId == 132)
			{
				m.mechanicsId = m.parameters[10];
			}
			if(m.mechanicsId == 4 && m.parameters[3] == 18)
			{
				m.mechanicsId = 18;
			}
			if(m.mechanicsId == 13 && m.parameters.Length >= 8)
			{
				m.mechanicsId = 43;
			}
			if(m.mechanicsId == 14 && m.parameters.Length >= 8)
			{
				m.mechanicsId = 44;
			}
			if(m.mechanicsId == 1 && m.parameters[0] == 1)
			{
				m.mechanicsId = 25;
			}
			// For 1600, 1700 and 1800, the written id is the base plus parameters[4].
			// m.mechanicsId itself is not changed, so the switch below still finds the base case.
			if(m.mechanicsId != 1600 &&
			   m.mechanicsId != 1700 &&
			   m.mechanicsId != 1800)
			{
				blockDatta[2 + cnt++] = m.mechanicsId;
			}
			else
			{
				blockDatta[2 + cnt++] = m.mechanicsId + m.parameters[4];
			}
			blockDatta[2 + cnt++] = (int)m.topLeft.x;
			blockDatta[2 + cnt++] = (int)m.topLeft.y;
			blockDatta[2 + cnt++] = (int)m.topRight.x;
			blockDatta[2 + cnt++] = (int)m.topRight.y;

			// The extras per type. Their count must equal the earlier size entry minus 5.
			switch(m.mechanicsId)
			{
				case 70:
				case 0:
					blockDatta[2 + cnt++] = m.parameters[0];
					break;

				case 4:
					blockDatta[2 + cnt++] = m.parameters[2];
					break;

				case 5:
					blockDatta[2 + cnt++] = m.parameters[4];
					blockDatta[2 + cnt++] = m.parameters[5];
					blockDatta[2 + cnt++] = m.parameters[6];
					break;

				case 6:
					blockDatta[2 + cnt++] = (int)m.angle;
					break;

				case 7:
				case 8:
				case 72:
					blockDatta[2 + cnt++] = m.parameters[0];
					blockDatta[2 + cnt++] = m.parameters[1];
					break;

				case 9:
					blockDatta[2 + cnt++] = m.parameters[2];
					blockDatta[2 + cnt++] = m.parameters[3];
					blockDatta[2 + cnt++] = m.parameters[6];
					break;

				case 60:
					blockDatta[2 + cnt++] = m.parameters[2];
					blockDatta[2 + cnt++] = m.parameters[3];
					break;

				case 11:
					blockDatta[2 + cnt++] = m.parameters[4];
					blockDatta[2 + cnt++] = m.parameters[5];
					break;

				case 12:
					blockDatta[2 + cnt++] = m.parameters[4];
					blockDatta[2 + cnt++] = m.parameters[5];
					blockDatta[2 + cnt++] = m.parameters[7];
					break;

				case 15:
				case 16:
					blockDatta[2 + cnt++] = m.parameters[0];
					blockDatta[2 + cnt++] = m.parameters[1];
					break;

				case 17:
				case 71:
					blockDatta[2 + cnt++] = m.parameters[0];
					break;

				case 18:
				case 19:
					blockDatta[2 + cnt++] = m.parameters[1];
					break;

				case 30:
				case 31:
					blockDatta[2 + cnt++] = m.parameters[1];
					blockDatta[2 + cnt++] = m.parameters[2];
					break;

				case 32:
				case 33:
				case 132:
				case 133:
					blockDatta[2 + cnt++] = m.parameters[0];
					blockDatta[2 + cnt++] = m.parameters[1];
					blockDatta[2 + cnt++] = m.parameters[2];
					break;

				case 34:
				case 35:
					blockDatta[2 + cnt++] = m.parameters[4];
					blockDatta[2 + cnt++] = m.parameters[5];
					blockDatta[2 + cnt++] = m.parameters[6];
					break;

				case 36:
					blockDatta[2 + cnt++] = m.parameters[2];
					blockDatta[2 + cnt++] = m.parameters[3];
					blockDatta[2 + cnt++] = m.parameters[4];
					blockDatta[2 + cnt++] = m.parameters[5];
					blockDatta[2 + cnt++] = m.parameters[6];
					blockDatta[2 + cnt++] = m.parameters[7];
					break;

				case 37:
				case 38:
					blockDatta[2 + cnt++] = m.parameters[2];
					blockDatta[2 + cnt++] = m.parameters[3];
					blockDatta[2 + cnt++] = m.parameters[7];
					break;

				case 39:
					blockDatta[2 + cnt++] = m.parameters[2];
					blockDatta[2 + cnt++] = m.parameters[3];
					blockDatta[2 + cnt++] = m.parameters[6];
					break;

				case 43:
				case 44:
					blockDatta[2 + cnt++] = m.parameters[5];
					blockDatta[2 + cnt++] = m.parameters[6];
					blockDatta[2 + cnt++] = m.parameters[7];
					blockDatta[2 + cnt++] = m.parameters[8];
					break;

				// cookie2機構
				case 20:
				case 21:
				case 22:
				case 120:
				case 121:
				case 122:
					// トリガー数分だけリピート
					for(int b = 0; b < 8;b++)
					{
						blockDatta[2 + cnt++] = m.parameters[1+b];
						if(m.parameters[1+b] == 0)
						{
							break;
						}
					}
					break;

				// These types write no extras, so each record is only the 5 common ints.
				case 2025:
				case 2027:
				case 2028:
				case 2035:
				case 100:
				case 101:
				case 102:
				case 103:
				case 104:
				case 105:
				case 106:
				case 107:
				case 109:
				case 110:
				case 111:
				case 112:
				case 113:
				case 160:
				case 161:
				case 162:
				case 170:
				case 171:
					break;

				case 400:
					blockDatta[2 + cnt++] = m.parameters[0];
					break;

				case 401:
					blockDatta[2 + cnt++] = m.parameters[0];
					break;

				case 501:
					blockDatta[2 + cnt++] = m.parameters[1];
					blockDatta[2 + cnt++] = m.parameters[2];
					blockDatta[2 + cnt++] = m.parameters[3];
					break;

				case 1001:
				case 1002:
					blockDatta[2 + cnt++] = m.parameters[0];
					break;

				case 1200:
					blockDatta[2 + cnt++] = m.parameters[0];
					blockDatta[2 + cnt++] = m.parameters[1];
					blockDatta[2 + cnt++] = m.parameters[2];
					blockDatta[2 + cnt++] = m.parameters[3];
					blockDatta[2 + cnt++] = m.parameters[4];
					blockDatta[2 + cnt++] = m.parameters[5];
					// Four zero ints bring the 1200 record up to the 15 counted for it.
					blockDatta[2 + cnt++] = 0;
					blockDatta[2 + cnt++] = 0;
					blockDatta[2 + cnt++] = 0;
					blockDatta[2 + cnt++] = 0;
					break;

				case 1600:
				case 1700:
				case 1800:
					blockDatta[2 + cnt++] = m.parameters[1];
					blockDatta[2 + cnt++] = m.parameters[2];
					blockDatta[2 + cnt++] = m.parameters[3];
					break;

				case 1302:
					blockDatta[2 + cnt++] = m.parameters[2];
					blockDatta[2 + cnt++] = m.parameters[3];
					break;

				case 114:
				case 115:
				case 116:
					blockDatta[2 + cnt++] = m.parameters[2];
					break;

				case 2000:
					blockDatta[2 + cnt++] = m.parameters[0];
					blockDatta[2 + cnt++] = m.parameters[1];
					blockDatta[2 + cnt++] = m.parameters[3];
					blockDatta[2 + cnt++] = m.parameters[6];
					blockDatta[2 + cnt++] = m.parameters[7];
					break;

				case 2001:
					blockDatta[2 + cnt++] = m.parameters[4];
					break;

				case 2002:
					blockDatta[2 + cnt++] = m.parameters[1];
					blockDatta[2 + cnt++] = m.parameters[2];
					blockDatta[2 + cnt++] = m.parameters[7];
					blockDatta[2 + cnt++] = m.parameters[8];
					blockDatta[2 + cnt++] = m.parameters[9];
					blockDatta[2 + cnt++] = m.parameters[11];
					break;

				case 2003:
				case 2004:
					blockDatta[2 + cnt++] = m.parameters[2];
					blockDatta[2 + cnt++] = m.parameters[3];
					break;

				case 2005:
					blockDatta[2 + cnt++] = m.parameters[1];
					blockDatta[2 + cnt++] = m.parameters[2];
					blockDatta[2 + cnt++] = m.parameters[7];
					blockDatta[2 + cnt++] = m.parameters[8];
					break;

				case 2006:
					blockDatta[2 + cnt++] = m.parameters[8];
					blockDatta[2 + cnt++] = m.parameters[9];
					blockDatta[2 + cnt++] = m.parameters[10];
					break;

				case 2007:
					blockDatta[2 + cnt++] = m.parameters[0];
					blockDatta[2 + cnt++] = m.parameters[1];
					blockDatta[2 + cnt++] = m.parameters[2];
					blockDatta[2 + cnt++] = m.parameters[3];
					blockDatta[2 + cnt++] = m.parameters[4];
					break;

				case 2008:
					blockDatta[2 + cnt++] = m.parameters[1];
					blockDatta[2 + cnt++] = m.parameters[2];
					blockDatta[2 + cnt++] = m.parameters[3];
					blockDatta[2 + cnt++] = m.parameters[4];
					break;

				case 2009:
					break;

				case 2010:
					blockDatta[2 + cnt++] = m.parameters[1];
					blockDatta[2 + cnt++] = m.parameters[2];
					blockDatta[2 + cnt++] = m.parameters[5];
					break;

				case 2011:
					blockDatta[2 + cnt++] = m.parameters[0];
					blockDatta[2 + cnt++] = m.parameters[1];
					blockDatta[2 + cnt++] = m.parameters[2];
					blockDatta[2 + cnt++] = m.parameters[3];
					blockDatta[2 + cnt++] = m.parameters[4];
					blockDatta[2 + cnt++] = m.parameters[5];
					break;

				case 2012:
					blockDatta[2 + cnt++] = m.parameters[0];
					blockDatta[2 + cnt++] = m.parameters[1];
					blockDatta[2 + cnt++] = m.parameters[2];
					blockDatta[2 + cnt++] = m.parameters[3];
					blockDatta[2 + cnt++] = m.parameters[5];
					break;

				case 2013:
					blockDatta[2 + cnt++] = m.parameters[0];
					blockDatta[2 + cnt++] = m.parameters[1];
					blockDatta[2 + cnt++] = m.parameters[2];
					blockDatta[2 + cnt++] = m.parameters[3];
					break;

				case 2014:
					blockDatta[2 + cnt++] = m.parameters[0];
					blockDatta[2 + cnt++] = m.parameters[1];
					blockDatta[2 + cnt++] = m.parameters[2];
					blockDatta[2 + cnt++] = m.parameters[3];
					break;

				case 2015:
					break;

				case 2016:
					break;

				case 2017:
					blockDatta[2 + cnt++] = m.parameters[0];
					break;

				case 2018:
					blockDatta[2 + cnt++] = m.parameters[0];
					break;

				case 2019:
					blockDatta[2 + cnt++] = m.parameters[0];
					blockDatta[2 + cnt++] = m.parameters[4];
					blockDatta[2 + cnt++] = m.parameters[5];
					blockDatta[2 + cnt++] = m.parameters[6];
					blockDatta[2 + cnt++] = m.parameters[7];
					blockDatta[2 + cnt++] = m.parameters[8];
					blockDatta[2 + cnt++] = m.parameters[11];
					break;

				case 2020:
					blockDatta[2 + cnt++] = m.parameters[1];
					break;

				case 2021:
					blockDatta[2 + cnt++] = m.parameters[0];
					blockDatta[2 + cnt++] = m.parameters[1];
					break;

				case 2022:
					blockDatta[2 + cnt++] = m.parameters[0];
					blockDatta[2 + cnt++] = m.parameters[4];
					blockDatta[2 + cnt++] = m.parameters[5];
					blockDatta[2 + cnt++] = m.parameters[6];
					blockDatta[2 + cnt++] = m.parameters[7];
					blockDatta[2 + cnt++] = m.parameters[8];
					blockDatta[2 + cnt++] = m.parameters[11];
					break;

				case 2023:
					blockDatta[2 + cnt++] = m.parameters[2];
					blockDatta[2 + cnt++] = m.parameters[3];
					blockDatta[2 + cnt++] = m.parameters[4];
					blockDatta[2 + cnt++] = m.parameters[5];
					blockDatta[2 + cnt++] = m.parameters[6];
					blockDatta[2 + cnt++] = m.parameters[7];
					break;

				case 2024:
					blockDatta[2 + cnt++] = m.parameters[1];
					blockDatta[2 + cnt++] = m.parameters[2];
					blockDatta[2 + cnt++] = m.parameters[3];
					break;

				case 2026:
					blockDatta[2 + cnt++] = m.parameters[2];
					blockDatta[2 + cnt++] = m.parameters[3];
					break;

				case 2029:
					blockDatta[2 + cnt++] = m.parameters[2];
					break;

				case 2030:
					blockDatta[2 + cnt++] = m.parameters[1];
					break;

				case 2031:
					blockDatta[2 + cnt++] = m.parameters[4];
					blockDatta[2 + cnt++] = m.parameters[5];
					blockDatta[2 + cnt++] = m.parameters[6];
					break;

				case 2032:
					blockDatta[2 + cnt++] = m.parameters[0];
					break;

				case 2033:
					blockDatta[2 + cnt++] = (int)m.angle;
					break;

				// cookie2ビーム
				case 2034:
					blockDatta[2 + cnt++] = m.parameters[0];
					blockDatta[2 + cnt++] = m.parameters[1];
					blockDatta[2 + cnt++] = m.parameters[3];
					blockDatta[2 + cnt++] = m.parameters[4];
					blockDatta[2 + cnt++] = m.parameters[5];
					blockDatta[2 + cnt++] = m.parameters[6];
					blockDatta[2 + cnt++] = m.parameters[7];
					blockDatta[2 + cnt++] = m.parameters[8];
					break;

				case 2036:
					blockDatta[2 + cnt++] = m.parameters[3];
					break;
				case 2037:
					blockDatta[2 + cnt++] = m.parameters[3];
					break;
				case 2038:
					blockDatta[2 + cnt++] = m.parameters[3];
					break;
				case 2040:
					blockDatta[2 + cnt++] = m.parameters[3];
					break;
				case 2043:
					blockDatta[2 + cnt++] = m.parameters[3];
					break;
				case 2039:
					break;
				case 2041:
					blockDatta[2 + cnt++] = m.parameters[0];
					blockDatta[2 + cnt++] = m.parameters[1];
					break;
				case 2042:
					blockDatta[2 + cnt++] = m.parameters[1];
					break;
				case 2044:
					blockDatta[2 + cnt++] = (int)m.angle;
					break;
				case 2045:
					blockDatta[2 + cnt++] = m.parameters[2];
					break;
				case 2046:
					blockDatta[2 + cnt++] = m.parameters[1];
					break;
				case 2047:
					blockDatta[2 + cnt++] = m.parameters[4];
					blockDatta[2 + cnt++] = m.parameters[5];
					blockDatta[2 + cnt++] = m.parameters[6];
					break;
				case 2048:
					blockDatta[2 + cnt++] = m.parameters[0];
					blockDatta[2 + cnt++] = m.parameters[1];
					break;
				case 2051:
					blockDatta[2 + cnt++] = m.parameters[0];
					break;
				case 2052:
					break;
				case 2053:
					break;
				case 2054:
					break;
				case 2049:
					blockDatta[2 + cnt++] = m.parameters[0];
					break;
				case 2050:
					blockDatta[2 + cnt++] = m.parameters[0];
					break;
				case 2055:
					break;
				case 2056:
					break;
				case 2057:
					blockDatta[2 + cnt++] = m.parameters[1];
					break;
				case 2058:
					break;
				case 2059:
					break;
				case 2060:
					break;
			}
		}
		// The final -1 ends the mecha records. The header is filled last: the floor-0 edge sum
		// first, then the start y.
		blockDatta[2 + cnt] = -1;
		blockDatta[0] = gxd;
		blockDatta[1] = (int)starty;

		// The array and its counted length are stored on the new BlockData object, along with the
		// main camera's position and orthographic size.
		saveData.GetComponent<PartsData>().saveBlockData(blockDatta,len);
		saveData.GetComponent<PartsData>().setCameraInfo(Camera.main.transform.position,Camera.main.orthographicSize);
		return blockDatta;
	}

	//***************************
	//  コピー
	//***************************
	public void copy()
	{
		/* 選択されているブロックをコピー */
		copyBlocks.Clear ();
		// Each copy replaces the earlier clipboard. AddRange stores the same Block and Mecha
		// references the GUI returns; it does not copy the objects.
		if (gui.getSelectBlocks ().Count > 0) {
			copyBlocks.AddRange (gui.getSelectBlocks ());
		}

		/* 選択されている機構をコピー */
		copyMecha.Clear ();
		if (gui.getSelectMecha ().Count > 0) {
			copyMecha.AddRange (gui.getSelectMecha ());
		}
	}

	//***************************
	//  ペースト
	//***************************
	public void paste()
	{
		/* カメラ */
		float cpos_x = Camera.main.transform.position.x;
		float cpos_y = Camera.main.transform.position.y;

		// The first non-null copied mecha's topLeft becomes the base point. That mecha lands on
		// the camera position, and the others keep their offsets from it. Example: copies at
		// (100,50) and (160,50) with the camera at (1000,0) paste at (1000,0) and (1060,0). With
		// no mecha copied, the base stays (0,0).
		float _left_base_posx = 0;
		float _left_base_posy = 0;
		foreach (Mecha _mecha in copyMecha) {
			if (_mecha == null) {
				continue;
			}

			_left_base_posx = _mecha.topLeft.x;
			_left_base_posy = _mecha.topLeft.y;
			break;
		}

		/* ブロックのペースト */
		foreach (Block _block in copyBlocks) {
			// The block name gives the floor from the single character at index 5. parts is parsed
			// from index 7 and then replaced by currentIndex[floor]. After insertBlock, the code
			// treats slot floorSize[floor]-1 as the new block and gives it the copied vertices.
			if (_block.name.IndexOf ("block") < 0 || currentIndex [gui.getSelectLayer()] < 0) {
				continue;
			}

			int floor = int.Parse (_block.name.Substring (5, 1));
			int parts = int.Parse (_block.name.Substring (7));
			parts = currentIndex [floor];
			insertBlock(floor,blk[floor,parts]);//コピーしたブロックを入れられるだけインサートしておく
			blk [floor, floorSize [floor] - 1].vertex = _block.vertex;

			/* 高さを強制変更 */
			Vector3[] add_vec;
			// add_vec is the same array as _block.vertex, not a copy. Setting vertices 1 and 2 to
			// y = -500 therefore also changes the copied block and the array just assigned to the
			// new block.
			add_vec = _block.vertex;
			add_vec [1].y = -500;
			add_vec [2].y = -500;
			// setVertexEx runs as a coroutine, so the vertex update may finish after paste
			// returns.
			StartCoroutine (map.setVertexEx (floor, floorSize [floor] - 1, add_vec));

			/* 編集中のブロックを変更 */
			currentIndex [floor] = floorSize[floor] - 1;
		}

		/* 機構のペースト */
		foreach (Mecha _mecha in copyMecha) {
			if (_mecha == null) {
				continue;
			}
			Debug.Log("--- 110 ---"+_mecha.name);
			if (_mecha.name.IndexOf ("mecha") < 0 || currentIndex [gui.getSelectLayer()] < 0) {
				continue;
			}

			// The mecha name gives the layer from the single character at index 9 and a parts
			// number from index 11 on. Pasted mecha are rebuilt through addMechaPaste, not
			// inserted like blocks.
			int layer = int.Parse (_mecha.name.Substring (9, 1));
			int parts = int.Parse (_mecha.name.Substring (11));
			int _id = _mecha.mechanicsId;
			float _topLeft_x = cpos_x + _mecha.topLeft.x - _left_base_posx;
			float _topLeft_y = cpos_y + _mecha.topLeft.y - _left_base_posy;
			// topRight is rebuilt from the original topLeft-to-topRight offset, so the pasted
			// mecha keeps its width and slope.
			float _topRight_x = _topLeft_x + _mecha.topRight.x - _mecha.topLeft.x;
			float _topRight_y = _topLeft_y + _mecha.topRight.y - _mecha.topLeft.y;
			float _angle = _mecha.angle;
			int[] _param = _mecha.parameters;

			// _param is the copied mecha's own parameters array, passed on as the same reference.
			addMechaPaste (layer, _id, _topLeft_x, _topLeft_y, _topRight_x, _topRight_y, _angle, _param);
		}
	}

}
