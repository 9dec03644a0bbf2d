/*
 * Turns pointer drags into edits of a placed mechanic and snaps the result to the grid on release.
 * drag converts a screen point to world space and keeps the step since the previous point in the
 * shared delta field. By mode it then moves or resizes the corner data in thisMecha and orgMecha,
 * the rect, and a 3×3 array of handle objects, and restarts ResetParts. release later reuses that
 * same delta field and rounds positions to the grid. releaseTrigger, addPos and isCollision are
 * separate helpers for trigger linking, shifting and hit testing.
 */
using UnityEngine;

public partial class MechanicsController : MonoBehaviour {

	//ドラッグ
	private void drag(Vector3 pos, int mode, Vector3 depth) {
		Vector3 newPos = Camera.main.ScreenToWorldPoint(pos);
		// delta is the world-space step since the previous call, so oldPos must already hold the
		// last point: oldPos (100,200) and a new point (110,195) give delta (10,-5).
		delta = newPos - oldPos;
		// Vector3.back is the "no override" value. Any other depth argument replaces the pointer
		// step outright, so a caller can move the mechanic by a fixed amount.
		if (depth != Vector3.back) {
			delta = depth;
		}
		// Depth is dropped so that only planar moves reach the corners, rect and handles. delta2
		// is the same step as a Vector2 for the corner fields.
		delta.z = 0;
		Vector2 delta2 = new Vector2(delta.x, delta.y);
		// Stored before the switch, so the next call measures from this point even in modes that
		// cancel the move.
		oldPos = newPos;
		// The handles in points form a 3×3 grid with index = row*3 + column and row 0 on top: 0–2
		// are the top row, 3–5 the middle and 6–8 the bottom, as the edge and corner modes below
		// move them.
		switch (mode) {
		case 2:
			//全体位置移動
			thisMecha.topLeft += delta2;
			// Mode 2 translates everything by the same step, so the shape and handle spacing are
			// unchanged. orgMecha is kept in step with thisMecha.
			thisMecha.topRight += delta2;
			rect.x += delta2.x;
			rect.y += delta2.y;

			orgMecha.topLeft.x += delta2.x;
			orgMecha.topLeft.y += delta2.y;
			orgMecha.topRight.x += delta2.x;
			orgMecha.topRight.y += delta2.y;
			base.gameObject.transform.position += delta;

			for (int i = 0; i < points.Length; i++) {
				points [i].transform.position += delta;
			}
			
			// For these mechanicsId values the parts are rebuilt after every move step; other ids
			// are only translated.
			if (thisMecha.mechanicsId == 34 || thisMecha.mechanicsId == 35) {
				StartCoroutine(ResetParts());
			}
			if (thisMecha.mechanicsId == 1600 || thisMecha.mechanicsId == 1700 || thisMecha.mechanicsId == 1800) {
				StartCoroutine(ResetParts());
			}
			if (thisMecha.mechanicsId == 46 || thisMecha.mechanicsId == 47 || thisMecha.mechanicsId == 48) {
				StartCoroutine(ResetParts());
			}
			break;
		case 5:
			//左右幅移動
			delta.y = 0;
			// Width mode ignores vertical motion. result[3] selects the left-edge branch and
			// result[5] the right. The dragged column of handles takes the full step and the
			// middle column half, so it stays midway: a 20-unit drag moves handles 1, 4 and 7 by
			// 10.
			delta2.y = 0;
			
			if(result[3]){
				thisMecha.topLeft += delta2;
				rect.x += delta2.x;
				rect.width += delta2.x;

				// Only the left-edge branch moves the object's transform and rect.x; the
				// right-edge branch leaves both alone.
				base.gameObject.transform.position += delta;

				points[0].transform.position += delta;
				points[3].transform.position += delta;
				points[6].transform.position += delta;
				points[1].transform.position += delta/2f;
				points[4].transform.position += delta/2f;
				points[7].transform.position += delta/2f;
				StartCoroutine(ResetParts());
			}
			if(result[5]){
				thisMecha.topRight += delta2;
				rect.width += delta2.x;

				points[2].transform.position += delta;
				points[5].transform.position += delta;
				points[8].transform.position += delta;
				points[1].transform.position += delta/2f;
				points[4].transform.position += delta/2f;
				points[7].transform.position += delta/2f;
				StartCoroutine(ResetParts());
			}
			break;
		case 4:
			//上下幅移動

			float baseHeight = 0, baseWidth = 0;
			if (thisMecha.mechanicsId == 13 || thisMecha.mechanicsId == 14) {
				thisMecha.topRight += delta2;
				rect.height += delta2.x;
				rect.width += delta2.x;
			
				orgMecha.topRight += delta2;
				
				baseHeight = thisMecha.topRight.x - thisMecha.topLeft.x;
				// baseHeight is zeroed here, so the grid is laid straight off topLeft. With
				// topLeft (0,0) and rect.width 100, handle 2 lands at (100,0), handle 4 at
				// (50,-50) and handle 6 at (0,-100).
				baseHeight = 0;

				points [1].transform.position = new Vector3 (thisMecha.topLeft.x + rect.width / 2f + baseHeight/2f, thisMecha.topLeft.y+baseHeight/2f, -1);
				points [2].transform.position = new Vector3 (thisMecha.topLeft.x + rect.width+baseHeight/2f, thisMecha.topLeft.y+baseHeight/2f, -1);
				points [3].transform.position = new Vector3 (thisMecha.topLeft.x+baseHeight/2f, thisMecha.topLeft.y+baseHeight/2f - rect.width / 2f, -1);
				points [4].transform.position = new Vector3 (thisMecha.topLeft.x + baseHeight/2f+rect.width / 2f, thisMecha.topLeft.y + baseHeight/2f- rect.width / 2f, -1);
				points [5].transform.position = new Vector3 (thisMecha.topLeft.x +baseHeight/2f+ rect.width, thisMecha.topLeft.y + baseHeight/2f- rect.width / 2f, -1);
				points [6].transform.position = new Vector3 (thisMecha.topLeft.x + baseHeight/2f, thisMecha.topLeft.y+baseHeight/2f - rect.width, -1);
				points [7].transform.position = new Vector3 (thisMecha.topLeft.x + baseHeight/2f + rect.width / 2f, thisMecha.topLeft.y+baseHeight/2f - rect.width, -1);

				// Handle 8 follows the raw step instead of being recomputed, and handle 0 is not
				// touched in this branch.
				points [8].transform.position += delta;

				StartCoroutine (ResetParts());
			} else if (thisMecha.mechanicsId == 1600 || thisMecha.mechanicsId == 1700 || thisMecha.mechanicsId == 1800) {
				thisMecha.topRight += delta2;
				orgMecha.topRight += delta2;
				rect.height += delta2.x;
				rect.width += delta2.x;
				// Here the grid grows upward and to the right from the object's position, with
				// side baseHeight (topRight.x − topLeft.x after the step). A position of (0,0) and
				// a side of 80 put handle 0 at (0,80), handle 4 at (40,40) and handle 8 at (80,0).
				// Handle 6 is not touched and handle 2 takes the raw step.
				baseHeight = thisMecha.topRight.x - thisMecha.topLeft.x;
				baseWidth = thisMecha.topRight.y - thisMecha.topLeft.y;
				
				Vector3 tempPos = base.gameObject.transform.position;
				
				points [0].transform.position = new Vector3 (tempPos.x, tempPos.y + baseHeight, -1);
				points [1].transform.position = new Vector3 (tempPos.x + baseHeight / 2f, tempPos.y + baseHeight, -1);
				points [2].transform.position += delta;
				points [3].transform.position = new Vector3 (tempPos.x, tempPos.y + baseHeight / 2f, -1);
				points [4].transform.position = new Vector3 (tempPos.x + baseHeight / 2f, tempPos.y + baseHeight / 2f, -1);
				points [5].transform.position = new Vector3 (tempPos.x + baseHeight, tempPos.y + baseHeight / 2f, -1);
				points [7].transform.position = new Vector3 (tempPos.x + baseHeight / 2f, tempPos.y, -1);
				points [8].transform.position = new Vector3 (tempPos.x + baseHeight, tempPos.y, -1);
				
				StartCoroutine (ResetParts());

			} else if (thisMecha.mechanicsId == 8 || thisMecha.mechanicsId == 175 || thisMecha.mechanicsId == 9 || thisMecha.mechanicsId == 37 || thisMecha.mechanicsId == 38 || thisMecha.mechanicsId == 39|| thisMecha.mechanicsId==2010|| thisMecha.mechanicsId==2021|| thisMecha.mechanicsId==2041|| thisMecha.mechanicsId==2048) {
				//正方形でいいもの
				baseHeight = thisMecha.topRight.x - thisMecha.topLeft.x;

				// baseHeight was read before topRight moves, so this step's grid uses the side
				// length from before the step. With topLeft.x 0, position y 0 and side 60, handle
				// 0 goes to (0,30), handle 4 to (30,0) and handle 7 to (30,-30). Handle 3 is not
				// set.
				thisMecha.topRight += delta2;
				orgMecha.topRight += delta2;
				rect.width += delta2.x;
				rect.height += delta2.x;
				
				Vector3 tempPos = base.gameObject.transform.position;
				
				points [0].transform.position = new Vector3 (thisMecha.topLeft.x, tempPos.y + baseHeight / 2f, -1);
				points [1].transform.position = new Vector3 (thisMecha.topLeft.x + baseHeight / 2f, tempPos.y + baseHeight / 2f, -1);
				points [2].transform.position = new Vector3 (thisMecha.topLeft.x + baseHeight, tempPos.y + baseHeight / 2f, -1);
				points [4].transform.position = new Vector3 (thisMecha.topLeft.x + baseHeight / 2f, tempPos.y, -1);
				points [5].transform.position = new Vector3 (thisMecha.topLeft.x + baseHeight, tempPos.y, -1);
				points [6].transform.position = new Vector3 (thisMecha.topLeft.x, tempPos.y - baseHeight / 2f, -1);
				points [7].transform.position = new Vector3 (thisMecha.topLeft.x + baseHeight / 2f, tempPos.y - baseHeight / 2f, -1);
				points [8].transform.position += delta;
				
				StartCoroutine (ResetParts());
			} else {
				thisMecha.topRight += delta2;
				rect.height += delta2.x;
				rect.width += delta2.x;
				orgMecha.topRight += delta2;
				
				// baseHeight is the corner spread after the step, and it shifts the whole grid by
				// half of itself in x and y from topLeft. With topLeft (0,0), spread 20 and width
				// 100, handle 2 lands at (110,10) and handle 6 at (10,-90).
				baseHeight = thisMecha.topRight.x - thisMecha.topLeft.x;
				baseWidth = thisMecha.topRight.y - thisMecha.topLeft.y;
				
				points [1].transform.position = new Vector3 (thisMecha.topLeft.x + rect.width / 2f + baseHeight / 2f, thisMecha.topLeft.y + baseHeight / 2f, -1);
				points [2].transform.position = new Vector3 (thisMecha.topLeft.x + rect.width + baseHeight / 2f, thisMecha.topLeft.y + baseHeight / 2f, -1);
				points [3].transform.position = new Vector3 (thisMecha.topLeft.x + baseHeight / 2f, thisMecha.topLeft.y + baseHeight / 2f - rect.width / 2f, -1);
				points [4].transform.position = new Vector3 (thisMecha.topLeft.x + baseHeight / 2f + rect.width / 2f, thisMecha.topLeft.y + baseHeight / 2f - rect.width / 2f, -1);
				points [5].transform.position = new Vector3 (thisMecha.topLeft.x + baseHeight / 2f + rect.width, thisMecha.topLeft.y + baseHeight / 2f - rect.width / 2f, -1);
				points [6].transform.position = new Vector3 (thisMecha.topLeft.x + baseHeight / 2f, thisMecha.topLeft.y + baseHeight / 2f - rect.width, -1);
				points [7].transform.position = new Vector3 (thisMecha.topLeft.x + baseHeight / 2f + rect.width / 2f, thisMecha.topLeft.y + baseHeight / 2f - rect.width, -1);
				
				points [8].transform.position += delta;
				StartCoroutine (ResetParts());
			}
			break;
		case 24:
			//上位置移動
			delta.x = 0;
			delta2.x = 0;

			if (thisMecha.mechanicsId == 2000) {

				float height10 = points[1].transform.position.y + delta.y;
				float height11 = points[7].transform.position.y;
				// Refuses a step that would leave less than 100 units between the top-middle and
				// bottom-middle handles. With handle 1 at y 250, handle 7 at y 150 and a step of
				// −10, 240 − 150 = 90 < 100, so the step is cancelled.
				if (height10 - height11 < 100f) {
					delta.y = 0;
					delta2.y = 0;
				}

				points[0].transform.position += delta;
				points[1].transform.position += delta;
				points[2].transform.position += delta;
				points[3].transform.position += delta/2f;
				points[4].transform.position += delta/2f;
				points[5].transform.position += delta/2f;
				// Height is read back from handles 0 and 6 and stored truncated to int. This id
				// keeps it in parameters[7]; the other branch uses parameters[1].
				rect.height = points[0].transform.position.y - points[6].transform.position.y;
				thisMecha.parameters[7] = (int)rect.height;
			} else {
				if(thisMecha.mechanicsId == 30 || thisMecha.mechanicsId == 31 || thisMecha.mechanicsId == 2002){
					float height0 = points[1].transform.position.y + delta.y;
					float height1 = points[7].transform.position.y;
					if (height0 - height1 < 100f) {
						delta.y = 0;
						delta2.y = 0;
					}
				}
				
				// Unlike the 2000 branch, here the corners and the object's transform also move
				// with the top edge.
				thisMecha.topLeft += delta2;
				thisMecha.topRight += delta2;
				orgMecha.topLeft += delta2;
				orgMecha.topRight += delta2;
				base.gameObject.transform.position += delta;
				
				points [0].transform.position += delta;
				points [1].transform.position += delta;
				points [2].transform.position += delta;
				points [3].transform.position += delta / 2f;
				points [4].transform.position += delta / 2f;
				points [5].transform.position += delta / 2f;
				
				rect.height = points [0].transform.position.y - points [6].transform.position.y;
				thisMecha.parameters [1] = (int)rect.height;
			}

			StartCoroutine (ResetParts());

			break;
		case 25:
			//下位置移動
			delta.x = 0;
			// Bottom-edge mode mirrors the top one: the bottom row takes the full step and the
			// middle row half. The same 100-unit minimum between handles 1 and 7 applies to the
			// listed ids.
			delta2.x = 0;
			
			if(thisMecha.mechanicsId == 30 || thisMecha.mechanicsId == 31 || thisMecha.mechanicsId == 2002){
				float height0 = points[1].transform.position.y;
				float height1 = points[7].transform.position.y + delta.y;
				if (height0 - height1 < 100f) {
					delta.y = 0;
					delta2.y = 0;
				}
			}

			if (thisMecha.mechanicsId == 1004) {
				// For id 1004 the corner y values follow the bottom edge as well.
				thisMecha.topLeft.y += delta.y;
				thisMecha.topRight.y += delta.y;
				orgMecha.topLeft.y += delta.y;
				orgMecha.topRight.y += delta.y;
			}

			if (thisMecha.mechanicsId == 2012 || thisMecha.mechanicsId == 2057) {

				float height0 = points[1].transform.position.y;
				float height1 = points[7].transform.position.y + delta.y;
				if (height0 - height1 < 100f) {
					delta.y = 0;
					delta2.y = 0;
				}

				// The clamp above may already have zeroed the step, in which case these moves do
				// nothing.
				points[6].transform.position += delta;
				points[7].transform.position += delta;
				points[8].transform.position += delta;
				points[3].transform.position += delta/2f;
				points[4].transform.position += delta/2f;
				points[5].transform.position += delta/2f;
				rect.height = points[0].transform.position.y - points[6].transform.position.y;
				if (thisMecha.mechanicsId == 2012) {
					thisMecha.parameters[5] = (int)rect.height;
				}
				if (thisMecha.mechanicsId == 2057) {
					thisMecha.parameters[1] = (int)rect.height;	
				}
			} else {
				points[6].transform.position += delta;
				points[7].transform.position += delta;
				points[8].transform.position += delta;
				points[3].transform.position += delta/2f;
				points[4].transform.position += delta/2f;
				points[5].transform.position += delta/2f;
			}

			// The final height bookkeeping depends on the id. 1002 stores the bottom handle's y in
			// parameters[0]. 1004 sets rect.height to the mean of topLeft.y and
			// orgMecha.topRight.y. All others store the handle height in parameters[1], so id 2012
			// ends with the height in both parameters[5] and parameters[1].
			if (thisMecha.mechanicsId == 1002) {
				thisMecha.parameters[0] = (int)points[6].transform.position.y;
				rect.height = points[0].transform.position.y - points[6].transform.position.y;
			} else if(thisMecha.mechanicsId == 1004){
				rect.height = (thisMecha.topLeft.y + orgMecha.topRight.y)/2;
			} else {
				rect.height = points[0].transform.position.y - points[6].transform.position.y;
				thisMecha.parameters[1] = (int)rect.height;
			}
			StartCoroutine(ResetParts());
			break;
		case 30:
			//上下位置移動
			delta.x = 0;
			// Moves the corners and all nine handles by the vertical step; the object's transform
			// is not moved in this drag mode.
			delta2.x = 0;

			thisMecha.topLeft.y += delta.y;
			thisMecha.topRight.y += delta.y;
			orgMecha.topLeft.y += delta.y;
			orgMecha.topRight.y += delta.y;

			points[0].transform.position += delta;
			points[1].transform.position += delta;
			points[2].transform.position += delta;
			points[6].transform.position += delta;
			points[7].transform.position += delta;
			points[8].transform.position += delta;
			points[3].transform.position += delta;
			points[4].transform.position += delta;
			points[5].transform.position += delta;

			StartCoroutine(ResetParts());
			break;
		case 26:
			//上位置変更
			delta.x = 0;
			// Corner modes 26–29 move one corner handle by the full step, its two neighbouring
			// edge handles by half and the centre handle by a quarter. Lifting the top-left corner
			// by 8 moves handle 0 by 8, handles 1 and 3 by 4, and handle 4 by 2.
			delta2.x = 0;
			
			thisMecha.topLeft += delta2;
			orgMecha.topLeft += delta2;
			
			points[0].transform.position += delta;
			points[1].transform.position += delta/2f;
			points[3].transform.position += delta/2f;
			points[4].transform.position += delta/4f;
		
			// Modes 26 and 27 change a top corner, so the height is recomputed and stored; in
			// drag, 28 and 29 store no height.
			rect.height = points[0].transform.position.y - points[6].transform.position.y;
			thisMecha.parameters[1] = (int)rect.height;
			
			StartCoroutine(ResetParts());
			break;
		case 27:
			//上位置変更
			delta.x = 0;
			delta2.x = 0;
			
			thisMecha.topRight += delta2;
			orgMecha.topRight += delta2;
			
			points[1].transform.position += delta/2f;
			points[2].transform.position += delta;
			points[4].transform.position += delta/4f;
			points[5].transform.position += delta/2f;
			
			rect.height = points[0].transform.position.y - points[6].transform.position.y;
			thisMecha.parameters[1] = (int)rect.height;

			StartCoroutine(ResetParts());
			break;
		case 28:
			//下位置変更
			delta.x = 0;
			delta2.x = 0;

			if (thisMecha.mechanicsId == 1600 || thisMecha.mechanicsId == 1700 || thisMecha.mechanicsId == 1800) {
				points[6].transform.position += delta;
				// For these ids a vertical drag of handle 6 becomes a change to parameters[2],
				// with the step truncated to int, so a move under one unit changes nothing. It
				// wraps once: 5 − 10 = −5 becomes 355, an exact 0 becomes 360 and an exact 360
				// becomes 0.
				thisMecha.parameters[2] -= (int)delta.y;
				if (thisMecha.parameters[2] <= 0) {
					thisMecha.parameters[2] += 360;
				} else if (thisMecha.parameters[2] >= 360) {
					thisMecha.parameters[2] -= 360;
				}
				StartCoroutine(ResetParts());

			} else {
				thisMecha.topLeft += delta2;
				orgMecha.topLeft += delta2;
			
				points[3].transform.position += delta/2f;
				points[4].transform.position += delta/4f;
				points[6].transform.position += delta;
				points[7].transform.position += delta/2f;
			
				StartCoroutine(ResetParts());
			}
			break;
		case 29:
			//下位置変更
			delta.x = 0;
			delta2.x = 0;

			if (thisMecha.mechanicsId == 1600 || thisMecha.mechanicsId == 1700 || thisMecha.mechanicsId == 1800) {
				points[8].transform.position += delta;
				// Handle 8 turns parameters[2] the other way: the step is added rather than
				// subtracted, with the same single wrap.
				thisMecha.parameters[2] += (int)delta.y;
				if (thisMecha.parameters[2] <= 0) {
					thisMecha.parameters[2] += 360;
				} else if (thisMecha.parameters[2] >= 360) {
					thisMecha.parameters[2] -= 360;
				}
				StartCoroutine(ResetParts());

			} else {
				thisMecha.topRight += delta2;
				orgMecha.topRight += delta2;
			
				points[4].transform.position += delta/4f;
				points[5].transform.position += delta/2f;
				points[7].transform.position += delta/2f;
				points[8].transform.position += delta;
			
				StartCoroutine(ResetParts());
			}
			break;
		case 3://回転
			
			break;
		}

		
	}
	
	public float setGridGid(float num){
		// Rounds to the nearest multiple of GRID, with halves going up. With GRID 25, 37 → 1.48 +
		// 0.5 floors to 1 → 25, and 38 → 2.02 floors to 2 → 50.
		return (float)System.Math.Floor((double)(num/GRID+0.5f))*GRID;
	}
	
	//グリッド調整
	public void release(int mode){
		// Snapping only happens while the grid toggle is on. The full re-snaps use depth, which is
		// GRID capped at 50, while setGridGid uses GRID itself. With GRID 100, a moved object
		// therefore snaps to multiples of 50 but an edge snaps to multiples of 100.
		if(gui.gridToggle){
			float depth = GRID;
			if(depth>50){
				depth = 50;
			}
			switch(mode){
				case 3:
					//回転角をgridに合わせるのは違う
					break;
				case 2://左上基準で移動
					// Each coordinate rounds to the nearest multiple of depth, with halves going
					// up: with depth 50, 74 → 50 and 75 → 100.
					float tmpX = Mathf.Floor(thisMecha.topLeft.x/depth+0.5f)*depth;
					float tmpY = Mathf.Floor(thisMecha.topLeft.y/depth+0.5f)*depth;
				
					thisMecha.topLeft.x = tmpX;
					thisMecha.topLeft.y = tmpY;
					orgMecha.topLeft.x = tmpX;
					orgMecha.topLeft.y = tmpY;
				
					tmpX = Mathf.Floor(thisMecha.topRight.x/depth+0.5f)*depth;
					tmpY = Mathf.Floor(thisMecha.topRight.y/depth+0.5f)*depth;
				
					thisMecha.topRight.x = tmpX;
					thisMecha.topRight.y = tmpY;
					orgMecha.topRight.x = tmpX;
					orgMecha.topRight.y = tmpY;
				
					tmpX = Mathf.Floor(thisMecha.topRight.x/depth+0.5f)*depth;
					tmpY = Mathf.Floor(thisMecha.topRight.y/depth+0.5f)*depth;
				
					thisMecha.topRight.x = tmpX;
					thisMecha.topRight.y = tmpY;
					orgMecha.topRight.x = tmpX;
					orgMecha.topRight.y = tmpY;
					
					//当たり判定用
					tmpX = Mathf.Floor(rect.x/depth+0.5f)*depth;
					tmpY = Mathf.Floor(rect.y/depth+0.5f)*depth;
				
					rect.x = tmpX;
					rect.y = tmpY;
				
					// Object and handle positions are snapped with their z kept, so depth order is
					// unchanged.
					tmpX = Mathf.Floor(base.gameObject.transform.position.x/depth+0.5f)*depth;
					tmpY = Mathf.Floor(base.gameObject.transform.position.y/depth+0.5f)*depth;
					float z = base.gameObject.transform.position.z;

					base.gameObject.transform.position = new Vector3(tmpX, tmpY,z);
				
					for(int i=0;i<points.Length;i++){
						tmpX  = Mathf.Floor(points[i].transform.position.x/depth+0.5f)*depth;
						tmpY  = Mathf.Floor(points[i].transform.position.y/depth+0.5f)*depth;
						z = points[i].transform.position.z;
					
						points[i].transform.position = new Vector3(tmpX, tmpY,z);
					}

					if (thisMecha.mechanicsId == 34 || thisMecha.mechanicsId == 35) {
						// These ids also copy the snapped corners into parameters[0..3] as ints
						// before the parts are rebuilt.
						thisMecha.parameters[0] = (int)thisMecha.topLeft.x;
						thisMecha.parameters[1] = (int)thisMecha.topLeft.y;
						thisMecha.parameters[2] = (int)thisMecha.topRight.x;
						thisMecha.parameters[3] = (int)thisMecha.topRight.y;
						StartCoroutine(ResetParts());
					}
					if (thisMecha.mechanicsId == 1600 || thisMecha.mechanicsId == 1700 || thisMecha.mechanicsId == 1800) {
						StartCoroutine(ResetParts());
					}
					if (thisMecha.mechanicsId == 46 || thisMecha.mechanicsId == 47 || thisMecha.mechanicsId == 48) {
						StartCoroutine(ResetParts());
					}
					break;
				case 5:
					//左右幅調整
					delta.y = 0;
					if(result[3]){
						thisMecha.topLeft.x += delta.x;
						thisMecha.topLeft.x = setGridGid(thisMecha.topLeft.x);
						rect.x += delta.x;
						rect.width = thisMecha.topRight.x-thisMecha.topLeft.x;
					
						base.gameObject.transform.position += delta;
					
						base.gameObject.transform.position = new Vector3(base.gameObject.transform.position.x, setGridGid(base.gameObject.transform.position.y), base.gameObject.transform.position.z);
						StartCoroutine(ResetParts());
					}
					if(result[5]){
						thisMecha.topRight.x += delta.x;
						thisMecha.topRight.x = setGridGid(thisMecha.topRight.x);
						rect.width = thisMecha.topRight.x-thisMecha.topLeft.x;
						StartCoroutine(ResetParts());
					}
					break;
				case 4:
					//左右上下幅調整
				if (thisMecha.mechanicsId == 1600 || thisMecha.mechanicsId == 1700 || thisMecha.mechanicsId == 1800) {
					// Only this id group is re-snapped the way mode 2 is, but the parts are
					// rebuilt after this case for every id.
					tmpX = Mathf.Floor(thisMecha.topLeft.x/depth+0.5f)*depth;
					tmpY = Mathf.Floor(thisMecha.topLeft.y/depth+0.5f)*depth;
					
					thisMecha.topLeft.x = tmpX;
					thisMecha.topLeft.y = tmpY;
					orgMecha.topLeft.x = tmpX;
					orgMecha.topLeft.y = tmpY;
					
					tmpX = Mathf.Floor(thisMecha.topRight.x/depth+0.5f)*depth;
					tmpY = Mathf.Floor(thisMecha.topRight.y/depth+0.5f)*depth;
					
					thisMecha.topRight.x = tmpX;
					thisMecha.topRight.y = tmpY;
					orgMecha.topRight.x = tmpX;
					orgMecha.topRight.y = tmpY;
					
					tmpX = Mathf.Floor(thisMecha.topRight.x/depth+0.5f)*depth;
					tmpY = Mathf.Floor(thisMecha.topRight.y/depth+0.5f)*depth;
					
					thisMecha.topRight.x = tmpX;
					thisMecha.topRight.y = tmpY;
					orgMecha.topRight.x = tmpX;
					orgMecha.topRight.y = tmpY;
					
					//当たり判定用
					tmpX = Mathf.Floor(rect.x/depth+0.5f)*depth;
					tmpY = Mathf.Floor(rect.y/depth+0.5f)*depth;
					
					rect.x = tmpX;
					rect.y = tmpY;
					
					tmpX = Mathf.Floor(base.gameObject.transform.position.x/depth+0.5f)*depth;
					tmpY = Mathf.Floor(base.gameObject.transform.position.y/depth+0.5f)*depth;
					z = base.gameObject.transform.position.z;

					base.gameObject.transform.position = new Vector3(tmpX, tmpY,z);
					
					for(int i=0;i<points.Length;i++){
						tmpX  = Mathf.Floor(points[i].transform.position.x/depth+0.5f)*depth;
						tmpY  = Mathf.Floor(points[i].transform.position.y/depth+0.5f)*depth;
						z = points[i].transform.position.z;
						
						points[i].transform.position = new Vector3(tmpX, tmpY,z);
					}
				}
					StartCoroutine(ResetParts());
					break;
				case 24:
					//上位置移動
					delta.x = 0;
					thisMecha.topLeft.y += delta.y;
					thisMecha.topLeft.y = setGridGid(thisMecha.topLeft.y);
					thisMecha.topRight.y += delta.y;
					thisMecha.topRight.y = setGridGid(thisMecha.topRight.y);

					orgMecha.topLeft.y += delta.y;
					orgMecha.topLeft.y = setGridGid(orgMecha.topLeft.y);
					orgMecha.topRight.y += delta.y;
					orgMecha.topRight.y = setGridGid(orgMecha.topRight.y);

					base.gameObject.transform.position += delta;
					base.gameObject.transform.position = new Vector3(base.gameObject.transform.position.x, setGridGid(base.gameObject.transform.position.y), base.gameObject.transform.position.z);

					points[0].transform.position += delta;
					points[1].transform.position += delta;
					points[2].transform.position += delta;
					points[3].transform.position += delta/2f;
					points[4].transform.position += delta/2f;
					points[5].transform.position += delta/2f;
				
					rect.height = points[0].transform.position.y - points[6].transform.position.y;
				if (thisMecha.mechanicsId == 2000) {
					thisMecha.parameters[7] = (int)rect.height;
				} else if (thisMecha.mechanicsId == 2012) {
					thisMecha.parameters[5] = (int)rect.height;
				} else {
					thisMecha.parameters [1] = (int)rect.height;
				}

					StartCoroutine(ResetParts());
					break;
				case 26:
					//上位置変更
					delta.x = 0;
					thisMecha.topLeft.y += delta.y;
					thisMecha.topLeft.y = setGridGid(thisMecha.topLeft.y);
					
					orgMecha.topLeft.y += delta.y;
					orgMecha.topLeft.y = setGridGid(orgMecha.topLeft.y);
					
					points[0].transform.position += delta;
					points[1].transform.position += delta/2;
					points[3].transform.position += delta/2;
					points[4].transform.position += delta/4;
					
					rect.height = points[0].transform.position.y - points[6].transform.position.y;
					thisMecha.parameters[1] = (int)rect.height;
					
					StartCoroutine(ResetParts());
					break;
				case 27:
					//上位置変更
					delta.x = 0;
				thisMecha.topRight.y += delta.y;
				thisMecha.topRight.y = setGridGid(thisMecha.topRight.y);
					
					orgMecha.topRight.y += delta.y;
				orgMecha.topRight.y = setGridGid(orgMecha.topRight.y);
					
					points[1].transform.position += delta/2;
					points[2].transform.position += delta;
					points[4].transform.position += delta/4;
					points[5].transform.position += delta/2;
					
					rect.height = points[0].transform.position.y - points[6].transform.position.y;
					thisMecha.parameters[1] = (int)rect.height;
					
					StartCoroutine(ResetParts());
					break;
				case 28:
					//下位置変更
					delta.x = 0;
				thisMecha.topLeft.y += delta.y;
				thisMecha.topLeft.y = setGridGid(thisMecha.topLeft.y);
				
				orgMecha.topLeft.y += delta.y;
				orgMecha.topLeft.y = setGridGid(orgMecha.topLeft.y);
					
					points[3].transform.position += delta/2;
					points[4].transform.position += delta/4;
					points[6].transform.position += delta/2;
					points[7].transform.position += delta/4;
					
					StartCoroutine(ResetParts());
					break;
				case 29:
					//下位置変更
					delta.x = 0;
				thisMecha.topRight.y += delta.y;
				thisMecha.topRight.y = setGridGid(thisMecha.topRight.y);
				
				orgMecha.topRight.y += delta.y;

				orgMecha.topRight.y = setGridGid(orgMecha.topRight.y);
					
					points[4].transform.position += delta/4;
					points[5].transform.position += delta/2;
					points[7].transform.position += delta/4;
					points[8].transform.position += delta/2;
					
					StartCoroutine(ResetParts());
					break;
			case 30:
				//上下移動
				delta.x = 0;
				thisMecha.topLeft.y += delta.y;
				thisMecha.topRight.y += delta.y;
				orgMecha.topLeft.y += delta.y;
				orgMecha.topRight.y += delta.y;

				points[0].transform.position += delta;
				points[1].transform.position += delta;
				points[2].transform.position += delta;
				points[6].transform.position += delta;
				points[7].transform.position += delta;
				points[8].transform.position += delta;
				points[3].transform.position += delta;
				points[4].transform.position += delta;
				points[5].transform.position += delta;
				base.gameObject.transform.position += delta;
				StartCoroutine(ResetParts());
				break;
			}
		}
		// Cleared whether or not the grid toggle was on.
		clicked = false;
	}
	
	//トリガー配置
	public void releaseTrigger(Vector3 pos){
		// Links this mechanic to every listed-id mechanic whose horizontal span strictly contains
		// the release point, by writing its id into the first of 8 trigger slots that holds 65536.
		// If no slot holds 65536 nothing is written. An id already present is not checked, so a
		// repeated release adds it again.
		Vector3 position = Camera.main.ScreenToWorldPoint(pos);
		
		for(int i=0;i<course.getMechanicsSize();i++){
			Mecha mecha = course.getMechanicsBase(i);
			if(mecha.mechanicsId == 20 || mecha.mechanicsId == 21 || mecha.mechanicsId == 22 ||
				mecha.mechanicsId == 120 || mecha.mechanicsId == 121 || mecha.mechanicsId == 122){
				
				if(mecha.topLeft.x<position.x && mecha.topRight.x>position.x){
					for(int j=0;j<8;j++){
						if(mecha.trigger[j]==65536){
							mecha.trigger[j] = thisMecha.id;
							break;
						}
					}
				}
			}
		}
	}
	public void addPos(Vector3 vec) {
		// Shifts the transform, the rect and the thisMecha corners by vec; orgMecha and the
		// handles stay where they are.
		transform.position += vec;
		rect.x += vec.x;
		rect.y += vec.y;
		thisMecha.topLeft.x += vec.x;
		thisMecha.topLeft.y += vec.y;
		thisMecha.topRight.x += vec.x;
		thisMecha.topRight.y += vec.y;
	}
	public bool isCollision(Vector3 pos){
		// Point-in-rectangle test around the rect's centre at (x + width/2, y − height/2), so
		// rect.y acts as the top edge. For id 6 the offset is first rotated back by angle,
		// converted from degrees with π/180. Bounds are strict: with rect (0,100,40,20) the centre
		// is (20,90), and the point (35,85) gives |15| < 20 and |−5| < 10, a hit. A point exactly
		// on an edge misses.
		Vector3 relativePos = new Vector3 (pos.x - (rect.x + rect.width / 2), pos.y - (rect.y - rect.height / 2), 0);
		float angleDif = 0;
		
		if (thisMecha.mechanicsId == 6) {//回転台の場合回転角も計算する
			angleDif = 0.017453292f * thisMecha.angle;
		}
		
		float angleSin = Mathf.Sin(-angleDif);//回転角
		float angleCos = Mathf.Cos(-angleDif);
		
		float relativeX = Mathf.Abs(relativePos.x * angleCos - relativePos.y * angleSin);
		float relativeY = Mathf.Abs(relativePos.x * angleSin + relativePos.y * angleCos);
		
		
		if (relativeX < rect.width / 2f && relativeY < rect.height / 2f) {
			return true;
		} else {
			return false;
		}
	}
}
