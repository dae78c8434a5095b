/*
 * Each test drives the game through Program.Execute with the same commands that Main reads, then
 * checks Debug.lines, object activity, texts and PlayerPrefs. xUnit makes a new instance for each
 * test, so the constructor resets the static state the tests depend on, loads the menu and clears
 * the log. The engine state is shared statics, so parallel runs are disabled. Console output such
 * as Program's unknown-scene notes never reaches Debug.lines.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job run through the example's scenes and commands, as a player would.
/// </summary>
public class GameTests
{
	/// <summary>
	/// This is the log line for the ButtonClick clip that Program.Load names "click".
	/// </summary>
	const string Click = "AudioSource.PlayOneShot click";

	public GameTests()
	{
		PlayerPrefs.values.Clear();
		StaticVariables.soundsEnabled = true;
		StaticVariables.game_Pause = false;
		Time.timeScale = 1;
		Program.Load("MainMenuScene");
		Program.Step();
		// Cleared after the menu's first frame, so that frame's banner and music lines do not
		// count in any test.
		Debug.lines.Clear();
	}

	static void Run(params string[] commands)
	{
		foreach (string command in commands)
			Program.Execute(command);
	}

	static List<string> Logged(string end)
	{
		// Matching on the end ignores the prefix, so "Level music (loop)" matches
		// "AudioSource.Play Level music (loop)".
		return Debug.lines.FindAll(delegate(string line) { return line.EndsWith(end); });
	}

	static string Text(string name)
	{
		// Find returns null for an inactive object, so reading a hidden text throws rather than
		// returning its text.
		return GameObject.Find(name).GetComponent<TextMesh>().text;
	}

	static MainScript Level()
	{
		return GameObject.Find("Level").GetComponent<MainScript>();
	}

	[Fact]
	public void MenuPlayClicksThenLoadsDinoSelection()
	{
		Run("click Play");
		// DinoSelection is not in Program's scene list, so the request stays in the log and the
		// menu stays loaded.
		Assert.Equal(new string[] { Click, "LoadLevel DinoSelection" }, Debug.lines);
	}

	[Fact]
	public void MenuRateUsAndMoreAppsOpenTheStorePages()
	{
		Run("click RateUs", "click MoreApps");
		Assert.Equal(new string[] { Click, "OpenURL https://play.google.com/store/apps/details?id=com.example.wild.dinosaur.simulator",
			Click, "OpenURL https://play.google.com/store/apps/developer?id=ExampleStudio&hl=en" }, Debug.lines);
	}

	[Fact]
	public void MenuVisitsShowTheSplashOnceThenAlternateInterstitials()
	{
		// Clears whatever the constructor's menu visit stored, so it does not count toward the
		// four loads below.
		PlayerPrefs.values.Clear();
		Run("load MainMenuScene", "load MainMenuScene", "load MainMenuScene", "load MainMenuScene");
		Assert.Equal(4, Logged("AdMob banner shown").Count);
		Assert.Equal(4, Logged("MainMenuScene music (loop)").Count);
		Assert.Single(Logged("StartApp splash shown"));
		// The filter would also catch an AdMob interstitial, so this list also proves none was
		// shown.
		Assert.Equal(new string[] { "Unity Ads interstitial shown", "StartApp interstitial shown", "Unity Ads interstitial shown" },
			Logged("interstitial shown"));
	}

	[Fact]
	public void MenuBackKeyShowsTheExitDialogCreatedAtStart()
	{
		Run("load MainMenuScene", "back");
		Assert.Equal(new string[] { "Java com.unity.exitdialog.MainActivity.CreateExitDialog", "Java com.unity.exitdialog.MainActivity.ShowExitDialog" },
			Logged("ExitDialog"));
	}

	[Fact]
	public void ModeScreenButtonsBackKeyCameraAndTimeScale()
	{
		// Loading the scene is expected to restore the scale. At 0, deltaTime would be 0 and
		// nothing would move.
		Time.timeScale = 0;
		Run("load ModeSelection");
		Assert.Equal(1, Time.timeScale);
		float before = GameObject.Find("Main Camera").transform.rotation.eulerAngles.y;
		Run("wait 1");
		// "wait 1" is 10 frames, or 1 s of game time, so the camera turns 20 degrees a second; the
		// check allows two decimal places.
		Assert.Equal(before + 20, GameObject.Find("Main Camera").transform.rotation.eulerAngles.y, 2);
		Debug.lines.Clear();
		Run("click FreeMode", "click Challenge", "click Back", "back");
		Assert.Equal(new string[] { "LoadLevel FreeModeScene", "LoadLevel LevelSelection", "LoadLevel DinoSelection", "LoadLevel DinoSelection" },
			Debug.lines.FindAll(delegate(string line) { return line.StartsWith("LoadLevel"); }));
		// The Escape press plays no click, so four actions give three clicks.
		Assert.Equal(3, Logged(Click).Count);
	}

	[Fact]
	public void LevelStartPlacesThePlayerAndShowsItsObjective()
	{
		Run("level 4");
		MainScript level = Level();
		// Level 4 uses slot index 3, (30, 0, 5) at 108 degrees.
		Assert.Equal(level.DinoPositions[3].position, level.Player.transform.position);
		Assert.Equal(level.DinoPositions[3].rotation, level.Player.transform.rotation);
		for (int i = 0; i < 10; i++)
			Assert.Equal(i == 3, level.Objectives[i].activeSelf);
		Assert.Equal("Find and Hit!!", Text("ObjText"));
		Assert.Equal("5 Cars", Text("ObjText2"));
		Assert.Equal("/5", Text("TotalScore"));
		Assert.Equal("02:00", Text("TimeText"));
		Assert.Single(Logged("AdMob banner hidden"));
		Assert.Single(Logged("Level music (loop)"));
	}

	[Theory]
	[InlineData(3, 1)]
	[InlineData(8, 3)]
	public void RescueLevelsPutCagesOnDistinctSlotsAndTheArrowTurnsToOne(int number, int cages)
	{
		// The slots are drawn at random, so a few loads.
		for (int i = 0; i < 10; i++)
		{
			Run("level " + number);
			List<string> places = new List<string>();
			foreach (GameObject o in PlayerLoop.objects)
				if (o.tag == "Cage" && o.activeInHierarchy && !places.Contains(o.transform.position.ToString()))
					places.Add(o.transform.position.ToString());
			Assert.Equal(cages, places.Count);
			// The template Cage is inactive, so only placed cages count; a repeated slot would
			// show as more cages than places.
			Assert.Equal(cages, PlayerLoop.objects.FindAll(delegate(GameObject o) { return o.tag == "Cage" && o.activeSelf; }).Count);
		}
		Transform arrow = Level().Player.transform.GetChild(0);
		Vector3 d = GameObject.FindWithTag("Cage").transform.position - arrow.position;
		// The expected yaw uses the same atan2(x, z) that the stub's LookAt computes, toward the
		// first active cage.
		Assert.Equal(System.Math.Atan2(d.x, d.z) * 180 / System.Math.PI, arrow.rotation.eulerAngles.y, 2);
	}

	[Fact]
	public void ClockRunsOnlyWhileNoDialogIsOpen()
	{
		Run("level 4", "wait 2");
		Assert.Equal("02:00", Text("TimeText"));
		Assert.Null(GameObject.Find("Buttons"));
		Run("click OK", "wait 2");
		Assert.False(Level().Objective.activeSelf);
		Assert.Equal("01:57", Text("TimeText"));
		Assert.NotNull(GameObject.Find("Attack"));
		foreach (string dialog in new string[] { "PauseScreen", "ObjSuccess", "ObjFail" })
		{
			string shown = Text("TimeText");
			Run("open " + dialog, "wait 2");
			Assert.Equal(shown, Text("TimeText"));
			Assert.Null(GameObject.Find("Buttons"));
			// The test hides each dialog directly, then waits a second so the clock runs again
			// before the next dialog opens.
			GameObject.Find(dialog).SetActive(false);
			Run("wait 1");
		}
	}

	[Fact]
	public void WinShowsSuccessAfterTwoSecondsWithOneAdAndUnlocksTheNextLevel()
	{
		PlayerPrefs.SetInt("UnlockedLevels", 3);
		// "wait 1.8" is 18 frames, still under the two seconds before success shows. The later
		// "wait 3" passes that point.
		Run("level 4", "click OK", "set CarCounter 5", "wait 1.8");
		Assert.False(Level().ObjSuccess.activeSelf);
		Run("wait 3");
		Assert.True(Level().ObjSuccess.activeSelf);
		Assert.Single(Logged("AdMob interstitial shown"));
		// Winning level 4 unlocks level 5.
		Assert.Equal(5, PlayerPrefs.GetInt("UnlockedLevels"));
	}

	[Fact]
	public void UnlockIsNeverLoweredNorPastTheLastLevel()
	{
		PlayerPrefs.SetInt("UnlockedLevels", 7);
		Run("level 4", "click OK", "set CarCounter 5");
		Assert.Equal(7, PlayerPrefs.GetInt("UnlockedLevels"));
		PlayerPrefs.SetInt("UnlockedLevels", 10);
		// Level 10 wins by score plus the checkpoint, and the unlock stays at 10.
		Run("level 10", "click OK", "set mScore 1200", "set CheckPointNow true");
		Assert.Equal(10, PlayerPrefs.GetInt("UnlockedLevels"));
	}

	[Theory]
	[InlineData(1, "mScore", 300)]
	[InlineData(2, "CarCounter", 30)]
	[InlineData(3, "DinoCounter", 1)]
	[InlineData(9, "mScore", 1000)]
	public void EachLevelKindIsWonAtItsTargetOnly(int number, string counter, int target)
	{
		// One below the target must not win, even after three seconds.
		Run("level " + number, "click OK", "set " + counter + " " + (target - 1), "wait 3");
		Assert.False(Level().ObjSuccess.activeSelf);
		if (number == 9)
			Assert.Null(GameObject.FindWithTag("Cage"));
		Run("set " + counter + " " + target);
		if (number == 9)
		{
			// Points bring the rescue cage; only the checkpoint wins.
			Run("wait 3");
			Assert.False(Level().ObjSuccess.activeSelf);
			Assert.NotNull(GameObject.FindWithTag("Cage"));
			Run("set CheckPointNow true");
		}
		Run("wait 2.1");
		Assert.True(Level().ObjSuccess.activeSelf);
	}

	[Fact]
	public void TimeOutPlaysIdleThenFailsWithOneAdEvenWithPointsReachedAtZero()
	{
		// 120.5 s is 1205 frames, enough for the two-minute clock to reach zero; the fail dialog
		// is expected to follow a second later.
		Run("level 1", "click OK", "wait 120.5");
		Assert.Equal("00:00", Text("TimeText"));
		Assert.True(Level().Player.animation.IsPlaying("idle"));
		Assert.False(Level().ObjFail.activeSelf);
		Run("set mScore 300", "wait 1");
		Assert.True(Level().ObjFail.activeSelf);
		Run("wait 2");
		Assert.False(Level().ObjSuccess.activeSelf);
		Assert.Single(Logged("AdMob interstitial shown"));
	}

	[Fact]
	public void AttackHidesTheArrowAndBites()
	{
		Run("level 4", "click OK");
		Debug.lines.Clear();
		Run("click Attack");
		// Exactly two lines: the button click, then the last of the 13 sounds.
		Assert.Equal(new string[] { Click, "AudioSource.PlayOneShot sound 12" }, Debug.lines);
		Assert.False(Level().Player.transform.GetChild(0).gameObject.activeSelf);
		Assert.True(Level().Player.animation.IsPlaying("bite"));
	}

	[Fact]
	public void PauseDialogResumesRestartsAndGoesToTheMenu()
	{
		Run("level 4", "click OK", "set CarCounter 3", "open PauseScreen", "click NotNow");
		Assert.False(Level().PauseScreen.activeSelf);
		Assert.NotNull(GameObject.Find("Attack"));
		StaticVariables.game_Pause = true;
		Run("open PauseScreen", "click Restart");
		Assert.False(StaticVariables.game_Pause);
		Assert.Equal(0, StaticVariables.CarCounter);
		Assert.True(Level().Objective.activeSelf);
		StaticVariables.game_Pause = true;
		Run("open PauseScreen", "click MainMenu");
		Assert.False(StaticVariables.game_Pause);
		Assert.Equal("MainMenuScene", Application.loadedLevelName);
	}

	[Fact]
	public void SoundOffSilencesMusicAndClicks()
	{
		// AudioScript checks soundsEnabled on every play, so setting it first silences the menu,
		// the level and the clicks.
		Run("set soundsEnabled false", "load MainMenuScene", "click Play", "level 4", "click OK");
		Assert.Empty(Debug.lines.FindAll(delegate(string line) { return line.StartsWith("AudioSource"); }));
	}
}
