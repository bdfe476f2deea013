/*
 * Costs a life for each collision with a listed obstacle tag, and runs a pickup and drop-off cycle
 * by testing whether the car's collider footprint lies inside the BoxCollider of the static
 * target. init points target at a level's start sign; a first success switches it to the end sign,
 * and a second pays out and raises CHECK. Update calls check only while GameUI.Start holds, under
 * a three-second real-time gate driven by the reverse and accelerate flags.
 */
using UnityEngine;

public class CheckCar : MonoBehaviour {
	public VehicleControl player;
	public float HalfSize=3.0f;
	public People people;
	public BoxCollider collider;
	public static Transform target=null;
	public MapMini mapmini;
	public static bool Success;
	public static bool HAVEPOPLE=false;
	public static bool CHECK=false;
	private bool checkFlag=false;
	private float checkTime=0;
	private void OnCollisionEnter(Collision collision) {
		if(collision.collider.tag.Equals("Car") || collision.collider.tag.Equals("RoadBlock") || 
		   collision.collider.tag.Equals("Tree") || collision.collider.tag.Equals("StreetLight") ||
		   collision.collider.tag.Equals("PostBox") || collision.collider.tag.Equals("WasteBin") ||
		   collision.collider.tag.Equals("TelephoneBooth") || collision.collider.tag.Equals("Station") ||
		   collision.collider.tag.Equals("VendingMachine") || collision.collider.tag.Equals("Building") ||
		   collision.collider.tag.Equals("Tables&Chairs") || collision.collider.tag.Equals("TrafficSign") ||
		   collision.collider.tag.Equals("Can") || collision.collider.tag.Equals("Container")){

			// The guard keeps lifeNum from going below zero.
			if(GameUI.lifeNum>0)
			{
				GameUI.lifeNum--;
			}
		}
	}

	private void check()
	{
		Bounds player_bounds=collider.bounds;
		if (Vector3.Distance (target.position, transform.position) <= HalfSize) {
			
			Bounds target_bounds=target.GetComponent<BoxCollider>().bounds;
			
			// Both corners use the target's centre height, so only x and z are compared: player
			// x/z 1..3 inside target 0..4 passes, while 3..5 fails at the max corner.
			Vector3 min_corner = new Vector3 (player_bounds.min.x, target_bounds.center.y, player_bounds.min.z);
			bool isSuccess = true;
			if (!target_bounds.Contains (min_corner)) {
				isSuccess = false;
			}
			
			Vector3 max_corner = new Vector3 (player_bounds.max.x, target_bounds.center.y, player_bounds.max.z);
			if (!target_bounds.Contains (max_corner)) {
				isSuccess = false;
			}		
			
			if (isSuccess) {
				if (!HAVEPOPLE) {
					HAVEPOPLE = true;
					people.hideStart ();
					people.showEnd (People.findStart);
			
					// target becomes the end sign matching People.findStart, so the next success
					// is treated as the drop-off.
					target = GameObject.Find ("people/end/end" + People.findStart + "/sign").transform;
					Debug.Log (" ===now have people==== ");			
				} else {
					Debug.Log ("===== Get OUt Car===");					
					updatePeopleMoney(GameUI.LevelPlay);					
					people.hideEnd ();
					people.showStart ();
					HAVEPOPLE = false;
					CHECK = true;			
				}			
			}
		}
	}

	public void updatePeopleMoney(int level)
	{
		// Listed levels add one to PeopleNum; any other level, for example 2, adds
		// people.ComputeMoney() to Money.
		switch(level)
		{
			case 1:
			case 3:
			case 5:
			case 7:
			case 10:
			case 11:
			case 14:
			GameUI.PeopleNum++;	
			break;
			default:
			GameUI.Money +=people.ComputeMoney ();
			break;
		}

	}

	public static void init(int level){
		target = GameObject.Find ("people/start/start"+level+"/sign").transform;
	}
	void Update () {
		if(target==null)
		{return;}
		if (GameUI.Start) {
			if(GameUI.rFlag && !GameUI.accFlag)
			{//倒车时没加入速度
				if(checkFlag==true)
				{
					checkFlag=false;
					checkTime=Time.realtimeSinceStartup;
				}else
				{											
					if(Time.realtimeSinceStartup-checkTime>=3f)
					{
						check(); 
					}				
				}

			}else if(!GameUI.rFlag || GameUI.accFlag)
			{//刚开始加入速度时，减速时间时间减速至0*

				// Zeroing checkTime makes the elapsed time equal realtimeSinceStartup, so once the
				// app has run three seconds, the next frame in this branch calls check.
				if((Time.realtimeSinceStartup-checkTime)<3f)
				{//减速时间
					checkFlag=true;
					checkTime=0;	
					
				}else
				{
					check();
				}
				
			}
		}
			
	}
}
