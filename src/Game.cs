/*
 * Drives a jump-and-flip game session. It spawns a player prefab at the current jump's spawn point
 * and, in each LateUpdate, tracks body rotation and the chosen trick moves to build a running
 * score and combo text. Rigidbody speeds then decide whether the jump landed on the finish,
 * crashed or missed. Level layout comes from tagged spawn and finish parents, paired by index into
 * Spawns and Finishes, and the 1-based JumpNumber picks the active pair. Outcomes start coroutines
 * that show panels, whose buttons call NextJump, JumpAgain or SetUpGame to move on. Classic mode
 * keeps per-jump best scores; arcade mode adds health, a growing multiplier and a per-level total,
 * all stored in PlayerPrefs.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using SA.Common.Pattern;
using System.Collections.Generic;
using UnityEngine.Audio;

public class Game : MonoBehaviour {

	/// <summary>
	/// Integer mode ids compared against gameMode; only these two values are tested anywhere in
	/// this class.
	/// </summary>
	public static class TypeOfGame
	{
		public const int Classic = 0;
		public const int Arcade = 1;
	}

	public string levelKey = string.Empty;
	public bool menuFirstTime = true;
	public Image blackfadeimage;

	public GameObject HealthGroup;
	public GameObject healthBar;
	public GameObject healthBarBoarder;
	public GameObject classicmodeuibuttons;
	public GameObject healthHeart;
	public int gameMode;

	/// <summary>
	/// Counts navigation and retry actions; once it reaches 15, a crash or reset shows a banner and
	/// it returns to 0.
	/// </summary>
	public int adEvents;
	public float runningtotalscore;
	public int howManyUnlocks;
	public int vidsWatched;
	public DateTime startUnlockTimer;
	public TimeSpan unlockTimeSpan;
	/// <summary>
	/// Raised while the player is on the current finish trigger; while it is true, LateUpdate adds
	/// frame time to finishTimer, and NextJump and JumpAgain clear it.
	/// </summary>
	public	bool onFinishTrigger = false;
	public bool onCheckpoint = false;

	public ChartboostExample chartboostexamplescript;
	public int jumpcount;
	public int jumpsinjump;

	public Camera1 CameraScript;
	public Jump JumpScript;					// scripts
	public GameObject Player;
	public GameObject jumpFinish;
	public GameObject prefab;
	public GameObject playerHead;
	
	/// <summary>
	/// Spawns and Finishes are parallel arrays with jumpcount entries, indexed by JumpNumber - 1,
	/// and are rebuilt by SetUpGame for each level.
	/// </summary>
	public GameObject[] Spawns;
	public GameObject[] Finishes;			// gameobjects
	public GameObject[] objects;
	public GameObject[] checkPoints;
	public GameObject tutorialcompletePanel;
	public int objectCount;

	public Quaternion[] transformRot;
	public Vector3[] transformPos;

	/// <summary>
	/// JumpNumber is 1-based, so array lookups subtract one; moveNumber holds the last scored move
	/// index 0-9, and 10 means no move yet.
	/// </summary>
	public int JumpNumber = 1;
	public int Level = 1;
	public int LevelOnForMenu = 1;
	public int moveNumber = 10;

	/// <summary>
	/// Moves2 is Moves1 shifted up by one with "None" at index 0, matching the way move2Num is
	/// offset by one from move1Num.
	/// </summary>
	public string[] Moves1;
	public string[] Moves2;
	/// <summary>
	/// True until the first move name of a jump is written, so the first name is set without the "
	/// + " joiner.
	/// </summary>
	public bool FirstText = true;

	public int Move1;
	public int Move2;
	public Text move1label;
	public Text move2label;
	public int move1Num;
	public int move2Num;

	/// <summary>
	/// fliprotation is the signed total of body rotation since spawn in degrees; positive totals
	/// are scored as backflips and negative totals as frontflips.
	/// </summary>
	public float fliprotation;
	public float currentRotation;
	public float oldRotation;

	public float jumpScore;
	public float levelArcadeScore;
	public Text rotationLabel;
	public Text scoreLabel;
	public Text scoretitlelabel;
	public Text comboLabel;
	/// <summary>
	/// Measure gates landing detection and is cleared once a result is handled; countScore gates
	/// MoveScore so moves add points only during a live jump.
	/// </summary>
	public bool Measure = false;
	public bool countScore = false;

	/// <summary>
	/// Number of flips already awarded this jump (0-3), so each flip tier pays out once.
	/// </summary>
	public int Backflips;
	public int Frontflips;
	public float timer;
	public GameObject inGamePanel;

	public string LEADERBOARD_ID;
	public float finishTimer;

	public Sprite[] trickbuttonSprites;
	public Image move1Image;
	public Image move2Image;
	public CanvasGroup inGamePanelCG;
	public GameObject inGamePanelJumpButton;
	public LandedPanel LandedPanelScript;
	public GameOverArcadePanel1 GameOverPanelScript;

	public string movesString;
	public string flipString;
	public Vector3 combolabelPoint;
	public Vector3 scorelabelPoint;

	public AudioMixer mixer;

	public Unlock unlockScript;
	public GameObject leaderboardPanel;
	public PlayServiceCustomLBNew playServiceScript;
	public GameObject gameoverpanelobject;
	bool gameOver = false;

	public AudioClip arcadelevelwinsound;
	/// <summary>
	/// Start and end values for the arcade score tick-up tweens; the *nowfordisplay fields are the
	/// ones DOTween animates and the label callbacks read.
	/// </summary>
	private float jumpscorebeforemulti;
	private float jumpscorenowfordisplay;
	private float jumpscoreaftermulti;
	private float arcadescorebeforejumpadd;
	private float arcadescorenowfordisplay;
	private float arcadescoreafterjumpadd;

	/// <summary>
	/// Starts at 1, rises by 0.5 for each completed jump and falls by 0.5 per crash, never below 1.
	/// </summary>
	public float scoreMultiplier = 1;
	public Text multiplierLabel;
	public GameObject multilabelborder;
	public Text highScoreLabel;
	public string key;
	public string key2; 
	public string key3arcade;
	public string key4arcade;

	public bool wonArcade;

	public Button ForwardJumpButton;
	public Button BackJumpButton;
	public CanvasGroup otherButtonsCG;

	public GameObject monolith;
	public HowToMonolith monolithScript;

	public AudioClip next;
	public AudioClip startfromtutorial;
	public AudioClip jumpcomplete;
	public AudioClip arcadenextjump;
	public AudioClip healthBoost;
	public AudioClip healthLost;
	public AudioClip gameOverClip;
	public GameObject SettingsPanell;
	public GameObject LevelSelectPanel;
	public GameObject ArcadeLevelSelectPanel;
	public GameObject titlePanel;
	public GameObject[] menuplayers;
	public int menuplayerscount;

	public GameObject jumpstartlabel;
	public AndroidAdMobBannerInterstitial interstitscript;


	//checkpoints
	public int checkPointCount;
	public int checkPointsReached;
	public Text checkPointUINumber;
	public Text checkLabel;

	//trick buttons
	public Button switchButton;
	public Button move1;
	public Button move2;

	/// <summary>
	/// Star thresholds per [level, jump, slot] and per [arcade level, slot], filled in Start.
	/// </summary>
	public int[,,] LevelStarScores = new int[8, 10, 4];
	public int[,] ArcadeLevelStarScores = new int[8, 4];

	void Start()
	{
		// Volume prefs are applied only after the settings have saved them. A stored 0 maps to
		// -80; otherwise the mixer gets 20 times the natural log, for example 0.5 gives about
		// -13.9 and 1 gives 0.
		if (PlayerPrefs.HasKey("musicvolumeprefs"))
		{
			if (PlayerPrefs.GetFloat("musicvolumeprefs") == 0)
			{
				Debug.Log("Music Vol" + PlayerPrefs.GetFloat("musicvolumeprefs"));
				mixer.SetFloat("MusicVolume", -80f);
			}
			else
			{
				mixer.SetFloat("MusicVolume", Mathf.Log(PlayerPrefs.GetFloat("musicvolumeprefs")) * 20);
			}
			// The FX value is read only inside the music-key check, so it is applied only once the
			// music key exists.
			if (PlayerPrefs.GetFloat("fxvolumeprefs") == 0)
			{
				mixer.SetFloat("FXXVolume", -80f);
			}
			else
			{
				mixer.SetFloat("FXXVolume", Mathf.Log(PlayerPrefs.GetFloat("fxvolumeprefs")) * 20);
			}

		}

		howManyUnlocks = PlayerPrefs.GetInt("howManyUnlocks", 0);
		// The unlock timer start is kept as a DateTime binary value written as a string; on first
		// run it is set to now and saved.
		if (PlayerPrefs.GetString("PrefsTime", string.Empty) != string.Empty)
		{
			startUnlockTimer = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("PrefsTime")));
		}
		else
		{
			startUnlockTimer = DateTime.Now;
			PlayerPrefs.SetString("PrefsTime", startUnlockTimer.ToBinary().ToString());
		}

		// Home positions of the two labels, captured so the fly-away tweens in killComboText and
		// addArcadeComboText can put them back.
		combolabelPoint = comboLabel.transform.position;
		scorelabelPoint = scoreLabel.transform.position;

		LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";
		// GameObject.Find returns only active objects, so the in-game panel must be active at
		// start for this lookup to succeed.
		inGamePanel = GameObject.Find("InGamePanel");
		inGamePanel.SetActive(false);
		JumpNumber = 1;
		jumpcount = 8;
		Moves1 = new string[10];
		Moves2 = new string[11];

		Moves1[0] = "Tuck";								//move list 1
		Moves1[1] = "Pike";
		Moves1[2] = "Scissor";
		Moves1[3] = "Knee Tuck";
		Moves1[4] = "Layout";
		Moves1[5] = "Super";
		Moves1[6] = "Stretched Pike";
		Moves1[7] = "Viper";
		Moves1[8] = "Plank";
		Moves1[9] = "Bolt";

		Moves2[0] = "None";								//move list 2
		Moves2[1] = "Tuck";
		Moves2[2] = "Pike";
		Moves2[3] = "Scissor";
		Moves2[4] = "Knee Tuck";
		Moves2[5] = "Layout";
		Moves2[6] = "Super";
		Moves2[7] = "Stretched Pike";
		Moves2[8] = "Viper";
		Moves2[9] = "Plank";
		Moves2[10] = "Bolt";


		//define arrays for star scores
		//define 3d array for star ratings per level and per jump
		for (int l = 0; l <= 7; l++)
		{
			for(int j = 0; j <= 9; j++)
			{
				for (int s = 0; s <= 3; s++)
				{
					if(s == 0)
					{
						LevelStarScores[l, j, s] = 100;
						ArcadeLevelStarScores[l, s] = 450;
					}
					if (s == 1)
					{
						LevelStarScores[l, j, s] = 300;
						ArcadeLevelStarScores[l, s] = 1050;
					}
					if (s == 2)
					{
						LevelStarScores[l, j, s] = 400;
						ArcadeLevelStarScores[l, s] = 2500;
					}
					if (s ==3)
					{
						LevelStarScores[l, j, s] = 2;
						ArcadeLevelStarScores[l, s] = 2;
					}
				}

			}
		}		
		
// The first three jumps of level index 0 then get lower second and third thresholds (200 and 300)
// in place of the defaults.
LevelStarScores[0,0,0] = 100;
LevelStarScores[0,0,1] = 200;
LevelStarScores[0,0,2] = 300;

LevelStarScores[0,1,0] = 100;
LevelStarScores[0,1,1] = 200;
LevelStarScores[0,1,2] = 300;

LevelStarScores[0,2,0] = 100;
LevelStarScores[0,2,1] = 200;
LevelStarScores[0,2,2] = 300;

	}

	void Awake()
	{
	}



	void LateUpdate () 
	{
		// The neck/chest object is looked up by name each frame while a player exists.
		if (Player)
		{
			playerHead = GameObject.Find("NeckChest");
		}

		if (playerHead && JumpScript) // is flipping
		{
			if (JumpScript.lowerBody)
			{
				currentRotation = JumpScript.lowerBody.gameObject.transform.rotation.eulerAngles.z;
			}	
	
			// eulerAngles.z wraps within 0-360, so crossing zero would look like a jump of nearly
			// a full turn. When old is 10 and current is 350, the delta becomes 350-10-360 = -20.
			// When old is 350 and current is 10, it becomes 360+(10-350) = 20. Otherwise the plain
			// difference is used.
			if (currentRotation > 200f && oldRotation < 100f)
			{			
				fliprotation += currentRotation - oldRotation - 360f;
			} else 
			if (currentRotation < 100f && oldRotation > 200f)
			{
				fliprotation += 360f + (currentRotation - oldRotation);
			} else 
			{
				fliprotation += currentRotation - oldRotation;
			}
			
			oldRotation = currentRotation;	
			
		}
		
		// Trick names, single and multiple
		if (fliprotation > 200f && JumpScript.isReadyToJump && Backflips == 0)
		{
			flipString = " BackFlip";
			Backflips = 1;
			jumpScore = jumpScore + 200f;		
			scoreLabel.text = Mathf.RoundToInt(jumpScore).ToString();
			comboLabel.text = movesString + flipString;
		}
		
		if (fliprotation > 600f && JumpScript.isReadyToJump && Backflips == 1)
		{	
			Debug.Log("Double");
			// Replace upgrades the flip name in place, so the combo text shows only the highest
			// tier reached.
			flipString = flipString.Replace("BackFlip", "Double Backflip");
			Backflips = 2;
			jumpScore = jumpScore + 300f;		
			scoreLabel.text = Mathf.RoundToInt(jumpScore).ToString();
			comboLabel.text = movesString + flipString;
			
		}
		
		if (fliprotation > 900f && JumpScript.isReadyToJump && Backflips == 2)
		{	
			Debug.Log("Triple");
			flipString = flipString.Replace("Double Backflip", "Triple Backflip");
			Backflips = 3;
			jumpScore = jumpScore + 1000f;		
			comboLabel.text = movesString + flipString;
			scoreLabel.text = Mathf.RoundToInt(jumpScore).ToString();
		}	
		
		if (fliprotation < -200f && JumpScript.isReadyToJump && Frontflips == 0)
		{
			flipString = " Frontflip";
			Frontflips = 1;
			jumpScore = jumpScore + 300f;		
			scoreLabel.text = Mathf.RoundToInt(jumpScore).ToString();
			comboLabel.text = movesString + flipString;
		}
		
		if (fliprotation < -600f && JumpScript.isReadyToJump && Frontflips == 1)
		{
			Debug.Log("Double");
			flipString = flipString.Replace("Frontflip", "Double Frontflip");
			Frontflips = 2;
			jumpScore = jumpScore + 400f;		
			scoreLabel.text = Mathf.RoundToInt(jumpScore).ToString();
			comboLabel.text = movesString + flipString;	
		}
		
		if (fliprotation < -900f && JumpScript.isReadyToJump && Frontflips == 2)
		{	
			Debug.Log("Triple");
			flipString = flipString.Replace("Double Frontflip", "Triple Frontflip");
			Frontflips = 3;
			jumpScore = jumpScore + 1000f;		
			scoreLabel.text = Mathf.RoundToInt(jumpScore).ToString();
			comboLabel.text = movesString + flipString;
		}
		

		if (JumpScript)         // Track moves
		{
			// Step 3 scores the first trick slot and step 4 the second. move2Num is compared one
			// higher than move1Num because Moves2 keeps "None" at index 0, so move2Num 1 means
			// Tuck.
			if (JumpScript.step == 3 && JumpScript.isReadyToJump || JumpScript.step == 4 && JumpScript.isReadyToJump )
			{
				// Each branch scores the held move every frame through MoveScore and appends its
				// name only when it differs from the previous one. Tuck, Pike, Tuck gives "Tuck +
				// Pike + Tuck"; holding Pike does not repeat it.
				if (move1Num == 0 && JumpScript.step == 3 || move2Num == 1 && JumpScript.step == 4)
				{   
					MoveScore(0);
					if (moveNumber != 0) 
					{
						if (FirstText == true)					
						{
							movesString = "Tuck";
							FirstText = false;
						} else
						{
							movesString = movesString + " + Tuck";
						}
					}
					moveNumber = 0;	
				}
				if (move1Num == 1 && JumpScript.step == 3 || move2Num == 2 && JumpScript.step == 4)
				{
					MoveScore(1);
					if (moveNumber != 1)     
					{				
						if (FirstText == true)					
						{
							movesString = "Pike";
							FirstText = false;
						} else
						{
							movesString = movesString + " + Pike";
						}	
						moveNumber = 1;
					}
				}
				if (move1Num == 2 && JumpScript.step == 3 || move2Num == 3 && JumpScript.step == 4)
				{
					MoveScore(2);
					if (moveNumber != 2) 
					{
						if (FirstText == true)					
						{
							movesString = "Scissor";
							FirstText = false;
						} else
						{
							movesString = movesString + " + Scissor";
						}
						moveNumber = 2;
					}
				}
				if (move1Num == 3 && JumpScript.step == 3 || move2Num == 4 && JumpScript.step == 4)
				{
					MoveScore(3);
					if (moveNumber != 3) 
					{
						if (FirstText == true)					
						{
							movesString = "Knee Tuck";
							FirstText = false;
						} else
						{
							movesString = movesString + " + Knee Tuck";
						}
						moveNumber = 3;	
					}
				}
				if (move1Num == 4 && JumpScript.step == 3 || move2Num == 5 && JumpScript.step == 4)
				{
					MoveScore(4);
					if (moveNumber != 4) 
					{
						if (FirstText == true)					
						{
							movesString = "Layout";
							FirstText = false;
						} else
						{
							movesString = movesString + " + Layout";
						}
						moveNumber = 4;	
					}
				}
				if (move1Num == 5 && JumpScript.step == 3 || move2Num == 6 && JumpScript.step == 4)
				{
					MoveScore(5);
					if (moveNumber != 5) 
					{
						if (FirstText == true)					
						{
							movesString = "Super";
							FirstText = false;
						} else
						{
							movesString = movesString + " + Super";
						}
						moveNumber = 5;	
					}
				}
				if (move1Num == 6 && JumpScript.step == 3 || move2Num == 7 && JumpScript.step == 4)
				{
					MoveScore(6);
					if (moveNumber != 6) 
					{
						if (FirstText == true)					
						{
							movesString = "Stretched Pike";
							FirstText = false;
						} else
						{
							movesString = movesString + " + Stretched Pike";
						}
						moveNumber = 6;	
					}
				}
				if (move1Num == 7 && JumpScript.step == 3 || move2Num == 8 && JumpScript.step == 4)
				{
					MoveScore(7);
					if (moveNumber != 7) 
					{
						if (FirstText == true)					
						{
							movesString = "Viper";
							FirstText = false;
						} else
						{
							movesString = movesString + " + Viper";
						}
						moveNumber = 7;	
					}
				}
				if (move1Num == 8 && JumpScript.step == 3 || move2Num == 9 && JumpScript.step == 4)
				{
					MoveScore(8);
					if (moveNumber != 8) 
					{
						if (FirstText == true)					
						{
							movesString = "Plank";
							FirstText = false;
						} else
						{
							movesString = movesString + " + Plank";
						}
						moveNumber = 8;	
					}
				}
				if (move1Num == 9 && JumpScript.step == 3 || move2Num == 10 && JumpScript.step == 4)
				{
					MoveScore(9);
					if (moveNumber != 9) 
					{
						if (FirstText == true)					
						{
							movesString = "Bolt";
							FirstText = false;
						} else
						{
							movesString = movesString + " + Bolt";
						}
						moveNumber = 9;	
					}				
				}
				
				comboLabel.text = movesString + flipString;
			}

			if (Player)
			{
				// A landing counts only when all of these hold: on the finish, measuring, the
				// chest almost at rest, a landing state, more than one second on the trigger, and
				// the results panel not yet shown. Clearing Measure keeps it from firing again.
				if (onFinishTrigger && Measure)
				{
					if (JumpScript.NeckChest.GetComponent<Rigidbody>().velocity.magnitude < 0.02 && JumpScript.isLanding && finishTimer > 1 && !leaderboardPanel.activeSelf)          //landed
					{
						if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
						{
							// The submitted value is the jump score times the multiplier; in
							// arcade mode a second leaderboard picked by Level gets the level
							// total plus this jump.
							GooglePlayManager.Instance.SubmitScoreById(LEADERBOARD_ID, Mathf.RoundToInt(jumpScore * scoreMultiplier), "");
						if (gameMode == TypeOfGame.Arcade)
						{
							GooglePlayManager.Instance.SubmitScoreById(playServiceScript.leaderboards[Level], Mathf.RoundToInt(levelArcadeScore + (jumpScore * scoreMultiplier)), "");
							Debug.Log("Submitting Score" +  playServiceScript.leaderboards[Level] + Mathf.RoundToInt(levelArcadeScore + (jumpScore * scoreMultiplier)).ToString());

						}
					} 
					else
					{
							Debug.Log("not Submitting Score" + playServiceScript.leaderboards[Level] + Mathf.RoundToInt(levelArcadeScore + (jumpScore * scoreMultiplier)).ToString());
						
					}
						Measure = false;
						countScore = false;						
						// Level 0 goes to the tutorial panel; other levels lock the jump UI and
						// hand off to the unlock check.
						if (Level == 0)
						{
							StartCoroutine(tutorialCompleteSequence());
						} else
						{
							inGamePanelCG.interactable  = false;
							inGamePanelJumpButton.SetActive(false);
							unlockScript.checkUnlock();
						}
						Debug.Log("Success");
					}
				
				}

				// A crash counts once the back foot is almost still while crashing. It lowers the
				// multiplier and either ends the arcade run when health has reached zero or
				// respawns the same jump, showing a banner every 15 ad events unless ad-free is
				// set.
				if (JumpScript.backFoot.GetComponent<Rigidbody>().velocity.magnitude < 0.08 && JumpScript.isCrashing && !gameOver)     // crashed
				{
					EnableButtons2();
					Measure = false;
					Backflips = 0;
					Frontflips = 0;
					moveNumber = 10;
					Debug.Log("Crashed" + PlayerPrefs.GetInt("Flops", 0).ToString());
					lowermultiplier();
					if (dead && !gameOver)
					{
						gameOver = true;

						GameOverPanelScript.winnerBool = false;
						StartCoroutine(GameOverSequenceArcade());

					} else
					if (!gameOver)
					{
						if(PlayerPrefs.GetInt("isAdFree", 0) == 0 && adEvents >= 15)
					{
						Debug.Log("FireBanner" + PlayerPrefs.GetInt("Flops", 0).ToString());
						adEvents  = 0;
						interstitscript.ShowBanner();
						}
						JumpAgain(JumpNumber);
					}
					
			}

				// A landing away from the finish with the chest nearly still counts as a miss: the
				// same jump is respawned and the combo text is faded out.
				if (JumpScript.NeckChest.GetComponent<Rigidbody>().velocity.magnitude < 0.04 && JumpScript.isLanding && !onFinishTrigger)    // Missed 
				{
					Measure = false;
					JumpAgain(JumpNumber);
					Backflips = 0;
					Frontflips = 0;
					moveNumber = 10;
					StartCoroutine(killComboText());
					Debug.Log("Missed");

				}

				

				
			}

		}

		// finishTimer grows only while on the finish trigger and is set back to 0 by the next-jump
		// paths, giving the one-second settle check above.
		if (onFinishTrigger)
		{
			finishTimer = finishTimer + Time.deltaTime;
		}
	}		//Late Update

	/// <summary>
	/// Chooses the completion sequence by mode; it is public so outside code can start it when a
	/// jump completes.
	/// </summary>
	public void startCompleteCoroutine()
	{
		if (gameMode == TypeOfGame.Classic)
		{
			StartCoroutine(jumpCompleteSequence());
		}
		else
		{
			StartCoroutine(jumpCompleteSequenceArcade());
		}
	}

	public void jumpclicked()
	{
		Debug.Log("Jump Clicked");
		JumpScript.jumpclicked = true;
	}


	/// <summary>
	/// Freezes the player script and the jump UI, then shows the results panel after 0.75 seconds.
	/// </summary>
	IEnumerator jumpCompleteSequence()
	{
		JumpScript.enabled = false;
		source.PlayOneShot(jumpcomplete);
		playServiceScript.LoadScore();
		inGamePanelCG.interactable = false;
		inGamePanelJumpButton.SetActive(false);
		yield return new WaitForSeconds(0.75f);
		leaderboardPanel.SetActive(true);
		

		yield return null;
	}

	/// <summary>
	/// The arcade success path gives health from the raw jump score (score/50, so 500 gives +10)
	/// and starts the score fly-in. The tenth jump ends the level as a win: it adds the score,
	/// raises the multiplier, saves prefs and opens the game-over panel. Any other jump moves
	/// straight on through NextFromArcadeSuccessPanel, which adds the score itself.
	/// </summary>
	IEnumerator jumpCompleteSequenceArcade()
	{

		JumpScript.enabled = false;
		source.PlayOneShot(jumpcomplete);
		playServiceScript.LoadScore();
		inGamePanelCG.interactable = false;
		inGamePanelJumpButton.SetActive(false);
		if(Level < 10)
		{
			AddHealth(jumpScore);
		}
		//tick up arcade level scoreLabel
		StartCoroutine(addArcadeComboText());
		
		yield return new WaitForSeconds(0.75f);
		Debug.Log("JumpNumber " + JumpNumber);

		if (JumpNumber == 10)
		{
			levelArcadeScore = levelArcadeScore + (jumpScore * scoreMultiplier);
			scoreMultiplier = scoreMultiplier + 0.5f;
			CheckOverAllHighMultiplier();

			GameOverPanelScript.winnerBool = true;
			ScoretoPrefs();
			StartCoroutine(GameOverSequenceArcade());
			
		} else
		{
			NextFromArcadeSuccessPanel();
		}
		//level up/retry
		yield return null;
	}

	/// <summary>
	/// Shared by arcade win and loss; winnerBool, set by the caller beforehand, picks the sound,
	/// and the panel appears after 0.75 seconds.
	/// </summary>
	IEnumerator GameOverSequenceArcade()
	{
		JumpScript.enabled = false;
		if (GameOverPanelScript.winnerBool == true)
		{
			source.PlayOneShot(arcadelevelwinsound);
		} 
		else
		{
			source.PlayOneShot(gameOverClip);
		}
		playServiceScript.LoadScore();
		inGamePanelCG.interactable = false;
		inGamePanelJumpButton.SetActive(false);
		yield return new WaitForSeconds(0.75f);
		gameoverpanelobject.SetActive(true);

		yield return null;
	}

	public void startCoRoutinekilltext()
	{
		StartCoroutine(killComboText());
	}

	IEnumerator tutorialCompleteSequence()
	{
		JumpScript.enabled = false;
		inGamePanelCG.interactable = false;
		inGamePanelJumpButton.SetActive(false);
		yield return new WaitForSeconds(0.75f);
		tutorialcompletePanel.SetActive(true);

		yield return null;
	}
	
	/// <summary>
	/// The labels drop 300 units, turn red and fade over 0.8 seconds. After that wait, text,
	/// position, colour and alpha are restored and the flip state is cleared. FirstText is reset at
	/// once, so a new jump started during the wait begins its combo text afresh.
	/// </summary>
	IEnumerator killComboText()
	{
		Debug.Log("init");

		comboLabel.transform.DOLocalMoveY(-300f, 0.8f).SetEase(Ease.OutCubic);		

		comboLabel.DOColor(Color.red, 0.4f);
		comboLabel.DOFade(0f, 0.8f);
		scoreLabel.transform.DOLocalMoveY(-300f, 0.8f).SetEase(Ease.OutCubic);		
		scoreLabel.DOColor(Color.red, 0.4f);
		scoreLabel.DOFade(0f, 0.8f);
		FirstText = true;
		yield return new WaitForSeconds(0.8f);


		comboLabel.text = string.Empty;
		// Built from x and y only, so the restored position has z = 0 rather than the captured z.
		comboLabel.transform.position = new Vector3(combolabelPoint.x, combolabelPoint.y);

		comboLabel.color = Color.white;
		comboLabel.DOFade(1f, 0.01f);
		scoreLabel.text = string.Empty;
		scoreLabel.transform.position = new Vector3(scorelabelPoint.x, scorelabelPoint.y);

		scoreLabel.color = Color.white;
		scoreLabel.DOFade(1f, 0.01f);
		flipString = string.Empty;
		fliprotation = 0f;
	}


	/// <summary>
	/// The labels fly toward the high-score label while the level total counts up. For example, a
	/// level score of 1200, a jump of 400 and a multiplier of 1.5 count up to 1800 over 0.5
	/// seconds. After 2 seconds the labels are put back as in killComboText.
	/// </summary>
	IEnumerator addArcadeComboText()
	{
		//tweening scores here from combolabel and scorelabel iwth the scores at the current time (incase someone is fast)
		Debug.Log("init arcade text thing");

		comboLabel.transform.DOMove(highScoreLabel.transform.position, 2f).SetEase(Ease.OutCubic);
		comboLabel.transform.DOScale(Vector3.one * 0.5f, 1f).SetEase(Ease.OutCubic);
		comboLabel.DOFade(0f, 0.5f);
		scoreLabel.transform.DOMove(highScoreLabel.transform.position, 2f).SetEase(Ease.OutCubic);
		scoreLabel.transform.DOScale(Vector3.one * 1.5f, 1f).SetEase(Ease.OutCubic);
		scoreLabel.DOFade(0f, 0.4f);

		jumpscorebeforemulti = jumpScore;
		jumpscoreaftermulti = jumpScore * scoreMultiplier;
		jumpscorenowfordisplay = jumpScore;
		arcadescorebeforejumpadd = levelArcadeScore;
		arcadescoreafterjumpadd = arcadescorebeforejumpadd + jumpscoreaftermulti;
		arcadescorenowfordisplay = arcadescorebeforejumpadd;

		// OnUpdate callbacks copy the tweened value into the label each step, rounded to a whole
		// number.
		DOTween.To(() => jumpscorenowfordisplay, x => jumpscorenowfordisplay = x, jumpscorebeforemulti, 0.75f).OnUpdate(displayMultiScoretickup);
		FirstText = true;
		// Id 4 lets addtomultiplier and resetmultiplier complete this punch before starting their
		// own.
		multilabelborder.transform.DOPunchScale(new Vector3(0.1f, 0.1f, 0), 0.5f, 4, 0.5f).SetId(4);
		yield return new WaitForSeconds(0.25f);
		DOTween.To(() => arcadescorenowfordisplay, x => arcadescorenowfordisplay = x, arcadescoreafterjumpadd, 0.5f).OnUpdate(displayarcadelevelscoretickup);

		highScoreLabel.transform.DOPunchScale(Vector3.one * 0.5f, 0.8f, 2, 0.1f);


		yield return new WaitForSeconds(2f);


		comboLabel.text = string.Empty;
		comboLabel.transform.position = combolabelPoint;
		comboLabel.transform.localScale = Vector3.one;

		comboLabel.color = Color.white;
		comboLabel.DOFade(1f, 0.01f);
		scoreLabel.text = string.Empty;
		scoreLabel.transform.position = scorelabelPoint;
		scoreLabel.transform.localScale = Vector3.one;

		scoreLabel.color = Color.white;
		scoreLabel.DOFade(1f, 0.01f);
		flipString = string.Empty;
		fliprotation = 0f;
	}

	public void displayMultiScoretickup()
	{
		scoreLabel.text = Mathf.RoundToInt(jumpscorenowfordisplay).ToString();
	}

	public void displayarcadelevelscoretickup()
	{
		highScoreLabel.text = Mathf.RoundToInt(arcadescorenowfordisplay).ToString();
	}

	public void resetcombolabletext()
	{
		Debug.Log("Here");
		comboLabel.text = string.Empty;
	}

	public void SwitchCameras()
	{
		CameraScript.gameObject.GetComponent<MenuCamera>().enabled = false;
		CameraScript.enabled = true;
	}


	public void SwitchToMenuCameras()
	{
		CameraScript.gameObject.GetComponent<MenuCamera>().enabled = true;
		CameraScript.enabled = false;
	}

	/// <summary>
	/// Completes the border punch first so scale starts from one, shows the current multiplier,
	/// punches it, and schedules resetMultiLabel after 2 seconds to settle any leftover scale.
	/// </summary>
	public void addtomultiplier()
	{
		DOTween.Complete(4);
		multiplierLabel.transform.localScale = Vector3.one;
		multiplierLabel.text = scoreMultiplier.ToString() + "X";

		//punch up score
		multiplierLabel.transform.DOPunchScale((multiplierLabel.gameObject.transform.localScale * 0.75f), 0.5f, 1, 1);
		//turn off punch scale
		Invoke("resetMultiLabel", 2f);
	}

	public void resetMultiLabel()
	{
		multiplierLabel.gameObject.transform.localScale = Vector3.one;
	}

	public void resetmultiplier()
	{
		scoreMultiplier = 1;
		multiplierLabel.text = scoreMultiplier.ToString() + "X";
		DOTween.Complete(4);
		multiplierLabel.gameObject.transform.DOPunchScale((Vector3.one * -0.1f), 1f, 10, 1);
	}

	/// <summary>
	/// Steps down only above 1, for example 2.5 to 2.0; at 1 nothing changes. CompleteAll finishes
	/// every running tween, not just the label's.
	/// </summary>
	public void lowermultiplier()
	{
		if (scoreMultiplier > 1)
		{
			scoreMultiplier = scoreMultiplier - 0.5f;
			multiplierLabel.text = scoreMultiplier.ToString() + "X";
			DOTween.CompleteAll();
			multiplierLabel.gameObject.transform.DOPunchScale((Vector3.one * -0.1f), 1f, 10, 1);
		}

	}

	/// <summary>
	/// A move adds 50 the first frame it differs from the last scored move and then 80 points per
	/// second while held. For example, Tuck held for 1.5 seconds gives about 50 + 120. Nothing is
	/// added once landing starts or when countScore is off.
	/// </summary>
	public void MoveScore(int move)
	{
		if (JumpScript.isLanding == false && countScore == true)
		{
			if (moveNumber != move)
			{
				jumpScore = jumpScore + 50;
			}
			else
			{
				jumpScore = jumpScore + (Time.deltaTime * 80);
			}
			
			scoreLabel.text = Mathf.RoundToInt(jumpScore).ToString();
		}
	}

	/// <summary>
	/// Stores the rounded multiplied score when it beats the saved best, together with a tag like
	/// "L3J7" for where it was set. A missing key reads as 0.
	/// </summary>
	public void CheckOverAllHighScore()
	{
		float jScore = (jumpScore * scoreMultiplier);
		if (Mathf.RoundToInt(jScore) > PlayerPrefs.GetInt("OverallHighScore"))
		{
			PlayerPrefs.SetInt("OverallHighScore", Mathf.RoundToInt(jScore));
			string levelScoreString = "L" + Level + "J" + JumpNumber.ToString();
			PlayerPrefs.SetString("OverallHighScoreLevel", levelScoreString);
		}
	}

	public void CheckOverAllHighMultiplier()
	{
		if(scoreMultiplier > PlayerPrefs.GetFloat("OverallHighMultiplier"))
		{
			PlayerPrefs.SetFloat("OverallHighMultiplier", scoreMultiplier);
		}
	}

	/// <summary>
	/// Classic mode shows the stored best for this jump under the key "L{Level}J{JumpNumber}".
	/// Arcade mode resets the label to 0 only at the start of a level run, leaving the ticking
	/// total in place otherwise.
	/// </summary>
	public void GetJumpScoreFromPrefs()
	{
		key = "L" + Level + "J" + JumpNumber.ToString();
		Debug.Log(key);
		if (gameMode == TypeOfGame.Classic)
		{
			scoretitlelabel.text = "Jump High";
			highScoreLabel.text = PlayerPrefs.GetInt(key, 0).ToString();
		}
		else
		if (levelArcadeScore == 0)
		{
			scoretitlelabel.text = "Level Score";
			highScoreLabel.text = "0";
		}

	}

	/// <summary>
	/// The per-jump best uses the multiplied score and is skipped if the player is crashing. In
	/// arcade mode "ALS{Level}" keeps the best level total and "ALC{Level}" the furthest jump
	/// reached while health remains.
	/// </summary>
	public void ScoretoPrefs()
	{
		float jScore = (jumpScore * scoreMultiplier);


		key2 = "L" + Level + "J" + JumpNumber.ToString();

		if (gameMode == TypeOfGame.Arcade)    // Arcade Mode
		{
			key3arcade = "ALS" + Level;
			if(levelArcadeScore > PlayerPrefs.GetInt(key3arcade))
			{
				PlayerPrefs.SetInt(key3arcade, Mathf.RoundToInt(levelArcadeScore));
			}
			if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
			{
				playServiceScript.SetLeaderboardID();
			}
			key4arcade = "ALC" + Level;
			if(JumpNumber > PlayerPrefs.GetInt(key4arcade) && !dead)
			{
				PlayerPrefs.SetInt(key4arcade, JumpNumber);
			}
			
		} 
		
		CheckOverAllHighScore();
		if (Mathf.RoundToInt(jScore) > PlayerPrefs.GetInt(key2) && !JumpScript.isCrashing)
		{
			PlayerPrefs.SetInt(key2, Mathf.RoundToInt(jScore));
		}

	}

	/// <summary>
	/// Clears every PlayerPrefs key, including volume, unlock timer and ad settings, not just
	/// scores.
	/// </summary>
	public void ResestScoresButton()
	{
		PlayerPrefs.DeleteAll();
	}


	/// <summary>
	/// A yaw below 90 is treated as facing right and turned to 180, with a 0.1 shift on x;
	/// otherwise it is turned back to 0 and shifted the other way. The Jump script then flips its
	/// flag and recomputes its angles, foot rotation and sorting layer for the new side.
	/// </summary>
	public void SwitchPlayerDirection()
	{				//Switch Player
		if (JumpScript.NeckChest.transform.rotation.eulerAngles.y < 90)
		{
			JumpScript.NeckChest.transform.rotation = Quaternion.Euler(new Vector3(0, 180));
			JumpScript.NeckChest.transform.position += new Vector3(0.1f, 0f, 0f);
		}
		else
		{
			JumpScript.NeckChest.transform.rotation = Quaternion.Euler(new Vector3(0, 0));
			JumpScript.NeckChest.transform.position -= new Vector3(0.1f, 0f, 0f);
		}

		Debug.Log(JumpScript.facingRight);
		JumpScript.facingRight = !JumpScript.facingRight;
		Debug.Log(JumpScript.facingRight);
		JumpScript.GetNormalAngle();
		JumpScript.SetInitialFootRotation();
		JumpScript.SwitchSortingLayerBody();
		
	}

	public void ResetLevel()
	{
		SceneManager.LoadScene("Flipman");
	}


	/// <summary>
	/// Toggles between levels 1 and 2; any level other than 2 goes to 2.
	/// </summary>
	public void SetUpButton()
	{
		if (Level == 2)						//Toggle up Levels 1,2
		{
			Level = 1;
			SetUpGame(Level);
		}
		else
		{
			Level = 2;
			SetUpGame(Level);
		}
	}


	/// <summary>
	/// Levels 1-3 tween the skybox tint to the first parsed colour over 3 seconds and levels 4-6 to
	/// the second; other levels keep the current tint.
	/// </summary>
	public void SetUpSkyColour()
	{
		Color newColour1;
		Color newColour2;
		ColorUtility.TryParseHtmlString("#7F7F7FFF", out newColour1);
		ColorUtility.TryParseHtmlString("#CA4141FF", out newColour2);

		if (Level == 1 || Level == 2 || Level == 3)
		{
			RenderSettings.skybox.DOColor(newColour1, "_Tint", 3);
		}

		if (Level == 4 || Level == 5 || Level == 6)
		{
			RenderSettings.skybox.DOColor(newColour2, "_Tint", 3);
		}
	}

	public void ShowClassicModeButtons()
	{
		classicmodeuibuttons.SetActive(true);
	}

	/// <summary>
	/// The parameter hides the Level field. Parents are found by tags "Level{n}Spawn" and
	/// "Level{n}Finish", and the jump count is the spawn parent's direct child count. Finish
	/// triggers include inactive children (finishes are hidden between jumps), while spawn tags
	/// come from active ones only. Both lists need at least jumpcount entries, and they are paired
	/// by index.
	/// </summary>
	public void SetUpGame(int Level)
	{
		if (Player)
		{
			Destroy(Player.gameObject);
		}				//Kill player	
		
		SetUpSkyColour();
		
		string levelspawn = "Level" + Level + "Spawn";
		string levelfinish = "Level" + Level + "Finish";

		GameObject FinishParent = GameObject.FindGameObjectWithTag(levelfinish);		//Pick tutorial levels	
		GameObject SpawnParent = GameObject.FindGameObjectWithTag(levelspawn);

		FirstText = true;
		Debug.Log(Level);
		jumpcount = SpawnParent.transform.childCount;
		Debug.Log(jumpcount);

		Spawns = new GameObject[jumpcount];
		Finishes = new GameObject[jumpcount];

		FinishTrigger[] FinishTriggers = FinishParent.GetComponentsInChildren<FinishTrigger>(true);

		SpawnTag[] SpawnTags = SpawnParent.GetComponentsInChildren<SpawnTag>();

		for (int i = 0; i < jumpcount; i++)
		{
			Finishes[i] = FinishTriggers[i].gameObject;
			Spawns[i] = SpawnTags[i].gameObject;
		}
	}

	/// <summary>
	/// Steps back one jump; from jump 1 it drops to jump 10 of the previous level, and on level 1
	/// jump 1 it only respawns. The multiplier is reset every time.
	/// </summary>
	public void BackButton()
	{
		resetmultiplier();
		if (JumpNumber > 1)
		{
			KillFinish();
			JumpNumber = JumpNumber - 1;
			NextJump(JumpNumber);
		} else
		if (Level == 1)
		{
			ResetJumpButton();
			
		} else
		{
			KillFinish();
			Level = Level - 1;
			JumpNumber = 10;			
			SetUpGame(Level);
			NextJump(JumpNumber);
			
		}
		adEvents = adEvents + 1;
		Debug.Log("Adevents " + adEvents);
	}

	/// <summary>
	/// Moves forward only when the current jump has a nonzero stored score, meaning it has been
	/// cleared. After level 8 jump 10 it wraps to level 1 jump 1. The ad counter rises even when
	/// the move is refused.
	/// </summary>
	public void NextButton()
	{
		string levelScoreString = "L" + Level + "J" + JumpNumber;
		if (PlayerPrefs.GetInt(levelScoreString) != 0)
		{
			resetmultiplier();
			if (JumpNumber <= 9)
			{
				JumpNumber++;
				NextJump(JumpNumber);
			}
			else
			if (Level == 8)
			{
				KillFinish();
				Level = 1;
				JumpNumber = 1;

				SetUpGame(Level);
				NextJump(JumpNumber);
			}
			else
			{

				KillFinish();
				Level++;
				JumpNumber = 1;
				SetUpGame(Level);
				NextJump(JumpNumber);
			}
		}
		adEvents = adEvents + 1;
		Debug.Log("Adevents " + adEvents);
	}

	/// <summary>
	/// Enables the forward button only if the next jump on this level has a stored key; on jump 10
	/// the button state is left as it was.
	/// </summary>
	public void ButtonCheckForward()
	{

		if (JumpNumber <= 9)
		{
			string levelScoreString = "L" + Level + "J" + (JumpNumber + 1).ToString();
			if(PlayerPrefs.HasKey(levelScoreString))
			{
				ForwardJumpButton.interactable = true;
			} 
			else
			{
				ForwardJumpButton.interactable = false;
			}

		}
	}
		

	

	
	public void SetLeaderboardFalse()
	{
		//reset ui panel
		leaderboardPanel.SetActive(false);
		gameoverpanelobject.SetActive(false);
	}

	public void SetCompletePanelFalse()
	{
		//reset ui panel
		tutorialcompletePanel.SetActive(false);
	}

	public void disableMonolith()
	{
		monolith.SetActive(false);
	}


	/// <summary>
	/// Fetches the AudioSource with GetComponent on every access.
	/// </summary>
	public AudioSource source
	{
		get { return GetComponent<AudioSource>(); }
	}

	/// <summary>
	/// Slides the level-select panel for the current mode down off screen before showing settings.
	/// </summary>
	public void SettingsButtonOnLevelSelect()
	{
		DOTween.CompleteAll();
		if (gameMode == TypeOfGame.Classic)
		{
			LevelSelectPanel.transform.DOLocalMoveY(-600f, 0.25f).SetEase(Ease.OutCubic);
		} 
		if (gameMode == TypeOfGame.Arcade)
		{
			ArcadeLevelSelectPanel.transform.DOLocalMoveY(-600f, 0.25f).SetEase(Ease.OutCubic);
		}
		LevelSelectPanel.transform.DOLocalMoveY(-600f, 0.25f).SetEase(Ease.OutCubic);
		SettingsPanell.SetActive(true);
		source.PlayOneShot(startfromtutorial);
		
	}

	/// <summary>
	/// Settings slides up and is deactivated when its tween completes; the mode's level-select
	/// panel returns to the landed panel's InSpot position.
	/// </summary>
	public void DoneButtonFromSettings()
	{
		SettingsPanell.transform.DOLocalMoveY(600f, 0.25f).SetEase(Ease.OutCubic).OnComplete(SetSettingsPanelFalse);
		if (gameMode == TypeOfGame.Classic)
		{	LevelSelectPanel.transform.DOMove(LandedPanelScript.InSpot.transform.position, 0.5f).SetEase(Ease.OutCubic);
		}
		if (gameMode == TypeOfGame.Arcade)
		{
			ArcadeLevelSelectPanel.transform.DOMove(LandedPanelScript.InSpot.transform.position, 0.5f).SetEase(Ease.OutCubic);
		}

		source.PlayOneShot(startfromtutorial);
	}

	void SetSettingsPanelFalse() {SettingsPanell.SetActive(false);}

	/// <summary>
	/// FindGameObjectsWithTag returns only active objects, so the array is kept for
	/// EnableMenuPlayers to reactivate; calling Enable before Disable does nothing.
	/// </summary>
	public void DisableMenuPlayers()
	{
		menuplayers = GameObject.FindGameObjectsWithTag("MenuPlayer");
		menuplayerscount = menuplayers.Length;
		for (int i = 0; i < menuplayerscount; i++)
		{
			menuplayers[i].SetActive(false);
		}
	}

	public void EnableMenuPlayers()
	{
		for (int i = 0; i < menuplayerscount; i++)
		{
			menuplayers[i].SetActive(true);
		}
	}

	/// <summary>
	/// Fades to black, which then fades back in on its own, and swaps to the title panel and menu
	/// camera while the screen is dark. It fades the in-game panel out and deactivates it, then
	/// removes the player, its finish trigger and the combo text.
	/// </summary>
	IEnumerator homesequence()
	{
		fadeoutoblack(0.25f);
		yield return new WaitForSeconds(0.25f);
		titlePanel.SetActive(true);
		titlePanel.transform.localPosition = Vector3.zero;
		SwitchToMenuCameras();

		DOTween.To(() => titlePanel.GetComponent<CanvasGroup>().alpha, x => titlePanel.GetComponent<CanvasGroup>().alpha = x, 1f, 0.5f);
		DOTween.To(() => inGamePanelCG.alpha, x => inGamePanelCG.alpha = x, 0f, 1f).OnComplete(DisableInGameScreen);
		countScore = false;
		inGamePanelCG.interactable = false;
		if (Player)
		{
			Destroy(Player);
		}
		KillFinish();
		StartCoroutine(killComboText());
	}

	public void HomeButton()
	{
		StartCoroutine(homesequence());
	}

	public void DisableInGameScreen()
	{
		inGamePanel.SetActive(false);
	}


	/// <summary>
	/// Leaves the tutorial: the completion panel slides away, the monolith moves off and is
	/// disabled after 1.5 seconds, and play restarts at level 1 jump 1 with the jump UI enabled.
	/// </summary>
	public void StartButtonFromComplete()
	{
		CameraScript.isCrashing = false;
		tutorialcompletePanel.transform.DOLocalMoveY(600f, 0.75f).SetEase(Ease.OutCubic).OnComplete(SetCompletePanelFalse);
		monolith.transform.DOMove(monolithScript.spot1, 1f);
		Invoke("disableMonolith", 1.5f);

		source.PlayOneShot(startfromtutorial);

		Backflips = 0;
		Frontflips = 0;
		moveNumber = 10;
		comboLabel.text = string.Empty;
		scoreLabel.text = string.Empty;

		KillFinish();
		Level = 1;
		SetUpGame(1);
		NextJump(1);

		finishTimer = 0;
		inGamePanelJumpButton.SetActive(true);
		inGamePanelCG.interactable = true;
		otherButtonsCG.interactable = true;


	}

	/// <summary>
	/// Classic success path: the multiplier rises by 0.5 and the flips from this jump are added to
	/// the stored "Flips" total before the counters are cleared. It then advances one jump, moving
	/// to the next level after jump 10 and back to level 1 after level 8.
	/// </summary>
	public void NextButtonFromSuccessPanel()
	{
		scoreMultiplier = scoreMultiplier + 0.5f;
		CheckOverAllHighMultiplier();
		addtomultiplier();
		CameraScript.isCrashing = false;
		source.PlayOneShot(next);
		LandedPanelScript.NextMultiplierButtonBox.GetComponent<Button>().interactable = false;

		leaderboardPanel.transform.DOLocalMoveY(600f, 0.75f).SetEase(Ease.OutCubic).OnComplete(SetLeaderboardFalse);

		//put in pref counts for player

		PlayerPrefs.SetInt("Flips", PlayerPrefs.GetInt("Flips", 0) + Backflips);
		PlayerPrefs.SetInt("Flips", PlayerPrefs.GetInt("Flips", 0) + Frontflips);

		Backflips = 0;
		Frontflips = 0;
		moveNumber = 10;
		comboLabel.text = string.Empty;
		scoreLabel.text = string.Empty;
		
		if (JumpNumber <= 9)
		{
			JumpNumber++;
			NextJump(JumpNumber);
		} else
		if (Level == 8)
		{
			KillFinish();
			Level = 1;
			JumpNumber = 1;

			SetUpGame(Level);
			NextJump(JumpNumber);
		} else
		{
		
			KillFinish();
			Level++;
			JumpNumber = 1;
			SetUpGame(Level);
			NextJump(JumpNumber);
		}

		finishTimer = 0;
		inGamePanelJumpButton.SetActive(true);
		inGamePanelCG.interactable = true;
	}

	//add for arcade mode panel gameover panel
	public void NextButtonFromArcadeGameover()
	{
		CameraScript.isCrashing = false;
		source.PlayOneShot(next);
		LandedPanelScript.NextMultiplierButtonBox.GetComponent<Button>().interactable = false;

		gameoverpanelobject.transform.DOLocalMoveY(600f, 0.75f).SetEase(Ease.OutCubic).OnComplete(SetLeaderboardFalse);

		Backflips = 0;
		Frontflips = 0;
		moveNumber = 10;
		comboLabel.text = string.Empty;
		scoreLabel.text = string.Empty;
		HundredHealth();
		dead = false;
		gameOver = false;
		levelArcadeScore = 0;
		KillFinish();

		if(GameOverPanelScript.winnerBool)
		{
			Level = Level == 8 ? 1 : Level + 1;
			JumpNumber = 1;
			SetUpGame(Level);
			NextJump(JumpNumber);
			GameOverPanelScript.winnerBool = false;
		} else
		{
			JumpNumber = 1;
			SetUpGame(Level);
			NextJump(JumpNumber);
			GameOverPanelScript.winnerBool = false;
		}
		
		finishTimer = 0;
		inGamePanelJumpButton.SetActive(true);
		inGamePanelCG.interactable = true;
	}

	/// <summary>
	/// Order matters here. The score is added and saved at the multiplier it was earned with, and
	/// only then does the multiplier go up. For example, 400 at 1.5x adds 600, and the next jump
	/// plays at 2.0x. It advances one jump, or one level after jump 10, returning to level 1 after
	/// level 7.
	/// </summary>
	public void NextFromArcadeSuccessPanel()
	{
		//add to and save levelscore to perisit
		levelArcadeScore = levelArcadeScore + (jumpScore * scoreMultiplier);
		Debug.Log(levelArcadeScore.ToString() + " yoyoyo "+ jumpScore.ToString());
		ScoretoPrefs();

		scoreMultiplier = scoreMultiplier + 0.5f;
		CheckOverAllHighMultiplier();
		addtomultiplier();
		CameraScript.isCrashing = false;
		source.PlayOneShot(arcadenextjump);

		PlayerPrefs.SetInt("Flips", PlayerPrefs.GetInt("Flips", 0) + Backflips);
		PlayerPrefs.SetInt("Flips", PlayerPrefs.GetInt("Flips", 0) + Frontflips);

		Backflips = 0;
		Frontflips = 0;
		moveNumber = 10;

		KillFinish();

		if (JumpNumber <= 9)
		{
			JumpNumber++;
			NextJump(JumpNumber);
		}
		else
		if (Level == 7)
		{
			KillFinish();
			Level = 1;
			JumpNumber = 1;

			SetUpGame(Level);
			NextJump(JumpNumber);
		}
		else
		{

			KillFinish();
			Level++;
			JumpNumber = 1;
			SetUpGame(Level);
			NextJump(JumpNumber);
		}

		finishTimer = 0;
		inGamePanelJumpButton.SetActive(true);
		inGamePanelCG.interactable = true;
	}


	/// <summary>
	/// Hides the current jump's finish trigger; JumpNumber must be within 1..jumpcount of the
	/// loaded level.
	/// </summary>
	public void KillFinish()
	{
		if (Finishes[JumpNumber - 1].activeSelf == true)
		{
			Finishes[JumpNumber - 1].SetActive(false);
		}
	}

	/// <summary>
	/// Starts jump jumpnum from scratch: clears trick state, destroys the old player and spawns a
	/// new one at the spawn's position and rotation. Facing comes from spawn yaw, below 90 meaning
	/// right. The camera target is set and this jump's finish is the only one active.
	/// </summary>
	public void NextJump(int jumpnum)
	{
		
		countScore = true;
		CameraScript.isCrashing = false;
		JumpNumber = jumpnum;
		
		Backflips = 0;
		Frontflips = 0;
		moveNumber = 10;
		flipString = string.Empty;
		movesString = string.Empty;
		// Turning an active label off and on again re-runs its OnEnable, so its start display
		// plays again on each new jump.
		if (jumpstartlabel.activeSelf)
                  {
			jumpstartlabel.SetActive(false);
			jumpstartlabel.SetActive(true);
			} else
                  {
			jumpstartlabel.SetActive(true);
		}

                  jumpstartlabel.SetActive(true);

		KillFinish();
		// Objects go back to the previous jump's snapshot before SetObjectTrans, at the end of
		// this method, takes a new one for this jump.
		ResetObjects();
		playerHead = null;

		Destroy(Player);


		Player = Instantiate(prefab, Spawns[jumpnum-1].transform.position, Spawns[jumpnum-1].transform.rotation);					// create new player

		JumpScript = Player.GetComponent<Jump>();
		//set player direction
		if(Spawns[jumpnum - 1].transform.rotation.eulerAngles.y < 90)
		{
			JumpScript.facingRight = true;
		} else
		{
			JumpScript.facingRight = false;
		}
		Debug.Log(JumpScript.facingRight);
		fliprotation = 0f;
		FirstText = true;
		currentRotation = 0f;
		oldRotation = 0f;
		GetJumpScoreFromPrefs();
		CameraScript.player = Player.GetComponent<Jump>().midBody.gameObject;

		 playerHead = Player.GetComponent<Jump>().NeckChest;
		Debug.Log(playerHead.activeSelf);
		Measure = true;
		
		// The monolith is shown only on classic level 1 jump 1; anywhere else an active monolith
		// is moved away and disabled after 1.5 seconds.
		if (jumpnum == 1 && Level == 1 && gameMode == TypeOfGame.Classic)
		{
			monolith.SetActive(true);
		}
		else
		if (monolith.activeSelf == true)
		{
			monolith.transform.DOMove(monolithScript.spot1, 1f);
			Invoke("disableMonolith", 1.5f);
		}
		
		// Hides the previous jump's trigger, or for jump 1 the level's last trigger, before
		// enabling this jump's.
		if (jumpnum != 1)
		{
			Finishes[jumpnum-2].SetActive(false);				//deactivate player's immediate previous jump's trigger, so you can't skip a jump
					
		} else
		{
			Finishes[jumpcount - 1].SetActive(false);

		}	

		Finishes[jumpnum-1].SetActive(true);

		StartCoroutine(sparkleTime(2f));
		CameraScript.finish = Finishes[jumpnum-1];			//attach an individual finish
		onFinishTrigger = false;
		SetObjectTrans();
	}
	
	/// <summary>
	/// Plays the tagged sparkle particle system for the given time, then stops it and turns
	/// emission off.
	/// </summary>
	IEnumerator sparkleTime(float time)
	{
		var sparkle = GameObject.FindGameObjectWithTag("Sparkle").GetComponent<ParticleSystem>();
		Debug.Log(sparkle.gameObject.name);
		var emission = sparkle.emission;
		emission.enabled = true;
	
		sparkle.Play();
		emission.enabled = true;
		Debug.Log("Sparkling");
		emission.enabled = true;

		yield return new WaitForSeconds(time);
		if (sparkle.isPlaying == true)
		{
			sparkle.Stop();
			Debug.Log("Done Sparkling");
		}
		emission.enabled = false;
	}


	/// <summary>
	/// Manual retry. It counts an ad event only when a player exists and is not crashing, shows a
	/// banner at 15, fades the combo text, respawns the same jump and lowers the multiplier.
	/// </summary>
	public void ResetJumpButton()
	{
		if (JumpScript && !JumpScript.isCrashing)
		{
			adEvents = adEvents + 1;
			Debug.Log("Adevents " + adEvents);
			Debug.Log(PlayerPrefs.GetInt("isAdFree", 0));
		}

		if (adEvents >= 15)
		{
			Debug.Log("FireBanner" + PlayerPrefs.GetInt("Flops", 0).ToString());
			interstitscript.ShowBanner();
			adEvents = 0;
		}
		
		Measure = false;
		countScore= false;
		Backflips = 0;
		Frontflips = 0;
		moveNumber = 10;
		scoreLabel.text = string.Empty;
		startCoRoutinekilltext();
		JumpAgain(JumpNumber);
		lowermultiplier();
	}

	/// <summary>
	/// Respawns the current jump without touching finish triggers or the jump number. It refreshes
	/// the health pulse state and puts reset objects back to this jump's snapshot.
	/// </summary>
	public void JumpAgain( int jumpnum)
	{
		PulseHealth();
		flipString = string.Empty;
		movesString = string.Empty;
		countScore= true;
		playerHead = null;
		Destroy(Player);
		CameraScript.isCrashing = false;
		ResetObjects();
		CameraScript.interest = GameObject.FindGameObjectWithTag("CameraInterest");
		Player = Instantiate(prefab, Spawns[jumpnum - 1].transform.position, Spawns[jumpnum - 1].transform.rotation);
		JumpScript = Player.GetComponent<Jump>();
		if (Spawns[jumpnum - 1].transform.rotation.eulerAngles.y < 90)
		{
			JumpScript.facingRight = true;
		}
		else
		{
			JumpScript.facingRight = false;
		}
		Debug.Log(JumpScript.facingRight);
		playerHead = GameObject.Find("NeckChest");
		StartCoroutine(sparkleTime(2f));
		Measure = true;
		FirstText = true;
		fliprotation = 0f;
		currentRotation = 0f;
		oldRotation = 0f;
		CameraScript.player = Player.GetComponent<Jump>().NeckChest;
		onFinishTrigger = false;
	}

	/// <summary>
	/// Finds the camera's interest and cone targets, sets up the checkpoint counter as "0 / N"
	/// (hidden when there are none), and records the position and rotation of every active
	/// "ForReset" object. ResetObjects restores those records later by index.
	/// </summary>
	public void SetObjectTrans()					//Find How many unmovable objects in this jump scene so you can set move on next level back to them - saves extra gameobjects
	{
		CameraScript.interest = GameObject.FindGameObjectWithTag("CameraInterest");
		CameraScript.cone = GameObject.FindGameObjectWithTag("Cone");

		checkPoints = GameObject.FindGameObjectsWithTag("Checkpoint");
		checkPointCount = checkPoints.Length;

		if (checkPointCount > 0)
		{
			checkPointUINumber.enabled = true;
			checkLabel.enabled = true;
			checkPointUINumber.text = "0 / " + checkPointCount;
		}
		else
		{
			checkPointUINumber.enabled = false;
			checkLabel.enabled = false;
		}

		
		objects = GameObject.FindGameObjectsWithTag("ForReset");
		objectCount = objects.Length;
		Debug.Log("CameraInterest " + CameraScript.interest);

		transformPos = new Vector3[objectCount];
		transformRot = new Quaternion[objectCount];
		for (int i = 0; i < objectCount; i++)
		{
			transformPos[i] = objects[i].transform.position;
			transformRot[i] = objects[i].transform.rotation;
		}
	}

	public void ResetObjects()
	{
		for (int i = 0; i < objectCount; i++)
		{
			objects[i].transform.position = transformPos[i];
			objects[i].transform.rotation = transformRot[i];
		}
		
	}

	public void YouLose()
	{
	}



	public void YouFinished()
	{

	}

	/// <summary>
	/// Cycles move1Num from 0 to movesunlocked and skips the move already chosen in slot two. Since
	/// move2Num is one higher for the same move, reaching move1Num + 2 == move2Num means the next
	/// step would match, so it steps twice by recursing. At the top it wraps to 0, or to 1 if slot
	/// two holds Tuck. The sprite index is move1Num + 1 to line up with slot two's numbering.
	/// </summary>
	public void MoveButton1()
	{
		if (move1Num >= unlockScript.movesunlocked)
		{
			if (move2Num == 1)
			{
				move1Num = 1;
			}
			else
			{
				move1Num = 0;
			}
		}
		else
		if (move2Num == move1Num + 2)
		{
			move1Num++;
			MoveButton1();
		}
		else
		{
			move1Num++;
		}
		move1Image.sprite = trickbuttonSprites[move1Num + 1];
	}

	/// <summary>
	/// Cycles move2Num from 0 ("None") to movesunlocked + 1 and wraps to 0. When move1Num ==
	/// move2Num, the next value would pick slot one's move, so it steps twice.
	/// </summary>
	public void MoveButton2()
	{
		if (move2Num >= unlockScript.movesunlocked + 1)
		{
			move2Num = 0;
		}
		else
		if (move1Num == move2Num)
		{
			move2Num++;
			MoveButton2();
		}
		else
		{
			move2Num++;
		}
		move2Image.sprite = trickbuttonSprites[move2Num];
	}

	public void DisableButtons()
	{
		switchButton.interactable = false;
		move1.interactable = false;
		move2.interactable = false;
	}

	public void EnableButtons()
	{
		move1.interactable = true;
		move2.interactable = true;
	}

	public void EnableButtons2()		//because others aren't enabled straight away due to trigger race conditions
	{
		switchButton.interactable = true;
	}

	/// <summary>
	/// dead is set once health hits zero and checked on crash to end the arcade run;
	/// isHealthPulsing keeps the low-health tween from restarting.
	/// </summary>
	private bool dead;
	private bool isHealthPulsing;
	public float health = 100;





	/// <summary>
	/// Hits to the head or neck/chest cost velocity/3, capped at 10; other parts cost velocity/4,
	/// capped at 5. Health stays within 0 to 100. For example, a head hit at 45 costs 10, not 15.
	/// Tweens 1-3 are completed first so the new bar scale and punches start clean.
	/// </summary>
	public void MoveHealth(float hitVelocity, string name)
	{
		if (name == "Head" || name == "NeckChest")
		{
			health = Mathf.Clamp(health - Mathf.Clamp((hitVelocity / 3), 0, 10), 0, 100);
		} else
		{
			health = Mathf.Clamp(health - Mathf.Clamp((hitVelocity / 4), 0, 5), 0, 100);
		}
		DOTween.Complete(1);
		DOTween.Complete(2);
		DOTween.Complete(3);
		healthBar.transform.DOScale(new Vector3(1, health/100, 1), 1).SetId(3);
		healthBarBoarder.transform.DOPunchScale(new Vector3(-0.1f, -0.02f), 0.5f, 4, 0).SetId(1);
		healthHeart.transform.DOPunchScale(Vector3.one * -0.2f, 0.5f, 4, 0).SetId(2);
		PulseHealth();

		if (health == 0 && dead == false)
		{
			dead = true;
		}
	}
	
	/// <summary>
	/// Gains score/50 health, kept within 0 to 100, and scales the bar to match.
	/// </summary>
	public void AddHealth(float score)
	{

		health = Mathf.Clamp(health + (score / 50), 0, 100);
		healthBar.transform.DOScale(new Vector3(1, health / 100, 1), 1);
		healthBarBoarder.transform.DOPunchScale(Vector3.one * 0.06f, 2f, 2, 0);
		healthHeart.transform.DOPunchScale(Vector3.one * 0.2f, 2f, 2, 0);

	}

	public void HundredHealth()
	{
		health = 100;
		DOTween.CompleteAll();
		healthBar.transform.DOScale(new Vector3(1, health / 100, 1), 1);
	}

	/// <summary>
	/// Below 30 it starts yoyo colour loops (ids 11-13) once. At 30 or above it completes them and
	/// sets the images back to white. Between those cases nothing changes.
	/// </summary>
	public void PulseHealth()
	{
		if (health < 30 && isHealthPulsing == false)
		{
			isHealthPulsing = true;

			Color newColour1;
			ColorUtility.TryParseHtmlString("#FFA3A379", out newColour1);
			healthBar.GetComponent<Image>().DOColor(newColour1, 1.5f).SetEase(Ease.InOutCubic).SetLoops(20, LoopType.Yoyo).SetId(11);
			healthHeart.GetComponent<Image>().DOColor(newColour1, 1.5f).SetEase(Ease.InOutCubic).SetLoops(20, LoopType.Yoyo).SetId(12);
			healthBarBoarder.GetComponent<Image>().DOColor(newColour1, 1.5f).SetEase(Ease.InOutCubic).SetLoops(20, LoopType.Yoyo).SetId(13);
		}
		else if (health >= 30)
		{
			DOTween.Complete(11);
			DOTween.Complete(12);
			DOTween.Complete(13);
			isHealthPulsing = false;
			healthBar.GetComponent<Image>().color = Color.white;
			healthHeart.GetComponent<Image>().color = Color.white;
			healthBarBoarder.GetComponent<Image>().color = Color.white;
		}
	}

	public void fadeinfromblack(float time = 1f)
	{
		blackfadeimage.gameObject.SetActive(true);
		blackfadeimage.color = Color.black;
		blackfadeimage.DOColor(Color.clear, time).OnComplete(disableBlackfade);
	}

	public void fadeinfromblacknotime()
	{
		blackfadeimage.gameObject.SetActive(true);
		blackfadeimage.color = Color.black;
		blackfadeimage.DOColor(Color.clear, 0.25f).OnComplete(disableBlackfade);
	}

	public void disableBlackfade()
	{
		blackfadeimage.gameObject.SetActive(false);
	}

	/// <summary>
	/// Fades to black and then chains straight into a 0.25-second fade back, ending with the
	/// overlay disabled.
	/// </summary>
	public void fadeoutoblack(float time = 1f)
	{
		blackfadeimage.gameObject.SetActive(true);
		blackfadeimage.color = Color.clear;
		blackfadeimage.DOColor(Color.black, time).OnComplete(fadeinfromblacknotime);
	}

}
