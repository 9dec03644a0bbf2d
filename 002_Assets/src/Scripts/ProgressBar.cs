/*
 * Draws a full-screen background and, while downloading is DOWNLOAD or LOADING, a status label, an
 * animated icon and a bar filled by progress. Awake builds every rect once from the screen and
 * texture sizes, so the textures and progressIcon[0] must already be assigned. OnGUI counts its
 * own calls to cycle the icon and widens the full bar. Setting failed stops all drawing.
 */
using UnityEngine;

public class ProgressBar : MonoBehaviour {
	/// <summary>
	/// Incremented on every OnGUI call, not once per frame.
	/// </summary>
	int counter = 0;
	public enum DOWNLOADING_STATUS {
		NONE,
		DOWNLOAD,
		LOADING
	}
	
	public Texture2D progressBarEmpty;
	public Texture2D progressBarFull;
	public Texture2D progressBarLabel;
	public Texture2D downloadBarLabel;
	public Texture2D backGround;
	public Texture2D[] progressIcon;
	Rect rectBg;
	Rect rectProgressBarLabel;
	Rect rectProgressBarEmpty;
	Rect rectProgressBarFull;
	Rect rectProgress;
	
	public bool failed = false;
	
	public DOWNLOADING_STATUS downloading = DOWNLOADING_STATUS.NONE;
	public float total = 0f;
	public float progress = 0f;
	
	void Awake() {
		rectBg = new Rect(0f, 0f, Screen.width, Screen.height);
		
		rectProgressBarLabel = new Rect(Screen.width/2f - progressBarLabel.width/2f - progressIcon[0].width/2f, Screen.height/2f - progressBarEmpty.height - progressBarLabel.height, progressBarLabel.width, progressBarLabel.height);
		// The icon rect starts where the centered label ends, just above the bar.
		rectProgress = new Rect(Screen.width/2f + progressBarLabel.width/2f, Screen.height/2f - progressBarEmpty.height - progressIcon[0].height, progressIcon[0].width, progressIcon[0].height);
		rectProgressBarEmpty = new Rect(Screen.width/2f - progressBarEmpty.width/2f, Screen.height/2f - progressBarEmpty.height/2f, progressBarEmpty.width, progressBarEmpty.height);
		// Starts at zero width; OnGUI sets the width on each call.
		rectProgressBarFull = new Rect(Screen.width/2f - progressBarFull.width/2f, Screen.height/2f - progressBarFull.height/2f, 0, progressBarFull.height);
	}
	
		
	void OnGUI() {
		if (failed) return;
		counter++;
		GUI.DrawTexture(rectBg, backGround);
		if (downloading == DOWNLOADING_STATUS.DOWNLOAD) {
			GUI.DrawTexture(rectProgressBarLabel, downloadBarLabel);
		} else if (downloading == DOWNLOADING_STATUS.LOADING) {
			GUI.DrawTexture(rectProgressBarLabel, progressBarLabel);
		}
		if (downloading != DOWNLOADING_STATUS.NONE) {
			// Advances one frame every 20 calls and cycles through entries 0 to 3; a counter of 45
			// shows entry 2.
			GUI.DrawTexture(rectProgress, progressIcon[(int)(counter/20f)%4]);
			if (total > 0f) {
				GUI.DrawTexture(rectProgressBarEmpty, progressBarEmpty);
				// progress is a fraction clamped to 0..1, so a 300 px bar at 0.4 fills 120 px;
				// total only gates whether the bar is drawn.
				rectProgressBarFull.width = progressBarFull.width * Mathf.Clamp01(progress);
				GUI.DrawTexture(rectProgressBarFull, progressBarFull);

			}
		}
	}
}
