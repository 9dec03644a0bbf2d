/*
 * Fills the screen with scrolling tiled layers. Each child GUITexture is cloned into a grid two
 * tiles wider and taller than the screen needs. Every frame that grid shifts by its layer's
 * velocity, wrapping within one tile. velocity and scroll need one entry per child texture, in the
 * same order.
 */
using UnityEngine;

public class GimmickMist : MonoBehaviour {

	public float scaleRatio = 2;
	public float scaleBaseHeight = 480;
	public Vector2[] velocity;
	public Vector2[] scroll;

	protected float scale = 1.0f;
	protected int[] horizontals;
	protected GUITexture[][] textures;

	void Start() {

		GUITexture[] slices = GetComponentsInChildren<GUITexture>();
		this.textures = new GUITexture[slices.Length][];
		this.horizontals = new int[slices.Length];

		// Tile size follows screen height: with scaleRatio 2 and a base of 480, a 960-pixel-high
		// screen gives scale 4.
		this.scale = this.scaleRatio * (float)Screen.height / this.scaleBaseHeight;

		int i = 0;
		foreach (GUITexture origin in slices) {
			origin.pixelInset = new Rect(0, 0, origin.texture.width * (i % 2 == 0 ? scale : scale), origin.texture.height * (i % 2 == 0 ? scale : -scale));
			// Example: a 1280-wide screen with 256-pixel tiles at scale 1 gives 5 + 2 = 7 columns.
			int h = Mathf.CeilToInt((float)Screen.width / (origin.texture.width * scale)) + 2;
			int v = Mathf.CeilToInt((float)Screen.height / (origin.texture.height * scale)) + 2;
			this.textures[i] = new GUITexture[h * v];
			this.textures[i][0] = origin;
			this.horizontals[i] = h;
			for (int x = 0; x < h; x++) {
				for (int y = 0; y < v; y++) {
					if (x == 0 && y == 0) continue;
					GameObject clone = Instantiate(origin.gameObject) as GameObject;
					clone.transform.parent = this.transform;
					GUITexture texture = clone.GetComponent<GUITexture>();
					texture.pixelInset = new Rect(
						x * origin.texture.width * scale,
						y * origin.texture.height * scale,
						origin.texture.width * (i % 2 == 0 ? scale : scale), origin.texture.height * (i % 2 == 0 ? scale : -scale));
					// Tiles are stored row by row at x + y·h, which Update decodes with % h and /
					// h.
					this.textures[i][x + y * h] = texture;
				}
			}
			i++;
		}
	}

	void Update() {

		float delta = Time.deltaTime;
		int k = 0;

		foreach (GUITexture[] slice in this.textures) {
			
			this.scroll[k] = new Vector2(
				(this.scroll[k].x + this.velocity[k].x * delta) % slice[0].pixelInset.width,
				(this.scroll[k].y + this.velocity[k].y * delta) % slice[0].pixelInset.height
			);

			int h = this.horizontals[k];
			int i = 0;
			foreach (GUITexture texture in slice) {
				int j = i % h;
				int l = i / h;
				// Shifting the grid back one tile (j − 1, l − 1) keeps the screen edges covered
				// wherever the scroll sits within a tile.
				texture.pixelInset = new Rect(
					this.scroll[k].x + (j - 1) * texture.pixelInset.width,
					this.scroll[k].y + (l - 1) * texture.pixelInset.height,
					texture.pixelInset.width, texture.pixelInset.height
				);
				i++;
			}

			k++;
		}
	}
}
