/*
 * Drives pickup points laid out as children named start/startN and end/endN, numbered 1 to
 * peopleNum. Start caches the transform, shows every start point and hides every end point. Until
 * CheckCar.HAVEPOPLE is set, Update checks each start's sign child against the car; on each match
 * within 5 units it stores that number in the shared static findStart and passes it to
 * CheckCar.init. ComputeMoney and PlayInCar then work on the chosen point.
 */
using UnityEngine;

public class People : MonoBehaviour {
	
	Transform trans;
	public VehicleControl Car;
	public Vector3 distance = Vector3.zero;
	public static int peopleNum=30;
	public static int findStart = 0;
	
	Animation peopleAnimation;
	// Use this for initialization
	void Start () {
		trans = transform;
		init();
	}
	
	public int ComputeMoney()
	{
		// Takes the larger of the whole-unit x and z gaps between the chosen start and end: an
		// offset of (12.7, 0, -5.2) gives 12.
		distance = trans.Find("start/start"+findStart).position - trans.Find("end/end"+findStart).position;
		return (int)Mathf.Abs(distance.x) > (int)Mathf.Abs(distance.z) ? (int)Mathf.Abs(distance.x) : (int)Mathf.Abs(distance.z);
	}
	
	// Update is called once per frame
	void Update () {
		if(!CheckCar.HAVEPOPLE)
		{
			for(int i = 0 ; i < peopleNum; i++)
			{
				if(Vector3.Distance(transform.Find("start/start"+(i+1)+"/sign").position,Car.transform.position) < 5)
				{
					findStart = i + 1;
					CheckCar.init(findStart);
				}
			}
		}
	}
	
	public void init()
	{
		for(int i = 0 ; i < peopleNum; i++)
		{
			trans.Find("start/start"+(i+1)).gameObject.SetActive(true);
			trans.Find("end/end"+(i+1)).gameObject.SetActive(false);
		}
	}
	
	public void hideStart()
	{
		for(int i=0;i<peopleNum;i++)
		{
			trans.Find("start/start"+(i+1)).gameObject.SetActive(false);
		}
	}
	
	public void showStart()
	{
		for(int i=0;i<peopleNum;i++)
		{
			trans.Find("start/start"+(i+1)).gameObject.SetActive(true);
		}
	}
	
	public void hideEnd()
	{
		for(int i=0;i<peopleNum;i++)
		{
			trans.Find("end/end"+(i+1)).gameObject.SetActive(false);
		}
	}
	
	public void showEnd(int num)
	{
		trans.Find("end/end"+num).gameObject.SetActive(true);
	}
	
	public void PlayInCar()
	{
		peopleAnimation = trans.Find("start/start"+findStart.ToString()+"/people").GetComponent<Animation>();
		if(peopleAnimation.IsPlaying("stop"))
		{
			Debug.Log(" === "+peopleAnimation.IsPlaying("stop"));
			peopleAnimation.Stop();
			peopleAnimation["run"].speed = 0.1f;
			peopleAnimation.Play("run");
			Debug.Log(" ==speed==="+peopleAnimation["run"].speed);
		}
	}
	
	public void PlayOutCar()
	{
		
	}
}
