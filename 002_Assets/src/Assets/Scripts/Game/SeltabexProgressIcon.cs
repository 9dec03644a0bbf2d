/*
 * Places a rival's progress icon at a world X set by its run count, then moves it each frame
 * toward a height slot chosen by its rank, with lower slots drawn smaller. Call Initialize, then
 * SetCameraSize, then UpdateFromScript every frame. UpdateFromScript runs a delegate: RunnigAction
 * while racing, and DefeatedAction (a spin and an arc) after Defeat swaps it in. Both actions set
 * the icon dead once its X falls left of the visible area.
 */
using UnityEngine;

public class SeltabexProgressIcon : MonoBehaviour {
	private const float SLIDE_DURATION = 0.5f;
	private const float ORDER_RELATIVE_STEP_Y = 0.05f;
	private const float RELATIVE_POS_Y_BASE = 0.85714287f;

	private delegate void UpdateCallback(float seltabexX, float cameraX, float cameraY);

	[SerializeField]
	public GameObject _iconPrefab;
	[SerializeField]
	private SpriteNumber _runsDisp;

	private float _fieldOfView;
	private UpdateCallback _updateMethod;
	private int _order;
	private int _runs;
	private float _targetX;

	//負けての演出用
	private float _angle;
	private float _effAngle;
	private bool _isDead;
	private float _cameraSize;
	private float _targetRelativeY = RELATIVE_POS_Y_BASE;
	private float _relativeY = RELATIVE_POS_Y_BASE;
	private bool _isWait = true;
	private Rect _visibleArea = new Rect();
	private Vector2 _missDiff = new Vector2();
	
	public bool IsWait { get { return _isWait; } }
	public bool IsDead { get { return _isDead; } }
	
	private void Awake() {
		_updateMethod = RunnigAction;
	}
	
	public void Initialize(int order, int runs, float cameraSize) {
		_runs = runs;
		_cameraSize = cameraSize;
		// Starts at the slot for this order. The target matches because SetOrder, called below,
		// returns early when order equals the current _order.
		_relativeY = RELATIVE_POS_Y_BASE + (order * ORDER_RELATIVE_STEP_Y);
		_runsDisp.Number = _runs;
		
		// For example, 10 runs gives X = 10 * 33 + 7600 = 7930.
		_targetX = _runs * 33 + 7600;
		Helper.SetPos(this.gameObject, _targetX, 0);
		SetOrder(order);
		
		// 1 / tan(60°) is about 0.577.
		_fieldOfView = 1f / Mathf.Tan(60 * Mathf.Deg2Rad);
	}
	
	public void SetIcon(string playgieId) {
		if(PlaygieController.checkIcon(playgieId) ||
		   (AppManager.isCollaboGP() && playgieId == AppManager.getTalbetoIdCollaboGP().ToString())) {
			_iconPrefab.GetComponent<SimpleUserIcon>().Initialize(playgieId);
		}
	}
	
	public void SetCameraSize(float size) {
		_cameraSize = size;
		
		float height = _cameraSize * 2;
		float width = Screen.width * (height / Screen.height);
		// The left edge reaches 1.2 half-widths and the right edge 0.95. With size 5 on a
		// 1920x1080 screen, xMin is about -10.67 and xMax about 8.44.
		_visibleArea.xMin = width * 1.2f / 2 * -1;
		_visibleArea.xMax = width * 0.95f / 2f;
		_visibleArea.yMin = height / 2 * -1;
		_visibleArea.yMax = height / 2;
	}
	
	public void SetOrder(int order) {
		if(order == _order) {
			return;
		}
		_order = order;
		if(_order < 0) {
			_order = 0;
		}
		_targetRelativeY = RELATIVE_POS_Y_BASE + (_order * ORDER_RELATIVE_STEP_Y);
		// Only orders 0 to 2 stay active, and RunnigAction also ignores the rest.
		this.gameObject.SetActive(_order < 3);
	}
	
	public void MoveOrder(int move) {
		SetOrder(_order + move);
	}
	
	public void UpdateFromScript(float seltabexX, float cameraX, float cameraY) {
		_updateMethod(seltabexX, cameraX, cameraY);
	}
	
	private void RunnigAction(float seltabexX, float cameraX, float cameraY) {
		if(_order < 3) {
			// The icon moves only toward smaller values, one step per 0.5 s. A larger target is
			// not followed here.
			if(_relativeY > _targetRelativeY) {
				_relativeY -= (Time.deltaTime / SLIDE_DURATION) * ORDER_RELATIVE_STEP_Y;
				if(_relativeY < _targetRelativeY) {
					_relativeY = _targetRelativeY;
				}
			}
			// When order 1 has settled, the scale is 1 - 0.05 * 3 = 0.85, so the icon is drawn at
			// 3.4.
			float base3Scale = 1f + (RELATIVE_POS_Y_BASE - _relativeY) * 3f;
			float x = _targetX;
			float y = CalcRelativePosY(cameraX, cameraY, base3Scale);
			
			if(_targetX < cameraX + _visibleArea.xMin) {
				_isDead = true;
			} else {
				_isWait = false;
			}
			
			Helper.SetPos(this.gameObject, x, y);
			Helper.SetScale(this.gameObject, base3Scale * 4f, base3Scale * 4f);
		}
	}
	private void DefeatedAction(float seltabexX, float cameraX, float cameraY) {
		float y = CalcRelativePosY(cameraX, cameraY, 1f);
		float addY = Mathf.Sin(_effAngle * Mathf.Deg2Rad) * (_cameraSize * 2f * (1f - RELATIVE_POS_Y_BASE));
		float addAngle = 1440f * Time.deltaTime;
		float addEffAngle = 360f * Time.deltaTime;
		
		// Spins at 1440° per second, wrapped into the range 0 to 360.
		_angle = _angle + addAngle >= 360f ? _angle + addAngle - 360f : _angle + addAngle;
		_effAngle += addEffAngle;
		// After half a second the sine arc gives way to a fall that grows with rate.
		if(_effAngle >= 180f) {
			float rate = (_effAngle - 180f) / 315f;
			addY = -1 * (_cameraSize * 2 * (1f - (RELATIVE_POS_Y_BASE - rate)));
		}
		Helper.SetPosY(this.gameObject, y + addY);
		Helper.SetRotZ(this.gameObject, _angle);
		
		if(_targetX < cameraX + _visibleArea.xMin) {
			_isDead = true;
		}
	}
	
	private void Defeat() {
		_runsDisp.gameObject.SetActive(false);
		_updateMethod = DefeatedAction;
	}
	
	private float CalcRelativePosY(float cameraX, float cameraY, float scale) {
		float min = _cameraSize * 2f * RELATIVE_POS_Y_BASE - _cameraSize;
		float add = _cameraSize * 2f * (_relativeY - RELATIVE_POS_Y_BASE);
		// At the base slot add is 0, so with size 5, y is about 3.57 above cameraY.
		float calculated = min + add / ((1f - scale + 1f) * _fieldOfView * 1.2f);
		float cy = cameraY;
		return calculated + cy;
	}
}
