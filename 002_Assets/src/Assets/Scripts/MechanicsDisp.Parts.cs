/*
 * Updates the visual child objects of the mechanism held in thisMecha, chosen by its mechanicsId,
 * by moving, rotating, scaling, recoloring and swapping the sprite frames of the entries in
 * mechaParts, and in some cases by playing a sound or spawning an effect prefab. Geometry comes
 * from the mechanism's topLeft and topRight corners, its angle, and the integer parameters and
 * float paraf arrays. Several branches also write back into parameters: they advance counters, and
 * they turn zero flags into 1 so one-shot actions happen once across repeated calls. A first
 * switch snaps part 0 for constrained mechanisms, and the main switch then does the per-type work.
 * mPosX and mPosY are read only by cases 175, 2035 and 2057, as a target point.
 */
using UnityEngine;

public partial class MechanicsDisp : MonoBehaviour {

	// ****************************************************
	// MECHA_PARTS
	// ****************************************************
	public void ResetParts( float mPosX, float mPosY ) {

		// Every branch below dereferences thisMecha and indexes mechaParts, so nothing is done
		// when no mechanism is bound.
		if( thisMecha == null ) {
			return;
		}

		float tPosX, tPosY;
		// Base depth; most parts go at tZ or tZ + 0.1 so sibling parts layer consistently, and
		// case 2000 pushes its parts 1000 further.
		float tZ = 0.95f;
		// Horizontal span of the top edge, used by cases 17, 36, 2008 and 2023; several other
		// cases recompute it with the same formula.
		float tWidth = thisMecha.topRight.x - thisMecha.topLeft.x;
		// Part count shared by cases 2011, 2012, 2015, 2016, 2056 and 2057.
		int num;

		// Constrained mechanisms get part 0 snapped to the top edge before the main switch. IDs 7,
		// 30 and 80 have no main case, so this is their only positioning. Cases 100/101 later read
		// part 0's position to place their effect, so this snap decides where that effect appears.
		if( thisMecha.isConstrained ) {
			// Starting from the part's current position keeps its z; only x and y are overwritten.
			Vector3 tVec = mechaParts[0].transform.position;
			switch( thisMecha.mechanicsId ) {
				case 7		:
					// For a top edge from (100, 200) to (300, 200), part 0 goes to (200, 200) and
					// part 1 to (200, 300).
					tVec.x = ( thisMecha.topLeft.x + thisMecha.topRight.x ) * 0.5f;
					tVec.y = thisMecha.topLeft.y;
					mechaParts[0].transform.position = tVec;
					// Part 1's own position is re-read so its depth is kept rather than inheriting
					// part 0's.
					tVec = mechaParts[1].transform.position;
					tVec.x = ( thisMecha.topLeft.x + thisMecha.topRight.x ) * 0.5f;
					tVec.y = thisMecha.topLeft.y + 100.0f;
					mechaParts[1].transform.position = tVec;
					break;
				case 30		:
				case 80		:
					tVec.x = thisMecha.topLeft.x;
					tVec.y = thisMecha.topLeft.y;
					mechaParts[0].transform.position = tVec;
					break;
				case 101	:
				case 175	:
					// The snap happens only while parameters[1] is 0; once it changes, later code
					// in the main switch decides the position.
					if( thisMecha.parameters[1] == 0 ) {
						tVec.x = ( thisMecha.topLeft.x + thisMecha.topRight.x ) * 0.5f;
						tVec.y = thisMecha.topLeft.y;
						mechaParts[0].transform.position = tVec;
					}

					break;
				case 1600	:
					tVec.x = ( thisMecha.topLeft.x + thisMecha.topRight.x ) * 0.5f;
					tVec.y = thisMecha.topLeft.y;
					mechaParts[0].transform.position = tVec;
					break;
			}
		}
				
		// Main per-type update; IDs without a case fall through with nothing changed.
		switch( thisMecha.mechanicsId ) {

			case 0		:
			case 1512	:
			case 70 	:

				// parameters[1] works as a 1-based frame counter into TRAMPOLINE_ANIME_TABLE, and
				// 0 means idle.
				if( thisMecha.parameters[1] > 0 ) {

					// ID 70 drives part 1 with effects keyed to specific frames: frame 1 shows it
					// at depth 0, scale 1 and full opacity; frame 4 enlarges it to 1.5; frame 7
					// puts it 8 units left of and below part 0 at alpha 0.3; frame 10 hides it.
					if( thisMecha.mechanicsId == 70 ) {
						if( thisMecha.parameters[1] == 1 ) {
							Vector3 shadowPos = mechaParts[1].transform.position;
							shadowPos.z = 0;
							mechaParts[1].transform.position = shadowPos;
							mechaParts[1].transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
							// FadeColor is a shared field reused by many cases; only its alpha is
							// set here, so its RGB stays as last assigned.
							FadeColor.a = 1.0f;
							mechaParts[1].GetComponent<PartsSet>().SetColor( FadeColor );
							mechaParts[1].active = true;
						
						}else if( thisMecha.parameters[1] == 4 ) {
							mechaParts[1].transform.localScale = new Vector3( 1.5f, 1.5f, 1.5f );

						}else if( thisMecha.parameters[1] == 7 ) {
							Vector3 shadowPos = mechaParts[0].transform.position;
							shadowPos.x -= 8.0f;
							shadowPos.y -= 8.0f;
							mechaParts[1].transform.position = shadowPos;
							FadeColor.a = 0.3f;
							mechaParts[1].GetComponent<PartsSet>().SetColor( FadeColor );

						}else if( thisMecha.parameters[1] == 10 ) {
							mechaParts[1].active = false;
						}
					}


					// The table index is the counter minus 1 because counting starts at 1, and the
					// table value plus 0.5 becomes the Y scale.
					mechaParts[0].transform.localScale	= new Vector3( 1.0f, TRAMPOLINE_ANIME_TABLE[thisMecha.parameters[1] -1] + 0.5f, 1.0f );
					thisMecha.parameters[1]++;
					// With a 5-entry table, counters 1 to 4 show entries 0 to 3, and the call that
					// raises the counter to 5 resets it to 0 and restores unit scale.
					if( thisMecha.parameters[1] >= TRAMPOLINE_ANIME_TABLE.Length ) {
						thisMecha.parameters[1] = 0;
						mechaParts[0].transform.localScale	= new Vector3( 1.0f, 1.0f, 1.0f );
					}
				}

				// The part sits centered on the top edge, 100 units below it.
				tPosX = ( thisMecha.topLeft.x + thisMecha.topRight.x ) * 0.5f;
				tPosY = thisMecha.topLeft.y - 100.0f;


				mechaParts[0].transform.position = new Vector3( tPosX, tPosY, tZ + 0.1f );

				// For 1512, visibility follows parameters[1] >= 0; the animation resets the
				// counter to 0, so only a negative value set outside this method hides it.
				if( thisMecha.mechanicsId == 1512 )
					mechaParts[0].SetActive( thisMecha.parameters[1] >= 0 );

				break;

			// Slide parts: parameters[3] is the part count, and paraf holds 3 floats per point
			// from index 4 on (x, y, angle). Part i goes to the midpoint of point i and point i +
			// 1; for i = 0 that is the midpoint of (paraf[4], paraf[5]) and (paraf[7], paraf[8]).
			case 1 :
			{
				int tSlideCount = thisMecha.parameters[3];
				for( int i = 0 ; i < tSlideCount ; i++ ) {

					tPosX = ( thisMecha.paraf[4+i*3] + thisMecha.paraf[7+i*3] ) * 0.5f;
					tPosY = ( thisMecha.paraf[5+i*3] + thisMecha.paraf[8+i*3] ) * 0.5f;

					// When parameters[1] is 1, the part whose index is in parameters[2] moves to
					// the extra point stored after the list, and the others take their own stored
					// angle. With 2 parts, that extra point is paraf[13], paraf[14] and its angle
					// is paraf[15].
					if( thisMecha.parameters[1] == 1 ) {
						if( i == thisMecha.parameters[2] ) {
							tPosX = thisMecha.paraf[7+tSlideCount*3];
							tPosY = thisMecha.paraf[8+tSlideCount*3];
							
							mechaParts[i].transform.eulerAngles = new Vector3( 0.0f, 0.0f, thisMecha.paraf[9+tSlideCount*3] );
							
						} else {
							mechaParts[i].transform.eulerAngles = new Vector3( 0.0f, 0.0f, thisMecha.paraf[6+i*3] );
						}
					}



					mechaParts[i].transform.position = new Vector3( tPosX, tPosY, tZ + 0.1f );
				}
			}
				break;

			// A single part is centered on the top edge.
			case 2		:
			case 3	 	:
			case 1502	:
			case 1503	:
				tPosX = ( thisMecha.topLeft.x + thisMecha.topRight.x ) * 0.5f;
				tPosY = thisMecha.topLeft.y;

				mechaParts[0].transform.position = new Vector3( tPosX, tPosY, tZ + 0.1f );
				break;

			// Three parts are laid along the top edge: the left cap at the left end, the next one
			// 8 units in, and the last one 8 units before the right end. For x from 100 to 300,
			// the x values are 100, 108 and 292.
			case 4 	:
			case 5	:
			case 1500 :
			case 1501 :
				tPosX = thisMecha.topLeft.x;
				tPosY = thisMecha.topLeft.y;
				for( int i = 0 ; i < 3 ; i++ ) {

					mechaParts[i].transform.position = new Vector3( tPosX, tPosY, tZ + 0.1f );

					if( i == 1 ) {
						tPosX += thisMecha.topRight.x - thisMecha.topLeft.x - 16.0f;

					} else {
						tPosX += 8.0f;
					}
				}
				
				// Under MainGame.IsDX3, a per-ID flag goes from 0 to 1 once. The flag's slot
				// differs by ID (0, 7, 0, 9), and only the first matching branch runs.
				if( MainGame.IsDX3 ) {
					if( thisMecha.mechanicsId == 4 && thisMecha.parameters[0] == 0 ) {
						thisMecha.parameters[0] = 1;
					} else if( thisMecha.mechanicsId == 5 && thisMecha.parameters[7] == 0 ) {
						thisMecha.parameters[7] = 1;
					} else if( thisMecha.mechanicsId == 1500 && thisMecha.parameters[0] == 0 ) {
						thisMecha.parameters[0] = 1;
					} else if( thisMecha.mechanicsId == 1501 && thisMecha.parameters[9] == 0 ) {
						thisMecha.parameters[9] = 1;
					}
				}
				break;

			case 6 :

				// The frame is picked by range of parameters[0]: below 3 gives 37, 6 to 35 gives
				// 39, and 3 to 5 or 36 and up give 38. For example, 4 gives 38.
				int tPatParam = thisMecha.parameters[0];
				if( tPatParam < 3 ) {
					mechaParts[0].GetComponent<PartsSet>().SetParts( 0, 37 );
				} else if( tPatParam >= 6 && tPatParam < 36 ) {
					mechaParts[0].GetComponent<PartsSet>().SetParts( 0, 39 );
				} else {
					mechaParts[0].GetComponent<PartsSet>().SetParts( 0, 38 );
				}
				break;

			// The part is centered on the top edge and turned by the mechanism's angle.
			case 8 			:
			case 1508 	 	:
			case 72			:
				tPosX = ( thisMecha.topLeft.x + thisMecha.topRight.x ) * 0.5f;
				tPosY = thisMecha.topLeft.y;
		
				mechaParts[0].transform.position = new Vector3( tPosX, tPosY, tZ );
				mechaParts[0].transform.eulerAngles = new Vector3( 0.0f, 0.0f, thisMecha.angle );

				// 1508 plays its sound when parameters[0] reaches 1, guarded by its own flag in
				// parameters[12]. The other two IDs play theirs on the first call and use
				// parameters[0] as the guard.
				if( thisMecha.mechanicsId == 1508 ) {
					if( thisMecha.parameters[0] == 1 && thisMecha.parameters[12] == 0 ) {
						AudioManager.SeOut( SeDataIndex.SE_ROCK_FALL );
						thisMecha.parameters[12] = 1;
					}
				} else {
					if( thisMecha.parameters[0] == 0 ) {
						AudioManager.SeOut( SeDataIndex.SE_RUMBLE );
						thisMecha.parameters[0] = 1;					
					}
				}

				// The 1508 part is visible only while parameters[0] is exactly 1.
				if( thisMecha.mechanicsId == 1508 ) {
					mechaParts[0].SetActive( thisMecha.parameters[0] == 1 );
				}
				break;

			// Half of parameters[3] offsets the part below the top edge at first. parameters[0] is
			// raised from 0 to 1 on the first call, and a value of 2 or more switches to the
			// centered, rotated form placed half of parameters[3] above the edge.
			case 60:
				tPosX = ( thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
				tPosY = thisMecha.topLeft.y - thisMecha.parameters[3] / 2.0f;
				
				
				if( thisMecha.parameters[0] == 0 ) thisMecha.parameters[0] = 1;		
				
				if( thisMecha.parameters[0] >= 2 ) {
					tPosY = thisMecha.topLeft.y + thisMecha.parameters[3] / 2.0f;
					mechaParts[0].GetComponent<PartsSet>().SetAnchor( SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER );
					mechaParts[0].transform.eulerAngles = new Vector3( 0.0f, 0.0f, thisMecha.angle );
				} else {
					// Before that switch, the frame follows the angle in 45-degree bands of a half
					// turn. 0-44 gives frame 4, 45-89 gives 5, 90-134 gives 6, and 135-179 is
					// folded back to 5; for example, 150 gives SetParts(6, 5). C# % keeps the
					// sign, so -50 gives band -1 and frame 3.
					int tAngle	= (int)thisMecha.angle % 180;
					int tId = tAngle / 45;
					if( tId == 3 ) tId = 1;
					mechaParts[0].GetComponent<PartsSet>().SetParts( 6, 4 + tId );
				}
 
				mechaParts[0].transform.position = new Vector3( tPosX, tPosY, tZ );
				break;

			case 9	:
				tPosX = ( thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
				tPosY = thisMecha.topLeft.y;
				
				
				mechaParts[0].transform.position = new Vector3( tPosX, tPosY, tZ );
				// Nine frames from 73 cycle, each shown for 2 counts of parameters[4]; for
				// example, 20 gives (10 % 9) = 1, so frame 74.
				mechaParts[0].GetComponent<PartsSet>().SetParts( 0, 73 + (thisMecha.parameters[4] / 2) % 9);
					
				// The sound plays once, and parameters[0] doubles as its guard flag.
				if( thisMecha.parameters[0] == 0 ) {
					AudioManager.SeOut( SeDataIndex.SE_BIRD );				
					thisMecha.parameters[0] = 1;		
				}
				break;
				
			case 10 :
				// parameters[0] steps through 5 frames from 85, each held 5 counts; 12 gives frame
				// 87. From 25 on, both top corners go to y -100000 and the part is hidden; cases
				// 108, 175, 2005 and 2035 use the same move.
				if( thisMecha.parameters[0] > 0 ) {
					if( thisMecha.parameters[0] / 5 < 5 ) {
						mechaParts[0].GetComponent<PartsSet>().SetParts( 0, 85 + thisMecha.parameters[0] / 5 );
					} else {
						thisMecha.topLeft.y = thisMecha.topRight.y = -100000.0f;
						mechaParts[0].active = false;
					}
				}
				break;

			case 11 	 	:
				// The part follows the top edge, 50 below its center, only while parameters[6] is
				// 0.
				if( thisMecha.parameters[6] == 0 ) {
					tPosX = ( thisMecha.topLeft.x + thisMecha.topRight.x ) * 0.5f;
					tPosY = thisMecha.topLeft.y - 50.0f;
					mechaParts[0].transform.position = new Vector3( tPosX, tPosY, tZ + 0.1f );
				}
				break;

			case 12 	:
				// Both wall meshes are rebuilt while parameters[6] is 0 or 1. State 1 is rebuilt
				// once and then advanced to 2, after which this case leaves them alone.
				if( thisMecha.parameters[6] == 0 || thisMecha.parameters[6] == 1 ) {
					// The bottom y of the first wall is the top-left y minus 3024, truncated; a
					// top at 4000 gives 976.
					int sp_mod = (int)(thisMecha.topLeft.y - 2000 - 1024);
					// Integer division rounds parameters[0] down to a multiple of 1024, so 2500
					// becomes 2048, and the x values are made relative to that offset.
					int subscreen = thisMecha.parameters[0] / 1024 * 1024;
					
					float tx1	= thisMecha.topLeft.x - subscreen;
					float tx2	= thisMecha.topRight.x - subscreen;
										
					float ty1	= thisMecha.topLeft.y;
					float ty2	= thisMecha.topRight.y;
					
					WallScript wall	= mechaParts[0].GetComponent<WallScript>();
					// Vertices run 0 top-left, 1 bottom-left, 2 bottom-right, 3 top-right; both
					// bottom corners share sp_mod, while the top follows the possibly sloped edge.
					wall.vertices[0].x = wall.vertices[1].x = tx1;
					wall.vertices[2].x = wall.vertices[3].x = tx2;
					
					wall.vertices[1].y  = wall.vertices[2].y = sp_mod;
					wall.vertices[0].y = ty1;
					wall.vertices[3].y = ty2;
					
					wall.SetUp();
					
					// The second wall is built in part 1's local frame. x runs from 0 to the
					// width, and y is measured from part 1's own y, giving a strip 120 units deep
					// under the top edge.
					wall = mechaParts[1].GetComponent<WallScript>();
					float ansy = mechaParts[1].transform.position.y;
					
					wall.vertices[0].x = wall.vertices[1].x = 0.0f ;
					wall.vertices[2].x = wall.vertices[3].x = tx2 - tx1;

					wall.vertices[0].y = ty1 - ansy;
					wall.vertices[1].y = ty1 - 120.0f - ansy;
					wall.vertices[2].y = ty2 - 120.0f - ansy;
					wall.vertices[3].y = ty2 - ansy;					
														
					wall.SetUp();
					
					if( thisMecha.parameters[6] == 1 )
						thisMecha.parameters[6] = 2;
				}
				break;

			case 13 		:
			case 14			:
				tPosX = ( thisMecha.topLeft.x + thisMecha.topRight.x ) * 0.5f;
				// The part is placed below the top center by half the width, so it sits centered
				// in a square that hangs from the edge.
				tPosY = thisMecha.topLeft.y - ( thisMecha.topRight.x - thisMecha.topLeft.x ) / 2.0f;

				mechaParts[0].transform.position = new Vector3( tPosX, tPosY, tZ + 0.1f );

				float tRand3	= Random.Range( 0, 10 ) * 1.0f / ( thisMecha.topRight.x - thisMecha.topLeft.x ) + 0.95f;
				
				// parameters[4] fades the part: above 10 it is hidden, and 2 to 10 give alpha (11
				// - value) / 10, so 5 gives 0.6. Values of 1 or less leave the color unchanged.
				if( thisMecha.parameters[4] > 10 ) {
					mechaParts[0].active = false;
				} else if( thisMecha.parameters[4] > 1 ) {
					FadeColor.a = ( 11 - thisMecha.parameters[4] ) * 0.1f;
					mechaParts[0].GetComponent<PartsSet>().SetColor( FadeColor );
				}
				
				break;

			case 15	 	:
			case 16		:
			{
				
				// parameters[2] is an angle in tenths of a degree and parameters[1] an amplitude,
				// so tTemp swings between plus and minus parameters[1].
				float tTemp = thisMecha.parameters[1] * Mathf.Sin( thisMecha.parameters[2] * 0.1f * Mathf.Deg2Rad );
				tPosY = thisMecha.topLeft.y - tTemp;
				tPosX = thisMecha.topLeft.x;
				// Six parts form two groups of three: the left group is tTemp below the top-left y
				// and the right group tTemp above it. With a left x of 0, a right x of 512 and
				// parameters[0] = 128, the x values are 0, 32, 96 and then 384, 416, 480.
				for( int i = 0 ; i < 6 ; i++ ) {
					mechaParts[i].transform.position = new Vector3( tPosX, tPosY, tZ + 0.1f );
		
					if( i == 1 || i == 4 ) {
						tPosX += thisMecha.parameters[0] - 64.0f;

					} else if( i == 2 ) {
						// After the third part, the pen jumps to the right group, which starts
						// parameters[0] before the right end.
						tPosY = thisMecha.topLeft.y + tTemp;
						tPosX = thisMecha.topRight.x - thisMecha.parameters[0];

					}else {
						tPosX += 32.0f;
					}
				}

				// Part 6 links the groups. Its angle comes from the 2 * tTemp vertical gap over
				// the horizontal gap, width minus parameters[0], and the length below is truncated
				// to int for SetParts.
				float tRadRotate = Mathf.Atan2( tTemp * 2.0f, ( thisMecha.topRight.x - thisMecha.topLeft.x - thisMecha.parameters[0] ) );
				float dist = Mathf.Sqrt( tTemp * tTemp + ( thisMecha.topRight.x - thisMecha.topLeft.x - thisMecha.parameters[0] ) * ( thisMecha.topRight.x - thisMecha.topLeft.x - thisMecha.parameters[0] ) );

				mechaParts[6].GetComponent<PartsSet>().SetParts( 0, 82, 0, 10, (int)dist);
				mechaParts[6].transform.eulerAngles = new Vector3( 0.0f, 0.0f, tRadRotate * Mathf.Rad2Deg );

				break;
			}
						
			case 17 		:
				
				// The texture scroll runs only while parameters[2] is 1.
				if( thisMecha.parameters[2] == 1 ) {
					
					float myheight = thisMecha.topRight.y - thisMecha.topLeft.y;

					// m is the number of segments along the slope: (length - 80) / 384 rounded up,
					// so a length of 1000 gives 3.
					int m = (int)(Mathf.Sqrt( tWidth * tWidth + myheight * myheight ));

					m = ( m + 383 - 80 ) / 384;

					// parameters[3] is a scroll offset kept in 0-127 by & 127, which also wraps
					// negatives: 0 - 1 gives 127. A non-negative speed subtracts half of it.
					if( thisMecha.parameters[0] >= 0 ) {
						thisMecha.parameters[3]	= ( thisMecha.parameters[3] - thisMecha.parameters[0] / 2 ) & 127;
					} else {
						// A negative speed adds half of (speed + 12), but at least 1 downward. For
						// example, -20 gives -4, while -5 gives 7 / 2 = 3, which is replaced so
						// the offset moves by -1.
						int teee = thisMecha.parameters[0] + 12;
						if( ( teee / 2 ) >= 0 ) teee = -2;
						thisMecha.parameters[3] = ( thisMecha.parameters[3] + (teee / 2) ) & 127;
					}
					
					for( int j = 0 ; j < m ; j ++ ) {
						mechaParts[j].GetComponent<PartsSet>().SetPartsLeft( 0, BRIDGE_SIZE3, thisMecha.parameters[3] );
					}
				}

				break;
			
			case 19 : {
				// The effect is spawned when parameters[0] reaches parameters[1]. The null check
				// on part 1 keeps the sound and prefab to one spawn, placed parameters[2] below
				// the top center.
				if (thisMecha.parameters[0] == thisMecha.parameters[1]) {
					
					if (mechaParts[1] == null) {
						AudioManager.SeOut(SeDataIndex.SE_FRAGILE_BLOCK);
						
						tPosX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
						tPosY = thisMecha.topLeft.y - thisMecha.parameters[2];
						
						mechaParts[1] = Instantiate(prefabEffect[0] , new Vector3(tPosX,tPosY,tZ), Quaternion.identity) as GameObject;
					}
					
				} else if (thisMecha.parameters[0] > thisMecha.parameters[1]) {

					// Past that point each extra count removes 0.2 alpha: 1 over gives 0.8, and 5
					// over gives 0, which hides the part.
					FadeColor.a = 1.0f - (thisMecha.parameters[0] - thisMecha.parameters[1]) * 0.2f;
					
					if (FadeColor.a > 0) {
						mechaParts[0].GetComponent<PartsSet>().SetColor(FadeColor);
					} else {
						mechaParts[0].active = false;
					}
				}
				
				break;
			}

			case 20 : {
				
				// parameters[0] is a state: 1 and 3 show frame 34 and move to 2 and 4. States 2
				// and 4 count parameters[9] up to 10, then show 35 or 33 and settle in 5. Other
				// states do nothing here.
				if (thisMecha.parameters[0] == 1) {
					mechaParts[0].GetComponent<PartsSet>().SetParts(0, 34);

					thisMecha.parameters[0] = 2;
					
				} else if (thisMecha.parameters[0] == 2) {
					// parameters[9] is not reset here, so if it already holds 10 or more, the
					// switch happens on this call.
					thisMecha.parameters[9]++;
					if (thisMecha.parameters[9] >= 10) {
						mechaParts[0].GetComponent<PartsSet>().SetParts(0, 35);
						
						thisMecha.parameters[0] = 5;
					}
				} else if (thisMecha.parameters[0] == 3) {
					
					mechaParts[0].GetComponent<PartsSet>().SetParts(0, 34);

					thisMecha.parameters[0] = 4;
					
				} else if (thisMecha.parameters[0] == 4) {
					thisMecha.parameters[9]++;
					
					if (thisMecha.parameters[9] >= 10) {
						mechaParts[0].GetComponent<PartsSet>().SetParts(0, 33);
						
						thisMecha.parameters[0] = 5;
					}
				}

				break;
			}
			
			
			case 32 :
			case 132 :
			{
				
				bool tFlagAlert2	= false;
				
				// Each platform set has 4 frames from 111; parameters[9] picks the set, so set 2
				// starts at 119.
				int id2 = 111+4*thisMecha.parameters[9];
				

				
				// Up to four platforms, three parts each (left cap, stretched center, right cap)
				// at indices 3j to 3j + 2. parameters[4 + j] enables platform j, and paraf[3j],
				// paraf[3j + 1] and paraf[3j + 2] hold its x, y and width.
				for( int j = 0 ; j < 4 ; j++ ) {
					if( thisMecha.parameters[4+j] != 0 ) {
						tPosX	= thisMecha.paraf[j*3+0];
						tPosY	= thisMecha.paraf[j*3+1];
						
						// Left
						mechaParts[j*3+0].transform.position  = new Vector3( tPosX, tPosY, tZ );
						mechaParts[j*3+0].GetComponent<PartsSet>().SetParts( 0, id2+0, 0, 18, 18 );
						mechaParts[j*3+0].active = true;

						int tWidth2 = (int)thisMecha.paraf[j*3+2];
						// The center is drawn only when there is room past the two 18-wide caps. A
						// width of 100 gives the center at x + 18, 64 wide, and the right cap at x
						// + 82.
						if( tWidth2 > 36 ) {
							// Center
							mechaParts[j*3+1].transform.position  = new Vector3( tPosX+18.0f, tPosY, tZ );
							mechaParts[j*3+1].GetComponent<PartsSet>().SetParts( 0, id2+0, 18, 20, tWidth2-36 );
							mechaParts[j*3+1].active = true;

						} else {
							mechaParts[j*3+1].active = false;
						}

						// Any enabled platform narrower than parameters[2] raises the alert, which
						// later forces the signal on.
						if( tWidth2 < thisMecha.parameters[2] ) {
							tFlagAlert2	= true;
						}
						
						// Right
						mechaParts[j*3+2].transform.position  = new Vector3( tPosX+tWidth2-18.0f, tPosY, tZ );
						mechaParts[j*3+2].GetComponent<PartsSet>().SetParts( 0, id2+0, 38, 18, 18 );
						mechaParts[j*3+2].active = true;
						
					} else {
						mechaParts[j*3+0].active = false;
						mechaParts[j*3+1].active = false;
						mechaParts[j*3+2].active = false;
					}

				}

				// Signal frames sit just below the platform set: id2 itself (now one less) and the
				// frames under it.
				id2--;

				// Signal
				
				int tStatus = thisMecha.parameters[0] - thisMecha.parameters[3];
				// tStatus is parameters[0] - parameters[3]. Below 24 the signal blinks between id2
				// and id2 - 1 every 6 counts. From 24 to 59 it cycles id2, id2 - 1, id2 - 2; for
				// example, 30 gives (5 - 4) % 3 = 1. From 60 on it is hidden unless the alert
				// applies.
				if( tStatus < 24 ) {
					mechaParts[12].GetComponent<PartsSet>().SetParts( 0, id2 -((tStatus/6)%2) );
					mechaParts[12].active = true;
				} else if( tStatus < 60 ) {
					mechaParts[12].GetComponent<PartsSet>().SetParts( 0, id2 -((tStatus/6-4)%3) );
					mechaParts[12].active = true;
				} else {
					mechaParts[12].active = false;
				}

				// The alert overrides the timed signal and shows frame id2.
				if( tFlagAlert2 ) {
					mechaParts[12].GetComponent<PartsSet>().SetParts( 0, id2 );
					mechaParts[12].active = true;
				}
				
				break;
			}
			
			case 34 :
				tPosX = ( thisMecha.topLeft.x + thisMecha.topRight.x ) * 0.5f;
				tPosY = thisMecha.topLeft.y;
				mechaParts[0].transform.position = new Vector3( tPosX, tPosY, tZ );
				break;

			case 35 :
				tPosX = ( thisMecha.topLeft.x + thisMecha.topRight.x ) * 0.5f;
				tPosY = thisMecha.topLeft.y;
				// Only part 3 follows the top edge here.
				mechaParts[3].transform.position = new Vector3( tPosX, tPosY, tZ );
				break;

			case 36 :

				// Column count is (whole hundreds of width) * 2 - 1, with columns 50 apart from
				// left + 50; a width of 300 gives 5 columns.
				int size = (int)( tWidth / 100 ) * 2 - 1;

				tPosX = thisMecha.topLeft.x + 50;
				tPosY = thisMecha.topLeft.y;
				
				for( int i = 0 ; i < size ; i++ ) {
					// Odd columns get 0.1 extra depth. The frame cycles 4 values every 6 counts of
					// parameters[9], and i * 7 staggers the columns.
					mechaParts[i].transform.position = new Vector3( tPosX + i * 50, tPosY, tZ + (i&1)*0.1f );
					mechaParts[i].GetComponent<PartsSet>().SetParts( 0, 101 + ( ( ( thisMecha.parameters[9] + i * 7 ) / 6 ) & 3 ), 0, 64, 128, 616, 1232 );
					
					// Each column carries five more parts below it, at index (j + 1) * size + i,
					// starting 1224 below and spaced 264 apart. mechaParts therefore needs 6 *
					// size entries, 30 for 5 columns.
					for( int j = 0 ; j < 5 ; j++ ) {
						mechaParts[(j+1)*size+i].transform.position = new Vector3( tPosX + i * 50, tPosY - 1224.0f - 264 * j, tZ );
						mechaParts[(j+1)*size+i].GetComponent<PartsSet>().SetParts( 0, 101 + ( ( thisMecha.parameters[9] / 6 + i ) & 3 ), 0, 64, 128, 136, 272 );
					}
				}
				
				if( thisMecha.parameters[0] == 0 ) {
					thisMecha.parameters[0] = 1;
				}		
				break;
			
			case 37 :
			case 38 :
			case 39 :
		
				tPosX = ( thisMecha.topLeft.x + thisMecha.topRight.x ) * 0.5f;
				tPosY = thisMecha.topLeft.y;
			
				// n runs 0, 1, 2, 3, 2, 1 as parameters[4] advances in steps of 6, a
				// back-and-forth frame sequence; for example, 30 gives 5, folded to 1.
				int n = thisMecha.parameters[4] / 6;
				n %= 6;
				if( n >= 4 ) {
					n = 6 - n;
				}
				
				mechaParts[0].transform.position = new Vector3( tPosX, tPosY, tZ );
				// 37 and 38 share frames from 94, with 38 also turned by paraf[0], while 39 uses
				// frames from 90.
				if( thisMecha.mechanicsId == 37 ){
					mechaParts[0].GetComponent<PartsSet>().SetParts( 0,  94 + n );				
				} else if( thisMecha.mechanicsId == 38 ) {
					mechaParts[0].GetComponent<PartsSet>().SetParts( 0,  94 + n );
					mechaParts[0].transform.eulerAngles = new Vector3( 0.0f, 0.0f, thisMecha.paraf[0] );

				} else {
					mechaParts[0].GetComponent<PartsSet>().SetParts( 0,  90 + n );
				}

				
				if( thisMecha.parameters[0] == 0 ) {
					thisMecha.parameters[0] = 1;
				}

				break;

			case 175 : 
			
				tPosX = ( thisMecha.topLeft.x + thisMecha.topRight.x ) * 0.5f;
				tPosY = thisMecha.topLeft.y;
					
				// The part is reset to the top center on every call, so the pull toward the target
				// below starts from there each time rather than building up.
				mechaParts[0].transform.position = new Vector3( tPosX, tPosY, tZ );
				mechaParts[0].transform.eulerAngles = new Vector3( 0.0f, 0.0f, thisMecha.angle );
					
				if( thisMecha.parameters[0] == 0 ) {
					thisMecha.parameters[0] = 1;
				}
				
				// Visibility is set before the pull, so after parameters[13] becomes -1 the part
				// is hidden on the following call.
				mechaParts[0].active = thisMecha.parameters[13] >= 0 ? true : false;

				if( thisMecha.parameters[13] > 0 ) {
					tPosX = mechaParts[0].transform.position.x;
					tPosY = mechaParts[0].transform.position.y;
					
					// The blend ratio is parameters[13] squared / 100; 3 gives 0.09, moving the
					// part 9% of the way to 80 above (mPosX, mPosY).
					float tRat = thisMecha.parameters[13]*thisMecha.parameters[13] * 0.01f;

					tPosX += ( mPosX - tPosX ) * tRat;
					tPosY += ( mPosY + 80.0f - tPosY ) * tRat;

					// parameters[1] counts the steps. On reaching 10 the part lands on the target,
					// the mechanism is moved to y -100000, and parameters[13] becomes -1.
					thisMecha.parameters[1]++;
					if( thisMecha.parameters[1] >= 10 ) {
						tPosX = mPosX;
						tPosY = mPosY + 80.0f;
						thisMecha.topLeft.y = thisMecha.topRight.y = -100000.0f;
						thisMecha.parameters[13] = -1;
					}
						
					mechaParts[0].transform.position = new Vector3( tPosX, tPosY, tZ + 0.1f );

				}
				break;
			
			case 100 :
			case 101 :{
				
				mechaParts[0].active = thisMecha.parameters[1] >= 0 ? true : false;

				// A positive parameters[1] triggers the effect once. It is set to -1, the previous
				// part 1 is destroyed at once so two effects don't overlap, and a new
				// prefabEffect[2] instance at part 0's position removes itself after 1 second.
				if (thisMecha.parameters[1] > 0) {
					thisMecha.parameters[1] = -1;
					DestroyImmediate(mechaParts[1]);

					tPosX = mechaParts[0].transform.position.x;
					tPosY = mechaParts[0].transform.position.y;

					mechaParts[1] = Instantiate(prefabEffect[2] , new Vector3(tPosX, tPosY, tZ), Quaternion.identity) as GameObject;
					Destroy(mechaParts[1], 1.0f);
				}

				mechaParts[0].active = thisMecha.parameters[1] >= 0 ? true : false;
				// The frame advances every 2 counts of parameters[0], from 43.
				mechaParts[0].GetComponent<PartsSet>().SetParts(0, 43 + thisMecha.parameters[0] / 2);
				
				if (!mechaParts[0].active && thisMecha.parameters[1] >= 0) {
					mechaParts[1].active = true;
				}

				break;
			}
			
			case 102:
			case 103:
			case 104:
			case 105:
			case 106:
			case 107:
			case 111:
			case 112:
			case 113:
			case 114:
			case 115:
			case 116:
				
				// Same trigger as cases 100/101, using prefabEffect[4] with a 0.8-second lifetime.
				if( thisMecha.parameters[1] > 0 ) {
					thisMecha.parameters[1] = -1;

					DestroyImmediate(mechaParts[1]);

					tPosX = mechaParts[0].transform.position.x;
					tPosY = mechaParts[0].transform.position.y;
				
					mechaParts[1] = Instantiate(prefabEffect[4] , new Vector3(tPosX, tPosY, tZ), Quaternion.identity) as GameObject;
					Destroy(mechaParts[1], 0.8f);
				}
				
				// This test reads part 0's active state from before the line below updates it.
				if( !mechaParts[0].active && thisMecha.parameters[1] >= 0 ) {
					mechaParts[1].active = true;
				}
				
				mechaParts[0].active = thisMecha.parameters[1] >= 0 ? true : false;
				// ITEM_IMAGE_ID is indexed by mechanicsId itself, so it must have entries up to
				// 116. The frame advances every 4 counts of parameters[0].
				mechaParts[0].GetComponent<PartsSet>().SetParts( 30, ITEM_IMAGE_ID[thisMecha.mechanicsId] + thisMecha.parameters[0] / 4, 0, 80, 160, 80, 160 );
				break;

			case 108	:
				// A positive parameters[0] moves the mechanism to y -100000 and hides it.
				if( thisMecha.parameters[0] > 0 ) {
					thisMecha.topLeft.y = thisMecha.topRight.y = -100000.0f;
					mechaParts[0].active = false;
				}
				
				thisMecha.parameters[2]++;
				
				// The pulse has a period of 24 counts and a range of 0.9 to 1.1; a count of 6
				// gives 1.1.
				float tZoom1	= Mathf.Sin( thisMecha.parameters[2] * Mathf.PI / 12.0f ) * 0.1f + 1.0f;
				mechaParts[0].transform.localScale = new Vector3( tZoom1, tZoom1, 1.0f );
				break;
				
			case 160	:
			case 161	:
			case 162	:
			case 163	:
			case 170	:
			case 171	:
				// A positive parameters[1] collapses to -1, hiding the part; only positive values
				// are changed, so it stays hidden.
				if( thisMecha.parameters[1] > 0 )
					thisMecha.parameters[1] = -1;
								
				mechaParts[0].active = thisMecha.parameters[1] >= 0 ? true : false;				
				break;

			case 400	:
			case 401	:
				// Five frames from 66, each held 6 counts of parameters[1]; the part shows only
				// while parameters[3] is 0.
				mechaParts[0].GetComponent<PartsSet>().SetParts( 0, 66 + ( thisMecha.parameters[1] / 6 ) % 5, 0, 320, 1280, 80, 320);
				mechaParts[0].active = thisMecha.parameters[3] == 0;
				break;

			case 1002	:
				WallScript tWall	= mechaParts[0].GetComponent<WallScript>();
				// Each call advances parameters[1] by 1, which scrolls every v coordinate below by
				// 1/512.
				thisMecha.parameters[1]++;
				
				// With parameters[0] = 100 and parameters[1] = 12, uvs[1] and uvs[2] get 112 /
				// 512, about 0.219; the top corners use the corner y values shifted by the same
				// count.
				int ansv = thisMecha.parameters[0] + thisMecha.parameters[1];
				
				int ytop	= (int)thisMecha.topLeft.y + thisMecha.parameters[1];
				int ymd = (int)thisMecha.topRight.y + thisMecha.parameters[1];
				
				tWall.uvs[1].y = ansv / 512.0f;
				tWall.uvs[2].y = ansv / 512.0f;
				tWall.uvs[0].y = ytop / 512.0f;
				tWall.uvs[3].y = ymd / 512.0f;
				
				tWall.SetUp();
				
				break;

			case 1600	:
				// Below 50, parameters[4] plus parameters[5] indexes set 29 under MainGame.IsDX2
				// or set 3 otherwise. From 50 on, it indexes set 4 after subtracting 50, so 55 and
				// 2 give SetParts(4, 7).
				if( thisMecha.parameters[4] < 50 ) {
					int tKind = MainGame.IsDX2 ? 29 : 3;
					mechaParts[0].GetComponent<PartsSet>().SetParts( tKind, thisMecha.parameters[4] + thisMecha.parameters[5] );
				} else {
					mechaParts[0].GetComponent<PartsSet>().SetParts( 4, thisMecha.parameters[4] - 50 + thisMecha.parameters[5] );
				}
				break;

			case 1520	:
			case 1521	:
				break;

			case 1509	:
				// The part is visible only while parameters[0] is exactly 1.
				mechaParts[0].SetActive( thisMecha.parameters[0] == 1 );
				break;

			case 2000	:
				tPosX = ( thisMecha.topLeft.x + thisMecha.topRight.x ) * 0.5f;
				tPosY = thisMecha.topLeft.y;

				// Part 2 sits on the top center, part 1 68 above it, and part 0 at parameters[7] -
				// 88 above it; 200 gives 112. All three are 1000 deeper than the base.
				mechaParts[0].transform.position = new Vector3( tPosX, tPosY + 68.0f + ( thisMecha.parameters[7] - 68 - 88 ), tZ + 1000.0f );
				mechaParts[1].transform.position = new Vector3( tPosX, tPosY + 68.0f, tZ + 1000.0f );
				mechaParts[2].transform.position = new Vector3( tPosX, tPosY, tZ + 1000.0f );

				if( thisMecha.parameters[9] == 0 ) {
					thisMecha.parameters[9] = 1;
				}
				break;

			case 2001	:
				mechaParts[0].transform.position = new Vector3( thisMecha.topLeft.x, thisMecha.topLeft.y, 0.0f );
				break;

			case 2002	:
				// A value of 1 in parameters[12] requests one step, and clearing it means one step
				// per request.
				if( thisMecha.parameters[12] == 1 ) {
					thisMecha.parameters[12] = 0;

					// The step is parameters[8] and parameters[9] divided by parameters[7] and by
					// 10; 100 over 5 gives 2 units. parameters[7] is a divisor, so 0 would give an
					// infinite or NaN step.
					float tMoveX = (float)thisMecha.parameters[8] / (float)thisMecha.parameters[7] / 10.0f;
					float tMoveY = (float)thisMecha.parameters[9] / (float)thisMecha.parameters[7] / 10.0f;

					// Translate moves in the part's own local axes by default, so a rotated part
					// moves along its rotation.
					mechaParts[0].transform.Translate( new Vector3( tMoveX, tMoveY, 0.0f ) );
				}

				if( thisMecha.parameters[13] == 0 ) {
					thisMecha.parameters[13] = 1;
				}
				break;

			// Same flow as case 60, except the frame is chosen by half-turn band of the angle:
			// 0-89 gives 163 and 90-179 gives 164.
			case 2003:
				tPosX = ( thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
				tPosY = thisMecha.topLeft.y - thisMecha.parameters[3] / 2.0f;
				
				
				if( thisMecha.parameters[0] == 0 ) thisMecha.parameters[0] = 1;		
				
				if( thisMecha.parameters[0] >= 2 ) {
					tPosY = thisMecha.topLeft.y + thisMecha.parameters[3] / 2.0f;
					mechaParts[0].GetComponent<PartsSet>().SetAnchor( SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER );
					mechaParts[0].transform.eulerAngles = new Vector3( 0.0f, 0.0f, thisMecha.angle );
				} else {
					int tAngle	= (int)thisMecha.angle % 180;
					int tId = tAngle / 90;
					if( tId == 0 ) {
						mechaParts[0].GetComponent<PartsSet>().SetParts( 0, 163 );
					} else {
						mechaParts[0].GetComponent<PartsSet>().SetParts( 0, 164 );
					}
				}
 
				mechaParts[0].transform.position = new Vector3( tPosX, tPosY, tZ );

				if( thisMecha.parameters[8] == 0 ) {
					thisMecha.parameters[8]	= 1;
				}
				break;

			// Same flow as case 2003, with frames 170 and 171.
			case 2004:
				tPosX = ( thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
				tPosY = thisMecha.topLeft.y - thisMecha.parameters[3] / 2.0f;
				
				
				if( thisMecha.parameters[0] == 0 ) thisMecha.parameters[0] = 1;		
				
				if( thisMecha.parameters[0] >= 2 ) {
					tPosY = thisMecha.topLeft.y + thisMecha.parameters[3] / 2.0f;
					mechaParts[0].GetComponent<PartsSet>().SetAnchor( SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER );
					mechaParts[0].transform.eulerAngles = new Vector3( 0.0f, 0.0f, thisMecha.angle );
				} else {
					int tAngle	= (int)thisMecha.angle % 180;
					int tId = tAngle / 90;
					if( tId == 0 ) {
						mechaParts[0].GetComponent<PartsSet>().SetParts( 0, 170 );
					} else {
						mechaParts[0].GetComponent<PartsSet>().SetParts( 0, 171 );
					}
				}
 
				mechaParts[0].transform.position = new Vector3( tPosX, tPosY, tZ );

				if( thisMecha.parameters[8] == 0 ) {
					thisMecha.parameters[8]	= 1;
				}
				break;
				

			case 2005:
			case 63000:{
					// A positive parameters[4] moves the mechanism to y -100000 and hides it,
					// while parameters[6] counts calls.
					if (thisMecha.parameters[4] > 0) {
						thisMecha.topLeft.y = thisMecha.topRight.y = -100000.0f;

						mechaParts[0].active = false;
					}

					thisMecha.parameters[6]++;

					tPosX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
					tPosY = thisMecha.topLeft.y;

					tWidth = thisMecha.topRight.x - thisMecha.topLeft.x;

					mechaParts[0].transform.position = new Vector3(tPosX, tPosY, tZ);
					mechaParts[0].transform.eulerAngles = new Vector3(0.0f, 0.0f, thisMecha.angle);

					if (thisMecha.parameters[0] == 0) {
						thisMecha.parameters[0] = 1;
					}
				}
				break;

			case 2006: {
					tPosX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
					tPosY = thisMecha.topLeft.y;

					// parameters[13] offsets the frame from 153. The bottom-center anchor makes
					// the sprite's base rest on the top edge's midpoint.
					mechaParts[0].GetComponent<PartsSet>().SetParts(0, 153 + thisMecha.parameters[13]);
					mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER);
					mechaParts[0].transform.position = new Vector3(tPosX, tPosY, tZ);

					if (thisMecha.parameters[14] == 0) {
						thisMecha.parameters[14] = 1;
					}
				}
				break;



			case 2007: {
					tPosX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
					tPosY = thisMecha.topLeft.y;

					// parameters[5] picks a cell in a two-column grid: x offset (value % 2) * 200
					// and y offset (value / 2) * 80, so 3 gives (200, 80). parameters[2] gives the
					// rotation in degrees.
					mechaParts[0].GetComponent<PartsSet>().SetParts(0, 148, (thisMecha.parameters[5] % 2) * 200, 200, 200,
						(thisMecha.parameters[5] / 2) * 80, 80, 80);
					mechaParts[0].transform.position = new Vector3(tPosX, tPosY, tZ);
					mechaParts[0].transform.rotation = Quaternion.Euler(0.0f, 0.0f, (float)thisMecha.parameters[2]);

					if (thisMecha.parameters[8] == 0) {
						AudioManager.SeOut(SeDataIndex.SE_MECHA_FIRE_ARROW);
						thisMecha.parameters[8] = 1;
					}
				}
				break;


			case 2008: {
					tPosX = thisMecha.topLeft.x;
					tPosY = thisMecha.topLeft.y;

					if (thisMecha.parameters[10] == 0) {
						thisMecha.parameters[10] = 1;
					}

					// parameters[12] is the alpha in hundredths; 50 gives 0.5 for every part drawn
					// below.
					FadeColor.a = thisMecha.parameters[12] / 100.0f;

					// The width decides how many parts are used and where they go along the top
					// edge. At most 145 gives two parts at 0% and 70%, and at most 225 gives two
					// at 0% and 60%.
					if (tWidth <= 145.0f) {		// 55 x 55, 39 x 20

						mechaParts[0].transform.position = new Vector3(thisMecha.topLeft.x, thisMecha.topLeft.y, tZ + 0.1f);
						mechaParts[1].transform.position = new Vector3(thisMecha.topLeft.x + (thisMecha.topRight.x - thisMecha.topLeft.x) * 0.7f,
															thisMecha.topLeft.y, tZ + 0.1f);

						mechaParts[0].GetComponent<PartsSet>().SetColor(FadeColor);
						mechaParts[1].GetComponent<PartsSet>().SetColor(FadeColor);

					} else if (tWidth <= 225.0f) {	// 70 x 70, 39 x 20

						mechaParts[0].transform.position = new Vector3(thisMecha.topLeft.x, thisMecha.topLeft.y, tZ + 0.1f);
						mechaParts[1].transform.position = new Vector3(thisMecha.topLeft.x + (thisMecha.topRight.x - thisMecha.topLeft.x) * 0.6f,
																thisMecha.topLeft.y, tZ + 0.1f);
						
						mechaParts[0].GetComponent<PartsSet>().SetColor(FadeColor);
						mechaParts[1].GetComponent<PartsSet>().SetColor(FadeColor);

					} else if (tWidth <= 320.0f) { // 100 x 55

						mechaParts[0].transform.position = new Vector3(thisMecha.topLeft.x, thisMecha.topLeft.y, tZ + 0.1f);
						mechaParts[0].GetComponent<PartsSet>().SetColor(FadeColor);
						
					} else if (tWidth < 401.0f) {

						mechaParts[0].transform.position = new Vector3(thisMecha.topLeft.x, thisMecha.topLeft.y, tZ + 0.1f);
						mechaParts[1].transform.position = new Vector3(thisMecha.topLeft.x + (thisMecha.topRight.x - thisMecha.topLeft.x) * 0.3f,
															thisMecha.topLeft.y, tZ + 0.1f);
						mechaParts[2].transform.position = new Vector3(thisMecha.topLeft.x + (thisMecha.topRight.x - thisMecha.topLeft.x) * 0.5f,
															thisMecha.topLeft.y, tZ + 0.1f);
						mechaParts[3].transform.position = new Vector3(thisMecha.topLeft.x + (thisMecha.topRight.x - thisMecha.topLeft.x) * 0.7f,
																		thisMecha.topLeft.y, tZ + 0.1f);

						mechaParts[0].GetComponent<PartsSet>().SetColor(FadeColor);
						mechaParts[1].GetComponent<PartsSet>().SetColor(FadeColor);
						mechaParts[2].GetComponent<PartsSet>().SetColor(FadeColor);
						mechaParts[3].GetComponent<PartsSet>().SetColor(FadeColor);

					} else if (tWidth <= 501.0f) {		// 150 x 70

						mechaParts[0].transform.position = new Vector3(thisMecha.topLeft.x, thisMecha.topLeft.y, tZ + 0.1f);
						mechaParts[1].transform.position = new Vector3(thisMecha.topLeft.x + (thisMecha.topRight.x - thisMecha.topLeft.x) * 0.13f,
															thisMecha.topLeft.y, tZ + 0.1f);
						mechaParts[2].transform.position = new Vector3(thisMecha.topLeft.x + (thisMecha.topRight.x - thisMecha.topLeft.x) * 0.5f,
																thisMecha.topLeft.y, tZ + 0.1f);
						mechaParts[3].transform.position = new Vector3(thisMecha.topLeft.x + (thisMecha.topRight.x - thisMecha.topLeft.x) * 0.87f,
																thisMecha.topLeft.y, tZ + 0.1f);

						mechaParts[0].GetComponent<PartsSet>().SetColor(FadeColor);
						mechaParts[1].GetComponent<PartsSet>().SetColor(FadeColor);
						mechaParts[2].GetComponent<PartsSet>().SetColor(FadeColor);
						mechaParts[3].GetComponent<PartsSet>().SetColor(FadeColor);
					} else {

						mechaParts[0].transform.position = new Vector3(thisMecha.topLeft.x, thisMecha.topLeft.y, tZ + 0.1f);
						// Wider mechanisms keep 235 clear at each end and spread num1 + 1 parts
						// across the gap. A width of 750 gives num1 = 280 / 140 + 1 = 3 and a
						// spacing of 280 / 3, about 93.3, so x offsets of 235, 328.3, 421.7 and
						// 515.
						int num1 = (int)((thisMecha.topRight.x - thisMecha.topLeft.x - 470.0f) / 140.0f) + 1;

						mechaParts[0].transform.position = new Vector3(thisMecha.topLeft.x, thisMecha.topLeft.y, tZ + 0.1f);
						int i = 0;
					
						for (i = 0; i < num1; i++) {
							// width * ((width - 470) / num1 / width) reduces to (width - 470) /
							// num1, the spacing.
							mechaParts[i + 1].transform.position = new Vector3(thisMecha.topLeft.x + 235 + i * ((thisMecha.topRight.x - thisMecha.topLeft.x) *
																	(((thisMecha.topRight.x - thisMecha.topLeft.x) - 470.0f) / num1 / (thisMecha.topRight.x - thisMecha.topLeft.x))),
																	thisMecha.topLeft.y, tZ + 0.1f);
							mechaParts[i + 1].GetComponent<PartsSet>().SetColor(FadeColor);
						}
						
						// After the loop, i equals num1, so this extra part lands at right - 235;
						// mechaParts needs num1 + 2 entries.
						mechaParts[i + 1].transform.position = new Vector3(thisMecha.topLeft.x + 235 + i * ((thisMecha.topRight.x - thisMecha.topLeft.x) *
																	(((thisMecha.topRight.x - thisMecha.topLeft.x) - 470.0f) / num1 / (thisMecha.topRight.x - thisMecha.topLeft.x))),
																	thisMecha.topLeft.y, tZ + 0.1f);

						mechaParts[0].GetComponent<PartsSet>().SetColor(FadeColor);
						mechaParts[i + 1].GetComponent<PartsSet>().SetColor(FadeColor);
					}
				}
				break;

			case 2009:

				break;

			case 2010: {
					tPosX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
					tPosY = thisMecha.topLeft.y;
					tWidth = thisMecha.topRight.x - thisMecha.topLeft.x;

					mechaParts[0].transform.position = new Vector3(tPosX, tPosY, tZ);
					mechaParts[0].transform.eulerAngles = new Vector3(0.0f, 0.0f, thisMecha.angle);
					// Uniform scale relative to a 156-unit width; 312 gives 2.
					mechaParts[0].transform.localScale = new Vector3(tWidth / 156.0f, tWidth / 156.0f, 1.0f);

					if (thisMecha.parameters[0] == 0) {
						thisMecha.parameters[0] = 1;
					}
				}
				break;
			
			case 2011 :
			{
				tPosX = thisMecha.topLeft.x;
				tPosY = thisMecha.topLeft.y;
				
				// The chain starts from part 0, 25 in from the right end and 23 below the top.
				mechaParts[0].transform.position= new Vector3( thisMecha.topRight.x - 25.0f, tPosY - 23.0f, tZ + 0.1f );
				
				
				// Links are counted as whole 40-unit steps in width minus 50; a width of 250 gives
				// 5 links at parts 1 to 5.
				num	= (int)(( thisMecha.topRight.x - thisMecha.topLeft.x - 50.0f)/40.0f);
				for( int i = 1 ; i < num+1 ; i++ ) {
					// Each link sits 39.5 from the previous one along parameters[6] tenths of a
					// degree and faces back by 180 degrees, so parts must be placed in index
					// order.
					mechaParts[i].transform.position = new Vector3( mechaParts[i-1].transform.position.x + Mathf.Cos( Mathf.Deg2Rad*( thisMecha.parameters[6]*0.1f ) )* 39.5f,
																	mechaParts[i-1].transform.position.y + Mathf.Sin( Mathf.Deg2Rad*( thisMecha.parameters[6]*0.1f ) )* 39.5f,
																		tZ + 0.1f );
					mechaParts[i].transform.rotation = Quaternion.Euler( 0.0f, 0.0f, thisMecha.parameters[6] * 0.1f + 180.0f );
				}
				
				if( thisMecha.parameters[10] == 0 ) {
					thisMecha.parameters[10] = 1;
				}
			}
				break;
				
			case 2012 :
			{
				
				tPosX = thisMecha.topLeft.x;
				tPosY = thisMecha.topLeft.y;
				// Length below the pivot at topLeft, from parameters[5] minus 320.
				float len	= thisMecha.parameters[5] - 320;
				
				// Each segment is 117 long; a length of 380 (parameters[5] = 700) gives 3, at
				// distances 380, 263 and 146.
				num	= (int)(len / 117);
				int i = 0;
				for( i = 0 ; i < num ; i++ ) {
					// The swing angle is parameters[1] tenths of a degree scaled by the cosine of
					// parameters[3] tenths of a degree. Added to 270, it gives the direction; with
					// no swing that points straight down, since sin 270° = -1.
					mechaParts[i].transform.position= new Vector3( tPosX + Mathf.Cos( Mathf.Deg2Rad*( 270+thisMecha.parameters[1]*0.1f*Mathf.Cos(Mathf.Deg2Rad*(thisMecha.parameters[3]*0.1f)))) * (float)( len-117*i ),
																	tPosY + Mathf.Sin( Mathf.Deg2Rad*( 270+thisMecha.parameters[1]*0.1f*Mathf.Cos(Mathf.Deg2Rad*(thisMecha.parameters[3]*0.1f)))) * (float)( len-117*i ),
																	tZ );
					// Setting transform.parent this way keeps the world position just assigned.
					mechaParts[i].transform.parent = this.transform ;
					mechaParts[i].transform.rotation = Quaternion.Euler( 0.0f, 0.0f, thisMecha.parameters[1] * 0.1f * Mathf.Cos(Mathf.Deg2Rad*thisMecha.parameters[3]*0.1f) );
				}
				
				// After the loop, i equals num, so this part takes the remaining distance, 29 in
				// the example.
				mechaParts[i].transform.position = new Vector3( tPosX + Mathf.Cos( Mathf.Deg2Rad*( 270+thisMecha.parameters[1]*0.1f*Mathf.Cos(Mathf.Deg2Rad*(thisMecha.parameters[3]*0.1f)))) * (float)( len-117*i ),
																tPosY + Mathf.Sin( Mathf.Deg2Rad*( 270+thisMecha.parameters[1]*0.1f*Mathf.Cos(Mathf.Deg2Rad*(thisMecha.parameters[3]*0.1f)))) * (float)( len-117*i ),
																	tZ );
				mechaParts[i].transform.parent = this.transform ;
				mechaParts[i].transform.rotation = Quaternion.Euler( 0.0f, 0.0f, thisMecha.parameters[1] * 0.1f * Mathf.Cos(Mathf.Deg2Rad*thisMecha.parameters[3]*0.1f) );
	
				i++;
				// The last part, index num + 1, sits 8 short of the full length (372 in the
				// example) at 0.1 extra depth, so mechaParts needs num + 2 entries.
				mechaParts[i].transform.position = new Vector3( tPosX + Mathf.Cos( Mathf.Deg2Rad*( 270+thisMecha.parameters[1]*0.1f*Mathf.Cos(Mathf.Deg2Rad*(thisMecha.parameters[3]*0.1f)))) * ((float)thisMecha.parameters[5] - 320 - 8),
																tPosY + Mathf.Sin( Mathf.Deg2Rad*( 270+thisMecha.parameters[1]*0.1f*Mathf.Cos(Mathf.Deg2Rad*(thisMecha.parameters[3]*0.1f)))) * ((float)thisMecha.parameters[5] - 320 - 8),
																tZ + 0.1f );
				mechaParts[i].transform.rotation = Quaternion.Euler( 0.0f, 0.0f, thisMecha.parameters[1] * 0.1f * Mathf.Cos(Mathf.Deg2Rad*thisMecha.parameters[3]*0.1f) );
	
				if( thisMecha.parameters[4] == 0 ) {
					thisMecha.parameters[4] = 1;
				}
			}
				break;
		
			case 2013:
			{
				tPosX = thisMecha.topLeft.x;
				tPosY = thisMecha.topLeft.y;
				tWidth = thisMecha.topRight.x - thisMecha.topLeft.x;

				mechaParts[0].transform.position = new Vector3( tPosX, tPosY, tZ );
				mechaParts[0].transform.rotation = Quaternion.Euler( 0.0f, 0.0f, thisMecha.paraf[2] );


				// Part 1 sits 126 out at paraf[2] + 130 degrees from part 0's corner, plus one
				// unit along paraf[1], since that term is an unscaled cosine and sine.
				mechaParts[1].transform.position = new Vector3( 	tPosX + Mathf.Cos( Mathf.Deg2Rad*(180+thisMecha.paraf[2]-50)) * 126.0f + Mathf.Cos( Mathf.Deg2Rad*thisMecha.paraf[ 1]), 
																	tPosY + Mathf.Sin( Mathf.Deg2Rad*(180+thisMecha.paraf[2]-50)) * 126.0f + Mathf.Sin( Mathf.Deg2Rad*thisMecha.paraf[ 1]), 
																		tZ -0.1f );
				mechaParts[1].transform.rotation = Quaternion.Euler( 0.0f, 0.0f, thisMecha.paraf[ 1] );

				// Part 2 sits 215 out at paraf[2] + 26.5 degrees, plus the same one-unit term.
				mechaParts[2].transform.position = new Vector3( 	tPosX + Mathf.Cos( Mathf.Deg2Rad*(thisMecha.paraf[ 2]+26.5f)) * 215.0f + Mathf.Cos( Mathf.Deg2Rad*thisMecha.paraf[ 1]), 
																	tPosY + Mathf.Sin( Mathf.Deg2Rad*(thisMecha.paraf[ 2]+26.5f)) * 215.0f + Mathf.Sin( Mathf.Deg2Rad*thisMecha.paraf[ 1]), 
																		tZ -0.1f );
				mechaParts[2].transform.rotation = Quaternion.Euler( 0.0f, 0.0f, thisMecha.paraf[ 1] );

				// Part 3 is placed relative to part 1 (135 along paraf[2], 50 along paraf[1] +
				// paraf[2]), so it must come after part 1.
				mechaParts[3].transform.position = new Vector3( 	mechaParts[1].transform.position.x +  Mathf.Cos( Mathf.Deg2Rad*(thisMecha.paraf[2])) * 135.0f + Mathf.Cos( Mathf.Deg2Rad*(thisMecha.paraf[1]+thisMecha.paraf[2])) * 50.0f, 
																	mechaParts[1].transform.position.y +  Mathf.Sin( Mathf.Deg2Rad*(thisMecha.paraf[2])) * 135.0f + Mathf.Sin( Mathf.Deg2Rad*(thisMecha.paraf[1]+thisMecha.paraf[2])) * 50.0f, 
																		tZ -0.2f );
				mechaParts[3].transform.rotation = Quaternion.Euler( 0.0f, 0.0f, thisMecha.paraf[2] );
				
				// parameters[5] guards a single check. The sound plays only if, at that first
				// call, parameters[0] is 1 and parameters[1] is 0, and the flag is set either way.
				if( thisMecha.parameters[5] == 0 ) {
					
					if( thisMecha.parameters[0] == 1 && thisMecha.parameters[1] == 0 ) {
						AudioManager.SeOut( SeDataIndex.SE_MECHA_STEAM_LOCOMOTIVE_WHISTLE );
					}
					
					thisMecha.parameters[5] = 1;
				}
			}
				break;
			
			case 2014 :
			{
				tPosX = thisMecha.topLeft.x;
				tPosY = thisMecha.topLeft.y;
				tWidth = thisMecha.topRight.x - thisMecha.topLeft.x;

				mechaParts[0].transform.position = new Vector3( tPosX, tPosY, tZ );
				mechaParts[0].transform.rotation = Quaternion.Euler( 0.0f, 0.0f, thisMecha.paraf[1] );

				// Same one-time sound check as case 2013.
				if( thisMecha.parameters[5] == 0 ) {
					
					if( thisMecha.parameters[0] == 1 && thisMecha.parameters[1] == 0 ) {
						AudioManager.SeOut( SeDataIndex.SE_MECHA_STEAM_LOCOMOTIVE_WHISTLE );
					}
					
					thisMecha.parameters[5] = 1;
				}
			}
				break;

			case 2015 :
			{
				// Same layout as case 1: part i at the midpoint of points i and i + 1, and with
				// parameters[1] = 1 the part indexed by parameters[2] moves to the extra point
				// after the list.
				num = thisMecha.parameters[3];
				for( int i = 0 ; i < num ; i++ ) {

					tPosX = ( thisMecha.paraf[4+i*3] + thisMecha.paraf[7+i*3] ) * 0.5f;
					tPosY = ( thisMecha.paraf[5+i*3] + thisMecha.paraf[8+i*3] ) * 0.5f;

					if( thisMecha.parameters[1] == 1 ) {
						
						if( i == thisMecha.parameters[2] ) {
							tPosX = thisMecha.paraf[7+num*3];
							tPosY = thisMecha.paraf[8+num*3];
							
							mechaParts[i].transform.eulerAngles = new Vector3( 0.0f, 0.0f, thisMecha.paraf[9+num*3] );
							
						} else {
							mechaParts[i].transform.eulerAngles = new Vector3( 0.0f, 0.0f, thisMecha.paraf[6+i*3] );
						}
					}

					mechaParts[i].transform.position = new Vector3( tPosX, tPosY, tZ + 0.1f );
				}
			}
				break;
			
			case 2016 :
			{
				// Identical to case 2015.
				num = thisMecha.parameters[3];
				for( int i = 0 ; i < num ; i++ ) {

					tPosX = ( thisMecha.paraf[4+i*3] + thisMecha.paraf[7+i*3] ) * 0.5f;
					tPosY = ( thisMecha.paraf[5+i*3] + thisMecha.paraf[8+i*3] ) * 0.5f;

					if( thisMecha.parameters[1] == 1 ) {
						
						if( i == thisMecha.parameters[2] ) {
							tPosX = thisMecha.paraf[7+num*3];
							tPosY = thisMecha.paraf[8+num*3];
							
							mechaParts[i].transform.eulerAngles = new Vector3( 0.0f, 0.0f, thisMecha.paraf[9+num*3] );
							
						} else {
							mechaParts[i].transform.eulerAngles = new Vector3( 0.0f, 0.0f, thisMecha.paraf[6+i*3] );
						}
					}

					mechaParts[i].transform.position = new Vector3( tPosX, tPosY, tZ + 0.1f );
				}
			}
				break;
			
			case 2017 :
				break;

			case 2018 :
			
				// parameters[2] = 1 shows frame 175 plus a tenth of parameters[1] (25 gives 177),
				// 0 hides the part, and other values leave it as it is.
				if( thisMecha.parameters[2] == 1 ) {
					mechaParts[0].GetComponent<PartsSet>().SetParts( 0,  175 + (thisMecha.parameters[1] / 10), 0, 78, 78, 0, BRIDGE_SIZE3, BRIDGE_SIZE3 );

				} else if( thisMecha.parameters[2] == 0 ) {
					mechaParts[0].active = false;
				}

				break;
				
			case 2019 :
				tPosX = thisMecha.topLeft.x;
				tPosY = thisMecha.topLeft.y;
				tWidth = thisMecha.topRight.x - thisMecha.topLeft.x;

				// parameters[9] / 5 picks the frame from 157 for the head part and for the five
				// parts below it.
				mechaParts[0].GetComponent<PartsSet>().SetParts( 0,  157 + ( thisMecha.parameters[9] / 5 ), 0, 64, 200, 616, 1232 );				
				mechaParts[0].transform.position = new Vector3( tPosX, tPosY, tZ );

				// The five parts hang upper-left anchored, starting 1232 below the top and 420
				// apart; j = 2 sits 2072 below.
				for( int j = 0 ; j < 5 ; j++ ) {
					mechaParts[j+1].GetComponent<PartsSet>().SetAnchor( SpriteRoot.ANCHOR_METHOD.UPPER_LEFT );
					mechaParts[j+1].GetComponent<PartsSet>().SetParts( 0,  157 + ( thisMecha.parameters[9] / 5 ), 0, 64, 200, 0, 210, 420);
					mechaParts[j+1].transform.position = new Vector3( tPosX, tPosY - 1232.0f - 420.0f * j, tZ + 0.1f );
				}
				
				if( thisMecha.parameters[1] == 0 ) {
					thisMecha.parameters[1] = 1;
				}
				
				break;

			case 2020 :
				tPosX = thisMecha.topLeft.x;
				tPosY = thisMecha.topLeft.y;
				tWidth = thisMecha.topRight.x - thisMecha.topLeft.x;

				mechaParts[0].transform.position = new Vector3( tPosX, tPosY, tZ );
				mechaParts[0].transform.rotation = Quaternion.Euler( 0.0f, 0.0f, (float)thisMecha.parameters[3] );
				// The X scale is the negated parameters[2]: 1 mirrors the part, -1 keeps it, and 0
				// collapses it. parameters[3] is the rotation in degrees.
				mechaParts[0].transform.localScale = new Vector3( (float)(-thisMecha.parameters[2]), 1.0f, 1.0f );
				
				if( thisMecha.parameters[0] == 0 ) {
					thisMecha.parameters[0] = 1;
				}
				
				break;
			
			
			case 2021 :
				tPosX = ( thisMecha.topLeft.x + thisMecha.topRight.x ) * 0.5f;
				tPosY = thisMecha.topLeft.y;
				
				mechaParts[0].transform.position = new Vector3( tPosX, tPosY, tZ );
				mechaParts[0].transform.eulerAngles = new Vector3( 0.0f, 0.0f, thisMecha.angle );
				
				if( thisMecha.parameters[0] == 0 ) {
					thisMecha.parameters[0] = 1;
				}
				break;			
				
			case 2022 :
			{
				tPosX = thisMecha.topLeft.x;
				tPosY = thisMecha.topLeft.y;
				tWidth = thisMecha.topRight.x - thisMecha.topLeft.x;

				// parameters[9] / 10 picks the frame from 165 for the head and the ten parts below
				// it.
				mechaParts[0].GetComponent<PartsSet>().SetParts( 0,  165 + ( thisMecha.parameters[9] / 10 ), 0, 96, BRIDGE_SIZE3, 200, 200 );				
				mechaParts[0].transform.position = new Vector3( tPosX, tPosY, tZ + 0.1f );

				// Ten bottom-left-anchored parts stack downward every 102 units; i = 3 sits 306
				// below.
				for( int i = 0 ; i < 10 ; i++ ) {
					mechaParts[i+1].GetComponent<PartsSet>().SetAnchor( SpriteRoot.ANCHOR_METHOD.BOTTOM_LEFT );
					mechaParts[i+1].GetComponent<PartsSet>().SetParts( 0,  165 + ( thisMecha.parameters[9] / 10 ), 0, 96, BRIDGE_SIZE3, 0, 102, 102 );
					mechaParts[i+1].transform.position = new Vector3( tPosX, tPosY - i * 34 * 3, tZ + 0.1f );
				}
				
				
				if( thisMecha.parameters[1] == 0 ) {
					thisMecha.parameters[1] = 1;
				}
			}
				break;
			
			
			case 2023 :
				// size was declared in case 36, and all switch sections share one scope, so it is
				// only assigned here.
				size = (int)( tWidth / 100 ) * 2 - 1;
				
				tPosX = thisMecha.topLeft.x + 50;
				tPosY = thisMecha.topLeft.y;
				
				for( int i = 0 ; i < size ; i++ ) {
					mechaParts[i].transform.position = new Vector3( tPosX + i * 50, tPosY, tZ + (i&1)*0.1f );
					// Mirror of case 36: the extra rows go 1224 and more above the top edge, and
					// negative sizes go to SetParts.
					mechaParts[i].GetComponent<PartsSet>().SetParts( 0, 101 + ( ( ( thisMecha.parameters[9] + i * 7 ) / 6 ) & 3 ), 0, 64, 128, 616, -1232 );
					
					for( int j = 0 ; j < 5 ; j++ ) {
						mechaParts[(j+1)*size+i].transform.position = new Vector3( tPosX + i * 50, tPosY + 1224.0f + 264 * j, tZ );
						mechaParts[(j+1)*size+i].GetComponent<PartsSet>().SetParts( 0, 101 + ( ( thisMecha.parameters[9] / 6 + i ) & 3 ), 0, 64, 128, 136, -272 );
					}
				}
				
				if( thisMecha.parameters[0] == 0 ) {
					thisMecha.parameters[0] = 1;
				}		
				break;

			case 2024:
				
				tPosX = thisMecha.topLeft.x;
				tPosY = thisMecha.topLeft.y;
					
				mechaParts[0].transform.position = new Vector3( tPosX, tPosY, tZ + 0.1f );
				// Part 1 is offset from part 0 by (parameters[2], parameters[3]).
				mechaParts[1].transform.position = new Vector3( tPosX + thisMecha.parameters[2], tPosY + thisMecha.parameters[3], tZ + 0.1f );
				
				if( thisMecha.parameters[0] == 0 ) {
					thisMecha.parameters[0] = 1;
				}
				break;

			// Same flow as case 2003, with frames 0 and 1 of set 8.
			case 2026:
				tPosX = ( thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
				tPosY = thisMecha.topLeft.y - thisMecha.parameters[3] / 2.0f;
				
				
				if( thisMecha.parameters[0] == 0 ) thisMecha.parameters[0] = 1;		
				
				if( thisMecha.parameters[0] >= 2 ) {
					tPosY = thisMecha.topLeft.y + thisMecha.parameters[3] / 2.0f;
					mechaParts[0].GetComponent<PartsSet>().SetAnchor( SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER );
					mechaParts[0].transform.eulerAngles = new Vector3( 0.0f, 0.0f, thisMecha.angle );
				} else {
					int tAngle	= (int)thisMecha.angle % 180;
					int tId = tAngle / 90;
					if( tId == 0 ) {
						mechaParts[0].GetComponent<PartsSet>().SetParts( 8, 0 );
					} else {
						mechaParts[0].GetComponent<PartsSet>().SetParts( 8, 1 );
					}
				}
 
				mechaParts[0].transform.position = new Vector3( tPosX, tPosY, tZ );

				if( thisMecha.parameters[8] == 0 ) {
					thisMecha.parameters[8]	= 1;
				}
				break;

			case 2025:
			case 2027:
			case 2028:
				tPosX = ( thisMecha.topLeft.x + thisMecha.topRight.x ) * 0.5f;
				tPosY = thisMecha.topLeft.y;
				mechaParts[0].transform.position = new Vector3( tPosX, tPosY, tZ );
				break;

			// Same three-part layout as case 4, with parameters[0] as the one-time flag.
			case 2029:
			case 2030: {
					tPosX = thisMecha.topLeft.x;
					tPosY = thisMecha.topLeft.y;

					for (int i = 0; i < 3; i++) {
						mechaParts[i].transform.position = new Vector3(tPosX, tPosY, tZ + 0.1f);

						if (i == 1) {
							tPosX += thisMecha.topRight.x - thisMecha.topLeft.x - 16.0f;
						} else {
							tPosX += 8.0f;
						}
					}

					if (thisMecha.parameters[0] == 0) {
						thisMecha.parameters[0] = 1;
					}
				}
				break;

			// Same layout, with the flag in parameters[7].
			case 2031: {
					tPosX = thisMecha.topLeft.x;
					tPosY = thisMecha.topLeft.y;

					for (int i = 0; i < 3; i++) {
						mechaParts[i].transform.position = new Vector3(tPosX, tPosY, tZ + 0.1f);

						if (i == 1) {
							tPosX += thisMecha.topRight.x - thisMecha.topLeft.x - 16.0f;
						} else {
							tPosX += 8.0f;
						}
					}

					if (thisMecha.parameters[7] == 0) {
						thisMecha.parameters[7] = 1;
					}
				}
				break;

			case 2032 :
				// Same squash animation as case 0, without the extra part-1 effects.
				if( thisMecha.parameters[1] > 0 ) {
					mechaParts[0].transform.localScale = new Vector3( 1.0f, TRAMPOLINE_ANIME_TABLE[thisMecha.parameters[1] -1] + 0.5f, 1.0f );
					thisMecha.parameters[1]++;
					if( thisMecha.parameters[1] >= TRAMPOLINE_ANIME_TABLE.Length ) {
						thisMecha.parameters[1] = 0;
						mechaParts[0].transform.localScale	= new Vector3( 1.0f, 1.0f, 1.0f );
					}
				}

				tPosX = ( thisMecha.topLeft.x + thisMecha.topRight.x ) * 0.5f;
				tPosY = thisMecha.topLeft.y - 100.0f;			
				mechaParts[0].transform.position = new Vector3( tPosX, tPosY, tZ + 0.1f );
				break;

			case 2033: {				
				// Same thresholds as case 6, using set 9 with frames 2, 4 and 3.
				int patParam = thisMecha.parameters[0];
				if( patParam < 3 ) {
					mechaParts[0].GetComponent<PartsSet>().SetParts( 9, 2, 0, 63, 64, 94, 96 );
				} else if( patParam >= 6 && patParam < 36 ) {
					mechaParts[0].GetComponent<PartsSet>().SetParts( 9, 4, 0, 63, 64, 94, 96 );
				} else {
					mechaParts[0].GetComponent<PartsSet>().SetParts( 9, 3, 0, 63, 64, 94, 96 );
				}
				break;
			}

			case 2034:
				break;

			case 2035:
					// Unlike case 175, this starts from the part's current position, so the pull
					// compounds. The ratio grows with parameters[1]: 1 gives 0.01, 5 gives 0.25
					// and 9 gives 0.81, and at 10 the part lands 80 above (mPosX, mPosY).
					if( thisMecha.parameters[1] > 0 ) {
						tPosX = mechaParts[0].transform.position.x;
						tPosY = mechaParts[0].transform.position.y;
						
						float rat = thisMecha.parameters[1]*thisMecha.parameters[1] * 0.01f;
						
						tPosX += ( mPosX - tPosX ) * rat;
						tPosY += ( mPosY + 80.0f - tPosY ) * rat;
						
						thisMecha.parameters[1]++;
						if( thisMecha.parameters[1] >= 10 ) {
							tPosX = mPosX;
							tPosY = mPosY + 80.0f;
							thisMecha.topLeft.y = thisMecha.topRight.y = -100000.0f;
							thisMecha.parameters[1] = -1;
						}
						
						mechaParts[0].transform.position = new Vector3( tPosX, tPosY, tZ + 0.1f );
					}
					
					mechaParts[0].GetComponent<PartsSet>().SetParts(0, 43 + thisMecha.parameters[0] / 2);

					// parameters[3] = 1 with a non-negative counter shows the part, 0 or a
					// negative counter hides it, and other values leave it unchanged.
					if (thisMecha.parameters[3] == 1 && thisMecha.parameters[1] >= 0) {
						mechaParts[0].SetActive(true);
					} else if (thisMecha.parameters[3] == 0 || thisMecha.parameters[1] < 0) {
						mechaParts[0].SetActive(false);
					}
				break;

			case 2036:
			case 2037:
			case 2038:
			case 2040:
			case 2043: {
					tPosX = thisMecha.topLeft.x;
					tPosY = thisMecha.topLeft.y;

					mechaParts[0].transform.position = new Vector3(tPosX, tPosY, tZ + 0.1f);
					// parameters[4] gives the rotation in degrees; the part is hidden when
					// parameters[0] equals BRIDGE_SIZE3.
					mechaParts[0].transform.rotation = Quaternion.Euler(0.0f, 0.0f, (float)thisMecha.parameters[4]);

					if (thisMecha.parameters[0] == BRIDGE_SIZE3) {
						mechaParts[0].SetActive(false);
					}
				}
				break;

			case 2039: {
					tPosX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
					tPosY = thisMecha.topLeft.y;

					// Part 0 is hidden when parameters[0] equals BRIDGE_SIZE3; otherwise it is
					// centered and turned by parameters[13] degrees.
					if (thisMecha.parameters[0] == BRIDGE_SIZE3) {
						mechaParts[0].SetActive(false);

					} else {
						mechaParts[0].transform.position = new Vector3(tPosX, tPosY, tZ + 0.1f);
						mechaParts[0].transform.rotation = Quaternion.Euler(0.0f, 0.0f, (float)thisMecha.parameters[13]);
					}

					// Part 1 is switched off on each call here; the branch below still updates its
					// position 100 above, its scale (parameters[3] / 100, so 150 gives 1.5) and
					// its alpha (parameters[4] / 255).
					mechaParts[1].SetActive(false);

					if (thisMecha.parameters[2] == BRIDGE_SIZE3) {
						mechaParts[1].SetActive(false);

					} else {
						mechaParts[1].transform.position = new Vector3(tPosX, tPosY + 100.0f, tZ - 0.1f);
						mechaParts[1].transform.localScale = new Vector3(thisMecha.parameters[3] * 0.01f, thisMecha.parameters[3] * 0.01f, 1.0f);

						mechaParts[1].GetComponent<PartsSet>().SetColor(new Color(1.0f, 1.0f, 1.0f, (float)thisMecha.parameters[4] / 255.0f));
					}

					// Part 2 uses an absolute position from parameters[9] and [10] in tenths, 10
					// nearer than the base depth, with alpha parameters[8] / 255.
					mechaParts[2].transform.position = new Vector3(thisMecha.parameters[9] * 0.1f, thisMecha.parameters[10] * 0.1f, tZ - 10.0f);
					mechaParts[2].transform.localScale = new Vector3(7.0f, 7.0f, 0.0f);
					mechaParts[2].GetComponent<PartsSet>().SetColor(new Color(1.0f, 1.0f, 1.0f, (float)thisMecha.parameters[8] / 255.0f));
				}
				break;

			case 2041: {
					tPosX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
					tPosY = thisMecha.topLeft.y;

					mechaParts[0].transform.position = new Vector3(tPosX, tPosY, tZ);
					mechaParts[0].transform.eulerAngles = new Vector3(0.0f, 0.0f, thisMecha.angle );
					
					if (thisMecha.parameters[0] == 0) {
						thisMecha.parameters[0] = 1;
					}
				}
				break;

			case 2042: {
					tPosX = thisMecha.topLeft.x;
					tPosY = thisMecha.topLeft.y;
					tWidth = thisMecha.topRight.x - thisMecha.topLeft.x;

					mechaParts[0].transform.position = new Vector3(tPosX, tPosY, tZ);
					mechaParts[0].transform.rotation = Quaternion.Euler(0.0f, 0.0f, (float)thisMecha.parameters[3]);
					// Same mirror rule as case 2020.
					mechaParts[0].transform.localScale = new Vector3((float)(-thisMecha.parameters[2]), 1.0f, 1.0f);
					
					if (thisMecha.parameters[0] == 0) {
						thisMecha.parameters[0] = 1;
					}
				}
				break;

			case 2044: {				
					// Same thresholds as case 6, using set 13 with frames 2, 4 and 3.
					int patParam = thisMecha.parameters[0];
					if( patParam < 3 ) {
						mechaParts[0].GetComponent<PartsSet>().SetParts( 13, 2, 0, 63, 64, 94, 96 );
					} else if( patParam >= 6 && patParam < 36 ) {
						mechaParts[0].GetComponent<PartsSet>().SetParts( 13, 4, 0, 63, 64, 94, 96 );
					} else {
						mechaParts[0].GetComponent<PartsSet>().SetParts( 13, 3, 0, 63, 64, 94, 96 );
					}
					break;
				}

			case 2045:
			case 2046: {
					// Same three-part layout as case 4, with parameters[0] as the flag.
					tPosX = thisMecha.topLeft.x;
					tPosY = thisMecha.topLeft.y;

					for (int i = 0; i < 3; i++) {
						mechaParts[i].transform.position = new Vector3(tPosX, tPosY, tZ + 0.1f);

						if (i == 1) {
							tPosX += thisMecha.topRight.x - thisMecha.topLeft.x - 16.0f;
						} else {
							tPosX += 8.0f;
						}
					}

					if (thisMecha.parameters[0] == 0) {
						thisMecha.parameters[0] = 1;
					}
				}
				break;

			case 2047: {
					// Same layout, with the flag in parameters[7].
					tPosX = thisMecha.topLeft.x;
					tPosY = thisMecha.topLeft.y;

					for (int i = 0; i < 3; i++) {
						mechaParts[i].transform.position = new Vector3(tPosX, tPosY, tZ + 0.1f);

						if (i == 1) {
							tPosX += thisMecha.topRight.x - thisMecha.topLeft.x - 16.0f;
						} else {
							tPosX += 8.0f;
						}
					}

					if (thisMecha.parameters[7] == 0) {
						thisMecha.parameters[7] = 1;
					}
				}
				break;

			case 2048: {
					tPosX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
					tPosY = thisMecha.topLeft.y;

					mechaParts[0].transform.position = new Vector3(tPosX, tPosY, tZ);
					mechaParts[0].transform.eulerAngles = new Vector3(0.0f, 0.0f, thisMecha.angle);

					if (thisMecha.parameters[0] == 0) {
						thisMecha.parameters[0] = 1;
					}
				}
				break;
				
				
			case 2051: {
					
					// Same squash animation as case 2032.
					if (thisMecha.parameters[1] > 0) {
						mechaParts[0].transform.localScale = new Vector3( 1.0f, TRAMPOLINE_ANIME_TABLE[thisMecha.parameters[1] -1] + 0.5f, 1.0f );
						thisMecha.parameters[1]++;
						if( thisMecha.parameters[1] >= TRAMPOLINE_ANIME_TABLE.Length ) {
							thisMecha.parameters[1] = 0;
							mechaParts[0].transform.localScale	= new Vector3( 1.0f, 1.0f, 1.0f );
						}
					}

					tPosX = ( thisMecha.topLeft.x + thisMecha.topRight.x ) * 0.5f;
					tPosY = thisMecha.topLeft.y - 100.0f;			
					mechaParts[0].transform.position = new Vector3( tPosX, tPosY, tZ + 0.1f );
				}
				break;

			case 2052:
			case 2053:
			case 2054: {
					tPosX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
					tPosY = thisMecha.topLeft.y;

					// paraf[2] moves the part nearer than the base depth, and parameters[1] / 255
					// gives its alpha.
					mechaParts[0].transform.position = new Vector3(tPosX, tPosY, tZ - thisMecha.paraf[2]);
					mechaParts[0].GetComponent<PartsSet>().SetColor(new Color(1.0f, 1.0f, 1.0f, thisMecha.parameters[1] / 255.0f));

					// Once parameters[0] is at least 1, parameters[2] picks frame 14 or 15; other
					// values keep the current frame.
					if (thisMecha.parameters[0] >= 1) {
						if (thisMecha.parameters[2] == 0) {
							mechaParts[0].GetComponent<PartsSet>().SetParts(13, 14, 0, 48, 96, 36, 72);
						} else if (thisMecha.parameters[2] == 1) {
							mechaParts[0].GetComponent<PartsSet>().SetParts(13, 15, 0, 48, 96, 36, 72);
						}
					}
				}
				break;

			case 2049	:
			case 2050	:
				// Same cycle as case 400, using set 13 from frame 6.
				mechaParts[0].GetComponent<PartsSet>().SetParts( 13, 6 + ( thisMecha.parameters[1] / 6 ) % 5, 0, 320, 1280, 80, 320);
				mechaParts[0].active = thisMecha.parameters[3] == 0;
				break;

			case 2055:
				break;

			case 2056: {
					tPosX = thisMecha.topLeft.x;
					tPosY = thisMecha.topLeft.y;
					tWidth = thisMecha.topRight.x - thisMecha.topLeft.x;

					// The int cast happens before dividing, so this counts whole 200-wide tiles;
					// 530 gives 2.
					num = (int)tWidth / 200;
					// Narrower than one tile, a single part takes the whole width.
					if (num < 1) {
						mechaParts[0].transform.position = new Vector3(tPosX, tPosY, tZ);
						mechaParts[0].GetComponent<PartsSet>().SetParts(14, 3 + thisMecha.parameters[0], 0, (int)(tWidth / 2.0f), (int)tWidth, 0, BRIDGE_SIZE, BRIDGE_SIZE3);
					} else {
						int j = 0;
						// Full tiles sit 200 apart from the left end.
						for (j = 0; j < num; j++) {
							mechaParts[j].transform.position = new Vector3(tPosX + j * 200, tPosY, tZ);
							mechaParts[j].GetComponent<PartsSet>().SetParts(14, 3 + thisMecha.parameters[0], 0, BRIDGE_SIZE3, 200, 0, BRIDGE_SIZE, BRIDGE_SIZE3);
						}

						// After the loop, j equals num, and one more part covers the remainder:
						// for 530, 130 wide at +400. mechaParts needs num + 1 entries.
						mechaParts[j].transform.position = new Vector3(tPosX + j * 200, tPosY, tZ);
						mechaParts[j].GetComponent<PartsSet>().SetParts(14, 3 + thisMecha.parameters[0], 0, (int)((tWidth - j * 200) / 2.0f), (int)tWidth - j * 200, 0, BRIDGE_SIZE, BRIDGE_SIZE3);
					}
				}
				break;

			case 2057: {
					tPosX = thisMecha.topLeft.x;
					tPosY = thisMecha.topLeft.y;
					tWidth = thisMecha.topRight.x - thisMecha.topLeft.x;

					num = (int)tWidth / 200;
					// The extra part sits after the tiles, at index num + 2, or at 2 when there is
					// no full tile; 530 gives 4.
					int tIndex = num;
					if (num < 1) {
						tIndex = 2;
					} else {
						tIndex += 2;
					}

					// State 2 shows it at 50 left of mPosX on the top edge, at fixed depth 0.018.
					// State 1 shows it without moving it. parameters[2] / 255 sets its alpha.
					if (thisMecha.parameters[0] == 2) {
						mechaParts[tIndex].SetActive(true);
						mechaParts[tIndex].transform.position = new Vector3(mPosX - 50.0f, tPosY, 0.018f);
					} else if (thisMecha.parameters[0] == 1) {
						mechaParts[tIndex].SetActive(true);
					}

					mechaParts[tIndex].GetComponent<PartsSet>().SetColor(new Color(1.0f, 1.0f, 1.0f, thisMecha.parameters[2] / 255.0f));
				}
				break;

			case 2058:
			case 2059:
			case 2060:
				tPosX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
				tPosY = thisMecha.topLeft.y;

				mechaParts[0].transform.position = new Vector3(tPosX, tPosY, tZ);

				// The part is hidden while parameters[0] is 0; this case has no branch that shows
				// it again.
				if (thisMecha.parameters[0] == 0) {
					mechaParts[0].SetActive(false);
				}
				break;
		}
	}
}
