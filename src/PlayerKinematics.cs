/*
 * Moves the car through a scripted hop after OnColldEnter reports an NPC hit. The car lifts to
 * height 1, flies a parabola down to height 0, bounces once on a shorter parabola, and then its
 * parent is snapped to the landing spot. FixedUpdate drives these phases through the isLifting and
 * isJumping flags, moving the transform with local-space Translate. The rigidbody supplies speed
 * and MoveRotation, and liftAngle tilts the nose up while lifting and back down while falling.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class PlayerKinematics : MonoBehaviour
{
	protected bool isFirstBounce = true;

	protected float jumpDistance = 3f;
	protected float jumpDistanceBounce = 1f;
	protected float firingAngle = 45; // the angle the projectile is launched
	protected float gravityBase = 9.8f; // the gravity
	protected float currentGravity = 9.8f; // nb m/s
	protected float gravityMultiplier = 1.5f;
	protected GameObject m_NPCInUseObj = null;
	//*************************************　移动相关参数 
	bool isLifting, isJumping;
	protected bool isDescendingParabola = false;
	private float m_BeforeJumpCarPosY;
	public float BeforeJumpCarPosY
	{
		get{return m_BeforeJumpCarPosY;}

		private set{m_BeforeJumpCarPosY = value;}
	}

	public bool IsLifting
	{
		get{return isLifting;}

		private set{isLifting = value;}
	}

	public bool IsJumping
	{
		get{return isJumping;}

		private set{isJumping = value;}
	}

	// length of projectile flight
	protected float liftAngle;
	protected float flightDuration;
	//simulation helpers

	protected Rigidbody m_Rigidbody;
	protected float playerStartPositionY = 0f; //起跳位置；
	protected Vector3 jumpTarget;
	protected float elapse_time;  // the time tick
	protected float Vz, Vy;
	protected bool isOnAir = false;


	void Awake() {
		m_Rigidbody = GetComponent<Rigidbody>();
	}
		
	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Resets the bounce and gravity state, so every NPC hit starts a full hop with one bounce even
	/// if an earlier hop is still running.
	/// </summary>
	void StartLifting() {
		isFirstBounce = true;

		isLifting = true;
		isJumping = false;

		currentGravity = gravityBase;
		isDescendingParabola = false;

		InitializeLifting();
	}
		

	//初始化上升时的相关参数
	void InitializeLifting() {
		liftAngle = 0f;
		float Vy_target = 1f;
		float lift_duration = 3f;
		float Vz_top = m_Rigidbody.velocity.z;
		if (Vz_top < 70) {
			float newVz = 70f;
			m_Rigidbody.velocity = new Vector3 (m_Rigidbody.velocity.x, m_Rigidbody.velocity.y, newVz);
		}
			
		float vNpcZ = 0.0f;
		if (m_NPCInUseObj != null) {
			Vector3 vNpc = m_NPCInUseObj.GetComponent<Rigidbody> ().velocity;
			vNpcZ = vNpc.z;
		}
		// The rigidbody's forward speed is first raised to at least 70. Vz is then the larger of
		// that speed and the NPC's speed plus 50, so a car at 70 and an NPC at 30 give 80. Vy is 1
		// / (3 / Vz) = Vz / 3, about 26.7 here, so the rise of 1 takes as long as 3 units of
		// forward travel.
		float Vz = Mathf.Max(m_Rigidbody.velocity.z, vNpcZ + 50f); //一定比jar快一点；
		this.Vz = Vz;
		float flightTime = lift_duration / Vz;

		//上坡就会飞起的更远。抛物线计算总会有误差
		jumpTarget = gameObject.transform.position + gameObject.transform.forward * jumpDistance; //we need an extra unit in Z
		jumpTarget.y = Vy_target; //y方向的高度

		this.Vy =  Vy_target / flightTime;
		m_BeforeJumpCarPosY = gameObject.transform.position.y;
	}


	void LiftingUpdate (float dt) {
		gameObject.transform.Translate(0f, Vy * dt, Vz * dt);
		UpdateJumpingRotation (10f, dt);

		// Stop the fausse bounce!
		if (gameObject.transform.position.y >= jumpTarget.y)
		{
			// Lifting ends once the world height reaches 1, and control passes to the main
			// parabola of 3 units.
			StartJump (jumpDistance);
		}
	}

	void StartJump(float distanceZ) {
     
		m_Rigidbody.velocity = new Vector3 (0f, m_Rigidbody.velocity.y, m_Rigidbody.velocity.z);
		InitializeJump (distanceZ);
		isLifting = false;
		isJumping = true;
		elapse_time = 0f;
		playerStartPositionY = 0f;
	}

	/// <summary>
	/// 抛物线的落地2，3阶段
	/// </summary>
	void JumpUpdate (float dt) {
		// The vertical step is (Vy - g·t)·dt. The first negative step switches gravity to 1.5
		// times its base, so each fall is steeper than its rise.
		float dy = (Vy - currentGravity * elapse_time) * dt;
		if(dy < 0 && !isDescendingParabola) {
			isDescendingParabola = true;
			currentGravity = gravityBase * gravityMultiplier;
		}

		gameObject.transform.Translate(0f, dy, Vz * dt);
		elapse_time += dt;
		UpdateJumpingRotation (-1f, dt);

		Vector3 currentPos = gameObject.transform.position;
		if(currentPos.y <= jumpTarget.y)
		{
			EndJump ();
			// After the first landing EndJump starts the bounce and isJumping is true again. Only
			// after the bounce are both flags false, and then the parent moves to the landing x
			// and z at height 0 and this transform's local offset and rotation are cleared.
			if(!isJumping && !isDescendingParabola)
			{
				gameObject.transform.parent.position = new Vector3(gameObject.transform.position.x, playerStartPositionY, gameObject.transform.position.z);
				gameObject.transform.localPosition = Vector3.zero;
				gameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
			}
		}
	}

	//初始化落地时的参数
	void InitializeJump(float distanceZ) {
		currentGravity = gravityBase;
		jumpTarget = gameObject.transform.position + gameObject.transform.forward * distanceZ; //we need an extra unit in Z
		jumpTarget.y = 0f;
		float distanceJump = Vector3.Distance(gameObject.transform.position, jumpTarget);

		// With the default 45°, sin(90°) is 1, so timeGround is distance × 9.8 and both speeds are
		// sqrt(distance × 9.8) × 0.707. From height 1 with a level forward and 3 units ahead, the
		// distance is about 3.16 and Vz = Vy ≈ 3.94.
		float timeGround = distanceJump / (Mathf.Sin(2 * firingAngle * Mathf.Deg2Rad) / gravityBase);
		this.Vz = Mathf.Sqrt (timeGround) * Mathf.Cos(firingAngle * Mathf.Deg2Rad);
		this.Vy = Mathf.Sqrt (timeGround) * Mathf.Sin (firingAngle * Mathf.Deg2Rad);
		flightDuration = distanceJump / Vz; //flight_time
	}



	/// <summary>
	/// 改变起跳的rotation
	/// 上升时，liftAngle 和 coeff都大于0，liftAngle增长
	/// </summary>
	/// <param name="coeff">Coeff.</param>
	void UpdateJumpingRotation(float coeff, float dt) {
		Vector3 targetDir;
		Vector3 dirAni =  gameObject.transform.forward;
		// The look direction keeps forward's x and z and uses liftAngle as its y, so a larger
		// liftAngle pitches the nose up. The angle changes only after the rotation is applied and
		// stays within 0 to 0.5.
		targetDir = new Vector3 (dirAni.x, liftAngle, gameObject.transform.forward.z);
		m_Rigidbody.MoveRotation (Quaternion.LookRotation (targetDir));
		liftAngle += dt * coeff;
		liftAngle = Mathf.Clamp (liftAngle, 0f, 0.5f);
	}

	/// <summary>
	/// 起跳结束时调用：再次抛物线弹起
	/// </summary>
	void EndJump()
	{
		isJumping = false;

		// Allows one bounce only: the first landing starts a 1-unit parabola at base gravity, and
		// the second landing ends the hop.
		if (isFirstBounce)
		{
			currentGravity = gravityBase; //this is a small jump back on the ground
			isFirstBounce = false;
			StartJump (jumpDistanceBounce);
		}
		else
		{
			isDescendingParabola = false;
		}

	}

	private void FixedUpdate()
	{
		float dt = Time.fixedDeltaTime;
		if (isLifting) {
			LiftingUpdate (dt);
		}
		if (isJumping) {
			JumpUpdate (dt);
		}
	}

	public void OnColldEnter(GameObject tNpcGO)
	{
		m_NPCInUseObj = tNpcGO;

		m_Rigidbody.velocity = new Vector3 (0, m_Rigidbody.velocity.y, m_Rigidbody.velocity.z);
		StartLifting ();
	}

}
