/*
 * Drives the player's bike: it holds the tuning values the Vehicle base reads through overridden
 * properties, and it handles jumping, crashing and swapping in another bike after a timer. Start
 * sums the mass of every child rigidbody and gives every child collider a CollisionDetector, so
 * that child collisions reach this object's collision handlers. Those handlers mark the bike
 * grounded on shallow contacts and reset the jump counter. Miss turns the rider into a free
 * ragdoll and ends the game. SetExpired arms a timer that Update checks; when it runs out, Update
 * moves the player role to the stored bike.
 */
using UnityEngine;

public class VehiclePlayerNormalController : Vehicle
{
	
	public Transform frontWheel;
	public Transform rearWheel;
	/// <summary>
	/// Bonus added on top of defaultVelocity whenever defaultVelocityProperty is read.
	/// </summary>
	public float additionalVelocity;
	
	/// <summary>
	/// Bike waiting to replace the current player when the timer runs out; null means no swap is
	/// pending.
	/// </summary>
	private GameObject defaultVehicle;
	/// <summary>
	/// Seconds the pending swap waits, as set by SetExpired; timeCount counts up toward it in
	/// Update.
	/// </summary>
	private float expiredTime;
	private float timeCount;
	
	/// <summary>
	/// Summed mass of this body and every child rigidbody, ragdoll parts included; the landing
	/// impact force scales with it.
	/// </summary>
	private float totalMass;
	
	private ActiveRagdoll ragdoll;
	
	private ParticleController particleController;
	private SoundController soundController;
	private GameCamera gameCamera;
	
	public float defaultHorizontalForce = 500000.0f;
	public float defaultVerticalForce = -1500000.0f;			//立っている状態
	public float ragdollVerticalForce = -15000.0f;			//ミスしたときの重力
	
	public float runAccelForce = 1000000.0f;					//走るとき
	public float runBrakeForce = -40000.0f;					//ブレーキ
	public float runEngineBrakeForce = -100000.0f;			//エンジンブレーキ
	
	public float jumpAccelForce = 700000.0f;					//ジャンプ中の空気抵抗
	public float jumpBrakeForce = -20000.0f;					//ジャンプ中にブレーキ
	public float jumpEngineBrakeForce = -200000.0f;			//ジャンプ中にエンジンブレーキ
	
	public float jumpTorque = 1000000.0f;
	public float stompFeedback = 10.0f;
	
	public float defaultVelocity = 30.0f;
	public float minimumVelocityLimit = 10.0f;
	public float maximumVelocityLimit = 50.0f;
	public float jumpVelocity = 50.0f;
	public float powerAssistAccel = 33000.0f;			//角度によって変わる
	public float powerAssistBrake = 33000.0f;
	public float impactLimit = 30.0f;
	public int minAngle = -5;
	public int maxAngle = 45;
	
	public Vector3 centerOfMass = new Vector3(0.0f, 0.0f, 0.0f);
	
	public override string GetVehicleCode()
	{
		return "PlayerBikeNormal";
	}
	
	public override Transform frontWheelProperty
	{
		get{ return this.frontWheel; }
		set{ this.frontWheel = value; }
	}
	public override Transform rearWheelProperty
	{
		get{ return this.rearWheel; }
		set{ this.rearWheel = value; }
	}
	public override float defaultHorizontalForceProperty
	{
		get{ return this.defaultHorizontalForce; }
		set{ this.defaultHorizontalForce = value; }
	}
	public override float defaultVerticalForceProperty
	{
		get{ return this.defaultVerticalForce; }
		set{ this.defaultVerticalForce = value; }
	}
	public override float ragdollVerticalForceProperty
	{
		get{ return this.ragdollVerticalForce; }
		set{ this.ragdollVerticalForce = value; }
	}
	public override float runAccelForceProperty
	{
		get{ return this.runAccelForce; }
		set{ this.runAccelForce = value; }
	}
	public override float runBrakeForceProperty
	{
		get{ return this.runBrakeForce; }
		set{ this.runBrakeForce = value; }
	}
	public override float runEngineBrakeForceProperty
	{
		get{ return this.runEngineBrakeForce; }
		set{ this.runEngineBrakeForce = value; }
	}
	public override float jumpAccelForceProperty
	{
		get{ return this.jumpAccelForce; }
		set{ this.jumpAccelForce = value; }
	}
	public override float jumpBrakeForceProperty
	{
		get{ return this.jumpBrakeForce; }
		set{ this.jumpBrakeForce = value; }
	}
	public override float jumpEngineBrakeForceProperty
	{
		get{ return this.jumpEngineBrakeForce; }
		set{ this.jumpEngineBrakeForce = value; }
	}
	public override float jumpTorqueProperty
	{
		get{ return this.jumpTorque; }
		set{ this.jumpTorque = value; }
	}
	public override float stompFeedbackProperty
	{
		get{ return this.stompFeedback; }
		set{ this.stompFeedback = value; }
	}
	public override float defaultVelocityProperty
	{
		// The getter returns base plus bonus but the setter stores only the base, so with 30 and
		// 5, reading gives 35 and writing 35 back makes later reads 40.
		get{ return this.defaultVelocity+additionalVelocityProperty; }
		set{ this.defaultVelocity = value; }
	}
	public override float additionalVelocityProperty
	{
		get{ return this.additionalVelocity; }
		set{ this.additionalVelocity = value; }
	}
	public override float minimumVelocityLimitProperty
	{
		get{ return this.minimumVelocityLimit; }
		set{ this.minimumVelocityLimit = value; }
	}
	public override float maximumVelocityLimitProperty
	{
		get{ return this.maximumVelocityLimit; }
		set{ this.maximumVelocityLimit = value; }
	}
	public override float jumpVelocityProperty
	{
		get{ return this.jumpVelocity; }
		set{ this.jumpVelocity = value; }
	}
	public override float powerAssistAccelProperty
	{
		get{ return this.powerAssistAccel; }
		set{ this.powerAssistAccel = value; }
	}
	public override float powerAssistBrakeProperty
	{
		get{ return this.powerAssistBrake; }
		set{ this.powerAssistBrake = value; }
	}
	public override float impactLimitProperty
	{
		get{ return this.impactLimit; }
		set{ this.impactLimit = value; }
	}
	public override int minAngleProperty
	{
		get{ return this.minAngle; }
		set{ this.minAngle = value; }
	}
	public override int maxAngleProperty
	{
		get{ return this.maxAngle; }
		set{ this.maxAngle = value; }
	}
	public override Vector3 centerOfMassProperty
	{
		get{ return this.centerOfMass; }
		set{ this.centerOfMass = value; }
	}

	protected override void Awake()
	{
		base.Awake();
		
		expiredTime = 0.0f;
		timeCount = 0.0f;
		thisTransform = transform;
		// The handlers below use these cached references; the rest of this class never assigns
		// them.
		thisRigidbody = rigidbody;
	}

	protected override void Start()
	{
		base.Start();
		
		gameManager = FindObjectOfType(typeof(GameManager)) as GameManager;
		
		particleController = GetComponentInChildren<ParticleController>();
		soundController = GetComponentInChildren<SoundController>();
		gameCamera = gameManager.GetCamera();
		
		totalMass = 0.0f;
		// Places every particle emitter 10 units along negative z from the bike's position.
		particleController.SetAllParticleEmitterPosition(thisTransform.position - Vector3.forward*10.0f);
		
		//質量を算出する
		Rigidbody [] rbList = GetComponentsInChildren<Rigidbody>();
		// GetComponentsInChildren also returns the rigidbody on this object, so the sum includes
		// the bike body itself.
		foreach(Rigidbody rb in rbList)
		{
			totalMass+=rb.mass;
		}
		
		ragdoll = GetComponentInChildren<ActiveRagdoll>();
		// The ragdoll stays out of collisions while riding; Miss turns them back on.
		ragdoll.rigidbody.detectCollisions = false;
		
		Collider [] colliders = GetComponentsInChildren<Collider>();
		foreach (Collider col in colliders)
		{
			// Each collider, the ragdoll's included, forwards its collision events to this
			// vehicle's handlers and is tagged Player.
			CollisionDetector cd = col.gameObject.AddComponent<CollisionDetector>();
			cd.CollisionEnterDelegate = new CollisionDetector.OnCollisionEnterDelegate(OnCollisionEnter);
			cd.CollisionStayDelegate = new CollisionDetector.OnCollisionStayDelegate(OnCollisionStay);
			cd.CollisionExitDelegate = new CollisionDetector.OnCollisionExitDelegate(OnCollisionExit);
			cd.parentVehicle = this;
			col.gameObject.tag = "Player";
		}
	}
	
	public override void Miss(MISS m)
	{
		// Returns without effect while inactive, invincible, already missed, at the goal or in
		// super turbo, so a crash is handled once at most.
		if(!this.isActiveProperty)
		{
			return;
		}
		
		if(this.GetInvincible() == true)
		{
			return;
		}
		
		if(IsMiss() == true)
		{
			return;
		}
		
		if(gameManager.IsGoal() == true)
		{
			return;
		}
		
		if(gameManager.IsSuperTurbo() == true)
		{
			return;
		}
				
		ragdoll.rigidbody.detectCollisions = true;
		ragdoll.animation.animatePhysics = true;
		
		soundController.PlaySound((int)SoundController.DEFAULT.CRASH);
		particleController.SetAllParticleStatus(false);
		if(m==MISS.CRASH)
		{
			gameManager.GetLiveManager().SetFlag(LIVE.PLAYER_MISS_CRASH, true);
		}
		else
		{
			gameManager.GetLiveManager().SetFlag(LIVE.PLAYER_MISS_FALL, true);
		}
		
		miss = true;
		gameManager.Gameover();
		
		// Clears any pending bike swap so Update cannot revive a player who has already crashed.
		expiredTime = 0f;
		timeCount = 0f;
		defaultVehicle = null;
		
		// Frees the body from its FixedJoint before the ragdoll is switched on and detached.
		Destroy(GetComponent<FixedJoint>() as Object);
		
		ragdoll.SwitchRagdoll();
		// Moving the ragdoll under the vehicle's parent lets it fall apart from the bike.
		ragdoll.transform.parent = thisTransform.parent;
		
		Collider [] ragdollColliders = ragdoll.GetComponentsInChildren<Collider>();
		foreach(Collider c in ragdollColliders)
		{
			// Putting the ragdoll colliders on the Default layer lets them collide with the
			// ordinary scene.
			c.gameObject.layer = LayerMask.NameToLayer("Default");
		}
		
		// Lifts all rigidbody constraints from the body and every child, so the wreck can tumble
		// in any axis.
		thisRigidbody.constraints = RigidbodyConstraints.None;
		Rigidbody [] list = GetComponentsInChildren<Rigidbody>();
		foreach(Rigidbody rb in list)
		{
			rb.constraints = RigidbodyConstraints.None;
		}
		
		Destroy(GetComponentInChildren<HingeJoint>().gameObject as Object);
		
		base.Miss(m);
	}
	
	/// <summary>
	/// Returns without effect while the state is off, while frozen, after a miss or at the goal.
	/// </summary>
	public override void Jump()
	{
		if(!GetState())
		{
			return ;
		}
		
		if(IsFreeze())
		{
			return;
		}
		
		if(IsMiss() || gameManager.IsGoal())
		{
			return;
		}
		
		// && binds tighter than ||, so a jump is allowed when fewer than two have been made, or at
		// any count when vertical speed lies between -6 and 6, for example at the top of an arc.
		if(jumpCount<2 || thisRigidbody.velocity.y<6f && thisRigidbody.velocity.y>-6f)
		{
			if(jumpCount<0)
			{
				jumpCount = 0;
			}
			ragdoll.AnimationJump();
			
			// Only the first jump starts the reset timer, so landing right after take-off does not
			// clear the count. Second and later jumps switch on emitters 0 and 1 and play their
			// own sounds.
			if(jumpCount==0)
			{
				SetJumpResetTimer();
				soundController.PlaySound((int)SoundController.DEFAULT.JUMP);
			}
			else if(jumpCount==1)
			{
				particleController.SetParticleStatus(0, true);
				soundController.PlaySound((int)SoundController.DEFAULT.JUMP_SECOND);
			}
			else if(jumpCount>=2)
			{
				particleController.SetParticleStatus(1, true);
				soundController.PlaySound((int)SoundController.DEFAULT.JUMP_THIRD);
			}
			
			jumpCount++;
            LogRecord.jumpCounter++;
			Achievement.ReportJumpCount (false,jumpCount);
			
			// The upward speed is replaced rather than added to, so every jump reaches the same
			// jumpVelocity.
			if(!thisRigidbody.isKinematic)
			{
				thisRigidbody.velocity = new Vector3(thisRigidbody.velocity.x, jumpVelocityProperty, thisRigidbody.velocity.z);
			}
		}
		else
		{
			// A refused jump switches emitter 0 off.
			particleController.SetParticleStatus(0, false);
		}
	}
	
	public override void ResetJumpCount()
	{
		if(!isActiveProperty)
		{
			return;
		}
		
		// Until the timer set by the first jump has passed, ground contacts leave the count alone.
		if(GetJumpResetTimer()>Time.time)
		{
			return;
		}
		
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
		{
			return ;
		}
		
		if(IsFreeze())
		{
			return;
		}
		
		// The swap starts only after SetExpired has stored a bike. With SetExpired(bike, 5), it
		// happens on the first frame at which the summed deltaTime reaches 5 seconds.
		if((defaultVehicle!=null))
		{
			timeCount+=Time.deltaTime;
			if(timeCount>=expiredTime)
			{
				GameObject playerObj = gameManager.GetPlayer();
				
				GameObject bike = defaultVehicle;
				bike.rigidbody.isKinematic = false;
				
				// Copies each emitter's on or off state to the new bike's emitter at the same
				// index.
				ParticleEmitter [] pSystem = playerObj.GetComponentInChildren<ParticleController>().GetParticleEmitters();
				ParticleController pController = bike.GetComponentInChildren<ParticleController>();
				for(int i=0; i<pSystem.Length; i++)
				{
					pController.SetParticleStatus(i, pSystem[i].emit);
				}
				
				// The new bike takes over jump count, pose, velocities and layer, so play goes on
				// without a jump in motion.
				bike.GetComponent<Vehicle>().SetJumpCount( playerObj.GetComponent<Vehicle>().GetJumpCount() );
				
				bike.GetComponent<Vehicle>().SetState(true);
				bike.transform.position = playerObj.transform.position;
				bike.transform.rotation = playerObj.transform.rotation;
				bike.rigidbody.velocity = playerObj.rigidbody.velocity;
				bike.rigidbody.angularVelocity = playerObj.rigidbody.angularVelocity;
				bike.layer = playerObj.layer;
				gameManager.SetPlayer(bike);
				playerObj.GetComponent<Vehicle>().SetState(false);
				// The old player is switched off and moved to a fixed spot away from play.
				playerObj.transform.position = new Vector3(-100.0f, 100.0f, 0.0f);
				
				bike.GetComponentInChildren<SoundController>().PlaySound((int)SoundController.DEFAULT.SMASH);
				
				defaultVehicle = null;
				expiredTime = 0.0f;
				timeCount = 0f;
				
	            gameManager.GetLiveManager().SetFlag(LIVE.VEHICLE_STRIP, true);
			}
		}
	}
	
	protected override void FixedUpdate()
	{
		if(!GetState())
		{
			return ;
		}
		
		if(IsFreeze())
		{
			return;
		}
		
		base.FixedUpdate();
		
		// After a miss only the extra downward forces are applied. With a 0.02 s step, the body
		// gets -30000 and the ragdoll -300 per step.
		if(IsMiss() == true)
		{
			thisRigidbody.AddForce(new Vector3(0, defaultVerticalForceProperty, 0)*Time.fixedDeltaTime);
			ragdoll.rigidbody.AddForce(new Vector3(0, ragdollVerticalForceProperty, 0)*Time.fixedDeltaTime);
			return;
		}
		
		// The cruise animation starts only when no jump is counted, the bike is not in flight and
		// cruise is not already playing.
		if(jumpCount==0 && !this.IsFlight() && !ragdoll.IsPlayingCruise())
		{
			ragdoll.AnimationCruise();
		}
	}
	
	/// <summary>
	/// Arms the bike swap that Update performs once expired seconds have passed.
	/// </summary>
	public void SetExpired(GameObject bike, float expired)
	{
		expiredTime = expired;
		timeCount = 0.0f;
		defaultVehicle = bike;
	}
	
	/// <summary>
	/// While inside a trigger tagged CameraPath, the game camera follows that path; leaving clears
	/// it.
	/// </summary>
	private void OnTriggerStay(Collider collider)
	{
		if(!this.isActiveProperty)
		{
			return;
		}
		
		if(collider.gameObject.tag!="CameraPath")
		{
			return;
		}
		
		gameCamera.SetCurrentPath(collider.gameObject.GetComponent<CameraPath>());
	}
	
	private void OnTriggerExit(Collider collider)
	{
		if(!this.isActiveProperty)
		{
			return;
		}
		
		if(collider.gameObject.tag!="CameraPath")
		{
			return;
		}
		
		gameCamera.SetCurrentPath(null);
	}
		
	protected override void OnCollisionEnter(Collision col)
	{
		if(!this.isActiveProperty)
		{
			return;
		}
		
		if(IsMiss() == true)
		{
			return;
		}
		
		// Contacts whose normal lies within 45 degrees of straight up count as ground; steeper
		// walls do not.
		float angle = Vector3.Angle(Vector3.up, col.contacts[0].normal);
		if(!this.onGround && angle <= 45.0f)
		{
			this.onGround = true;
			ResetJumpCount();
		}
		
		// A count still above zero means the reset was blocked or the contact was not ground. The
		// push is then -vy × totalMass × 2 on both x and y: vy -10 with mass 100 gives 2000 each.
		if(jumpCount>0)
		{
			float impactForce = -1*thisRigidbody.velocity.y*totalMass*2.0f;					//2倍くらいが調度いい
			thisRigidbody.AddForce(new Vector3(impactForce, impactForce, 0));
		}
		base.OnCollisionEnter(col);
	}
	
	protected override void OnCollisionStay(Collision col)
	{
		if(!this.isActiveProperty)
		{
			return;
		}
		
		if(IsMiss() == true)
		{
			return;
		}
		
		// Here the base handler runs before the ground check, while in OnCollisionEnter it runs
		// after.
		base.OnCollisionStay(col);
		
		float angle = Vector3.Angle(Vector3.up, col.contacts[0].normal);
		if(!this.onGround && angle <= 45.0f)
		{
			this.onGround = true;
			ResetJumpCount();
		}
	}
	
	/// <summary>
	/// While inactive, exit events are not passed to the base class.
	/// </summary>
	protected override void OnCollisionExit(Collision col)
	{
		if(!this.isActiveProperty)
		{
			return;
		}
		base.OnCollisionExit(col);
	}
}
