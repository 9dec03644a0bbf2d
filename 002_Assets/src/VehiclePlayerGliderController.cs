/*
 * Controls the player's glider vehicle in Unity. It exposes tunable physics parameters through the
 * Vehicle base's override properties, and while falling it uses a weaker vertical force than while
 * rising. A jump counter allows two jumps freely and a third only when vertical speed is near
 * zero. Start routes collisions from every child collider into this object's handlers, and Miss
 * turns the rider into a free ragdoll and ends the game. After SetExpired registers a bike, Update
 * counts time and then hands position, velocity, jump count and particle state to that bike,
 * making it the game manager's player.
 */
using UnityEngine;

public class VehiclePlayerGliderController : Vehicle
{
	//script components
	public Transform frontWheel;
	public Transform rearWheel;
	
	//runtime attributes
	private GameObject defaultVehicle;
	/// <summary>
	/// Seconds the glider lasts, as passed to SetExpired; timeCount accumulates Time.deltaTime
	/// toward it.
	/// </summary>
	private float expiredTime = 0;
	private float timeCount = 0;
	/// <summary>
	/// Sum of every child rigidbody's mass, set in Start and used to scale the bounce force in
	/// OnCollisionEnter.
	/// </summary>
	private float totalMass = 0;
	
	//script external components
	private ActiveRagdoll ragdoll;
	private ParticleController	particleController;
	private SoundController soundController;
	private GameCamera gameCamera;
	
	//vehicle parameters
	public float defaultHorizontalForce = 500000f;
	public float defaultVerticalForce = -1500000f;
    /// <summary>
    /// Used in place of defaultVerticalForce whenever the rigidbody's vertical velocity is
    /// negative, as chosen in FixedUpdate.
    /// </summary>
    public float glidingVerticalForce = -1500f;
	public float ragdollVerticalForce = -15000f;
	public float runAccelForce = 1000000f;
	public float runBrakeForce = -40000f;
	public float runEngineBrakeForce = -100000f;
	public float jumpAccelForce = 700000f;
	public float jumpBrakeForce = -20000f;
	public float jumpEngineBrakeForce = -200000f;
	public float jumpTorque = 1000000f;
	public float stompFeedback = 10f;
	public float defaultVelocity = 30f;
	public float additionalVelocity = 0f;
	public float minimumVelocityLimit = 10f;
	public float maximumVelocityLimit = 50f;
	public float jumpVelocity = 50f;
	public float powerAssistAccel = 33000f;
	public float powerAssistBrake = 33000f;
	public float impactLimit = 30f;
	public int minAngle = -5;
	public int maxAngle = 45;
	public Vector3 centerOfMass = new Vector3(0f, 0f, 0f);
	
	public override string GetVehicleCode()
    {
        return "PlayerBikeGlider";
    }
	
	public override Transform frontWheelProperty {
		get {
			return frontWheel;
		} set {
			frontWheel = value;
		}
	}
	
	public override Transform rearWheelProperty {
		get {
			return rearWheel;
		} set {
			rearWheel = value;
		}
	}
	
	public override float defaultHorizontalForceProperty {
		get {
			return defaultHorizontalForce;
		} set {
			defaultHorizontalForce = value;
		}
	}
	
	public override float defaultVerticalForceProperty {
		get {
			return defaultVerticalForce;
		} set {
			defaultVerticalForce = value;
		}
	}
	
	public override float ragdollVerticalForceProperty {
		get {
			return ragdollVerticalForce;
		} set {
			ragdollVerticalForce = value;
		}
	}
	
	public override float runAccelForceProperty {
		get {
			return runAccelForce;
		} set {
			runAccelForce = value;
		}
	}
	
	public override float runBrakeForceProperty {
		get {
			return runBrakeForce;
		} set {
			runBrakeForce = value;
		}
	}
	
	public override float runEngineBrakeForceProperty {
		get {
			return runEngineBrakeForce;
		} set {
			runEngineBrakeForce = value;
		}
	}
	
	public override float jumpAccelForceProperty {
		get {
			return jumpAccelForce;
		} set {
			jumpAccelForce = value;
		}
	}
	
	public override float jumpBrakeForceProperty {
		get {
			return jumpBrakeForce;
		} set {
			jumpBrakeForce = value;
		}
	}
	
	public override float jumpEngineBrakeForceProperty {
		get {
			return jumpEngineBrakeForce;
		} set {
			jumpEngineBrakeForce = value;
		}
	}
	
	public override float jumpTorqueProperty {
		get {
			return jumpTorque;
		} set {
			jumpTorque = value;
		}
	}
	
	public override float stompFeedbackProperty {
		get {
			return stompFeedback;
		} set {
			stompFeedback = value;
		}
	}
	
	public override float defaultVelocityProperty {
		get {
			// The getter adds additionalVelocity but the setter writes only the base value: with
			// additionalVelocity 5, setting 40 then reading gives 45.
			return defaultVelocity + additionalVelocityProperty;
		} set {
			defaultVelocity = value;
		}
	}
	
	public override float additionalVelocityProperty {
		get {
			return additionalVelocity;
		} set {
			additionalVelocity = value;
		}
	}
	
	public override float minimumVelocityLimitProperty {
		get {
			return minimumVelocityLimit;
		} set {
			minimumVelocityLimit = value;
		}
	}
	
	public override float maximumVelocityLimitProperty {
		get {
			return maximumVelocityLimit;
		} set {
			maximumVelocityLimit = value;
		}
	}
	
	public override float jumpVelocityProperty {
		get {
			return jumpVelocity;
		} set {
			jumpVelocity = value;
		}
	}
	
	public override float powerAssistAccelProperty {
		get {
			return powerAssistAccel;
		} set {
			powerAssistAccel = value;
		}
	}
	
	public override float powerAssistBrakeProperty {
		get {
			return powerAssistBrake;
		} set {
			powerAssistBrake = value;
		}
	}
	
	public override float impactLimitProperty {
		get {
			return impactLimit;
		} set {
			impactLimit = value;
		}
	}
	
	public override int minAngleProperty {
		get {
			return minAngle;
		} set {
			minAngle = value;
		}
	}
	
	public override int maxAngleProperty {
		get {
			return maxAngle;
		} set {
			maxAngle = value;
		}
	}
	
	public override Vector3 centerOfMassProperty {
		get {
			return centerOfMass;
		} set {
			centerOfMass = value;
		}
	}
	
	
	protected override void Awake() 
	{
	    base.Awake();
		expiredTime = 0;
		timeCount = 0;
		// Caches the transform and rigidbody in base-class fields that the rest of this class
		// uses.
		thisTransform = transform;
		thisRigidbody = rigidbody;
	}
	
	protected override void Start() 
	{
		base.Start();
		
		//refer to game manager functions
		gameManager = FindObjectOfType(typeof(GameManager)) as GameManager;
		
        particleController = GetComponentInChildren<ParticleController>();
        soundController = GetComponentInChildren<SoundController>();
		gameCamera = gameManager.GetCamera();
		// Reset before summing so a repeated Start cannot add masses on top of an old total.
		totalMass = 0;
			
		// Moves all emitters 10 units back along world z from the vehicle.
		particleController.SetAllParticleEmitterPosition(thisTransform.position - Vector3.forward * 10);
			
		Rigidbody[] rbs = GetComponentsInChildren<Rigidbody>();
		foreach(Rigidbody rb in rbs)
		{
			totalMass += rb.mass;
		}
		
		ragdoll = GetComponentInChildren<ActiveRagdoll>();
		// Ragdoll collisions stay off while riding; Miss turns them back on when the rider is
		// thrown.
		ragdoll.rigidbody.detectCollisions = false;
		Collider[] cs = GetComponentsInChildren<Collider>();
		foreach(Collider c in cs)
		{
			// Each child collider gets a CollisionDetector that forwards its events to this
			// vehicle, so hits on any child part reach the handlers below; each is also tagged
			// "Player".
			CollisionDetector cd = c.gameObject.AddComponent<CollisionDetector>();
			cd.CollisionEnterDelegate = new CollisionDetector.OnCollisionEnterDelegate(OnCollisionEnter);
			cd.CollisionStayDelegate = new CollisionDetector.OnCollisionStayDelegate(OnCollisionStay);
			cd.CollisionExitDelegate = new CollisionDetector.OnCollisionExitDelegate(OnCollisionExit);
			cd.parentVehicle = this;
			c.gameObject.tag = "Player";
		}
	}
	
	public override void Miss(MISS m)
	{
		// The guards run in order, and any of them cancels the miss: inactive, invincible, already
		// missed, goal reached, or super turbo.
		if(!isActiveProperty)
			return;
		
		if(GetInvincible())
		{
			return;
		}
		
		if(IsMiss())
		{
			return;
		}

		if(gameManager.IsGoal())
		{
			return;
		}

		if(gameManager.IsSuperTurbo())
		{
			return;
		}

		// The ragdoll now collides and animates with physics, and particles stop before the fall
		// begins.
		ragdoll.rigidbody.detectCollisions = true;
		ragdoll.animation.animatePhysics = true;
		soundController.PlaySound(3, false);
        particleController.SetAllParticleStatus(false);
		if(m == MISS.CRASH)
		{
			gameManager.GetLiveManager().SetFlag(LIVE.PLAYER_MISS_CRASH, true);
		}
		else
		{
			gameManager.GetLiveManager().SetFlag(LIVE.PLAYER_MISS_FALL, true);
		}
		// Set before Gameover so IsMiss reports true from here on.
		miss = true;
		gameManager.Gameover();
		expiredTime = 0;
		timeCount = 0;
		// Clearing the registered bike stops Update from swapping vehicles after the crash.
		defaultVehicle = null;
		// Removing the FixedJoint and reparenting the ragdoll to the vehicle's parent let the
		// rider move apart from the vehicle.
		Destroy(GetComponent<FixedJoint>());
		ragdoll.SwitchRagdoll();
		ragdoll.transform.parent = thisTransform.parent;
		Collider[] cs = ragdoll.GetComponentsInChildren<Collider>();
		foreach(Collider c in cs)
		{
			// Puts every ragdoll collider on the "Default" layer.
			c.gameObject.layer = LayerMask.NameToLayer("Default");
		}
		// Frees every rigidbody's constraints so the vehicle and rider can tumble.
		thisRigidbody.constraints = RigidbodyConstraints.None;
		Rigidbody[] rbs = GetComponentsInChildren<Rigidbody>();
		foreach(Rigidbody rb in rbs)
		{
			//DO NOT CONVERT THIS "rb.constraints = RigidbodyConstraints.None" INTO "rb.isKinematic = false"
			rb.constraints = RigidbodyConstraints.None;
		}
		Destroy(GetComponentInChildren<HingeJoint>().gameObject);
		base.Miss(m);
	}
	
	public override void Jump()
	{
		if(!isActiveProperty)
			return;
		
		if(IsMiss() || gameManager.IsGoal())
			return;
		
		// Jumps are allowed at counts 0 and 1, and at count 2 only when vertical speed is within
		// ±1. For example, a third press at y velocity 0.5 jumps, but at 3.0 it fails.
		if(jumpCount < 2 || ((jumpCount == 2) && (thisRigidbody.velocity.y < 1.0f) && (thisRigidbody.velocity.y > -1.0f)))
        {
			// A negative count is treated as 0.
			if(jumpCount < 0)
				jumpCount = 0;
        	
			ragdoll.AnimationJump();
			// Effects depend on the count before the increment. At 0 the reset timer starts with
			// sound 0, at 1 particle 0 and sound 1 play, and at 2 particle 1 and sound 2 play.
			if(jumpCount == 0)
        	{
        		SetJumpResetTimer();
			    soundController.PlaySound(0, false);
        	}
        	else if(jumpCount == 1)
        	{
				particleController.SetParticleStatus(0, true);
			    soundController.PlaySound(1, false);
        	}
        	else if(jumpCount >= 2)
        	{
				particleController.SetParticleStatus(1, true);
			    soundController.PlaySound(2, false);
        	}
			
			jumpCount ++;
			LogRecord.jumpCounter++;
			Achievement.ReportJumpCount(false, jumpCount);
			
			// Velocity is written only on a non-kinematic rigidbody; only y is replaced, and x and
			// z keep their values.
			if(!thisRigidbody.isKinematic)
			{
				thisRigidbody.velocity = new Vector3(thisRigidbody.velocity.x, jumpVelocityProperty, thisRigidbody.velocity.z);	
			}
        }
		else
        {
			// A refused jump turns particle 0 off.
			particleController.SetParticleStatus(0, false);
        }
	}
	
	public override void ResetJumpCount()
	{
		if(!isActiveProperty)
			return;
		
		// The count is not reset until the timer set on the first jump has passed, so contacts
		// right after takeoff cannot zero it.
		if(GetJumpResetTimer() > Time.time) return;
		jumpCount = 0;
		particleController.SetParticleStatus(0, false);
		particleController.SetParticleStatus(1, false);
	}
	
	public override void SetJumpCount(int count)
	{
		jumpCount = count;
	}
	
	public override int GetJumpCount()
	{
		return jumpCount;
	}
	
	protected override void Update() 
    {
		if(!GetState())
			return;
		
		if(IsFreeze())
			return;
		
		if(defaultVehicle != null)
		{
			timeCount += Time.deltaTime;
			// When the timer expires, the registered bike takes over the glider's physics state
			// and becomes the game manager's player.
			if(timeCount >= expiredTime)
			{
				Achievement.ReportEndGliderItem(gameManager.GetScore());
				
				GameObject player = gameManager.GetPlayer();
				GameObject defaultBike = defaultVehicle;
				defaultBike.rigidbody.isKinematic = false;
				ParticleEmitter[] emitters = player.GetComponentInChildren<ParticleController>().GetParticleEmitters();
				ParticleController bikeParticle = defaultBike.GetComponentInChildren<ParticleController>();
				for(int i=0;i<emitters.Length;i++)
				{
					// Copies each emitter's emit flag by index onto the bike's ParticleController.
					bikeParticle.SetParticleStatus(i, emitters[i].emit);
				}
				defaultBike.GetComponent<Vehicle>().SetJumpCount(player.GetComponent<Vehicle>().GetJumpCount());
				defaultBike.GetComponent<Vehicle>().SetState(true);
				defaultBike.transform.position = player.transform.position;
				defaultBike.transform.rotation = player.transform.rotation;
				defaultBike.rigidbody.velocity = player.rigidbody.velocity;
				defaultBike.rigidbody.angularVelocity = player.rigidbody.angularVelocity;
				defaultBike.layer = player.layer;
				gameManager.SetPlayer(defaultBike);
				player.GetComponent<Vehicle>().SetState(false);
				// The deactivated glider is parked at (-100, 100, 0).
				player.transform.position = new Vector3(-100, 100, 0);
				defaultBike.GetComponentInChildren<SoundController>().PlaySound(5, false);
				// Clearing these fields makes the swap happen only once per SetExpired call.
				defaultVehicle = null;
				expiredTime = 0;
				timeCount = 0;
				gameManager.GetLiveManager().SetFlag(LIVE.VEHICLE_STRIP, true);
			}
		}
	}
	
	protected override void FixedUpdate() 
	{
		if(!GetState())
			return;
		
		if(IsFreeze())
			return;
		
		// The vertical force is chosen on every physics step, before base.FixedUpdate runs.
		if(thisRigidbody.velocity.y < 0f)
			inUseVerticalForceProperty = glidingVerticalForce;
		else
			inUseVerticalForceProperty = defaultVerticalForce;
		base.FixedUpdate();
		
		if(IsMiss())
		{
			// After a miss, extra downward force scaled by fixedDeltaTime goes on both the vehicle
			// and the ragdoll.
			thisRigidbody.AddForce(new Vector3(0, defaultVerticalForceProperty, 0) * Time.fixedDeltaTime);
			ragdoll.rigidbody.AddForce
				(new Vector3(0, ragdollVerticalForceProperty, 0) * Time.fixedDeltaTime);
		}
		else
		{
            // The cruise animation starts only when grounded jump count is 0, not in flight, and
            // not already cruising.
            if (jumpCount == 0 && !IsFlight() && !ragdoll.IsPlayingCruise())
			{
				ragdoll.AnimationCruise();
			}
		}
	}
	
	public void SetExpired(GameObject bike, float expired)
	{
		if(!isActiveProperty)
			return;
		
		// A new call restarts the countdown and replaces any bike registered before.
		expiredTime = expired;
		timeCount = 0;
		defaultVehicle = bike;
	}
	
	private void OnTriggerStay(Collider collider)
	{
		if(!isActiveProperty)
			return;
		
		// Only "CameraPath" triggers affect the camera: staying inside one sets it as the current
		// path, and leaving clears the path.
		if(collider.gameObject.tag != "CameraPath")
			return;
		gameCamera.SetCurrentPath(collider.gameObject.GetComponent<CameraPath>());
	}
	
	private void OnTriggerExit(Collider collider)
	{
		if(!isActiveProperty)
			return;
		
		if(collider.gameObject.tag != "CameraPath")
			return;
		gameCamera.SetCurrentPath(null);
	}
	
	protected override void OnCollisionEnter(Collision col)
	{
		if(!isActiveProperty)
			return;
		
		if(IsMiss())
			return;
		
		// The angle between world up and the first contact normal decides ground contact. A flat
		// floor gives 0° and counts, while a wall gives 90° and does not.
		float angle = Vector3.Angle(Vector3.up, col.contacts[0].normal);
		if(!onGround && angle <= 45)
		{
			onGround = true;
			ResetJumpCount();
		}
			
		if(jumpCount > 0)
		{
			// The bounce opposes vertical velocity and pushes along x by the same amount. For
			// example, y velocity -10 and totalMass 20 give bound 400, so the force is (400, 400,
			// 0).
			float bound = -thisRigidbody.velocity.y * totalMass * 2;
			thisRigidbody.AddForce(new Vector3(bound, bound, 0));
		}
		// The base handler runs after this class's ground check and bounce.
		base.OnCollisionEnter(col);
	}
	
	protected override void OnCollisionStay(Collision col)
	{
		if(!isActiveProperty)
			return;
		
		if(IsMiss())
			return;
		// Unlike OnCollisionEnter, the base handler runs here before the ground check.
		base.OnCollisionStay(col);
		
		float angle = Vector3.Angle(Vector3.up, col.contacts[0].normal);
		if(!onGround && angle <= 45)
		{
			onGround = true;
			ResetJumpCount();
		}
	}
	
	protected override void OnCollisionExit(Collision col)
	{
		if(!isActiveProperty)
			return;
		
		// Only the active check is added on top of the base exit handling.
		base.OnCollisionExit(col);
	}
}
