using UnityEngine;

/// <summary>
/// Playgie icon check.
/// </summary>
public class PlaygieIconCheck : MonoBehaviour {
	/// <summary>
	/// The changed icon.
	/// </summary>
	public bool	isChangedIcon;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		// Icon変更済み判定
		isChangedIcon	= false;
	}
}
