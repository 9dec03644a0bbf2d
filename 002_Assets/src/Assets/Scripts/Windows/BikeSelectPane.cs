/*
 * One grid cell for a bike. SetPane selects that bike's cell in a 5 by 5 atlas through the mask's
 * uvRect and hides the mask for the default bike. It keeps its own texture so UpdateStatus can
 * show it only while selected.
 */
using UnityEngine;

public class BikeSelectPane : MonoBehaviour {
	public int bikeId;
	public Animator seltabex;
	public UITexture seltabexMask;
	Texture tex;

	public void SetPane (int _bikeId) {
		bikeId = _bikeId;

		if (bikeId != -1) {
			float charaWidth = 0.2f;
			// Cells are a fifth of the atlas wide and counted from the top; bike 7 gives x 0.4 and
			// y 1 - 0.2 * 2 = 0.6.
			float posX = charaWidth * ((bikeId) % 5);
			float posY = 1f - charaWidth *(Mathf.FloorToInt((bikeId) / 5) + 1);
			seltabexMask.uvRect = new Rect(posX, posY, charaWidth, charaWidth);
		} else {
			seltabexMask.alpha = 0f;
		}
		tex = GetComponent<UITexture>().mainTexture;
	}
	void Start () {
	}
	public void UpdateStatus (bool isSelected) {
		seltabex.enabled = isSelected;
		GetComponent<UITexture>().mainTexture = isSelected ? tex : null;
	}

	void OnClick () {
		GameObject.Find("BikeSelectDialog").GetComponent<BikeSelectDialog>().SelectBike(bikeId);
	}
}
