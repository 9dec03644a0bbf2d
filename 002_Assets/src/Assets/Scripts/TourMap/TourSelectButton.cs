/*
 * The three buttons pass series 1, 2 or 3 to Select. If series 2 or 3 is not enabled, Select opens
 * the lock dialog and does not raise OnSelect. Otherwise OnSelect gets the series number, if
 * anyone has subscribed.
 */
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
		// コモンメニューと同じく、解放されていないツアーはロックダイアログを出す
		if ((series == 2 && !TutorialDialog.EnableDX2Tour()) || (series == 3 && !TutorialDialog.EnableDX3Tour()))
		{
			TourLockDialog.Create(series, null);
			return;
		}
		if (OnSelect != null)
		{
			OnSelect(series);
		}
	}
}
