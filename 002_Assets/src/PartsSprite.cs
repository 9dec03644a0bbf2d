/*
 * Holds per-sprite placement and tint values on top of PartsSet: translation is stored and read
 * back, base horizontal and vertical positions are kept as integers, and color changes go through
 * a stored Color that is forwarded to a SetColor(Color) overload.
 */
using UnityEngine;

public class PartsSprite : PartsSet
{
	Vector2 m_Scale;

	Vector3 mRoot = new Vector3( 0f, 0f, 0f );
	Vector3 m_Rotate;
	Color mColor = new Color(1f, 1f, 1f, 1f);

	int mPositionH;
	int mPositionV;
	GameObject mRootObject;

	public PartsSprite()
	{
		m_Scale = new Vector2( 0, 0 );
	}

	public void SetRotate( Vector3 value )
	{
		
	}
	public Vector3 GetRotate()
	{
		return m_Rotate;
	}

	public void SetScale( Vector2 value )
	{
		
	}
	public Vector2 GetScale()
	{
		return m_Scale;
	}

	public void SetTranslate( Vector3 value )
	{
		mRoot = new Vector3( value.x, value.y, value.z );
	}
	public Vector3 GetTranslate()
	{
		return mRoot;
	}

	public void SetVisible( bool flag )
	{
		
	}
	public bool IsVisible()
	{
		
		return true;
	}

	public void SetBasePositionH( int pos )
	{
		mPositionH = pos;
	}
	public void SetBasePositionV( int pos )
	{
		mPositionV = pos;
	}

	public void SetColor( float value1, float value2, float value3, float value4 )
	{
		mColor.r = value1;
		mColor.g = value2;
		mColor.b = value3;
		mColor.a = value4;
		
		SetColor( mColor );
	}
	public void SetAlpha( int value1 )
	{
		// Alpha comes in as 0–255 and is scaled to 0–1; the float divisor avoids integer
		// truncation, so 128 gives about 0.502.
		mColor.a = value1 / 255.0f;
		
		SetColor( mColor );
	}
}
