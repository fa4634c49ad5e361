/*
 * Plays the game end to end by feeding player commands to Program.Command and asserting on the
 * lines they print and on named objects' state. xUnit makes a new instance per test, and its
 * constructor redirects console output and calls Program.Start, which resets prefs, time scale and
 * the quit flag and loads the main menu. Tests that need another clean run call Program.Start
 * again. Run returns only what its own commands printed, and Play walks the menus into a level.
 * Parallel runs are off because the engine, prefs and console are shared static state.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game through host/'s scenes and the commands a player types.
/// </summary>
public class GameTests
{
	readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		Console.SetOut(output);
		Program.Start();
	}

	/// <summary>
	/// Runs the commands and returns what they printed.
	/// </summary>
	string Run(params string[] commands)
	{
		// Output accumulates over the whole test, so the length before the commands marks where
		// their own output starts.
		int start = output.GetStringBuilder().Length;
		foreach (string command in commands)
		{
			Program.Command(command);
		}
		return output.ToString().Substring(start);
	}

	/// <summary>
	/// Starts a level from the level select, with "Level" levels unlocked.
	/// </summary>
	string Play(int level, int unlocked = 0)
	{
		// Level holds the highest unlocked level and levelConditions the chosen one. The wait of
		// 0.04 s is two steps in the level select, and 1.1 s covers the load: its progress rises
		// 0.02 a step, so it completes after 50 steps, which is one second.
		PlayerPrefs.SetInt("Level", Math.Max(level, unlocked));
		PlayerPrefs.SetInt("levelConditions", level);
		return Run("press Play", "wait 0.04", "press Level" + level, "wait 1.1");
	}

	static string Car(int level)
	{
		// Levels 5 and 6 drive the truck and all others the bus.
		return level == 5 || level == 6 ? "Missile_Truck" : "Military_Bus";
	}

	static bool TimerHeld()
	{
		// The tests expect GamePlayScript.onetime to be true while a pause or delivery holds the
		// clock.
		return GameObject.Find("TimerBg").GetComponent<GamePlayScript>().onetime;
	}

	[Fact]
	public void StartReadsCommandsUntilTheGameQuits()
	{
		// "press Yes" quits, so the loop in Main stops before "show Play" and the output ends with
		// quit.
		Console.SetIn(new StringReader("fly\npress Nothing\npress Yes\nshow Play\n"));
		Program.Main();
		Assert.Contains("unknown command: fly", output.ToString());
		Assert.Contains("no active object Nothing", output.ToString());
		Assert.EndsWith("quit\n", output.ToString());
	}

	[Fact]
	public void MainMenuSlidesInItsButtonsAndTheExitDialogHoldsThem()
	{
		Assert.Contains("pos (-2.60, -10.00, 0.00)", Run("wait 1.4", "show Play"));
		Assert.Contains("pos (-2.60, -1.33, 0.00)", Run("wait 1.2", "show Play"));
		Assert.Contains("pos (-0.75, -1.33, 0.00)", Run("show RateUs"));
		Assert.Contains("store: RateUs", Run("press RateUs"));
		Assert.Contains("pos (0.00, 0.00, 0.00)", Run("escape", "wait 2", "show Dialog"));
		// While the exit dialog is open, pressing menu buttons prints nothing: no scene load and
		// no store call.
		Assert.Equal("", Run("press Play", "press RateUs"));
		Assert.Contains("pos (-10.00, 0.00, 0.00)", Run("press No", "wait 1", "show Dialog"));
		Assert.Contains("scene 1_Levels", Run("press Play"));
		Assert.Contains("scene 0_MainMenu", Run("escape"));
		Assert.Contains("quit", Run("press Yes"));
	}

	[Fact]
	public void LevelSelectBrowsesTheLevelsAndLoadsAnUnlockedOne()
	{
		// On a fresh start both prefs read 1 after these two steps.
		Run("press Play", "wait 0.04");
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
		Assert.Equal(1, PlayerPrefs.GetInt("levelConditions"));
		Assert.Contains("Level1: active", Run("show Level1"));
		Assert.Contains("Lock1: inactive", Run("show Lock1"));
		Assert.Contains("button off", Run("show Left"));
		// Seven presses move from Level1 to Level8, where Right turns off.
		for (int i = 0; i < 7; i++)
		{
			Run("press Right");
		}
		Assert.Contains("Level8: active", Run("show Level8"));
		Assert.Contains("Level7: inactive", Run("show Level7"));
		Assert.Contains("button off", Run("show Right"));
		// Level8 is locked while Level is 1, so pressing it brings no ad and no loading screen.
		Assert.DoesNotContain("ad:", Run("press Level8"));
		Assert.Contains("Loading: inactive", Run("show Loading"));
		for (int i = 0; i < 7; i++)
		{
			Run("press Left");
		}
		Assert.Contains("Level1: active", Run("show Level1"));
		Assert.Contains("button off", Run("show Left"));
		Assert.Contains("button on", Run("show Right"));

		PlayerPrefs.SetInt("Level", 2);
		Assert.Contains("ad: ShowAdmobInterstitial", Run("press Right", "press Level2", "wait 0.5"));
		Assert.Equal(2, PlayerPrefs.GetInt("levelConditions"));
		Assert.Contains("Loading: active", Run("show Loading"));
		// After 0.5 s, which is 25 steps, the filling width is expected near half.
		Assert.InRange(GameObject.Find("Filling").GetComponent<tk2dClippedSprite>().ClipRect.width, 0.4f, 0.6f);
		Assert.Contains("scene 2_GamePlay", Run("wait 0.6"));
	}

	/// <summary>
	/// Each row gives the level, its time limit in seconds, the car and delivery point positions,
	/// and the digits of the LPlay objects active on that level; "128" means LPlay1, LPlay2 and
	/// LPlay8.
	/// </summary>
	[Theory]
	[InlineData(1, 120, "-476.20, 67.96, 1272.90", "-334.80, 65.80, 1271.90", "1")]
	[InlineData(2, 130, "-498.90, 67.96, 1159.50", "-334.80, 65.80, 1271.90", "12")]
	[InlineData(3, 180, "212.40, 97.20, 982.10", "-368.60, 93.60, 835.10", "13")]
	[InlineData(4, 200, "187.87, 30.60, 433.00", "-238.10, -1.87, 227.30", "4")]
	[InlineData(5, 320, "638.70, 66.10, 142.20", "-470.80, 67.20, 1208.90", "35")]
	[InlineData(6, 200, "-377.80, 95.99, 828.80", "352.70, 65.31, 863.00", "6")]
	[InlineData(7, 320, "513.70, 45.91, 495.20", "57.50, 57.60, 672.20", "37")]
	[InlineData(8, 290, "-498.90, 67.96, 1159.50", "-334.80, 65.80, 1271.90", "128")]
	public void LevelStartPlacesTheCarAndTheDeliveryPointAndCountsDown(int level, int limit, string car, string point, string props)
	{
		string start = Play(level);
		Assert.Contains("ad: InitializeAdmobInterstitial", start);
		Assert.Contains("ad: HideAdmob", start);
		Assert.Contains("pos (" + car + ")", Run("show " + Car(level)));
		Assert.Contains("kinematic false", Run("show " + Car(level)));
		Assert.Contains("kinematic true", Run("show " + Car(level == 5 || level == 6 ? 1 : 5)));
		Assert.Contains("pos (" + point + ")", Run("show DeliveryPoint"));
		Assert.Contains("follows " + Car(level), Run("show RCCMainCamera"));
		Assert.Contains("follows " + Car(level), Run("show KGFMapSystem"));
		Assert.Contains(": active", Run("show " + (Car(level) == "Military_Bus" ? "BusMap" : "TruckMap")));
		for (int i = 1; i <= 8; i++)
		{
			// Find returns only active objects, so non-null means the prop is shown.
			Assert.Equal(props.Contains(i.ToString()), GameObject.Find("LPlay" + i) != null);
		}
		// For a limit of 120 this gives 109 left, printed as "01:49".
		int left = limit - 11;
		Assert.Contains(string.Format("text \"{0:00}:{1:00}\"", left / 60, left % 60), Run("wait 10", "show Timer"));
	}

	[Fact]
	public void TimeOverSlidesInItsPanelAndStopsTimeASecondLater()
	{
		Play(1);
		// The timer reaches 00:00 with no ad and time still running. Half a second later the
		// time-over ad and panel come and time stops.
		Assert.DoesNotContain("ad:", Run("wait 119.5"));
		Assert.Contains("text \"00:00\"", Run("show Timer"));
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("ad: ShowUnityAd", Run("wait 0.5"));
		Assert.Contains("pos (0.00, 0.00, 0.00)", Run("show TimeOver"));
		Assert.Equal(0, Time.timeScale);
		// A time scale of 0 makes Program.Car refuse the car as frozen.
		Assert.Contains("is frozen", Run("hit Cliff"));

		Assert.Contains("scene 2_GamePlay", Run("press Replay", "wait 0.5"));
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("text \"01:59\"", Run("show Timer"));
	}

	[Fact]
	public void PauseMenuFreezesTheGameUntilItHasSlidOut()
	{
		Play(1);
		// A second after the press both cars are kinematic and the menu is in. The timer text then
		// stays the same for 2 s, and entering is refused.
		Run("press Pause", "wait 1");
		Assert.Contains("kinematic true", Run("show Military_Bus"));
		Assert.Contains("kinematic true", Run("show Missile_Truck"));
		Assert.Contains("pos (0.00, 0.00, 0.00)", Run("show Pause_menu"));
		string timer = Run("show Timer");
		Assert.Equal(timer, Run("wait 2", "show Timer"));
		Assert.Contains("Military_Bus is frozen", Run("enter DeliveryPoint"));
		Assert.Equal(0, GameManager.Instance.Counter);

		Run("press Resume", "wait 0.5");
		Assert.Contains("kinematic false", Run("show Military_Bus"));
		Assert.Contains("kinematic true", Run("show Missile_Truck"));
		Assert.True(TimerHeld());
		Run("wait 0.5");
		Assert.False(TimerHeld());
		Assert.Contains("pos (-10.00, 0.00, 0.00)", Run("show Pause_menu"));

		string menu = Run("press Menu");
		Assert.Contains("ad: ShowAdmobInterstitial", menu);
		Assert.Contains("scene 0_MainMenu", menu);
	}

	/// <summary>
	/// Each row gives the level, the arrivals needed to finish, the panel that then slides in, and
	/// the start of the delivery point's x after the first arrival, which is empty for one-stage
	/// levels.
	/// </summary>
	[Theory]
	[InlineData(1, 2, "LevelComplete", "-218.50")]
	[InlineData(2, 2, "LevelComplete", "542.17")]
	[InlineData(3, 2, "LevelComplete", "-470.80")]
	[InlineData(4, 2, "LevelComplete", "552.10")]
	[InlineData(5, 1, "LevelComplete", "")]
	[InlineData(6, 1, "LevelComplete", "")]
	[InlineData(7, 3, "LevelComplete", "397.80")]
	[InlineData(8, 3, "Win", "542.17")]
	public void DeliveriesRunEachStageAndFinishTheLevel(int level, int arrivals, string panel, string nextPoint)
	{
		Play(level);
		for (int arrival = 1; arrival < arrivals; arrival++)
		{
			// At each stage, a second after arriving the fade image is opaque, the bus frozen and
			// the clock held, and nine more seconds release them all. Only bus levels have more
			// than one stage.
			Run("enter DeliveryPoint", "wait 1");
			Assert.Contains("FadeImg: active", Run("show FadeImg"));
			Assert.Contains("alpha 1.00", Run("show FadeImg"));
			Assert.Contains("kinematic true", Run("show Military_Bus"));
			Assert.True(TimerHeld());
			if (arrival == 1)
			{
				Assert.Contains("pos (" + nextPoint, Run("show DeliveryPoint"));
			}
			Run("wait 9");
			Assert.Contains("FadeImg: inactive", Run("show FadeImg"));
			Assert.Contains("kinematic false", Run("show Military_Bus"));
			Assert.False(TimerHeld());
		}
		// The Chartboost ad does not come in the arrival step but within the next 6 s.
		Assert.DoesNotContain("ad: ShowChartboost", Run("enter DeliveryPoint"));
		Assert.Contains("ad: ShowChartboost", Run("wait 6"));
		Assert.Contains("pos (0.00, 0.00, 0.00)", Run("show " + panel));
		Assert.Contains("kinematic true", Run("show " + Car(level)));
		Assert.True(GameManager.Instance.win);
		Assert.Equal(Math.Min(level + 1, 8), PlayerPrefs.GetInt("Level"));
	}

	[Fact]
	public void OnlyAFinishInTimeWinsAndOnlyTheHighestLevelUnlocksTheNext()
	{
		// With level 7 unlocked, winning level 5 leaves Level at 7.
		Play(5, 7);
		Assert.Contains("ad: ShowChartboost", Run("enter DeliveryPoint", "wait 1.1"));
		Assert.Equal(7, PlayerPrefs.GetInt("Level"));

		Program.Start();
		Play(5);
		Run("hit Cliff");
		Assert.DoesNotContain("ad: ShowChartboost", Run("enter DeliveryPoint", "wait 1.1"));

		Program.Start();
		Play(6);
		// This wait runs level 6's 200 s clock out, so a late delivery neither wins nor unlocks.
		Run("wait 199.1");
		Assert.DoesNotContain("ad: ShowChartboost", Run("enter DeliveryPoint", "wait 1.1"));
		Assert.False(GameManager.Instance.win);
		Assert.Equal(6, PlayerPrefs.GetInt("Level"));
	}

	[Fact]
	public void NextLevelShowsTheNextLevelUnlocked()
	{
		Play(5);
		Run("enter DeliveryPoint", "wait 1.1");
		Assert.Contains("scene 1_Levels", Run("press Next", "wait 0.04"));
		Assert.Equal(6, PlayerPrefs.GetInt("levelConditions"));
		Assert.Contains("Level6: active", Run("show Level6"));
		Assert.Contains("Lock6: inactive", Run("show Lock6"));
	}

	/// <summary>
	/// Each row gives the level, the arrival count, the troop object, the moving axis (0 x, 1 y, 2
	/// z) and the metres moved in one second; the other axes must stay still.
	/// </summary>
	[Theory]
	[InlineData(1, 1, "Load_army", 2, -3)]
	[InlineData(3, 1, "Load_army", 2, 3)]
	[InlineData(7, 1, "Load_army", 0, -3)]
	[InlineData(7, 2, "Load_army1", 2, -3)]
	[InlineData(1, 2, "Unload_army", 0, 3)]
	public void TroopsWalkOffByLevelAndStage(int level, int arrivals, string troops, int axis, float metresASecond)
	{
		Play(level);
		for (int arrival = 1; arrival <= arrivals; arrival++)
		{
			Run("enter DeliveryPoint", arrival < arrivals ? "wait 10" : "wait 1.5");
		}
		Vector3 before = GameObject.Find(troops).transform.position;
		Run("wait 1");
		Vector3 after = GameObject.Find(troops).transform.position;
		float[] moved = { after.x - before.x, after.y - before.y, after.z - before.z };
		for (int i = 0; i < 3; i++)
		{
			Assert.Equal(i == axis ? metresASecond : 0, moved[i], 2);
		}
	}

	[Fact]
	public void CrashEndsTheGameUnlessItHasAlreadyEnded()
	{
		Play(1);
		// The panel is in by 1.1 s with time still running, and the next second stops it.
		string crash = Run("hit Cliff", "wait 1.1");
		Assert.True(GameManager.Instance.gameover);
		Assert.Contains("ad: ShowUnityAd", crash);
		Assert.Contains("pos (0.00, 0.00, 0.00)", Run("show GameOver"));
		Assert.Equal(1, Time.timeScale);
		Run("wait 1");
		Assert.Equal(0, Time.timeScale);

		Program.Start();
		Play(5);
		// A win freezes the truck; Pause then Resume makes it non-kinematic again, so Program.Car
		// lets the hit through. The crash must then leave GameOver at its start, y 10.
		Run("enter DeliveryPoint", "wait 2", "press Pause", "press Resume");
		Assert.DoesNotContain("ad: ShowUnityAd", Run("hit Cliff", "wait 1.5"));
		Assert.Contains("pos (0.00, 10.00, 0.00)", Run("show GameOver"));

		Program.Start();
		Play(1);
		// A crash this late in level 1's 120 s also leaves GameOver at its start.
		Run("wait 119.2", "hit Cliff", "wait 0.5");
		Assert.Contains("pos (0.00, 10.00, 0.00)", Run("show GameOver"));
	}

	[Fact]
	public void WaterEndsTheGameWithItsAdUnlessItIsWon()
	{
		Play(1);
		string water = Run("enter Water", "wait 0.6");
		Assert.True(GameManager.Instance.gameover);
		Assert.DoesNotContain("follows", Run("show RCCMainCamera"));
		Assert.Contains("ad: ShowUnityAd", water);
		Assert.Contains("pos (0.00, 0.00, 0.00)", Run("show GameOver"));
		Assert.Equal(1, Time.timeScale);
		Run("wait 0.5");
		Assert.Equal(0, Time.timeScale);

		Program.Start();
		Play(5);
		Run("enter DeliveryPoint", "wait 2", "press Pause", "press Resume", "enter Water", "wait 1.5");
		Assert.False(GameManager.Instance.gameover);
		Assert.Contains("follows Missile_Truck", Run("show RCCMainCamera"));
	}

	[Fact]
	public void RocksFallInSevenSecondCyclesUntilKilled()
	{
		Play(1);
		// The first enter starts the rocks and turns the zone's trigger off, so a second enter is
		// refused.
		Run("enter RockZone");
		Assert.Contains("RockZone fires no trigger", Run("enter RockZone"));
		Assert.Contains("Rock2: active pos (5.00, 20.00, 0.00)", Run("show Rock2"));
		// Rock2 is moved down by hand, and the next 7 s cycle puts it back at y 20.
		GameObject.Find("Rock2").transform.position = new Vector3(5, 0, 0);
		Assert.Contains("Rock2: active pos (5.00, 20.00, 0.00)", Run("wait 7", "show Rock2"));

		Run("enter KillRock");
		Assert.Contains("KillRock fires no trigger", Run("enter KillRock"));
		GameObject.Find("Rock2").transform.position = new Vector3(5, 0, 0);
		Assert.Contains("Rock2: active pos (5.00, 0.00, 0.00)", Run("wait 7", "show Rock2"));
	}

	[Fact]
	public void GateSwingsOnce()
	{
		Play(1);
		Assert.Contains("rot (-50.00, 0.00, 0.00)", Run("enter GateZone", "wait 2", "show Gate"));
		GameObject.Find("Gate").transform.eulerAngles = new Vector3(0, 0, 0);
		Assert.Contains("rot (0.00, 0.00, 0.00)", Run("enter GateZone", "wait 2", "show Gate"));
	}

	[Fact]
	public void StonesShowThePathar()
	{
		Play(1);
		Assert.Contains("Pathar: active", Run("enter StonesZone", "show Pathar"));
	}

	[Fact]
	public void EffectsTweenToTheirValuesAndLoop()
	{
		// Play's scale swings between (0.8, 0.9) and (0.9, 0.8), read at 0.32, 1.12 and 1.92 s.
		Assert.Contains("scale (0.80, 0.90, 1.00)", Run("wait 0.32", "show Play"));
		Assert.Contains("scale (0.90, 0.80, 1.00)", Run("wait 0.8", "show Play"));
		Assert.Contains("scale (0.80, 0.90, 1.00)", Run("wait 0.8", "show Play"));

		Run("press Play", "wait 12");
		// Angles are read unwrapped because the Transform keeps them as set: the spinner has
		// turned about -360 by 12 s.
		Assert.InRange(GameObject.Find("Spinner").transform.eulerAngles.z, -361, -359);
		Run("wait 24.4");
		Assert.InRange(GameObject.Find("Spinner").transform.eulerAngles.z, -13, -10);

		Program.Start();
		Play(1);
		Run("wait 9");
		Assert.InRange(GameObject.Find("Arrow").transform.eulerAngles.y, -550, -530);
	}
}
