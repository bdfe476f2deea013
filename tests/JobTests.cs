// One test a job of DESIGN.md's list, through the game's scripts as the example's scene joins them.
using UnityEngine;
using Xunit;

/// <summary>
/// Tests run one at a time because the scripts keep static state. Play.Load resets those statics,
/// rewrites the saved level and steps one frame before returning, so each test starts after Awake
/// and Start have run.
/// </summary>
public class JobTests
{
	[Fact]
	public void StartsAtTheMainMenu()
	{
		Scene s = null;
		// Printed redirects both the console and the error stream while the scene loads, so the
		// banner request appears in the captured text.
		string printed = Play.Printed(() => s = Play.Load(2));
		Assert.True(s.Shown("MainDlg"));
		Assert.False(s.Shown("GameUI"));
		Assert.False(s.minimap.gameObject.activeSelf);
		Assert.Contains("ShowAd BANNER MAIN_MENU", printed);
		// The 2 given to Load is written to PlayerPrefs before the scene is built, so this checks
		// that startup reads the saved level.
		Assert.Equal(2, PlayData.level);
	}

	[Fact]
	public void LevelSelectColoursTheSavedLevels()
	{
		Scene s = Play.Load(2);
		s.ui.OnPlayClick();
		Assert.True(s.Shown("stage"));
		Assert.False(s.Shown("MainDlg"));
		// Load(2) unlocks two levels, so buttons 00 and 01 should have green labels and the other
		// thirteen black. ToString("00") pads the index, so i = 7 gives button07.
		for (int i = 0; i < 15; i++)
			Assert.Equal(i < 2 ? Color.green : Color.black, s.UI("stage/button1/button" + i.ToString("00") + "/Label").GetComponent<UILabel>().color);
	}

	[Fact]
	public void OnlyAnUnlockedLevelStarts()
	{
		Scene s = Play.Load();
		// Load() defaults to one saved level, so level 2 (button01) is locked and tapping it must
		// leave the stage screen up.
		s.StartLevel(2);
		Assert.True(s.Shown("stage"));
		Assert.False(s.Shown("GameUI"));

		s.ui.stageLevel(s.UI("stage/button1/button00").gameObject);
		// One frame is needed so the scripts' Update runs before the game panel is checked.
		Engine.Step();
		Assert.Equal(1, GameUI.LevelPlay);
		Assert.True(s.Shown("GameUI/people"));
		Assert.Equal("0", s.Text("GameUI/people/peopleNum"));
		Assert.Equal("/1", s.Text("GameUI/people/target"));
		Assert.False(s.Shown("GameUI/Time"));
		Assert.False(s.car.isPause);
	}

	[Fact]
	public void PedalsDriveBrakeAndCoast()
	{
		Scene s = Play.Load();
		s.StartLevel(1);
		s.ui.OnAccDown();
		// One second is 50 frames of 0.02 s.
		Engine.Run(1);
		float speed = s.car.speed;
		Assert.True(speed > 6 && s.car.transform.position.z > 6);

		s.ui.OnAccUp();
		Engine.Run(1);
		float coasted = speed - s.car.speed;
		Assert.True(coasted > 0.5f);
		s.ui.OnBrakeDown();
		speed = s.car.speed;
		Engine.Run(1);
		// Braking must lose more than twice the speed that one second of coasting lost.
		Assert.True(speed - s.car.speed > 2 * coasted);
		s.ui.OnBrakeUp();

		// Reverse gear: Back icon, and Acc backs the car up.
		s.car.restart();
		s.UI("GameUI").GetComponent<BackWard>().OnClick(s.UI("GameUI/Ward").gameObject);
		// The Back icon is checked only after a frame has run.
		Engine.Step();
		Assert.True(s.Shown("GameUI/Ward/Back"));
		Assert.False(s.Shown("GameUI/Ward/For"));
		s.ui.OnAccDown();
		Engine.Run(1);
		Assert.Equal(0, s.car.currentGear);
		// The gear reads 0, and z falling below -0.1 shows the car moved backwards.
		Assert.True(s.car.transform.position.z < -0.1f);
	}

	[Fact]
	public void TheWheelSteersAndSpringsBack()
	{
		Scene s = Play.Load();
		s.StartLevel(1);
		Engine.Touch(130, 250);
		s.ui.OnTouch(s.UI("GameUI/Action").gameObject);
		Engine.Step();
		// The finger moves from (130, 250) to (250, 130) after the grab. Speed 30 lets the heading
		// change within 0.2 s, which is 10 frames.
		Engine.Touch(250, 130);
		s.car.speed = 30;
		Engine.Run(0.2f);
		// The xunit precision argument rounds both values to 3 decimals.
		Assert.Equal(0.25f, s.car.steer, 3);
		Assert.Equal(270, s.UI("GameUI/Action").localEulerAngles.z, 1);
		float heading = s.car.transform.eulerAngles.y;
		Assert.True(heading > 1 && heading < 90);

		s.ui.OnWheelOut(s.UI("GameUI/Action").gameObject);
		Engine.Untouch();
		// With no touch and the wheel released, 50 frames must bring the steer and the wheel angle
		// back to 0.
		Engine.Run(1);
		Assert.Equal(0, s.car.steer);
		Assert.Equal(0, GameUI.actionAngle);
		Assert.Equal(0, s.UI("GameUI/Action").localEulerAngles.z, 1);
	}

	[Fact]
	public void TheWheelStartsStraightAfterATimeOut()
	{
		// Four levels are saved, so both level 3 and level 4 can be started.
		Scene s = Play.Load(4);
		GameObject wheel = s.UI("GameUI/Action").gameObject;
		s.StartLevel(3);
		Engine.Touch(130, 250);
		s.ui.OnTouch(wheel);
		Engine.Step();
		Engine.Touch(250, 130);
		s.ui.allTime = 1;
		// Setting allTime to 1 forces the timeout, which must happen within 100 frames.
		Assert.True(Play.RunUntil(() => s.Shown("fail"), 2));

		s.ui.OnReplay();
		s.StartLevel(4);
		s.ui.OnTouch(wheel);
		Engine.Step();
		// The touch still sits at (250, 130), since nothing called Untouch. A fresh grab must
		// therefore not carry over the earlier turn.
		Assert.Equal(0, s.car.steer);
	}

	[Fact]
	public void TheCameraFollowsSwingsWidensAndPullsIn()
	{
		Scene s = Play.Load();
		Transform cam = s.camera.transform;
		Engine.Run(2);
		// Precision 0 rounds both values to whole numbers, so z must round to -19, that is, lie
		// between -19.5 and -18.5.
		Assert.Equal(-18.8f, cam.position.z, 0);
		Assert.Equal(60, s.camera.camera.fieldOfView);

		GameObject wall = new GameObject("wall");
		wall.layer = Scene.WALL_LAYER;
		wall.transform.position = new Vector3(0, 5, -8);
		// The wall is a 20 × 20 × 1 box centred at z = -8, behind the car.
		wall.AddComponent<BoxCollider>().size = new Vector3(20, 20, 1);
		s.car.speed = 50;
		Engine.Step();
		Assert.Equal(65, s.camera.camera.fieldOfView);
		// In a single frame at speed 50, the field of view widens to 65 and the camera moves in
		// front of the wall.
		Assert.True(cam.position.z > -8);

		BackWard.BACK_FOR = true;
		Object.Destroy(wall);
		s.car.speed = 0;
		Engine.Run(3);
		// With BACK_FOR set and the wall gone, 150 frames must swing the camera past z = 15.
		Assert.True(cam.position.z > 15);
	}

	[Fact]
	public void ThePassengerIsPickedUpAndDeliveredForTheFare()
	{
		Scene s = Play.Load(2);
		s.PickUp(2);
		Assert.Equal(1, People.findStart);
		// After pickup on level 2, pair 1 shows only its end sign.
		Assert.Equal("end", s.Signs(1));

		// Up to 500 frames are allowed for the drop-off.
		Assert.True(Play.RunUntil(() => !CheckCar.HAVEPOPLE, 10));
		Assert.Equal(100, GameUI.Money);
		// The money label is checked one frame after the fare is counted.
		Engine.Step();
		Assert.Equal("100", s.Text("GameUI/money/moneyNum"));
		Assert.Equal("start", s.Signs(1));
	}

	[Fact]
	public void MenuLeavesNoPassengerInTheCar()
	{
		Scene s = Play.Load();
		s.PickUp(1);
		Engine.Run(1);
		s.ui.OnPauseClick();
		s.ui.OnMenuClick();
		s.StartLevel(1);
		Assert.False(CheckCar.HAVEPOPLE);
		// Leaving through the menu mid-ride must clear the passenger and bring pair 1's start sign
		// back.
		Assert.Equal("start", s.Signs(1));
	}

	[Fact]
	public void ClearingALevelShowsSuccessAndSavesTheNext()
	{
		Scene s = Play.Load();
		s.Clear(1);
		Assert.False(s.Shown("GameUI"));
		Assert.Equal("1", s.Text("SuccessForm/people/peopleNum"));
		Assert.Equal("/1", s.Text("SuccessForm/people/target"));
		// Load() saved level 1, so clearing it must save 2.
		Assert.Equal(2, PlayerPrefs.GetInt(PlayData.LEVEL, 0));
	}

	[Fact]
	public void NextPlaysOnAndBackStaysAtTheMenu()
	{
		Scene s = Play.Load();
		s.Clear(1);
		s.ui.Next();
		Engine.Step();
		Assert.Equal(2, GameUI.LevelPlay);
		// Level 2 has a money goal of 200.
		Assert.Equal("/200", s.Text("GameUI/money/target"));

		s.Clear(2);
		Assert.Equal("200", s.Text("SuccessForm/money/moneyNum"));
		s.ui.OnBackToMain();
		Engine.Run(1);
		Assert.True(s.Shown("MainDlg"));
		Assert.False(s.Shown("SuccessForm"));

		// After the last level, Next returns to the menu.
		s.Clear(1);
		// Forcing the last level makes Next go to the menu instead of a level beyond the last.
		GameUI.LevelPlay = GameUI.MAXSTAGE;
		s.ui.Next();
		Engine.Run(1);
		Assert.True(s.Shown("MainDlg"));
		Assert.False(s.Shown("SuccessForm"));
	}

	[Fact]
	public void TimedLevelsEndWhenTheClockRunsOut()
	{
		Scene s = Play.Load(3);
		s.StartLevel(3);
		Assert.True(s.Shown("GameUI/Time"));
		Engine.Run(1);
		// After 50 frames the label reads 03:00.
		Assert.Equal("03:00", s.Text("GameUI/Time/time"));
		Engine.Run(1);
		Assert.Equal("02:59", s.Text("GameUI/Time/time"));
		// After 100 frames the label reads 02:59, while allTime already holds 178.
		Assert.Equal(178, s.ui.allTime);

		s.ui.allTime = 2;
		Engine.Run(1);
		Assert.False(s.Shown("fail"));
		Engine.Run(1);
		// With 2 s left, the level has not failed after 50 frames but has failed after 100.
		Assert.True(s.Shown("fail"));
	}

	[Fact]
	public void HitsCostLivesAndFallingEndsTheGame()
	{
		Scene s = Play.Load();
		// Running 3 s at the menu first mirrors what PickUp does before starting a level.
		Engine.Run(3);
		s.StartLevel(1);
		BackWard.BACK_FOR = true;
		s.ui.OnAccDown();
		// With BACK_FOR set and the throttle held, a hit must cost a life within 1000 frames.
		Assert.True(Play.RunUntil(() => GameUI.lifeNum < 3, 20));
		Engine.Step();
		Assert.True(s.Shown("GameUI/Ward/Back"));
		// The first life icon hides while the second stays shown.
		Assert.False(s.Shown("GameUI/Life/life1"));
		Assert.True(s.Shown("GameUI/Life/life2"));
		Assert.True(Play.RunUntil(() => s.Shown("fail"), 20));
		Assert.Equal(0, GameUI.lifeNum);
		Assert.False(s.UI("GameUI/Life/life3").gameObject.activeSelf);

		s.ui.OnRestartClick();
		Engine.Step();
		Assert.False(s.Shown("fail"));
		s.car.transform.position = new Vector3(0, -1, 0);
		Engine.Step();
		// Placing the car below y = 0 ends the game within a single frame.
		Assert.True(s.Shown("fail"));
	}

	[Fact]
	public void GameOverPopsUpAndReplayReturnsToTheMenu()
	{
		Scene s = Play.Load();
		s.StartLevel(1);
		s.car.transform.position = new Vector3(0, -1, 0);
		Engine.Run(0.1f);
		Assert.True(s.Shown("fail/replay"));
		// Five frames in, the fail panel is still scaling up.
		Assert.InRange(s.UI("fail").localScale.x, 0.2f, 0.99f);
		Engine.Run(0.5f);
		// After 25 more frames the panel has reached full scale.
		Assert.Equal(1, s.UI("fail").localScale.x, 3);

		s.ui.OnReplay();
		Engine.Step();
		Assert.False(s.Shown("fail"));
		Assert.True(s.Shown("MainDlg"));

		GameUI.accFlag = true;
		s.car.speed = 5;
		// OnReply, not OnReplay, clears the throttle and the speed at once, without a frame.
		s.ui.OnReply();
		Assert.False(GameUI.accFlag);
		Assert.Equal(0, s.car.speed);
		Assert.True(s.Shown("MainDlg"));
	}

	[Fact]
	public void PauseStopsTheClockAndResumeMenuRestartFollow()
	{
		Scene s = Play.Load(3);
		s.StartLevel(3);
		Engine.Run(1.5f);
		Engine.PressKey(KeyCode.Escape);
		// PressKey lasts only for the next Step, since the key set is cleared at the end of each
		// frame.
		Engine.Step();
		Assert.True(GameUI.pause);
		Assert.False(s.Shown("GameUI/Action"));
		Assert.False(s.Shown("GameUI/Time"));
		Engine.Run(3);
		// Three paused seconds leave the clock at 179.
		Assert.Equal(179, s.ui.allTime);
		Assert.Equal(0, s.UI("GameUI/Menu").localPosition.x, 1);

		s.ui.OnResumeClick();
		Engine.Run(1);
		// One resumed second takes the clock down to 178.
		Assert.Equal(178, s.ui.allTime);
		Assert.True(s.Shown("GameUI/Action"));

		GameUI.lifeNum = 1;
		s.ui.OnPauseClick();
		s.ui.OnRestartClick();
		Engine.Step();
		Assert.Equal(3, GameUI.lifeNum);
		// Restart brings back three lives and a full 180 s.
		Assert.Equal(180, s.ui.allTime);
		Assert.True(s.Shown("GameUI/Life/life1"));

		s.ui.OnPauseClick();
		s.ui.OnMenuClick();
		Engine.Step();
		Assert.True(s.Shown("MainDlg"));
		Assert.False(s.Shown("GameUI"));
	}

	[Fact]
	public void EscapeQuitsFromTheMenuOnly()
	{
		Scene s = Play.Load();
		s.ui.OnPlayClick();
		Engine.PressKey(KeyCode.Escape);
		// Escape pressed on the stage screen must not quit.
		Engine.Step();
		Assert.False(Engine.HasQuit);
		Assert.True(s.Shown("stage"));

		s.ui.OnBackToMain();
		Engine.PressKey(KeyCode.Menu);
		// At the menu, the Menu key prints OnQuit. HasQuit is set through Application.Quit.
		Assert.Contains("OnQuit", Play.Printed(Engine.Step));
		Assert.True(Engine.HasQuit);
	}

	[Fact]
	public void MusicTogglesAndMoreAndGiftGoToTheAds()
	{
		Scene s = Play.Load();
		s.ui.Music();
		Assert.False(s.Shown("MainDlg/Music/Music"));
		Assert.True(s.Shown("MainDlg/Music/closeMusic"));
		Assert.Equal(0, AudioListener.volume);
		s.ui.Music();
		Assert.True(s.Shown("MainDlg/Music/Music"));
		Assert.Equal(1, AudioListener.volume);

		Assert.Contains("ShowMoreGame", Play.Printed(s.ui.MoreGame));
		// Both requests are read from the captured console text.
		Assert.Contains("GotoGooglePlay", Play.Printed(s.ui.Gift));
	}

	[Fact]
	public void TheMinimapShowsOnlyDuringPlay()
	{
		Scene s = Play.Load();
		s.StartLevel(1);
		Assert.True(s.minimap.gameObject.activeSelf);
		s.ui.OnPauseClick();
		Assert.False(s.minimap.gameObject.activeSelf);
		s.ui.OnResumeClick();
		Assert.True(s.minimap.gameObject.activeSelf);
		s.ui.OnMenuClick();
		// The menu is reached here straight from play, without pausing first.
		Assert.False(s.minimap.gameObject.activeSelf);
	}

	[Fact]
	public void TrafficDrivesPausesHidesAndRespawns()
	{
		Scene s = Play.Load();
		Transform npc = s.npc.transform;
		float z = npc.position.z;
		Engine.Step();
		// One frame moves the car 0.3 along z, which is 15 units per second.
		Assert.Equal(z + 0.3f, npc.position.z, 3);
		Assert.NotEqual(0, s.npc.wheels[0].localEulerAngles.x);

		s.npc.isPause = false;
		s.npc.isPause = true;
		Engine.Step();
		// Setting pause true after false holds the car in place for the next frame.
		Assert.Equal(z + 0.3f, npc.position.z, 3);
		s.npc.isPause = false;

		// The car is placed 31 units behind the camera.
		npc.position = new Vector3(4, 0.5f, s.camera.transform.position.z - 31);
		Engine.Step();
		Assert.False(s.npc.gameObject.activeSelf);

		Transform spawn = new GameObject("spawn").transform;
		spawn.position = new Vector3(4, 0, 50);
		s.npc.Start(spawn);
		Assert.True(s.npc.gameObject.activeSelf);
		// Spawning at (4, 0, 50) places the car at (4, 2, 40). The positions are compared as
		// formatted strings.
		Assert.Equal(new Vector3(4, 2, 40).ToString(), npc.position.ToString());
	}

	[Fact]
	public void TheCountdownClockTurnsRedUnderAMinute()
	{
		Engine.Clear();
		// Five seconds pass before the clock exists, so the game time is already 5 when it starts.
		Engine.Run(5);
		GameObject clockObject = new GameObject("clock");
		new GameObject("Time").AddComponent<UILabel>().transform.SetParent(clockObject.transform, false);
		TimeClock clock = clockObject.AddComponent<TimeClock>();
		clock.allTime = 65000;
		Engine.Run(0.1f);
		UILabel label = clockObject.transform.Find("Time").GetComponent<UILabel>();
		// After 5 frames from allTime 65000, the label should read 01:04:92 in white.
		Assert.Equal("01:04:92", label.text);
		Assert.Equal(Color.white, label.color);
		Engine.Run(6);
		Assert.Equal(Color.red, label.color);
		Engine.Run(60);
		Assert.Equal("00:00:00", label.text);
	}

	[Fact]
	public void TheStageArrowTurnsTowardItsTarget()
	{
		Engine.Clear();
		GameObject target = new GameObject("target");
		target.transform.SetParent(new GameObject("target4").transform, false);
		target.transform.position = new Vector3(10, 0, 0);
		GameObject arrow = new GameObject("arrow");
		arrow.transform.position = new Vector3(0, 0, 10);
		arrow.AddComponent<FindStage>();
		FindStage.init(4);
		Engine.Step();
		// From the arrow at (0, 0, 10), the target lies along (10, 0, -10), a yaw of 135°. The
		// test expects 90 more, giving 225.
		Assert.Equal(135 + 90, arrow.transform.eulerAngles.y, 2);
	}

	[Fact]
	public void GameLogicRestartsAndPausesTheCar()
	{
		Scene s = Play.Load();
		GameLogic logic = new GameObject("logic").AddComponent<GameLogic>();
		logic.player = s.car;
		s.car.speed = 20;
		Engine.Step();
		logic.restartGame();
		// Restart places the car at (-136.5, 2.3, -20) with zero speed, compared as formatted
		// strings.
		Assert.Equal(new Vector3(-136.5f, 2.3f, -20.0f).ToString(), s.car.transform.position.ToString());
		Assert.Equal(0, s.car.speed);

		logic.isPause = true;
		Assert.False(logic.enabled);
		Assert.True(s.car.isPause);
		// Pausing disables the logic script and also pauses and disables the car.
		Assert.False(s.car.enabled);
	}

	[Fact]
	public void APassengerBoardsRunningSlowly()
	{
		Scene s = Play.Load();
		People.findStart = 1;
		s.people.PlayInCar();
		Animation animation = s.people.transform.Find("start/start1/people").GetComponent<Animation>();
		Assert.False(animation.IsPlaying("stop"));
		Assert.True(animation.IsPlaying("run"));
		// Boarding plays run at a speed of 0.1 instead of stop.
		Assert.Equal(0.1f, animation["run"].speed);
	}

	[Fact]
	public void TimersLoopPauseResetCompleteAndStop()
	{
		Engine.Clear();
		Play.ResetStatics();
		IceTimer.ClearTimers();
		int fired = 0, completed = 0, updates = 0, fixedUpdates = 0;
		// The timer has a 1 s interval and runs 3 times.
		TimerObj timer = IceTimer.Start(1, 3, () => fired++, () => completed++);
		Engine.Run(1.01f);
		timer.Pause();
		Engine.Run(5);
		// Five paused seconds add no ticks.
		Assert.Equal(1, fired);
		timer.Resume();
		Engine.Run(2.1f);
		Assert.Equal(3, fired);
		// After resuming, the remaining two ticks fire and completion counts once.
		Assert.Equal(1, completed);

		timer = IceTimer.Start(1, 10, () => fired++, () => completed++);
		Engine.Run(0.5f);
		IceTimer.Pause(timer);
		IceTimer.Reset(timer);
		Engine.Run(2);
		IceTimer.Resume(timer);
		// Reset restarted the interval, so 0.9 s after resuming brings no tick.
		Engine.Run(0.9f);
		IceTimer.ForceComplete(timer);
		Assert.Equal(2, completed);
		IceTimer.Resume(timer);
		Engine.Run(2);
		// After ForceComplete, a resumed timer ticks no more.
		Assert.Equal(3, fired);

		timer = IceTimer.Start(1, 10, () => fired++, () => completed++, false);
		IceTimer.ForceComplete(timer);
		Engine.Run(2);
		Assert.Equal(3, fired);
		// With its last argument false, ForceComplete still counts a completion and no tick.
		Assert.Equal(3, completed);

		System.Action onUpdate = () => updates++, onFixedUpdate = () => fixedUpdates++;
		IceTimer.AddUpdateHandler(onUpdate);
		IceTimer.AddUpdateHandler(onUpdate);
		IceTimer.AddFixedUpdateHandler(onFixedUpdate);
		Engine.Run(0.1f);
		IceTimer.RemoveUpdateHandler(onUpdate);
		IceTimer.DestroyAll();
		Engine.Run(0.1f);
		// Five frames give five calls each, so adding the same handler twice does not double it.
		// After removal and DestroyAll, the second 0.1 s adds no calls.
		Assert.Equal(5, updates);
		Assert.Equal(5, fixedUpdates);

		// Callbacks that clear their own list while others are left in it.
		IceTimer.Start(10, 1, () => fired++);
		IceTimer.Start(0.5f, 1, null, IceTimer.ClearTimers);
		IceTimer.AddUpdateHandler(onUpdate);
		IceTimer.AddUpdateHandler(IceTimer.ClearHandlers);
		IceTimer.AddFixedUpdateHandler(onFixedUpdate);
		IceTimer.AddFixedUpdateHandler(IceTimer.ClearFixHandlers);
		// Engine.Call writes callback exceptions to the error stream, which Printed captures.
		// Empty output means none was thrown in 50 frames.
		Assert.Equal("", Play.Printed(() => Engine.Run(1)));
	}

	[Fact]
	public void TheSavedLevelSurvivesARestart()
	{
		Play.Load();
		PlayData.UpdateLevel(4);
		// UpdateLevel saves 4 while PlayData.level stays 1.
		Assert.Equal(1, PlayData.level);
		Scene.Load();
		Engine.Step();
		// A fresh scene load and a frame read the saved 4.
		Assert.Equal(4, PlayData.level);
	}
}
