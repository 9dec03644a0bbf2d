/*
 * Keeps a list of workers built from IEnumerators. Update, meant for the end of each frame, calls
 * every worker's Update and drops those that return false. Workers can be added, replaced
 * wholesale, or removed by reference or by id. An error is logged when a worker is added to a list
 * that already holds four or more, but the worker is still added.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class WorkerManager
{
		private const int workerCountForAlert = 4; //この数以上のworkerが登録済みの状態で追加するとエラーログを出す
		List<Worker> _workers = new List<Worker>();
	
		//毎フレーム末尾で呼び出すメソッド
		public void Update ()
		{
				// Iterating backwards keeps removals from shifting the indices still to be
				// visited.
				for (int i = _workers.Count - 1; i >= 0; i--) {
						Worker worker = _workers [i];
						//IEnumeratorがtrue(継続)している間はworkerも残しておく
						if (!worker.Update ()) {
								//完了したworkerは除外
								_workers.Remove (worker);
						}
				}
		}
	
	
		//--------------------------------------------------
		// workerの登録
		//--------------------------------------------------
		public Worker SetWorker (IEnumerator func)
		{
				// Clearing first makes the new worker the only one in the list.
				Clear ();
				return AddWorker(func);
		}
	
		//同時実行数の登録(workerCountForAlertの数値を超えたらエラーログを吐く)
		public Worker AddWorker (IEnumerator func)
		{
				return AddWorker(func, false);
		}
	
	
		public Worker AddWorker (IEnumerator func, bool immediate)
		{	
				if (_workers.Count >= workerCountForAlert) {
						Debug.LogError ("Too many workers are added.");
				}

				Worker worker = new Worker (func);
				_workers.Add(worker);

				if (immediate) {
					// Advances the enumerator once right away, before the next Update.
					func.MoveNext();
				}
				
				return worker;
		}
		//workerIdはint型 or enum型
		public Worker AddWorker (IEnumerator func, int workerId)
		{
				if ( _workers.Count >= workerCountForAlert ) {
						Debug.LogError ("Too many workers are added.");
				}
				Worker worker = new Worker (func);
				worker.workerId = workerId;
				_workers.Add (worker);
				return worker;
		}

	
		//workerの削除
		public void RemoveWorker (int removeId)
		{
			// Scanning from the end removes only the most recently added worker with this id.
			for (int i = _workers.Count - 1; i >= 0; --i) {
				if (_workers [i].workerId == removeId) {
					//処理途中のWorkerの場合は、処理を終了させる
					_workers.RemoveAt (i);
					return;
				}
			}
		}
	
		public void RemoveWorker (Worker worker)
		{	
			_workers.Remove (worker);
		}
	
		//workerをすべて破棄する
		public void Clear ()
		{
				_workers.Clear ();
		}

	
		// あるかないか
		public bool isEmpty {
				get { return _workers.Count == 0; }
		}
}
