/*
 * Finds the stage segment that spans a given x, either in one of three course point lists or in
 * the mechanics list, and returns its slope in degrees or its end x. Each search starts at a
 * stored pointer (course1ptr, course2ptr, course3ptr, mechaPtr) rather than index 0, so entries
 * before it are skipped.
 */
using UnityEngine;

public partial class StageData : MonoBehaviour
{
	/// <summary>
	/// Layers 0, 1 and 2 pick course1, course2 and course3, and a segment matches when its start x
	/// &lt;= x &lt; its next point's x. Points (0,0) and (2,2) with x=1 give Atan2(2,2) = 45
	/// degrees. The result is 0 when nothing matches or the layer is any other value, and y is
	/// never read.
	/// </summary>
	public float GetAngleLayer(int layer, float x, float y)
	{
		float angle = 0;
		if( layer == 0 )
		{
			// A segment needs two points, so shorter lists give 0.
			if( course1.Count >= 2 )
			{
				for (int i = course1ptr; i <course1.Count-1; i++) 
				{
					if( course1[i].x <= x){
						if( course1[i+1].x > x )
						{
							angle = MathUtil.Atan2(course1[i+1].y-course1[i].y,course1[i+1].x-course1[i].x)*Mathf.Rad2Deg;
							break;
						}
					}
				}
			}
		}
		if (layer == 1) {
			if( course2.Count >= 2 )
			{
				for (int i = course2ptr; i <course2.Count-1; i++) 
				{
					if( course2[i].x <= x){
						if( course2[i+1].x > x )
						{
							angle = MathUtil.Atan2(course2[i+1].y-course2[i].y,course2[i+1].x-course2[i].x)*Mathf.Rad2Deg;
							break;
						}
					}
				}
			}
		}
		
		if (layer == 2) {
			if( course3.Count >= 2 )
			{
				for (int i = course3ptr; i <course3.Count-1; i++) 
				{
					if( course3[i].x <= x){
						if( course3[i+1].x > x )
						{
							angle = MathUtil.Atan2(course3[i+1].y-course3[i].y,course3[i+1].x-course3[i].x)*Mathf.Rad2Deg;
							break;
						}
					}
				}
			}
		}	

		return angle;
	}

	/// <summary>
	/// Only mechanics with id 1004 count; the angle runs along the top edge from topLeft to
	/// topRight, and is 0 when none spans x.
	/// </summary>
	public float GetAngleInReverseGravity (float x, float y)
	{
		float angle = 0;

		if( mechanics.Count > 0 )
		{
			for (int i = mechaPtr; i < mechanics.Count; i++) 
			{
				Mechanics mecha = mechanics[i];
				if( mecha.mechanicsId == 1004){
					if( mecha.topLeft.x <= x )
					{
						if( mecha.topRight.x > x )
						{
							angle = MathUtil.Atan2(mecha.topRight.y - mecha.topLeft.y,mecha.topRight.x - mecha.topLeft.x)*Mathf.Rad2Deg;
							break;
						}
					}
				}
			}
		}

		return angle;
	}

	/// <summary>
	/// Returns -1 when no segment spans x or the layer is not 0, 1, 2 or 4.
	/// </summary>
	public float GetSameLayerX (int layer,float x)
	{
		if( layer == 0 )
		{
			if( course1.Count >= 2 )
			{
				for (int i = course1ptr; i <course1.Count-1; i++) 
				{
					if( course1[i].x <= x){
						if( course1[i+1].x > x )
						{
							return course1[i+1].x;
						}
					}
				}
			}
		}
		if (layer == 1) {
			if( course2.Count >= 2 )
			{
				for (int i = course2ptr; i <course2.Count-1; i++) 
				{
					if( course2[i].x <= x){
						if( course2[i+1].x > x )
						{
							return course2[i+1].x;
						}
					}
				}
			}
		}
		
		if (layer == 2) {
			if( course3.Count >= 2 )
			{
				for (int i = course3ptr; i <course3.Count-1; i++) 
				{
					if( course3[i].x <= x){
						if( course3[i+1].x > x )
						{
							return course3[i+1].x;
						}
					}
				}
			}
		}

		if (layer == 4) {
			if( mechanics.Count > 0 )
			{
				for (int i = mechaPtr; i < mechanics.Count; i++) 
				{
					Mechanics mecha = mechanics[i];
					if( mecha.topLeft.x <= x )
					{
						if( mecha.topRight.x > x )
						{
							// A spanning mechanic that fails this test does not end the search;
							// later ones are still checked.
							if( mecha.mechanicsId < HANAMIZU_DEPTH || mecha.isSameAsUnder100 ){
								return mecha.topRight.x;
							}
						}
					}
				}
			}

		}
		return -1;
	}

	public int GetUseLayer ()
	{
		return useLayer;
	}

	/// <summary>
	/// The result is y minus GetDistance for the same point.
	/// </summary>
	public float GetHeight (float x,float y,bool seltabexF)
	{
		return y - GetDistance (x, y, seltabexF);
	}
}
