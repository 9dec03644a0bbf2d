/*
 * Drives a physics vehicle with a front and a rear wheel. Subclasses supply its tuning values
 * through the abstract properties. Input methods such as MoveLeft, MoveRight, Cruise and Jump only
 * set state; FixedUpdate reads that state on each physics step. On each step FixedUpdate picks a
 * horizontal force, limits speed using stage velocities from the GameManager, and raycasts to
 * decide flight and to detect walls ahead. It then applies the force and clamps the tilt. The
 * collision callbacks set onGround and balancedForce for the next step, and SetState, SetFreeze
 * and miss can stop FixedUpdate early.
 */
using UnityEngine;

public abstract class Vehicle : MonoBehaviour 
{
	/// <summary>
	/// Set by OnCollisionEnter from friction and load. FixedUpdate adds it on ground and also uses
	/// it in place of the force when the vehicle is over its maximum speed while accelerating.
	/// </summary>
	public float balancedForce = 0f;
	public GameObject additionalEffect;
	
	private float inUseHorizontalForce = 0f;
	private float inUseVerticalForce = 0f;
	private bool isActive = true;
	private bool isInvincible = false;
	private bool isFreeze = false;
	
	protected Transform thisTransform = null;
	protected Rigidbody thisRigidbody = null;
	protected bool onGround = false;
	protected bool isFlight = false;
	protected int jumpCount = 0;
	protected int moveDir = 0;
	/// <summary>
	/// Selects layers 8 and 12, and both raycasts in FixedUpdate use it.
	/// </summary>
	private int layerMask = 1 << 8 | 1 << 12;
	
	protected Vehicle.WheelData[] wheels = null;
	protected GameManager gameManager = null;
	/// <summary>
	/// Saved by SetFreeze(true) and restored by SetFreeze(false). Unfreezing without a prior freeze
	/// restores zero vectors.
	/// </summary>
	private Vector3 stashedVelocity;
	private Vector3 stashedAngularVelocity;
	
	// Impactの反動をリセットするタイマ
	private float jumpResetTimer = 0.0f;
	
	/// <summary>
	/// rotation is the visual wheel angle in degrees, kept in [0,360) by FixedUpdate.
	/// </summary>
	public class WheelData
	{
		public Transform transform;
		public float rotation;
	}

	//service method for vehicles
    public virtual string GetVehicleCode()
    {
        return "Vehicle";
    }
	
	//vehicle parameters
	public abstract Transform frontWheelProperty { get; set; }
	public abstract Transform rearWheelProperty { get; set; }
	public abstract float defaultHorizontalForceProperty { get; set; }
	public abstract float defaultVerticalForceProperty { get; set; }
	public abstract float ragdollVerticalForceProperty { get; set; }
	public abstract float runAccelForceProperty { get; set; }
	public abstract float runBrakeForceProperty { get; set; }
	public abstract float runEngineBrakeForceProperty { get; set; }
	public abstract float jumpAccelForceProperty { get; set; }
	public abstract float jumpBrakeForceProperty { get; set; }
	public abstract float jumpEngineBrakeForceProperty { get; set; }
	public abstract float jumpTorqueProperty { get; set; }
	public abstract float stompFeedbackProperty { get; set; }
	public abstract float defaultVelocityProperty { get; set; }
	public abstract float additionalVelocityProperty { get; set; }
	public abstract float minimumVelocityLimitProperty { get; set; }
	public abstract float maximumVelocityLimitProperty { get; set; }
	public abstract float jumpVelocityProperty { get; set; }
	public abstract float powerAssistAccelProperty { get; set; }
	public abstract float powerAssistBrakeProperty { get; set; }
	public abstract float impactLimitProperty { get; set; }
	public abstract int minAngleProperty { get; set; }
	public abstract int maxAngleProperty { get; set; }
	public abstract Vector3 centerOfMassProperty { get; set; }
	
	//vehicle attributes
	protected float inUseHorizontalForceProperty
	{
		get{ return inUseHorizontalForce; }
		set{ inUseHorizontalForce = value; }
	}
	
	protected float inUseVerticalForceProperty
	{
		get{ return inUseVerticalForce; }
		set{ inUseVerticalForce = value; }
	}
	
	protected bool isActiveProperty
	{
		get{ return isActive; }
		set{ isActive = value; }
	}
	
	protected bool isInvincibleProperty
	{
		get{ return isInvincible; }
		set{ isInvincible = value; }
	}
	
	protected bool isFreezeProperty
	{
		get{ return isFreeze; }
		set{ isFreeze = value; }
	}
	
	/// <summary>
	/// Start clears it, and FixedUpdate does nothing while it is true.
	/// </summary>
	protected virtual bool miss { get; set; }

	protected virtual void Awake() 
	{
		//vehicle components
		thisTransform = transform;
		// Cached in Awake, which runs before Start, so Start and later callbacks can rely on it.
		thisRigidbody = rigidbody;
	}
	
	protected virtual void Start() 
	{
		//refer to game manager function
		gameManager = FindObjectOfType(typeof(GameManager)) as GameManager;
		
		//initialize
		thisRigidbody.centerOfMass = centerOfMassProperty;
		// These are working copies that FixedUpdate and OnCollisionEnter read, so the configured
		// defaults stay unchanged.
		inUseHorizontalForceProperty = defaultHorizontalForceProperty;
		inUseVerticalForceProperty = defaultVerticalForceProperty;
		miss = false;
		
		// Impact時に調整する変数
		jumpResetTimer = Time.time;
		
		//wheel data 
		wheels = new Vehicle.WheelData[2];
		// Index 0 is the front wheel and index 1 the rear. SetWheelParams throws if either
		// transform is unassigned, which aborts the rest of Start.
		wheels[0] = SetWheelParams(frontWheelProperty);
		wheels[1] = SetWheelParams(rearWheelProperty);
	}
	
	public void SetState(bool state)
	{
		isActiveProperty = state;
		
		if(state)
		{
			thisRigidbody.isKinematic = false;
			thisRigidbody.detectCollisions = true;
			// GetComponentsInChildren also returns the root's own component, so the vehicle itself
			// is visited again here.
			Rigidbody[] rbs = GetComponentsInChildren<Rigidbody>();
			foreach(Rigidbody rb in rbs)
			{
				rb.isKinematic = false;
				rb.detectCollisions = true;
			}
			
			Renderer[] rs = GetComponentsInChildren<Renderer>();
			foreach(Renderer r in rs)
			{
				r.enabled = true;
			}
		}
		else
		{
			thisRigidbody.isKinematic = true;
			thisRigidbody.detectCollisions = false;
			Rigidbody[] rbs = GetComponentsInChildren<Rigidbody>();
			foreach(Rigidbody rb in rbs)
			{
				rb.isKinematic = true;
				rb.detectCollisions = false;
			}
			
			Renderer[] rs = GetComponentsInChildren<Renderer>();
			foreach(Renderer r in rs)
			{
				r.enabled = false;
			}
		}
	}
	
	public bool GetState()
	{
		return isActiveProperty;
	}
	
	public void SetInvincible(bool flag)
	{
		isInvincibleProperty = flag;
	}
	
	public bool GetInvincible()
	{
		return isInvincibleProperty;
	}
	
	private Vehicle.WheelData SetWheelParams(Transform wheel)
	{
		if(wheel == null)
			throw new System.Exception("wheel not connected to script!");
		return new Vehicle.WheelData()
		{
			transform = wheel
		};
	}
	
	public virtual void Jump()
	{
		if(!isActiveProperty)
			return;
		
		// Counts 0 and 1 pass, which allows a double jump. A count of -1 also passes and becomes
		// 0.
		if(jumpCount < 2)
		{
			if(!thisRigidbody.isKinematic)
			{
				jumpCount ++;
				SetJumpResetTimer();
				// Replaces the vertical velocity instead of adding to it, so every jump reaches
				// the same upward speed.
				thisRigidbody.velocity = new Vector3(thisRigidbody.velocity.x, jumpVelocityProperty, thisRigidbody.velocity.z);	
			}
		}
	}
	
	
	public void SetJumpResetTimer()
	{
		// For 0.1 s after a jump ResetJumpCount does nothing, so the ground still under the wheels
		// at takeoff cannot zero the count at once.
		jumpResetTimer = Time.time + 0.1f;
	}
	
	public float GetJumpResetTimer()
	{
		return jumpResetTimer;
	}	
	
	
	public virtual void ResetJumpCount()
	{
		if(GetJumpResetTimer() > Time.time) return;
		jumpCount = 0;
	}
	
	public virtual void SetJumpCount(int count)
	{
		jumpCount = count;
	}
	
	public virtual int GetJumpCount()
	{
		return jumpCount;
	}
	
	public bool IsGround()
	{
		return onGround;
	}
	
	public void SetFlight(bool flight)
	{
		isFlight = flight;
	}
	
	public bool IsFlight()
	{
		return isFlight;
	}
	
	public void MoveLeft()
	{
		moveDir = -1;
	}
	
	public void MoveRight()
	{
		moveDir = 1;
	}
	
	public void Cruise()
	{
		moveDir = 0;
	}
	
	protected int GetDirection()
	{
		return moveDir;
	}
	
	public virtual void Miss(MISS miss)
	{
		if(!isActiveProperty)
			return;
		
		// The base version ignores its argument. The trigger collider lets the vehicle pass
		// through the ground, and the raised centre of mass with large torque about y spins it
		// over.
		collider.isTrigger = true;
		thisRigidbody.centerOfMass = Vector3.up * 2.4f;
		thisRigidbody.AddTorque(0, 10000000f, 0);
	}
	
	public bool IsMiss()
	{
		return miss;
	}
	
	public void SetFreeze(bool freeze)
	{
		if(!isActiveProperty)
			return;
		
		if(freeze)
		{
			stashedVelocity = thisRigidbody.velocity;
			stashedAngularVelocity = thisRigidbody.angularVelocity;
			thisRigidbody.isKinematic = true;
			// isFreeze is set before the ragdoll check, so the early return still leaves the
			// vehicle frozen.
			isFreeze = true;
			if(GetComponentInChildren<ActiveRagdoll>() == null)
				return;
			foreach(AnimationState animationState in GetComponentInChildren<ActiveRagdoll>().animation){
				if(animationState != null) animationState.speed = 0;
			}
		}
		else
		{
			thisRigidbody.isKinematic = false;
			thisRigidbody.velocity = stashedVelocity;
			thisRigidbody.angularVelocity = stashedAngularVelocity;
			if(GetComponentInChildren<ActiveRagdoll>() != null)
			{
				foreach(AnimationState animationState in GetComponentInChildren<ActiveRagdoll>().animation){
					animationState.speed = 1;
				}
			}
			isFreeze = false;
		}
	}
	
	public bool IsFreeze()
	{
		return isFreeze;
	}
	
	protected virtual void Update() 
	{
	}
	
	protected virtual void FixedUpdate()
	{
		if(!GetState())
			return;
		
		if(IsMiss())
			return;
		
		if(IsFreeze())
			return;
		
		// Falling below the course deadline counts as a miss and ends this step.
		if(thisTransform.position.y < gameManager.GetCourse().GetDeadline())
		{
			Miss(MISS.FALL);
			return;
		}
		
		// Rotation per second is velocity.x*3*6 degrees. With velocity.x 10 and a 0.02 s step,
		// that is +3.6 degrees per step, and the negated angle spins the wheel as it rolls
		// forward.
		float velocityX = thisRigidbody.velocity.x * 3f;
		foreach(Vehicle.WheelData i in wheels)
		{
			//車輪の回転
			i.rotation = Mathf.Repeat(i.rotation + Time.fixedDeltaTime * velocityX * 360 / 60,360);
		    i.transform.localRotation = Quaternion.Euler(0, 0, -i.rotation);
		}

        // Accelerating adds to the in-use force, braking replaces it, and cruising keeps it
        // unchanged.
        float force = inUseHorizontalForceProperty;

        if(onGround)
		{
			//on ground: accelerating
			if(moveDir == 1)
			{
				force += runAccelForceProperty;
			}
			//on ground: braking
			else if(moveDir == -1)
			{
				force = runBrakeForceProperty;
			}
		}
		else
		{
			//on air: accelerating
			if(moveDir == 1)
			{
				force += jumpAccelForceProperty;
			}
			//on air: braking
			else if(moveDir == -1)
			{
				force = jumpBrakeForceProperty;
			}
		}

		//default velocity
        float defaultVelocity = gameManager.GetStageVelocity(defaultVelocityProperty);
        //limit speed
        float minimumVelocity = gameManager.GetStageVelocity(minimumVelocityLimitProperty);
        float maximumVelocity = gameManager.GetStageVelocity(maximumVelocityLimitProperty);

        // For example, with a course maxSpeed of 100 the floor becomes 80 and the default becomes
        // 90.
        if (defaultVelocity == gameManager.GetCourse().maxSpeed)
        {
            //最終走行距離の先の差し込みをブレーキで回避
            minimumVelocity = gameManager.GetCourse().maxSpeed - 20.0f;
            defaultVelocity = gameManager.GetCourse().maxSpeed - 10.0f;
        }

		//speed limitation control
		if(thisRigidbody.velocity.x > maximumVelocity && moveDir == 1)
		{
			force = balancedForce;
		}
		else if(thisRigidbody.velocity.x > defaultVelocity && moveDir == 0)
		{
			force = onGround ? runEngineBrakeForceProperty : jumpEngineBrakeForceProperty;
		}
        
        RaycastHit hit;
		// The ray starts 2.7 up and 1 along z and reaches 6 units down. No hit means flight, and
		// in that case hit is left unset and is not read below.
		SetFlight(!Physics.Raycast(thisTransform.position + new Vector3(0, 2.7f, 1), -1 * Vector3.up, out hit, 6.0f, layerMask));
		
		// A jump count of -1 skips both the count reset and the slope force.
		if(GetJumpCount() != -1 && !IsFlight())
		{
			ResetJumpCount();
			Vector3 surfaceNormal = hit.normal;
            // A normal leaning toward +x, which means the ground falls ahead, gives a negative
            // angle. On a 30-degree rise the angle is +30 and sin is 0.5, so with mass 10, g 9.81
            // and zero vertical force the slope adds 49.05.
            float normalAngle = ((surfaceNormal.x > 0) ? -1 : 1) * Vector3.Angle(Vector3.up, surfaceNormal);
            //下り坂時と平地時とで補助力を分岐
            float accelForce = surfaceNormal.x > 0 ? powerAssistBrakeProperty : powerAssistAccelProperty;
			
			float vertical = -1 * Physics.gravity.y * thisRigidbody.mass + -1 * inUseVerticalForceProperty;
			float surfaceForce = vertical * Mathf.Sin(normalAngle * Mathf.Deg2Rad) + balancedForce + accelForce;
			
			force += surfaceForce;
		}

		//stomp
		if(Physics.Raycast(frontWheelProperty.position, Vector3.right, out hit, 1.55f, layerMask))
		{
			Vector3 surfaceNormal = hit.normal;
			float normalAngle = ((surfaceNormal.x > 0) ? -1 : 1) * Vector3.Angle(Vector3.up, surfaceNormal);
			// Only a surface exactly vertical and facing back toward the vehicle gives +90. A
			// tilted face or a -90 result does not crash.
			if(normalAngle == 90)
			{
				Miss(MISS.CRASH);
			}
		}
		
		if(!thisRigidbody.isKinematic)
		{
			if(thisRigidbody.velocity.x < minimumVelocity)
			{
				// The rival is snapped to the minimum speed, while other vehicles get the default
				// speed plus an upward speed of at least 15.
				if(GetVehicleCode().CompareTo("RivalBikeNormal") == 0)
				{
					//enemy
					thisRigidbody.velocity = new Vector3(minimumVelocity, thisRigidbody.velocity.y, thisRigidbody.velocity.z);
				}
				else
				{
					//player
					thisRigidbody.velocity = new Vector3(defaultVelocity, thisRigidbody.velocity.y > 15f ? thisRigidbody.velocity.y : 15f, thisRigidbody.velocity.z);
				}
			}
		}
		
		// On ground the force follows the current motion, and in the air it pushes along +x.
		Vector3 horizontalForce = GetJumpCount() != -1 && !IsFlight() ?
			thisRigidbody.velocity.normalized * force : Vector3.right * force;
		
		thisRigidbody.AddForce((horizontalForce + Vector3.up * inUseVerticalForceProperty) * Time.fixedDeltaTime);

		// During super turbo the tilt torque and angle limits are skipped.
		if(gameManager.IsSuperTurbo())
			return;
		
		if(IsFlight())
		{
			thisRigidbody.AddTorque(Vector3.forward * jumpTorqueProperty * Time.fixedDeltaTime);
			
			float minAngle = minAngleProperty;
			float maxAngle = maxAngleProperty;
			float currentAngle = thisTransform.eulerAngles.z;
			// eulerAngles.z lies in [0,360). Near upright, angles are shifted to a signed range so
			// the clamp works across 0; for example 350 becomes -10 and a 340 limit becomes -20.
			if(currentAngle < 90 || currentAngle > 270)
			{
				if(currentAngle > 180)
					currentAngle -= 360;
				if(maxAngle > 180)
					maxAngle -= 360;
				if(minAngle > 180)
					minAngle -= 360;
			}
			
			float tmpAngle = currentAngle;
			currentAngle = Mathf.Clamp(currentAngle, minAngle, maxAngle);
			if(currentAngle != tmpAngle)
			{
				if(currentAngle < 0)
					currentAngle += 360;
				thisTransform.eulerAngles = Vector3.forward * currentAngle;
			}
		}
		else
		{
			// On ground the tilt is fixed at ±60. For example, z of 290 becomes -70, is clamped to
			// -60, and is written back as 300.
			float minAngle = -60;
			float maxAngle = 60;
			float currentAngle = thisTransform.eulerAngles.z;
			
			if(currentAngle < 90 || currentAngle > 270)
			{
				if(currentAngle > 180)
					currentAngle -= 360;
				if(maxAngle > 180)
					maxAngle -= 360;
				if(minAngle > 180)
					minAngle -= 360;
			}
			
			float tmpAngle = currentAngle;
			currentAngle = Mathf.Clamp(currentAngle, minAngle, maxAngle);
			if(currentAngle != tmpAngle)
			{
				if(currentAngle < 0)
					currentAngle += 360;
				thisTransform.eulerAngles = Vector3.forward * currentAngle;
			}
		}
	}
	
	protected virtual void OnCollisionEnter(Collision collision)
	{
		if(!isActiveProperty)
			return;
		
		// Only the first contact is used. Its angle from +x gives the cosine below, so a flat
		// floor at 90 degrees gives a balancedForce near 0.
		float collisionAngle = Vector3.Angle(Vector3.right, collision.contacts[0].normal);
		PhysicMaterialCombine frictionCombineWheel = frontWheelProperty.gameObject.collider.material.frictionCombine;
		PhysicMaterialCombine frictionCombineLand = collision.collider.material.frictionCombine;
		float friction = 0;
		// Whichever side uses a combine mode chooses it, checked in the order Maximum, Minimum,
		// Multiply, Average. If none match, friction stays 0.
		if(frictionCombineWheel == PhysicMaterialCombine.Maximum || frictionCombineLand == PhysicMaterialCombine.Maximum)
		{
			friction = Mathf.Max(frontWheelProperty.gameObject.collider.material.dynamicFriction, collision.collider.material.dynamicFriction);
		}
		else if(frictionCombineWheel == PhysicMaterialCombine.Minimum || frictionCombineLand == PhysicMaterialCombine.Minimum)
		{
			friction = Mathf.Min(frontWheelProperty.gameObject.collider.material.dynamicFriction, collision.collider.material.dynamicFriction);
		}
		else if(frictionCombineWheel == PhysicMaterialCombine.Multiply || frictionCombineLand == PhysicMaterialCombine.Multiply)
		{
			friction = frontWheelProperty.gameObject.collider.material.dynamicFriction * collision.collider.material.dynamicFriction;
		}
		else if(frictionCombineWheel == PhysicMaterialCombine.Average || frictionCombineLand == PhysicMaterialCombine.Average)
		{
			friction = (frontWheelProperty.gameObject.collider.material.dynamicFriction + collision.collider.material.dynamicFriction) / 2;
		}
		
		// The load is the weight minus the in-use vertical force, scaled by friction and by the
		// cosine of the contact angle.
		balancedForce = friction * (thisRigidbody.mass * -1 * Physics.gravity.y + -1 * inUseVerticalForceProperty) * Mathf.Cos(collisionAngle * Mathf.Deg2Rad);
		onGround = true;
	}
	
	protected virtual void OnCollisionStay(Collision collision)
	{
		// This runs even while inactive and sets onGround again after any exit while another
		// contact remains.
		onGround = true;
	}
	
	protected virtual void OnCollisionExit(Collision collision)
	{
		if(!isActiveProperty)
			return;
		
		// Any single exit clears onGround, even with other contacts still touching.
		onGround = false;
	}
}
