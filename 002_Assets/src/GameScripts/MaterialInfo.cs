/*
 * Holds a material's id, image, geometry and animation values and can copy them through
 * ICloneable.
 */
using System;

public class MaterialInfo : ICloneable {
	public int    id;
	public int    animeOption;
	public int    frame;
	public float  scale;
	public int    mechanicsId;
	public UnityEngine.Vector2 topLeft;
	public UnityEngine.Vector2 topRight;
	public UnityEngine.Vector2 size;
	public int    imageId;
	public float  layZ;
	public float  angle;

	/// <summary>
	/// The copy leaves animeOption, frame and layZ at their defaults; the Vector2 fields are
	/// structs, so assignment copies them.
	/// </summary>
	public object Clone(){
		MaterialInfo newMatri = new MaterialInfo();
		newMatri.id = this.id;
		newMatri.mechanicsId = this.mechanicsId;
		newMatri.imageId = this.imageId;
		newMatri.angle = this.angle;
		newMatri.scale = this.scale;
		newMatri.topLeft = this.topLeft;
		newMatri.topRight = this.topRight;
		newMatri.size = this.size;
		return newMatri;
	}
}
