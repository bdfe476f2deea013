using UnityEngine;

public class VehicleControl : MonoBehaviour {
	
	public float speed = 0;
	public float accel = 0;//  油门,-1到1
	public float steer = 0;//  方向,-1到1
	public int currentGear = 1;//  0档倒车,其他档前进
	public bool brake = false;
	
	public float acceleration = 10f;
	public float topSpeed = 50f;
	public float turnRate = 2f;// Degrees turned per unit driven at full steer.
	
	[HideInInspector] public float remainDis;//  离目标的剩余距离
	[HideInInspector] public float targetPos;
	
	private Vector3 startPos;
	private Quaternion startRot;
	
	void Awake () {
		startPos = transform.position;
		startRot = transform.rotation;
	}
	
	/// <summary>
	/// Pausing freezes physics and disables FixedUpdate together; setting the same value twice does
	/// nothing.
	/// </summary>
	public bool isPause
	{
		get { return rigidbody.isKinematic;	}
		set
		{
			if(rigidbody.isKinematic == value) return;
			
			enabled = !value;
			rigidbody.isKinematic = value;
		}
	}
	
	void FixedUpdate () {
		// The brake holds the car; otherwise accel speeds it up or slows it down within 0 and topSpeed.
		if(brake)
			speed = 0;
		else
			speed = Mathf.Clamp(speed + accel * acceleration * Time.fixedDeltaTime, 0, topSpeed);
		
		// Gear 0 drives backwards.
		float distance = (currentGear == 0 ? -speed : speed) * Time.fixedDeltaTime;
		transform.Rotate(Vector3.up, steer * turnRate * distance);
		transform.Translate(Vector3.forward * distance);
		remainDis = targetPos - transform.position.z;
	}
	
	/// <summary>
	/// Back to where the scene placed the car, standing in gear 1 with the brake off.
	/// </summary>
	public void restart()
	{
		transform.position = startPos;
		transform.rotation = startRot;
		speed = 0;
		accel = 0;
		steer = 0;
		currentGear = 1;
		brake = false;
	}
	
	public void reset()
	{
		remainDis = 0;
		targetPos = 0;
	}
	
	public void stop()
	{
		speed = 0;
		accel = 0;
		brake = true;
	}
	
	public void Music()
	{
		AudioListener.volume = GameUI.OPENMUSIC ? 1 : 0;
	}
}
