/*
 * Runs one play session of a side-scrolling vehicle stage. It finds or spawns the player and turns
 * the player's forward distance into a score. From that score it derives a stage speed, a scale
 * for the course presets and a rising Time.timeScale. Other components query it for the camera,
 * course, player, timer and state flags, and report events back through Gameover, SetGoal,
 * SetMedal, SetScoreEnabled and UseSuperTurbo. Awake finds the player before Start records the
 * baseline time scale, and InitGame resets the same state for a restart. Super turbo is a
 * coroutine chain started from Update that freezes the scene, charges, launches the player off
 * screen and drops it before the next goal.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour 
{
	GameObject player;
	private	GameCamera gameCamera;
	private CourseDefinition courseDefinition;
	private LiveManager liveManager;
	private float globalTimer;
	private bool isPaused;
	private bool isGameover;
	private bool isGoal;
	public float	scoreRatio			= 0.1f;
    public float    maxSpeed            = 300;
    public float    stageBaseVelocity   = 0;
    public float    speedIncreases      = 0;
    public int      levelUpInterval     = 0;
	public float	maxTimeScale		= 2;
	public float	timeScaleIncrease	= 0f;
	public float	timeScaleUpInterval	= 0;
	private float	firstPosition;
	public GameObject	starterVehicle;

	private bool	isScoreEnabled;
	private float	gameoverTime;
	private int		medalFlag;
	private bool	firstLiveFlag;
	private bool	superTurboSwitch;
	private bool	isSuperTurbo = false;
	private float	storedTimeScale;
	public	GimmickGoal[] goals;
	private float	originalTimeScale;

	private	float	playerBaseSpeed;

	void Awake()
	{
		// The player is looked up by object name; if none exists, the starter vehicle prefab is
		// spawned at the origin at three times its scale, and its default velocity becomes the
		// base that GetSpeedScale compares against.
		player = GameObject.Find("PlayerBikeNormal");
		if( player == null ) {
			player =  Instantiate(starterVehicle, Vector3.zero, Quaternion.identity) as GameObject;
			player.transform.localScale = Vector3.one * 3;
		}
		playerBaseSpeed = player.GetComponent<Vehicle>().defaultVelocityProperty;

		gameCamera = GameObject.Find ("Camera").GetComponent<GameCamera>();
		liveManager = this.GetComponent<LiveManager>();
		courseDefinition = FindObjectOfType(typeof(CourseDefinition)) as CourseDefinition;
	}

	void Start()
	{
		// originalTimeScale is the floor that FixedUpdate adds its level bonus to and that the
		// gameover branch restores; storedTimeScale is the value SetPause resumes to.
		originalTimeScale = Time.timeScale;
		storedTimeScale = Time.timeScale;
		globalTimer = 0;
		isPaused = false;
		isGameover = false;
		isGoal = false;
		firstLiveFlag = false;
		superTurboSwitch = false;
		isSuperTurbo = false;

		// Score is measured from this x, so the starting position scores zero.
		firstPosition = player.transform.position.x;
		PlaygieController.startPlay();
	}

	/// <summary>
	/// Restart path: repeats Awake's player lookup, moves the player to the origin and clears every
	/// session flag; re-enabling the component matters because the gameover branch of Update
	/// disables it, which stops both Update and FixedUpdate.
	/// </summary>
	public void InitGame()
	{
		player = GameObject.Find("PlayerBikeNormal");
		if( player == null ) {
			player =  Instantiate(starterVehicle, Vector3.zero, Quaternion.identity) as GameObject;
			player.transform.localScale = Vector3.one * 3;
		}
		player.transform.position = Vector3.zero;
		playerBaseSpeed = player.GetComponent<Vehicle>().defaultVelocityProperty;

		PlaygieController.startPlay();
		isScoreEnabled = false;
		gameoverTime = 0;
		medalFlag	= 0;
		globalTimer = 0;
		isPaused = false;
		isGameover = false;
		isGoal = false;
		firstLiveFlag = false;
		superTurboSwitch = false;
		isSuperTurbo = false;
		this.enabled = true;

		// Taken after the player is reset to the origin, so the new score baseline is 0.
		firstPosition = player.transform.position.x;
		// set camera position
		SetFreezeXAllCameras(false);
		SetFreezeAllCameras(false);
		gameCamera.transform.position = Vector3.zero;
		gameCamera.RemoveCameraStalker();
	}

	void Update()
	{
		// Once the player passes 10 units beyond the camera's right edge (camera x plus aspect
		// times orthographic size), its physics is stopped; SuperTurboEffect waits for the same
		// threshold.
		if( !player.rigidbody.isKinematic ) {
			if(player.transform.position.x > gameCamera.transform.position.x + gameCamera.camera.aspect * gameCamera.camera.orthographicSize + 10 ) {
				// out of camera range
				player.rigidbody.isKinematic = true;
			}
		}	


		// super turbo
		if( !IsGameover() && !IsGoal() && superTurboSwitch ) {
			// The coroutine clears superTurboSwitch before its first yield, so it starts only once
			// per accepted UseSuperTurbo call.
			StartCoroutine( SuperTurboEffect() );
		}

		globalTimer = Time.time;
		// gameover
		if(IsGameover() && globalTimer -gameoverTime > 1.5f) {
			// Runs once gameover is 1.5 s old by Time.time; disabling the component ends further
			// updates until InitGame.
			Time.timeScale = originalTimeScale;
			if(GameObject.Find("GameController") != null)
				GameObject.Find("GameUI").GetComponent<GameUIManager>().ShowResult();
			this.enabled = false;
		}	

		// release memory intentionally
		if( Time.frameCount % 15 == 0 ) {
			System.GC.Collect();
		}
	}

	private int	calcScore()
	{
		// Distance from firstPosition scaled by the course's ratio and truncated toward zero; e.g.
		// 150 units at ratio 0.1 gives 15, and standing left of the baseline gives a negative
		// score.
		return (int)((player.transform.position.x - firstPosition) * courseDefinition.scoreRatio);
	}

	void FixedUpdate()
	{
		if(IsGameover()) return;
		if( !IsScoreEnabled() ) return;

		int score = calcScore();
		// Fires once per session, on the first physics step where the score exceeds 10, such as 15
		// in the calcScore example.
		if(score > 10 && !firstLiveFlag) {
			firstLiveFlag = true;
			GetLiveManager().SetFlag(LIVE.POINT_MILESTONE_100M, true);
			GetLiveManager().SetState(true);
		}
		PlaygieController.setScore(calcScore());

		// update game speed
		float s = GetSpeedScale();
		// The same factor is used for x and y, with z left at 0, and is written into both preset
		// scale fields of the course.
		Vector3	t = new Vector3(s,s,0);
		courseDefinition.presetLocalScale = t;
		courseDefinition.presetPositionScale = t;

		// update time scale
		if( courseDefinition.timeScaleUpInterval == 0 ) return;

		// Time scale rises in steps: with score 250, interval 100 and increase 0.2, the floor
		// gives 2, so the scale becomes original + 0.4, capped at the course maximum.
		float pow = Mathf.Floor(score / courseDefinition.timeScaleUpInterval)
			* courseDefinition.timeScaleIncrease;
		Time.timeScale = Mathf.Min(originalTimeScale + pow, courseDefinition.maxTimeScale);
		// Saved so that SetPause(false) resumes at the level-adjusted scale rather than the
		// baseline.
		storedTimeScale = Time.timeScale;
	}
	
	/// <summary>
	/// Returns the camera's position, not the player's.
	/// </summary>
	public Vector3 GetPosition()
	{
		return gameCamera.transform.position; 
	}
	
	public float GetPositionX()
	{
		return gameCamera.transform.position.x; 
	}

	public GameCamera	GetCamera()
	{
		return gameCamera;
	}
	
	public CourseDefinition	GetCourse()
	{
		return courseDefinition;
	}

	public LiveManager	GetLiveManager()
	{
		return liveManager;
	}
	
	public void SetPlayer(GameObject p) {
		player = p;
	}
	
	public GameObject GetPlayer()
	{
		return player;
	}

	public float GetGlobalTimer()
	{
		return globalTimer;
	}

	/// <summary>
	/// Adds the course base velocity plus one speedIncreases per full levelUpInterval of score,
	/// then caps at maxSpeed; e.g. speed 50, base 20, interval 100, increase 5 and score 250 give
	/// min(80, maxSpeed). With interval 0, only the base velocity is added and no division happens.
	/// </summary>
	public float GetStageVelocity(float speed)
	{	
		if(courseDefinition.levelUpInterval == 0)
			return Mathf.Min(speed + courseDefinition.stageBaseVelocity , courseDefinition.maxSpeed);

		int score = calcScore();
		float pow = Mathf.Floor((float)score / (float)courseDefinition.levelUpInterval) * courseDefinition.speedIncreases;
		float result = Mathf.Min(speed + courseDefinition.stageBaseVelocity + pow, courseDefinition.maxSpeed);
		return result;
	}

    /// <summary>
    /// Ratio of the levelled speed to the unlevelled one, with the bonus capped so the total stays
    /// within maxSpeed; e.g. base speed 50 plus stage 50 gives 100, a bonus of 10 yields 1.1, and
    /// with maxSpeed 105 it is capped to 1.05. Returns 1 when levelUpInterval is 0.
    /// </summary>
    public float GetSpeedScale()
    {
		if(courseDefinition.levelUpInterval == 0)
			return 1.0f;

        int score = calcScore();
        float num = playerBaseSpeed + courseDefinition.stageBaseVelocity;
        float pow = Mathf.Floor((float)score / (float)courseDefinition.levelUpInterval) * courseDefinition.speedIncreases;
        pow = Mathf.Min(pow, courseDefinition.maxSpeed - num);

		float result = (pow + num) / num;
		return result;
    }

	/// <summary>
	/// A time scale of 0 halts time-scaled updates; every SoundController present at call time is
	/// paused or resumed along with it.
	/// </summary>
	public void	SetPause(bool pause)
	{
		isPaused = pause;

		SoundController[] sc = (SoundController[])FindObjectsOfType(typeof(SoundController));
		if(pause == true) {
			Time.timeScale =0;
			foreach(SoundController s in sc) {
				s.PauseSound();
			}
		}
		else {
			Time.timeScale = storedTimeScale;
			foreach(SoundController s in sc) {
				s.ResumeSound();
			}
		}
	}
	public bool	IsPaused()
	{
		return isPaused;
	}

	/// <summary>
	/// Only the first call records the time and freezes the cameras; repeated calls change nothing.
	/// </summary>
	public void	Gameover()
	{
		if( !isGameover ) {
			gameoverTime = GetGlobalTimer();
			isGameover = true;
			SetFreezeAllCameras(true);
		}
	}
	
	public bool	IsGameover()
	{
		return isGameover;
	}

	public bool IsScoreEnabled()
	{
		return isScoreEnabled;
	}

	/// <summary>
	/// Enabling rebases the score origin at the player's current x, so distance travelled while
	/// scoring was off is not counted.
	/// </summary>
	public void	SetScoreEnabled( bool bEnabled )
	{
		isScoreEnabled		= bEnabled;
		if( bEnabled ) {
			firstPosition		= player.transform.position.x;
		}
	}

	public int GetScore()
	{
		return ( PlaygieController.getScore() );
	}

	public bool	IsGoal()
	{
		return isGoal;
	}

	/// <summary>
	/// Camera x is frozen for either value of goal.
	/// </summary>
	public void	SetGoal(bool goal)
	{
		isGoal = goal;
		SetFreezeXAllCameras(true);
	}

	public int	GetMedalFlag()
	{
		return medalFlag;
	}
	
	/// <summary>
	/// Each index sets one bit, masked to 0–31; MEDAL_COMPLETE is flagged when the flags equal
	/// exactly 7, that is indices 0, 1 and 2 and no others; e.g. SetMedal(0), (2), (1) gives 1, 5,
	/// 7.
	/// </summary>
	public void	SetMedal(int index)
	{
		medalFlag |= 1<<(index&0x1F);
		if(medalFlag == 0x07) {
			GetLiveManager().SetFlag(LIVE.MEDAL_COMPLETE, true);			
		}
	}

	/// <summary>
	/// Refused during gameover, at the goal or while a turbo is active; otherwise it makes the
	/// player invincible and leaves the actual sequence to Update on its next frame.
	/// </summary>
	public void	UseSuperTurbo()
	{
		if( !IsGameover() && !IsGoal() && !IsSuperTurbo() ) {
			player.GetComponent<Vehicle>().SetInvincible(true);
			superTurboSwitch	= true;
			isSuperTurbo = true;
		}
	}

	public bool IsSuperTurbo()
	{
		return isSuperTurbo;
	}

	/// <summary>
	/// The goal falls back to the first GimmickGoal found in the scene; when goals is not empty,
	/// the first entry in array order whose x is at or ahead of the player is used instead.
	/// </summary>
	IEnumerator	SuperTurboEffect()
	{
		superTurboSwitch = false;

		if( !IsGameover() ) {
			GimmickGoal goal = FindObjectOfType(typeof(GimmickGoal)) as GimmickGoal;
			if( goals.Length > 0 ) {
				// get next goal
				float playerPosition = player.transform.position.x;
				foreach(GimmickGoal g in goals) {
					if( g.transform.position.x >= playerPosition ) {
						goal = g;
						break;
					}
				}
			}

			// The scene is frozen and the player is moved to z -10 while the charge wobble plays
			// for three seconds.
			SetFreezeAllCameras(true);
			SetFreezeAllVehicles(true);
			GetPlayer().transform.position = new Vector3(GetPlayer().transform.position.x, GetPlayer().transform.position.y, -10);
			GetPlayer().GetComponentInChildren<ParticleController>().SetParticleStatus( ParticleController.ETYPE.LAUNCH, true);
			GetPlayer().GetComponentInChildren<SoundController>().PlaySound( SoundController.ETYPE.SUPER_TURBO_CHARGE, false);
			yield return StartCoroutine (SuperTurboChargeEffect());
			GetPlayer().GetComponentInChildren<ParticleController>().SetParticleStatus( ParticleController.ETYPE.LAUNCH, false );
			GetPlayer().GetComponentInChildren<SoundController>().PlaySound( SoundController.ETYPE.SUPER_TURBO, false );
			GetPlayer().GetComponentInChildren<TrailController>().SetTrailStatus( TrailController.ETYPE.SUPER, true );
			GetPlayer().GetComponentInChildren<ParticleController>().SetParticleStatus( ParticleController.ETYPE.SUPER, true );
			// The player is launched at (300, 50) and the loop waits until it passes the
			// off-screen threshold; reaching a goal during the flight ends the sequence early,
			// with cameras unfrozen and z restored.
			GetPlayer().rigidbody.isKinematic = false;
			GetPlayer().rigidbody.velocity = new Vector3( 300, 50, 0 );
			while( GetPlayer().transform.position.x < gameCamera.transform.position.x + (gameCamera.camera.aspect * gameCamera.camera.orthographicSize + 10) ) {
				if( IsGoal() ) {
					SetFreezeAllCameras(false);
					isSuperTurbo = false;
					GetPlayer().GetComponent<Vehicle>().SetFreeze( false );
					player.transform.position = new Vector3(player.transform.position.x, player.transform.position.y, 0);
					yield break;
				}
				yield return null;
			}

			// After a 2 s pause, the camera jumps to the goal collider's centre and the player is
			// dropped 10 units before and 5 above the goal, moving at 100; the turbo state ends
			// here.
			GetPlayer().rigidbody.isKinematic = true;
			yield return new WaitForSeconds(2);

			gameCamera.transform.position = new Vector3( goal.collider.bounds.center.x, goal.collider.bounds.center.y , 0);
			SetFreezeAllCameras(false);

			player.transform.position = new Vector3( goal.transform.position.x - 10, goal.transform.position.y + 5, 0 );
			isSuperTurbo = false;
			GetPlayer().rigidbody.isKinematic = false;
			GetPlayer().GetComponent<Vehicle>().SetFreeze( false );
			GetPlayer().rigidbody.velocity = new Vector3( 100, 0, 0 );
		}
	}

	/// <summary>
	/// Wobbles the player for three seconds of Time.time: each frame adds 3 degrees, and once the
	/// angle passes a limit that starts at 25 and grows 0.1 per frame up to 80, it drops back 15;
	/// e.g. from 24 the next angle, 27, exceeds the limit (about 25.8 by then) and becomes 12.
	/// </summary>
	IEnumerator SuperTurboChargeEffect()
	{
		float delay = 3f;
		float timer			= Time.time+delay;
		float currentAngle	= 25;
		float maxAngle		= 80;

		GetPlayer().transform.eulerAngles = new Vector3(0,0,0);
		while( Time.time < timer ) {
			float a = GetPlayer().transform.eulerAngles.z + 3.0f;
			if( a > currentAngle ) {
				a -= 15;
			}
			currentAngle += 0.1f;
			if( currentAngle > maxAngle ) {
				currentAngle = maxAngle;
			}

			GetPlayer().transform.eulerAngles = new Vector3(0,0,a);
			yield return null;
		}
	}
	/// <summary>
	/// Objects are searched at call time, so each call affects the vehicles present at that moment;
	/// the two camera methods below work the same way.
	/// </summary>
	public void	SetFreezeAllVehicles( bool freeze )
	{
		Vehicle[] vehicles = (Vehicle[])FindObjectsOfType(typeof(Vehicle));
		foreach(Vehicle v in vehicles) {
			if(v)  v.SetFreeze( freeze );
		}
	}

	public void	SetFreezeXAllCameras( bool freeze )
	{
		GameCamera[] gameCameras = (GameCamera[])FindObjectsOfType(typeof(GameCamera));
		foreach(GameCamera camera in gameCameras) {
			camera.SetFreezeX(freeze);
		}
	}

	public void	SetFreezeAllCameras( bool freeze )
	{
		GameCamera[] gameCameras = (GameCamera[])FindObjectsOfType(typeof(GameCamera));
		foreach(GameCamera camera in gameCameras) {
			camera.SetFreeze(freeze);
		}
	}
}	// GameManager
