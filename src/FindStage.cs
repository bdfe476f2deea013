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

		// Angle between the two positions as vectors from the world origin (0 to 180), offset by
		// 90 for the yaw.
		float angle=Vector3.Angle(target.position,transform.position);
		transform.eulerAngles=new Vector3(0,angle+90,0);
	}

	public static void init(int level)
	{
				
		target =GameObject.Find ("target"+level+"/target").transform;
	}
}
