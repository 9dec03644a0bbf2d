/*
 * Builds nine handle objects around a mechanic's frame, keeps a working copy (thisMecha) and a
 * recorded copy (orgMecha) of its state in step, and tears the mechanic down. setMechanics must
 * run first: it fills both copies from an incoming Mechanics and picks the frame rect from
 * mechanicsId. setPoints then places the handles from rect, from topLeft/topRight, or rotated
 * through calcPoint, depending on the id. The Refresh methods copy working state into the record,
 * NewPrintOutMecha copies it back, and Remove clears the handles before disposing of the parts.
 */
using UnityEngine;

public partial class MechanicsController : MonoBehaviour
{
 	// 共通
	// メカ枠作り
	void setPoints () {
		// Handles are built only once; clearPoints resets points[0] to null so a later call
		// rebuilds them.
		if (points[0] == null) {
			bool wPar = false;
			bool tPar = false;
			bool mPar = false;
			// tPar takes the top row from topLeft/topRight. wPar places the middle and bottom rows
			// 250 and 500 below the top row. mPar takes the bottom row's y from topLeft/topRight.
			// Id 12 sets both wPar and tPar.
			switch (thisMecha.mechanicsId) {
			case 12:
				wPar = true;
				tPar = true;
				break;
			case 30:
			case 31:
			case 17:
			case 71:
			case 2002:
				tPar = true;
				break;
			case 1001:
				wPar = true;
				break;
			case 1004:
				mPar = true;
				break;
			}
			// 変数
			Vector3 vec = new Vector3 (rect.x, rect.y, -1.0f);
			// Only id 6 rotates every grid point about the rect centre by thisMecha.angle.
			if (thisMecha.mechanicsId == 6) {
				vec = calcPoint(vec);
			}else if(tPar){
				vec = new Vector3 (thisMecha.topLeft.x, thisMecha.topLeft.y, -1.0f);
			}
			points[0] = Instantiate(prefabPoint, vec, Quaternion.identity) as GameObject;
			vec.x = rect.x + rect.width / 2.0f;
			vec.y = rect.y;
			if(thisMecha.mechanicsId == 6){
				vec = calcPoint(vec);
			}else if(tPar){
				// For tPar the top-middle handle sits halfway along the topLeft-to-topRight
				// offset, measured from rect.x/rect.y, and is then rotated like the id 6 points.
				vec.x = rect.x + (thisMecha.topRight.x-thisMecha.topLeft.x) / 2.0f;
				vec.y = rect.y + (thisMecha.topRight.y-thisMecha.topLeft.y) / 2.0f;
				vec.z = -2.0f;
				vec = calcPoint (vec);
			}
			points[1] = Instantiate(prefabPoint, vec, Quaternion.identity) as GameObject;
			points[1].GetComponent<PointController>().setSmallPoint();
			vec.x = rect.x + rect.width;
			vec.y = rect.y;
			if(thisMecha.mechanicsId == 6){
				vec = calcPoint(vec);
			}else if(tPar){
				vec = new Vector3 (thisMecha.topRight.x, thisMecha.topRight.y, -1.0f);
			}
			points[2] = Instantiate(prefabPoint, vec, Quaternion.identity) as GameObject;
			vec.x = rect.x;
			vec.y = rect.y - rect.height / 2.0f;
			if(thisMecha.mechanicsId == 6){
				vec = calcPoint(vec);
			}else if(wPar){
				// With wPar only y moves and x stays on the grid; for example, a top-left handle
				// at y 400 gives 150 here and 150 - 500 = -350 for points[6].
				vec.y = points[0].transform.position.y - 250;
			}
			points[3] = Instantiate(prefabPoint, vec, Quaternion.identity) as GameObject;
			points[3].GetComponent<PointController>().setSmallPoint();
			vec.x = rect.x + rect.width / 2.0f;
			vec.y = rect.y - rect.height / 2.0f;
			if(thisMecha.mechanicsId == 6){
				vec = calcPoint(vec);
			}else if(wPar){
				vec.y = points[1].transform.position.y - 250;
			}
			points[4] = Instantiate(prefabPoint, vec, Quaternion.identity) as GameObject;
			vec.x = rect.x + rect.width;
			vec.y = rect.y - rect.height / 2.0f;
			if(thisMecha.mechanicsId == 6){
				vec = calcPoint(vec);
			}else if(wPar){
				vec.y = points[2].transform.position.y - 250;
			}
			points[5] = Instantiate(prefabPoint, vec, Quaternion.identity) as GameObject;
			points[5].GetComponent<PointController>().setSmallPoint();
			vec.x = rect.x;
			vec.y = rect.y - rect.height;
			if(thisMecha.mechanicsId == 6){
				vec = calcPoint(vec);
			}else if(wPar){
				vec.y = points[3].transform.position.y - 500;
			}else if(mPar){
				vec.y = thisMecha.topLeft.y;
			}
			points[6] = Instantiate(prefabPoint, vec, Quaternion.identity) as GameObject;
			// Sum of both top y values, halved for points[7], so y values of 200 and 300 place it
			// at 250.
			float topRightY = thisMecha.topRight.y + thisMecha.topLeft.y;
			vec.x = rect.x + rect.width / 2.0f;
			vec.y = rect.y - rect.height;
			if(thisMecha.mechanicsId == 6){
				vec = calcPoint(vec);
			}else if(wPar){
				vec.y = points[4].transform.position.y - 500;
			}else if(mPar){
				vec.y = topRightY / 2.0f;
			}
			points[7] = Instantiate(prefabPoint, vec, Quaternion.identity) as GameObject;
			points[7].GetComponent<PointController>().setSmallPoint();
			vec.x = rect.x + rect.width;
			vec.y = rect.y - rect.height;
			if(thisMecha.mechanicsId == 6){
				vec = calcPoint(vec);
			}else if(wPar){
				vec.y = points[5].transform.position.y - 500;
			}else if(mPar){
				vec.y = thisMecha.topRight.y;
			}
			points[8] = Instantiate(prefabPoint, vec, Quaternion.identity) as GameObject;
		}
	}

	/// <summary>
	/// Rotates a point about the rect centre (x2, y2) by angle degrees, using 0.017453292 (π/180)
	/// for the conversion to radians. The formula equals ((x-x2)cos - (y-y2)sin + x2, (x-x2)sin +
	/// (y-y2)cos + y2). Example: angle 90, centre (50,-50), point (0,0) gives (0,-100). The
	/// returned z is 0.
	/// </summary>
	Vector3 calcPoint (Vector3 vec) {
		float x = vec.x;
		float y = vec.y;
		float x2 = rect.x + (rect.width / 2.0f);
		float y2 = rect.y - (rect.height / 2.0f);
		Vector3 new_vec = new Vector3(0f, 0f, 0f);
		new_vec.x = x * Mathf.Cos (0.017453292f * thisMecha.angle) - y * Mathf.Sin (0.017453292f * thisMecha.angle) + x2 - x2 * Mathf.Cos (0.017453292f * thisMecha.angle) + y2 * Mathf.Sin (0.017453292f * thisMecha.angle);
		new_vec.y = x * Mathf.Sin (0.017453292f * thisMecha.angle) + y * Mathf.Cos (0.017453292f * thisMecha.angle) + y2 - x2 * Mathf.Sin (0.017453292f * thisMecha.angle) - y2 * Mathf.Cos (0.017453292f * thisMecha.angle);
		return new_vec;
	}

	// メカ削除
	void clearPoints () {
		// Each slot is destroyed and nulled, which reopens the guard in setPoints.
		for (int i = 0; i < points.Length; i++) {
			Destroy(points[i]);
			points [i] = null;
		}
	}

	public Mechanics getMechanics () {
		// A missing record is only logged; the working copy is still returned.
		if (orgMecha == null) {
			Debug.Log ("--- 089 --- " + thisMecha);
		}
		return thisMecha;
	}

	public Mecha getMecha () {
		return orgMecha;
	}

	/// <summary>
	/// Both copies end up holding the same array, so later element changes show in both.
	/// </summary>
	public void setParams(int[] parameters) {
		thisMecha.parameters = parameters;
		orgMecha.parameters = thisMecha.parameters;
	}

	// メカ状態記録
	public void NewRefreshMecha () {
		// Copies into fresh arrays so the record stays fixed while the working copy keeps
		// changing. A null working array leaves the record's old array in place.
		orgMecha.topLeft = new Vector2 (thisMecha.topLeft.x, thisMecha.topLeft.y);
		orgMecha.topRight = new Vector2 (thisMecha.topRight.x, thisMecha.topRight.y);
		orgMecha.scale = thisMecha.scale;
		orgMecha.angle = thisMecha.angle;
		if (thisMecha.parameters != null) {
			int parSize = thisMecha.parameters.Length;
			orgMecha.parameters = new int[parSize];
			for (int i = 0; i < parSize; i++) {
				int pas = thisMecha.parameters [i];
				orgMecha.parameters [i] = pas;
			}
		}
		if (thisMecha.paraf != null) {
			int parSize = thisMecha.paraf.Length;
			orgMecha.paraf = new float[parSize];
			for (int i = 0; i < parSize; i++) {
				float pas = thisMecha.paraf [i];
				orgMecha.paraf [i] = pas;
			}
		}
	}

	// ReSrartのメカ再生成
	public void NewPrintOutMecha () {
		// Reverse of NewRefreshMecha: restores the recorded state into fresh working arrays. A
		// null recorded array keeps the current working array.
		thisMecha.topLeft = new Vector2 (orgMecha.topLeft.x, orgMecha.topLeft.y);
		thisMecha.topRight = new Vector2 (orgMecha.topRight.x, orgMecha.topRight.y);
		thisMecha.scale = orgMecha.scale;
		thisMecha.angle = orgMecha.angle;
		if (orgMecha.parameters != null) {
			int parSize = orgMecha.parameters.Length;
			thisMecha.parameters = new int[parSize];
			for (int i = 0; i < parSize; i++) {
				int pas = orgMecha.parameters [i];
				thisMecha.parameters [i] = pas;
			}
		}
		if (orgMecha.paraf != null) {
			int parSize = orgMecha.paraf.Length;
			thisMecha.paraf = new float[parSize];
			for (int i = 0; i < parSize; i++) {
				float pas = orgMecha.paraf [i];
				thisMecha.paraf [i] = pas;
			}
		}
	}

	/// <summary>
	/// Writes the angle to both copies at once, so no separate refresh is needed for it.
	/// </summary>
	public void setParamsAngle(float parameters) {
		thisMecha.angle = parameters;
		orgMecha.angle = thisMecha.angle;
	}
	
	// メカ状態記録
	public void RefreshMecha () {
		// Unlike NewRefreshMecha, the arrays are shared by reference and null values are copied
		// over as well.
		orgMecha.topLeft = thisMecha.topLeft;
		orgMecha.topRight = thisMecha.topRight;
		orgMecha.scale = thisMecha.scale;
		orgMecha.angle = thisMecha.angle;
		orgMecha.parameters = thisMecha.parameters;
		orgMecha.paraf = thisMecha.paraf;
	}

	// クローン時にseMechanicsを使う
	public void setMechanics (Mechanics mecha) {
		// Both holders are created lazily; repeated calls overwrite the same objects.
		if (thisMecha == null) {
			thisMecha = new Mechanics ();
		}
		if (orgMecha == null ) {
			orgMecha = new Mecha ();
		}
		// 記録用へ保存
		orgMecha.mechanicsId = mecha.mechanicsId;
		orgMecha.id = mecha.id;
		orgMecha.angle = mecha.angle;
		orgMecha.scale = mecha.scale;
		orgMecha.topLeft = mecha.topLeft;
		orgMecha.topRight = mecha.topRight;
		orgMecha.imageId = mecha.imageId;
		orgMecha.layer = mecha.layer;
		orgMecha.parameters = mecha.parameters;
		orgMecha.paraf = mecha.paraf;

		// Unity処理用登録
		thisMecha.mechanicsId = mecha.mechanicsId;
		thisMecha.id = mecha.id;
		thisMecha.angle = mecha.angle;
		thisMecha.scale = mecha.scale;
		thisMecha.topLeft = mecha.topLeft;
		thisMecha.topRight = mecha.topRight;
		thisMecha.imageId = mecha.imageId;
		thisMecha.layer = mecha.layer;
		thisMecha.parameters = mecha.parameters;
		thisMecha.paraf = mecha.paraf;

		// ここでそれぞれのメカニクスの大枠が決まる
		switch (thisMecha.mechanicsId) {
		case 0:
			// The height comes from entry 3 of the PartsSet table row (0, 0).
			rect = new Rect (mecha.topLeft.x, mecha.topLeft.y, mecha.topRight.x - mecha.topLeft.x, PartsSet.getPartsTable(0 , 0)[3]);
			break;
		case 1:
			rect = new Rect (mecha.topLeft.x, mecha.topLeft.y + 76, mecha.topRight.x - mecha.topLeft.x , 76);
			break;
		case 2:
		case 3:
			// Ids 2 and 3 use height 75 when wider than 100 and 100 otherwise; id 3 is then
			// replaced by a fixed 100x100 box.
			if(mecha.topRight.x-mecha.topLeft.x>100f){
				rect = new Rect (mecha.topLeft.x, mecha.topLeft.y, mecha.topRight.x - mecha.topLeft.x , 75);
			}else{
				rect = new Rect (mecha.topLeft.x, mecha.topLeft.y, mecha.topRight.x - mecha.topLeft.x , 100);
			}
			if(thisMecha.mechanicsId==3){
				rect = new Rect (mecha.topLeft.x, mecha.topLeft.y, 100 , 100);
			}
			break;
		case 4:	
		case 5:
			rect = new Rect (mecha.topLeft.x, mecha.topLeft.y, mecha.topRight.x - mecha.topLeft.x , 100);
			break;
		case 6:
			rect = new Rect (mecha.topLeft.x, mecha.topLeft.y, 100 , 100);
			break;
		case 100:
			rect = new Rect (mecha.topLeft.x, mecha.topLeft.y + 80, mecha.topRight.x - mecha.topLeft.x , 160);
			break;
		case 101:
			rect = new Rect (mecha.topLeft.x, mecha.topLeft.y + 80, mecha.topRight.x - mecha.topLeft.x , 160);
			break;
		case 102:
			rect = new Rect (mecha.topLeft.x, mecha.topLeft.y + 40, 100 , 80);
			break;
		case 2029:
			rect = new Rect (mecha.topLeft.x, mecha.topLeft.y, mecha.topRight.x-mecha.topLeft.x, 100 );
			break;
		case 2030:
			rect = new Rect (mecha.topLeft.x, mecha.topLeft.y, mecha.topRight.x-mecha.topLeft.x, 100 );
			break;
		case 2031:
			rect = new Rect (mecha.topLeft.x, mecha.topLeft.y, mecha.topRight.x-mecha.topLeft.x, 100 );
			break;
		case 2032:
			rect = new Rect (mecha.topLeft.x, mecha.topLeft.y, mecha.topRight.x-mecha.topLeft.x, PartsSet.getPartsTable(0 , 0)[3]);
			break;
		case 2025:
			rect = new Rect (mecha.topLeft.x, mecha.topLeft.y + 80, mecha.topRight.x - mecha.topLeft.x , 160);
			break;
		case 2027:
			rect = new Rect (mecha.topLeft.x, mecha.topLeft.y + 80, mecha.topRight.x - mecha.topLeft.x , 160);
			break;
		case 2028:
			rect = new Rect (mecha.topLeft.x, mecha.topLeft.y + 80, mecha.topRight.x - mecha.topLeft.x , 160);
			break;
		case 2045:
			rect = new Rect (mecha.topLeft.x, mecha.topLeft.y, mecha.topRight.x-mecha.topLeft.x, 100 );
			break;
		case 2046:
			rect = new Rect (mecha.topLeft.x, mecha.topLeft.y, mecha.topRight.x-mecha.topLeft.x, 100 );
			break;
		case 2047:
			rect = new Rect (mecha.topLeft.x, mecha.topLeft.y, mecha.topRight.x-mecha.topLeft.x, 100 );
			break;
		case 2051:
			rect = new Rect (mecha.topLeft.x, mecha.topLeft.y, mecha.topRight.x-mecha.topLeft.x, PartsSet.getPartsTable(0 , 0)[3]);
			break;
		case 2052:
			rect = new Rect (mecha.topLeft.x, mecha.topLeft.y + 80, mecha.topRight.x - mecha.topLeft.x , 160);
			break;
		case 2053:
			rect = new Rect (mecha.topLeft.x, mecha.topLeft.y + 80, mecha.topRight.x - mecha.topLeft.x , 160);
			break;
		case 2054:
			rect = new Rect (mecha.topLeft.x, mecha.topLeft.y + 80, mecha.topRight.x - mecha.topLeft.x , 160);
			break;
		case 2056:
			rect = new Rect (mecha.topLeft.x, mecha.topLeft.y, mecha.topRight.x-mecha.topLeft.x, 50);
			break;
		case 2058:
			rect = new Rect (mecha.topLeft.x, mecha.topLeft.y + 80, mecha.topRight.x - mecha.topLeft.x , 160);
			break;
		case 2059:
			rect = new Rect (mecha.topLeft.x, mecha.topLeft.y + 80, mecha.topRight.x - mecha.topLeft.x , 160);
			break;
		case 2060:
			rect = new Rect (mecha.topLeft.x, mecha.topLeft.y + 80, mecha.topRight.x - mecha.topLeft.x , 160);
			break;
		}
	}

	/// <summary>
	/// Handles are cleared first. Each non-null part is then deactivated, and ids 500/501 destroy
	/// it immediately. For the listed ids RemoveWallParts runs, and for the rest RemoveParts, once
	/// per non-null part rather than once in total.
	/// </summary>
	public void Remove () {
		clearPoints();
		for (int i = 0; i < mechaParts.Count; i++) {
			if (mechaParts [i] != null) {
				mechaParts [i].SetActive (false);
				if (thisMecha.mechanicsId == 500 || thisMecha.mechanicsId == 501) {
					DestroyImmediate (mechaParts [i]);
				} else if (thisMecha.mechanicsId == 12
				           || thisMecha.mechanicsId == 22
				           || thisMecha.mechanicsId == 122
				           || thisMecha.mechanicsId == 1001
				           || thisMecha.mechanicsId == 1002
				           || thisMecha.mechanicsId == 1003
				           || thisMecha.mechanicsId == 1004
				           || thisMecha.mechanicsId == 1005
				           || thisMecha.mechanicsId == 30
				           || thisMecha.mechanicsId == 31
				           || thisMecha.mechanicsId == 1302
				           || thisMecha.mechanicsId == 2001
				           || thisMecha.mechanicsId == 2002
				           || thisMecha.mechanicsId == 2009
				           ) {
					RemoveWallParts ();
				} else {
					RemoveParts ();
				}
			}
		}
	}
}
