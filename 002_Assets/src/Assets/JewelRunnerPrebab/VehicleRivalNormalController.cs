using UnityEngine;

public class VehicleRivalNormalController : Vehicle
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
	public float additionalVelocity = 0;
	public float minimumVelocityLimit = 10.0f;
	public float maximumVelocityLimit = 50.0f;
	public float jumpVelocity = 40.0f;
	public float powerAssistAccel = 33000.0f;
	public float powerAssistBrake = 33000.0f;
	
	// Can avoid account of bike size
	public float impactLimit = 30.0f;
	
	// Control joint
	public int minAngle = -5;
	public int maxAngle = 45;
	
	// Center of gravity
	public Vector3 centerOfMass = new Vector3(0, 0, 0);
	
	// Landable layer
	private RaycastHit hit;
	private ActiveRagdoll ragdoll;
	private int landLayer;
	
	private CourseDefinition courseDefinition;
	
	
	// Attribute existence
	public override string GetVehicleCode()
	{
		return "RivalBikeNormal";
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
		get	{ return defaultVelocity + additionalVelocity; }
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
	/// Start this instance.
	/// </summary>
	protected override void Start ()
	{
		base.Start();

		thisTransform = transform;
		gameManager = FindObjectOfType(typeof(GameManager)) as GameManager;
 
		courseDefinition = FindObjectOfType(typeof(CourseDefinition)) as CourseDefinition;
		
		// Compilation of target layers for checking the land
		landLayer = (1 << LayerMask.NameToLayer("Land"));

		// Add collision detecting script
		ragdoll = GetComponentInChildren<ActiveRagdoll>();
		
		Collider[] colliders = GetComponentsInChildren<Collider>();
		foreach(Collider col in colliders)
		{
			CollisionDetector detector = col.gameObject.AddComponent<CollisionDetector>();
			detector.CollisionEnterDelegate = OnCollisionEnter;
			detector.CollisionStayDelegate = OnCollisionStay;
			detector.CollisionExitDelegate = OnCollisionExit;
			detector.parentVehicle = this;
			col.gameObject.tag = "Rival";
		}
	}
	
	/// <summary>
	/// A miss has occurred.
	/// </summary>
	public override void Miss(MISS m)
	{
		gameManager.GetLiveManager().SetFlag(LIVE.RIVAL_ALERT, false);

		if(m == MISS.CRASH)
		{
			gameManager.GetLiveManager().SetFlag(LIVE.RIVAL_MISS_CRASH, true);
		}
		else
		{
			gameManager.GetLiveManager().SetFlag(LIVE.RIVAL_MISS_FALL, true);
		}
		miss = true;
		
		// Remove constraint
		Destroy(GetComponent<FixedJoint>());
		
		// Release constraints of rigidbody
		thisRigidbody.constraints = 0;
		Rigidbody[] rigidbodies = GetComponentsInChildren<Rigidbody>();
		foreach(Rigidbody r in rigidbodies)
		{
			r.constraints = 0;
		}
		
		base.Miss(m);
	}
	
	/// <summary>
	/// Adjust pace
	/// </summary>
	private void AutoPilot()
	{
		if(IsMiss()){return ;}
		if(GetJumpCount() < 0){return ;}
		
		// Velocity direction
		Vector3 velocity = thisRigidbody.velocity.normalized;
		
		// If it is in the space, jump
		if(GetJumpCount() == 0 && ! Physics.Raycast(thisTransform.position + new Vector3(2.0f, 1.5f, 0.0f), -Vector3.up, 30.0f, landLayer))
		{
			Jump();
			
			// Make a jump motion
			ragdoll.AnimationJump();
		}
		else if(GetJumpCount() < 2 && Physics.Raycast(frontWheel.transform.position, velocity, out hit, 30.0f, landLayer))
		{
			// If the surface of the running way, go up ahead slants
			Vector3 normal = hit.normal;
			float angle =  Vector3.Angle ( -Vector3.right, normal );			
			if(angle == 0)
			{
				Jump();
				
				// Make a jump motion
				ragdoll.AnimationJump();
			}
		}
	}
	 
	/// <summary>
	/// FixedUpdate this instance.
	/// </summary>
	protected override void FixedUpdate()
	{
		base.FixedUpdate();
		
		if( thisTransform.position.y < courseDefinition.bottom + 5.0f){
			Destroy( this.gameObject );
		}
		
		// Travel distance added when crash
		if(IsMiss())
		{
			Vector3 forces = new Vector3(0.0f, defaultVerticalForceProperty, 0.0f) * Time.fixedDeltaTime;
			
			thisRigidbody.AddForce(forces);
			ragdoll.rigidbody.AddForce(forces);
		}
		else
		{
			AutoPilot();
			
			// If it is not jumping, cruise motion
			if(GetJumpCount() == 0  && ! IsFlight())
			{
				if(! ragdoll.IsPlayingCruise())
				{
					ragdoll.AnimationCruise();
				}
			}
		}
	}
	
	/// <summary>
	/// Raises the collision enter event.
	/// </summary>
	/// <param name='col'>
	/// Col.
	/// </param>
	protected override void OnCollisionEnter(Collision col) {
		// If there is collision already miss, no more judge
		if(IsMiss()){return ;}
		
		base.OnCollisionEnter(col);
		// In the case of vehicle collision
		if(col.gameObject.tag != "Player"){return ;}
		
		Vehicle otherVehicle = col.collider.GetComponent<CollisionDetector>().parentVehicle;
		
		// Center of gravity recognition
		Vector3 core1 = thisTransform.position + (thisTransform.rotation * (Vector3.up * thisTransform.localScale.y));
		Vector3 core2 = otherVehicle.transform.position + (otherVehicle.transform.rotation * (Vector3.up * thisTransform.localScale.y));
		
		// Incline angle
		float angle = Vector3.Angle(core1 - core2, Vector3.up);
		
		// Whether the game over, if depression
		if(angle > 115.0f)
		{
			otherVehicle.rigidbody.velocity = new Vector3(otherVehicle.rigidbody.velocity.x, otherVehicle.stompFeedbackProperty, 0.0f);
			otherVehicle.ResetJumpCount();

			otherVehicle.GetComponentInChildren<SoundController>().PlaySound(SoundController.SOUND.STOMP, false);
			Achievement.ReportWonRival(1);
			Miss(MISS.CRASH);
		}
		else
		{
			thisRigidbody.velocity = new Vector3(thisRigidbody.velocity.x, stompFeedbackProperty, 0.0f);
			Achievement.ReportLoseRival(1);
			otherVehicle.Miss(MISS.CRASH);
		}
	}
	
	/// <summary>
	/// Raises the collision stay event.
	/// </summary>
	/// <param name='col'>
	/// Col.
	/// </param>
	protected override void OnCollisionStay(Collision col) {
		// If there is collision already miss, no more judge
		if(IsMiss()){return ;}
		
		base.OnCollisionStay(col);
	
		// In the case of an object of acute angle, does not generate overrap with the road
		float angle = Vector3.Angle(Vector3.right, col.contacts[0].normal);
		if(! onGround && angle >= 45 && angle <= 135)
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
		base.OnCollisionExit(col);
	}
	
	/// <summary>
	/// Raises the became invisible event.
	/// </summary>
	void OnBecameInvisible() {
		if(IsMiss())
		{
			Destroy(gameObject);
		}
	}
}
