/*
 * Drives one arcade level entry in the level-select menu. OnEnable reads saved progress from
 * PlayerPrefs to lock or unlock the start button, then calls showBoxInfo, which sets the stars and
 * labels by comparing the saved score with the Game's star thresholds. Pressing the button runs
 * StartLevelAtJump, which sets up the Game for arcade play at the chosen level and jump, then
 * cross-fades the level-select panel out and the in-game panel in. Both the gamescript and
 * gameScript fields are read, so each needs the Game assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

//just a script that gets stars and level points and boxes


public class ArcadeMenuLevelPanel : MonoBehaviour {

	public int LevelNum;

	public GameObject prefab;
	public GameObject spawnPoint;


	public Game gamescript;



	public GameObject bigstar1;
	public GameObject bigstar2;
	public GameObject bigstar3;
	public GameObject smallstar1;
	public GameObject smallstar2;
	public GameObject smallstar3;
	public GameObject lockpic;
	public GameObject fadedbox;
	public GameObject border;


	public GameObject scorelabel;
	public GameObject jumptitlelabel;
	public GameObject completedlabel;
	public GameObject videoOne;
	public GameObject videoTwo;
	public GameObject unlockTimerTMPro;

	public Vector2 spot;
	public float spreadWidth = 50f;
	public float spreadHeight = 120f;
	public GameObject[] boxes;



	public string levelKey;
	public bool isShowingTimer;
	public bool isTimerDone;
	public int oldhowManyUnlocks;

	// Use this for initialization
	void Start () {
		// gameScript must be set before Start runs, since inGamePanel is taken from it; darkPanel
		// and levelPanel are looked up by object name.
		oldhowManyUnlocks = PlayerPrefs.GetInt ("howManyUnlocks");
		//this is so I can call methods and disable panels here in GUI
		darkPanel = GameObject.Find ("Dark");
		levelPanel = GameObject.Find ("ArcadeLevelSelect");
		inGamePanel = gameScript.inGamePanel;

	}

	void OnEnable() {
		//if it is unlocked, we want to show the boxes
		//we also need to disable the lock because some of those are probably unlocked

		string levelKey = "L" + LevelNum.ToString() + "J1";
		Debug.Log (levelKey + PlayerPrefs.GetInt (levelKey));
		if (PlayerPrefs.GetInt (levelKey) > 50) {
			showBoxInfo ();
			arcadestartbutton.interactable = true;
			lockpic.SetActive (false);
		} else {
			arcadestartbutton.interactable = false;
			lockpic.SetActive (true);
			fadedbox.GetComponent<CanvasGroup> ().alpha = .33f;
		}
		showBoxInfo ();
	}


	// Update is called once per frame
	void LateUpdate () {

	}


	public void displayJumpPanels () {
		
	}


	public void showBoxInfo () {
		//get depending on level

		int score = PlayerPrefs.GetInt ("ALS" + LevelNum, 0);


		// Row LevelNum - 1 holds the three star thresholds, so LevelNum must be at least 1. With
		// thresholds 100, 200 and 300 and a score of 250, the first two stars turn big and the
		// third stays small. Stars are only switched on here, never back off.
		int s1 = gamescript.ArcadeLevelStarScores[LevelNum -1,0];
		int s2 = gamescript.ArcadeLevelStarScores[LevelNum -1,1];
		int s3 = gamescript.ArcadeLevelStarScores[LevelNum -1,2];

		//big star for when they have a star

		if (score >= s1) {
			bigstar1.SetActive (true);
			smallstar1.SetActive (false);
		}
		if (score >= s2) {
			bigstar2.SetActive (true);
			smallstar2.SetActive (false);
		}
		if (score >= s3) {
			bigstar3.SetActive (true);
			smallstar3.SetActive (false);
		}

		// A missing value or 0 shows New Level, and -1 shows UNLOCKED; any other value is shown as
		// points, for example "420 pts".
		if (!PlayerPrefs.HasKey (("ALS" + LevelNum)) || (PlayerPrefs.GetInt (("ALS" + LevelNum)) == 0)) {
			scorelabel.GetComponent<Text> ().text = "New Level";
		} else if (PlayerPrefs.GetInt ("ALS" + LevelNum) == -1)
		{
			scorelabel.GetComponent<Text> ().text = "UNLOCKED";
		}
		else
			scorelabel.GetComponent<Text> ().text = score + " pts";

		//check if a level has been beaten
		if (!PlayerPrefs.HasKey (("ALC" + LevelNum)) || (PlayerPrefs.GetInt (("ALC" + LevelNum)) == 0)) {
			completedlabel.GetComponent<Text> ().text = string.Empty;
		} else {
			completedlabel.GetComponent<Text> ().text = "Completed: " + PlayerPrefs.GetInt (("ALC" + LevelNum)) + "/10";
		}


	}
		

	public void OnDisable() {
	}

	public void DestroyBoxes(){
		// Only indices 1 to 10 are destroyed, so boxes needs at least 11 entries, and entry 0 is
		// left in place.
		for (int i = 1; i <= 10; i++) {
			Destroy (boxes [i]);
		}
	}


	public GameObject fadegroup;
	

	public int Level;
	public int jumpNumber;
	public Game gameScript;


	public GameObject camera3;
	public Camera1 camera1script;
	public MenuCamera menuCamScript;
	public AudioClip sound;
	public AudioSource musicsource;
	public GameObject darkPanel;
	public GameObject levelPanel;
	public GameObject inGamePanel;
	public GameObject[] menuplayers;
	public int menuplayerscount;

	public UnityEngine.UI.Button arcadestartbutton;

	//action triggered by pushing box's button
	public void StartLevelAtJump () {
		// Running tweens are completed first so none keep animating into the level. Level is
		// copied to the Game before SetUpGame runs, and NextJump then moves to the chosen jump.
		DOTween.CompleteAll ();
		gamescript.DisableMenuPlayers ();
		gameScript.inGamePanelCG.interactable = true;

		gamescript.gameMode = Game.TypeOfGame.Arcade;
		gameScript.HealthGroup.SetActive (true);
		gameScript.classicmodeuibuttons.SetActive (false);
		gameScript.levelArcadeScore = 0;
		gameScript.resetmultiplier ();
		gameScript.Level = Level;  
		gameScript.SetUpGame (Level);
		gameScript.NextJump (jumpNumber);
		gameScript.HundredHealth ();
		gameScript.SwitchCameras ();
		musicsource.Stop ();
		gameScript.source.PlayOneShot (sound);

		FadeOut ();
		FadeIn ();

		inGamePanel.SetActive (true);

	}

	void FadeOut(){
		// iTween calls SetValue and SetPanelTodisabled by name on this object, so renaming either
		// stops the fade or the panel hiding.
		iTween.ValueTo(gameObject, iTween.Hash(
			"from", 1f, 
			"to", 0f, 
			"onupdate", "SetValue", 
			"time", .5,
			"oncomplete", "SetPanelTodisabled"));
	}

	void SetValue(float alpha){
		levelPanel.GetComponent<CanvasGroup>().alpha = alpha;
	}

	void FadeIn(){
		iTween.ValueTo(gameObject, iTween.Hash(
			"from", 0f, 
			"to", 1f, 
			"onupdate", "SetValue2", 
			"time", .5
		));
		// Sets the in-game panel fully opaque one second after the fade starts, once the
		// half-second tween has run.
		Invoke ("setPanelAlpha", 1f);
	}

	void setPanelAlpha() {
		inGamePanel.GetComponent<CanvasGroup>().alpha = 1;
	}

	void SetValue2(float alpha){
		inGamePanel.GetComponent<CanvasGroup>().alpha = alpha;
	}

	void SetPanelTodisabled(){
		levelPanel.SetActive(false);
	}

}
