using UnityEngine;

public class NpcCar : MonoBehaviour {
	
	
	float speed = 15f;
	public Transform[] wheels; //  这个是四个轮子
	
	private Vector3 startPos;
	public Transform mainCamera;//  主摄象头
	
	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// Pausing freezes physics and disables Update and FixedUpdate together; setting the same value
	/// twice does nothing.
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
	
	void Update()
	{
		// Moves by the frame's time every rendered frame, so speed is per second at any frame rate.
		transform.Translate(Vector3.forward * speed * Time.deltaTime);
	}
	
	void FixedUpdate () 
	{
		foreach(Transform wheel in wheels)
		{
			wheel.Rotate(Vector3.right,speed);
		}
		
		if(mainCamera != null)
		{			
			Vector3 curPos = transform.position;	
			// Hidden once it is 30 units behind the camera or has fallen below -30.
			if(curPos.z < mainCamera.position.z - 30 || curPos.y < -30)
			{
				gameObject.SetActive(false);
				
				if(rigidbody != null)
				{
					rigidbody.velocity = Vector3.zero;
				}
			}
		}
	}
	
	public void Start(Transform trans)
	{
		if(trans == null)
			return;
		
		startPos = trans.position;
		gameObject.SetActive(true);
		
		// 重置位置
		startPos.y += 2f;
		// Placed 2 units up and 10 units back from the spawn point.
		startPos.z -= 10;// 向前摆放
		transform.position = startPos;
		transform.rotation = trans.rotation;
	}
	
	
}
