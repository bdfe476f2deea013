using UnityEngine;

public class FindStage : MonoBehaviour
{
	public static Transform target;	
	private void Update ()
	{
		if (target == null)
		{
			return;
		}

		// Signed yaw of the line from the object to the target, offset by 90.
		Vector3 toTarget=target.position-transform.position;
		float angle=Mathf.Atan2(toTarget.x,toTarget.z)*Mathf.Rad2Deg;
		transform.eulerAngles=new Vector3(0,angle+90,0);
	}

	public static void init(int level)
	{
				
		target =GameObject.Find ("target"+level+"/target").transform;
	}
}
