/*
 * Plain data record for one placed mechanic, holding its ids, layer, image, rotation, scale, state
 * flags, two corner points, and integer and float parameter arrays.
 */
using UnityEngine;

public class Mechanics
{
	public int id;
	
	// 各種メカを表すID
	public int mechanicsId;
	
	// 描画するレイヤー
	public int layer;
	public int imageId;
	public int[] parameters;
	public float[] paraf;
	public float angle;
	public float scale;
	public bool skipOkay;
	public bool isBeam;
	public bool isFall;
	public bool isConstrained;
	public bool isSameAsUnder100;
	public int onMechaIndex;
	public Vector2 topLeft;
	public Vector2 topRight;
}
