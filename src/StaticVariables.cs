/*
 * Holds state shared by all scripts in static fields that last for the whole run, across scene
 * loads. reset clears the per-level counters and flags. It leaves LevelCounter, DinoId, MaxLevels,
 * game_Pause, soundsEnabled and isTouchScreen unchanged.
 */
using UnityEngine;

public class StaticVariables  {

public static bool isHorseMoving,GameExit;

	public static bool soundsEnabled=true;
public static int mScore, DinoCounter;
	public static bool isTouchScreen;
	public static bool game_Pause,isHorseAnimatingJumporRearUp, isStandAnimRunning;
	public static int CarCounter;
	public static bool CheckPointNow;
	//Lavel Manage
	public static int LevelCounter;
	public static int DinoId = 1,MaxLevels = 10;
	public static void reset()
	{
		CarCounter = 0;
		mScore = 0;
		GameExit = false;
		CheckPointNow = false;
		isHorseMoving = false;
		isHorseAnimatingJumporRearUp = false;
		isStandAnimRunning = false;
		DinoCounter = 0;

	}
}
