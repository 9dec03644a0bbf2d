/*
 * Plain data record placing one sprite: image, layer, centre, angle, scale.
 */
using UnityEngine;

public class SpriteData
{
	public int id;
	public int imageId;
	public int layer;
	public Vector2 centerPos;
	public float angle;
	public float scale;
	
	public SpriteData(){}
}
