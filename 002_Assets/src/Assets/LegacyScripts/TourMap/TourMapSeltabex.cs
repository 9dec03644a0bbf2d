/*
 * Places and animates the marker that travels between courses on the map. Courses run in rows of
 * five per stage, and each stage sits 720 units above the last, plus 560 when a start pane is
 * included. PutTo jumps straight to a course. MoveTo joins the iTween paths named
 * Route{from}_{to}, with RoutePrefix in front, for every course crossed; iTween then calls
 * OnMoveComplete_FromiTween at the end. Update watches horizontal movement and flips the sprite's
 * X scale toward the direction of travel over a few frames.
 */
using UnityEngine;
using System.Collections.Generic;

/**
* @brief チャリコード表示機能
*/
public class TourMapSeltabex : MonoBehaviour {
	/**
	* @brief 向き
	*/
	private enum Direction {
		Right = 0,
		Left,
	}

	[SerializeField]
	private GameObject _seltabex = null;
	[SerializeField]
	private Direction _direction = Direction.Right;
	[SerializeField]
	private float _elapsed = 0.0f;

	public UITexture seltabexMask;

	//!< 現在位置：ステージ番号
	private int _currentStage = 0;
	//!< 現在位置：コース番号
	private int _currentCourse = 0;
	//!< 次の配置：ステージ番号
	[SerializeField]
	private int _nextStage = 1;
	//!< 次の配置：コース番号
	[SerializeField]
	private int _nextCourse = 1;
	//!< 方向切り替え中か
	private bool _isChangingDir = false;
	[SerializeField]
	private float _durationPerCourse = 0.1f;
	[SerializeField]
	private float _maxDuration = 0.5f;
	[SerializeField]
	private float _interval = 1.0f;
	public float[] _durationTable = new float[15];

	//!< 前回の位置情報
	private Vector2 _prevPos = new Vector2();
	/// <summary>
	/// Courses in a row run from _courseMin to _courseMax, and route names wrap from the last
	/// course back to the first.
	/// </summary>
	private int _courseMin = 1;
	private int _courseMax = 5;
	/// <summary>
	/// X scale applied to the marker sprite: 1 faces right, -1 faces left, and values in between
	/// appear while it turns.
	/// </summary>
	private float _directionScale = 1.0f;
	private bool _isTriggered = false;
	private bool isShowGUI = true;

	/**
	* @brief 移動完了時のコールバック
	*/
	public System.Action OnMoveComplete {
		get; set;
	}

	/**
	* @brief ルートプレハブの命名規則の接頭辞（コラボ時に使用される）
	*/
	public string RoutePrefix {
		get; set;
	}

	/**
	* @brief 初期化処理
	*/
	void Awake() {
		// 初期位置を設定する
		_currentStage = 1;
		_currentCourse = 1;
		// Places the marker at stage 1, course 1 with no animation.
		PutTo(_currentStage, _currentCourse);

		// デバッグ用
		name = "TourMapSeltabex";
		
		//マスク変更
		ChangeSeltabexMask();
	}

	void Start() {
		_elapsed = 1000.0f;
	}

	public void ChangeSeltabexMask(){
		// Picks one cell of a 5 by 5 grid on the mask texture, with column id % 5 and row id / 5
		// counted from the top. For example, id 7 gives x 0.4, y 0.6 and size 0.2. With id -1 the
		// mask is made fully transparent instead.
		int id = GatyaManager.GetCurrentBikeId();
		if(id != -1){
			float s = 0.2f;
			float x = s * (id % 5);
			float y = 1.0f - s * (Mathf.FloorToInt(id / 5) + 1);
			seltabexMask.uvRect = new Rect(x, y, s, s);
		}
		else{
			seltabexMask.alpha = 0.0f;
		}
	}

	void Update() {
		// 移動方向から自動で向きを切り替える
		if(gameObject.transform.localPosition.x != _prevPos.x) {
			var direction = gameObject.transform.localPosition.x - _prevPos.x >= 0.0f ? Direction.Right : Direction.Left;
			if(direction != _direction) {
				_isChangingDir = true;
				_direction = direction;
				Debug.Log("Auto Direction -> " + _direction);
			}
		}

		// 向きを徐々に反転させる
		if(_isChangingDir) {
			switch(_direction) {
			case Direction.Right:
				// A turn takes three frames: from -1 the scale goes to -0.25, then 0.5, then 1.25,
				// which is clamped to 1. Turning left mirrors this.
				_directionScale += 0.75f;
				if(_directionScale >= 1.0f) {
					_directionScale = 1.0f;
					_isChangingDir = false;
				}
				break;
			case Direction.Left:
				_directionScale -= 0.75f;
				if(_directionScale <= -1.0f) {
					_directionScale = -1.0f;
					_isChangingDir = false;
				}
				break;
			}
			Helper.SetScaleX(_seltabex, _directionScale);
		}

		// Stored every frame, so only movement since the previous frame counts.
		_prevPos.x = gameObject.transform.localPosition.x;
		_prevPos.y = gameObject.transform.localPosition.y;
	}

	/**
	* @brief 初期化
	*/
	public void Init(int series) {
	}

	// 方向を設定する
	private void SetDirection(Direction direction) {
		_direction = direction;
		// Sets the facing at once without the gradual turn and leaves _isChangingDir untouched.
		switch(_direction) {
		case Direction.Right:
			_directionScale = 1.0f;
			break;
		case Direction.Left:
			_directionScale = -1.0f;
			break;
		}
		Helper.SetScaleX(_seltabex, _directionScale);
	}

	/**
	* @brief パスに干渉しない位置の設定
	*/
	public void PutTo(int stage, int course, bool withStartPane = false) {
		// Courses past 5 are folded into later stages: stage 1, course 7 becomes stage 2, course
		// 2, and course 10 becomes stage 2, course 5 rather than stage 3, course 0.
		if(course > 5) {
			stage += (course - 1) / 5;
			// 行末は５コースとして扱わないといけない
			course = (course - 1) % 5 + 1;
		}

		// 値を設定する
		_currentStage = stage;
		_currentCourse = course;

		// 方向を決める
		if(((_currentCourse - 1) % 5 + 1) < 3) {
			// Courses 1 and 2 face left; courses 3 to 5 face right.
			SetDirection(Direction.Left);
		} else {
			SetDirection(Direction.Right);
		}

		// 指定座標に持って行く
		Helper.SetPos(gameObject, GetCoursePos(stage, course, withStartPane));
		// Copying the new position as the previous one keeps Update from treating the jump as
		// movement and turning the marker.
		_prevPos.x = gameObject.transform.localPosition.x;
		_prevPos.y = gameObject.transform.localPosition.y;
	}

	/**
	* @brief パスに沿って指定した座標に動く移動（iTweenによるパス移動）
	*/
	public void MoveTo(int stage, int course, bool withStartPane = false) {
		// パスを作る
		var routeList = new List<Vector3>();
		// Difference in course positions, counting five courses per stage: from 1-4 to 2-2 it is
		// (5 + 2) - 4 = 3. A negative value means moving back.
		var courseDif = (stage - 1) * _courseMax + course - ((_currentStage - 1) * _courseMax + _currentCourse);
		// The path is always built forward from the earlier of the two courses and is reversed
		// afterwards when moving back.
		var firstStage = courseDif >= 0 ? _currentStage : stage;
		var firstCourse = courseDif >= 0 ? _currentCourse : course;
		var duration = 0.0f;

		if(courseDif == 0) {
			return;
		}

		// 時間を計測
		var courseAbs = Mathf.Abs(courseDif);
		// Duration is looked up by the number of courses crossed: 3 courses use table entry 2,
		// with a floor of 0.05. Beyond the table the last entry is used with no floor.
		if(courseAbs > _durationTable.Length) {
			duration = _durationTable[_durationTable.Length - 1];
		}
		else {
			duration = Mathf.Max(_durationTable[courseAbs - 1], 0.05f);
		}

		// パスを結合する
		for(var i = 0; i < courseAbs; ++i) {
			// From 1-4 with three steps this yields Route4_5 and Route5_1 at stage offset 0, then
			// Route1_2 shifted up one stage (720).
			var currentCourse = (i + (firstCourse - 1)) % _courseMax + 1;
			var nextCourse = currentCourse + 1;
			if(currentCourse == _courseMax) {
				nextCourse = _courseMin;
			}

			var path = iTweenPath.GetPath(RoutePrefix + string.Format("Route{0}_{1}", currentCourse, nextCourse));
			for(var j = 0; j < path.Length; ++j) {
				// 距離を調整：1ルートを720とする
				path[j].y = path[j].y + 720.0f * ((i + (firstCourse - 1)) / _courseMax + (firstStage - 1));
				// The stage offset counts rows from the first course, so Route5_1 stays in the
				// earlier stage's row; a start pane adds 560 more.
				path[j].y += withStartPane ? 560 : 0;
				routeList.Add(path[j]);
			}
		}
		// Reversing makes the path start at the current course; the exact destination point is
		// then appended.
		if(courseDif < 0) {
			routeList.Reverse();
			// 最後にdstを明示
			routeList.Add(GetCoursePos(stage, course, withStartPane));
		}

		// 移動する
		Debug.Log("MoveTo -> " + stage + "-" + course);
		iTween.MoveTo(gameObject, iTween.Hash(
				"path", routeList.ToArray(),
				"time", duration,
				"easetype", iTween.EaseType.linear,
				"islocal", true,
				"oncomplete", "OnMoveComplete_FromiTween"
			)
		);
		// The current course changes as soon as the move starts, not when iTween finishes.
		_currentStage = stage;
		_currentCourse = course;
	}

	// 指定したステージ、コースの座標を返す
	private Vector3 GetCoursePos(int stage, int course, bool withStartPane = false) {
		var retPos = new Vector3();

		// A course's position is the end of the route arriving at it: course 3 uses Route2_3 and
		// course 1 uses Route5_1.
		var beginCourse = course - 1 >= _courseMin ? course - 1 : _courseMax;
		var endCourse = beginCourse + 1 <= _courseMax ? beginCourse + 1 : _courseMin;
		var route = iTweenPath.GetPath(RoutePrefix + string.Format("Route{0}_{1}", beginCourse, endCourse));
		Debug.Log("GetCoursePos(" + stage + ", " + course + "): begin -> " + beginCourse + ", end -> " + endCourse);
		retPos = new Vector3(route[route.Length - 1].x, route[route.Length - 1].y, 0.0f);
		// Route5_1 lies in the previous stage's row, so course 1 is offset by stage - 2. Stage 2,
		// course 1 gets 0, and stage 2, course 3 gets 720.
		retPos.y += 720.0f * (course == _courseMin ? stage  - 2 : stage - 1);
		retPos.y += withStartPane ? 560 : 0;
		return retPos;
	}

	/**
	* @brief 移動完了時のイベントハンドラ（iTween用）
	*/
	public void OnMoveComplete_FromiTween() {
		Debug.Log("OnMoveComplete. HasCallback -> " + (OnMoveComplete != null));
		if(OnMoveComplete != null) {
			OnMoveComplete();
		}
	}

	void OnGUI() {}
}
