/*
 * Keeps a list of progress icons for scores. Start fills it in grand prix mode. UpdateFromScript,
 * called with the current runs, passes runs and camera position to each icon, orders the waiting
 * ones and destroys those reporting IsDead.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SeltabexProgress : MonoBehaviour {
	private const float RELATIVE_POS_Y = 0.75f;
	
	[SerializeField]
	private GameObject _iconPrefab;
	[SerializeField]
	private Camera _camera;
	
	private float _prevCameraSize;
	private float _visibleRight;
	private SeltabexVehicle _seltabex;
	private List<SeltabexProgressIcon> _list = new List<SeltabexProgressIcon>();


	private void Awake() {
	}

	private void Start() {
		if(MainGame.IsGrandPrix) {
			// Offline, the collaboration icon is always added first. Friend scores from the
			// updated ranking follow with zeros dropped, sorted ascending and given an empty ID.
			if(Application.internetReachability == NetworkReachability.NotReachable) {
				FriendRankingManager.UpdateRanking();
				List<int> friendList = new List<int>();
				foreach (Binding.cRanking one in FriendRankingManager.CurrentFriendRanking) {
					if(one.score != 0) {
						friendList.Add(one.score);
					}				
				}
				friendList.Sort();

				AddIcon(AppManager.getScoreCollaboGP(), AppManager.getTalbetoIdCollaboGP().ToString());

				foreach (int score in friendList) {
					AddIcon(score, string.Empty);
				}

			} else {
				// Online, the collaboration icon is added only for a collaboration grand prix.
				// Friends follow from the last ranking entry to the first, with their IDs and zero
				// scores skipped.
				if(AppManager.isCollaboGP()) {
					AddIcon(AppManager.getScoreCollaboGP(), AppManager.getTalbetoIdCollaboGP().ToString());
				}

				for(int idx = FriendRankingManager.CurrentFriendRanking.Count - 1; idx >= 0; idx--) {
					Binding.cRanking one = FriendRankingManager.CurrentFriendRanking[idx] as Binding.cRanking;
					if(one.score == 0) {
						continue;
					}
					AddIcon(one.score, one.friend.playgieId);
				}
			}
		}
	}
	
	public void AddIcon(int runs, string playgieId) {
		GameObject icon = AppManager.Instantiate(_iconPrefab, this.gameObject, true) as GameObject;
		SeltabexProgressIcon script = icon.GetComponent<SeltabexProgressIcon>();
		// The index is the list count before adding, so icons are numbered 0, 1, 2 in creation
		// order.
		int count = _list.Count;
		script.Initialize(count, runs, _camera.orthographicSize);
		script.UpdateFromScript(_camera.transform.localPosition.x,
		                                    _camera.transform.localPosition.x,
		                                    _camera.transform.localPosition.y);
		script.SetIcon(playgieId);
		_list.Add(script);
	}

	
	public void UpdateFromScript(int runs) {
		// _prevCameraSize starts at 0, so the first call pushes the size to every icon; later
		// calls push it only on a change.
		if(_prevCameraSize != _camera.orthographicSize) {
			foreach (SeltabexProgressIcon icon in _list) {
				icon.SetCameraSize(_camera.orthographicSize);
			}
			_prevCameraSize = _camera.orthographicSize;
		}
		
		_visibleRight = _camera.transform.localPosition.x;
		int order = 0;		
		Vector3 cameraPos = _camera.transform.localPosition;
		foreach (SeltabexProgressIcon icon in _list) {
			icon.UpdateFromScript(runs, cameraPos.x, cameraPos.y);
			if(icon.IsWait) {
				icon.SetOrder(order);
				order++;
			} else {
				icon.SetOrder(0);
			}
		}
		
		// Walking backwards lets Remove run without skipping entries.
		for (int idx = _list.Count - 1; idx >= 0; idx--) {
			SeltabexProgressIcon icon = _list[idx];
			if(icon.IsDead) {
				_list.Remove(icon);
				DestroyImmediate(icon.gameObject);
			}
		}
	}
	
	
	private float CalcRelativePosY() {
		// Gives a point 75% of the way up the view: size 10 and camera y 3 give 10 × 2 × 0.75 − 10
		// + 3 = 8.
		float min = _camera.orthographicSize * 2f * RELATIVE_POS_Y - _camera.orthographicSize;
		float cy = _camera.transform.localPosition.y;
		return min + cy;
	}
}
