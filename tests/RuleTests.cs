// The rules that the jobs rest on: when the signs are checked, what a fare is, what meets a goal, what
// unlocks a level, and how times are written.
using UnityEngine;
using ValriTix.Utils;
using Xunit;

public class RuleTests
{
	[Fact]
	public void SignsAreCheckedOnly3sAfterStartAndAfterTheBrake()
	{
		Scene s = Play.Load();
		s.StartLevel(1);
		s.car.transform.position = new Vector3(0, 0.5f, 40);
		Engine.Run(2.5f);
		Assert.False(CheckCar.HAVEPOPLE);
		s.ui.OnBrakeDown();
		Engine.Run(2.5f);
		Assert.False(CheckCar.HAVEPOPLE);
		Engine.Run(0.6f);
		// StartLevel steps two frames, then 125 pass with no pickup. After the brake, 125 more
		// still give none, and 30 more bring the passenger aboard.
		Assert.True(CheckCar.HAVEPOPLE);
	}

	[Fact]
	public void TheFareIsTheLargerOfTheXAndZGaps()
	{
		Scene s = Play.Load();
		People.findStart = 3;
		Assert.Equal(100, s.people.ComputeMoney());
		s.people.transform.Find("end/end3").localPosition += new Vector3(-150, 0, 0);
		// Moving end3 150 units in x raises the fare from 100 to 150.
		Assert.Equal(150, s.people.ComputeMoney());
	}

	[Fact]
	public void PeopleGoalsAreExactAndMoneyGoalsAMinimum()
	{
		Scene s = Play.Load();
		GameUI.PeopleNum = 2;
		s.ui.CheckSuccess(1);
		Assert.False(CheckCar.Success);
		GameUI.PeopleNum = 1;
		s.ui.CheckSuccess(1);
		Assert.True(CheckCar.Success);

		CheckCar.Success = false;
		GameUI.Money = 199;
		s.ui.CheckSuccess(2);
		Assert.False(CheckCar.Success);
		GameUI.Money = 250;
		s.ui.CheckSuccess(2);
		// On level 2, 199 falls short while 250 passes.
		Assert.True(CheckCar.Success);
	}

	[Fact]
	public void OnlyTheHighestUnlockedLevelUnlocksAnotherUpToTheLast()
	{
		Scene s = Play.Load(3);
		GameUI.LevelPlay = 1;
		s.ui.ShowSuccess();
		// Clearing level 1 with three saved leaves the saved level at 3.
		Assert.Equal(3, PlayerPrefs.GetInt(PlayData.LEVEL, 0));

		PlayData.level = GameUI.MAXSTAGE;
		GameUI.LevelPlay = GameUI.MAXSTAGE;
		s.ui.ShowSuccess();
		// At the last level, the saved value stays MAXSTAGE.
		Assert.Equal(GameUI.MAXSTAGE, PlayerPrefs.GetInt(PlayData.LEVEL, 0));
	}

	[Fact]
	public void TimesAreWrittenWithMinutesHoursAndMilliseconds()
	{
		Assert.Equal("02:15", TimeUtil.FormatSecondToString(135));
		Assert.Equal("1:02:05", TimeUtil.FormatSecondToString(3725));
		Assert.Equal("62:05", TimeUtil.FormatSecondToString(3725, false));
		Assert.Equal("01:15:43", TimeUtil.FormatMilliSecondsToString(75430));
		Assert.Equal("01:15:4", TimeUtil.FormatMilliSecondsToString(75430, 1));
		// 3725 s is 1 h 2 min 5 s, or 62 min without hours. 75430 ms gives 01:15 with 43
		// hundredths, or one digit 4. 75005 ms with three digits gives 005.
		Assert.Equal("01:15:005", TimeUtil.FormatMilliSecondsToString(75005, 3));
	}
}
