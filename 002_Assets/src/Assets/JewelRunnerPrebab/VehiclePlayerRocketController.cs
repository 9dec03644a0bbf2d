using UnityEngine;

public class VehiclePlayerRocketController : Vehicle
{
	// Initial force
	public float defaultHorizontalForce = 500000.0f;
	public float defaultVerticalForce = -1500000.0f;
	public float ragdollVerticalForce = -15000.0f;
	
	// Force when in motion
	public float runAccelForce = 1000000.0f;
	public float runBrakeForce = -40000.0f;
	public float runEngineBrakeForce = -100000.0f;
	
	// Force when jumping
	public float jumpAccelForce = 700000.0f;
	public float jumpBrakeForce = -20000.0f;
	public float jumpEngineBrakeForce = -200000.0f;
	public float jumpTorque = 1000000.0f;
	
	// Force with collision
	public float stompFeedback = 10.0f;
	
	// Transform
	public Transform frontWheel;
	public Transform rearWheel;
	
	// Maneuvering performance
	public float defaultVelocity = 30.0f;
	public float additionalVelocity;
	public float minimumVelocityLimit = 10.0f;
	public float maximumVelocityLimit = 50.0f;
	public float jumpVelocity = 50.0f;
	public float powerAssistAccel = 33000.0f;
	public float powerAssistBrake = 33000.0f;
	
	// Can avoid account of bike size
	public float impactLimit = 30.0f;
	
	// Control joint
	public int minAngle = -5;
	public int maxAngle = 45;
	
	// Center of gravity
	public Vector3 centerOfMass = new Vector3(0,0,0);
	
	// Component
	private GameObject		defaultVehicle;
	private float			expiredTime;
	private float			timeCount;
	private float			totalMass;
	private ActiveRagdoll	ragdoll;
	
	private ParticleController	particleController;
	private SoundController		soundController;
	private GameCamera			gameCamera;
	
	// Attribute existence
	public override string GetVehicleCode()
	{
		return "PlayerBikeRocket";
	}
	public override Transform	frontWheelProperty
	{
		set	{ frontWheel = value; }
		get	{ return frontWheel; }
	}
	public override Transform	rearWheelProperty
	{
		set	{ rearWheel = value; }
		get	{ return rearWheel; }
	}
	public override float defaultHorizontalForceProperty
	{
		set	{ defaultHorizontalForce = value; }
		get	{ return defaultHorizontalForce; }
	}
	public override float defaultVerticalForceProperty
	{
		set	{ defaultVerticalForce = value; }
		get	{ return defaultVerticalForce; }
	}
	public override float ragdollVerticalForceProperty
	{
		set	{ ragdollVerticalForce = value; }
		get	{ return ragdollVerticalForce; }
	}
	public override float runAccelForceProperty
	{
		set	{ runAccelForce = value; }
		get	{ return runAccelForce; }
	}
	public override float runBrakeForceProperty
	{
		set	{ runBrakeForce = value; }
		get	{ return runBrakeForce; }
	}
	public override float runEngineBrakeForceProperty
	{
		set	{ runEngineBrakeForce = value; }
		get	{ return runEngineBrakeForce; }
	}
	public override float jumpAccelForceProperty
	{
		set	{ jumpAccelForce = value; }
		get	{ return jumpAccelForce; }
	}
	public override float jumpBrakeForceProperty
	{
		set	{ jumpBrakeForce = value; }
		get	{ return jumpBrakeForce; }
	}
	public override float jumpEngineBrakeForceProperty
	{
		set	{ jumpEngineBrakeForce = value; }
		get	{ return jumpEngineBrakeForce; }
	}
	public override float jumpTorqueProperty
	{
		set	{ jumpTorque = value; }
		get	{ return jumpTorque; }
	}
	public override float stompFeedbackProperty
	{
		set	{ stompFeedback = value; }
		get	{ return stompFeedback; }
	}
	public override float defaultVelocityProperty
	{
		set	{ defaultVelocity = value; }
		get	{ return defaultVelocity + additionalVelocityProperty; }
	}
	public override float additionalVelocityProperty
	{
		set	{ additionalVelocity = value; }
		get	{ return additionalVelocity; }
	}
	public override float minimumVelocityLimitProperty
	{
		set	{ minimumVelocityLimit = value; }
		get	{ return minimumVelocityLimit; }
	}
	public override float maximumVelocityLimitProperty
	{
		set	{ maximumVelocityLimit = value; }
		get	{ return maximumVelocityLimit; }
	}
	public override float jumpVelocityProperty
	{
		set	{ jumpVelocity = value; }
		get	{ return jumpVelocity; }
	}
	public override float powerAssistAccelProperty
	{
		set	{ powerAssistAccel = value; }
		get	{ return powerAssistAccel; }
	}
	public override float powerAssistBrakeProperty
	{
		set	{ powerAssistBrake = value; }
		get	{ return powerAssistBrake; }
	}
	public override float impactLimitProperty
	{
		set	{ impactLimit = value; }
		get	{ return impactLimit; }
	}
	public override int minAngleProperty
	{
		set	{ minAngle = value; }
		get	{ return minAngle; }
	}
	public override int maxAngleProperty
	{
		set	{ maxAngle = value; }
		get	{ return maxAngle; }
	}
	public override Vector3 centerOfMassProperty
	{
		set	{ centerOfMass = value; }
		get	{ return centerOfMass; }
	}
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		
		// Initial setting
		expiredTime = 0.0f;
		timeCount = 0.0f;
		thisTransform = transform;
		thisRigidbody = rigidbody;
	}
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	protected override void Start ()
	{
		base.Start();
		gameManager = FindObjectOfType(typeof(GameManager)) as GameManager;
		particleController = GetComponentInChildren<ParticleController>();
		soundController = GetComponentInChildren<SoundController>();
		gameCamera = gameManager.GetCamera();
		
		// Adjust particle position
		totalMass = 0.0f;
		particleController.SetAllParticleEmitterPosition(thisTransform.position - Vector3.forward * 10.0f);
		
		// Calculating added weight
		Rigidbody[] rigidbodies = GetComponentsInChildren<Rigidbody>();
		foreach(Rigidbody r in rigidbodies)
		{
			totalMass += r.mass;
		}
		
		// Add collision detecting script
		ragdoll = GetComponentInChildren<ActiveRagdoll>();
		ragdoll.rigidbody.detectCollisions = false;
		
		Collider[] colliders = GetComponentsInChildren<Collider>();
		foreach(Collider col in colliders)
		{
			CollisionDetector detector = col.gameObject.AddComponent<CollisionDetector>();
			detector.CollisionEnterDelegate = OnCollisionEnter;
			detector.CollisionStayDelegate = OnCollisionStay;
			detector.CollisionExitDelegate = OnCollisionExit;
			detector.parentVehicle = this;
			col.gameObject.tag = "Player";
		}
	}
	
	/// <summary>
	/// A miss has occurred.
	/// </summary>
	public override void Miss(MISS m)
	{
		if(! isActiveProperty){return ;}
		
		// Don't miss if invincible
		if(GetInvincible()){return ;}
		
		// Don't miss after complete
		if(IsMiss()){return ;}
		
		// Don't miss if goal
		if(gameManager.IsGoal()){return ;}
		
		// Don't miss if the supertobo activation
		if(gameManager.IsSuperTurbo()){return ;}

		// Enable collision of ragdoll
		ragdoll.rigidbody.detectCollisions = true;
		ragdoll.animation.animatePhysics = true;
		soundController.PlaySound(SoundController.SOUND.MISS, false);
		particleController.SetAllParticleStatus(false);
		if(m == MISS.CRASH)
		{
			gameManager.GetLiveManager().SetFlag(LIVE.PLAYER_MISS_CRASH, true);
		}
		else
		{
			gameManager.GetLiveManager().SetFlag(LIVE.PLAYER_MISS_FALL, true);
		}
		
		// Flag processing
		miss = true;
		gameManager.Gameover();
		expiredTime	= 0.0f;
		timeCount = 0.0f;
		defaultVehicle = null;
		
		// Remove constraint
		Destroy(GetComponent<FixedJoint>());
		
		// Replacement of ragdoll
		ragdoll.SwitchRagdoll();
		ragdoll.transform.parent = thisTransform.parent;
		
		// Change object layer
		Collider[] colliders = ragdoll.GetComponentsInChildren<Collider>();
		foreach(Collider c in colliders)
		{
			c.gameObject.layer = LayerMask.NameToLayer("Default");
		}
		
		// Release constraints of rigidbody
		thisRigidbody.constraints = 0;
		Rigidbody[] rigidbodies = GetComponentsInChildren<Rigidbody>();
		foreach(Rigidbody r in rigidbodies)
		{
			r.constraints = 0;
		}
		
		// Delete all decorations
		Destroy(GetComponentInChildren<HingeJoint>().gameObject);

		base.Miss(m);
	}
	
	/// <summary>
	/// Called when is jump.
	/// </summary>
	public override void Jump()
	{
		if(! isActiveProperty){return ;}

		// Ignore if you've miss
		if(IsMiss() || gameManager.IsGoal()){return ;}
		
		// Determine if you can jump up to 2 times
		if(jumpCount < 2 || (thisRigidbody.velocity.y < 6.0f && thisRigidbody.velocity.y > -6.0f))
		{
			if(jumpCount < 0){jumpCount = 0;}

			// Play motion
			ragdoll.AnimationJump();

			if(jumpCount == 0)
			{
				// Set timer to reset jump count
				SetJumpResetTimer();
				soundController.PlaySound(SoundController.SOUND.JUMP, false);
			}
			else if(jumpCount == 1)
			{
				particleController.SetParticleStatus(0, true);
				soundController.PlaySound(SoundController.SOUND.JUMP_2ND, false);
			}
			else if(jumpCount >= 2)
			{
				particleController.SetParticleStatus(1, true);
				soundController.PlaySound(SoundController.SOUND.JUMP_3RD, false);
			}

			jumpCount++;

			LogRecord.jumpCounter++;
			Achievement.ReportJumpCount(false,jumpCount);

			if(!thisRigidbody.isKinematic)
			{
				// Add jump velocity to bike
				thisRigidbody.velocity = new Vector3(thisRigidbody.velocity.x, jumpVelocityProperty, thisRigidbody.velocity.z);
			}
		}
		else
		{
			particleController.SetParticleStatus(0, false);
		}
	}
	
	/// <summary>
	/// Resets the jump count.
	/// </summary>
	public override void ResetJumpCount()
	{
		if(! isActiveProperty){return ;}
		if(GetJumpResetTimer() > Time.time){return ;}
		jumpCount = 0;
		particleController.SetParticleStatus(0, false);
		particleController.SetParticleStatus(1, false);
	}
	
	/// <summary>
	/// Sets the jump count.
	/// </summary>
	public override void SetJumpCount(int count)
	{
		jumpCount = count;
	}
	
	/// <summary>
	/// Gets the jump count.
	/// </summary>
	/// <returns>The jump count.</returns>
	public override int GetJumpCount()
	{
		return jumpCount;
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	protected override void Update()
	{
		if(GetState() == false){return ;}
		if(IsFreeze()){return ;}

		// Rocket item duration & remove	
		if(defaultVehicle != null)
		{
			timeCount += Time.deltaTime;
			if(timeCount >= expiredTime)
			{
				Achievement.ReportEndRocketItem(	gameManager.GetScore() );
				
				GameObject player = gameManager.GetPlayer();
				GameObject newPlayer = defaultVehicle;
				
				newPlayer.rigidbody.isKinematic = false;
				ParticleEmitter[] emitters = player.GetComponentInChildren<ParticleController>().GetParticleEmitters();
				ParticleController particleController = newPlayer.GetComponentInChildren<ParticleController>();
				for(int i = 0; i < emitters.Length; i++)
				{
					particleController.SetParticleStatus(i, emitters[i].emit);
				}
				newPlayer.GetComponent<Vehicle>().SetJumpCount(player.GetComponent<Vehicle>().GetJumpCount());
				newPlayer.GetComponent<Vehicle>().SetState(true);
				newPlayer.transform.position = player.transform.position;
				newPlayer.transform.rotation = player.transform.rotation;
				newPlayer.rigidbody.velocity = player.rigidbody.velocity;
				newPlayer.rigidbody.angularVelocity = player.rigidbody.angularVelocity;
				newPlayer.layer = player.layer;
				gameManager.SetPlayer(newPlayer);
				
				player.GetComponent<Vehicle>().SetState(false);
				player.transform.position = new Vector3(-100.0f, 100.0f, 0.0f);
				newPlayer.GetComponentInChildren<SoundController>().PlaySound(SoundController.SOUND.UP_RESULT, false);
				
				defaultVehicle = null;
				expiredTime	= 0.0f;
				timeCount = 0.0f;
				
				gameManager.GetLiveManager().SetFlag(LIVE.VEHICLE_STRIP, true);
			}
		}
	}
	
	/// <summary>
	/// FixedUpdate this instance.
	/// </summary>
	protected override void FixedUpdate()
	{
		if(GetState() == false){return ;}
		if(IsFreeze()){return ;}

		base.FixedUpdate();
		
		// Travel distance added when crash
		if(IsMiss())
		{
			thisRigidbody.AddForce(new Vector3(0.0f, defaultVerticalForceProperty, 0.0f) * Time.fixedDeltaTime);
			ragdoll.rigidbody.AddForce(new Vector3(0.0f, ragdollVerticalForceProperty, 0.0f) * Time.fixedDeltaTime);
		}
		else
		{
			// If it is not jumping, cruise motion
			if(jumpCount == 0 && IsFlight() == false)
			{
				if(! ragdoll.IsPlayingCruise())
				{
					ragdoll.AnimationCruise();
				}
			}
		}
	}
	
	/// <summary>
	/// Sets the expired.
	/// </summary>
	/// <param name='bike'>
	/// Bike.
	/// </param>
	/// <param name='expired'>
	/// Expired.
	/// </param>
	public void SetExpired(GameObject bike, float expired)
	{
		expiredTime	= expired;
		timeCount = 0.0f;
		defaultVehicle = bike;
	}
	
	/// <summary>
	/// Raises the trigger stay event.
	/// </summary>
	/// <param name='collider'>
	/// Collider.
	/// </param>
	void OnTriggerStay (Collider collider) {
		if(! isActiveProperty){return ;}
		if(collider.gameObject.tag != "CameraPath"){ return ; }
		gameCamera.SetCurrentPath (collider.gameObject.GetComponent<CameraPath>());
	}
	
	/// <summary>
	/// Raises the trigger exit event.
	/// </summary>
	/// <param name='collider'>
	/// Collider.
	/// </param>
	void OnTriggerExit (Collider collider) {
		if(! isActiveProperty){return ;}
		if(collider.gameObject.tag != "CameraPath"){ return ; }
		gameCamera.SetCurrentPath (null);
	}

	/// <summary>
	/// Raises the collision enter event.
	/// </summary>
	/// <param name='col'>
	/// Col.
	/// </param>
	protected override void OnCollisionEnter(Collision col) {
		if(! isActiveProperty){return ;}
		// If there is collision already miss, no more judge
		if(IsMiss()){return ;}
		
		// In the case of an object of acute angle, does not generate overrap with the road
		float angle = Vector3.Angle(Vector3.up, col.contacts[0].normal);
		
		if(! onGround && angle <= 45)
		{
			onGround = true;
			ResetJumpCount();
		}
		
		if(jumpCount > 0)
		{
			float bounce = -thisRigidbody.velocity.y * totalMass * 2.0f;
			thisRigidbody.AddForce(new Vector3(bounce, bounce, 0.0f));
		}

		base.OnCollisionEnter(col);
	}
	
	/// <summary>
	/// Raises the collision stay event.
	/// </summary>
	/// <param name='col'>
	/// Col.
	/// </param>
	protected override void OnCollisionStay(Collision col) {
		if(! isActiveProperty){return ;}
		// If there is collision already miss, no more judge
		if(IsMiss()){return ;}
		
		base.OnCollisionStay(col);
		
		// In the case of an object of acute angle, does not generate overrap with the road
		float angle = Vector3.Angle(Vector3.up, col.contacts[0].normal);
		if(! onGround && angle <= 45)
		{
			onGround = true;
			ResetJumpCount();
		}

	}
	
	/// <summary>
	/// Raises the collision exit event.
	/// </summary>
	/// <param name='col'>
	/// Col.
	/// </param>
	protected override void OnCollisionExit(Collision col) {
		if(! isActiveProperty){return ;}
		base.OnCollisionExit(col);
	}
}
