/*
 * A button action that calls GoBack on any SettingSlide already in the scene, then instantiates a
 * fresh slidePrefab under the prefab's own name, without Unity's clone suffix.
 */
using UnityEngine;

/// <summary>
/// 設定スライド（SettingSlide）を開く。開いていれば閉じて開き直す
/// </summary>
public class SettingSlidePreAction : ButtonAction {
	public GameObject slidePrefab;
	
	protected override void exec(string cmd) {
		DoAction();
	}
	
	public void DoAction() {
		SettingSlide opened = FindObjectOfType(typeof(SettingSlide)) as SettingSlide;
		if (opened != null) {
			opened.GoBack();
		}
		if (slidePrefab != null) {
			GameObject slide = Instantiate(slidePrefab) as GameObject;
			slide.name = slidePrefab.name;
		}
	}
}
