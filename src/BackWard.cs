/*
 * Toggles a shared static reverse flag from a UI click and keeps the "Back" and "For" children
 * under "Ward" matching that flag.
 */
using UnityEngine;

public class BackWard : MonoBehaviour
{

	public Transform trans;	
	public static bool BACK_FOR=false;

	void Start ()
	{
		trans=transform;
	}

	/// <summary>
	/// Only an object named "Ward" acts; each click flips BACK_FOR and clears VehicleCamera.SWITCH
	/// either way.
	/// </summary>
	public void OnClick(GameObject obj)
	{
		switch (obj.name)
		{
			case "Ward":				
				if(BACK_FOR==false)
				{				
					BACK_FOR=true;
					VehicleCamera.SWITCH=false;
					trans.Find("Ward").Find("Back").gameObject.SetActive(true);
					trans.Find("Ward").Find("For").gameObject.SetActive(false);
				}else
				{					
					BACK_FOR=false;					
					VehicleCamera.SWITCH=false;
					trans.Find("Ward").Find("Back").gameObject.SetActive(false);
					trans.Find("Ward").Find("For").gameObject.SetActive(true);
				}
			break;
		}
	}
	
		/// <summary>
		/// Reapplies the icons every frame, so a change to BACK_FOR made elsewhere still shows.
		/// </summary>
		void Update(){
		if(BACK_FOR==true)
		{				
			trans.Find("Ward").Find("Back").gameObject.SetActive(true);
			trans.Find("Ward").Find("For").gameObject.SetActive(false);
		}else
		{					
			trans.Find("Ward").Find("Back").gameObject.SetActive(false);
			trans.Find("Ward").Find("For").gameObject.SetActive(true);
		}
	}
	
}
