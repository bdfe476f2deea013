using UnityEngine;

public class VehicleCamera : MonoBehaviour {
	public Transform target;
	public float smooth = 0.3f;
	public float distance = 20.0f;
	public float haight =  5;
	public GUISkin GUISkin;
	
	float yVelocity = 0.0f;
	float xVelocity = 0.0f;
	float smoothAngle = 180;	
	int Switch = 0;
	public static bool SWITCH = false;
	
	// Check for line of sight through the following layer mask
	public LayerMask lineOfSightMask = 0;
	
	// Update is called once per frame
	void  Update (){
		VehicleControl control = target.GetComponent<VehicleControl>();
		// Field of view widens with speed, from 60 up to 70 at speed 100.
		camera.fieldOfView = Mathf.Clamp(control.speed/10+60,60,70);
		
		// Reversing with the switch off swings the camera round to face the car from the front.
		if(BackWard.BACK_FOR && !SWITCH)
		{
			// Calculate the current rotation angles
			var yAngle = Mathf.SmoothDampAngle(transform.eulerAngles.y, target.eulerAngles.y-180, ref yVelocity, smooth);
			// The pitch target stays 20 degrees above the car, whether facing forward or backward.
			var xAngle = Mathf.SmoothDampAngle(transform.eulerAngles.x, target.eulerAngles.x+20, ref xVelocity, smooth);
			transform.eulerAngles = new Vector3(xAngle,yAngle, 0);
			
			// We look for where the following direction
			Vector3 direction = transform.rotation * -Vector3.forward;
			
			float cameraDistance = AdjustLineOfSight(target.position + new Vector3(0, haight, 0),direction);
			
			// Finally we set the position
			transform.position = target.position + new Vector3(0, haight, 0) + direction * cameraDistance;
		}
		else if(!BackWard.BACK_FOR)
		{
			// Calculate the current rotation angles
			var yAngle = Mathf.SmoothDampAngle(transform.eulerAngles.y, target.eulerAngles.y, ref yVelocity, smooth);
			var xAngle = Mathf.SmoothDampAngle(transform.eulerAngles.x, target.eulerAngles.x+20, ref xVelocity, smooth);
				
			transform.eulerAngles = new Vector3(xAngle,yAngle, 0);
			// We look for where the following direction
			Vector3 direction = transform.rotation * -Vector3.forward;
			
			float cameraDistance = AdjustLineOfSight(target.position + new Vector3(0, haight, 0),direction);
			
			// Finally we set the position
			transform.position = target.position + new Vector3(0, haight, 0) + direction * cameraDistance;	
		}
		else if(BackWard.BACK_FOR && SWITCH)
		{
			// We look for where the following direction
			Vector3 direction = transform.rotation * -Vector3.forward;
			float cameraDistance = AdjustLineOfSight(target.position + new Vector3(0, haight, 0),direction);
			// Finally we set the position
			transform.position = target.position + new Vector3(0, haight, 0) + direction * cameraDistance;
		}
	}
	
	float  AdjustLineOfSight ( Vector3 target ,   Vector3 direction  ){
		RaycastHit hit ;
		
		// The camera stops at the first hit on the mask, so walls never come between it and the
		// car; with no hit it uses the full distance.
		if (Physics.Raycast(target, direction, out hit, distance,lineOfSightMask.value)) {
			return hit.distance;
		}else {
			return distance;
		}
	}
}
