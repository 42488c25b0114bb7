/*
 * Button handler that takes the player from the level menu into play at level 0, jump 1. Start
 * finds the Dark and LevelSelect panels by name and takes the in-game panel from gameScript, so
 * Start must run before StartLevelAtJump. The panel fades run through iTween, which calls
 * SetValue, SetValue2 and SetPanelTodisabled by name.
 */
using UnityEngine;
using DG.Tweening;

//This starts a game at a specific jump number, in this case the first one 

public class TutorialMenuButton : MonoBehaviour {

	public int Level;
	public int jumpNumber;
	public Game gameScript;
	public GameObject darkPanel;
	public GameObject levelPanel;
	public GameObject inGamePanel;
	public AudioClip sound;
	public AudioSource musicsource;
	public CanvasGroup OtherButtonsCG;

	public GameObject monolith;
	public GameObject[] menuplayers;
	public int menuplayerscount;

	// Use this for initialization
	void Start () {
		darkPanel = GameObject.Find("Dark");
		levelPanel = GameObject.Find ("LevelSelect");
		inGamePanel = gameScript.inGamePanel;
	}
	
	// Update is called once per frame
	    void Update()
        {

	}

	public void StartLevelAtJump() {

		// Finishes every running DOTween tween without firing its callbacks before the scene
		// changes.
		DOTween.CompleteAll (false);



		menuplayers = GameObject.FindGameObjectsWithTag("MenuPlayer");
		menuplayerscount = menuplayers.Length;
		for (int i=0; i < menuplayerscount; i++) {
			menuplayers[i].SetActive(false);
		}
			gameScript.Level = 0;
			gameScript.SetUpGame (0);
			gameScript.NextJump (1);

			gameScript.SwitchCameras();

			inGamePanel.SetActive(true);

			musicsource.Stop();
			gameScript.source.PlayOneShot(sound);

			FadeOut();
			FadeIn();

			monolith.SetActive(true);

			OtherButtonsCG.interactable = false;

	}

	    void FadeOut()
        {
            // Fades LevelSelect out over half a second, then disables it.
            iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "onupdate", "SetValue", "time", 0.5, "oncomplete", "SetPanelTodisabled"));
        }

        void SetValue(float alpha)
        {

            levelPanel.GetComponent<CanvasGroup>().alpha = alpha;
        }

      void FadeIn()
		{
			iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "onupdate", "SetValue2", "time", 0.5));

			 // Sets the in-game panel's alpha to 1 a second later, after the half-second fade has
			 // ended.
			 Invoke("setPanelAlpha", 1f);
		}

		void setPanelAlpha() {
			inGamePanel.GetComponent<CanvasGroup>().alpha = 1;
		}

        void SetValue2(float alpha)
        {
            inGamePanel.GetComponent<CanvasGroup>().alpha = alpha;
        }

        void SetPanelTodisabled()
        {
            levelPanel.SetActive(false);
        }
}
