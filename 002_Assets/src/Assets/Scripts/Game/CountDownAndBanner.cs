/*
 * Shows a pre-race banner with the tour title, course number and stage title. It then plays a
 * countdown of three digit sprites and a GO sprite, timed in frames, and destroys itself. Create
 * instantiates the prefab, reparents it and calls Init, which uses the child references that Awake
 * looked up. StartAnimation arms Update, which does nothing before that call. Update walks
 * _sequence from 0 to 4: a 120-frame wait, three digit phases that slide and fade the sprite in,
 * and a GO phase that bounces the scale and then fades every element out.
 */
using UnityEngine;

public class CountDownAndBanner : MonoBehaviour {
	private const string PREFAB_PATH_NAME = "Prefabs/Game/CountDownAndBanner";
	private const string TOUR_TITLE_FORMAT = "title_dx{0}";
	private const string COURSE_NUM_FORMAT = "# {0}-{1}";
	private const string COLLABO_NUM_FORMAT = "$ - {0}";
	private const string STAGE_TITLE_PATH_FORMAT = "TourMap/StageTitle/stagetitle_dx{0}_{1:D2}";
	private const string COUNTDOWN_1_SPRITE_NAME = "txt_play_3";
	private const string COUNTDOWN_2_SPRITE_NAME = "txt_play_2";
	private const string COUNTDOWN_3_SPRITE_NAME = "txt_play_1";
	private const string COUNTDOWN_GO_SPRITE_NAME = "txt_play_go";

	[SerializeField]
	private float _baseScale = 0.8f;
	[SerializeField]
	private float[] _portraitTextPos = new float[2];
	[SerializeField]
	private float[] _landscapeTextPos = new float[2];

	/// <summary>
	/// Read at index _sequence - 1 when Update advances, so StartAnimation sets entry 0 and entry 3
	/// is the GO sprite shown in phase 4.
	/// </summary>
	private readonly string[] COUNTDOWN_SPRITE_TABLE = new string[]{
		COUNTDOWN_1_SPRITE_NAME,
		COUNTDOWN_2_SPRITE_NAME,
		COUNTDOWN_3_SPRITE_NAME,
		COUNTDOWN_GO_SPRITE_NAME
	};
	private UISprite _bannerBg;
	private UISprite _tourTitle;
	private UILabel _courseNumLabel;
	private UITexture _stageTitle;
	private UISprite _countAndGo;
	private GameObject _tourRoot;
	private GameObject _grandprixRoot;
	private TweenAlpha _mask;

	/// <summary>
	/// Target local y for the countdown sprite, picked in Init from the portrait or landscape array
	/// at index 0 or 1, so each array needs at least two entries.
	/// </summary>
	private float _countDownPos;

	private int _series;
	private int _stage;
	private int _course;

	private bool _isStarted;
	/// <summary>
	/// Phase for Update: 0 is the wait, 1 to 3 are the digits and 4 is GO. _frame counts Update
	/// calls within the current phase, so timing follows the frame rate rather than elapsed time.
	/// </summary>
	private int _sequence;
	private int _frame;


	private void Awake() {
		_bannerBg = Helper.FindChildComponent<UISprite>(this.gameObject, "BannerBackground");
		_tourTitle = Helper.FindChildComponent<UISprite>(this.gameObject, "TourTitle");
		_courseNumLabel = Helper.FindChildComponent<UILabel>(this.gameObject, "CourseNumLabel");
		_stageTitle = Helper.FindChildComponent<UITexture>(this.gameObject, "StageTitle");
		_countAndGo = Helper.FindChildComponent<UISprite>(this.gameObject, "CountAndGo");
		_tourRoot = Helper.FindChild(this.gameObject, "TourContents");
		_grandprixRoot = Helper.FindChild(this.gameObject, "GrandprixContents");
		_mask = Helper.FindChildComponent<TweenAlpha>(this.gameObject, "Mask");
	}
	
	private void Init(int series, int stage, int course, bool isGrandprix) {
		_series = series;
		_stage = stage;
		_course = course;
		
		float y = AppManager.IsPortrait() ? 180 : 120;
		Helper.SetPosY(_bannerBg.gameObject, y);
		
		if(!isGrandprix) {
			StageInfo info = DataManager.GetStageInfo(series, stage);

			// Add-on stages get a fixed 325 by 50 collaboration title and a "$ - course" label.
			// Others get the series title sprite at native size and "# stage-course", so stage 3
			// course 2 reads "# 3-2".
			if(info.IsAddOn()) {
				_tourTitle.spriteName = "title_colabostage";
				_tourTitle.width = 325;
				_tourTitle.height = 50;
				_courseNumLabel.text = string.Format(COLLABO_NUM_FORMAT, course);
			} else {
				_tourTitle.spriteName = string.Format(TOUR_TITLE_FORMAT, series);
				_tourTitle.MakePixelPerfect();
				_courseNumLabel.text = string.Format(COURSE_NUM_FORMAT, stage, course);
			}

			// Without a stage title from MainGame, a 2 by 2 texture from Helper.CreateClearTexture
			// is assigned instead.
			if(MainGame.stageTitleSource != null) {
				_stageTitle.mainTexture = MainGame.stageTitleSource;
			} else {
				_stageTitle.mainTexture = Helper.CreateClearTexture(2, 2);
			}
		}
		
		// In grand prix mode the tour content set above is skipped, and this hides it.
		_tourRoot.SetActive(!isGrandprix);
		_grandprixRoot.SetActive(isGrandprix);
		// Stays hidden until phase 0 ends, 120 frames after StartAnimation.
		_countAndGo.gameObject.SetActive(false);
		
		if(AppManager.IsPortrait()) {
			_countDownPos = _portraitTextPos[MainGame.IsHandleSeltabex ? 1 : 0];
		} else {
			_countDownPos = _landscapeTextPos[MainGame.IsHandleSeltabex ? 1 : 0];
		}
	}

	private void Update() {
		if(!_isStarted) {
			return;
		}
		
		switch(_sequence) {
		case 0: //マスク半分
			_frame++;
			if(_frame >= 120) {
				_countAndGo.gameObject.SetActive(true);
				_sequence++;
				_frame = 0;
			}
			break;
		case 1: //協調、カウントダウン1、カウントダウン2、カウントダウン3表示
		case 2:
		case 3:
			float targetY = _countDownPos;
			float currentY = _countAndGo.transform.localPosition.y;
			// Moves one sixth of the remaining distance per frame while above the target and snaps
			// once it is at or below it; alpha eases toward 1 the same way. Alpha is not reset
			// between digits, so only the first digit fades in.
			if(currentY > targetY) {
				currentY += (targetY - currentY) / 6f;
			} else {
				currentY = targetY;
			}
			
			if(_countAndGo.alpha < 1f) {
				_countAndGo.alpha += (1f - _countAndGo.alpha) / 6f;
			} else {
				_countAndGo.alpha = 1f;
			}
			
			Helper.SetPosY(_countAndGo.gameObject, currentY);
			// After 60 frames the next sprite is shown. Digits restart at y 756 and slide down
			// again, while GO is placed straight at the target and enlarged to 11.35 times
			// _baseScale for phase 4.
			if(_frame >= 60f) { //次にいく
				_frame = 0;
				_sequence++;
				_countAndGo.spriteName = COUNTDOWN_SPRITE_TABLE[_sequence - 1];
				_countAndGo.MakePixelPerfect();
				if(_sequence != 4) {
					Helper.SetPosY(_countAndGo.gameObject, 756);
				} else {
					Helper.SetPosY(_countAndGo.gameObject, _countDownPos);
					Helper.SetScale(_countAndGo.gameObject, new Vector2(11.35f * _baseScale, 11.35f * _baseScale));
				}
			}
			_frame++;
			break;
		case 4: //GO!
			// Dividing by _baseScale gives unit scale. _frame is already 1 on entry, so frames 1
			// to 8 shrink 11.35 by 8 × 1.31875 to 0.8, frames 9 and 10 grow it to 1.125, and
			// frames 11 and 12 bring it to exactly 1.0.
			Vector3 scale = _countAndGo.transform.localScale / _baseScale;

			if(_frame <= 8) {
				scale.x += -1.31875f;
			} else if(_frame <= 10) {
				scale.x += 0.1625f;
			} else if(_frame <= 12) {
				scale.x += -0.0625f;
			} else {
				scale.x = 1;
			}
			
			scale.y = scale.x;
			Helper.SetScale(_countAndGo.gameObject, scale.x * _baseScale, scale.y * _baseScale);
			// Alpha is (90 - frame) / 30, giving 1 at frame 60, 0.5 at 75 and 0 at 90; the
			// background stays at 0.66 of that.
			if(_frame >= 60f) {
				float alpha = (90f - _frame) / 30f;
				_bannerBg.alpha = alpha * 0.66f;
				_tourTitle.alpha = alpha;
				_courseNumLabel.alpha = alpha;
				_stageTitle.alpha = alpha;
				_countAndGo.alpha = alpha;
			}
			if(_frame >= 90f) { //演出終了
				Object.DestroyImmediate(this.gameObject);
			} else {
				_frame++;
			}
			break;
		}
	}
	
	/// <summary>
	/// Puts the first digit at y 756 so phase 1 slides it down to _countDownPos, and starts the
	/// mask tween alongside.
	/// </summary>
	public void StartAnimation() {
		_mask.PlayForward();
		_countAndGo.spriteName = COUNTDOWN_SPRITE_TABLE[0];
		_countAndGo.MakePixelPerfect();
		Helper.SetPosY(_countAndGo.gameObject, 756);
		_isStarted = true;
	}
	
	/// <summary>
	/// Returns the initialised component; nothing animates until the caller also calls
	/// StartAnimation.
	/// </summary>
	public static CountDownAndBanner Create(GameObject parent, int series, int stage, int course, bool isGrandprix) {
		GameObject obj = Helper.Instantiate(PREFAB_PATH_NAME, null, true);
		
		CountDownAndBanner script = obj.GetComponent<CountDownAndBanner>();
		Helper.SetParent(obj, parent, true);
		script.Init(series, stage, course, isGrandprix);
		
		return script;
	}
}
