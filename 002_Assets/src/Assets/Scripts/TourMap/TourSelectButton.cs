using System;
using UnityEngine;

/// <summary>
/// ツアー (シリーズ) 切り替えボタン
/// </summary>
public class TourSelectButton : MonoBehaviour
{
	/// <summary> 選ばれたシリーズの通知 </summary>
	public Action<int> OnSelect;

	public void OnDX1Click_FromNGUI() { Select(1); }
	public void OnDX2Click_FromNGUI() { Select(2); }
	public void OnDX3Click_FromNGUI() { Select(3); }

	private void Select(int series)
	{
		if (OnSelect != null)
		{
			OnSelect(series);
		}
	}
}
