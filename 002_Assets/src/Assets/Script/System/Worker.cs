using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// 更新ワーカークラス.
/// IEnumeratorを更新し、complateedを検出.
/// workerIdの付与可能
/// </summary>
public class Worker {
	private bool _completed;
	private int _workerId;

	private IEnumerator currentEnum;
	private Worker yieldWorker;

	public Worker(IEnumerator func) {
		this.currentEnum = func;
	}

	/// <summary>
	/// Returns true while the routine is paused and false once it has finished. A yielded
	/// IEnumerator runs as a nested Worker until it finishes, and only then does this routine
	/// resume.
	/// </summary>
	public bool Update() {
		while (true) {
			// Check yield routine
			if (yieldWorker != null) {
				if (yieldWorker.Update()) {
					// Block in yield
					return(true);
				} else {
					// Unblock yield
					yieldWorker = null;
				}
			}
			// Check 現状の実行
			if (!currentEnum.MoveNext())	{
				// No more code. We're done
				_completed = true;
				return(false);
			}
			// Convert the IEnumerator object into a Worker object.
			IEnumerator nextEnum = currentEnum.Current as IEnumerator;
			// Any other yielded value, including null or a Unity YieldInstruction, only pauses
			// until the next Update; its own timing is not honoured.
			if (nextEnum != null) {
				yieldWorker = new Worker(nextEnum);
			} else {
				// Block in WaitForSeconds, WaitForEver, etc. 
				return true; 
			}
		}
	}

	//================================
	// Yield functions
	//================================
	public static IEnumerator WaitForSeconds(float seconds) {
		// Counts down by frame time. Zero or negative seconds ends at once, without pausing.
		while (seconds > 0) {
			seconds -= Time.deltaTime;
			yield return null;
		}
	}

	public static IEnumerator WaitForTrue(Func<bool> pred) {
		while (!pred()) {
			yield return null;
		}
	}

	public static IEnumerator WaitForWorker(Worker worker) {
		while (!worker.completed)
			yield return null;
	}
	
	//================================
	// preperties
	//================================
	public bool completed {
		get { return _completed; }
	}
	
	public int workerId {
		get { return _workerId; }
		set { _workerId = value; }
	}
}
