//游戏界面系统,包括开启暂停界面和主菜单界面游戏结束界面

using UnityEngine;
using System;
using Prime31.GoKitLite;
using ValriTix.Utils;

/// <summary>
/// Drives the game's screens as one state machine held in _state, polls steering, pedal and goal
/// state each frame, and keeps the shared static game flags and per-level goal tables.
/// </summary>
public class GameUI : MonoBehaviour {
	/// <summary>
	/// Indices into originPosition; only the pause, menu, brake, acc, play and more slots get
	/// filled, and the others are never read.
	/// </summary>
	const byte POS_PAUSE = 0;	//暂停按钮
	const byte POS_MENU = 1;	//菜单按钮
	const byte POS_RESTART = 2; //重启按钮
	const byte POS_RESUME = 3;	//继续游戏按钮
	const byte POS_BRAKE = 4;	//倒车按钮
	const byte POS_ACC = 5;		//油门按钮
	const byte POS_LEFT = 6;	//左键
	const byte POS_RIGHT = 7;	//右键
	const byte POS_PLAY = 8;
	const byte POS_MORE = 9;
    /// <summary>
    /// Screen states share one byte space with SUCCESS and STAGE, so every value must stay distinct
    /// for the switches in the state setter and Update.
    /// </summary>
    const byte ST_MAIN = 0;     //主界面（菜单界面）
    const byte ST_321 = 1;
    const byte ST_GAME = 2;     //游戏界面
    const byte ST_OVER = 3;     //游戏结束界面
    const byte ST_PAUSE = 4; 
    const byte SUCCESS=10;
    const byte STAGE=11;

	public VehicleCamera vc;
	public VehicleControl player;
    public People people;
    public MapMini mapmini;
    public UICamera uiCamera;

    /// <summary>
    /// Layout positions of the buttons, captured in Awake before any tween moves them; pause,
    /// resume and main-menu animations all tween to or from these.
    /// </summary>
    private Vector3[] originPosition = new Vector3[10];
    /// <summary>
    /// Starts at 0, which is ST_MAIN, so assigning state = ST_MAIN first does nothing; that is why
    /// Awake calls ShowMain directly.
    /// </summary>
    private byte _state;
    public float allTime;
    private bool _notShowAd = true;
    private float game_start_time;


    public byte state
    {
        //exit state
        get { return _state; }
        // Each change first runs the old state's exit step and then the new state's entry step, so
        // screens never overlap.
        set
        {
            // Re-entering the current state is ignored; for example, Escape while already paused
            // does not replay the pause ads or tweens.
            if (_state == value)
            {
                return;
            }

            switch (_state)
            {
                case ST_MAIN:
                    HideMain();
                    break;
                case ST_PAUSE:
                    HidePause();
                    break;
                case ST_321:
                    Hide321();
                    break;
                case ST_GAME:
                    StopGame();
                    break;
                case ST_OVER:
                    HideGameOver();
                    break;
                case SUCCESS:
                    HideSuccess();
                    break;
                case STAGE:
                    HideStage();
                    break;
            }
            // The new value is stored before the entry step runs, so entry code that assigns state
            // again, as Show321 does, nests a second transition on top of this one.
            _state = value;
            switch (_state)
            {
                case ST_MAIN:
                    ShowMain2();
                    mapmini.showMiniMap(false);
                    break;
                case ST_PAUSE:
                    // The countdown timer and the car are halted before the pause panel appears,
                    // so no time runs out behind the menu.
                    pause = true;
                    mapmini.showMiniMap(false);
                    timer.Pause();
                    Stop();
                    ShowPause();
                    break;
                case ST_321:
                    Show321();
                    break;
                case ST_GAME:
                    StartGame();
                    mapmini.showMiniMap(true);
                    break;
                case ST_OVER:
                    mapmini.showMiniMap(false);
                    Stop();
                    ShowGameOver();
                    break;
                case SUCCESS:
                    mapmini.showMiniMap(false);
                    Stop();
                    ShowSuccess();
                    break;
                case STAGE:
                    ShowStage();
                    mapmini.showMiniMap(false);
                    break;
            }
        }
    }

    private Transform success;
    private Transform Action;		//方向盘
    private Transform Ward;		//档位显示
    private Transform pauseBtn;	//暂停按钮
    private Transform menuBtn;		//菜单按钮
    private Transform restartBtn;	//重新开始按钮
    private Transform resumeBtn;	//继续游戏按钮
    private Transform brakeBtn;	//刹车按钮
    private Transform accBtn;
    private Transform playBtn;
    private Transform moreBtn;
    private Transform Life;
    private Transform TimeBtn;
    private Transform Set;

    private UILabel speed;
    private UILabel target = null;
    private UILabel label321 = null;
    private UISlider damage = null;
    private UISlider fuel = null;
    private Transform replay;
    public UILabel time;
    /// <summary>
    /// One-based level number; the goal tables are read at LevelPlay - 1, so it must stay between 1
    /// and MAXSTAGE.
    /// </summary>
    public static int LevelPlay = 1;//当前所玩关数
    public static bool FinishTarget = true;//是否完成目标
    public static bool GoGame = false;//开始游戏
    public static bool Start = false;

    public static int lifeNum = 3;
    public static bool rFlag = false;//倒车
    public static bool accFlag = false;
    public static bool leftFlag = false;//iPhone下左转弯按钮
    public static bool rightFlag = false;//右转弯按钮
    public static bool pause = false;//是否暂停
    public static bool BACK_FOR = false;//ui前后输入标识
    public static bool isOnWheel = false;//是否按下方向盘
    public static float DirAngle = 0;//方向盘的旋转角度
    /// <summary>
    /// Accumulated wheel rotation in degrees, kept within -360 to 360 by ActionWheel.
    /// </summary>
    public static float actionAngle = 0f;
    public static bool NO_LIFE = false;//没有生命
    public static float angleAround = 0;


    public static bool direction = false;//左右箭头标识
    public static Vector3 StartPosition = Vector3.zero;
    public static bool failed = false;

    public static bool NeedTime = true;
    public static bool NeedMoney = true;
    public static bool NeedPeople = true;

    public static int Money = 0;//人物金币数

    public static int PeopleNum = 0;
    public TimerObj timer;

    /// <summary>
    /// Each level has a nonzero goal in exactly one of TargetMoney and TargetPeople, matching the
    /// people-level list in CheckSuccess; TargetTime is 0 for levels 1 and 2, which init runs
    /// without a clock.
    /// </summary>
    public static int[] TargetMoney = { 0, 200, 0, 250, 0, 450, 0, 550, 700, 0, 0, 900, 1200, 0, 1400 };
    public static int[] TargetPeople = { 1, 0, 1, 0, 2, 0, 3, 0, 0, 3, 3, 0, 0, 5, 0 };
    public static int MAXSTAGE = 15;
    ///每关的限时时间
    public static int[] TargetTime = { 0, 0, 180, 210, 200, 270, 270, 295, 345, 260, 240, 320, 360, 300, 320 };
    public static bool OPENMUSIC = true;
    public Vector3 center = Vector3.zero;
    private Vector3 lastPosition = Vector3.zero;
    public Vector3 touchPosition = Vector3.zero;
    
    // Use this for initialization
    void Awake () {

        // The ad facade is initialised, and its banner closed, before any screen can ask it to
        // show an ad.
        TaltetixFacade.Instance.Init();
        TaltetixFacade.Instance.CloseBanner();

        // 获得各物体
        Transform GameUI = transform.Find ("GameUI");
        success = transform.Find("SuccessForm");
		success.gameObject.SetActive (false);
		transform.Find ("stage").gameObject.SetActive (false);
		Action = GameUI.Find ("Action");
		Action.localEulerAngles = Vector3.zero;
        isOnWheel = false;
        Ward = GameUI.Find("Ward");
		pauseBtn = GameUI.Find ("Pause");
		menuBtn = GameUI.Find("Menu");
		restartBtn = GameUI.Find("Restart");
		resumeBtn = GameUI.Find("Resume");
		brakeBtn = GameUI.Find ("Brake");
		accBtn = GameUI.Find("Acc");
        Life=GameUI.Find("Life");
        TimeBtn = GameUI.Find("Time");
        time = TimeBtn.Find("time").GetComponent<UILabel>();

        Transform MainDlg = transform.Find("MainDlg");
        playBtn = MainDlg.Find("Play");
        moreBtn = MainDlg.Find("More");

        // These are recorded while the buttons still sit at their editor positions; later tweens
        // overwrite localPosition.
        originPosition[POS_PAUSE] = pauseBtn.localPosition;
        originPosition[POS_BRAKE] = brakeBtn.localPosition;
        originPosition[POS_ACC] = accBtn.localPosition;
        originPosition[POS_MENU] = menuBtn.localPosition;
        originPosition[POS_PLAY] = playBtn.localPosition;
        originPosition[POS_MORE] = moreBtn.localPosition;

        CheckCar.HAVEPOPLE = false;
        // Progress must be loaded before ShowStage or ShowSuccess read PlayData.level.
        PlayData.Init();
        mapmini.showMiniMap(false);
        ShowMain();
    }
    /// <summary>
    /// Runs once per tick of the timer created in Update; it shows the value, then counts down, so
    /// at allTime 1 it displays 0:01, drops to 0 and ends a timed game in the same tick.
    /// </summary>
    public void UpdateTime()
    {
        time.text = TimeUtil.FormatSecondToString ((int)allTime,true);
        if (allTime > 0)
            allTime--;
        // Only a running, timed game can be lost this way; paused, success and untimed levels
        // ignore the zero.
        if (state == ST_GAME&&allTime==0&&NeedTime)
        {
            state = ST_OVER;
        }
    }
    /// <summary>
    /// Levels 1, 3, 5, 7, 10, 11 and 14 need an exact passenger count, and all others need at least
    /// the target money; for example, level 2 succeeds once Money reaches 200, and level 5 once
    /// PeopleNum equals 2.
    /// </summary>
    public void CheckSuccess(int level)
    {
        switch (level)
        {
            case 1:
            case 3:
            case 5:
            case 7:
            case 10:
            case 11:
            case 14:
                if (PeopleNum == TargetPeople[level - 1])
                {
                    // Raising CheckCar.Success only marks the goal; Update sees it on a later pass
                    // and performs the switch to the success screen.
                    CheckCar.Success = true;
                    FinishTarget = true;
                    Start = false;
                    mapmini.showMiniMap(false);
                }
                break;
            default:
                if (Money >= TargetMoney[level - 1])
                {
                    CheckCar.Success = true;
                    FinishTarget = true;
                    Start = false;
                    mapmini.showMiniMap(false);
                }
                break;
        }
    }
    public void ActionWheel()
    {
            // Only touches inside the square from 10 to 250 pixels in both axes steer, and the
            // last such touch in the list wins; with no touch there, touchPosition stays put and
            // the wheel does not turn.
            if (Input.touchCount > 0)
            {
                for (int i = 0; i < Input.touchCount; i++)
                {
                    if (Input.GetTouch(i).position.x >= 10)
                    {
                        if (Input.GetTouch(i).position.y <= 250)
                        {
                            if (Input.GetTouch(i).position.x <= 250)
                            {
                                if (Input.GetTouch(i).position.y >= 10)
                                {
                                    touchPosition = Input.GetTouch(i).position;
                                }
                           }
                        }
                    }
                 
                }
            }
        
        // Vector3.Angle gives an unsigned angle around the wheel centre, and angle_360 supplies
        // the sign, so counter-clockwise drags raise actionAngle.
        float angle = Vector3.Angle(lastPosition - center, touchPosition - center);
        actionAngle += angle_360(lastPosition - center, touchPosition - center) * angle;
        actionAngle = actionAngle>360?360:actionAngle<-360?-360:actionAngle;
        Action.localEulerAngles = new Vector3(0, 0, actionAngle);
        // Maps the clamped angle to a steer in -1 to 1, with the sign flipped; a wheel at 90
        // degrees gives steer -0.25.
        player.steer = -actionAngle / 360;
        lastPosition = touchPosition;

    }
    /// <summary>
    /// Life icons disappear from life1 upward: 2 lives hides life1, 1 hides life1 and life2, and 0
    /// hides all and ends the game; any other count leaves the icons unchanged.
    /// </summary>
    public void LifeShow()
    {
            switch (lifeNum) { 
                case 3:
                Life.Find("life1").gameObject.SetActive(true);
                Life.Find("life2").gameObject.SetActive(true);
                Life.Find("life3").gameObject.SetActive(true);
                break;
             case 1:
                Life.Find("life1").gameObject.SetActive(false);
                Life.Find("life2").gameObject.SetActive(false);
                Life.Find("life3").gameObject.SetActive(true);
                break;
              case 2:
                Life.Find("life1").gameObject.SetActive(false);
                Life.Find("life2").gameObject.SetActive(true);
                Life.Find("life3").gameObject.SetActive(true);
                break;
               case 0:
                Life.Find("life1").gameObject.SetActive(false);
                Life.Find("life2").gameObject.SetActive(false);
                Life.Find("life3").gameObject.SetActive(false);
                state = ST_OVER;
                // Setting NO_LIFE stops Update from calling this again, so the game-over
                // transition runs once.
                NO_LIFE = true;
                break;
        }
    }
    // Update is called once per frame
    void Update () {

        // While CHECK is set, the visible counter is refreshed and the current level's goal is
        // tested every frame.
        if (CheckCar.CHECK)
        {
            if (NeedMoney)
            {
                transform.Find("GameUI/money/moneyNum").GetComponent<UILabel>().text = Money.ToString();
                
            }
            else
            {
                transform.Find("GameUI/people/peopleNum").GetComponent<UILabel>().text = PeopleNum.ToString();
            }
            CheckSuccess(LevelPlay);
        }

        if (isOnWheel)
            ActionWheel();

        if (!NO_LIFE)
            LifeShow();
            

        if (failed)
        {
            state = ST_OVER;
        }

        // The one-second countdown timer is created lazily on the first frame and reused
        // afterwards; StartGame, HidePause and the pause state only resume or pause it.
        if (timer == null)
        {
            timer=IceTimer.Start(1, int.MaxValue, UpdateTime);
        }

        // The flags are cleared after switching so the success screen is entered only once.
        if (CheckCar.Success)
        {
            state = SUCCESS;
            CheckCar.Success = false;
            CheckCar.CHECK = false;
            FinishTarget = true;
            Action.localEulerAngles = Vector3.zero;
        }
        // Escape or the Android menu key pauses a countdown, game or pause screen, does nothing on
        // level select, and quits through the facade anywhere else.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
        {
            switch (_state)
            {
                case ST_321:
                case ST_GAME:
                case ST_PAUSE:
                    state = ST_PAUSE;
                    break;
                case STAGE:
                    break;
                default:
                    TaltetixFacade.Instance.OnQuit();
                    break;
            }
        }
        // 状态处理
        switch (_state)
        {
            case ST_GAME:

            // Brake held: from gear 0 it switches to gear 1 with zero accel, at a light accel it
            // pushes accel to -0.6, and once accel is already below -0.5 it resets to gear 1 with
            // zero accel.
            if (rFlag)//刹车
            {
                if (player.currentGear == 0)//前进判断停止
                {
                    player.accel = 0;
                    player.currentGear = 1;
                    player.brake = false;
                }
                else if (player.accel >= -0.5f)
                    player.accel = -0.6f;
                else
                {
                    player.currentGear = 1;
                    player.accel = 0;
                }
            }
            else if (accFlag)//加速
            {
                // In reverse mode the gear is forced to 0, accel set to 0.05 and the brake
                // released.
                if (BackWard.BACK_FOR)
                {
                    player.currentGear = 0;
                    if (player.currentGear == 0)//后退判断停止
                    {
                        player.accel = 0.05f;
                        player.currentGear = 0;
                        player.brake = false;
                    }
                    else if (player.accel >= -0.05f)
                        player.accel -= 0.1f;
                    else
                    {
                        player.currentGear = 0;
                        player.accel = -0.05f;
                    }
                }
                else {

                    // Forward throttle from near rest (accel below 0.05) jumps straight to full
                    // accel and speed 6; otherwise accel is left as it is.
                    if (player.accel < 0.05f)
                    {
                                player.accel = 1;
                                player.speed=6;
    
                    }
                }
            }
            else
            {
                // With no pedal held, the car decelerates at -0.1 while speed is at least 1, then
                // holds at zero accel.
                if (player.speed >= 1)
                    player.accel = -0.1f;
                else
                    player.accel = 0;
            }

            // Falling below y = 0 ends the game.
            if (player.transform.position.y < 0)
            {

                state = ST_OVER;
            }

		break;
		case ST_OVER:
			//不做什么，游戏结束
		break;

		}

	}

	public void OnPauseClick()//暂停
	{
		state = ST_PAUSE;
	}

	public void OnAccUp()//加速按钮放开
	{
		accFlag = false;
    }

	public void OnAccDown()//按下加速按钮
	{
		accFlag = true;
    }
	public void OnBrakeDown()//按下刹车/倒车按钮
	{
		rFlag = true;
    }
	public void OnBrakeUp()//按下刹车/倒车按钮放开
	{
		// Releasing the brake always returns to gear 1, so a reverse gear set while braking does
		// not persist.
		player.currentGear = 1;
        rFlag = false;
    }

	public void OnMenuClick()//按下主菜单按钮，回到主菜单
	{
        // Leaving through the setter runs the current state's exit step; from pause, HidePause
        // re-enables the HUD, and ShowMain2 then hides it again.
        Stop();
        people.init();
        CheckCar.HAVEPOPLE = false;
        state = ST_MAIN;
    }

	public void OnRestartClick()//重新开始游戏
	{
        people.init();
        CheckCar.HAVEPOPLE = false;
        RestartGame();
    }

	/// <summary>
	/// _state is set directly so the setter's StartGame and init do not run, which keeps the car,
	/// time and score of the paused run.
	/// </summary>
	public void OnResumeClick()//继续游戏
	{

		HidePause ();
		_state = ST_GAME;
        mapmini.showMiniMap(true);
    }
    public void OnReplay()
    {
        people.init();
        CheckCar.HAVEPOPLE = false;
        state = ST_MAIN;
    }
    /// <summary>
    /// Entry step for ST_GAME: resets the run through init, loads the level's time limit, shows
    /// only the counter that matches the level's goal type, and unpauses the car last.
    /// </summary>
    void StartGame() {

        TaltetixFacade.Instance.CloseBanner();
		init ();
        allTime = TargetTime[LevelPlay - 1];
        Debug.Log("=====alltine=====" + allTime);
        transform.Find("GameUI").gameObject.SetActive(true);
        if(NeedTime==false)
        transform.Find("GameUI/Time").gameObject.SetActive(false);
        else
        {
            transform.Find("GameUI/Time").gameObject.SetActive(true);
            // The clock resumes only for timed levels, so untimed levels 1 and 2 keep a paused or
            // never-started timer.
            timer.Resume();
        }
            
        switch (LevelPlay)
        {
            case 1:
            case 3:
            case 5:
            case 7:
            case 10:
            case 11:
            case 14:
                transform.Find("GameUI/money").gameObject.SetActive(false);
                transform.Find("GameUI/people").gameObject.SetActive(true);
                transform.Find("GameUI/people/peopleNum").GetComponent<UILabel>().text = PeopleNum.ToString();
                 // The counter shows as count/target, for example "0/2" when entering level 5.
                 transform.Find("GameUI/people/target").GetComponent<UILabel>().text = "/"+TargetPeople[LevelPlay - 1].ToString();
                break;
            default:
                transform.Find("GameUI/money").gameObject.SetActive(true);
                transform.Find("GameUI/people").gameObject.SetActive(false);
                 transform.Find("GameUI/money/moneyNum").GetComponent<UILabel>().text = Money.ToString();
                transform.Find("GameUI/money/target").GetComponent<UILabel>().text = "/"+TargetMoney[LevelPlay - 1].ToString();
 
                break;
        }

        GoGame = true;
        FinishTarget = false;
        player.isPause = false;
	}
	void StopGame() {
		
		player.isPause = true;
	}
    /// <summary>
    /// Clears input flags, wheel angle and car motion, then chooses the level's rules from
    /// LevelPlay: untimed for levels 1–2, and people or money goals matching CheckSuccess.
    /// </summary>
    void init()
    {
        
        Action.localEulerAngles = Vector3.zero;
        player.speed = 0;
        player.accel = 0;
        player.steer = 0;
        leftFlag = false;
        rightFlag = false;
        accFlag = false;
        rFlag = false;
        isOnWheel = false;
        player.restart();
        player.isPause = true;
        NO_LIFE = false;
        allTime = TargetTime[LevelPlay - 1];
        Debug.Log("==========================" + LevelPlay);
        switch (LevelPlay)
        {
            case 1:
            case 2:
                NeedTime = false;
                break;
            default:
                NeedTime = true;
                break;
        }
        switch (LevelPlay)
        {

            case 1:
            case 3:
            case 5:
            case 7:
            case 10:
            case 11:
            case 14:
                NeedPeople = true;
                NeedMoney = false;
                break;
            default:
                NeedPeople = false;
                NeedMoney = true;
                break;
        }
        // Score, passengers and lives start fresh here, so every path into a level through
        // StartGame begins with 3 lives and zero progress.
        Money = 0;
        PeopleNum = 0;
        lifeNum = 3;
        BackWard.BACK_FOR = false;

        Start = true;
        player.gameObject.SetActive(true);
        player.enabled = true;
    }
	/// <summary>
	/// Resets the run, zeroes the clock label and slides the paused buttons back before moving to
	/// the game state.
	/// </summary>
	public void RestartGame() {
        init();
		BackWard.BACK_FOR = false;
        time.text = TimeUtil.FormatMilliSecondsToString(0, 2, false);
        HidePause();
        restart ();
        // From the pause or game-over screen this runs StartGame, and so init, a second time; if
        // the state is already ST_GAME the setter returns early and the init above is the only
        // reset.
        state = ST_GAME;
        mapmini.showMiniMap(true);

    }
	public void restart()
	{
        
        player.restart();
        player.gameObject.SetActive(true);
        player.enabled = true;
        
	}
    /// <summary>
    /// Resets the controls and replays the main-menu intro without touching state, so the state
    /// machine's exit and entry steps are skipped.
    /// </summary>
    public void OnReply() {

        Action.localEulerAngles = Vector3.zero;
        leftFlag = false;
        rightFlag = false;
        accFlag = false;
        rFlag = false;
        player.accel = 0;
        player.speed = 0;
        ShowMain2();
        player.restart();
    }

	/// <summary>
	/// Zeroes car motion and the wheel angle; the wheel's visible rotation is reset separately, by
	/// ShowMain2, init, or the return tween in OnWheelOut.
	/// </summary>
	public void Stop()
	{
		player.speed = 0;
		player.accel = 0;
        player.steer = 0;
        isOnWheel = false;
        actionAngle = 0;
	}

	public void OnTouch(GameObject obj)
	{
		switch (obj.name)
		{
		case "Action":
				isOnWheel = true;
                // Seeds the drag start from the mouse position so the first ActionWheel pass
                // measures rotation from where the press began.
                lastPosition = Input.mousePosition;
			break;
		}
	}
    public void OnWheelOut(GameObject obj)
    {
        switch (obj.name)
        {
            case "Action":
                isOnWheel = false;
                player.steer = 0;
                // The wheel rotates back by the opposite of its current angle over 0.5 seconds.
                // The angle and steer are reset when that tween completes, or by Stop.
                angleAround = -actionAngle;
                GoKitLite.instance.rotationTo(Action, 0.5f, new Vector3(0, 0, angleAround), 0.1f, GoKitLiteEasing.Linear.EaseNone, true).setCompletionHandler((transform) =>
                {
                    actionAngle = 0;
                    angleAround = 0;
                    player.steer = 0;
                });
                
                    break;
        }
    }

    /// <summary>
    /// Returns only the sign of the rotation from the z of the cross product: 1 for
    /// counter-clockwise on screen and -1 otherwise.
    /// </summary>
    private int angle_360(Vector3 from_, Vector3 to_)
    {
        Vector3 v3 = Vector3.Cross(from_, to_);
        if (v3.z > 0)
            return 1;
        else
            return -1;
    }

    public void OnBackToMain() {


        HideStage();
        HideSuccess();
        people.init();
        CheckCar.HAVEPOPLE = false;
        state = ST_MAIN;
    }
    /// <summary>
    /// Only buttons whose label ShowStage coloured green, the unlocked ones, start a level.
    /// </summary>
    public void stageLevel(GameObject obj) {
        if (transform.Find("stage/button1/"+obj.name+"/Label").GetComponent<UILabel>().color == Color.green)
        {
            // Button names are "button" plus a two-digit index, so "button03" parses to 3 and
            // plays level 4.
            _stageLevel(int.Parse(obj.name.Substring(6)));
        }
    }

    void _stageLevel(int level)
    {
        LevelPlay = level+1;

        if (LevelPlay > 0)
        {
            player.restart();
            player.isPause = true;
            NO_LIFE = false;
            lifeNum = 3;
            Start = true;
            // ST_321 passes straight through to ST_GAME.
            state = ST_321;
            mapmini.showMiniMap(true);
        }
    }

    /// <summary>
    /// After the last level it returns to the main menu; otherwise it starts the next level.
    /// </summary>
    public void Next() {
        success.gameObject.SetActive(false);
        if (LevelPlay >= MAXSTAGE)
        {
            OnBackToMain();
            return;
        }
          // The postfix passes the old number and _stageLevel adds one, so from level 3 both the
          // increment and the assignment leave LevelPlay at 4.
          _stageLevel(LevelPlay++);
    }
    public void OnPlayClick()
    {
        state = STAGE;
    }
    public void Gift()
    {
        TaltetixFacade.Instance.GotoGooglePlay();
    }
    public void MoreGame()
    {
        TaltetixFacade.Instance.ShowMoreGame(true);
    }
    /// <summary>
    /// Toggles the global music flag and swaps the on and off icons; the car's Music call runs
    /// after the flag is updated in both branches.
    /// </summary>
    public void Music()
    {
        Transform musicBtn = transform.Find("MainDlg").Find("Music");
        if (OPENMUSIC)
        {
            OPENMUSIC = false;
            musicBtn.Find("Music").gameObject.SetActive(false);
            musicBtn.Find("closeMusic").gameObject.SetActive(true);
            player.Music();
        }
        else
        { 
            OPENMUSIC = true;
        musicBtn.Find("Music").gameObject.SetActive(true);
        musicBtn.Find("closeMusic").gameObject.SetActive(false);
            player.Music();
        }
    }
	/// <summary>
	/// Entry step for ST_OVER: halts the car and input and stops running tweens before popping the
	/// fail panel in.
	/// </summary>
	void ShowGameOver() {

        Stop();
        GoKitLite.instance.stopAllTweens(false);
        TaltetixFacade.Instance.ShowAd(AD_MODE.FULLSCREEN,AD_POS.GMAE_OVER);
        leftFlag = false;
        rightFlag = false;
        accFlag = false;
        rFlag = false;
        player.stop();
        Transform ff=transform.Find("fail");
        // The panel starts at a fifth of its size and grows to full size in 0.3 seconds with an
        // overshooting ease.
        ff.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        GoKitLite.instance.scaleTo(ff, 0.3f, Vector3.one, 0, GoKitLiteEasing.Back.EaseOut);
        ff.gameObject.SetActive(true);
        player.isPause = true;
		ff.Find("replay").gameObject.SetActive (true);
        transform.Find("GameUI").gameObject.SetActive(false);
    }
	void HideGameOver() {

		player.isPause = true;
		transform.Find ("fail").gameObject.SetActive (false);
	}

	/// <summary>
	/// Entry step for ST_PAUSE: freezes the car, shows a fullscreen ad, slides the menu button to x
	/// 0 and hides the driving HUD.
	/// </summary>
	void ShowPause() {

		player.isPause = true;
        TaltetixFacade.Instance.ShowAd(AD_MODE.FULLSCREEN, AD_POS.PAUSE_MENU);
        
		GoKitLite.instance.localPositionTo(menuBtn, 0.7f, new Vector3(0, originPosition[POS_MENU].y, originPosition[POS_MENU].z), 0, GoKitLiteEasing.Back.EaseOut);
		// Adding twice the button's own y triples its distance from the vertical centre; a y of
		// 300 goes to 900, moving the button off screen.
		GoKitLite.instance.localPositionTo(pauseBtn, 0.7f, originPosition[POS_PAUSE] + new Vector3(0, originPosition[POS_PAUSE].y * 2, 0));
		GoKitLite.instance.localPositionTo(brakeBtn, 0.7f, originPosition[POS_BRAKE] + new Vector3(0, originPosition[POS_BRAKE].y * 2, 0));
		GoKitLite.instance.localPositionTo(accBtn, 0.7f, originPosition[POS_ACC] + new Vector3(0, originPosition[POS_ACC].y * 2, 0));
        Action.gameObject.SetActive(false);
        Ward.gameObject.SetActive(false);
        Life.gameObject.SetActive(false);
        if (NeedTime)
        {
            TimeBtn.gameObject.SetActive(false);
        }
        if(NeedPeople)
        {
            transform.Find("GameUI/people").gameObject.SetActive(false);
        }
        if (NeedMoney)
        {
            transform.Find("GameUI/money").gameObject.SetActive(false);
        }

    }

	/// <summary>
	/// Stops running tweens before sliding the four buttons back to their recorded positions over
	/// 0.5 seconds, then restores the HUD and unpauses the car and clock.
	/// </summary>
	void HidePause() {
        GoKitLite.instance.stopAllTweens(true);
        player.isPause = false;
		GoKitLite.instance.localPositionTo(menuBtn, 0.5f, originPosition[POS_MENU], 0, GoKitLiteEasing.Back.EaseOut);
		GoKitLite.instance.localPositionTo(pauseBtn, 0.5f, originPosition[POS_PAUSE]);
		GoKitLite.instance.localPositionTo(brakeBtn, 0.5f, originPosition[POS_BRAKE]);
		GoKitLite.instance.localPositionTo(accBtn, 0.5f, originPosition[POS_ACC]);
        transform.Find("GameUI").gameObject.SetActive(true);
        Action.gameObject.SetActive(true);
        Ward.gameObject.SetActive(true);
        Life.gameObject.SetActive(true);
        pause = false;
        if (NeedTime)
        {
            TimeBtn.gameObject.SetActive(true);
            timer.Resume();
        }
        if (NeedPeople)
        {
            transform.Find("GameUI/people").gameObject.SetActive(true);
        }
        if (NeedMoney)
        {
            transform.Find("GameUI/money").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Entry step for ST_321: hides level select, resets the car and passes straight on to the game
    /// state.
    /// </summary>
    void Show321() {
        transform.Find("stage").gameObject.SetActive(false);
        player.isPause = true;
        restart();
        state = ST_GAME;
	}

	void Hide321()
    {
		
	}

	/// <summary>
	/// Used only from Awake: shows the main dialog at once, without the slide-in animation or
	/// pausing the car.
	/// </summary>
	void ShowMain() {
        TaltetixFacade.Instance.ShowAd(AD_MODE.BANNER, AD_POS.MAIN_MENU);

        Transform MainDlg = transform.Find ("MainDlg");
		MainDlg.gameObject.SetActive (true);
		transform.Find ("GameUI").gameObject.SetActive (false);
	}
    /// <summary>
    /// Places the play button at x -900 and the more button 300 below their recorded spots, then
    /// slides each back in; the more button starts 0.2 seconds later.
    /// </summary>
    void ShowMain2()
    {
        TaltetixFacade.Instance.ShowAd(AD_MODE.BANNER, AD_POS.MAIN_MENU);

        player.isPause = true;
        Transform MainDlg = transform.Find ("MainDlg");
        Vector3 vTemp = originPosition[POS_PLAY];
        vTemp.x = -900;
        playBtn.localPosition = vTemp;
        GoKitLite.instance.localPositionTo(playBtn, 0.5f, originPosition[POS_PLAY], 0, GoKitLiteEasing.Back.EaseOut);

        vTemp = originPosition[POS_MORE];
        vTemp.y -= 300f;
        moreBtn.localPosition = vTemp;
        GoKitLite.instance.localPositionTo(moreBtn, 0.5f, originPosition[POS_MORE], 0.2f, GoKitLiteEasing.Back.EaseOut);

        MainDlg.gameObject.SetActive (true);
        transform.Find ("GameUI").gameObject.SetActive (false);
        Action.localEulerAngles = Vector3.zero;
    }
    void HideMain()
    {
        // Stops running tweens first so the intro slides cannot fight the exit slides.
        GoKitLite.instance.stopAllTweens(false);
        Vector3 vTemp = originPosition[POS_PLAY];
        vTemp.x = 900;
        GoKitLite.instance.localPositionTo(playBtn, 0.5f, vTemp, 0, GoKitLiteEasing.Back.EaseIn);

        vTemp = originPosition[POS_MORE];
        vTemp.y -= 300f;
        GoKitLite.instance.localPositionTo(moreBtn, 0.5f, vTemp, 0, GoKitLiteEasing.Back.EaseIn);
        transform.Find("MainDlg").gameObject.SetActive(false);

    }
    /// <summary>
    /// Entry step for SUCCESS: shows a fullscreen ad and the final count against the target, then
    /// saves progress.
    /// </summary>
    public void ShowSuccess()
    {
        TaltetixFacade.Instance.ShowAd(AD_MODE.FULLSCREEN,AD_POS.GMAE_OVER);

        transform.Find("GameUI").gameObject.SetActive(false);
        Stop();
        success.gameObject.SetActive(true);

        if (NeedMoney)
        {
            success.Find("money").gameObject.SetActive(true);
             success.Find("people").gameObject.SetActive(false);
             success.Find("money/moneyNum").GetComponent<UILabel>().text = Money.ToString();
            success.Find("money/target").GetComponent<UILabel>().text = "/"+TargetMoney[LevelPlay - 1].ToString();
        }
        else
        {
            success.Find("money").gameObject.SetActive(false);
            success.Find("people").gameObject.SetActive(true);
            success.Find("people/peopleNum").GetComponent<UILabel>().text = PeopleNum.ToString();
             success.Find("people/target").GetComponent<UILabel>().text = "/"+TargetPeople[LevelPlay - 1].ToString();

        }
        // Zeroing the clock here does not end the game, because UpdateTime ends a game only in
        // ST_GAME.
        allTime = 0;

        // Progress is capped at MAXSTAGE, and a new level unlocks only when the highest unlocked
        // level is cleared: with PlayData.level at 4, clearing level 4 unlocks 5, while clearing
        // level 2 changes nothing.
        if (PlayData.level >= MAXSTAGE)
        {
            PlayData.level = MAXSTAGE;
            PlayData.UpdateLevel(PlayData.level);
        }else if (LevelPlay == PlayData.level)
        {
            PlayData.level++;
            PlayData.UpdateLevel(PlayData.level);
        }

    }
    public void HideSuccess()
    {
        transform.Find ("SuccessForm").gameObject.SetActive (false);
    }

    /// <summary>
    /// Colours the label of each level button green when its zero-based index is below
    /// PlayData.level and black otherwise; with PlayData.level 3, button00 to button02 (levels 1–3)
    /// are green.
    /// </summary>
    public void ShowStage() {

        transform.Find("stage").gameObject.SetActive(true);
        for (int i = 0; i < MAXSTAGE; i++)
        {
            if (i >= PlayData.level)
            {
                // Indices below 10 get a leading zero so the child names read button00 to
                // button14.
                if (i < 10)
                {
                    transform.Find("stage/button1/button0" + i.ToString() + "/Label").GetComponent<UILabel>().color = Color.black;
                }
                else
                {
                    transform.Find("stage/button1/button" + i.ToString() + "/Label").GetComponent<UILabel>().color = Color.black;
                }
            }
            else
            {
                 if (i < 10)
                {
                    transform.Find("stage/button1/button0" + i.ToString() + "/Label").GetComponent<UILabel>().color = Color.green;
                }
                else
                {
                    transform.Find("stage/button1/button" + i.ToString() + "/Label").GetComponent<UILabel>().color = Color.green;
                }
            }
            
        }
    
    }
    public void HideStage()
    {
        transform.Find ("stage").gameObject.SetActive (false);
    }
}
