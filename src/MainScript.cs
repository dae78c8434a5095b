/*
 * Runs one challenge level, chosen by StaticVariables.LevelCounter. Start stops the ads, resets
 * the shared static counters and calls InitializeLevel, which places the player, enables that
 * level's objective and sets the target in Points and the time limit. Each frame, Update counts
 * the timer down while no overlay panel is showing and compares the counter that fits the level
 * against Points. It then calls WinAnimPlay, or on timeout schedules ObjFailNow. This class only
 * reads the counters, apart from the reset, and the two outcome panels share one interstitial
 * through oneTimeAd.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainScript : MonoBehaviour {

	/// <summary>
	/// Target count that the level's counter must reach. For levels 3 and 8 it is also the number
	/// of cages spawned.
	/// </summary>
	private  int Points;
	/* Total score of current Level*/
	
	private int PositionIndex;
	/// <summary>
	/// Candidate spawn points for cages, indexed by slot number in FreeCageSlots.
	/// </summary>
	public  Transform[] CagePosition;

	/// <summary>
	/// Player start transforms, one per level, at index LevelCounter - 1.
	/// </summary>
	public  Transform[] DinoPositions;

	/// <summary>
	/// Objective objects, one per level. Its length also caps level unlocking in WinAnimPlay.
	/// </summary>
	public GameObject[] Objectives;

	public GameObject Buttons,Player,PauseScreen,ObjFail,ObjSuccess,Objective,Arrow3d,Cage,AttackButton;

	/// <summary>
	/// Seconds left. Update lowers it and clamps it at zero.
	/// </summary>
	float targetTime;//time in seconds

	AudioScript mAudioScript;
	
	public TextMesh TimeText, ScoreText, TotalScore, ObjText, ObjText2;
	bool oneLevelFailed;
	/// <summary>
	/// oneTimeAd allows a single interstitial per scene load, whichever of success or fail comes
	/// first. onePos makes levels 5, 9 and 10 spawn their cage only once.
	/// </summary>
	bool oneTimeAd = true,onePos=true;
	/// <summary>
	/// Maps a cage slot index to true while that slot is still free. PlaceCages fills it.
	/// </summary>
	public Dictionary<int, bool> FreeCageSlots = new Dictionary<int, bool>();

	void Start () {
		
		AdMob.StopAdMob ();
		// The player is looked up by tag, replacing any value set in the inspector.
		Player = GameObject.FindWithTag("Player");
		AttackButton.GetComponent<DialogButton>().TouchDown_Click_Event += AttackButtonClickListener;
		AttackButton.GetComponent<DialogButton>().TouchUp_Click_Event += AttackButtonUpClickListener;


	

		/* 
		 * Initialize game settings 
		 */
		StaticVariables.reset();

		mAudioScript = GameObject.Find("Main Camera").GetComponent<AudioScript>();

		// Runs after StaticVariables.reset, so the level starts with all counters at zero.
		InitializeLevel();
		mAudioScript.playMusic(-1);

	}
	void InitializeLevel()
	{
		
		// Same as indexing LevelCounter - 1. A LevelCounter outside 1..Length leaves the player
		// where the scene placed it.
		for(int i=0;i< DinoPositions.Length;i++)
		{
			if(i == StaticVariables.LevelCounter -1)
			{
				Player.transform.position = DinoPositions[i].position;
				Player.transform.rotation = DinoPositions[i].rotation;
			}
			
		}
		// Exactly one objective is active when LevelCounter lies in 1..Length. Otherwise every
		// objective is disabled.
		for(int j=0;j< Objectives.Length;j++)
		{
			if(j == StaticVariables.LevelCounter -1)
			{
				Objectives[j].SetActive(true);
			}
			else
			{
				Objectives[j].SetActive(false);
			}
			
		}

		// Each of levels 1 to 10 sets its texts, Points and targetTime. Any other value leaves
		// Points and targetTime at their default of 0.
		if(StaticVariables.LevelCounter == 1)
		{
			ObjText.text = "Get 300 Points!!";
			ObjText2.text = string.Empty;
			TotalScore.text = "/300";
			Points = 300;
			targetTime = 120;
		}
		if(StaticVariables.LevelCounter == 2)
		{
			ObjText.text = "Hit 30 Trees!!";
			ObjText2.text = string.Empty;
			TotalScore.text = "/30";
			Points = 30;
			targetTime = 90;
		}
		if(StaticVariables.LevelCounter == 3)
		{
			ObjText.text = "Find and Rescue Dino!!";
			ObjText2.text = string.Empty;
			TotalScore.text = "/1";
			Points = 1;
			targetTime = 120;
			PlaceCages();
		}
		if(StaticVariables.LevelCounter == 4)
		{
			ObjText.text = "Find and Hit!!";
			ObjText2.text = "5 Cars";
			TotalScore.text = "/5";
			Points = 5;
			targetTime = 120;
		}
		if(StaticVariables.LevelCounter == 5)
		{
			ObjText.text = "Get 500 Points!!";
			ObjText2.text = "and Rescue the Dino";
			TotalScore.text = "/500";
			Points = 500;
			targetTime = 120;
		}
		if(StaticVariables.LevelCounter == 6)
		{
			ObjText.text = "Get 700 Points!!";
			ObjText2.text = string.Empty;
			TotalScore.text = "/700";
			Points = 700;
			targetTime = 120;
		}

		if(StaticVariables.LevelCounter == 7)
		{
			ObjText.text = "Hit 50 Trees!!";
			ObjText2.text = string.Empty;
			TotalScore.text = "/50";
			Points = 50;
			targetTime = 120;
		}

		if(StaticVariables.LevelCounter == 8)
		{
			ObjText.text = "Find and Rescue";
			ObjText2.text = "3 Dino !!";
			TotalScore.text = "/3";
			Points = 3;
			targetTime = 120;
			PlaceCages();
		}

		if(StaticVariables.LevelCounter == 9)
		{
			ObjText.text = "Get 1000 Points";
			ObjText2.text = "and Rescue the Dino!!";
			TotalScore.text = "/1000";
			Points = 1000;
			targetTime = 120;
		}

		if(StaticVariables.LevelCounter == 10)
		{
			ObjText.text = "Get 1200 Points";
			ObjText2.text = "and Rescue the Dino!!";
			TotalScore.text = "/1200";
			Points = 1200;
			targetTime = 120;
		}

	}
	/// <summary>
	/// Marks every slot free, then places Points cages. For each cage it draws random indices until
	/// it finds a free slot and marks that slot taken. Points must not exceed CagePosition.Length,
	/// because the retry loop only exits on a free slot. A second call on the same component would
	/// add keys that already exist.
	/// </summary>
	void PlaceCages()
	{
		for(int i=0;i<CagePosition.Length;i++){
			FreeCageSlots.Add(i, true);
		}
		for(int i=0;i<Points;i++)
		{
			// The integer Random.Range excludes its upper bound, so this yields 0..Length-1. The
			// retry below uses Count, which equals Length after the fill loop. For example, with 5
			// positions and 3 cages, the third pick retries until it hits one of the 3 slots still
			// free.
			PositionIndex = Random.Range(0, CagePosition.Length);
			while (!FreeCageSlots[PositionIndex])
			{
				PositionIndex = Random.Range(0, FreeCageSlots.Count);
			}
			FreeCageSlots[PositionIndex] = false;
			Instantiate(Cage,CagePosition[PositionIndex].position,CagePosition[PositionIndex].rotation);
		}
	}
	void AttackButtonClickListener(GameObject sender)
	{
		mAudioScript.playButtonClickSound();
	}
	
	/// <summary>
	/// Hides the guide arrow, plays sound 12 and starts the legacy "bite" animation. Levels 5, 9
	/// and 10 wait for "bite" to finish before showing the arrow again.
	/// </summary>
	void AttackButtonUpClickListener(GameObject sender)
	{
		Arrow3d.SetActive(false);
		mAudioScript.playMusic(12);
		Player.animation.Play("bite"); 
		
	}
	/* 
	 * Game Timer: Check how time remains and if player fails, last level, or next page
	 */
	void Update () {

		Player = GameObject.FindGameObjectWithTag("Player");
		// When any overlay is showing, gameplay buttons are hidden and GameExit is false. The else
		// branch runs whenever none of them is active.
		if(ObjSuccess.activeInHierarchy || PauseScreen.activeInHierarchy || ObjFail.activeInHierarchy || Objective.activeInHierarchy)
		{
			StaticVariables.GameExit =false;
			Buttons.SetActive(false);
		}

		else if(!ObjSuccess.activeInHierarchy || !PauseScreen.activeInHierarchy || !ObjFail.activeInHierarchy || !Objective.activeInHierarchy)
		{
			StaticVariables.GameExit =true;
			Buttons.SetActive(true);
		}
		if(!PauseScreen.activeInHierarchy && !Objective.activeInHierarchy && !ObjSuccess.activeInHierarchy && !ObjFail.activeInHierarchy  ){
			// The timer runs only while no overlay is active, and it follows Time.deltaTime, so it
			// scales with Time.timeScale.
			targetTime -= Time.deltaTime;
		}

		if(targetTime <=0.0f)
		{
			targetTime =0.0f;
		}
		
		TimeText.text = ToClockText(targetTime);
		
		// Levels 1 and 6 compare the score, and they count a win only while time remains.
		if(StaticVariables.LevelCounter == 1 || StaticVariables.LevelCounter == 6)
		{
			ScoreText.text =StaticVariables.mScore.ToString();
			if(Points <=  StaticVariables.mScore && targetTime > 0.0f)
			{
				WinAnimPlay();
			}
		}
		
		// Levels 2, 4 and 7 measure progress with CarCounter.
		if(StaticVariables.LevelCounter == 2 || StaticVariables.LevelCounter == 4 || StaticVariables.LevelCounter == 7)
		{
			ScoreText.text =StaticVariables.CarCounter.ToString();
			if(Points <= StaticVariables.CarCounter)
			{
				WinAnimPlay();
			}
		}
		// While dinos remain, the player's first child is shown and the arrow is aimed at an
		// object tagged "Cage", so one must exist. Arrow3d is then re-fetched by tag for the next
		// frame.
		if(StaticVariables.LevelCounter == 3 || StaticVariables.LevelCounter == 8)
		{
			ScoreText.text =StaticVariables.DinoCounter.ToString();
			if(Points > StaticVariables.DinoCounter)
			{
				Player.transform.GetChild(0).gameObject.SetActive(true);
				Arrow3d.transform.LookAt(GameObject.FindWithTag("Cage").transform);
				Arrow3d = GameObject.FindWithTag("Arrow");
			}
			if(Points <= StaticVariables.DinoCounter)
			{
				Player.transform.GetChild(0).gameObject.SetActive(false);
				WinAnimPlay();
			}
		}
		// In levels 5, 9 and 10, reaching the score spawns one cage at a random position. The
		// arrow guides the player while no dino is rescued and no bite is playing, and the win
		// waits for CheckPointNow.
		if(StaticVariables.LevelCounter == 5 || StaticVariables.LevelCounter == 9 || StaticVariables.LevelCounter == 10)
		{
			ScoreText.text =StaticVariables.mScore.ToString();
			if(Points <=  StaticVariables.mScore)
			{
				if(onePos){
					onePos = false;
					int index = Random.Range(0, CagePosition.Length);
					Instantiate(Cage,CagePosition[index].position,CagePosition[index].rotation);
				}
				if(!Player.animation.IsPlaying("bite") && Points > StaticVariables.DinoCounter)
				{
					Player.transform.GetChild(0).gameObject.SetActive(true);
					Arrow3d.transform.LookAt(GameObject.FindWithTag("Cage").transform);
					Arrow3d = GameObject.FindWithTag("Arrow");
				}
				if(StaticVariables.CheckPointNow)
				{
					Player.transform.GetChild(0).gameObject.SetActive(false);
					WinAnimPlay();
				}
			}
		}
		// This branch repeats every frame while the timer is zero, queuing another ObjFailNow each
		// time. oneTimeAd keeps the ad to one.
		if(targetTime <= 0.0f)
		{
			StaticVariables.GameExit = false;
			Player.animation.Play("idle"); 
			Invoke("ObjFailNow",1.0f);
		}
	}
	/// <summary>
	/// Unlocks the next level only if it exists and is not yet unlocked. SelectedLevel 3 with
	/// UnlockedLevels 3 stores 4, and UnlockedLevels 6 stays unchanged. With 10 objectives, level
	/// 10 gives 11, which is over the cap, so nothing is stored. Callers invoke this every frame
	/// while the target holds, and each call queues the panel again.
	/// </summary>
	void WinAnimPlay()
	{
		StaticVariables.GameExit = false;

		int curr_level = PlayerPrefs.GetInt("SelectedLevel");
		int new_level = curr_level +1;
		int unlocked_levels = PlayerPrefs.GetInt("UnlockedLevels");
		
		if(new_level <= Objectives.Length && unlocked_levels < new_level )
		{
			PlayerPrefs.SetInt("UnlockedLevels", new_level);
		}
		
		Invoke("ObjSuccessNow",2.0f);
	}
	/// <summary>
	/// Restarts AdMob, which Start stopped, just before showing the interstitial.
	/// </summary>
	void ObjSuccessNow()
	{
		ObjSuccess.SetActive(true);
		if(oneTimeAd)
		{
			AdMob.StartAdMob ();
			oneTimeAd = false;
			AdMob.showInterstitial();
		}
	}

	void ObjFailNow()
	{
		ObjFail.SetActive(true);
		if(oneTimeAd)
		{
			AdMob.StartAdMob ();
			oneTimeAd = false;
			AdMob.showInterstitial();
		}
	}
	/// <summary>
	/// The cast binds before the division. For example, 125.7 gives minutes (int)125.7 / 60 = 2 and
	/// seconds 5.7 truncated to 5, so the result is "02:05".
	/// </summary>
	private string ToClockText(float seconds)
	{
		float seconds2 = seconds % 60;
		
		int minutes = (int)seconds / 60;
		return ToDualDigit(minutes) + ":" + ToDualDigit((int)seconds2)  ;
	}
	/// <summary>
	/// Drops the seconds part when it is zero. 120 gives "02Minutes" and 90 gives "01Min, 30Sec".
	/// </summary>
	private string ToMinutesSeconds(float seconds)
	{
		float seconds2 = seconds % 60;
		
		int minutes = (int)seconds / 60;
		if(!ToDualDigit((int)seconds2).Equals("00"))
		{
		return ToDualDigit(minutes) + "Min, " + ToDualDigit((int)seconds2) +"Sec";
		}
		
		return ToDualDigit(minutes) + "Minutes" ;
	}
	/// <summary>
	/// Pads values below 10 with a leading zero, so 7 becomes "07" and 12 stays "12".
	/// </summary>
	private string ToDualDigit(int value)
	{
		if (value < 10)
			return "0" + value;
		else
			return string.Empty + value;
	}
}
