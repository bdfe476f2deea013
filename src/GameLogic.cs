/*
 * Raises a capped difficulty level whenever the player's remaining distance runs out, then resets
 * the player and sets a longer new target distance. Once the player is within 1000 units of the
 * target, a looping particle wall is shown there. FixedUpdate does nothing while End is null, and
 * the isPause setter disables the component and forwards the state to the player.
 */
using UnityEngine;

public class GameLogic : MonoBehaviour {
	private const float MIN_HARD_TIME = 1.7f;		//最小难度时间
	private const float MAX_HARD_TIME = 8;			//最大难度时间
	//当前难度系数
	
	public int hardLevel;
	public VehicleControl player;
	private Transform End;
	
	
	private int nextStreet = -1;//下个建筑索引值;
	[HideInInspector] public int curStreet;//当前所在建筑索引值;
	
	public ParticleSystem targetWall;
	public GameObject wrongWayLabel;
	
	private float hardDuration;//难度持续时间
	private float lastCheckTime;//上次检测的时间点
	private float hardTime = MAX_HARD_TIME;

	private bool _isPause;
	
	private float backLine;
	private bool _wrongWay;
	private float wrongWayTime;
	
	private readonly Transform[] pos = new Transform[4];//四个方向的障碍物坐标
	
	
	private void FixedUpdate()
	{	
		
		if (End == null) 
		{				
			return;
		}
		
		if (player.remainDis <= 0)
		{	
			// Increment then clamp: 10 becomes 11 and is set back to 10.
			hardLevel = ++hardLevel > 10 ? 10 : hardLevel;
			player.reset();
			setHardTime();
		}
		else if (player.remainDis < 1000)
		{
			if (!targetWall.gameObject.activeSelf)
			{
				targetWall.transform.position = new Vector3(0, 0, player.targetPos);
				targetWall.gameObject.SetActive(true);
				targetWall.loop = true;
				targetWall.Play();
			}
			else if (player.transform.position.z > targetWall.transform.position.z + 30)
			{
				targetWall.gameObject.SetActive(false);
			}
		}
		
	}
	
	public void restartGame()
	{	
		player.restart();
		player.transform.position=new Vector3(-136.5436f,2.326782f,-19.97222f);	
		player.gameObject.SetActive(true);	
		player.enabled=true;	
		
	}
	
	
	
	private void setHardTime()
	{
		// hardLevel 5 gives 1.7 + 6.3 * 0.5 = 4.85, a random duration between 2.425 and 4.85, and
		// remainDis 4000 past the current z.
		hardTime = MIN_HARD_TIME + (MAX_HARD_TIME - MIN_HARD_TIME) * (1 - hardLevel / 10f);
		hardDuration = Random.Range (hardTime * 0.5f, hardTime);//建筑间距时间取随机数
		player.remainDis = 3000 + hardLevel * 200;	
		player.targetPos=player.transform.position.z+player.remainDis;
	}
	
	public bool isPause
	{
		get { return _isPause; }
		
		set
		{
			if (_isPause == value)
				return;
			
			// A disabled component gets no FixedUpdate calls, so level and wall updates stop while
			// paused.
			enabled = !value;
			
			_isPause = value;
			
			player.isPause = value;
		}
	}
}
