/*
 * SimpleSprite that shows one character cut from a sheet of 310 by 328 pixel cells, five to a row,
 * drawn at half size. SetChara and SetCharaForGatya choose a base position and a cell, then call
 * Reverse(1). Reverse scales the height by its factor and moves the sprite so it flips around
 * posRevY.
 */
using UnityEngine;

public class SeltabexCharaSet : SimpleSprite {
	private const float posXdx = -23;
	private const float posXdx3 = -18;
	float posX;
	private const float posYdx = 82;
	private const float posYdx3 = 84;
	float posY;
	private const float posRevY = 14;//最大限反転時のy
	private const float posZ = -0.05f;//一つ前の色の子供（SeltabexCharaSet）として存在するオブジェクトの奥行き。
	private const int charaWidth = 310, charaHeight = 328;//切り出し画像のサイズ
	public const int MAX_ROW = 5;

    public void SetCharaForGatya(int charaNo) {
		posY = -19;
		posX = -21;
		Reverse(1);
		SetPixelDimensions(charaWidth, charaHeight);
		// Bike 7 gives lower-left pixel (620, 656): column 7 % 5 = 2, row (7 + 5) / 5 = 2 by
		// integer division, so the rows start one cell up.
		SetLowerLeftPixel(charaWidth * (charaNo % 5), charaHeight * Mathf.FloorToInt((charaNo+5) / 5));
	}

	public void SetChara(bool isDX3, int charaNo){
		if (isDX3) {
			posY = posYdx3;
			posX = posXdx3;
		} else {
			posY = posYdx;
			posX = posXdx;
		}
		Reverse(1);
		SetPixelDimensions(charaWidth, charaHeight);
		SetLowerLeftPixel(charaWidth * (charaNo % 5), charaHeight * Mathf.FloorToInt((charaNo+5) / 5));
    }

	/// <summary>
	/// posX and posY must be set first. With posY 82 the midpoint is 48: a factor of 1 keeps y at
	/// 82, -1 moves it to 14, and 0 puts it at 48.
	/// </summary>
	public void Reverse(float reverse){
		SetSize(310 / 2, 328 / 2 * reverse);
		float posYdiff = (posY - posRevY)/2;
		float posYcenter = posRevY + posYdiff;
		float posYresult = posYcenter + posYdiff * reverse;
		gameObject.transform.localPosition = new Vector3(posX, posYresult, posZ);
	}
}
