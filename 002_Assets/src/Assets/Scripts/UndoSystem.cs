/*
 * Keeps the last 100 editor operations as snapshots of the target's name and position, taken at
 * the time of the call.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// コースエディタの操作履歴: 操作の種類と対象オブジェクト, その時の位置を積む.
/// </summary>
public static class UndoSystem
{
	public const int MAX_HISTORY = 100;

	public class History
	{
		public int type;
		public GameObject target;
		public string name;
		public Vector3 position;
	}

	private static List<History> histories = new List<History>();

	public static void setHistory(int type, GameObject target)
	{
		History h = new History();
		h.type = type;
		h.target = target;
		// A null target is recorded with an empty name and a zero position.
		h.name = target != null ? target.name : string.Empty;
		h.position = target != null ? target.transform.position : Vector3.zero;
		histories.Add(h);
		// Adding the 101st entry drops the oldest one, so the list never holds more than
		// MAX_HISTORY entries.
		if (histories.Count > MAX_HISTORY) {
			histories.RemoveAt(0);
		}
	}
}
