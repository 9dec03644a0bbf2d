/*
 * Finds the nearest standable surface directly beneath a point in the stage, and also holds a
 * short GetWall overload. GetDistance first interpolates heights along three course polylines
 * (course1 to course3), then scans the mechanics list, where each mechanicsId selects a surface
 * shape: a flat top, a slope, a dome arc, a swing seat, a rotating plank or a point path. It
 * returns the smallest vertical gap, y minus the surface height. It records which source won in
 * the shared fields useLayer and useMechaIndex, which callers read after the call. Some mechanics
 * are changed by the scan itself, so a call has side effects beyond its result.
 */
using UnityEngine;
using JsonFx.Json;



public partial class StageData : MonoBehaviour {



	// <<<<<<<<<<<<<<<>>>>>>>>>>>>>>>>
	// 		指定位置の面から距離を返す
	public float GetDistance( float x, float y , bool seltabexF) {

		// 返り値
		float minDistance = (float)(100000);
		// useLayer is cleared on every call and becomes 0, 1 or 2 for a course segment or 4 for a
		// mechanic only when a closer surface is found. useMechaIndex is not cleared, so it is
		// meaningful only when useLayer ends at 4. minDistance starts at 100000 so that any real
		// surface wins the first comparison.
		useLayer = -1;

		// 座標演算用
		float x1, y2;
		// addY carries the candidate surface height from step to step. Branches that find no
		// surface set it to -100000, and course2 and course3 reject any height not above -90000.
		float addY = (float)(-100000);






		//<!-- BOF Day5 -->
		
		if(course1.Count >=2) {

			// Scans segments from course1ptr onward, so earlier segments are not examined; a
			// segment counts when its x-span includes x. Example: points (100,200) and (300,260)
			// with x = 150 give addY = 200 + 60 * 50 / 200 = 215, so y = 240 yields 25. Course
			// surfaces must be at or below y, so a course distance is never negative.
			for(int i=course1ptr; i < course1.Count - 1; i++) {

				if( course1[i].x <= x ) {
					if(course1[i + 1].x >= x) {
						
						x1 = course1[i +1].x - course1[i].x;
						y2 = course1[i +1].y - course1[i].y;
						
						// A vertical segment has no single height at x, so both endpoint heights
						// are tested. The first is tested here, and the second by the shared test
						// below after addY is replaced.
						if(x1 == 0 ) {
							addY = course1[i].y;

							if(addY <= y && y - addY < minDistance) {
								useLayer = 0;
								minDistance = y - addY;
							}

							 addY = course1[i +1].y;
						} else {

							addY = course1[i].y + y2 * (x - course1[i].x) / x1;
						}
						
						
						// Strict < means that on a tie the earlier segment or layer keeps the
						// result, so course1 wins ties against course2, course3 and the mechanics.
						if(addY <= y && y - addY < minDistance) {
							useLayer = 0;
							minDistance = y - addY;
						}
					}
				}
			}
		}

			



		// Same interpolation as course1, but a hit reports useLayer 1.
		if(course2.Count>=2) {
		for(int i=course2ptr; i < course2.Count - 1; i++) {
				
			if( course2[i].x <= x) {
				if(course2[i + 1].x >= x) {
					
					x1 = course2[i +1].x - course2[i].x;
					y2 = course2[i +1].y - course2[i].y;
					
					if(x1 == 0 ) {
						addY = course2[i].y;
						
						if(addY <= y && y - addY < minDistance) {
							useLayer = 1;
							minDistance = y - addY;
						}
						
						addY = course2[i +1].y;
					} else {

						addY = course2[i].y + y2 * (x - course2[i].x) / x1;
					}

					
					// The -90000 floor drops the no-surface heights before they are compared.
					if(addY > (float)(-90000) && addY <= y && y - addY < minDistance) {
						useLayer = 1;
						minDistance = y - addY;
					}
				}
			}
		}
		}



				
		// Same again for course3, and a hit reports useLayer 2.
		if(course3.Count>=2) {
			for(int i=course3ptr; i < course3.Count - 1; i++) {


				if( course3[i].x <= x) {
						if(course3[i + 1].x >= x) {
					
						x1 = course3[i +1].x - course3[i].x;
						y2 = course3[i +1].y - course3[i].y;
					
						if(x1 == 0 ) {
						addY = course3[i].y;
						
						if(addY <= y && y - addY < minDistance) {
							useLayer = 2;
							minDistance = y - addY;
						}
						
						addY = course3[i +1].y;
					} else {
						
						addY = course3[i].y + y2 * (x - course3[i].x) / x1;
					}
					
					
					if(addY > (float)(-90000) && addY <= y && y - addY < minDistance) {
						useLayer = 2;
						minDistance = y - addY;
					}
				}
			}
		}
		}
		
		//<!-- EOF Day5 -->


		
		



		

		// ギミックは x, y から近いものを探す
		if(mechanics.Count > 0) {


			// Local copy of the beam count. It is decremented for each beam mechanic passed, and
			// once it reaches zero it allows the early stop at skipOkay mechanics at the end of
			// the loop.
			int _beamMechaCount = mMainGame.beamMechaCount;	// skipOkayの仕組みを子の場合は無視する

			// Scanning starts at mechaPtr. Entries whose id is below HANAMIZU_DEPTH, or that have
			// isSameAsUnder100, are treated as ground-like when x lies over them. All other cases,
			// including ground-like ids with x outside their span, go to the id blocks further
			// down, which test their own x ranges.
			for(int i=mechaPtr; i < mechanics.Count; i++) {
				
				Mechanics mecha = mechanics[i];
				bool groundLike = false;

				// X座標に一致するものだけを処理
				if(mecha.topLeft.x <= x && mecha.topRight.x >= x) {
					


					if( (mecha.mechanicsId < HANAMIZU_DEPTH) || (mecha.isSameAsUnder100) ) {




					// 地形判定を流用するギミック
					x1 = mecha.topRight.x - mecha.topLeft.x;
					// x1 and y2 hold the width and rise of the top edge, and several branches
					// below reuse x1 as the width.
					y2 = mecha.topRight.y - mecha.topLeft.y;
					
					if(mecha.mechanicsId == 1) {


						//子供控制室用 for loop 2017.0615
						addY = (float)(-10000);
						// The point path stores parameters[3] segments in paraf as triples
						// starting at index 4: segment j runs from (paraf[4+3j], paraf[5+3j]) to
						// (paraf[7+3j], paraf[8+3j]). The first segment whose span contains x sets
						// addY and ends the loop, and addY stays -10000 when none does.
						for (int j = 0; j < mecha.parameters[3]; j++) {
							if( x >= mecha.paraf[4 + j * 3] && x <= mecha.paraf[7 + j * 3] ) {
								
								// When the segment hit is number parameters[2] and parameters[1]
								// is 1, the height comes instead from the point after the last
								// segment, with y at paraf[8 + 3 * parameters[3]]. It applies only
								// within 50 units on either side of that point's x.
								if(j == mecha.parameters[2] && mecha.parameters[1]==1) {
									if( x >= mecha.paraf[7 + mecha.parameters[3] * 3] - 50 && x <= mecha.paraf[7 + mecha.parameters[3] * 3] + 50)
									addY = mecha.paraf[8 + mecha.parameters[3] * 3];
								} else {
									
									x1 = mecha.paraf[7 + j * 3] - mecha.paraf[4 + j * 3];
									y2 = mecha.paraf[8 + j * 3] - mecha.paraf[5 + j * 3];
							
							// Spans narrower than 1 unit use the start height instead of dividing
							// by a near-zero width.
							if(x1 < 1) {
								addY = mecha.paraf[5 + j * 3];
							} else {
										addY = mecha.paraf[5 + j * 3] + y2 * (x - mecha.paraf[4 + j * 3]) / x1;
									}
								}
								break;
							}
						}
					}
					else if(mecha.mechanicsId == 4) {
						addY = mecha.topLeft.y;
					}
					else if(mecha.mechanicsId == 5 || mecha.mechanicsId==35) {		// デモ演出用
						addY = mecha.topLeft.y;
					}
					else if(mecha.mechanicsId == 8 || mecha.mechanicsId == 60 || mecha.mechanicsId == 72 || mecha.mechanicsId == 1508 && mecha.parameters[0]==1 ) {
						// Dome: a half circle whose radius is half the width, centred on the
						// middle of the top edge. Example: a width of 200 gives radius 100, and x
						// at 50 right of topLeft gives lx = -50 and addY = top + sqrt(10000 -
						// 2500), about top + 86.6. The parameters[0] check applies only to id
						// 1508, because && binds tighter than ||.
						x1 *= 0.5f;
						float lx = x - mecha.topLeft.x - x1;
						
						addY = mecha.topLeft.y + Mathf.Sqrt((x1 * x1) - (lx * lx));
						
						
						// This test accepts the mechanic whenever y is at or above the base line,
						// so a point under the arc gives a negative distance. The shared test
						// further down then runs on the same addY.
						if(mecha.topLeft.y <= y && y - addY < minDistance) {
							useMechaIndex = i;
							useLayer = 4;
							minDistance = y - addY;
						}
					}
					else if(mecha.mechanicsId == 9 || mecha.mechanicsId == 37 || mecha.mechanicsId == 38 || mecha.mechanicsId == 39) {
						
						// These ids give no surface in this branch.
						addY = (float)(-100000);
					}
					else if(mecha.mechanicsId == 10) {
						
						
						// Solid only while parameters[0] and parameters[1] are both 0 and
						// MainGame.IsTempTank is false.
						if(mecha.parameters[0] == 0 && mecha.parameters[1] == 0 && !MainGame.IsTempTank) {
							addY = mecha.topLeft.y;
						}
					}
					else if(mecha.mechanicsId == 12 || mecha.mechanicsId == PRINCESS_PRECURE_MERMAID || mecha.mechanicsId == 30 || mecha.mechanicsId == 71) {
						
						// ベルトコンベア
						
						
						
						x1 = mecha.topRight.x - mecha.topLeft.x;
						y2 = mecha.topRight.y - mecha.topLeft.y;
						
						// Linear height along the sloped top, and id 71 then sits 100 units lower.
						addY = mecha.topLeft.y + y2 * (x - mecha.topLeft.x) / x1;
						
						if(mecha.mechanicsId == 71) {
							addY -= 100f;
						}

					}
					else if(mecha.mechanicsId == 13) {


						//　鈴
						float r = (x1*0.45f) ;
						// Bell: a circle of radius 0.45 × width, centred half a width below the
						// top centre. Outside its horizontal reach there is no surface. Example: a
						// width of 100 gives r = 45, so an x more than 45 from the centre yields
						// -100000.
						float r_x = x - mecha.topLeft.x - (x1*0.5f) ;
						if( r_x*r_x > r*r) {
							addY = (float)(-100000);
						} else {
							addY = mecha.topLeft.y + Mathf.Sqrt( r*r - r_x*r_x) - x1*0.5f;
							
						}
					}
					else if(mecha.mechanicsId == 14) {
						
						// 川の流れ方向（使うかも）
						continue;
						
					}
					else if(mecha.mechanicsId == 15 || mecha.mechanicsId == PRINCESS_PRECURE_FLORA) {
						
						// ブランコ
						
						float local_y = mecha.parameters[1] * Mathf.Sin(mecha.parameters[2] * 0.1f * Mathf.Deg2Rad);
						
						// Swing: parameters[2] is an angle in tenths of a degree and parameters[1]
						// is the amplitude. Only end zones of width parameters[0] can be stood on,
						// and the left one moves down by local_y as the right one moves up.
						// Example: 40 and 300 give 40 × sin 30° = 20.
						if( x <= mecha.topLeft.x + mecha.parameters[0]) {
							
							addY = (mecha.topLeft.y) - local_y;
							
						} else if( x >= mecha.topRight.x - mecha.parameters[0]) {
							
							addY = (mecha.topLeft.y) + local_y;
							
						} else {
							
							addY = (float)(-100000);
						}


					}
					else if(mecha.mechanicsId == 19) {
						
						// 結界
						if( mecha.parameters[0] <= mecha.parameters[1]) {
							// The barrier is solid only while parameters[0] ≤ parameters[1].
							// Otherwise continue skips it, together with the beam bookkeeping at
							// the end of the loop.
							addY = mecha.topLeft.y;
						} else {
								continue;
							}
					}
					else if(mecha.mechanicsId == 21 || mecha.mechanicsId == 22) {
						
						// カメラ範囲
						continue;
					}
					else if(mecha.mechanicsId == 50) {
						
						// 銀木犀月光
						addY = mecha.topLeft.y;
					}
					else if(mecha.mechanicsId == 32) {
						
						// コンクリ地面（55）は， Y が 370 でいいらしい
						addY = mecha.topLeft.y + 35;
					}
					else if(mecha.mechanicsId == 34 || mecha.mechanicsId == 36 || mecha.mechanicsId == 47) {

						// みちるゴーストの床
						addY = (float)(-100000);
					}
					else if(mecha.mechanicsId == 1500 || mecha.mechanicsId == 1501 || mecha.mechanicsId == 1502 || mecha.mechanicsId == 1503) {

						addY = mecha.topLeft.y;
					}
					else
					{
						// In tank mode id 6 is ignored entirely; otherwise it is solid 98 units
						// below its top. Every remaining id uses its top edge.
						if(MainGame.IsTankMode && mecha.mechanicsId == 6) {
							continue;
						}

						addY = mecha.topLeft.y;
						if(mecha.mechanicsId == 6) {
							// つみき
							addY -= 98.0f;
						}						
					}
					
					
					// Ground-like mechanics accept surfaces up to 25 units above y, so the
					// distance can drop to -25. Example: addY = 300 and y = 290 give -10, which
					// beats any course result.
					if(addY <= y + 25f && y - addY < minDistance) {
						useMechaIndex = i;
						useLayer = 4;
						minDistance = y - addY;
					}

					// Marks the entry as handled, so the id-specific blocks below are skipped for
					// it.
					groundLike = true;
						
					}


				

				}


				//<!-- BOF Day5 -->

				if (!groundLike) {


				/* ******************************** */
				/* (1)通り抜けて良いギミック(川, 滝) */
				/* ******************************** */

	

				if (mecha.mechanicsId == 2000) {
					if (mecha.topLeft.x <= x && mecha.topRight.x >= x) {

						// The surface sits parameters[7] units off the top edge.
						addY = mecha.topLeft.y + mecha.parameters [7];

						if (addY <= y + 25 && y - addY < minDistance) {
							useMechaIndex = i;
							useLayer = 4;
							minDistance = y - addY;
						}
					}
				}		if (mecha.mechanicsId == 2001) {
					if (mecha.topLeft.x <= x && mecha.topRight.x >= x) {
						
						x1 = mecha.topRight.x - mecha.topLeft.x;
						y2 = mecha.topRight.y - mecha.topLeft.y;
						
						addY = mecha.topLeft.y + y2 * (x - mecha.topLeft.x) / x1;
						
						if (addY <= y + 25 && y - addY < minDistance) {
							useMechaIndex = i;
							useLayer = 4;
							minDistance = y - addY;
						}
					}
				}		if (mecha.mechanicsId == 2002) {
					if (mecha.topLeft.x <= x && mecha.topRight.x >= x) {
						
						x1 = mecha.topRight.x - mecha.topLeft.x;
						y2 = mecha.topRight.y - mecha.topLeft.y;
						
						addY = mecha.topLeft.y + y2 * (x - mecha.topLeft.x) / x1;
						
						if (addY <= y + 25 && y - addY < minDistance) {
							useMechaIndex = i;
							useLayer = 4;
							minDistance = y - addY;
						}
					}
				}		if (mecha.mechanicsId == 2003 || mecha.mechanicsId == 2004) {
					// The same half-circle dome as id 8, used only when the square root's argument
					// is not negative.
					if (mecha.topLeft.x <= x && mecha.topRight.x >= x) {
						
						x1 = mecha.topRight.x - mecha.topLeft.x;
						x1 *= 0.5f;
						float lx = x - mecha.topLeft.x - x1;
						
						float y1 = (x1 * x1) - (lx * lx);
						if (y1 >= 0) {
							addY = mecha.topLeft.y + Mathf.Sqrt (y1);
							
							if(mecha.topLeft.y <= y && y - addY < minDistance) {
								useMechaIndex = i;
								useLayer = 4;
								minDistance = y - addY;
							}
						}
					}
				}		if (mecha.mechanicsId == 2006) {
					// Skipped when x equals its left edge or y equals its top exactly. It also
					// needs parameters[0] == 1, and its dome is raised 96 units.
					if (mecha.topLeft.x == x || mecha.topLeft.y == y) 
					{
					} 
					else if (mecha.parameters [0] == 1) 
					{
						if (mecha.topLeft.x <= x && mecha.topRight.x >= x) 
						{
							x1 = mecha.topRight.x - mecha.topLeft.x;
							x1 *= 0.5f;
							float lx = x - mecha.topLeft.x - x1;
							
							float y1 = (x1 * x1) - (lx * lx);
							if (y1 >= 0) {
								addY = mecha.topLeft.y + 96 + Mathf.Sqrt (y1);
								
								if (mecha.topLeft.y <= y && y - addY < minDistance) {
									useMechaIndex = i;
									useLayer = 4;
									minDistance = y - addY;
								}
							}
						}
					}
				}		if (mecha.mechanicsId == 2008) {
					if (mecha.topLeft.x <= x && mecha.topRight.x >= x) 
					{
						// Can be stood on only while parameters[5] is below 3.
						if (mecha.parameters [5] < 3) 
						{
							addY = mecha.topLeft.y;

							if (addY <= y + 25 && y - addY < minDistance) {
								useMechaIndex = i;
								useLayer = 4;
								minDistance = y - addY;
							}
						}
					}
				}





				/* **************************************** */
				/* (2)立ち判定付きと通り抜け可能ギミック併用 */
				/* **************************************** */


				if (mecha.mechanicsId == 2010) {					

					if (mecha.topLeft.x <= x && mecha.topRight.x >= x) 
					{

						x1 = mecha.topRight.x - mecha.topLeft.x;
						x1 *= 0.5f;
						float lx = x - mecha.topLeft.x - x1;
						
						float y1 = (x1 * x1) - (lx * lx);
						if (y1 >= 0) 
						{
							addY = mecha.topLeft.y + Mathf.Sqrt (y1);
							
							if (mecha.topLeft.y <= y && y - addY < minDistance) 
							{
								useMechaIndex = i;
								useLayer = 4;
								minDistance = y - addY;
							}
						}
					}
				}	if (mecha.mechanicsId == 2011) {

					// Active only while parameters[8] is positive. The right 50 units form a flat
					// step at top height, and the rest is a plank tilted by parameters[6], read as
					// tenths of a degree from 0 to 3600.
					if(mecha.parameters[8] > 0) {

						//Horizontal来てたらここで処理？
						addY = mecha.topLeft.y;
						if(mecha.topRight.x - 50 < x && x < mecha.topRight.x && addY <= y + 25 && y - addY < minDistance) {
							useMechaIndex = i;
							useLayer = 4;
							minDistance = y - addY;		
						}



						// x1 is the plank's horizontal extent after rotation and lx its unrotated
						// length. rx and rx2 bound the projected span and are swapped so that rx ≤
						// rx2 before the range test.
						x1 = Mathf.Cos(Mathf.Deg2Rad * (mecha.parameters[6] * 0.1f )) * (mecha.topRight.x - mecha.topLeft.x - 50);
						float lx = mecha.topRight.x - mecha.topLeft.x - 50;
						float lx2;	//大小比較用
						float rx = mecha.topRight.x + Mathf.Cos(Mathf.Deg2Rad * (mecha.parameters[6] / 100f )) * -25;
						float rx2 = mecha.topRight.x + Mathf.Cos(Mathf.Deg2Rad * (mecha.parameters[6] / 100f )) * -25 + x1;
						if(rx > rx2) {
							lx2 = rx;
							rx = rx2;
							rx2 = lx2;
						}

						if(rx <= x && x <= rx2) {

							// The quadrant of the angle picks which end of the span the height
							// grows from. From 0 to 90° and from 270 to 360° the sine term is
							// scaled by (rx - x)/(rx - rx2); from 90 to 270° it is scaled by one
							// minus that.
							if(mecha.parameters[6] >= 0 && mecha.parameters[6] < 900) {
								addY = mecha.topLeft.y + Mathf.Sin(Mathf.Deg2Rad * (mecha.parameters[6] * 0.1f)) * lx * ((rx - x) / (rx - rx2));
							} else if(mecha.parameters[6] >= 900 && mecha.parameters[6] < 1800) {
								addY = mecha.topLeft.y + Mathf.Sin(Mathf.Deg2Rad * (mecha.parameters[6] * 0.1f)) * lx * (1 - ((rx - x) / (rx - rx2)));
							} else if(mecha.parameters[6] >= 1800 && mecha.parameters[6] < 2700) {
								addY = mecha.topLeft.y + Mathf.Sin(Mathf.Deg2Rad * (mecha.parameters[6] * 0.1f)) * lx * (1 - ((rx - x) / (rx - rx2)));
							} else if(mecha.parameters[6] >= 2700 && mecha.parameters[6] < 3600) {
								addY = mecha.topLeft.y + Mathf.Sin(Mathf.Deg2Rad * (mecha.parameters[6] * 0.1f)) * lx * ((rx - x) / (rx - rx2));
							}
														
														
															
														
							if(addY <= y + 25 && y - addY < minDistance) {
								
								useMechaIndex = i;
								useLayer = 4;
								minDistance = y - addY;		
							}
						}
							
					}
				}	if (mecha.mechanicsId == 2012) {

					// A 320-wide plank lies parameters[5] - 180 units from topLeft along a shaft
					// whose angle swings around 270° by parameters[1]/10 degrees, with phase
					// parameters[3]/10 degrees. The two ends are offset half the width each way,
					// at right angles to the shaft.
					float height = mecha.parameters[5] - 180;
					float width = 320;
					float shaft = 270f + (mecha.parameters[1] * 0.1f * Mathf.Cos(Mathf.Deg2Rad * ((mecha.parameters[3] * 0.1f )) ) );
					

					float px1 = mecha.topLeft.x;
					px1 += Mathf.Cos(Mathf.Deg2Rad * shaft) * height;
					px1 -= Mathf.Cos(Mathf.Deg2Rad * (shaft + 90)) * (width * 0.5f);

					float px2 = mecha.topLeft.x;
					px2 += Mathf.Cos(Mathf.Deg2Rad * shaft) * height;
					px2 += Mathf.Cos(Mathf.Deg2Rad * (shaft + 90)) * (width * 0.5f);

					
					float py1 = mecha.topLeft.y;
					py1 += Mathf.Sin(Mathf.Deg2Rad * shaft) * height;
					py1 -= Mathf.Sin(Mathf.Deg2Rad * (shaft + 90)) * (width * 0.5f);

					float py2 = mecha.topLeft.y;
					py2 += Mathf.Sin(Mathf.Deg2Rad * shaft) * height;
					py2 += Mathf.Sin(Mathf.Deg2Rad * (shaft + 90)) * (width * 0.5f);


					// Height is linear between the two ends; both branches give the same line,
					// written from opposite ends.
					if(shaft >= 270){
						addY = (py1) + ((py2 - py1) * ((x - px1) / (px2 - px1)));
					} else if(shaft >= 180) {
						addY = py2 + ((py1 - py2) * (1f - ((x - px1) / (px2 - px1))));
					}

					if(px1<= x && x <= px2 && addY <= y + 25 && y - addY < minDistance) {
								
						useMechaIndex = i;
						useLayer = 4;
						minDistance = y - addY;		
					}


				}	if (mecha.mechanicsId == 2013) {						//跡地のスロープ(下行)


					// gamele records whether the first slope matched, so the second is tried only
					// when it did not.
					bool gamele = false;






					// Both slope ends are placed from topLeft by fixed offsets along paraf[2] + 90
					// and paraf[2] + 180 degrees, so the slope turns with the mechanic's angle.
					// This run is 255 units out and goes from 720 to 200 units back.
					float sx1 = mecha.topLeft.x + Mathf.Cos(Mathf.Deg2Rad * (mecha.paraf[2] + 90)) * 255 + Mathf.Cos(Mathf.Deg2Rad * (mecha.paraf[2] + 180)) * 720;
					float sy1 = mecha.topLeft.y + Mathf.Sin(Mathf.Deg2Rad * (mecha.paraf[2] + 90)) * 255 + Mathf.Sin(Mathf.Deg2Rad * (mecha.paraf[2] + 180)) * 720;


					float sx2 = mecha.topLeft.x + Mathf.Cos(Mathf.Deg2Rad * (mecha.paraf[2] + 90)) * 255 + Mathf.Cos(Mathf.Deg2Rad * (mecha.paraf[2] + 180)) * 200;
					float sy2 = mecha.topLeft.y + Mathf.Sin(Mathf.Deg2Rad * (mecha.paraf[2] + 90)) * 255 + Mathf.Sin(Mathf.Deg2Rad * (mecha.paraf[2] + 180)) * 200;


					x1 = sx2 - sx1;
					y2 = sy2 - sy1;


					float _x = x - sx1;
					float _radian = _x / x1;

					addY = sy1 + (y2 * _radian);



					if( sx1 < x && x < sx2 && addY <= y + 25 && y - addY < minDistance) {
						useMechaIndex = i;
						useLayer = 4;
								
						
						minDistance = y - addY;	
						
						gamele = true;
					}

					if (!gamele) {
						// Fallback slope 430 units out, running from 600 back to 100 forward.
						float ex = mecha.topLeft.x + Mathf.Cos(Mathf.Deg2Rad * (mecha.paraf[2] + 90)) * 430 + Mathf.Cos(Mathf.Deg2Rad * (mecha.paraf[2] + 180)) * 600;
						float ey = mecha.topLeft.y + Mathf.Sin(Mathf.Deg2Rad * (mecha.paraf[2] + 90)) * 430 + Mathf.Sin(Mathf.Deg2Rad * (mecha.paraf[2] + 180)) * 600;


						float ex2 = mecha.topLeft.x + Mathf.Cos(Mathf.Deg2Rad * (mecha.paraf[2] + 90)) * 430 + Mathf.Cos(Mathf.Deg2Rad * (mecha.paraf[2])) * 100;
						float ey2 = mecha.topLeft.y + Mathf.Sin(Mathf.Deg2Rad * (mecha.paraf[2] + 90)) * 430 + Mathf.Sin(Mathf.Deg2Rad * (mecha.paraf[2])) * 100;


						x1 = ex2 - ex;
						y2 = ey2 - ey;





						_x = x - ex;



						 _radian = _x / x1;
						addY = ey + (y2 * _radian);



						
						if (ex < x && x < ex2 && addY <= y + 25 && y - addY < minDistance) {
							useMechaIndex = i;
							useLayer = 4;
							
							
							minDistance = y - addY;	
							
							gamele = true;
						}
					}

				}	if (mecha.mechanicsId == 2014) {						//跡地のスロープ(上行)



					// Tests an upper slope 480 units out spanning 580 on either side, then a lower
					// one 90 units out spanning 720. gamele is still false at the first test, so
					// that test always runs.
					bool gamele = false;

					if (!gamele) {
						//あっちからはじまる
						float sx1 = mecha.topLeft.x + Mathf.Cos(Mathf.Deg2Rad * (mecha.paraf[1] + 90)) * 480 + Mathf.Cos(Mathf.Deg2Rad * (mecha.paraf[1] + 180)) * 580;
						float sy1 = mecha.topLeft.y + Mathf.Sin(Mathf.Deg2Rad * (mecha.paraf[1] + 90)) * 480 + Mathf.Sin(Mathf.Deg2Rad * (mecha.paraf[1] + 180)) * 580;
						
						
						float sx2 = mecha.topLeft.x + Mathf.Cos(Mathf.Deg2Rad * (mecha.paraf[1] + 90)) * 480 + Mathf.Cos(Mathf.Deg2Rad * (mecha.paraf[1])) * 580;
						float sy2 = mecha.topLeft.y + Mathf.Sin(Mathf.Deg2Rad * (mecha.paraf[1] + 90)) * 480 + Mathf.Sin(Mathf.Deg2Rad * (mecha.paraf[1])) * 580;
						
						
						x1 = sx2 - sx1;
						y2 = sy2 - sy1;
						
						
						float _x = x - sx1;
						float _radian = _x / x1;
						
						addY = sy1 + (y2 * _radian);
						
						if (sx1 < x && x < sx2 && addY <= y + 25 && y - addY < minDistance) {
							useMechaIndex = i;
							useLayer = 4;
							minDistance = y - addY;	
							
							gamele = true;
						}
					}



					if (!gamele) {
						float sx1 = mecha.topLeft.x + Mathf.Cos(Mathf.Deg2Rad * (mecha.paraf[1] + 90)) * 90 + Mathf.Cos(Mathf.Deg2Rad * (mecha.paraf[1] + 180)) * 720;
						float sy1 = mecha.topLeft.y + Mathf.Sin(Mathf.Deg2Rad * (mecha.paraf[1] + 90)) * 90 + Mathf.Sin(Mathf.Deg2Rad * (mecha.paraf[1] + 180)) * 720;
						
						
						float sx2 = mecha.topLeft.x + Mathf.Cos(Mathf.Deg2Rad * (mecha.paraf[1] + 90)) * 90 + Mathf.Cos(Mathf.Deg2Rad * (mecha.paraf[1])) * 720;
						float sy2 = mecha.topLeft.y + Mathf.Sin(Mathf.Deg2Rad * (mecha.paraf[1] + 90)) * 90 + Mathf.Sin(Mathf.Deg2Rad * (mecha.paraf[1])) * 720;
						
						
						x1 = sx2 - sx1;
						y2 = sy2 - sy1;
						
						
						float _x = x - sx1;
						float _radian = _x / x1;
						
						addY = sy1 + (y2 * _radian);
						
						
						
						if (sx1 < x && x < sx2 && addY <= y + 25 && y - addY < minDistance) {
							useMechaIndex = i;
							useLayer = 4;
							minDistance = y - addY;	
							
							gamele = true;
						}
					}



				}	if (mecha.mechanicsId == 2015) {						//駱駝に当たっちゃったよ

					// Uses the same paraf point path as id 1, followed by the +25 tolerance test.
					x1 = mecha.topRight.x - mecha.topLeft.x;

					y2 = mecha.topRight.y - mecha.topLeft.y;
					
					//子供控制室用 for loop 2017.0615
					addY = (float)(-10000);
					for (int j = 0; j < mecha.parameters[3]; j++) {
						if( x >= mecha.paraf[4 + j * 3] && x <= mecha.paraf[7 + j * 3] ) {
							
							if(j == mecha.parameters[2] && mecha.parameters[1]==1) {
								if( x >= mecha.paraf[7 + mecha.parameters[3] * 3] - 50 && x <= mecha.paraf[7 + mecha.parameters[3] * 3] + 50)
									addY = mecha.paraf[8 + mecha.parameters[3] * 3];
							} else {
								
								x1 = mecha.paraf[7 + j * 3] - mecha.paraf[4 + j * 3];
								y2 = mecha.paraf[8 + j * 3] - mecha.paraf[5 + j * 3];
								
								if(x1 < 1) {
									addY = mecha.paraf[5 + j * 3];
								} else {
									addY = mecha.paraf[5 + j * 3] + y2 * (x - mecha.paraf[4 + j * 3]) / x1;
								}
							}
							break;
						}
					}
					
				
					if(addY <= y + 25 && y - addY < minDistance) {
						useMechaIndex = i;
						useLayer = 4;
						minDistance = y - addY;		
					}



				}	if (mecha.mechanicsId == 2016) {						//砂漠のべっとこんべやー

					
					x1 = mecha.topRight.x - mecha.topLeft.x;
					
					y2 = mecha.topRight.y - mecha.topLeft.y;
					
					//子供控制室用 for loop 2017.0615
					addY = (float)(-10000);
					for (int j = 0; j < mecha.parameters[3]; j++) {
						if( x >= mecha.paraf[4 + j * 3] && x <= mecha.paraf[7 + j * 3] ) {
							
							if(j == mecha.parameters[2] && mecha.parameters[1]==1) {
								if( x >= mecha.paraf[7 + mecha.parameters[3] * 3] - 50 && x <= mecha.paraf[7 + mecha.parameters[3] * 3] + 50)
									addY = mecha.paraf[8 + mecha.parameters[3] * 3];
							} else {
								
								x1 = mecha.paraf[7 + j * 3] - mecha.paraf[4 + j * 3];
								y2 = mecha.paraf[8 + j * 3] - mecha.paraf[5 + j * 3];
								
								if(x1 < 1) {
									addY = mecha.paraf[5 + j * 3];
								} else {
									addY = mecha.paraf[5 + j * 3] + y2 * (x - mecha.paraf[4 + j * 3]) / x1;
								}
							}
							break;
						}
					}
					
					
					if(addY <= y + 25 && y - addY < minDistance) {
						useMechaIndex = i;
						useLayer = 4;
						minDistance = y - addY;		
					}
				
				
				
				}	if (mecha.mechanicsId == 2021) {


					x1 = mecha.topRight.x - mecha.topLeft.x;
					x1 *= 0.5f;
					float lx = x - mecha.topLeft.x - x1;
					
					float y1 = (x1 * x1) - (lx * lx);
					if (y1 >= 0) {
						addY = mecha.topLeft.y + Mathf.Sqrt (y1);
						
						if(mecha.topLeft.y <= y && y - addY < minDistance) {
							useMechaIndex = i;
							useLayer = 4;
							minDistance = y - addY;
						}
					}


				}	if (mecha.mechanicsId == 2026) {

					
					if (mecha.topLeft.x <= x && mecha.topRight.x >= x) 
					{
						
						x1 = mecha.topRight.x - mecha.topLeft.x;
						x1 *= 0.5f;
						float lx = x - mecha.topLeft.x - x1;
						
						float y1 = (x1 * x1) - (lx * lx);
						if (y1 >= 0) 
						{
							addY = mecha.topLeft.y + Mathf.Sqrt (y1);
							
							if (mecha.topLeft.y <= y && y - addY < minDistance) 
							{
								useMechaIndex = i;
								useLayer = 4;
								minDistance = y - addY;
							}
						}
					}
				}	if (mecha.mechanicsId == 2029) {	//おちば（おおきいやつ）//おちば（おっきいやつ）

					if (mecha.topLeft.x <= x && mecha.topRight.x >= x) {

						addY = mecha.topLeft.y;

						if (addY <= y + 25 && y - addY < minDistance) {
							
							useMechaIndex = i;
							useLayer = 4;
							minDistance = y - addY;		
						}
					}
				}	if (mecha.mechanicsId == 2030) {

					if (mecha.topLeft.x <= x && mecha.topRight.x >= x) {
						
						addY = mecha.topLeft.y;
						
						if (addY <= y + 25 && y - addY < minDistance) {
							useMechaIndex = i;
							useLayer = 4;
							minDistance = y - addY;		
						}
					}
				}	if (mecha.mechanicsId == 2031) {	//おおきいハスの葉もどき
					
					if (mecha.topLeft.x <= x && mecha.topRight.x >= x) {
						
						addY = mecha.topLeft.y;
						
						if (addY <= y + 25 && y - addY < minDistance) {
							useMechaIndex = i;
							useLayer = 4;
							minDistance = y - addY;		
						}
					}

				}	if (mecha.mechanicsId == 2033) {
					if (mecha.topLeft.x <= x && mecha.topRight.x >= x) {
						
						addY = mecha.topLeft.y;
						addY -= 98.0f;
					}
				}	if (mecha.mechanicsId == 2034) {

					if (mecha.topLeft.x <= x && mecha.topRight.x >= x) {
						
						addY = mecha.topLeft.y;
						
						if (addY <= y + 25 && y - addY < minDistance) {
							useMechaIndex = i;
							useLayer = 4;
							minDistance = y - addY;		
						}
					}
				}	if (mecha.mechanicsId == 2041) {

					
					x1 = mecha.topRight.x - mecha.topLeft.x;
					x1 *= 0.5f;
					float lx = x - mecha.topLeft.x - x1;
					
					float y1 = (x1 * x1) - (lx * lx);
					if (y1 >= 0) {
						addY = mecha.topLeft.y + Mathf.Sqrt (y1);
						
						if(mecha.topLeft.y <= y && y - addY < minDistance) {
							useMechaIndex = i;
							useLayer = 4;
							minDistance = y - addY;
						}
					}

				}	if (mecha.mechanicsId == 2044) {
					if (mecha.topLeft.x <= x && mecha.topRight.x >= x) {
						
						addY = mecha.topLeft.y;
						addY -= 98.0f;
					}
				}	if (mecha.mechanicsId == 2045) {
					//gounyuu
					if (mecha.topLeft.x <= x && mecha.topRight.x >= x) {
						
						addY = mecha.topLeft.y;
						
						if (addY <= y + 25 && y - addY < minDistance) {
							useMechaIndex = i;
							useLayer = 4;
							minDistance = y - addY;		
						}
					}
				}	if (mecha.mechanicsId == 2046) {

					if (mecha.topLeft.x <= x && mecha.topRight.x >= x) {
						
						addY = mecha.topLeft.y;
						
						if (addY <= y + 25 && y - addY < minDistance) {
							useMechaIndex = i;
							useLayer = 4;
							minDistance = y - addY;		
						}
					}

				}	if (mecha.mechanicsId == 2047) {
					if (mecha.topLeft.x <= x && mecha.topRight.x >= x) {
						
						addY = mecha.topLeft.y;
						
						if (addY <= y + 25 && y - addY < minDistance) {
							useMechaIndex = i;
							useLayer = 4;
							minDistance = y - addY;		
						}
					}
				}	if (mecha.mechanicsId == 2048) {

					x1 = mecha.topRight.x - mecha.topLeft.x;
					x1 *= 0.5f;
					float lx = x - mecha.topLeft.x - x1;
					
					float y1 = (x1 * x1) - (lx * lx);
					if (y1 >= 0) {
						addY = mecha.topLeft.y + Mathf.Sqrt (y1);
						
						if(mecha.topLeft.y <= y && y - addY < minDistance) {
							useMechaIndex = i;
							useLayer = 4;
							minDistance = y - addY;
						}
					}

				}	if (mecha.mechanicsId == 2056) {

					// Can be stood on only while the player's timer from GetMySeltabex is running.
					// When the point is within 25 units of the top (addY - 25 ≤ y ≤ addY + 25) and
					// parameters[0] is 0, the mechanic switches to state 1 and parameters[1] is
					// reset.
					if (mMainGame.GetMySeltabex ().GetPrincessPrecureCureFloraTimer ()>0f && mecha.topLeft.x <= x && mecha.topRight.x >= x) {
						if (mecha.topLeft.x <= x && mecha.topRight.x >= x) {
						addY = mecha.topLeft.y;
						
						if (addY <= y + 25 && y - addY < minDistance) {
							useMechaIndex = i;
							useLayer = 4;
							minDistance = y - addY;		
							if (addY <= y + 25 && addY + 50 >= y + 25 && mecha.parameters[0]==0) {
								mecha.parameters [0] = 1;
								mecha.parameters [1] = 0;
							}
						}
						}
					}
				}	if (mecha.mechanicsId == 2057) {

					// Needs seltabexF and the other timer. A point from 25 below to 5 above the
					// top sets parameters[0] to 2 and parameters[2] to 255, and leaving that band
					// turns state 2 back to 1.
					if (seltabexF && mMainGame.GetMySeltabex().GetPrincessPrecureCureMermaidTimer ()>0f && mecha.topLeft.x <= x && mecha.topRight.x >= x) {

						if (mecha.topRight.x >= x) 
						{
							addY = mecha.topLeft.y;

							if (addY <= y + 25 && y - addY < minDistance) 
							{
								useMechaIndex = i;
								useLayer = 4;
								minDistance = y - addY;		
							}

							if (addY <= y + 25 && addY >= y - 5) 
							{
								mecha.parameters [0] = 2;
								mecha.parameters [2] = 255;
							} 
							else 
							{
								if (mecha.parameters [0] == 2) 
								{
									mecha.parameters [0] = 1;
								} 
							}
						}
						else
						{
							mecha.parameters [0] = 0;
						}
					}
				}

				}

				//<!-- EOF Day5 -->






				if(mecha.isBeam) {
					// Beam entries are counted down. Once all have been passed, a skipOkay
					// mechanic whose left edge is more than 110 units right of x ends the scan,
					// and entries after it are not examined.
					_beamMechaCount--;
				}
				if(_beamMechaCount <=0 && mecha.skipOkay && mecha.topLeft.x > x+ 110f) {
					break;
				}
			}


			// ブランコの場合は isLand が有効に働くように，y 位置を下げる
			if(useLayer==4 && mechanics[useMechaIndex].mechanicsId == 13) {
				// useLayer 4 guarantees useMechaIndex was set on this call. Each call that picks
				// an id-13 mechanic lowers it by one more unit, so the change accumulates.
				mechanics[useMechaIndex].topLeft.y -= 1;
				mechanics[useMechaIndex].topRight.y -= 1;
			}

		}



		if( minDistance < 10000 && x > 0f) {

			// A bump offset from dekoBoko is applied, one entry per 140 units of x, cycling
			// through 16 entries. Example: x = 700 gives 5, and x = 2300 gives 16 % 16 = 0, so
			// dekoBoko[0] × 0.25 is subtracted.
			int _ptr = (int)((float)(x / 140f))%16;
			if(_ptr < 0) {
				_ptr = 0;
			}
			minDistance -= (dekoBoko[_ptr] * 0.25f);
		}
		

		// Stays 100000 when nothing was found, and results of 10000 or more get no bump offset.
		return minDistance;

	}

	
	/// <summary>
	/// Calls the full GetWall and discards its bounce flag; isdrillNot defaults to false.
	/// </summary>
	public float GetWall ( float startX, float endX, float y , float oldY, bool isdrillNot = false) {
		bool bounceF;
		return GetWall(startX,endX,y,oldY,isdrillNot,out bounceF);	
	}



}
