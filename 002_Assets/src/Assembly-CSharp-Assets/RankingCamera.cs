/*
 * Places this camera's viewport over the named list area's GUITexture, converting its position and
 * pixel inset to screen fractions.
 */
using UnityEngine;

public class RankingCamera : MonoBehaviour
{
	public string listAreaObjectName;
	public string flickObjectName;
	public Vector3 vec3;
	public Rect boardRect;

	// Use this for initialization
	void Start () {
		boardRect = GameObject.Find (listAreaObjectName).guiTexture.pixelInset;
		vec3 = GameObject.Find (listAreaObjectName).transform.position;
		// E.g. x 0.1 and inset x 20 on an 800-pixel screen gives (80 + 20) / 800 = 0.125.
		camera.rect = new Rect((Screen.width * vec3.x + boardRect.x) / Screen.width,
			(Screen.height * vec3.y + boardRect.y) / Screen.height,
			boardRect.width / Screen.width,
			boardRect.height / Screen.height);
	}
}
