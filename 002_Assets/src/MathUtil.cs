using UnityEngine;

/// <summary>
/// 数学補助.
/// </summary>
public class MathUtil
{
	/// <summary>
	/// 度からラジアンへの係数.
	/// </summary>
	public const float FACTOR = Mathf.Deg2Rad;

	public MathUtil() {
	}

	/// <summary>
	/// atan2.
	/// </summary>
	/// <returns>atan2.</returns>
	/// <param name="y">Y.</param>
	/// <param name="x">The x coordinate.</param>
	public static float Atan2( float y, float x ) {

		// 0度を指していても0だと向かない。
		if( y == x && ( x == 0 ) ) {

			Debug.Log( "0 divide 0 in Atan2." );
			return 0;
		}
		
		return Mathf.Atan2( y, x );
	}
	
	
	/// <summary>
	/// ルートを計算.
	/// </summary>
	/// <param name="f">対象.</param>
	public static float Sqrt( float f ) {
		
		if( f < 0.0f ) {
			Debug.Log( "Imagine." );
		}
		
		return Mathf.Sqrt( f );
	}
}
