/*
 * Builds the on-screen parts of one stage gimmick from a Mecha record. Initialize copies the
 * record's fields into thisMecha and keeps the caller's object in orgMecha. It then switches on
 * mechanicsId to instantiate one or more prefabs into the mechaParts list, where each is anchored,
 * sized, rotated and parented under this controller's transform. Almost every case also sets rect,
 * a bounding rectangle worked out from the record's corners and parameters. Several cases write
 * defaults or clamped values back into the parameters array or the corners. The balance gimmicks
 * instead start a coroutine and add nothing here.
 */
using UnityEngine;

public partial class MechanicsController : MonoBehaviour {

	/// <summary>
	/// Takes the stage record and a size; size is stored and logged first. Every case indexes the
	/// parts it has just added from 0 (mechaParts[0], mechaParts[i] and so on), so the method
	/// assumes mechaParts is empty on entry. Each case leaves rect set, except 1200 and the balance
	/// ids 15/16.
	/// </summary>
	public void Initialize(Mecha mecha, Vector2 size) {
		this.size = size;
		Debug.Log("Mecha Init size = " + size);
		// A null gui is the sign that Unity's Start has not run yet. In that case Start is run
		// here, so its setup is in place before any part is created. When Start has already run,
		// it is not repeated.
		if(gui == null) {
			Start();
		}
		
		// orgMecha keeps the caller's record itself. Cases 2/3 and 35 read corners from it, and
		// case 2 writes to it. thisMecha then receives nine fields one by one, so no other field
		// of the incoming record is copied into thisMecha by this method.
		orgMecha = mecha;
		thisMecha.id = mecha.id;
		thisMecha.mechanicsId = mecha.mechanicsId;
		thisMecha.layer = mecha.layer;
		thisMecha.imageId = mecha.imageId;
		thisMecha.parameters = mecha.parameters;
		thisMecha.angle = mecha.angle;
		thisMecha.scale = mecha.scale;
		thisMecha.topLeft = mecha.topLeft;
		thisMecha.topRight = mecha.topRight;
		
// newX and newY are scratch coordinates that each case fills before instantiating. Z_OFFSET is the
// base depth, and parts are spread around it by small steps such as 0.05 and 0.1 so that
// overlapping sprites keep a fixed order. Cases 1600-1800 and 2036-2043 replace Z_OFFSET from a
// parameter, which affects only the rest of that case.
float newY, newX;
		float Z_OFFSET = 0.95f;
		// Mecha_width is the horizontal span of the record; corners at x 100 and 400 give 300.
		// Most sizes, scales and rects below derive from it. A few cases recompute it with the
		// same formula before use.
		float Mecha_width = thisMecha.topRight.x - thisMecha.topLeft.x;
		// i is declared outside the switch because several cases (1, 32/132, 2012, 2015, 2016,
		// 2056, 2057) read it after their loop. At that point it equals the number of parts the
		// loop added, which is the index of the next part to be appended.
		int i = 0;
		int numOfKousizaa, kousizaaWidth;
		
		// Each case instantiates prefabs, appends them to mechaParts, picks their sprite through
		// PartsSet or WallScript, parents them under this transform and assigns rect. An id with
		// no case falls through with nothing created and rect left as it was.
		switch (thisMecha.mechanicsId)
        {
		// Id 1200 only clears the scratch position: no part is made and rect is not assigned.
		case 1200: 
			newX = 0;
			newY = 0;
			break;
		case 0: // 花
		case 70: // ツタ
			// Flower (0) and ivy (70) share a centred position: x is the midpoint of the two
			// corners and y is 50 less than topLeft.y. Corners 100..300 at y 500 give (200, 450).
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y - 50;
			
			// The id picks both the prefab slot and the SetParts group. The first SetParts
			// argument (0 or 7) matches the prefabPartsSets index used for Instantiate, a pairing
			// most cases below keep.
			if(thisMecha.mechanicsId == 0) {
				this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
				this.mechaParts[0].GetComponent<PartsSet>().SetParts(0, 36);
			}
			else {
				this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[7], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
				this.mechaParts[0].GetComponent<PartsSet>().SetParts(7, 2);
			}			
			this.mechaParts[0].transform.parent = this.transform;

			if(thisMecha.mechanicsId == 0) {
				// The flower gets a fixed 100 by 100 rect. The ivy spans the full corner width and
				// takes its height from entry 3 of PartsSet.getPartsTable(0, 0).
				this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, 100, 100);
			}
			else {
				this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x - thisMecha.topLeft.x, PartsSet.getPartsTable(0, 0)[3]);
			}
			break;
			
		case 1:
			// Bridge: one piece is made per whole 40 units of width, so width 420 gives 10 pieces.
			// A width under 40 gives no pieces, and the later mechaParts[0] access then has no
			// element to replace, so a bridge needs a width of at least 40.
			newY = thisMecha.topLeft.y + 56;
			newX = thisMecha.topLeft.x;		
			float r = Mecha_width*StageData.BRIDGE_R;
			numOfKousizaa = (int)(Mecha_width / 40);
			float startPosX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			// startPosX centres the row on the corners' midpoint. An even count shifts it left by
			// count/2 pieces minus 20; an odd count by count/2 pieces, using integer division, so
			// 7 gives 3. For topLeft.x 0 and width 400 (10 pieces), the first piece sits at 200 -
			// (5*BRIDGE_SIZE - 20).
			if((numOfKousizaa & 1) == 0) {
				startPosX -= numOfKousizaa/2 * BRIDGE_SIZE - 20;
			}
			else {
					startPosX -= numOfKousizaa/2 * BRIDGE_SIZE;
			}
			// bScale is a field reused as the scale of every bridge piece. Resetting both axes to
			// 1 here gives each piece unit scale whatever bScale held before.
			bScale.y = bScale.x = 1;
			for(i = 0; i < numOfKousizaa; i++) {
				newX = startPosX + i*BRIDGE_SIZE;
				float posX = newX - thisMecha.topLeft.x - Mecha_width*0.5f;
				// Pieces follow a circle of radius r = width*BRIDGE_R. posX is a piece's offset
				// from the span's centre, so the centre piece (posX 0) gets the smallest y,
				// topLeft.y + width*BRIDGE_FACTOR - r. y grows toward the ends as the square root
				// shrinks. Mathf.Sqrt of a negative value returns NaN, so every piece needs |posX|
				// <= r.
				newY = thisMecha.topLeft.y + Mecha_width * StageData.BRIDGE_FACTOR - Mathf.Sqrt(r*r - posX*posX);
				this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
				// The piece whose index equals parameters[2] uses sprite 60 instead of 59, but
				// only while parameters[0] is 1. With any other parameters[0], every piece gets
				// 59.
				if(i == thisMecha.parameters[2] && thisMecha.parameters[0] == 1) {
					this.mechaParts[i].GetComponent<PartsSet>().SetParts(0, 60);
				}
				else {
					this.mechaParts[i].GetComponent<PartsSet>().SetParts(0, 59);
				}
				this.mechaParts[i].transform.parent = this.transform;
				// mechaParts[i] is the piece just added only because the list started empty.
				// bScale is applied after parenting, so it is a scale relative to this transform.
				this.mechaParts[i].transform.localScale = bScale;
			}
			
			newY = thisMecha.topLeft.y + 50;
			newX = thisMecha.topLeft.x;
			// After the loop the first piece is destroyed and its slot is reused for the left end
			// post at topLeft.x. The post is drawn at Z_OFFSET rather than Z_OFFSET + 0.1, and the
			// list keeps its count.
			Destroy(mechaParts[0]);
			mechaParts[0] = (GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET), Quaternion.identity);
			mechaParts[0].GetComponent<PartsSet>().SetParts(0, 61);
			mechaParts[0].transform.parent = this.transform;
			
			newX = thisMecha.topRight.x;
			// The right end post is appended and then swapped at once. i equals numOfKousizaa
			// here, which is the index of the part just added, so that placeholder is destroyed
			// and replaced by a post at topRight.x with the same depth as the left post. The list
			// ends with numOfKousizaa + 1 parts, so a 10-piece bridge gives 11.
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			Destroy(mechaParts[i]);
			mechaParts[i] = (GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET), Quaternion.identity);
			mechaParts[i].GetComponent<PartsSet>().SetParts(0, 61);
			mechaParts[i].transform.parent = this.transform;
			
			// The bridge rect spans the full width and is 152 high, with its y 114 (76 + 38) more
			// than topLeft.y.
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + 76 + 38, Mecha_width, 152);
			
			break;
			
		case 2: // 下向きトゲ
		case 3: // 上向きトゲ
			// Downward spikes (2) get a fixed 600-unit width by rewriting orgMecha.topRight.x.
			// This case then reads orgMecha's corners for position and rect, not thisMecha's
			// corners or the Mecha_width computed above.
			if(orgMecha.mechanicsId == 2) {
				orgMecha.topRight.x = orgMecha.topLeft.x + 600;
			}
			newX = (orgMecha.topLeft.x + orgMecha.topRight.x) * 0.5f;
			newY = orgMecha.topLeft.y;
			
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			// The anchor is set to the upper centre before SetParts picks sprite 41 for id 2 or 42
			// for id 3.
			this.mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_CENTER);
		
			if(thisMecha.mechanicsId == 2) {
				this.mechaParts[0].GetComponent<PartsSet>().SetParts(0, 41);
			}
			else {
				this.mechaParts[0].GetComponent<PartsSet>().SetParts(0, 42);
			}
			// For id 2 the width is 600 at this point, so this test makes the rect 75 high. For id
			// 3, the rect chosen here is replaced just below by a fixed 100 by 100 rect at
			// thisMecha's corner.
			if(orgMecha.topRight.x - orgMecha.topLeft.x > 100) {
				this.rect = new Rect(orgMecha.topLeft.x, orgMecha.topLeft.y, orgMecha.topRight.x - orgMecha.topLeft.x, 75);
			}
			else {
				this.rect = new Rect(orgMecha.topLeft.x, orgMecha.topLeft.y, orgMecha.topRight.x - orgMecha.topLeft.x, 100);
			}
		
			if(thisMecha.mechanicsId == 3) {
				this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, 100, 100);
			}
			this.mechaParts[0].transform.parent = this.transform;
			
			break;
			
		case 4: // 右向きトゲ
		case 5: // 左向きトゲ
			// Side spikes are three slices of sprite 55. Each slice is anchored at its upper-left
			// corner, and they are laid end to end from topLeft.x. Ids 4 and 5 produce the same
			// parts here.
			newX = thisMecha.topLeft.x;
			newY = thisMecha.topLeft.y;
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			this.mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			this.mechaParts[0].GetComponent<PartsSet>().SetParts(0, 55, 0, 8, 8);
			newX += 8;
			
			// The middle slice fills the width minus the two 8-unit caps, so width 200 gives
			// kousizaaWidth 184 and the right cap starts at topLeft.x + 192. The third and fourth
			// SetParts arguments of the three slices, 0/8, 8/24 and 32/8, run from 0 to 40 without
			// gaps. A width under 16 makes the middle value negative.
			kousizaaWidth = (int)(Mecha_width - 8-8);
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			this.mechaParts[1].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			this.mechaParts[1].GetComponent<PartsSet>().SetParts(0, 55, 8, 24, kousizaaWidth);
			newX += kousizaaWidth;
			
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			this.mechaParts[2].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			this.mechaParts[2].GetComponent<PartsSet>().SetParts(0, 55, 8+24, 8, 8);
			this.mechaParts[0].transform.parent = this.transform;
			this.mechaParts[1].transform.parent = this.transform;
			this.mechaParts[2].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x - thisMecha.topLeft.x, 100);
			break;
			
		case 6: // まわる
			// The rotating item is one sprite at the midpoint with y 52 less than topLeft.y. It is
			// rotated by angle degrees about z before being parented, and its rect is a fixed 100
			// by 100.
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y - 52;
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			this.mechaParts[0].GetComponent<PartsSet>().SetParts(0, 37);
			this.mechaParts[0].transform.Rotate(0, 0, thisMecha.angle);
			this.mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, 100, 100);
			break;
			
		case 7: // 回転する
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y;
			// Two parts are built. The first is a base anchored at its bottom centre on topLeft.y,
			// at Z_OFFSET - 0.1. The second is a part 100 higher at Z_OFFSET, turned by angle
			// degrees. The rect is 175 high with its y 175 more than topLeft.y.
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET - 0.1f), Quaternion.identity));
			this.mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER);
			this.mechaParts[0].GetComponent<PartsSet>().SetParts(0, 72);
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY + 100, Z_OFFSET), Quaternion.identity));
			this.mechaParts[1].GetComponent<PartsSet>().SetParts(0, 71);
			this.mechaParts[1].transform.Rotate(0, 0, thisMecha.angle);
			this.mechaParts[0].transform.parent = this.transform;
			this.mechaParts[1].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + 175, thisMecha.topRight.x - thisMecha.topLeft.x, 175);
			break;
			
		case 8: // 回天する
		case 72: // 回天するツタ 
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			// The sprite is scaled by width/156, so width 312 doubles it, and y is offset by that
			// same ratio (2 units for width 312). Id 8 uses sprite 56 of set 0; id 72 uses sprite
			// 3 of set 7.
			newY = thisMecha.topLeft.y - Mecha_width/156;
			if(thisMecha.mechanicsId == 8) {
				this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET), Quaternion.identity));
				this.mechaParts[0].GetComponent<PartsSet>().SetParts(0, 56);
			}
			else {
				this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[7], new Vector3(newX, newY, Z_OFFSET), Quaternion.identity));
				this.mechaParts[0].GetComponent<PartsSet>().SetParts(7, 3);			
			}
			// Scale is set before parenting. Unity keeps world scale when a parent is assigned, so
			// the drawn size stays width/156 whatever this transform's scale is.
			this.mechaParts[0].transform.localScale = new Vector3(Mecha_width/156, Mecha_width/156, 1);
			this.mechaParts[0].transform.parent = this.transform;
            
			// The rect is a square of side Mecha_width with its y half a width more than
			// topLeft.y. The same rect is used by the other width-scaled round gimmicks below.
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + Mecha_width/2, Mecha_width, Mecha_width);
			break;
			
		case 9: // 回転する回天
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y - Mecha_width/80;
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET), Quaternion.identity));
			// The sprite index is 73 plus parameters[4], so 0 gives 73 and 2 gives 75, and the
			// scale is width/80. A parameters[0] of 0 is stored back as 1.
			this.mechaParts[0].GetComponent<PartsSet>().SetParts(0, 73 + thisMecha.parameters[4]);
			this.mechaParts[0].transform.localScale = new Vector3(Mecha_width/80, Mecha_width/80, 1);
			if(thisMecha.parameters[0] == 0) {
				thisMecha.parameters[0] = 1;
			}
			this.mechaParts[0].transform.parent = this.transform;
			
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + Mecha_width/2, Mecha_width, Mecha_width);
			break;
			
		case 60: // 回転する回天
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y + Mecha_width/80;
			// Uses prefab slot 6 with a middle-centre anchor, so the rotation by angle turns the
			// sprite about its centre. The world position is assigned again after the rotation, to
			// the same point, before parenting. Here y is offset upward by width/80.
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[6], new Vector3(newX, newY, Z_OFFSET), Quaternion.identity));
			this.mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
			this.mechaParts[0].GetComponent<PartsSet>().SetParts(6, 4);
			
			this.mechaParts[0].transform.eulerAngles = new Vector3(0.0f, 0.0f, thisMecha.angle);
			this.mechaParts[0].transform.position = new Vector3(newX, newY, Z_OFFSET);
			this.mechaParts[0].transform.parent = this.transform;
			
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + Mecha_width/2, Mecha_width, Mecha_width);
			break;
		
		case 10: // 1UP
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			// The 1UP is centred on the midpoint, with y lowered by half the width and scale
			// width/128, so width 64 gives 0.5. It is drawn at Z_OFFSET - 0.1, and its rect stays
			// 100 by 100 whatever the width.
			newY = thisMecha.topLeft.y - Mecha_width*0.5f;
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET - 0.1f), Quaternion.identity));
			this.mechaParts[0].GetComponent<PartsSet>().SetParts(0, 85);
			this.mechaParts[0].transform.localScale = new Vector3(Mecha_width/128, Mecha_width/128, 1);
			this.mechaParts[0].transform.parent = this.transform;
			
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, 100 , 100);
			break;

		case 11: // 跳ね返る
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y - Mecha_width/2;
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			// Sprite index BRIDGE_SIZE is passed as the sprite number. The size arguments are
			// width*2 and width, so a 100-wide record gets 200 and 100.
			this.mechaParts[0].GetComponent<PartsSet>().SetParts(0, BRIDGE_SIZE, 0, 256, (int)Mecha_width*2, 128, (int)Mecha_width); 
		
			// The rotation follows the vector (parameters[4], parameters[5]). Atan2 gives radians
			// and 57.29578 turns them into degrees, so (1, 0) gives 0, (0, 1) gives 90 and (-1, 0)
			// gives 180.
			float rot = Mathf.Atan2(thisMecha.parameters[5], thisMecha.parameters[4]) * 57.29578f;
			this.mechaParts[0].transform.eulerAngles = new Vector3(0.0f, 0.0f, rot);
		
			this.mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, 100 , 100);
			break;
		case 12: // DONT_TOUCH
			// The wall height is topLeft.y - 2000 cast to int, so topLeft.y 2500 gives 500. The
			// signed value goes to MakeWall and MakeWallTop; only the rect uses the adjusted value
			// below.
			int wallHeight = (int)(thisMecha.topLeft.y - 2000);
			mechaParts.Add(MakeWall(0, thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x, thisMecha.topRight.y, wallHeight, 0));
			mechaParts.Add(MakeWallTop(0, thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x, thisMecha.topRight.y, wallHeight, -0.05f));
			// Both wall parts are parented directly to this transform, the cap (index 1) first.
			mechaParts[1].transform.parent = this.transform;
			mechaParts[0].transform.parent = this.transform;
		
			// For the rect, the height is made non-negative and any value under 100 becomes 400.
			// topLeft.y 1950 gives -50, then 50, then 400.
			if(wallHeight < 0) { 
				wallHeight *= -1;
			}
			if( Mathf.Abs(wallHeight) < 100) {
				wallHeight = 400;
			}
		 	rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x - thisMecha.topLeft.x, wallHeight);
		
		break;
		case 13: // STOP
			// parameters[4] is set to 1 every time this gimmick is initialised. The sprite is
			// square, given the width in both size arguments, and centred with y half a width less
			// than topLeft.y.
			thisMecha.parameters[4] = 1;
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y - Mecha_width/2;
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			this.mechaParts[0].GetComponent<PartsSet>().SetParts(0, 13, 0, 96, (int)Mecha_width, 96, (int)Mecha_width);
			this.mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, Mecha_width, Mecha_width);
		break;
		
		case 14: // GO!!下向き
			// Same construction as 13 with sprite 14 instead of 13, and the same forced
			// parameters[4].
			thisMecha.parameters[4] = 1;
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y - Mecha_width/2;
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			this.mechaParts[0].GetComponent<PartsSet>().SetParts(0, 14, 0, 96, (int)Mecha_width, 96, (int)Mecha_width);	
			this.mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x - thisMecha.topLeft.x, Mecha_width);
			break;

		
		case 15: // Balance X
		case 16: // Balance Y
			// Balance gimmicks are built by the createBalance coroutine, which receives the
			// caller's record rather than thisMecha. Nothing is added to mechaParts and rect is
			// not set before Initialize returns.
			StartCoroutine(createBalance(mecha));
		break;
		
		case 17: // 溶岩
		case 71: // 回転する溶岩
			newX = thisMecha.topLeft.x;
			newY = thisMecha.topLeft.y;
		
			// Lava runs diagonally from topLeft to topRight. Here height is topRight.y -
			// topLeft.y, and length is the distance between the corners truncated to int, so a 300
			// by 400 span gives 500.
			float Mecha_height = thisMecha.topRight.y - thisMecha.topLeft.y;		
			int length = (int)Mathf.Sqrt(Mecha_width*Mecha_width + Mecha_height*Mecha_height);
			if(thisMecha.mechanicsId == 17) {
				this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
				this.mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
				this.mechaParts[0].GetComponent<PartsSet>().SetParts(0, 55, 8, 24, length);
			}
			else {
				this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[7], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
				this.mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
				this.mechaParts[0].GetComponent<PartsSet>().SetParts(7, 4, 8, 24, length);
			}
			// The strip is laid flat with its upper-left anchor on topLeft, then turned by
			// Atan2(height, width) in degrees (53.13 for 300 by 400) so its far end reaches
			// topRight. The rect uses Mecha_width as its height, not the diagonal.
			this.mechaParts[0].transform.eulerAngles = new Vector3(0.0f, 0.0f, Mathf.Atan2(Mecha_height, Mecha_width) * 57.29578f);
			this.mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x - thisMecha.topLeft.x, Mecha_width);
			break;
			
			
		case 19: // 次のシーンへ
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y;
			// The scene-exit marker is sprite 116 hung from its top centre at the midpoint of
			// topLeft.y, with a fixed 100 by 100 rect.
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			this.mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_CENTER);
			this.mechaParts[0].GetComponent<PartsSet>().SetParts(0, 116);
			this.mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, 100, 100);
			break;
			
		case 20: // 無敵
			newX = thisMecha.topLeft.x;
			newY = thisMecha.topLeft.y;
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			this.mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.BOTTOM_LEFT);
			// parameters[0] chooses the sprite: 33 when it is 0, 35 for any other value. Cases 120
			// and 121 use the opposite mapping.
			if(thisMecha.parameters[0] == 0) {
				this.mechaParts[0].GetComponent<PartsSet>().SetParts(0, 33);
			}
			else {
				this.mechaParts[0].GetComponent<PartsSet>().SetParts(0, 35);
			}
			this.mechaParts[0].transform.parent = this.transform;
			// The rect is 200 by 200 with its y 200 more than topLeft.y, the same size for both
			// sprite choices.
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + 200, 200, 200);
			break;
		
		case 21: // 敵をやっつける無敵
			newX = thisMecha.topLeft.x;
			newY = thisMecha.topLeft.y;
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			this.mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.BOTTOM_LEFT);
			if(thisMecha.parameters[0] == 0) {
				this.mechaParts[0].GetComponent<PartsSet>().SetParts(0, 33);
			}
			else {
				this.mechaParts[0].GetComponent<PartsSet>().SetParts(0, 35);
			}
			// Id 21 matches id 20 except that the sprite is drawn at half alpha.
			this.mechaParts[0].GetComponent<PartsSet>().SetColor(new Color(1, 1, 1, 0.5f));
			this.mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + 200, 200, 200);
			break;
		
		case 22: // 入れ替え
			newX = thisMecha.topLeft.x;
			newY = thisMecha.topLeft.y;
			// The switch prefab is placed at topLeft with no sprite call. Its rect is 200 by 50
			// with y 25 more than topLeft.y.
			this.mechaParts.Add((GameObject)Instantiate(prefabSwitch, new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			this.mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + 25, 200, 50);
			break;
		
		case 30: // ON/OFF床
		case 31: // ON/OFF天井
			// A parameters[1] of 0 defaults to 125 and is stored back. wallDist is topLeft.y minus
			// that value, so topLeft.y 500 gives 375, and it is passed to the wall builders both
			// as a y coordinate and as a size.
			if(thisMecha.parameters[1] == 0) thisMecha.parameters[1] = 125;
		
			Mecha_height = thisMecha.topRight.y - thisMecha.topLeft.y;		
			int wallDist = (int)(thisMecha.topLeft.y - thisMecha.parameters[1]);
		
			// The floor is laid out level at y = topLeft.y, with its right end newX at the full
			// slope length from topLeft.x (300 by 400 gives 500). It is then rotated below so that
			// it reaches topRight.
			newX = thisMecha.topLeft.x + Mathf.Sqrt(Mecha_width*Mecha_width + Mecha_height*Mecha_height);
			newY = thisMecha.topLeft.y;
			
			// A parameters[3] of 0 builds only a top strip and a body. Any other value builds the
			// top plus four pieces: 10-unit left and right edges, a 10-unit bottom strip at
			// wallDist - 10, and a body inset by 10. The three edge pieces are tinted
			// SHADOW_COLOR. parameters[2] is passed as the first argument to every builder.
			if(thisMecha.parameters[3] == 0) {
				mechaParts.Add(MakeWallTop2(thisMecha.parameters[2], thisMecha.topLeft.x, newY, newX, newY, wallDist, Z_OFFSET + 0.05f));
				mechaParts[0].GetComponent<WallScript>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
				mechaParts.Add(MakeWall2(thisMecha.parameters[2], thisMecha.topLeft.x, newY, newX, newY, wallDist, wallDist, Z_OFFSET + 0.1f));
				mechaParts[1].GetComponent<WallScript>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			
				this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x - thisMecha.topLeft.x, thisMecha.parameters[1]);
			}
			else {
				this.mechaParts.Add(MakeWallTop2(thisMecha.parameters[2], thisMecha.topLeft.x, newY, newX, newY, wallDist, Z_OFFSET + 0.05f));
				this.mechaParts[0].GetComponent<WallScript>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
				this.mechaParts.Add(MakeWall2(thisMecha.parameters[2], thisMecha.topLeft.x, newY, thisMecha.topLeft.x+10, newY, wallDist, wallDist, Z_OFFSET + 0.1f));
				this.mechaParts[1].GetComponent<WallScript>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
				this.mechaParts[1].GetComponent<WallScript>().SetColor(SHADOW_COLOR);
				this.mechaParts.Add(MakeWall2(thisMecha.parameters[2], newX-10, newY, newX, newY, wallDist, wallDist, Z_OFFSET + 0.1f));
				this.mechaParts[2].GetComponent<WallScript>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
				this.mechaParts[2].GetComponent<WallScript>().SetColor(SHADOW_COLOR);
				this.mechaParts.Add(MakeWall2(thisMecha.parameters[2], thisMecha.topLeft.x, wallDist - 10, newX, wallDist - 10, wallDist, wallDist, Z_OFFSET + 0.1f));
				this.mechaParts[3].GetComponent<WallScript>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
				this.mechaParts[3].GetComponent<WallScript>().SetColor(SHADOW_COLOR);
				this.mechaParts.Add(MakeWall2(thisMecha.parameters[2], thisMecha.topLeft.x + 10, newY, newX-10, newY, wallDist-10, wallDist-10, Z_OFFSET + 0.1f));
				this.mechaParts[4].GetComponent<WallScript>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			
				this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x - thisMecha.topLeft.x, thisMecha.parameters[1]);
			}
			// Every piece after the first is parented to the top strip before that strip is
			// rotated, so one rotation of part 0 turns the whole floor about its upper-left
			// anchor. Rotation happens only for a non-zero height. Part 0 is then parented to this
			// transform, which keeps its world placement.
			for(int j=1; j<mechaParts.Count; j++) {
				mechaParts[j].transform.parent = mechaParts[0].transform;
			}
			if(Mecha_height != 0) {
				mechaParts[0].transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(Mecha_height, Mecha_width) * 57.29578f);
			}
			mechaParts[0].transform.parent = this.transform;
		
		break;
		case 32: // ワイン
		case 132:

			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y;
			// Twelve parts are created at topLeft, anchored middle-left and hidden, with no sprite
			// chosen here, and they are not parented in this method. After the loop i is 12.
			// parameters[8] is then set to 1.
			for(i=0; i<12; i++) {
				newX = thisMecha.topLeft.x;
				newY = thisMecha.topLeft.y;
				mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET), Quaternion.identity));
				mechaParts[i].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_LEFT);
				mechaParts[i].SetActive(false);
			}
			thisMecha.parameters[8] = 1;
			// Part 12 is sprite 110, 116 units (78 + 38) left of topLeft.x, and also hidden. The
			// rect is a width-sided square centred horizontally on topLeft.x.
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX-78-38, newY, Z_OFFSET - 0.05f), Quaternion.identity));
			mechaParts[12].GetComponent<PartsSet>().SetParts(0, 110);
			mechaParts[12].SetActive(false);
			
			this.rect = new Rect(thisMecha.topLeft.x - Mecha_width/2, thisMecha.topLeft.y + Mecha_width/2, Mecha_width, Mecha_width);
			// Part 13 is sprite 107 and stays shown; for id 132 it is drawn at 0.2 alpha. After
			// parenting it is moved to 38 left of topLeft.x at Z_OFFSET.
			if(thisMecha.mechanicsId == 32) {
				mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET - 0.05f), Quaternion.identity));
				mechaParts[13].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_LEFT);
				mechaParts[13].GetComponent<PartsSet>().SetParts(0, 107);
			}
		
			else {
				mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET - 0.05f), Quaternion.identity));
				mechaParts[13].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_LEFT);
				mechaParts[13].GetComponent<PartsSet>().SetParts(0, 107);
				mechaParts[13].GetComponent<PartsSet>().SetColor(new Color(1, 1, 1, 0.2f));
			}
			mechaParts[13].transform.parent = this.transform;
			mechaParts[13].transform.position = new Vector3(newX-38, newY, Z_OFFSET);
			
		break;
		
		case 34: // スタートリフレッシュ
			// A zero topRight.x or topRight.y on the caller's record becomes 100, and
			// parameters[2] or parameters[3] is set to 100 alongside it. newX uses the record's
			// corners after these defaults; the rest of the case reads thisMecha.
			if(mecha.topRight.x == 0) {
				mecha.parameters[2] = 100;
				mecha.topRight.x = 100;
			}
			if(mecha.topRight.y == 0) {
				mecha.parameters[3] = 100;
				mecha.topRight.y = 100;
			}			
			
			newX = (mecha.topLeft.x + mecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y;
			float rSize;
			// rSize is the magnitude of parameters[5], so -240 gives 240. The sprite scale is
			// rSize/480, so 240 draws it at half size. The rect is an rSize square centred
			// horizontally on topLeft.x.
			if(thisMecha.parameters[5] < 0) {
				rSize = -thisMecha.parameters[5];
			}
			else {
				rSize = thisMecha.parameters[5];
			}
			
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET), Quaternion.identity));
			mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_CENTER);
			mechaParts[0].GetComponent<PartsSet>().SetParts(0, 105);			
			mechaParts[0].transform.localScale = new Vector3(rSize/480, rSize/480, 1);
			mechaParts[0].transform.parent = this.transform;
			if(rSize < 0) {
				rSize *= -1;
			}
			this.rect = new Rect(thisMecha.topLeft.x - rSize/2, thisMecha.topLeft.y, rSize, rSize);			Debug.Log ("スタートリフレッシュ...:" + rSize);
		break;
		
		case 35: // スタートリフレッシュ移動
			// Same zero-corner defaults as 34, written to the caller's record.
			if(mecha.topRight.x == 0) {
				mecha.parameters[2] = 100;
				mecha.topRight.x = 100;
			}
			if(mecha.topRight.y == 0) {
				mecha.parameters[3] = 100;
				mecha.topRight.y = 100;
			}
			
			newX = (mecha.topLeft.x + mecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y;
			if(thisMecha.parameters[5] < 0) {
				rSize = -thisMecha.parameters[5];
			}
			else {
				rSize = thisMecha.parameters[5];
			}
			
			// Parts 0 to 2 are created around the world origin: the sprite 105 marker at x 70 and
			// two 20-unit end caps at plus or minus (width/2 - 10). The marker's scale follows
			// rSize/480 as in 34.
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(70, 0, 0.01f), Quaternion.identity));
			mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_CENTER);
			mechaParts[0].GetComponent<PartsSet>().SetParts(0, 105);			
			mechaParts[0].transform.localScale = new Vector3(rSize/480, rSize/480, 1);
		
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(-Mecha_width/2+10, 0, 0), Quaternion.identity));
			mechaParts[1].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_CENTER);
			mechaParts[1].GetComponent<PartsSet>().SetParts(0, 106, 0, 20, 20);
			
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(Mecha_width/2-10, 0, 0), Quaternion.identity));
			mechaParts[2].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_CENTER);
			mechaParts[2].GetComponent<PartsSet>().SetParts(0, 106, 44, 20, 20);
		
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(0, 0, 0), Quaternion.identity));
			mechaParts[3].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_CENTER);
			// Part 3, the middle bar, is width - 40 wide and is created at the origin as well.
			mechaParts[3].GetComponent<PartsSet>().SetParts(0, 106, 20, 24, (int)(Mecha_width - 40));
			
			// Parenting keeps world positions, so parts 0 to 2 keep their offsets from part 3.
			// Moving part 3 to (newX, newY, Z_OFFSET - 0.1) then carries them along, so the left
			// cap ends at newX - width/2 + 10. The parenting has to come before the move for this
			// to hold.
			mechaParts[0].transform.parent = mechaParts[3].transform;
			mechaParts[1].transform.parent = mechaParts[3].transform;
			mechaParts[2].transform.parent = mechaParts[3].transform;
			
			mechaParts[3].transform.position = new Vector3(newX, newY, Z_OFFSET - 0.1f);
			mechaParts[3].transform.parent = this.transform;
			if(rSize < 0) {
				rSize *= -1;
			}
			// The rect uses orgMecha's corner, the full width and rSize as its height.
			this.rect = new Rect(orgMecha.topLeft.x, orgMecha.topLeft.y, Mecha_width, rSize);
        	break;
		
		case 36: // 跳ね返る石板
			// The count is twice the whole hundreds of width minus one, with pieces 50 apart from
			// topLeft.x + 50. Width 300 gives 5 pieces at offsets 50 to 250; a width under 100
			// gives -1 and no pieces.
			numOfKousizaa = (int)(Mecha_width / 100) * 2 - 1;
			float startPos = thisMecha.topLeft.x + 50;
			for(int islandNo=0; islandNo < numOfKousizaa; islandNo++) {
				mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(startPos + islandNo*50, thisMecha.topLeft.y, Z_OFFSET), Quaternion.identity));
				mechaParts[islandNo].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_CENTER);
				// The sprite index cycles through 101 to 104, because (parameters[9]/6 + islandNo)
				// & 3 keeps the two low bits. parameters[9] 12 gives a phase of 2, so pieces 0, 1
				// and 2 use 103, 104 and 101.
				mechaParts[islandNo].GetComponent<PartsSet>().SetParts(0, 101+((thisMecha.parameters[9]/6+islandNo)&3), 0, 64, 128, 616, 1232);
				mechaParts[islandNo].transform.parent = this.transform;
			}
			// A parameters[0] of 0 is stored back as 1.
			if(thisMecha.parameters[0] == 0) {
				thisMecha.parameters[0] = 1;
			}
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, 100, 400);
			break;
		
		case 37: // 流星
		case 38: // 流星誰か設置
		case 39: // 区褐色流星
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y;
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET), Quaternion.identity));
			// The frame index steps every 6 of parameters[4] and repeats every 36. Values 4 and 5
			// fold back to 2 and 1, giving the sequence 0, 1, 2, 3, 2, 1. C#'s remainder keeps the
			// sign, so a negative parameters[4] yields a negative index that the fold leaves as it
			// is.
			int id = (thisMecha.parameters[4]/6)%6;
			if(id >= 4) id = 6 - id;
			// Ids 37 and 38 draw from sprite 94 on and id 39 from sprite 90 on. The sprite is
			// scaled by width/192, and a parameters[0] of 0 is stored as 1.
			if(thisMecha.mechanicsId != 39) {
				this.mechaParts[0].GetComponent<PartsSet>().SetParts(0, 94+id);
			}
			else {
				this.mechaParts[0].GetComponent<PartsSet>().SetParts(0, 90+id);
			}
			this.mechaParts[0].transform.localScale = new Vector3(Mecha_width/192, Mecha_width/192, 1);
			if(thisMecha.parameters[0] == 0) {
				thisMecha.parameters[0] = 1;
			}
			this.mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + Mecha_width/2, Mecha_width, Mecha_width);
			break;
		
		case 46: // 溶岩上転
			// There is one lava segment per whole 100 of width, 100 apart and centred 50 into each
			// slot, so width 350 gives pieces at topLeft.x + 50, 150 and 250. The rect width is
			// the count times 100, so a leftover 50 is outside it.
			numOfKousizaa = (int)(Mecha_width / 100);
			startPos = thisMecha.topLeft.x + 50;
			for(int islandNo=0; islandNo < numOfKousizaa; islandNo++) {
				mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(startPos + islandNo*100, thisMecha.topLeft.y, Z_OFFSET), Quaternion.identity));
				mechaParts[islandNo].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER);
				mechaParts[islandNo].GetComponent<PartsSet>().SetParts(0, 122);
				mechaParts[islandNo].transform.parent = this.transform;
			}
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y+100, numOfKousizaa*100, 100);
			break;
		
		case 47: // 溶岩下天
			numOfKousizaa = (int)(Mecha_width / 100);
			startPos = thisMecha.topLeft.x + 50;
			for(int islandNo=0; islandNo < numOfKousizaa; islandNo++) {
				mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], 
				                                       new Vector3(startPos + islandNo*100, thisMecha.topLeft.y+100, Z_OFFSET),
				                                       Quaternion.identity));
				// Id 47 places its pieces 100 higher, turns them 180 degrees about their
				// bottom-centre anchor and tints them ITEM_COLOR_6.
				this.mechaParts[islandNo].transform.eulerAngles = new Vector3(0, 0, 180);
				mechaParts[islandNo].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER);
				mechaParts[islandNo].GetComponent<PartsSet>().SetParts(0, 122);
				this.mechaParts[islandNo].GetComponent<PartsSet>().SetColor(ITEM_COLOR_6);
				mechaParts[islandNo].transform.parent = this.transform;
			}
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y+100, numOfKousizaa*100, 100);
		break;
		
		case 48: // 溶岩反転
			numOfKousizaa = (int)(Mecha_width / 100);
			startPos = thisMecha.topLeft.x + 50;
			for(int islandNo=0; islandNo < numOfKousizaa; islandNo++) {
				mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(startPos + islandNo*100, thisMecha.topLeft.y, Z_OFFSET), Quaternion.identity));
				mechaParts[islandNo].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_CENTER);
				mechaParts[islandNo].GetComponent<PartsSet>().SetParts(0, 122);
				// Id 48 keeps y at topLeft.y but anchors at the upper centre before turning 180
				// degrees, with no tint.
				mechaParts[islandNo].transform.eulerAngles = new Vector3(0, 0, 180);
				mechaParts[islandNo].transform.parent = this.transform;
			}
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y+100, numOfKousizaa*100, 100);
		break;
		
		case 50: // 炎
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			// The flame is drawn width by half the width, so y is lowered by a quarter of the
			// width (32 for width 128). It is drawn at Z_OFFSET + 1 and rotated by angle degrees.
			// Its rect is fixed at 128 by 64.
			newY = thisMecha.topLeft.y - Mecha_width*0.5f/2;
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET+1), Quaternion.identity));
			this.mechaParts[0].GetComponent<PartsSet>().SetParts(0, 64, 0, 128, (int)Mecha_width, 64, (int)(Mecha_width*0.5f));
			this.mechaParts[0].transform.eulerAngles = new Vector3(0.0f, 0.0f, thisMecha.angle);
			this.mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, 128, 64);
			break;
			
		case 175: // メッセージくん (ゴシックW5)
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y;
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			this.mechaParts[0].GetComponent<PartsSet>().SetParts(0, 43);
			// Ids 175, 100 and 101 all draw sprite 43 at the midpoint and differ only in scale
			// (2.5, 0.5 and unscaled) and rect. Case 2035 repeats the layout of 101.
			this.mechaParts[0].transform.localScale = new Vector3(2.5f, 2.5f, 1);
			this.mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + 30, Mecha_width, 80);
			break;
			
		case 100: // メッセージくん (ゴシックW5, 50%)
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y;
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			this.mechaParts[0].GetComponent<PartsSet>().SetParts(0, 43);
			this.mechaParts[0].transform.localScale = new Vector3(0.5f, 0.5f, 1);
			this.mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + 30, Mecha_width, 80);
			break;
			
		case 101: // メッセージくん (ゴシックW5, 上原点)
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y;
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			this.mechaParts[0].GetComponent<PartsSet>().SetParts(0, 43);
			this.mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + 80, Mecha_width, 125);
			break;
			
		case 102: // 1~7coin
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
		case 114:
		case 115:
		case 116:
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y;
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			// Coins draw sprite 21 sized to the width in both size arguments.
			this.mechaParts[0].GetComponent<PartsSet>().SetParts(0, 21, 0, 80, (int)Mecha_width, 80, (int)Mecha_width);
			// The tint comes from ITEM_COLOR indexed by mechanicsId - 102, giving 0 to 14. Index 6
			// goes unused because 108 has its own case, so ITEM_COLOR needs at least 15 entries.
			this.mechaParts[0].GetComponent<PartsSet>().SetColor(ITEM_COLOR[thisMecha.mechanicsId - 102]);
			this.mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + 40, 100, 80);
			break;
		
		case 108: // 魔法のくだもの
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y;
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			// The magic fruit is sprite 15 at a fixed 192 size, independent of the width, with a
			// matching 192 square rect.
			this.mechaParts[0].GetComponent<PartsSet>().SetParts(0, 15, 0, 96, 192, 96, 192);
			this.mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + 96, 192, 192);
		break;
			
		case 120: // 無敵試運転
			newX = thisMecha.topLeft.x;
			newY = thisMecha.topLeft.y;
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			this.mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.BOTTOM_LEFT);
			// This is the test version of 20 with the sprite choice reversed: a parameters[0] of 0
			// shows 35, and anything else shows 33.
			if(thisMecha.parameters[0] == 0) {
				this.mechaParts[0].GetComponent<PartsSet>().SetParts(0, 35);
			}
			else {
				this.mechaParts[0].GetComponent<PartsSet>().SetParts(0, 33);
			}
			this.mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + 200, 200, 200);
			break;
		
		case 121: // 敵をやっつける無敵試運転
			newX = thisMecha.topLeft.x;
			newY = thisMecha.topLeft.y;
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			this.mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.BOTTOM_LEFT);
			// The test version of 21 has the same reversed mapping and sets half alpha before the
			// sprite is chosen.
			this.mechaParts[0].GetComponent<PartsSet>().SetColor(new Color(1, 1, 1, 0.5f));
			if(thisMecha.parameters[0] == 0) {
				this.mechaParts[0].GetComponent<PartsSet>().SetParts(0, 35);
			}
			else {
				this.mechaParts[0].GetComponent<PartsSet>().SetParts(0, 33);
			}
			this.mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + 200, 200, 200);
			break;
		
		case 122: // 入れ替えけん太
			newX = thisMecha.topLeft.x;
			newY = thisMecha.topLeft.y;
			this.mechaParts.Add((GameObject)Instantiate(prefabSwitch, new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			this.mechaParts[0].transform.parent = this.transform;
			// Same switch as 22, tinted magenta through its WallScript.
			this.mechaParts[0].GetComponent<WallScript>().SetColor(Color.magenta);
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + 25, 200, 50);
			break;
		
		case 160:
		case 161:
		case 162:
		case 163: // COMING SOON
		case 170: // wall 
		case 171: // wallバツ印
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y;
			// Ids 160 to 163 use prefab slot 6, and ids 170 and 171 use slot 7. The sprite number
			// within the set follows the id, except that 163 reuses sprite 0 of set 6 like 160.
			// Every variant is sized to the width in both size arguments.
			if(thisMecha.mechanicsId == 160 || thisMecha.mechanicsId == 161 ||
					thisMecha.mechanicsId == 162 || thisMecha.mechanicsId == 163) {
				this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[6], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));			
			}
			else {
				this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[7], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));			
			}
		
			if(thisMecha.mechanicsId == 160) {
				this.mechaParts[0].GetComponent<PartsSet>().SetParts(6, 0, 0, 80, (int)Mecha_width, 80, (int)Mecha_width);
			}
			else if(thisMecha.mechanicsId == 161) {
				this.mechaParts[0].GetComponent<PartsSet>().SetParts(6, 1, 0, 80, (int)Mecha_width, 80, (int)Mecha_width);
			}
			else if(thisMecha.mechanicsId == 162) {
				this.mechaParts[0].GetComponent<PartsSet>().SetParts(6, 2, 0, 80, (int)Mecha_width, 80, (int)Mecha_width);
			}
			else if(thisMecha.mechanicsId == 163) {
				this.mechaParts[0].GetComponent<PartsSet>().SetParts(6, 0, 0, 80, (int)Mecha_width, 80, (int)Mecha_width);
			}
			else if(thisMecha.mechanicsId == 170) {
				this.mechaParts[0].GetComponent<PartsSet>().SetParts(7, 0, 0, 80, (int)Mecha_width, 80, (int)Mecha_width);
			}
			else if(thisMecha.mechanicsId == 171) {
				this.mechaParts[0].GetComponent<PartsSet>().SetParts(7, 1, 0, 80, (int)Mecha_width, 80, (int)Mecha_width);
			}
			this.mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + 40, Mecha_width, 80);
		
			break;
		
		case 180: // マルチテキスト
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y;
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			this.mechaParts[0].GetComponent<PartsSet>().SetParts(0, 43);
			this.mechaParts[0].transform.parent = this.transform;
			// The rect height is entry 175 of PartsSet.getPartsTable(0, 0), and its y is raised by
			// half of that entry.
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + PartsSet.getPartsTable(0, 0)[175]/2, Mecha_width, PartsSet.getPartsTable(0, 0)[175]);
		
		break;
		
		case 198: // 拍車
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f + 40;
			newY = thisMecha.topLeft.y + 256;
			// Prefab slot 1 sprite 6 is placed 40 right of the midpoint and 256 more than
			// topLeft.y, at Z_OFFSET + 0.5. The rect is 512 high.
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[1], new Vector3(newX, newY, Z_OFFSET + 0.5f), Quaternion.identity));
			this.mechaParts[0].GetComponent<PartsSet>().SetParts(1, 6, 0, 64, 64);
			this.mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + 512, Mecha_width, 512);
			break;
		
		case 400: // ドア
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y - 160;
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			// The horizontal door is sprite 66 turned 180 degrees and centred 160 less than
			// topLeft.y. It is active only while parameters[3] is 0, so a non-zero value builds it
			// hidden. Its rect is fixed at 1280 by 320 whatever the width.
			this.mechaParts[0].GetComponent<PartsSet>().SetParts(0, 66, 0, 320, 1280, 80, 320);
			this.mechaParts[0].transform.eulerAngles = new Vector3(0.0f, 0.0f, 180f);
			this.mechaParts[0].active = thisMecha.parameters[3] == 0;
			this.mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, 1280, 320);
			break;
			
		case 401: // ドア
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y - 640;
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			this.mechaParts[0].GetComponent<PartsSet>().SetParts(0, 66, 0, 320, 1280, 80, 320);
			// The vertical door sits 640 less than topLeft.y. A negative parameters[0] turns it to
			// 270 degrees, and zero or positive to 90. It follows the same active rule and has a
			// 320 by 1280 rect.
			if(thisMecha.parameters[0] < 0) {
				this.mechaParts[0].transform.eulerAngles = new Vector3(0.0f, 0.0f, 270f);
			}
			else {
				this.mechaParts[0].transform.eulerAngles = new Vector3(0.0f, 0.0f, 90f);
			}
			this.mechaParts[0].active = thisMecha.parameters[3] == 0;
			this.mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, 320, 1280);
		break;
		
		case 500:
		case 501: // SELTABEX
			newX = thisMecha.topLeft.x;
			newY = thisMecha.topLeft.y;
			// The Seltabex prefab is placed at an absolute z of -0.1, independent of Z_OFFSET.
			this.mechaParts.Add((GameObject)Instantiate(prefabSeltabex, new Vector3(newX, newY, -0.1f), Quaternion.identity));
			int width = 100;
			int height = 100;
			int uPos = 512;
			// id is fixed to 3 here, so the cell is column 3 % 5 = 3 and row 3 / 5 = 0 in a grid
			// of 100-pixel cells starting at u 512. The lower-left pixel becomes (3*100 + 512,
			// 0*(100 + 8) + 100) = (812, 100). The 8 only adds spacing for rows after the first.
			id = 3;
			int tekitouVOffset = height;
			int putX = id%5;
			int putY = id/5;
			int offset_y = 8;
			
			this.mechaParts[0].GetComponent<SimpleSprite>().SetLowerLeftPixel(putX*width+uPos, putY*(tekitouVOffset+offset_y)+height);
			this.mechaParts[0].GetComponent<SimpleSprite>().SetPixelDimensions(width, height);
			this.mechaParts[0].GetComponent<SimpleSprite>().SetSize(100, 100);
			this.mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x - 50, thisMecha.topLeft.y + 100, 100, 100);
		break;
		
		case 1001: // 水
			// The water depth comes from parameters[0] and is forced to zero or below, so 300 and
			// -300 both give -300.
			int waterHeight = thisMecha.parameters[0];
			if(waterHeight > 0) waterHeight *= -1;
			newX = thisMecha.topLeft.x;
			newY = thisMecha.topLeft.y;
			this.mechaParts.Add((GameObject)Instantiate(prefabWater, new Vector3(newX, newY, -0.1f), Quaternion.identity));
			this.mechaParts[0].transform.parent = this.transform;
		
		// The water quad's four vertices are rewritten in local space. Vertices 0 and 1 are at x
		// 0, 2 and 3 at x width, 0 and 3 at y 0, and 1 and 2 at y = depth, giving a width-by-depth
		// rectangle from topLeft. SetUp is called only after all four are edited. A depth of 0
		// gives a flat quad.
		WallScript waterScript = mechaParts[0].GetComponent<WallScript>();
		waterScript.vertices[0].x = waterScript.vertices[1].x = 0;
		waterScript.vertices[2].x = waterScript.vertices[3].x = thisMecha.topRight.x - thisMecha.topLeft.x;
		waterScript.vertices[1].y = waterScript.vertices[2].y = waterHeight;
		waterScript.vertices[0].y = waterScript.vertices[3].y = 0;
		waterScript.SetUp();
		
			// The water rect is a fixed 4000 high, independent of the depth.
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x - thisMecha.topLeft.x, 4000);
		break;
			
		case 1002: // ノコギリ天井設置
			// For the saw ceiling, a parameters[0] of 0 defaults to -125 and is stored back; that
			// value goes to MakeWall2 with style 13. The rect height is the distance between it
			// and topLeft.y, so -125 with topLeft.y 500 gives 625.
			if(thisMecha.parameters[0] == 0) thisMecha.parameters[0] = -125;
			
			int saw_height = thisMecha.parameters[0];
			mechaParts.Add(MakeWall2(13, this.thisMecha.topLeft.x, this.thisMecha.topLeft.y, this.thisMecha.topRight.x, this.thisMecha.topRight.y, saw_height, saw_height, Z_OFFSET));
		
			mechaParts[0].transform.parent = this.transform;
			float hikisu = saw_height -this.thisMecha.topLeft.y;
			
			if(hikisu < 0) hikisu *= -1;
			this.rect = new Rect(this.thisMecha.topLeft.x, this.thisMecha.topLeft.y, this.thisMecha.topRight.x - this.thisMecha.topLeft.x, hikisu);
		break;
		
		case 1003: // ノコギリ設置
			// For the saw floor, parameters[0] goes to MakeWallTop2 unchanged, without the default
			// used for 1002, and the rect is 125 high.
			int saw_top_height = thisMecha.parameters[0];
			mechaParts.Add(MakeWallTop2(13, thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x, thisMecha.topRight.y, saw_top_height, 0.05f));
			mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x - thisMecha.topLeft.x, 125);
		break;
		
		case 1004: // 強制視点修正
			// MakeCeiling receives a size argument of 10000 and a depth of 0.05. The rect is 400
			// high with its y 400 more than topLeft.y.
			mechaParts.Add(MakeCeiling(0, thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x, thisMecha.topRight.y, 10000, 0.05f));
			mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + 400, Mecha_width, 400);
		break;
			
		case 1005: // スイッチブロック
			newX = thisMecha.topLeft.x;
			newY = thisMecha.topLeft.y;
			// Both switch-block ids (1005 and 1302) build the same switch prefab as 22 with the
			// same rect.
			this.mechaParts.Add((GameObject)Instantiate(prefabSwitch, new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			this.mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + 25, 200, 50);
			break;
			
		case 1302: // スイッチブロック
			newX = thisMecha.topLeft.x;
			newY = thisMecha.topLeft.y;
			this.mechaParts.Add((GameObject)Instantiate(prefabSwitch, new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			this.mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + 25, 200, 50);
		break;
		
		case 1600: // スターとんちパーツ
		case 1700: // スターとんちパーツ(メッキ)
		case 1800: // スターシグナル
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y;
		// Z_OFFSET is replaced by a per-part depth of parameters[1] * 0.01 - 0.1, so 50 gives 0.4.
		Z_OFFSET = thisMecha.parameters[1] * 0.01f - 0.1f;
			
			int NORMAL_SPRITE_SIZE = 256;
			// A parameters[4] below 50 selects that sprite from set 3. Values of 50 and above
			// select sprite parameters[4] - 50 from set 4, so 62 gives set 4 sprite 12. The
			// sprite's own width from GetWidth replaces the 256 default.
			if(thisMecha.parameters[4] < 50) {
				mechaParts.Add((GameObject)Instantiate(prefabPartsSets[3], new Vector3(newX, newY, Z_OFFSET), Quaternion.identity));
				mechaParts[0].GetComponent<PartsSet>().SetParts(3, thisMecha.parameters[4]);
				NORMAL_SPRITE_SIZE = mechaParts[0].GetComponent<PartsSet>().GetWidth(3, thisMecha.parameters[4]);
				mechaParts[0].transform.parent = this.transform;
			}
			else {
				mechaParts.Add((GameObject)Instantiate(prefabPartsSets[4], new Vector3(newX, newY, Z_OFFSET), Quaternion.identity));
				mechaParts[0].GetComponent<PartsSet>().SetParts(4, thisMecha.parameters[4]-50);
				NORMAL_SPRITE_SIZE = mechaParts[0].GetComponent<PartsSet>().GetWidth(4, thisMecha.parameters[4]-50);
				mechaParts[0].transform.parent = this.transform;
			}
			
			mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER);
			// A y rotation of parameters[3] * 180 mirrors the sprite when that value is 1, and
			// parameters[2] is a z rotation in degrees. The scale is width over sprite width, so a
			// 256-wide sprite fitted to 128 units gets 0.5.
			mechaParts[0].transform.localEulerAngles = new Vector3(0, thisMecha.parameters[3]*180, thisMecha.parameters[2]);
			mechaParts[0].transform.localScale = new Vector3(Mecha_width/NORMAL_SPRITE_SIZE, Mecha_width/NORMAL_SPRITE_SIZE, 1);
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + Mecha_width, Mecha_width, Mecha_width);
			break;
			
		case 2000: // ロボット
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y;
			// The robot is three slices of sprite 138 stacked from topLeft.y. Part 2 is the base,
			// 68 high; part 1 starts 68 up with a last size argument of parameters[7] - 156; part
			// 0 starts at 68 + parameters[7] - 156 with a last argument of 88. Each last argument
			// equals the gap to the next slice, so the stack totals parameters[7]: 400 gives 68 +
			// 244 + 88.
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY + 68 +(thisMecha.parameters[7]-88-68), Z_OFFSET + 1000), Quaternion.identity));
			mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER);
			mechaParts[0].GetComponent<PartsSet>().SetParts(0, 138, 0, 100, 200, 54, 44, 88);
			mechaParts[0].transform.parent = this.transform;
			Vector3 v = mechaParts[0].transform.parent.position;
			v.Set(mechaParts[0].transform.parent.position.x, mechaParts[0].transform.parent.position.y, mechaParts[0].transform.parent.position.z);

			// Part 1 is created at Z_OFFSET * 1000, while parts 0 and 2 use Z_OFFSET + 1000.
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY + 68, Z_OFFSET* 1000), Quaternion.identity));
			mechaParts[1].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER);
			mechaParts[1].GetComponent<PartsSet>().SetParts(0, 138, 0, 100, 200, 44, 10, thisMecha.parameters[7]-88-68);
			mechaParts[1].transform.parent = this.transform;
			Vector3 v2 = mechaParts[1].transform.parent.position;
			v2.Set(mechaParts[1].transform.parent.position.x, mechaParts[1].transform.parent.position.y, mechaParts[1].transform.parent.position.z);

			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 1000), Quaternion.identity));
			mechaParts[2].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER);
			mechaParts[2].GetComponent<PartsSet>().SetParts(0, 138, 0, 100, 200, 0, 56, 68);
			mechaParts[2].transform.parent = this.transform;
			Vector3 v3 = mechaParts[2].transform.parent.position;
			v3.Set(mechaParts[2].transform.parent.position.x, mechaParts[2].transform.parent.position.y, mechaParts[2].transform.parent.position.z);

			// The rect height is parameters[7], and its y is raised by the same amount.
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + thisMecha.parameters[7], Mecha_width, thisMecha.parameters[7]);
			break;
		
		case 2001: // ロボットトップ
        	// For the robot top, MakeWallTop2 with style 11 builds down to topLeft.y -
        	// parameters[4]. The rect is a fixed 128 high.
        	int wallHeight0 = (int)(thisMecha.topLeft.y - thisMecha.parameters[4]);
			mechaParts.Add(MakeWallTop2(11, thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x, thisMecha.topRight.y, wallHeight0, 0));
			mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x - thisMecha.topLeft.x, 128);
		break;
		
		case 2002: // 枯れる床
			// Same construction as 30/31: a default thickness of 125, a level layout rotated by
			// the slope, and either two pieces or five with shaded edges. The depths differ: the
			// top is at Z_OFFSET - 0.05, the edges at Z_OFFSET - 0.04, the inset body at Z_OFFSET,
			// and the plain body at an absolute 0.
			if(thisMecha.parameters[1] == 0) thisMecha.parameters[1] = 125;
		
			Mecha_height = thisMecha.topRight.y - thisMecha.topLeft.y;		
			wallDist = (int)(thisMecha.topLeft.y - thisMecha.parameters[1]);
		
			newX = thisMecha.topLeft.x + Mathf.Sqrt(Mecha_width*Mecha_width + Mecha_height*Mecha_height);
			newY = thisMecha.topLeft.y;
		
			if(thisMecha.parameters[3] == 0) {
			mechaParts.Add(MakeWallTop2(thisMecha.parameters[2], thisMecha.topLeft.x, newY, newX, newY, wallDist, Z_OFFSET - 0.05f));
			mechaParts[0].GetComponent<WallScript>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			mechaParts.Add(MakeWall2(thisMecha.parameters[2], thisMecha.topLeft.x, newY, newX, newY, wallDist, wallDist, 0));
			mechaParts[1].GetComponent<WallScript>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
		
			rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x - thisMecha.topLeft.x, thisMecha.parameters[1]);
			}
			else {
			mechaParts.Add(MakeWallTop2(thisMecha.parameters[2], thisMecha.topLeft.x, newY, newX, newY, wallDist, Z_OFFSET - 0.05f));
			mechaParts[0].GetComponent<WallScript>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			mechaParts.Add(MakeWall2(thisMecha.parameters[2], thisMecha.topLeft.x, newY, thisMecha.topLeft.x+10, newY, wallDist, wallDist, Z_OFFSET - 0.04f));
			mechaParts[1].GetComponent<WallScript>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			mechaParts[1].GetComponent<WallScript>().SetColor(SHADOW_COLOR);
			mechaParts.Add(MakeWall2(thisMecha.parameters[2], newX-10, newY, newX, newY, wallDist, wallDist, Z_OFFSET - 0.04f));
			mechaParts[2].GetComponent<WallScript>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			mechaParts[2].GetComponent<WallScript>().SetColor(SHADOW_COLOR);
			mechaParts.Add(MakeWall2(thisMecha.parameters[2], thisMecha.topLeft.x, wallDist - 10, newX, wallDist - 10, wallDist, wallDist, Z_OFFSET - 0.04f));
			mechaParts[3].GetComponent<WallScript>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			mechaParts[3].GetComponent<WallScript>().SetColor(SHADOW_COLOR);
			mechaParts.Add(MakeWall2(thisMecha.parameters[2], thisMecha.topLeft.x + 10, newY, newX-10, newY, wallDist-10, wallDist-10,Z_OFFSET));
			mechaParts[4].GetComponent<WallScript>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x - thisMecha.topLeft.x, thisMecha.parameters[1]);
			}
			// As in 30/31, the children are parented to part 0 before its rotation so that they
			// all turn together.
			for(int j=1; j<mechaParts.Count; j++) {
				mechaParts[j].transform.parent = mechaParts[0].transform;
			}
			if(Mecha_height != 0) {
				mechaParts[0].transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(Mecha_height, Mecha_width) * 57.29578f);
			}
			mechaParts[0].transform.parent = this.transform;
		break;

		case 2003: // 回天する回天
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y + Mecha_width/80;
			// Sprite 163 is centred, rotated by angle, scaled by width/80 and then moved from
			// Z_OFFSET + 0.1 to Z_OFFSET. y is offset upward by width/80.
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			this.mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
			this.mechaParts[0].GetComponent<PartsSet>().SetParts(0, 163);
			this.mechaParts[0].transform.eulerAngles = new Vector3(0.0f, 0.0f, thisMecha.angle);
			this.mechaParts[0].transform.localScale = new Vector3(Mecha_width/80, Mecha_width/80, 1);
			this.mechaParts[0].transform.position = new Vector3(newX, newY, Z_OFFSET);
			this.mechaParts[0].transform.parent = this.transform;
			
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + Mecha_width/2, Mecha_width, Mecha_width);
		break;
		
		case 2004: // 回転する回天
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y + Mecha_width/80;
			// Same as 2003 with sprite 170, created directly at Z_OFFSET.
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET), Quaternion.identity));
			this.mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
			this.mechaParts[0].GetComponent<PartsSet>().SetParts(0, 170);
			this.mechaParts[0].transform.eulerAngles = new Vector3(0.0f, 0.0f, thisMecha.angle);
			this.mechaParts[0].transform.localScale = new Vector3(Mecha_width/80, Mecha_width/80, 1);
			this.mechaParts[0].transform.position = new Vector3(newX, newY, Z_OFFSET);
			this.mechaParts[0].transform.parent = this.transform;
			
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + Mecha_width/2, Mecha_width, Mecha_width);
			break;
		
		case 2005: // 上下スプリング
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y;
			
			float newX2 = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			Mecha_width = thisMecha.topRight.x - thisMecha.topLeft.x;
			
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			this.mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
			// 96*2*(width/192) reduces to the width truncated to int, so a 250-wide spring is
			// drawn 250 by 250. The rect uses the same size unrounded, with its y raised by half
			// of it.
			this.mechaParts[0].GetComponent<PartsSet>().SetParts(0, 147, 0, 96, (int)(96*2 * (Mecha_width/192)), 96, (int)(96*2*(Mecha_width/192)));
			this.mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + 96*(Mecha_width/192), 96*2 * (Mecha_width/192), 96*2*(Mecha_width/192));
			break;
		
		case 2006: // 回転する逆へ
			newX = thisMecha.topLeft.x;
			newY = thisMecha.topLeft.y;
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			this.mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
			this.mechaParts[0].GetComponent<PartsSet>().SetParts(0, 153);
			this.mechaParts[0].transform.parent = this.transform;
			// Sprite 153 keeps its own size, centred on topLeft. The 122 by 192 rect is centred
			// horizontally on it (x - 61), with y raised by 96.
			this.rect = new Rect(thisMecha.topLeft.x-61, thisMecha.topLeft.y + 96, 122, 192);
			break;
			
		case 2007: // 回転する横棒
			// parameters[2] is clamped to 90..269 and stored back. The bar's rotation is that
			// value plus 180, so 90 gives 270 and 269 gives 449, which equals 89. The bar is
			// centred 200 left of the midpoint.
			if(thisMecha.parameters[2] > 269) thisMecha.parameters[2] = 269;
			if(thisMecha.parameters[2] < 90) thisMecha.parameters[2] = 90;
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y;
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX-200, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
			mechaParts[0].GetComponent<PartsSet>().SetParts(0, 148, 0, 200, 200, 0, 80, 80);
			mechaParts[0].transform.parent = this.transform;
			mechaParts[0].transform.rotation = Quaternion.Euler(0, 0, thisMecha.parameters[2] + 180);
			// The rect is built from the bar's world position, which parenting keeps. It is a 200
			// square centred horizontally on the bar, with y raised by 100.
			this.rect = new Rect(mechaParts[0].transform.position.x-100, mechaParts[0].transform.position.y + 100, 200, 200);
			break;
		case 1520: // 太陽光線
		case 1521: { // 羽スタート台
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y;
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			this.mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_CENTER);
			this.mechaParts[0].GetComponent<PartsSet>().SetParts(0, 116);
			this.mechaParts[0].transform.parent = this.transform;			
			// Here localScale is set after parenting, so width/100 is relative to this transform's
			// scale. Cases that set scale before parenting keep the world scale instead.
			this.mechaParts[0].transform.localScale = new Vector3(Mecha_width / 100, Mecha_width / 100, 1);
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, Mecha_width, Mecha_width);
		break;}
		
		case 2008: // 浮く足場
			newX = thisMecha.topLeft.x;
			newY = thisMecha.topLeft.y;
			// withMargin adds 5 to both size arguments of every piece except the rightmost. The
			// width band decides how many pieces sprite 146 is split into.
			int withMargin = 5;
		
		// Up to 145 wide there are two pieces split 70/30 of the width. Width 100 gives a left
		// piece at x 0 and a right piece starting at 70 with a size of 30.
		if(Mecha_width <= 145) { 
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET+0.1f), Quaternion.identity));
			mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			mechaParts[0].GetComponent<PartsSet>().SetParts(0, 146, 0, 
			                                                (int)(78+withMargin), 
			                                                (int)((thisMecha.topRight.x - thisMecha.topLeft.x)*0.7f)+withMargin, 
			                                                80, 80);
			mechaParts[0].transform.parent = this.transform;
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX +(thisMecha.topRight.x - thisMecha.topLeft.x)*0.7f, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[1].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			mechaParts[1].GetComponent<PartsSet>().SetParts(0, 146,
			                                                281,																			
			                                                38,
			                                                (int)((thisMecha.topRight.x - thisMecha.topLeft.x)*0.3f),
			                                                80, 80);
			mechaParts[1].transform.parent = this.transform;
		}
		else if(Mecha_width <= 225) { 
			// Up to 225 wide there are two pieces with a 60/40 split, using larger fixed size
			// arguments.
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET+0.1f), Quaternion.identity));
			mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			mechaParts[0].GetComponent<PartsSet>().SetParts(0, 146, 0, 
			                                                (int)(100+withMargin), 
			                                                (int)((thisMecha.topRight.x - thisMecha.topLeft.x)*0.6f)+withMargin, 
			                                                80, 80);
			mechaParts[0].transform.parent = this.transform;
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX +(thisMecha.topRight.x - thisMecha.topLeft.x)*0.6f, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[1].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			mechaParts[1].GetComponent<PartsSet>().SetParts(0, 146,
			                                                241,																			
			                                                77,
			                                                (int)((thisMecha.topRight.x - thisMecha.topLeft.x)*0.4f),
			                                                80, 80);
			mechaParts[1].transform.parent = this.transform;
		}
		else if(Mecha_width <= 320) { 
			// From 225 up to 320 wide, a single piece spans the whole width with no margin.
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET+0.1f), Quaternion.identity));
			mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			mechaParts[0].GetComponent<PartsSet>().SetParts(0, 146, 0, 
			                                                320, 
			                                                (int)(thisMecha.topRight.x - thisMecha.topLeft.x),
			                                                80, 80);
			mechaParts[0].transform.parent = this.transform;
		}
		else if(Mecha_width < 401) { 
			// Below 401 there are four pieces starting at 0, 30, 50 and 70 percent of the width,
			// sized 30, 20, 20 and 30 percent. Width 400 gives starts at 0, 120, 200 and 280.
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET+0.1f), Quaternion.identity));
			mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			mechaParts[0].GetComponent<PartsSet>().SetParts(0, 146, 0, 
			                                                120+withMargin, 
			                                                (int)((thisMecha.topRight.x - thisMecha.topLeft.x)*0.3f)+withMargin, 
			                                                80, 80);
			mechaParts[0].transform.parent = this.transform;
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX +(thisMecha.topRight.x - thisMecha.topLeft.x)*0.3f, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[1].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			mechaParts[1].GetComponent<PartsSet>().SetParts(0, 146,
			                                                60,
			                                                60+withMargin,
			                                                (int)((thisMecha.topRight.x - thisMecha.topLeft.x)*0.2f)+withMargin,
			                                                80, 80);
			mechaParts[1].transform.parent = this.transform;
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX + (thisMecha.topRight.x - thisMecha.topLeft.x)*0.5f, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[2].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			mechaParts[2].GetComponent<PartsSet>().SetParts(0, 146,
			                                                60,
			                                                60+withMargin,
			                                                (int)((thisMecha.topRight.x - thisMecha.topLeft.x)*0.2f)+withMargin,
			                                                80, 80);
			mechaParts[2].transform.parent = this.transform;
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX + (thisMecha.topRight.x - thisMecha.topLeft.x)*0.7f, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[3].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			mechaParts[3].GetComponent<PartsSet>().SetParts(0, 146,
			                                                200,
			                                                120,
			                                                (int)((thisMecha.topRight.x - thisMecha.topLeft.x)*0.3f),
			                                                80, 80);
			mechaParts[3].transform.parent = this.transform;
		}
		else if(Mecha_width <= 501) { 
			// Up to 501 there are four pieces at 0, 13, 50 and 87 percent, sized 13, 37, 37 and 13
			// percent. The two inner pieces differ only in their third argument, 60 and 90.
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET+0.1f), Quaternion.identity));
			mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			mechaParts[0].GetComponent<PartsSet>().SetParts(0, 146, 0, 
			                                                60+withMargin, 
			                                                (int)((thisMecha.topRight.x - thisMecha.topLeft.x)*(0.13f))+withMargin, 
			                                                80, 80);
			mechaParts[0].transform.parent = this.transform;
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX +(thisMecha.topRight.x - thisMecha.topLeft.x)*0.13f, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[1].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			mechaParts[1].GetComponent<PartsSet>().SetParts(0, 146,
			                                                60,
			                                                170+withMargin,
			                                                (int)((thisMecha.topRight.x - thisMecha.topLeft.x)*0.37f)+withMargin,
			                                                80, 80);
			mechaParts[1].transform.parent = this.transform;
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX + (thisMecha.topRight.x - thisMecha.topLeft.x)*0.5f, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[2].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			mechaParts[2].GetComponent<PartsSet>().SetParts(0, 146,
			                                                90,
			                                                170+withMargin,
			                                                (int)((thisMecha.topRight.x - thisMecha.topLeft.x)*0.37f)+withMargin,
			                                                80, 80);
			mechaParts[2].transform.parent = this.transform;
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX + (thisMecha.topRight.x - thisMecha.topLeft.x)*0.87f, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[3].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			mechaParts[3].GetComponent<PartsSet>().SetParts(0, 146,
			                                                260,
			                                                60,
			                                                (int)((thisMecha.topRight.x - thisMecha.topLeft.x)*0.13f),
			                                                80, 80);
			mechaParts[3].transform.parent = this.transform;	
		}
		else {
			// Wider platforms use 235-unit end caps and subSegNum middle pieces filling the width
			// minus 470. subSegNum is (width - 470)/140 truncated plus 1, and each middle piece is
			// (width - 470)/subSegNum wide. For width 800: 330/140 gives 2, so 3 pieces of 110 at
			// x + 235, 345 and 455, and the right cap at 565 ends at 800. The width*(235/width)
			// expressions reduce to 235.
			int subSegNum = (int)((thisMecha.topRight.x - thisMecha.topLeft.x - 470)/140) + 1;
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET+0.1f), Quaternion.identity));
			mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			mechaParts[0].GetComponent<PartsSet>().SetParts(0, 146, 0, 
			                                                235+withMargin, 
			                                                (int)((thisMecha.topRight.x - thisMecha.topLeft.x)*(235f/(thisMecha.topRight.x - thisMecha.topLeft.x))) + withMargin, 
			                                                80, 80);
			mechaParts[0].transform.parent = this.transform;
			int i2=0;
			for(i2=0; i2 < subSegNum; i2++) { 
				mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], 
				                                       new Vector3(newX +(235 + i2*((thisMecha.topRight.x - thisMecha.topLeft.x)*((thisMecha.topRight.x - thisMecha.topLeft.x - 470)/subSegNum)/(thisMecha.topRight.x - thisMecha.topLeft.x))), newY, Z_OFFSET + 0.1f), Quaternion.identity));
				mechaParts[i2+1].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
				mechaParts[i2+1].GetComponent<PartsSet>().SetParts(0, 146,
				                                                90,
				                                                140+withMargin,
				                                                (int)((thisMecha.topRight.x - thisMecha.topLeft.x)*((thisMecha.topRight.x - thisMecha.topLeft.x - 470)/subSegNum)/(thisMecha.topRight.x - thisMecha.topLeft.x))+withMargin,
				                                                80, 80);
				mechaParts[i2+1].transform.parent = this.transform;
			}
			// After the loop i2 equals subSegNum, so the right cap is placed after the last middle
			// piece and lands at index subSegNum + 1.
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], 
			                                       new Vector3(newX +(235 + i2*((thisMecha.topRight.x - thisMecha.topLeft.x)*((thisMecha.topRight.x - thisMecha.topLeft.x - 470)/subSegNum)/(thisMecha.topRight.x - thisMecha.topLeft.x))), newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[i2+1].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			mechaParts[i2+1].GetComponent<PartsSet>().SetParts(0, 146,
			                                                85,
			                                                235,
			                                                (int)((thisMecha.topRight.x - thisMecha.topLeft.x)*(235f/(thisMecha.topRight.x - thisMecha.topLeft.x))),
			                                                80, 80);
			mechaParts[i2+1].transform.parent = this.transform;
		}

		// Every platform width band gets the same 200-high rect.
		this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, Mecha_width, 200);
    break;
		
		case 2009: // 石板の上追加
        // wallHeight, declared in case 12, is reused as 10000. The wall is built along topLeft.y -
        // 10000 with a size of 10000, and its rect is 200 high.
        wallHeight = 10000;
        mechaParts.Add(MakeWall2(11, thisMecha.topLeft.x, thisMecha.topLeft.y-wallHeight, thisMecha.topRight.x, thisMecha.topLeft.y-wallHeight, wallHeight, wallHeight, Z_OFFSET));
        mechaParts[0].transform.parent = this.transform;
        this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + 100, Mecha_width, 200);
		break;
			
		case 2010: // 溶岩
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			// Same layout as 8 with sprite 143 of set 0.
			newY = thisMecha.topLeft.y - Mecha_width/156;
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET), Quaternion.identity));
			this.mechaParts[0].GetComponent<PartsSet>().SetParts(0, 143);
			this.mechaParts[0].transform.localScale = new Vector3(Mecha_width/156, Mecha_width/156, 1);
			this.mechaParts[0].transform.parent = this.transform;
            
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + Mecha_width/2, Mecha_width, Mecha_width);
			break;
			
		case 2011: // ファイア
			int margin = 50;
			newX = thisMecha.topLeft.x;
			newY = thisMecha.topLeft.y;
			Mecha_width = thisMecha.topRight.x - thisMecha.topLeft.x;
		
			// 首
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX - 25, newY - 23, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
			mechaParts[0].GetComponent<PartsSet>().SetParts(0, 145);
			mechaParts[0].transform.parent = this.transform;
			
			// The neck is created at an offset from topLeft and then moved to 25 left of
			// topRight.x, with y 23 less than topLeft.y. The chain below grows from this final
			// position.
			mechaParts[0].transform.position = new Vector3(thisMecha.topRight.x - 25, newY - 23, Z_OFFSET + 0.1f);
			
			// バッドボール
			numOfKousizaa = (int)((thisMecha.topRight.x - thisMecha.topLeft.x - 50)/40);
			// There is one ball per whole 40 of (width - 50), so width 450 gives 10. Each ball is
			// placed 38 units from the previous part's world position, along the direction
			// parameters[6]/10 degrees. The chain therefore starts at the neck, and a value of 900
			// points it along +y. Each ball is rotated to that angle plus 180.
			for(int islandNo=0; islandNo < numOfKousizaa; islandNo++) {
				mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
				mechaParts[islandNo+1].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_RIGHT);
				mechaParts[islandNo+1].GetComponent<PartsSet>().SetParts(0, 144, 0, BRIDGE_SIZE, BRIDGE_SIZE);
				mechaParts[islandNo+1].transform.parent = this.transform;
				
				mechaParts[islandNo+1].transform.position = new Vector3(mechaParts[islandNo+1-1].transform.position.x + Mathf.Cos(Mathf.Deg2Rad*thisMecha.parameters[6]*0.1f)*38, 
					mechaParts[islandNo+1-1].transform.position.y +  Mathf.Sin(Mathf.Deg2Rad*thisMecha.parameters[6]*0.1f)*38, 
					Z_OFFSET + 0.1f);
				mechaParts[islandNo+1].transform.rotation = Quaternion.Euler(0, 0, thisMecha.parameters[6]*0.1f+180);
				
			}
			
			// The fire rect spans the full width and is 100 high at topLeft.
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, Mecha_width, 100);
			break;
			
		case 2012: // てんてんてん
			newX = thisMecha.topLeft.x;
			newY = thisMecha.topLeft.y;
			Mecha_width = thisMecha.topRight.x - thisMecha.topLeft.x;
		
			// chainLength is parameters[5] - 320, with one 117-long link per whole 117 of it, so
			// parameters[5] 600 gives 280 and 2 links. A parameters[5] under 320 gives a negative
			// length, and the int cast turns the count into 0.
			float chainLength = thisMecha.parameters[5]-320;
			int SubSegmentNum = (int)(chainLength/117);
			float Z_LIMIT;
		
			for(i=0; i < SubSegmentNum; i++) {
				if(i != 0) {
					// Each link is 0.01 lower in z than the previous part's world z, and the first
					// starts at Z_OFFSET - 0.1.
					Z_LIMIT = mechaParts[i-1].transform.position.z - 0.01f;
				}
				else {
					Z_LIMIT = Z_OFFSET-0.1f;
				}
				// Every piece lies on a line from topLeft at angle 270 + parameters[1]/10 *
				// cos(parameters[3]/10 degrees), so 300 with parameters[3] 0 gives 300 degrees.
				// Links are placed from the far end inward at chainLength - 117*i, which is 280
				// then 163 in the example.
				mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0],  new Vector3(newX + Mathf.Cos(Mathf.Deg2Rad*(270 + thisMecha.parameters[1]*0.1f*Mathf.Cos(Mathf.Deg2Rad*(thisMecha.parameters[3]*0.1f)))) * (chainLength-(117*i)), 
				                                                               newY + Mathf.Sin(Mathf.Deg2Rad*(270 + thisMecha.parameters[1]*0.1f*Mathf.Cos(Mathf.Deg2Rad*(thisMecha.parameters[3]*0.1f)))) * (chainLength-(117*i)), 
				                                                               Z_LIMIT), Quaternion.identity));
				mechaParts[i].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER);
				mechaParts[i].GetComponent<PartsSet>().SetParts(0, 142, 0, 
				                                                16,
				                                                16,
				                                                128, 128);
				mechaParts[i].transform.parent = this.transform;
				mechaParts[i].transform.rotation = Quaternion.Euler(0, 0,thisMecha.parameters[1]*0.1f*Mathf.Cos(Mathf.Deg2Rad*(thisMecha.parameters[3]*0.1f)));
			}
			if(i != 0) {
				Z_LIMIT = mechaParts[i-1].transform.position.z - 0.01f;
			}
			else {
				Z_LIMIT = Z_OFFSET-0.1f;
			}
			// A final link covers what is left, chainLength - 117*n, and that same value is its
			// size (46 in the example). With a negative chainLength, that size is negative.
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0],  new Vector3(newX + Mathf.Cos(Mathf.Deg2Rad*(270 + thisMecha.parameters[1]*0.1f*Mathf.Cos(Mathf.Deg2Rad*(thisMecha.parameters[3]*0.1f)))) * (chainLength-(117*i)), 
			                                                               newY + Mathf.Sin(Mathf.Deg2Rad*(270 + thisMecha.parameters[1]*0.1f*Mathf.Cos(Mathf.Deg2Rad*(thisMecha.parameters[3]*0.1f)))) * (chainLength-(117*i)), 
				                                                           Z_LIMIT), Quaternion.identity));
			mechaParts[i].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER);
			mechaParts[i].GetComponent<PartsSet>().SetParts(0, 142,   0, 16,16,
			                                                (int)(chainLength-(i)*117),  (int)(chainLength-(i)*117)
			                                                );
			mechaParts[i].transform.parent = this.transform;
			mechaParts[i].transform.rotation = Quaternion.Euler(0, 0,thisMecha.parameters[1]*0.1f*Mathf.Cos(Mathf.Deg2Rad*(thisMecha.parameters[3]*0.1f)));
			// i moves past the last link so that the head, sprite 140, takes the next index. It is
			// placed parameters[5] - 328 along the same direction (272 in the example) and turned
			// by the same swing angle as the links.
			i++;
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX,  newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[i].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_CENTER);
			mechaParts[i].GetComponent<PartsSet>().SetParts(0, 140);
			mechaParts[i].transform.parent = this.transform;
			mechaParts[i].transform.position = new Vector3(newX + Mathf.Cos(Mathf.Deg2Rad*(270 + thisMecha.parameters[1]*0.1f*Mathf.Cos(Mathf.Deg2Rad*(thisMecha.parameters[3]*0.1f)))) * (thisMecha.parameters[5]-320-8), 
			                                               newY + Mathf.Sin(Mathf.Deg2Rad*(270 + thisMecha.parameters[1]*0.1f*Mathf.Cos(Mathf.Deg2Rad*(thisMecha.parameters[3]*0.1f)))) * (thisMecha.parameters[5]-320-8), 
			                                               Z_OFFSET + 0.1f);
			mechaParts[i].transform.rotation = Quaternion.Euler(0, 0,thisMecha.parameters[1]*0.1f*Mathf.Cos(Mathf.Deg2Rad*(thisMecha.parameters[3]*0.1f)));
		
			// The rect is 320 wide, centred on topLeft.x, and parameters[5] high.
			this.rect = new Rect(thisMecha.topLeft.x-320/2, thisMecha.topLeft.y, 320, thisMecha.parameters[5]);
			break;
			
		case 2013: // うわわ
			newX = thisMecha.topLeft.x;
			newY = thisMecha.topLeft.y;
			Mecha_width = thisMecha.topRight.x - thisMecha.topLeft.x;
			
			
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER);
			// Body sprite 149 is anchored at its bottom centre on topLeft with a 320 by 480 size.
			mechaParts[0].GetComponent<PartsSet>().SetParts(0, 149, 0, 960, 1440, 0, 320, 480);
			mechaParts[0].transform.parent = this.transform;
		
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.2f), Quaternion.identity));
			mechaParts[1].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
			// The two side parts of sprite 151 are moved to 78 left and 194 right of topLeft.x, at
			// 102.5 (68 + 34.5) more than topLeft.y, with depth Z_OFFSET - 0.1.
			mechaParts[1].GetComponent<PartsSet>().SetParts(0, 151, 0, 138, 207, 0, 138, 207);
			mechaParts[1].transform.parent = this.transform;
			mechaParts[1].transform.position = new Vector3(newX - 78, newY + 68+34.5f, Z_OFFSET - 0.1f);
		
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.2f), Quaternion.identity));
			mechaParts[2].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
			mechaParts[2].GetComponent<PartsSet>().SetParts(0, 151, 0, 138, 207, 0, 138, 207);
			mechaParts[2].transform.parent = this.transform;
			mechaParts[2].transform.position = new Vector3(newX + 194, newY + 68 + 34.5f, Z_OFFSET - 0.1f);
		
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.3f), Quaternion.identity));
			mechaParts[3].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
			mechaParts[3].GetComponent<PartsSet>().SetParts(0, 152, 0, 204, 306,
			                                                0, 20, 30);
			mechaParts[3].transform.parent = this.transform;
			// Part 3, sprite 152, sits 185 right of the left side part (90 + 45 + 50 with a fixed
			// angle of 0), at the same height and at Z_OFFSET - 0.2.
			mechaParts[3].transform.position = new Vector3(mechaParts[1].transform.position.x + 90+45 + Mathf.Cos(Mathf.Deg2Rad*0) * 50,
			                                               mechaParts[1].transform.position.y +  Mathf.Sin(Mathf.Deg2Rad*0) * 50,
			                                               Z_OFFSET - 0.2f);
			// The 1440 by 480 rect is centred on topLeft.x (x - 720), with its y raised by 480.
			// Case 2014 uses the same rect for its single body part.
			this.rect = new Rect(thisMecha.topLeft.x - 720, thisMecha.topLeft.y + 320+160, 720*2, 320*3/2);
		break;
		
		case 2014: // ボイラー
			newX = thisMecha.topLeft.x;
			newY = thisMecha.topLeft.y;
			Mecha_width = thisMecha.topRight.x - thisMecha.topLeft.x;
			
			
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER);
			mechaParts[0].GetComponent<PartsSet>().SetParts(0, 150, 0, 960, 1440,
			                                                0, 320, 480);
			mechaParts[0].transform.parent = this.transform;
		
			this.rect = new Rect(thisMecha.topLeft.x - 720, thisMecha.topLeft.y + 320+160, 720*2, 320*3/2);
		break;
		
		case 2015: // うわわふくろう
			// Same bridge layout as case 1, with sprite 167 for every piece and sprite 169 for the
			// two end posts. The posts replace the first piece and an appended placeholder exactly
			// as there.
			newY = thisMecha.topLeft.y + 56;
			newX = thisMecha.topLeft.x;
			r = Mecha_width*StageData.BRIDGE_R;
			numOfKousizaa = (int)(Mecha_width / 40);
			startPosX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			if((numOfKousizaa & 1) == 0) {
				startPosX -= numOfKousizaa/2 * BRIDGE_SIZE - 20;
			}
			else {
					startPosX -= numOfKousizaa/2 * BRIDGE_SIZE;
			}
			bScale.y = bScale.x = 1;
			for(i = 0; i < numOfKousizaa; i++) {
				newX = startPosX + i*BRIDGE_SIZE;
				float posX = newX - thisMecha.topLeft.x - Mecha_width*0.5f;
				newY = thisMecha.topLeft.y + Mecha_width * StageData.BRIDGE_FACTOR - Mathf.Sqrt(r*r - posX*posX);
				this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
				if(i == thisMecha.parameters[2] && thisMecha.parameters[0] == 1) {
					this.mechaParts[i].GetComponent<PartsSet>().SetParts(0, 167, 0, 100, 100, 0, 50, 50);
				}
				else {
					this.mechaParts[i].GetComponent<PartsSet>().SetParts(0, 167, 0, 100, 100, 0, 50, 50);
				}
				this.mechaParts[i].transform.parent = this.transform;
				this.mechaParts[i].transform.localScale = bScale;
			}
			
			newY = thisMecha.topLeft.y + 50;
			newX = thisMecha.topLeft.x;
			Destroy(mechaParts[0]);
			mechaParts[0] = (GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET), Quaternion.identity);
			mechaParts[0].GetComponent<PartsSet>().SetParts(0, 169, 0, 50, 50, 0, 110, 110);
			mechaParts[0].transform.parent = this.transform;
			
			newX = thisMecha.topRight.x;
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			Destroy(mechaParts[i]);
			mechaParts[i] = (GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET), Quaternion.identity);
			mechaParts[i].GetComponent<PartsSet>().SetParts(0, 169, 0, 50, 50, 0, 110, 110);
			mechaParts[i].transform.parent = this.transform;
			
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + 76 + 38, thisMecha.topRight.x - thisMecha.topLeft.x, 152);		
		break;
		
		
		case 2016: // がっちん
			// As in 2015, except that the piece at index parameters[2] uses sprite 168 while
			// parameters[0] is 1.
			newY = thisMecha.topLeft.y + 56;
			newX = thisMecha.topLeft.x;
			r = Mecha_width*StageData.BRIDGE_R;
			numOfKousizaa = (int)(Mecha_width / 40);
			startPosX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			if((numOfKousizaa & 1) == 0) {
				startPosX -= numOfKousizaa/2 * BRIDGE_SIZE - 20;
			}
			else {
					startPosX -= numOfKousizaa/2 * BRIDGE_SIZE;
			}
			bScale.y = bScale.x = 1;
			for(i = 0; i < numOfKousizaa; i++) {
				newX = startPosX + i*BRIDGE_SIZE;
				float posX = newX - thisMecha.topLeft.x - Mecha_width*0.5f;
				newY = thisMecha.topLeft.y + Mecha_width * StageData.BRIDGE_FACTOR - Mathf.Sqrt(r*r - posX*posX);
				this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
				if(i == thisMecha.parameters[2] && thisMecha.parameters[0] == 1) {
					this.mechaParts[i].GetComponent<PartsSet>().SetParts(0, 168, 0, 100, 100, 0, 50, 50);
				}
				else {
					this.mechaParts[i].GetComponent<PartsSet>().SetParts(0, 167, 0, 100, 100, 0, 50, 50);
				}
				this.mechaParts[i].transform.parent = this.transform;
				this.mechaParts[i].transform.localScale = bScale;
			}
			
			newY = thisMecha.topLeft.y + 50;
			newX = thisMecha.topLeft.x;
			Destroy(mechaParts[0]);
			mechaParts[0] = (GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET), Quaternion.identity);
			mechaParts[0].GetComponent<PartsSet>().SetParts(0, 169, 0, 50, 50, 0, 110, 110);
			mechaParts[0].transform.parent = this.transform;
			
			newX = thisMecha.topRight.x;
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			Destroy(mechaParts[i]);
			mechaParts[i] = (GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET), Quaternion.identity);
			mechaParts[i].GetComponent<PartsSet>().SetParts(0, 169, 0, 50, 50, 0, 110, 110);
			mechaParts[i].transform.parent = this.transform;
			
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + 76 + 38, thisMecha.topRight.x - thisMecha.topLeft.x, 152);		
		break;
		
		case 2017:
			newX = thisMecha.topLeft.x;
			newY = thisMecha.topLeft.y;
			Mecha_width = thisMecha.topRight.x - thisMecha.topLeft.x;
		
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
			// A small part of sprite 146 is centred on topLeft, with a 200 by 50 rect centred
			// horizontally on it.
			mechaParts[0].GetComponent<PartsSet>().SetParts(0, 146, 30, 1, 200, 78, 1,50);
			mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x - 200/2, thisMecha.topLeft.y + 25, 200, 50);		
		break;
		
		case 2018:
			newX = thisMecha.topLeft.x;
			newY = thisMecha.topLeft.y;
			Mecha_width = thisMecha.topRight.x - thisMecha.topLeft.x;
		
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
			// Sprite 175 of set 0 is centred on topLeft, with a 100 square rect centred on it.
			mechaParts[0].GetComponent<PartsSet>().SetParts(0, 175, 0, 78, 78, 0, 100,100);
			mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x-50, thisMecha.topLeft.y + 50, 100, 100);		
		break;
		
		case 2019:
			newX = thisMecha.topLeft.x;
			newY = thisMecha.topLeft.y;
			Mecha_width = thisMecha.topRight.x - thisMecha.topLeft.x;
		
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			mechaParts[0].GetComponent<PartsSet>().SetParts(0, 157, 0, 
			                                                64, 200,
			                                                616, 1000);
			mechaParts[0].transform.parent = this.transform;
			// This rect takes its y from topRight.y rather than topLeft.y, and is 200 by 500.
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topRight.y, 200, 500);		
		break;
		
		case 2020:
			newX = thisMecha.topLeft.x;
			newY = thisMecha.topLeft.y;
			Mecha_width = thisMecha.topRight.x - thisMecha.topLeft.x;
		
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
			// Sprite 161 is centred on topLeft, with a 100 square rect centred horizontally on it.
			mechaParts[0].GetComponent<PartsSet>().SetParts(0, 161, 0, 
			                                                80, 100,
			                                                80, 100);
			mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x - 50, thisMecha.topLeft.y + 50, 100, 100);		
		break;
		
		
		case 2021: // 上記horizon
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			// Same layout as 8 with sprite 162 and a width/96 scale, so width 192 gives 2.
			newY = thisMecha.topLeft.y - Mecha_width/96;
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET), Quaternion.identity));
			this.mechaParts[0].GetComponent<PartsSet>().SetParts(0, 162);
			this.mechaParts[0].transform.localScale = new Vector3(Mecha_width/96, Mecha_width/96, 1);
			this.mechaParts[0].transform.parent = this.transform;
            
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + Mecha_width/2, Mecha_width, Mecha_width);
			break;
			
		case 2022: // 昇降光学
			newX = thisMecha.topLeft.x;
			newY = thisMecha.topLeft.y;
			Mecha_width = thisMecha.topRight.x - thisMecha.topLeft.x;
		
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.BOTTOM_LEFT);
			// Sprite 165 is anchored at its bottom-left corner on topLeft, with a 100 by 200 rect
			// raised by 200.
			mechaParts[0].GetComponent<PartsSet>().SetParts(0, 165, 0, 
			                                                96, 100,
			                                                200, 200);
			mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + 200, 100, 200);		
		break;
		
		case 2023: // 上原点
			// Same stone-slab row as 36, with -1232 instead of 1232 as the last size argument and
			// a rect raised by 400.
			numOfKousizaa = (int)(Mecha_width / 100) * 2 - 1;
			startPos = thisMecha.topLeft.x + 50;
			for(int islandNo=0; islandNo < numOfKousizaa; islandNo++) {
				mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(startPos + islandNo*50, thisMecha.topLeft.y, Z_OFFSET), Quaternion.identity));
				mechaParts[islandNo].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_CENTER);
				mechaParts[islandNo].GetComponent<PartsSet>().SetParts(0, 101+((thisMecha.parameters[9]/6+islandNo)&3), 0, 64, 128, 616, -1232);
				mechaParts[islandNo].transform.parent = this.transform;
			}
			if(thisMecha.parameters[0] == 0) {
				thisMecha.parameters[0] = 1;
			}
			
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + 400, 100, 400);
			break;
		
		case 2024: // ひっくり返す剣
			newX = thisMecha.topLeft.x;
			newY = thisMecha.topLeft.y;
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			this.mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER);
			this.mechaParts[0].GetComponent<PartsSet>().SetParts(0, 173, 0,
			                                                     50, 75,
			                                                    110, 165);
			this.mechaParts[0].transform.parent = this.transform;
			
			// The second blade part, sprite 174, is offset from the first by (parameters[2],
			// parameters[3]). The rect covers only a 100 square around the first part.
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX + thisMecha.parameters[2], newY+thisMecha.parameters[3], Z_OFFSET + 0.1f), Quaternion.identity));
			this.mechaParts[1].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER);
			this.mechaParts[1].GetComponent<PartsSet>().SetParts(0, 174, 0,
			                                                     50, 75,
			                                                    110, 165);
			this.mechaParts[1].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x - 100/2, thisMecha.topLeft.y + 50+50, 100, 100);		
		break;
			
		case 2026: // LifeUP
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			// Prefab slot 8 sprite 0 is rotated by angle and scaled by width/100, then its
			// position is assigned again after the rotation.
			newY = thisMecha.topLeft.y + Mecha_width/100;
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[8], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
			mechaParts[0].GetComponent<PartsSet>().SetParts(8, 0);
			mechaParts[0].transform.eulerAngles = new Vector3(0.0f, 0.0f, thisMecha.angle);
			mechaParts[0].transform.localScale = new Vector3(Mecha_width/100, Mecha_width/100, 1);
			mechaParts[0].transform.position = new Vector3(newX, newY, Z_OFFSET);
			mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + Mecha_width/2, Mecha_width, Mecha_width);
		break;
		case 2025: // 充0
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y;
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[8], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[0].GetComponent<PartsSet>().SetParts(8, 3, 0, 300, 300, 0, 106, 108);
			// A fixed half scale is used whatever the width. 2027 and 2028 likewise use fixed
			// scales, 0.5 and 0.68, with the same 125 square rect.
			mechaParts[0].transform.localScale = new Vector3(0.5f, 0.5f, 1);
			mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + 62.5f, 125, 125);
			break;
		case 2027: // 充1
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y;
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[8], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[0].GetComponent<PartsSet>().SetParts(8, 4, 0, 280, 280, 0, 90, 92);
			mechaParts[0].transform.localScale = new Vector3(0.5f, 0.5f, 1);
			mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + 62.5f, 125, 125);
			break;
		case 2028: // ペロペロキャンディ
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y;
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[8], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[0].GetComponent<PartsSet>().SetParts(8, 2);
			mechaParts[0].transform.localScale = new Vector3(0.68f, 0.68f, 1);
			mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + 62.5f, 125, 125);
			break;
		case 2029: // つながるツタ
			newX = thisMecha.topLeft.x;
			newY = thisMecha.topLeft.y;
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[9], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			// A three-slice strip in prefab slot 9 with the same layout as 4/5: 8-unit caps and a
			// middle of width - 16. 2030 and 2031 build the identical strip.
			mechaParts[0].GetComponent<PartsSet>().SetParts(9, 0, 0, 8, 8);
			
			newX += 8;
			kousizaaWidth = (int)(Mecha_width - 8-8);
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[9], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[1].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			mechaParts[1].GetComponent<PartsSet>().SetParts(9, 0, 8, 24, kousizaaWidth);
			newX += kousizaaWidth;
			
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[9], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[2].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			mechaParts[2].GetComponent<PartsSet>().SetParts(9, 0, 32, 8, 8);
			mechaParts[0].transform.parent = this.transform;
			mechaParts[1].transform.parent = this.transform;
			mechaParts[2].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x - thisMecha.topLeft.x, 100);
		break;
		
		case 2030: // 充2
			newX = thisMecha.topLeft.x;
			newY = thisMecha.topLeft.y;
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[9], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			mechaParts[0].GetComponent<PartsSet>().SetParts(9, 0, 0, 8, 8);
			
			newX += 8;
			kousizaaWidth = (int)(Mecha_width - 8-8);
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[9], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[1].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			mechaParts[1].GetComponent<PartsSet>().SetParts(9, 0, 8, 24, kousizaaWidth);
			newX += kousizaaWidth;
			
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[9], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[2].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			mechaParts[2].GetComponent<PartsSet>().SetParts(9, 0, 32, 8, 8);
			mechaParts[0].transform.parent = this.transform;
			mechaParts[1].transform.parent = this.transform;
			mechaParts[2].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x - thisMecha.topLeft.x, 100);
		break;
		
		case 2031: // 充3
			newX = thisMecha.topLeft.x;
			newY = thisMecha.topLeft.y;
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[9], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			mechaParts[0].GetComponent<PartsSet>().SetParts(9, 0, 0, 8, 8);
			
			newX += 8;
			kousizaaWidth = (int)(Mecha_width - 8-8);
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[9], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[1].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			mechaParts[1].GetComponent<PartsSet>().SetParts(9, 0, 8, 24, kousizaaWidth);
			newX += kousizaaWidth;
			
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[9], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[2].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			mechaParts[2].GetComponent<PartsSet>().SetParts(9, 0, 32, 8, 8);
			mechaParts[0].transform.parent = this.transform;
			mechaParts[1].transform.parent = this.transform;
			mechaParts[2].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x - thisMecha.topLeft.x, 100);
		break;
		
		case 2032: // TEXT
			// The text marker is sprite 1 of set 9 at the midpoint, with y 50 less than topLeft.y,
			// and a fixed 100 square rect.
			Vector2 midPoint = new Vector2((thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f, thisMecha.topLeft.y - 50);
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[9], new Vector3(midPoint.x, midPoint.y, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[0].GetComponent<PartsSet>().SetParts(9, 1);
			mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, 100, 100);
			break;
		
		case 2033: // TEXT 回転
		mechaParts.Add((GameObject)Instantiate(prefabPartsSets[9], new Vector3((thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f, thisMecha.topLeft.y - 52, Z_OFFSET + 0.1f), Quaternion.identity));
			// The rotating text is sprite 4 of set 9, 52 less than topLeft.y, turned by angle
			// degrees.
			mechaParts[0].GetComponent<PartsSet>().SetParts(9, 4);
			mechaParts[0].transform.eulerAngles = new Vector3(0.0f, 0.0f, thisMecha.angle);
			mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, 100, 100);
			break;
			
		case 2034: // 膨張
			newX = thisMecha.topLeft.x;
			newY = thisMecha.topLeft.y;
			Mecha_width = thisMecha.topRight.x - thisMecha.topLeft.x;
		
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[9], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			// The sprite is 5 + parameters[0] in set 9, stretched to the width, with BRIDGE_SIZE
			// as the last size argument.
			mechaParts[0].GetComponent<PartsSet>().SetParts(9, 5+thisMecha.parameters[0], 0, 
			                                                326, (int)Mecha_width,
			                                                0, 86, BRIDGE_SIZE);
			mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, Mecha_width, 100);
			
			break;
			
		case 2035: // 1UP
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y;
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[0], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			this.mechaParts[0].GetComponent<PartsSet>().SetParts(0, 43);
			this.mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + 80, Mecha_width, 125);
			break;
		
		case 2036: // 移動する炎
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y;
			// As in 1600, Z_OFFSET comes from a parameter, here parameters[3], so 20 gives 0.1.
			// Cases 2036 to 2043 differ only in sprite and size, all from prefab slot 10; 2039
			// keeps the base Z_OFFSET + 0.1.
			Z_OFFSET = thisMecha.parameters[3] * 0.01f - 0.1f;
			
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[10], new Vector3(newX, newY, Z_OFFSET), Quaternion.identity));
			mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER);
			mechaParts[0].GetComponent<PartsSet>().SetParts(10, 0, 0, 
		                                                    91, 91, 0, 
		                                                    200, 200);
			mechaParts[0].transform.parent = this.transform;
			
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + 100, 100, 100);
			break;
		
		case 2037: // 移動する逆へ
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y;
			Z_OFFSET = thisMecha.parameters[3] * 0.01f - 0.1f;
			
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[10], new Vector3(newX, newY, Z_OFFSET), Quaternion.identity));
			mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER);
			mechaParts[0].GetComponent<PartsSet>().SetParts(10, 1, 0, 
			                                                234, 234, 0, 
			                                                170, 170);
			mechaParts[0].transform.parent = this.transform;
			
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + 100, 100, 100);
			break;
			
		case 2038: // 移動するトゲ
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y;
			Z_OFFSET = thisMecha.parameters[3] * 0.01f - 0.1f;

		mechaParts.Add((GameObject)Instantiate(prefabPartsSets[10], new Vector3(newX, newY, Z_OFFSET), Quaternion.identity));
		mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER);
		mechaParts[0].GetComponent<PartsSet>().SetParts(10, 2, 0, 
		                                                    176, 176, 0, 
		                                                    200, 200);
		mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + 100, 100, 100);
		break;
		
		case 2040: // 移動するツタ
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y ;
			Z_OFFSET = thisMecha.parameters[3] * 0.01f - 0.1f;

		mechaParts.Add((GameObject)Instantiate(prefabPartsSets[10], new Vector3(newX, newY, Z_OFFSET), Quaternion.identity));
		mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER);
		mechaParts[0].GetComponent<PartsSet>().SetParts(10, 3, 0, 
		                                                    164, 164, 0, 
		                                                    200, 200);
		mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + 100, 100, 100);
		break;
		
		case 2043: // 移動するひっくり返す剣
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y;
			Z_OFFSET = thisMecha.parameters[3] * 0.01f - 0.1f;

		mechaParts.Add((GameObject)Instantiate(prefabPartsSets[10], new Vector3(newX, newY, Z_OFFSET), Quaternion.identity));
		mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER);
		mechaParts[0].GetComponent<PartsSet>().SetParts(10, 4, 0, 
		                                                    187, 187, 0, 
		                                                    154, 154);
		mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + 100, 100, 100);
		break;
		
		case 2039: // 移動する溶岩
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y;

		mechaParts.Add((GameObject)Instantiate(prefabPartsSets[10], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
		mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER);
		mechaParts[0].GetComponent<PartsSet>().SetParts(10, 5, 0, 
		                                                    170, 100, 0, 
		                                                    200, 120);
		mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + 100, 100, 100);
		break;
		
		case 2041: // うわわ
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			// Scaled by width/320 (64*5), with y offset by the same ratio, using sprite 10 of set
			// 9.
			newY = thisMecha.topLeft.y - Mecha_width/(64*5);
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[9], new Vector3(newX, newY, Z_OFFSET), Quaternion.identity));
			this.mechaParts[0].GetComponent<PartsSet>().SetParts(9, 10);
			this.mechaParts[0].transform.localScale = new Vector3(Mecha_width/(64*5), Mecha_width/(64*5), 1);
			this.mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + Mecha_width/2, Mecha_width, Mecha_width);
			break;
		case 2042: // ひっくり返す剣 from 石板
			newX = thisMecha.topLeft.x;
			newY = thisMecha.topLeft.y;
			Mecha_width = thisMecha.topRight.x - thisMecha.topLeft.x;
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[9], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
			mechaParts[0].GetComponent<PartsSet>().SetParts(9, 11, 0,
			                                                80, 100,
			                                                80, 100);
			mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x - 100/2, thisMecha.topLeft.y + 50, 100, 100);		
		break;
	
		case 2044: // TEXT 回転
		mechaParts.Add((GameObject)Instantiate(prefabPartsSets[11], new Vector3((thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f, thisMecha.topLeft.y - 52, Z_OFFSET + 0.1f), Quaternion.identity));
			// From here on, prefab slot 11 is paired with SetParts group 13, and from 2055 slot 12
			// is paired with group 14. Each pair is used consistently by every case that uses that
			// slot.
			mechaParts[0].GetComponent<PartsSet>().SetParts(13, 4);
			mechaParts[0].transform.eulerAngles = new Vector3(0.0f, 0.0f, thisMecha.angle);
			mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, 100, 100);
			break;
			
		case 2045: // 充0
			newX = thisMecha.topLeft.x;
			newY = thisMecha.topLeft.y;
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[11], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			// The same three-slice strip as 2029, in the slot 11 / group 13 set. 2046 and 2047
			// build the identical strip.
			mechaParts[0].GetComponent<PartsSet>().SetParts(13, 0, 0, 8, 8);
			
			newX += 8;
			kousizaaWidth = (int)(Mecha_width - 8-8);
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[11], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[1].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			mechaParts[1].GetComponent<PartsSet>().SetParts(13, 0, 8, 24, kousizaaWidth);
			newX += kousizaaWidth;
			
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[11], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[2].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			mechaParts[2].GetComponent<PartsSet>().SetParts(13, 0, 32, 8, 8);
			mechaParts[0].transform.parent = this.transform;
			mechaParts[1].transform.parent = this.transform;
			mechaParts[2].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x - thisMecha.topLeft.x, 100);
		break;
		
		case 2046: // 充1
			newX = thisMecha.topLeft.x;
			newY = thisMecha.topLeft.y;
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[11], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			mechaParts[0].GetComponent<PartsSet>().SetParts(13, 0, 0, 8, 8);
			
			newX += 8;
			kousizaaWidth = (int)(Mecha_width - 8-8);
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[11], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[1].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			mechaParts[1].GetComponent<PartsSet>().SetParts(13, 0, 8, 24, kousizaaWidth);
			newX += kousizaaWidth;
			
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[11], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[2].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			mechaParts[2].GetComponent<PartsSet>().SetParts(13, 0, 32, 8, 8);
			mechaParts[0].transform.parent = this.transform;
			mechaParts[1].transform.parent = this.transform;
			mechaParts[2].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x - thisMecha.topLeft.x, 100);
		break;
		
		case 2047: // 充2
			newX = thisMecha.topLeft.x;
			newY = thisMecha.topLeft.y;
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[11], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			mechaParts[0].GetComponent<PartsSet>().SetParts(13, 0, 0, 8, 8);
			
			newX += 8;
			kousizaaWidth = (int)(Mecha_width - 8-8);
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[11], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[1].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			mechaParts[1].GetComponent<PartsSet>().SetParts(13, 0, 8, 24, kousizaaWidth);
			newX += kousizaaWidth;
			
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[11], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[2].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			mechaParts[2].GetComponent<PartsSet>().SetParts(13, 0, 32, 8, 8);
			mechaParts[0].transform.parent = this.transform;
			mechaParts[1].transform.parent = this.transform;
			mechaParts[2].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, thisMecha.topRight.x - thisMecha.topLeft.x, 100);
		break;
		
		case 2048: // うわわ
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y - Mecha_width/(64*5);
			this.mechaParts.Add((GameObject)Instantiate(prefabPartsSets[11], new Vector3(newX, newY, Z_OFFSET), Quaternion.identity));
			// Same layout as 2041 with sprite 5 of group 13.
			this.mechaParts[0].GetComponent<PartsSet>().SetParts(13, 5);
			this.mechaParts[0].transform.localScale = new Vector3(Mecha_width/(64*5), Mecha_width/(64*5), 1);
			this.mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y + Mecha_width/2, Mecha_width, Mecha_width);
			break;
		
		case 2051: // TEXT
			Vector2 newMidPoint = new Vector2((thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f, thisMecha.topLeft.y - 50);
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[11], new Vector3(newMidPoint.x, newMidPoint.y, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[0].GetComponent<PartsSet>().SetParts(13, 1);
			mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, 100, 100);
			break;
		case 2052: // テキストクリア
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y;
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[11], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			// Ids 2052 to 2054 differ only in sprite 11, 12 or 13 of group 13, each with a 100
			// square rect raised by 50.
			mechaParts[0].GetComponent<PartsSet>().SetParts(13, 11, 0, 64, 128,
			                                                64, 128);
			mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y +50, 100, 100);
			break;
			
		case 2053: // テキストコンバータ
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y;
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[11], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[0].GetComponent<PartsSet>().SetParts(13, 12, 0, 64, 128,
			                                                64, 128);
			mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y +50, 100, 100);
			break;
		
		case 2054: // テキストリセット
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y;
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[11], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[0].GetComponent<PartsSet>().SetParts(13, 13, 0, 64, 128,
			                                                64, 128);
			mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y +50, 100, 100);
			break;
		
		case 2049: // ドア
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y - 160;
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[11], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			// Same doors as 400 and 401, using sprite 6 of group 13 and the same parameters[3]
			// active rule.
			mechaParts[0].GetComponent<PartsSet>().SetParts(13, 6, 0, 320, 1280, 80, 320);
			mechaParts[0].transform.eulerAngles = new Vector3(0.0f, 0.0f, 180f);
			mechaParts[0].active = thisMecha.parameters[3] == 0;
			mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, 1280, 320);
			break;
			
		case 2050: // ドア
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y - 640;
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[11], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[0].GetComponent<PartsSet>().SetParts(13, 6, 0, 320, 1280, 80, 320);
			if(thisMecha.parameters[0] < 0) {
				mechaParts[0].transform.eulerAngles = new Vector3(0.0f, 0.0f, 270f);
			}
			else {
				mechaParts[0].transform.eulerAngles = new Vector3(0.0f, 0.0f, 90f);
			}
			mechaParts[0].active = thisMecha.parameters[3] == 0;
			mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, 320, 1280);
		break;
		
		
		case 2055: // 強制視点修正タワー
			newX = thisMecha.topLeft.x;
			newY = thisMecha.topLeft.y;
			Mecha_width = thisMecha.topRight.x - thisMecha.topLeft.x;
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[12], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
			// A small tower part is centred on topLeft, with a 200 by 50 rect centred horizontally
			// on it.
			mechaParts[0].GetComponent<PartsSet>().SetParts(14, 0, 0, 
			                                                4, 200,
			                                                0, 4, 50);
			mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x-200/2, thisMecha.topLeft.y + 25, 200, 50);		
		break;
		
		case 2056: // 天井
			newX = thisMecha.topLeft.x;
			newY = thisMecha.topLeft.y;
			Mecha_width = thisMecha.topRight.x - thisMecha.topLeft.x;
			// The ceiling has one 200-wide tile per whole 200 of width, then a remainder piece of
			// width - count*200 at x + count*200. Width 450 gives two tiles and a 50 piece at x +
			// 400, and an exact multiple leaves a zero-width last piece. A width under 200 gets a
			// single piece spanning the width.
			numOfKousizaa = (int)Mecha_width / 200;
			if(numOfKousizaa < 1) {
				mechaParts.Add((GameObject)Instantiate(prefabPartsSets[12], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
				mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
				mechaParts[0].GetComponent<PartsSet>().SetParts(14, 3, 0, 
			                                                (int)Mecha_width/2, (int)Mecha_width,
			                                                0, BRIDGE_SIZE, 100);
				mechaParts[0].transform.parent = this.transform;
			}
			else {
				for(i = 0; i < numOfKousizaa; i++) {
					mechaParts.Add((GameObject)Instantiate(prefabPartsSets[12], new Vector3(newX + i*200, newY, Z_OFFSET + 0.1f), Quaternion.identity));
					mechaParts[i].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
					mechaParts[i].GetComponent<PartsSet>().SetParts(14, 3, 0, 
			                                                100, 200,
			                                                0, BRIDGE_SIZE, 100);
					mechaParts[i].transform.parent = this.transform;
				}
				mechaParts.Add((GameObject)Instantiate(prefabPartsSets[12], new Vector3(newX + i*200, newY, Z_OFFSET + 0.1f), Quaternion.identity));
				mechaParts[i].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
				mechaParts[i].GetComponent<PartsSet>().SetParts(14, 3, 0, 
			                                                (int)((Mecha_width - numOfKousizaa*200)/2), (int)Mecha_width-numOfKousizaa*200,
			                                                0, BRIDGE_SIZE, 100);
				mechaParts[i].transform.parent = this.transform;
			}
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, Mecha_width, 100);
		break;
		
		case 2057: // 天井
			newX = thisMecha.topLeft.x;
			newY = thisMecha.topLeft.y;
			Mecha_width = thisMecha.topRight.x - thisMecha.topLeft.x;
			// A backing part, sprite 12, spans the width, with parameters[1] used as both its size
			// argument and the rect height. Sprite 13 tiles then follow the 200-unit scheme of
			// 2056, shifted to index i + 1 and placed at Z_OFFSET + 0.09.
			r = thisMecha.parameters[1];
			numOfKousizaa = (int)(Mecha_width / 200);
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[12], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[0].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			mechaParts[0].GetComponent<PartsSet>().SetParts(14, 12, 0, 
			                                                100, (int)Mecha_width,
			                                                0, 100, (int)r);
			mechaParts[0].transform.parent = this.transform;					
		if(numOfKousizaa < 1) {
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[12], new Vector3(newX, newY, Z_OFFSET + 0.09f), Quaternion.identity));
			mechaParts[1].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			mechaParts[1].GetComponent<PartsSet>().SetParts(14, 13, 0, 
			                                                (int)Mecha_width, (int)Mecha_width,
			                                                0, 50, 50);
				mechaParts[1].transform.parent = this.transform;
		}
		else {
			for(i = 0; i < numOfKousizaa; i++) {
				mechaParts.Add((GameObject)Instantiate(prefabPartsSets[12], new Vector3(newX + i*200, newY, Z_OFFSET + 0.09f), Quaternion.identity));
				mechaParts[i+1].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
				mechaParts[i+1].GetComponent<PartsSet>().SetParts(14, 13, 0, 
			                                                200, 200,
			                                                0, 50, 50);
				mechaParts[i+1].transform.parent = this.transform;
			}
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[12], new Vector3(newX + i*200, newY, Z_OFFSET + 0.09f), Quaternion.identity));
			mechaParts[i+1].GetComponent<PartsSet>().SetAnchor(SpriteRoot.ANCHOR_METHOD.UPPER_LEFT);
			mechaParts[i+1].GetComponent<PartsSet>().SetParts(14, 13, 0, 
			                                                (int)Mecha_width - i*200, (int)Mecha_width - i*200,
			                                                0, 50, 50);
				mechaParts[i+1].transform.parent = this.transform;
		}
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y, (int)Mecha_width, r);
		break;
		
		case 2058: // スパイク
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y;
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[12], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			// Spikes 2058 to 2060 differ only in sprite 7, 8 or 9 of group 14, each with a 100
			// square rect raised by 50.
			mechaParts[0].GetComponent<PartsSet>().SetParts(14, 7, 0, 64, 128,
			                                                64, 128);
			mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y +50, 100, 100);
			break;
		
		case 2059: // スパイク
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y;
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[12], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[0].GetComponent<PartsSet>().SetParts(14, 8, 0, 64, 128,
			                                                64, 128);
			mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y +50, 100, 100);
			break;
		
		case 2060: // スパイク
			newX = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			newY = thisMecha.topLeft.y;
			mechaParts.Add((GameObject)Instantiate(prefabPartsSets[12], new Vector3(newX, newY, Z_OFFSET + 0.1f), Quaternion.identity));
			mechaParts[0].GetComponent<PartsSet>().SetParts(14, 9, 0, 64, 128,
			                                                64, 128);
			mechaParts[0].transform.parent = this.transform;
			this.rect = new Rect(thisMecha.topLeft.x, thisMecha.topLeft.y +50, 100, 100);
			break;
			
        }
    }
}
