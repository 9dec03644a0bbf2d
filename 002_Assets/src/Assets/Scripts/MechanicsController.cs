/*
 * Reports the current mechanism's right edge and id, returning -1 when none is set. For mechanism
 * type 1 it lowers a bridge by moving its 20-unit parts onto an arc, but only parts inside a given
 * x range.
 */
using UnityEngine;

public partial class MechanicsController : MonoBehaviour {
    #region Functions invoked by other scripts for Bridge ("机关") issue
    public float GetRightPosition()
    {
        if (thisMecha == null)
        {
            return -1f;
        }
        else
        {
            return thisMecha.topRight.x;
        }
    }
    public float GetId()
    {
        if (thisMecha == null)
        {
            return -1f;
        }
        else
        {
            return thisMecha.id;
        }
    }
	public void BridgeDown(float startX, float endX) {
        if (thisMecha == null)
        {
            return;
        }
		float nx, ny;
		float nz = 0.95f;
		float length = thisMecha.topRight.x - thisMecha.topLeft.x;
		int m = thisMecha.mechanicsId;
		#region "吊桥" 类
		if (m == 1) {
			float r = length * StageData.BRIDGE_R;	// r: 弧半径
			int partNum = (int)(length / 20f);	// 吊桥难免要被切成零件(单元)
			float partLeftStartPoint = (thisMecha.topLeft.x + thisMecha.topRight.x) * 0.5f;
			// Centres the parts: a length of 80 gives 4 parts at centre −30, −10, +10 and +30,
			// while 5 parts start at centre −40.
			if ((partNum & 1) == 0) {
				partLeftStartPoint -= partNum / 2 * 20 - 10;	// 零件起始点
			} else {
				partLeftStartPoint -= partNum / 2 * 20;	// 零件起始点
			}
			// 基本思想是只挪动吊桥范围内的part
			for (int i = 0; i < partNum; i++) {
				nx = partLeftStartPoint + i * 20;
				if (nx < startX - 2f || nx > endX + 2f) {
					continue;
				}
				// x is the part's offset from the bridge centre, and the arc is pushed outward by
				// the factor (r+10)/r.
				float x = nx - thisMecha.topLeft.x - length * 0.5f;
				ny = thisMecha.topLeft.y + length * StageData.BRIDGE_FACTOR - Mathf.Sqrt (r * r - x * x) * (r + 10f) / r;
				nx = thisMecha.topLeft.x + length * 0.5f + x * (r + 10f) / r;
				// mechaParts is indexed like the parts, so it must hold at least partNum items.
				mechaParts[i].transform.position = new Vector3(nx, ny, nz + 0.1f);
			}
		#endregion
		}
	}
	#endregion
}
