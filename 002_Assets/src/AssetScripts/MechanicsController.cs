/*
 * Rebuilds the visible parts and bounding rectangle of one placed mechanism from its stored
 * corners (thisMecha.topLeft, thisMecha.topRight) and its integer parameters, choosing the layout
 * by thisMecha.mechanicsId. Each case moves, scales, rotates or recreates the GameObjects held in
 * mechaParts, writes the shared rect field, and in most cases calls RefreshMecha. Some cases first
 * clear parts with RemoveParts or RemoveWallParts and then append new ones. Others index
 * mechaParts directly, so they rely on those parts already existing in the right order. Several
 * cases also write defaults or corner coordinates back into thisMecha.parameters. The iterator
 * contains no yield return, so its whole body runs on the first step, in the same frame it is
 * started.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class MechanicsController : MonoBehaviour {

	/// <summary>
	/// Coroutine form lets callers use StartCoroutine, but all work happens on the first MoveNext;
	/// ids with no matching case leave mechaParts and rect unchanged.
	/// </summary>
	public IEnumerator ResetParts() {
		// Only wall and floor cases give bottomY a value; elsewhere it stays 0 and is not read.
		int bottomY = 0;
		// With no mechanism data there is nothing to lay out, so the method exits before any field
		// is read or changed.
		if( thisMecha == null ) yield break;
		// Base depth for parts; most cases place parts at posZ or posZ+0.1, and cases 1600 to 1800
		// replace it with a value taken from the parameters.
		float posZ = 0.95f;
		// Horizontal span of the mechanism, used as a width and as a scale basis; for example
		// topLeft.x = 100 and topRight.x = 340 give dx = 240.
		float dx = thisMecha.topRight.x - thisMecha.topLeft.x;
		float posY, posX;
		// Variables declared inside one case (lengthX, diffY, R, length, base_x, size, times,
		// sizeX) share the switch block's scope, so later cases assign them without declaring them
		// again.
		switch( thisMecha.mechanicsId ) {
			case 0:
			case 70:
				RefreshMecha();
				break;
			case 1: // FootHold (moveable)
				// Both end posts sit 76 units above the top-left corner: 38 * 2.0.
				posY = thisMecha.topLeft.y + 38f*2.0f;
				posX = thisMecha.topLeft.x;
				mechaParts[0].transform.position = new Vector3(posX,posY,posZ);
				posX = thisMecha.topRight.x;
				mechaParts[1].transform.position = new Vector3(posX,posY,posZ);
				// Bounding box starts 114 units above topLeft.y (76 + 38) and is 152 units tall
				// (38 * 4).
				rect = new Rect(thisMecha.topLeft.x, (thisMecha.topLeft.y+76+38), thisMecha.topRight.x-thisMecha.topLeft.x, 38*4);
				RefreshMecha();
				// Removes the old planks from index 2 down, keeping the two posts at 0 and 1;
				// going backwards keeps the remaining indices valid while RemoveAt shifts the
				// list.
				for( int i=mechaParts.Count-1; i>=2; i-- ) {
					mechaParts[i].active = false;
					(mechaParts[i].GetComponent<PartsSet>() as SpriteRoot).Delete();
					Destroy(mechaParts[i]);
					mechaParts.RemoveAt(i);
				}
				// Radius of the circle the planks hang on grows with the span.
				float R = dx * StageData.BRIDGE_R;
				// Number of planks is the span divided into 40-unit steps, truncated; dx = 250
				// gives 6.
				int length = (int)(dx/40.0f);
				float base_x = (thisMecha.topLeft.x+thisMecha.topRight.x)*0.5f;
				// Centres the row of planks. An even count such as 6 gives base_x = centre - (3 *
				// BRIDGE_SIZE - 20), while an odd count such as 5 gives centre - 2 * BRIDGE_SIZE.
				if( ( length & 1 ) == 0 ) {
					base_x -= (int)length/2 * BRIDGE_SIZE - 20;
				} else {
					base_x -= (int)length/2 * BRIDGE_SIZE;
				}
				for( int i=0; i<length; i++ ) {
					posX = base_x + i*BRIDGE_SIZE;
					// Horizontal offset of this plank from the middle of the span, which is
					// negative on the left half.
					float diffX = posX - thisMecha.topLeft.x - dx * 0.5f;
					// The height follows a circle: at diffX = 0 the full R is subtracted, so the
					// middle plank is lowest, and planks rise toward both ends as sqrt(R*R -
					// diffX*diffX) shrinks.
					posY = thisMecha.topLeft.y + dx * StageData.BRIDGE_FACTOR - Mathf.Sqrt( R*R-diffX*diffX );
					// New planks are appended after the two posts, so plank i ends up at index
					// i+2, which the next two lines rely on.
					mechaParts.Add( Instantiate( prefabPartsSets[0], new Vector3(posX,posY,posZ+0.1f), Quaternion.identity ) );
					mechaParts[i+2].GetComponent<PartsSet>().SetParts(0,59);
					mechaParts[i+2].transform.parent = transform;
				}
				// Only the right post gets its sprite set here; the left post keeps whatever
				// sprite it already has.
				mechaParts[1].GetComponent<PartsSet>().SetParts(0,61);
				break;
			case 2: // Lift(vertical,x10)
			case 3: // Lift(vertical,x1)
				// The lift part is centred horizontally on the span at the top edge.
				posX = (thisMecha.topLeft.x + thisMecha.topRight.x)*0.5f;
				posY = thisMecha.topLeft.y;
				mechaParts[0].transform.position = new Vector3(posX,posY,posZ+0.1f);
				break;
			case 4: // Cloud(long)
			case 5: // Cloud(short)
				// Lays out three parts: the left cap at topLeft.x, the middle strip 8 units in,
				// and the right cap 8 units before topRight.x.
				posX = thisMecha.topLeft.x;
				posY = thisMecha.topLeft.y;
				// Trace with topLeft.x = 100 and dx = 200: the parts are placed at 100, 108 and
				// 292, because the step after the middle part is dx - 16 = 184.
				for( int i=0; i<3; i++ ) {
					mechaParts[i].transform.position = new Vector3(posX,posY,posZ+0.1f);
					if( i == 1 ) posX += thisMecha.topRight.x - thisMecha.topLeft.x - 16;
					else posX += 8;
				}
				// The middle strip's length is the span less the two 8-unit caps.
				int lengthX = (int)(thisMecha.topRight.x - thisMecha.topLeft.x - 16);
				mechaParts[1].GetComponent<PartsSet>().SetParts(0,55,8,24,lengthX);
				rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x-thisMecha.topLeft.x, 100);
				RefreshMecha();
				break;
			case 8: // Bubble
			case 72: // BubbleDemon
				posX = (thisMecha.topLeft.x + thisMecha.topRight.x)*0.5f;
				// Scale is dx/156, so dx = 312 doubles the part; the sprite is lowered by the same
				// scale factor.
				posY = thisMecha.topLeft.y - dx / 156f;
				mechaParts[0].transform.position = new Vector3(posX,posY,posZ);
				mechaParts[0].transform.localScale = new Vector3( dx / 156f, dx / 156f, 1.0f );
				// Square box of side dx whose top edge is half a span above topLeft.y.
				rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y+dx/2, dx, dx);
				RefreshMecha();
				break;
			case 9: // Star(temp)
				posX = (thisMecha.topLeft.x + thisMecha.topRight.x)*0.5f;
				posY = thisMecha.topLeft.y - dx / 80f;
				mechaParts[0].transform.position = new Vector3(posX,posY,posZ);
				mechaParts[0].transform.localScale = new Vector3( dx / 80f, dx / 80f, 1.0f );
				// A zero first parameter is replaced by 1, so code that reads it later never sees
				// 0.
				if( thisMecha.parameters[0] == 0 ) thisMecha.parameters[0] = 1;
				rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y+dx/2, dx, dx);
				RefreshMecha();
				break;
			case 60: // StarXmas
				posX = (thisMecha.topLeft.x + thisMecha.topRight.x)*0.5f;
				posY = thisMecha.topLeft.y - dx / 80f;
				mechaParts[0].transform.position = new Vector3(posX,posY,posZ);
				mechaParts[0].transform.localScale = new Vector3( dx / 80f, dx / 80f, 1.0f );
				// Same zero-to-1 default as case 9.
				if( thisMecha.parameters[0] == 0 ) thisMecha.parameters[0] = 1;
				rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y+dx/2, dx, dx);
				RefreshMecha();
				break;
			case 12: // Wall
				// Indices 0 and 1 used below assume the list is empty once RemoveWallParts
				// returns.
				RemoveWallParts();
				// The wall reaches 2000 units below the top-left corner.
				bottomY = (int)(thisMecha.topLeft.y - 2000);
				mechaParts.Add( MakeWall(0,thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x, thisMecha.topRight.y, bottomY, 0) );
				mechaParts.Add( MakeWallTop(0,thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x, thisMecha.topRight.y, bottomY, -0.05f) );
				mechaParts[1].transform.parent = transform;
				mechaParts[0].transform.parent = transform;
				// Rect height is the absolute value of bottomY, or 400 when that is under 100. For
				// example topLeft.y = 500 gives 1500, and topLeft.y = 2050 gives 50, which becomes
				// 400.
				if( bottomY < 0 ) bottomY *= -1;
				if( System.Math.Abs(bottomY) < 100 ) bottomY = 400;
				rect = new Rect( thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x-thisMecha.topLeft.x, bottomY );
				RefreshMecha();
				break;
			case 13:  // Confusion
				// Sets parameters[4] to 1 every time the layout is rebuilt.
				thisMecha.parameters[4] = 1;
				posX = ( thisMecha.topLeft.x + thisMecha.topRight.x ) * 0.5f;
				posY = thisMecha.topLeft.y-dx/2;
				mechaParts[0].transform.position = new Vector3(posX,posY,posZ);
				// The part is sized dx by dx and placed half a span below topLeft.y, so it is
				// centred in a square hanging from the top edge.
				mechaParts[0].GetComponent<PartsSet>().SetParts( 0, 13, 0, 96, (int)dx, 96, (int)dx );
				mechaParts[0].transform.parent = transform;
				rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, dx, dx);
				RefreshMecha();
				break;
			case 14:  // ThunderField
				// RefreshMecha runs before the new part is created here, and it is not called
				// again afterwards.
				RemoveParts();
				RefreshMecha();
				thisMecha.parameters[4] = 1;
				posX = ( thisMecha.topLeft.x + thisMecha.topRight.x ) * 0.5f;
				posY = thisMecha.topLeft.y-dx/2;
				// After RemoveParts the new part is expected to land at index 0.
				mechaParts.Add( Instantiate( prefabPartsSets[0], new Vector3(posX,posY,posZ+0.1f), Quaternion.identity ) );
				mechaParts[0].GetComponent<PartsSet>().SetParts( 0, 14, 0, 96, (int)dx, 96, (int)dx );
				mechaParts[0].transform.parent = transform;
				rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, (thisMecha.topRight.x-thisMecha.topLeft.x), dx);
				break;
			case 15: // MofuGround(red)
			case 16: // MofuGround(blue)
				RemoveParts();
				RefreshMecha();
				// Starts a separate coroutine with orgMecha rather than thisMecha; it runs on its
				// own schedule, independent of this method.
				StartCoroutine(createBalance(orgMecha));
				break;
			case 17: // ThinWall
			case 71: // ThinWallPit
				posX = thisMecha.topLeft.x;
				posY = thisMecha.topLeft.y;
				// Supports sloped thin walls: lengthX is the straight-line distance between the
				// corners, and the part is rotated by the slope angle. For example dx = 300 and
				// diffY = 400 give a length of 500 and about 53.13 degrees.
				float diffY = thisMecha.topRight.y - thisMecha.topLeft.y;
				lengthX = (int)Mathf.Sqrt( dx * dx + diffY*diffY );
				mechaParts[0].transform.position = new Vector3(posX,posY,posZ+0.1f);
				// Id 17 and id 71 use different sprite sets for the same strip layout.
				if( thisMecha.mechanicsId == 17 )
					mechaParts[0].GetComponent<PartsSet>().SetParts(0,55,8,24,lengthX);
				else
					mechaParts[0].GetComponent<PartsSet>().SetParts(7,4,8,24,lengthX);
				mechaParts[0].transform.eulerAngles = new Vector3(0,0,Mathf.Atan2( diffY, dx )*Mathf.Rad2Deg);
				// Rect height stays 60 whatever the slope.
				rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x-thisMecha.topLeft.x, 60);
				RefreshMecha();
				break;
			case 30: // Wall2(open)
			case 31: // Wall2(close)
				RemoveWallParts();
				RefreshMecha();
				diffY = thisMecha.topRight.y - thisMecha.topLeft.y;
				// The wall's bottom lies parameters[1] below the top; parameters[2] selects the
				// wall graphic.
				bottomY = (int)(thisMecha.topLeft.y-thisMecha.parameters[1]);
				// The wall is built flat with the sloped length (the corner distance) and then
				// rotated, so posX is the far end along the slope, not topRight.x.
				posX = thisMecha.topLeft.x + Mathf.Sqrt(dx*dx+diffY*diffY);
				posY = thisMecha.topLeft.y;
				// parameters[3] = 0 gives a plain top and body. Any other value builds a top, two
				// 10-unit side strips and a 10-unit bottom strip in SHADOW_COLOR, plus an inner
				// body inset by 10.
				if( thisMecha.parameters[3] == 0 ) {
					mechaParts.Add( MakeWallTop2(thisMecha.parameters[2],thisMecha.topLeft.x, posY, posX, posY, bottomY, posZ+0.05f) );
					mechaParts[0].GetComponent<WallScript>().SetAnchor( SpriteRoot.ANCHOR_METHOD.UPPER_LEFT );
					mechaParts.Add( MakeWall2(thisMecha.parameters[2],thisMecha.topLeft.x, posY, posX, posY, bottomY, bottomY, posZ+0.1f) );
					mechaParts[1].GetComponent<WallScript>().SetAnchor( SpriteRoot.ANCHOR_METHOD.UPPER_LEFT );
					rect = new Rect( thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x-thisMecha.topLeft.x, thisMecha.parameters[1] );
				} else {
					mechaParts.Add( MakeWallTop2(thisMecha.parameters[2],thisMecha.topLeft.x, posY, posX, posY, bottomY, posZ+0.05f) );
					mechaParts[0].GetComponent<WallScript>().SetAnchor( SpriteRoot.ANCHOR_METHOD.UPPER_LEFT );
					mechaParts.Add( MakeWall2(thisMecha.parameters[2],thisMecha.topLeft.x, posY, thisMecha.topLeft.x+10, posY, bottomY, bottomY, posZ+0.1f) );
					mechaParts[1].GetComponent<WallScript>().SetAnchor( SpriteRoot.ANCHOR_METHOD.UPPER_LEFT );
					mechaParts[1].GetComponent<WallScript>().SetColor( SHADOW_COLOR );
					mechaParts.Add( MakeWall2(thisMecha.parameters[2],posX-10, posY, posX, posY, bottomY, bottomY, posZ+0.1f) );
					mechaParts[2].GetComponent<WallScript>().SetAnchor( SpriteRoot.ANCHOR_METHOD.UPPER_LEFT );
					mechaParts[2].GetComponent<WallScript>().SetColor( SHADOW_COLOR );
					mechaParts.Add( MakeWall2(thisMecha.parameters[2],thisMecha.topLeft.x, bottomY-10, posX, bottomY-10, bottomY, bottomY, posZ+0.1f) );
					mechaParts[3].GetComponent<WallScript>().SetAnchor( SpriteRoot.ANCHOR_METHOD.UPPER_LEFT );
					mechaParts[3].GetComponent<WallScript>().SetColor( SHADOW_COLOR );
					mechaParts.Add( MakeWall2(thisMecha.parameters[2],thisMecha.topLeft.x+10, posY, posX-10, posY, bottomY-10, bottomY-10, posZ+0.1f) );
					mechaParts[4].GetComponent<WallScript>().SetAnchor( SpriteRoot.ANCHOR_METHOD.UPPER_LEFT );
					rect = new Rect( thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x-thisMecha.topLeft.x, thisMecha.parameters[1] );
				}
				// Every other part is parented to part 0 before part 0 is rotated, so they turn
				// with it as one piece.
				for( int i=1; i<mechaParts.Count; i++ ) {
					mechaParts[i].transform.parent = mechaParts[0].transform;
				}
				// Rotation is skipped for level walls, leaving the existing angle untouched.
				if( diffY != 0 ) mechaParts[0].transform.eulerAngles = new Vector3(0,0,Mathf.Atan2( diffY, dx )*Mathf.Rad2Deg);
				mechaParts[0].transform.parent = transform;
				break;
			case 34: // KingBullet
				// Overwrites parameters 0 to 3 with the integer-truncated corner coordinates.
				thisMecha.parameters[0] = (int)thisMecha.topLeft.x;
				thisMecha.parameters[1] = (int)thisMecha.topLeft.y;
				thisMecha.parameters[2] = (int)thisMecha.topRight.x;
				thisMecha.parameters[3] = (int)thisMecha.topRight.y;
				posX=(thisMecha.topLeft.x+thisMecha.topRight.x)*0.5f;
				posY=thisMecha.topLeft.y;
				float size;
				// size is the absolute value of parameters[5], and the sprite scale is size/480;
				// for example -240 gives a scale of 0.5.
				if( thisMecha.parameters[5] < 0 )
					size = -thisMecha.parameters[5];
				else
					size = thisMecha.parameters[5];
				mechaParts[0].transform.position = new Vector3(posX, posY, posZ+0.1f);
				(mechaParts[0].GetComponent<PartsSet>() as SpriteRoot).SetAnchor( SpriteRoot.ANCHOR_METHOD.UPPER_CENTER );
				mechaParts[0].GetComponent<PartsSet>().SetParts(0,105);
				mechaParts[0].transform.localScale = new Vector3(size/480,size/480,1);
				mechaParts[0].transform.parent = transform;
				if( size < 0 ) size *= -1;
				// The box starts one span to the right of topLeft.x and is size units tall.
				rect = new Rect(thisMecha.topLeft.x+dx,thisMecha.topLeft.y,dx,size);
				RefreshMecha();
				break;
			case 35: // KingBombA
				// Overwrites parameters 0 to 3 with the corner coordinates, as in case 34.
				thisMecha.parameters[0] = (int)thisMecha.topLeft.x;
				thisMecha.parameters[1] = (int)thisMecha.topLeft.y;
				thisMecha.parameters[2] = (int)thisMecha.topRight.x;
				thisMecha.parameters[3] = (int)thisMecha.topRight.y;
				posX=(thisMecha.topLeft.x+thisMecha.topRight.x)*0.5f;
				posY=thisMecha.topLeft.y;
				if( thisMecha.parameters[5] < 0 )
					size = -thisMecha.parameters[5];
				else
					size = thisMecha.parameters[5];
				mechaParts[0].transform.position = new Vector3(posX, posY, posZ+0.1f);
				(mechaParts[0].GetComponent<PartsSet>() as SpriteRoot).SetAnchor( SpriteRoot.ANCHOR_METHOD.UPPER_CENTER );
				mechaParts[0].GetComponent<PartsSet>().SetParts(0,105);
				mechaParts[0].transform.localScale = new Vector3(size/480,size/480,1);
				// The two end pieces sit 10 units inside each end of the span, and part 3 is the
				// middle strip, dx - 40 wide.
				mechaParts[1].transform.position = new Vector3(posX+(-dx/2+10), posY, posZ+0.1f);
				(mechaParts[1].GetComponent<PartsSet>() as SpriteRoot).SetAnchor( SpriteRoot.ANCHOR_METHOD.UPPER_CENTER );
				mechaParts[1].GetComponent<PartsSet>().SetParts(0,106,0,20,20);
				mechaParts[2].transform.position = new Vector3(posX+(dx/2-10), posY, posZ+0.1f);
				(mechaParts[2].GetComponent<PartsSet>() as SpriteRoot).SetAnchor( SpriteRoot.ANCHOR_METHOD.UPPER_CENTER );
				mechaParts[2].GetComponent<PartsSet>().SetParts(0,106,44,20,20);
				mechaParts[3].transform.position = new Vector3(posX, posY, posZ+0.1f);
				(mechaParts[3].GetComponent<PartsSet>() as SpriteRoot).SetAnchor( SpriteRoot.ANCHOR_METHOD.UPPER_CENTER );
				mechaParts[3].GetComponent<PartsSet>().SetParts(0,106,20,24,(int)(dx-40));
				// Parts 0 to 2 become children of part 3, so moving part 3 to posZ - 0.1 next
				// shifts their depth with it.
				mechaParts[0].transform.parent = mechaParts[3].transform;
				mechaParts[1].transform.parent = mechaParts[3].transform;
				mechaParts[2].transform.parent = mechaParts[3].transform;
				mechaParts[3].transform.position = new Vector3(posX,posY, posZ-0.1f);
				mechaParts[3].transform.parent = transform;
				if( size < 0 ) size *= -1;
				// Square box of side size whose left edge is size units left of the centre.
				rect = new Rect(posX-size,posY,size,size);
				RefreshMecha();
				break;
			case 37: //PujaGround
			case 38: //MofuleBoard
			case 39: //PujaBoard
				posX = ( thisMecha.topLeft.x + thisMecha.topRight.x ) * 0.5f;
				// Scale is dx/192, and the sprite is lowered by the same factor.
				posY = thisMecha.topLeft.y-dx/192;
				mechaParts[0].transform.position = new Vector3(posX,posY,posZ);
				mechaParts[0].transform.localScale = new Vector3( dx / 192.0f, dx / 192.0f, 1 );
				// Zero parameters[0] defaults to 1.
				if( thisMecha.parameters[0] == 0 ) thisMecha.parameters[0] = 1;
				mechaParts[0].transform.parent = transform;
				rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y+dx/2, dx, dx);
				RefreshMecha();
				break;
			case 46: // PrincessCrown
				RemoveParts();
				RefreshMecha();
				// One crown per whole 100 units of span, centred at 50, 150 and so on; dx = 350
				// gives 3 crowns at +50, +150 and +250.
				int times = (int)(dx/100f);
				posX = thisMecha.topLeft.x+50f;
				posY = thisMecha.topLeft.y;
				for( int i=0; i<times; i++ ) {
					// The loop indexes mechaParts[i], which matches the crown just added only
					// because RemoveParts emptied the list first.
					mechaParts.Add( Instantiate( prefabPartsSets[0], new Vector3(posX+i*100,posY,posZ), Quaternion.identity ) );
					(mechaParts[i].GetComponent<PartsSet>() as SpriteRoot).SetAnchor( SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER );
					mechaParts[i].GetComponent<PartsSet>().SetParts(0,122);
				}
				mechaParts[0].transform.parent = transform;
				// Box width is times * 100, so a leftover part of a 100-unit step is not included.
				rect = new Rect(thisMecha.topLeft.x,(thisMecha.topLeft.y+100),(times*100),100);
				break;
			case 47: // PrincessCrownSpin
				RemoveParts();
				RefreshMecha();
				times = (int)(dx/100f);
				posX = thisMecha.topLeft.x+50f;
				posY = thisMecha.topLeft.y;
				for( int i=0; i<times; i++ ) {
					// Spinning crowns are raised 100 units and turned 180 degrees about their
					// bottom-centre anchor, then tinted with ITEM_COLOR_6.
					mechaParts.Add( Instantiate( prefabPartsSets[0], new Vector3(posX+i*100,posY+100,posZ), Quaternion.identity ) );
					mechaParts[i].transform.eulerAngles = new Vector3(0,0,180);
					(mechaParts[i].GetComponent<PartsSet>() as SpriteRoot).SetAnchor( SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER );
					mechaParts[i].GetComponent<PartsSet>().SetParts(0,122);
					(mechaParts[i].GetComponent<PartsSet>() as SpriteRoot).SetColor( ITEM_COLOR_6 );
				}
				mechaParts[0].transform.parent = transform;
				rect = new Rect(thisMecha.topLeft.x,(thisMecha.topLeft.y+100),(times*100),100);
				break;
			case 48: // PrincessCrownPurple
				RemoveParts();
				RefreshMecha();
				times = (int)(dx/100f);
				posX = thisMecha.topLeft.x+50f;
				posY = thisMecha.topLeft.y;
				for( int i=0; i<times; i++ ) {
					mechaParts.Add( Instantiate( prefabPartsSets[0], new Vector3(posX+i*100,posY,posZ), Quaternion.identity ) );
					(mechaParts[i].GetComponent<PartsSet>() as SpriteRoot).SetAnchor( SpriteRoot.ANCHOR_METHOD.UPPER_CENTER );
					mechaParts[i].GetComponent<PartsSet>().SetParts(0,122);
					mechaParts[i].transform.eulerAngles = new Vector3(0,0,180);
				}
				mechaParts[0].transform.parent = transform;
				rect = new Rect(thisMecha.topLeft.x,(thisMecha.topLeft.y+100),(times*100),100);
				break;
			case 22: // DummyWall
			case 122: // DummyFloor
				// Local rectangle 50 units tall, centred vertically on the part origin and dx
				// wide; SetUp rebuilds the shape from these vertices.
				Vector3[] vlist = new Vector3[]{
					new Vector3(0,25,0),new Vector3(0,-25,0),
					new Vector3(thisMecha.topRight.x - thisMecha.topLeft.x,-25,0),new Vector3(thisMecha.topRight.x - thisMecha.topLeft.x,25,0)};
				mechaParts[0].GetComponent<WallScript>().vertices = vlist;
				mechaParts[0].GetComponent<WallScript>().SetUp();
				rect = new Rect(thisMecha.topLeft.x,thisMecha.topLeft.y+25,thisMecha.topRight.x - thisMecha.topLeft.x,50);
				break;
			case 100: // Virtualized Thunder
			case 101: // DummyZanki
			case 175: // Virtualized PaintAll
				// The sprite index is 6 offset by parameters[0].
				mechaParts[0].GetComponent<PartsSet>().SetParts(0,6+thisMecha.parameters[0]);
				break;
			case 102: // Virtualized Star
				// Integer division pairs the values: parameters[0] of 2 or 3 both select sprite
				// 19.
				mechaParts[0].GetComponent<PartsSet>().SetParts(0,18+thisMecha.parameters[0]/2);
				break;
			case 1001: // Wall Floor
				WallScript script = mechaParts[0].GetComponent<WallScript>();
				// The depth is forced to zero or below; parameters[0] = 300 gives a bottom edge at
				// -300.
				bottomY = thisMecha.parameters[0];
				if( bottomY > 0 ) bottomY *= -1;
				// Vertex order is top-left, bottom-left, bottom-right, top-right, in local
				// coordinates from the top-left corner.
				script.vertices[0].x = script.vertices[1].x = 0;
				script.vertices[2].x = script.vertices[3].x = thisMecha.topRight.x - thisMecha.topLeft.x;
				script.vertices[1].y = script.vertices[2].y = bottomY;
				script.vertices[0].y = script.vertices[3].y = 0;
				script.SetUp();
				script.transform.position = new Vector3( thisMecha.topLeft.x, thisMecha.topLeft.y, -1 );
				rect = new Rect( thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x-thisMecha.topLeft.x, 4000 );
				RefreshMecha();
				break;
			case 1002: // Wall2 Floor
				RemoveWallParts();
				RefreshMecha();
				// A zero depth defaults to -125 and is stored back into the parameters.
				if( thisMecha.parameters[0] == 0 ) thisMecha.parameters[0] = -125;
				bottomY = thisMecha.parameters[0];
				mechaParts.Add( MakeWall2(13,thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x, thisMecha.topRight.y, bottomY, bottomY, posZ) );
				mechaParts[0].transform.parent = transform;
				// Rect height is the distance between the top and bottomY; topLeft.y = 200 with
				// bottomY = -125 gives 325.
				diffY = bottomY - thisMecha.topLeft.y;
				if( diffY < 0 ) diffY *= -1;
				rect = new Rect( thisMecha.topLeft.x, thisMecha.topLeft.y, dx, diffY );
				break;
			case 1003: // WallTop2 Floor
				RemoveWallParts();
				RefreshMecha();
				bottomY = thisMecha.parameters[0];
				mechaParts.Add( MakeWallTop2(13,thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x, thisMecha.topRight.y, bottomY, 0.05f) );
				mechaParts[0].transform.parent = transform;
				rect = new Rect( thisMecha.topLeft.x, thisMecha.topLeft.y, dx, 125 );
				break;
			case 1004: // Ceiling Floor
				RemoveWallParts();
				RefreshMecha();
				// The ceiling is given an extent of 10000, and its box covers 400 units above the
				// corner.
				mechaParts.Add( MakeCeiling(0,thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x, thisMecha.topRight.y, 10000, 0.05f) );
				mechaParts[0].transform.parent = transform;
				rect = new Rect( thisMecha.topLeft.x, thisMecha.topLeft.y + 400, dx, 400 );
				break;
			case 1005: // Anchor Floor
				posX = thisMecha.topLeft.x;
				posY = thisMecha.topLeft.y;
				mechaParts[0].transform.position = new Vector3( posX,posY,posZ+0.1f );
				// Fixed 200 by 50 box, extending 25 units above the corner.
				rect = new Rect( thisMecha.topLeft.x, thisMecha.topLeft.y+25, 200, 50 );
				break;
			case 1302: // LimitAndParameters Floor
				posX = thisMecha.topLeft.x;
				posY = thisMecha.topLeft.y;
				// Placed at depth -1, unlike most parts, which use posZ.
				mechaParts[0].transform.position = new Vector3( thisMecha.topLeft.x, thisMecha.topLeft.y, -1.0f );
				rect = new Rect( thisMecha.topLeft.x, thisMecha.topLeft.y+25, 200, 50 );
				RefreshMecha();
				break;
			case 1600: // Virtual Slash
			case 1700: // Virtual Burst
			case 1800: // Virtual ItemChange
				posX=(thisMecha.topLeft.x+thisMecha.topRight.x)*0.5f;
				posY=thisMecha.topLeft.y;
				// Depth comes from parameters[1] in hundredths, less 0.1; 30 gives 0.2.
				posZ = thisMecha.parameters[1]*0.01f - 0.1f;
				int width=256;
				// parameters[4] below 50 selects a sprite in set 3, and 50 or more selects set 4
				// at parameters[4] - 50; for example 57 selects sprite 7 of set 4.
				if( thisMecha.parameters[4] < 50 ) {
					mechaParts[0].transform.position = new Vector3( posX, posY, posZ );
					mechaParts[0].GetComponent<PartsSet>().SetParts( 3, thisMecha.parameters[4] );
					width = mechaParts[0].GetComponent<PartsSet>().GetWidth( 3, thisMecha.parameters[4] );
					mechaParts[0].transform.parent = transform;
				} else {
					mechaParts[0].transform.position = new Vector3( posX, posY, posZ );
					mechaParts[0].GetComponent<PartsSet>().SetParts( 4, thisMecha.parameters[4]-50 );
					width = mechaParts[0].GetComponent<PartsSet>().GetWidth( 4, thisMecha.parameters[4]-50 );
					mechaParts[0].transform.parent = transform;
				}
				(mechaParts[0].GetComponent<PartsSet>() as SpriteRoot).SetAnchor( SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER );
				// parameters[3] = 1 turns the part 180 degrees about y, mirroring it, and
				// parameters[2] sets the z rotation in degrees.
				mechaParts[0].transform.localEulerAngles = new Vector3(0,(float)thisMecha.parameters[3]*180, (float)thisMecha.parameters[2]);
				// The scale makes the sprite's native width span dx: dx = 128 with width 256 gives
				// 0.5.
				mechaParts[0].transform.localScale = new Vector3(dx/width, dx/width, 1);
				rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y+dx, dx, dx);
				RefreshMecha();
				break;
			case 2000: // Fixer start Floor
				posX = (thisMecha.topLeft.x + thisMecha.topRight.x)*0.5f;
				posY = thisMecha.topLeft.y;
				// parameters[7] is the total height. The base takes the bottom 68 units, the ball
				// the top 88, and the line fills the gap between them.
				mechaParts[0].GetComponent<PartsSet>().SetParts(0,138,0,100,200,54,44,88);	// Ball
				// With parameters[7] = 300, the line is 144 units long starting at posY + 68, and
				// the ball sits at posY + 212, so its top reaches posY + 300.
				mechaParts[0].transform.position = new Vector3( posX, posY+68+(thisMecha.parameters[7]-68-88), posZ );
				mechaParts[1].GetComponent<PartsSet>().SetParts(0,138,0,100,200,44,10,thisMecha.parameters[7]-88-68);	// Line
				mechaParts[1].transform.position = new Vector3( posX, posY+68, posZ );
				mechaParts[2].GetComponent<PartsSet>().SetParts(0,138,0,100,200,0,56,68);	// Base
				mechaParts[2].transform.position = new Vector3( posX, posY, posZ );
				rect = new Rect( thisMecha.topLeft.x, thisMecha.topLeft.y, dx, thisMecha.parameters[7] );
				RefreshMecha();
				break;
			case 2001: // WallTop3 Floor
				RemoveWallParts();
				RefreshMecha();
				// The wall's bottom lies parameters[4] below the top.
				bottomY = (int)(thisMecha.topLeft.y-thisMecha.parameters[4]);
				mechaParts.Add( MakeWallTop2(11,thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x, thisMecha.topRight.y, bottomY, 0) );
				mechaParts[0].transform.parent = transform;
				rect = new Rect( thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x-thisMecha.topLeft.x, 128 );
				break;
			case 2002: // Wall4 Floor
				RemoveWallParts();
				RefreshMecha();
				diffY = thisMecha.topRight.y - thisMecha.topLeft.y;
				// Same build-flat-then-rotate layout as cases 30 and 31, but with depths offset
				// toward negative z.
				bottomY = (int)(thisMecha.topLeft.y-thisMecha.parameters[1]);
				posX = thisMecha.topLeft.x + Mathf.Sqrt(dx*dx+diffY*diffY);
				posY = thisMecha.topLeft.y;
				if( thisMecha.parameters[3] == 0 ) {
					mechaParts.Add( MakeWallTop2(thisMecha.parameters[2],thisMecha.topLeft.x, posY, posX, posY, bottomY, posZ-0.05f) );
					mechaParts[0].GetComponent<WallScript>().SetAnchor( SpriteRoot.ANCHOR_METHOD.UPPER_LEFT );
					mechaParts.Add( MakeWall2(thisMecha.parameters[2],thisMecha.topLeft.x, posY, posX, posY, bottomY, bottomY, posZ) );
					mechaParts[1].GetComponent<WallScript>().SetAnchor( SpriteRoot.ANCHOR_METHOD.UPPER_LEFT );
					rect = new Rect( thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x-thisMecha.topLeft.x, thisMecha.parameters[1] );
				} else {
					mechaParts.Add( MakeWallTop2(thisMecha.parameters[2],thisMecha.topLeft.x, posY, posX, posY, bottomY, posZ-0.05f) );
					mechaParts[0].GetComponent<WallScript>().SetAnchor( SpriteRoot.ANCHOR_METHOD.UPPER_LEFT );
					mechaParts.Add( MakeWall2(thisMecha.parameters[2],thisMecha.topLeft.x, posY, thisMecha.topLeft.x+10, posY, bottomY, bottomY, posZ-0.04f) );
					mechaParts[1].GetComponent<WallScript>().SetAnchor( SpriteRoot.ANCHOR_METHOD.UPPER_LEFT );
					mechaParts[1].GetComponent<WallScript>().SetColor( SHADOW_COLOR );
					mechaParts.Add( MakeWall2(thisMecha.parameters[2],posX-10, posY, posX, posY, bottomY, bottomY, posZ-0.04f) );
					mechaParts[2].GetComponent<WallScript>().SetAnchor( SpriteRoot.ANCHOR_METHOD.UPPER_LEFT );
					mechaParts[2].GetComponent<WallScript>().SetColor( SHADOW_COLOR );
					mechaParts.Add( MakeWall2(thisMecha.parameters[2],thisMecha.topLeft.x, bottomY-10, posX, bottomY-10, bottomY, bottomY, posZ-0.04f) );
					mechaParts[3].GetComponent<WallScript>().SetAnchor( SpriteRoot.ANCHOR_METHOD.UPPER_LEFT );
					mechaParts[3].GetComponent<WallScript>().SetColor( SHADOW_COLOR );
					mechaParts.Add( MakeWall2(thisMecha.parameters[2],thisMecha.topLeft.x+10, posY, posX-10, posY, bottomY-10, bottomY-10, posZ) );
					mechaParts[4].GetComponent<WallScript>().SetAnchor( SpriteRoot.ANCHOR_METHOD.UPPER_LEFT );
					rect = new Rect( thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x-thisMecha.topLeft.x, thisMecha.parameters[1] );
				}
				for( int i=1; i<mechaParts.Count; i++ ) {
					mechaParts[i].transform.parent = mechaParts[0].transform;
				}
				if( diffY != 0 ) mechaParts[0].transform.eulerAngles = new Vector3(0,0,Mathf.Atan2( diffY, dx )*Mathf.Rad2Deg);
				mechaParts[0].transform.parent = transform;
				break;
			case 2003:	// Zanki2 Floor
				posX = (thisMecha.topLeft.x + thisMecha.topRight.x)*0.5f;
				// Scale is dx/80, and the sprite is lowered by that factor; zero parameters[0]
				// defaults to 1.
				posY = thisMecha.topLeft.y - dx / 80f;
				mechaParts[0].transform.position = new Vector3(posX,posY,posZ);
				mechaParts[0].transform.localScale = new Vector3( dx / 80f, dx / 80f, 1.0f );
				if( thisMecha.parameters[0] == 0 ) thisMecha.parameters[0] = 1;
				rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y+dx/2, dx, dx);
				RefreshMecha();
				break;
			case 2004:	// Misile Floor
				posX = (thisMecha.topLeft.x + thisMecha.topRight.x)*0.5f;
				posY = thisMecha.topLeft.y - dx / 80f;
				mechaParts[0].transform.position = new Vector3(posX,posY,posZ);
				mechaParts[0].transform.localScale = new Vector3( dx / 80f, dx / 80f, 1.0f );
				if( thisMecha.parameters[0] == 0 ) thisMecha.parameters[0] = 1;
				rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y+dx/2, dx, dx);
				RefreshMecha();
				break;
			case 2005:	// Hammer Floor
				posX = (thisMecha.topLeft.x + thisMecha.topRight.x)*0.5f;
				// Scale is dx/312, while the box is dx square (192 * dx/192) and starts half a
				// span above the corner.
				posY = thisMecha.topLeft.y - dx / 312f;
				mechaParts[0].transform.position = new Vector3(posX,posY,posZ);
				mechaParts[0].transform.localScale = new Vector3( dx / 312f, dx / 312f, 1.0f );
				rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y+96*(dx/192f), 192*(dx/192f), 192*(dx/192f));
				RefreshMecha();
				break;
			case 2006: // MofuKun Floor (not used)
				break;
			case 2007: // Block Floor
				posX = (thisMecha.topLeft.x + thisMecha.topRight.x)*0.5f;
				posY = thisMecha.topLeft.y;
				// The block sits 200 units left of the span centre, and the 200-unit box is taken
				// from its new position.
				mechaParts[0].transform.position = new Vector3( posX - 200,posY,posZ );
				rect = new Rect(mechaParts[0].transform.position.x-100, mechaParts[0].transform.position.y+100, 200,200);
				RefreshMecha();
				break;
			case 2008: // FlashingBlockLine Floor
				posX = thisMecha.topLeft.x;
				posY = thisMecha.topLeft.y;
				mechaParts[0].transform.position = new Vector3( posX,posY,posZ+0.1f );
				// The strip is stretched to the full span.
				mechaParts[0].GetComponent<PartsSet>().SetParts(0,146,0,320,(int)(thisMecha.topRight.x - thisMecha.topLeft.x),80,80);
				rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x-thisMecha.topLeft.x, 100);
				RefreshMecha();
				break;
			case 2009: // Wall3 Floor
				RemoveWallParts();
				RefreshMecha();
				if( thisMecha.parameters[0] == 0 ) thisMecha.parameters[0] = -125;
				// The wall reaches down to 10000 units below the top-left corner; the rect height
				// is the absolute value of 10000 - topLeft.y.
				bottomY = 10000;
				mechaParts.Add( MakeWall2(11,thisMecha.topLeft.x, thisMecha.topLeft.y-bottomY, thisMecha.topRight.x, thisMecha.topLeft.y-bottomY, bottomY, bottomY, posZ) );
				mechaParts[0].transform.parent = transform;
				diffY = bottomY - thisMecha.topLeft.y;
				if( diffY < 0 ) diffY *= -1;
				rect = new Rect( thisMecha.topLeft.x, thisMecha.topLeft.y, dx, diffY );
				break;
			case 2010: // Virtualized Zanki2
				posX = (thisMecha.topLeft.x + thisMecha.topRight.x)*0.5f;
				// Scale is dx/156; the box is a fixed 200 units tall.
				posY = thisMecha.topLeft.y - dx / 156f;
				mechaParts[0].transform.position = new Vector3(posX,posY,posZ);
				mechaParts[0].transform.localScale = new Vector3( dx / 156.0f, dx / 156.0f, 1 );
				rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y+dx/2, dx, 200);
				RefreshMecha();
				break;
			case 2011: // KingBoard Floor
				bottomY = 50;
				posX = thisMecha.topLeft.x;
				posY = thisMecha.topLeft.y;
				// The part sits 25 units in from the right end and 23 units below the top.
				mechaParts[0].transform.position = new Vector3( thisMecha.topRight.x-25,posY-23,posZ+0.1f );
				mechaParts[0].GetComponent<PartsSet>().SetParts(0,145);
				rect = new Rect( thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x-thisMecha.topLeft.x, 100 );
				RefreshMecha();
				break;
			case 2012: // Needle Floor
				posX = thisMecha.topLeft.x;
				posY = thisMecha.topLeft.y;
				// Box 320 wide and 320 tall, starting 160 units left of the corner (480/3 and
				// 480*2/3).
				rect = new Rect( thisMecha.topLeft.x-480/3,thisMecha.topLeft.y,480*2/3,320 );
				RefreshMecha();
				break;
			case 2013:	// KilllerMarionette
				posX = thisMecha.topLeft.x;
				posY = thisMecha.topLeft.y;
				(mechaParts[0].GetComponent<PartsSet>() as SpriteRoot).SetAnchor( SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER );
				mechaParts[0].GetComponent<PartsSet>().SetParts(0,149);
				(mechaParts[1].GetComponent<PartsSet>() as SpriteRoot).SetAnchor( SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER );
				mechaParts[1].GetComponent<PartsSet>().SetParts(0,151);
				(mechaParts[2].GetComponent<PartsSet>() as SpriteRoot).SetAnchor( SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER );
				mechaParts[2].GetComponent<PartsSet>().SetParts(0,151);
				(mechaParts[3].GetComponent<PartsSet>() as SpriteRoot).SetAnchor( SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER );
				mechaParts[3].GetComponent<PartsSet>().SetParts(0,152);
				rect = new Rect( thisMecha.topLeft.x-480-240,thisMecha.topLeft.y+320+160,480*3,480 );
				RefreshMecha();
				break;
			case 1520: // Boss2012
			case 1521: // M2_Final
				break;
			case 2014: // DollGhost
				posX = thisMecha.topLeft.x;
				posY = thisMecha.topLeft.y;
				(mechaParts[0].GetComponent<PartsSet>() as SpriteRoot).SetAnchor( SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER );
				mechaParts[0].GetComponent<PartsSet>().SetParts(0,150);
				rect = new Rect( thisMecha.topLeft.x-480-240,thisMecha.topLeft.y+320+160,480*3,480 );
				RefreshMecha();
				break;
			case 2015:  // FlashingBlockLine
				// Same arc-of-planks layout as case 1, but the posts sit 100 units above the
				// corner and different sprites are used.
				posY = thisMecha.topLeft.y+100;
				posX = thisMecha.topLeft.x;
				mechaParts[0].transform.position = new Vector3(posX,posY,posZ);
				posX = thisMecha.topRight.x;
				mechaParts[1].transform.position = new Vector3(posX,posY,posZ);
				rect = new Rect(thisMecha.topLeft.x, (thisMecha.topLeft.y+76+38), thisMecha.topRight.x-thisMecha.topLeft.x, 38*4);
				RefreshMecha();
				for( int i=mechaParts.Count-1; i>=2; i-- ) {
					mechaParts[i].active = false;
					(mechaParts[i].GetComponent<PartsSet>() as SpriteRoot).Delete();
					Destroy(mechaParts[i]);
					mechaParts.RemoveAt(i);
				}
				R = dx * StageData.BRIDGE_R;
				length = (int)(dx/40.0f);
				base_x = (thisMecha.topLeft.x+thisMecha.topRight.x)*0.5f;
				if( ( length & 1 ) == 0 ) {
					base_x -= (int)length/2 * BRIDGE_SIZE - 20;
				} else {
					base_x -= (int)length/2 * BRIDGE_SIZE;
				}
				for( int i=0; i<length; i++ ) {
					posX = base_x + i*BRIDGE_SIZE;
					float diffX = posX - thisMecha.topLeft.x - dx * 0.5f;
					posY = thisMecha.topLeft.y + dx * StageData.BRIDGE_FACTOR - Mathf.Sqrt( R*R-diffX*diffX );
					mechaParts.Add( Instantiate( prefabPartsSets[0], new Vector3(posX,posY,posZ+0.1f), Quaternion.identity ) );
					mechaParts[i+2].GetComponent<PartsSet>().SetParts(0,167,0,100,100,0,50,50);
					mechaParts[i+2].transform.parent = transform;
				}
				mechaParts[1].GetComponent<PartsSet>().SetParts(0,169,0,50,50,0,110,110);
				break;
			case 2016:  // FlashingBlockLine(new)
				// Same layout as case 2015.
				posY = thisMecha.topLeft.y+100;
				posX = thisMecha.topLeft.x;
				mechaParts[0].transform.position = new Vector3(posX,posY,posZ);
				posX = thisMecha.topRight.x;
				mechaParts[1].transform.position = new Vector3(posX,posY,posZ);
				rect = new Rect(thisMecha.topLeft.x, (thisMecha.topLeft.y+76+38), thisMecha.topRight.x-thisMecha.topLeft.x, 38*4);
				RefreshMecha();
				for( int i=mechaParts.Count-1; i>=2; i-- ) {
					mechaParts[i].active = false;
					(mechaParts[i].GetComponent<PartsSet>() as SpriteRoot).Delete();
					Destroy(mechaParts[i]);
					mechaParts.RemoveAt(i);
				}
				R = dx * StageData.BRIDGE_R;
				length = (int)(dx/40.0f);
				base_x = (thisMecha.topLeft.x+thisMecha.topRight.x)*0.5f;
				if( ( length & 1 ) == 0 ) {
					base_x -= (int)length/2 * BRIDGE_SIZE - 20;
				} else {
					base_x -= (int)length/2 * BRIDGE_SIZE;
				}
				for( int i=0; i<length; i++ ) {
					posX = base_x + i*BRIDGE_SIZE;
					float diffX = posX - thisMecha.topLeft.x - dx * 0.5f;
					posY = thisMecha.topLeft.y + dx * StageData.BRIDGE_FACTOR - Mathf.Sqrt( R*R-diffX*diffX );
					mechaParts.Add( Instantiate( prefabPartsSets[0], new Vector3(posX,posY,posZ+0.1f), Quaternion.identity ) );
					mechaParts[i+2].GetComponent<PartsSet>().SetParts(0,167,0,100,100,0,50,50);
					mechaParts[i+2].transform.parent = transform;
				}
				mechaParts[1].GetComponent<PartsSet>().SetParts(0,169,0,50,50,0,110,110);
				break;
			case 2017: // M2_AndSound (not used)
				break;
			case 2018: // NeedleVoice (deleted)
				break;
			case 2019: // Needle (old)
				posX = thisMecha.topLeft.x;
				posY = thisMecha.topLeft.y;
				dx = thisMecha.topRight.x - thisMecha.topLeft.x;
				// The new part is read back as mechaParts[0], so the list must be empty on entry.
				mechaParts.Add( Instantiate( prefabPartsSets[0],
					new Vector3(posX,posY,posZ+0.1f),Quaternion.identity ) );
				(mechaParts[0].GetComponent<PartsSet>() as SpriteRoot).SetAnchor( SpriteRoot.ANCHOR_METHOD.UPPER_LEFT );
				mechaParts[0].GetComponent<PartsSet>().SetParts(0,157,0,64,200,616,1000);
				mechaParts[0].transform.parent = transform;
				// The box's y comes from topRight.y, unlike most cases, which use topLeft.y.
				rect = new Rect( thisMecha.topLeft.x, thisMecha.topRight.y, 200, 500 );
				break;
			case 2020: // BerserkerBellRing
				posX = thisMecha.topLeft.x;
				posY = thisMecha.topLeft.y;
				dx = thisMecha.topRight.x - thisMecha.topLeft.x;
				// A 100-unit square centred on the top-left corner; like case 2019, this expects
				// an empty list.
				mechaParts.Add( Instantiate( prefabPartsSets[0],
					new Vector3(posX,posY,posZ+0.1f),Quaternion.identity ) );
				(mechaParts[0].GetComponent<PartsSet>() as SpriteRoot).SetAnchor( SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER );
				mechaParts[0].GetComponent<PartsSet>().SetParts(0,161,0,80,100,80,100);
				mechaParts[0].transform.parent = transform;
				rect = new Rect( thisMecha.topLeft.x-50, thisMecha.topLeft.y+50, 100, 100 );
				break;
			case 2021: // BitCloud
				posX = ( thisMecha.topLeft.x + thisMecha.topRight.x )*0.5f;
				// Scale is dx/96.
				posY = thisMecha.topLeft.y-dx/96;
				mechaParts[0].transform.position = new Vector3(posX,posY,posZ);
				mechaParts[0].transform.localScale = new Vector3( dx / 96.0f, dx / 96.0f, 1 );
				rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + dx / 2, dx, dx);
				RefreshMecha();
				break;
			case 2022: // MofuCube
				posX = thisMecha.topLeft.x;
				posY = thisMecha.topLeft.y;
				dx = thisMecha.topRight.x - thisMecha.topLeft.x;
				// The part is anchored at its bottom-left, and the box is 100 wide and 200 tall
				// above the corner.
				mechaParts.Add( Instantiate( prefabPartsSets[0],
					new Vector3(posX,posY,posZ+0.1f),Quaternion.identity ) );
				(mechaParts[0].GetComponent<PartsSet>() as SpriteRoot).SetAnchor( SpriteRoot.ANCHOR_METHOD.BOTTOM_LEFT );
				mechaParts[0].GetComponent<PartsSet>().SetParts(0,157,0,96,100,200,200);
				mechaParts[0].transform.parent = transform;
				rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y+200, 100, 200);
				break;
			case 2023: // TeruTeruBozu (not used yet)
				break;
			case 2024: // PrincessBubble (not used yet)
				break;
			case 2025: // SnowyCloud (not used yet)
				break;
			case 2026: // SnowyStar
				posX = (thisMecha.topLeft.x + thisMecha.topRight.x)*0.5f;
				// Scale is dx/100; zero parameters[0] defaults to 1.
				posY = thisMecha.topLeft.y - dx / 100f;
				mechaParts[0].transform.position = new Vector3(posX,posY,posZ);
				mechaParts[0].transform.localScale = new Vector3( dx / 100.0f, dx / 100.0f, 1 );
				if( thisMecha.parameters[0] == 0 ) thisMecha.parameters[0] = 1;
				rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + dx / 2, dx, dx);
				RefreshMecha();
				break;
			case 2027: // SnowyBubbleSee (not used yet)
				break;
			case 2028: // SnowyStartSee (not used yet)
				break;
			case 2029: // DarkCloud (not used yet)
				// Same three-part cloud layout as cases 4 and 5, using sprite set 9.
				posX = thisMecha.topLeft.x;
				posY = thisMecha.topLeft.y;
				for( int i=0; i<3; i++ ) {
					mechaParts[i].transform.position = new Vector3(posX,posY,posZ+0.1f);
					if( i == 1 ) posX += thisMecha.topRight.x - thisMecha.topLeft.x - 16;
					else posX += 8;
				}
				int sizeX = (int)(thisMecha.topRight.x - thisMecha.topLeft.x - 16);
				mechaParts[1].GetComponent<PartsSet>().SetParts(9,0,8,24,sizeX);
				rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x-thisMecha.topLeft.x, 100);
				RefreshMecha();
				break;
			case 2030: // ThunderCloud (not used yet)
				// Same cloud layout as case 2029.
				posX = thisMecha.topLeft.x;
				posY = thisMecha.topLeft.y;
				for( int i=0; i<3; i++ ) {
					mechaParts[i].transform.position = new Vector3(posX,posY,posZ+0.1f);
					if( i == 1 ) posX += thisMecha.topRight.x - thisMecha.topLeft.x - 16;
					else posX += 8;
				}
				sizeX = (int)(thisMecha.topRight.x - thisMecha.topLeft.x - 16);
				mechaParts[1].GetComponent<PartsSet>().SetParts(9,0,8,24,sizeX);
				rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x-thisMecha.topLeft.x, 100);
				RefreshMecha();
				break;
			case 2031: // MofuCloud (not used yet)
				posX = thisMecha.topLeft.x;
				posY = thisMecha.topLeft.y;
				for( int i=0; i<3; i++ ) {
					mechaParts[i].transform.position = new Vector3(posX,posY,posZ+0.1f);
					if( i == 1 ) posX += thisMecha.topRight.x - thisMecha.topLeft.x - 16;
					else posX += 8;
				}
				sizeX = (int)(thisMecha.topRight.x - thisMecha.topLeft.x - 16);
				mechaParts[1].GetComponent<PartsSet>().SetParts(9,0,8,24,sizeX);
				// The box is a fixed 100 by 100 rather than the span width.
				rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, 100, 100);
				RefreshMecha();
				break;
			case 2033: // WallTop4
				break;
			case 2034: // HoneyBoard
				posX = thisMecha.topLeft.x;
				posY = thisMecha.topLeft.y;
				dx = thisMecha.topRight.x - thisMecha.topLeft.x;
				// The sprite index is 5 offset by parameters[0], stretched to the span.
				mechaParts[0].GetComponent<PartsSet>().SetParts(9,5+thisMecha.parameters[0],0,326,(int)dx,0,86,BRIDGE_SIZE);
				rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, dx, 100);
				RefreshMecha();
				break;
			case 2035: // Wand & Stick
				break;
			case 2036: // HammerTree
				RefreshMecha();
				break;
			case 2037: // Koney
				RefreshMecha();
				break;
			case 2038: // HoneyCone
				RefreshMecha();
				break;
			case 2040: // Hone
				RefreshMecha();
				break;
			case 2043: // GolemHoney (not used yet)
				RefreshMecha();
				break;
			case 2039: // MasterGolem (not used yet)
				break;
			case 2041: // Virtualized Hammer
				posX = ( thisMecha.topLeft.x + thisMecha.topRight.x )*0.5f;
				// Scale is dx/320.
				posY = thisMecha.topLeft.y-dx/320;
				mechaParts[0].transform.position = new Vector3(posX,posY,posZ);
				mechaParts[0].transform.localScale = new Vector3( dx / 320.0f, dx / 320.0f, 1 );
				rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + dx / 2, dx, dx);
				RefreshMecha();
				break;
			case 2042: // BalloonFlower
				posX = thisMecha.topLeft.x;
				posY = thisMecha.topLeft.y;
				dx = thisMecha.topRight.x - thisMecha.topLeft.x;
				// Instantiates from prefabPartsSets[9] rather than [0]; as with case 2020, the
				// list must be empty on entry.
				mechaParts.Add( Instantiate( prefabPartsSets[9],
					new Vector3(posX,posY,posZ+0.1f),Quaternion.identity ) );
				(mechaParts[0].GetComponent<PartsSet>() as SpriteRoot).SetAnchor( SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER );
				mechaParts[0].GetComponent<PartsSet>().SetParts(9,11,0,80,100,80,100);
				mechaParts[0].transform.parent = transform;
				rect = new Rect( thisMecha.topLeft.x-50, thisMecha.topLeft.y+50, 100, 100 );
				break;
			case 2044: // Kazekazebo
				break;
			case 2045: // HoneyCloud (copy 2029)
				// Cloud layout using sprite set 13.
				posX = thisMecha.topLeft.x;
				posY = thisMecha.topLeft.y;
				for( int i=0; i<3; i++ ) {
					mechaParts[i].transform.position = new Vector3(posX,posY,posZ+0.1f);
					if( i == 1 ) posX += thisMecha.topRight.x - thisMecha.topLeft.x - 16;
					else posX += 8;
				}
				sizeX = (int)(thisMecha.topRight.x - thisMecha.topLeft.x - 16);
				mechaParts[1].GetComponent<PartsSet>().SetParts(13,0,8,24,sizeX);
				rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x-thisMecha.topLeft.x, 100);
				RefreshMecha();
				break;
			case 2046: // ThunderHoneyCloud (copy 2030)
				// Same as case 2045.
				posX = thisMecha.topLeft.x;
				posY = thisMecha.topLeft.y;
				for( int i=0; i<3; i++ ) {
					mechaParts[i].transform.position = new Vector3(posX,posY,posZ+0.1f);
					if( i == 1 ) posX += thisMecha.topRight.x - thisMecha.topLeft.x - 16;
					else posX += 8;
				}
				sizeX = (int)(thisMecha.topRight.x - thisMecha.topLeft.x - 16);
				mechaParts[1].GetComponent<PartsSet>().SetParts(13,0,8,24,sizeX);
				rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x-thisMecha.topLeft.x, 100);
				RefreshMecha();
				break;
			case 2047: // BitCloud (copy 2031)
				posX = thisMecha.topLeft.x;
				posY = thisMecha.topLeft.y;
				for( int i=0; i<3; i++ ) {
					mechaParts[i].transform.position = new Vector3(posX,posY,posZ+0.1f);
					if( i == 1 ) posX += thisMecha.topRight.x - thisMecha.topLeft.x - 16;
					else posX += 8;
				}
				sizeX = (int)(thisMecha.topRight.x - thisMecha.topLeft.x - 16);
				mechaParts[1].GetComponent<PartsSet>().SetParts(13,0,8,24,sizeX);
				// As in case 2031, the box is a fixed 100 by 100.
				rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, 100, 100);
				RefreshMecha();
				break;
			case 2048: // HoneyHammer
				posX = ( thisMecha.topLeft.x + thisMecha.topRight.x )*0.5f;
				// Scale is dx/320, as in case 2041.
				posY = thisMecha.topLeft.y-dx/320;
				mechaParts[0].transform.position = new Vector3(posX,posY,posZ);
				mechaParts[0].transform.localScale = new Vector3( dx / 320.0f, dx / 320.0f, 1 );
				rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + dx / 2, dx, dx);
				RefreshMecha();
				break;
			case 2052: // HoneyBalloon (not used)
				break;
			case 2053: // HoneyMaker (not used)
				break;
			case 2054: // MilkyShooter (not used)
				break;
			case 2055: // FireJetShooter (not used)
				break;
			case 2056: // ShootingStar
				// Only the bounding box is set; the parts are left as they are.
				rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, dx, dx);
				RefreshMecha();
				break;
			case 2057: // HoneyField
				dx = thisMecha.topRight.x - thisMecha.topLeft.x;
				// parameters[1] is the field's height. Part 0 fills dx by that height, and part 1
				// is a 50-unit strip of the same width.
				bottomY = thisMecha.parameters[1];
				mechaParts[0].GetComponent<PartsSet>().SetParts(14,12,0,100,(int)dx,0,100,bottomY);
				mechaParts[1].GetComponent<PartsSet>().SetParts(14,13,0,200,(int)dx,0,50,50);
				rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, dx, bottomY);
				RefreshMecha();
				break;
			case 2058: // CreamBalloonT (not used)
				break;
			case 2059: // JamBalloon (not used)
				break;
			case 2060: // BiteBalloon (not used)
				break;
		}
	}
}
