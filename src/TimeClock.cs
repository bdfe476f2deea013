/*
 * Counts allTime milliseconds down from the scaled Time.time at Start, refreshing the Time label
 * every fifth frame. Below zero it shows zero. Under 60000 ms the text turns red, so 90000 with 31
 * s elapsed gives 59000 ms, in red.
 */
using UnityEngine;

using ValriTix.Utils;

public class TimeClock : MonoBehaviour {
	public float allTime;
	private float game_start_time;
	private UILabel time;
	private Transform station_position;
	
	
	void Awake () {
		time = transform.Find("Time").GetComponent<UILabel>();
	}
	
	// Use this for initialization
	void Start () {
		game_start_time = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.frameCount % 5 != 0)
			return;
		
		if((int)(allTime - (Time.time -game_start_time)*1000)>=0)
		{
			UpdateTime();
		} 
		else{
			time.text = TimeUtil.FormatMilliSecondsToString(0);
		}
	}
	
	public void UpdateTime ()
	{
		time.text = TimeUtil.FormatMilliSecondsToString((int)(allTime - (Time.time -game_start_time)*1000));
		if((int)(allTime - (Time.time -game_start_time)*1000)<60000)
		{
			time.color = Color.red;
		}
	}
}
