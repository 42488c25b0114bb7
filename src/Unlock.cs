/*
 * Keeps a saved count of unlock events and derives unlocked features from it. Start loads the
 * count from PlayerPrefs or seeds it from saved jump scores, then UnlockInitialize rebuilds the
 * buttons and movesunlocked. checkUnlock raises the count, shows the matching unlock panel, and
 * lets Game continue through startCompleteCoroutine, either directly or after the panel's OK
 * button. The remaining public methods reset or fill saved data.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Unlock : MonoBehaviour {

	public Game gamescript;
    public Button move2button;
    public Button directionbutton;

    public Button testButton;

	public int movesunlocked;

    public bool directionUnlocked;
    public bool move2unlocked;

    public GameObject Unlockedpanel;
    public Image unlockedImage;

    public Sprite[] unlockImages;
    public string[] unlocktext;

    public Text unlockPanelText;

    public int UnlockEvents;

    public LandedPanel landedscript;


	// Use this for initialization
	void Start () {

        if (PlayerPrefs.HasKey("UnlockEvents"))
        {
            UnlockEvents = PlayerPrefs.GetInt("UnlockEvents");
            UnlockInitialize();
        }
        else {
            // The seeded count isn't saved here, so seeding repeats on each Start until
            // checkUnlock stores a count.
            NewMoveUnlockInitialize();
            UnlockInitialize();
        }

	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Rebuilds state from UnlockEvents alone: everything is locked first, then move2 unlocks at 5
    /// or more, direction at 7 or more, and the Modes Unlocked pref is set at 9 or more.
    /// </summary>
    void UnlockInitialize()
    {
        directionUnlocked = false;
        directionbutton.interactable = false;
        directionbutton.gameObject.SetActive(false);

        move2unlocked = false;
        move2button.interactable = false;
        move2button.gameObject.SetActive(false);

        movesunlocked = 0;

        if (UnlockEvents >= 5)
        {
            move2unlocked = true;
            move2button.gameObject.SetActive(true);
            move2button.interactable = true;
        }


        if (UnlockEvents >= 7)
        {
            directionUnlocked = true;
            directionbutton.gameObject.SetActive(true);
            directionbutton.interactable = true;
        }

        if (UnlockEvents >= 9)
        {
            PlayerPrefs.SetInt("Modes Unlocked", 1);
        }


        // Both branches equal integer UnlockEvents / 2 for non-negative counts: 6 gives 3, 7 gives
        // 3, 1 gives 0.
        if ((UnlockEvents % 2) == 0)
        { //even number
            if (UnlockEvents >= 2)
            {
                movesunlocked = UnlockEvents / 2;
            }

        }
        else
        {//odd number
            if (UnlockEvents >= 3)
            {
                movesunlocked = (UnlockEvents - 1) / 2;
            }
        }
    }

    public void checkUnlock()
    {
        // A missing key reads as 0, so the count rises only when this jump has no nonzero saved
        // score, and it never goes past 18.
        if (PlayerPrefs.GetInt("L" + gamescript.Level + "J" + gamescript.JumpNumber) == 0 && UnlockEvents != 18)
        {
            UnlockEvents = UnlockEvents + 1;
			Debug.Log (gamescript.key + " Yo Inside" + UnlockEvents);
            PlayerPrefs.SetInt("UnlockEvents", UnlockEvents);
            testButton.GetComponentInChildren<Text>().text = UnlockEvents.ToString();

				// Panel index by count: 2, 4, 6 and 8 give 0 to 3; 10 to 18 give 4 to 8; 5, 7 and
				// 9 give 9, 10 and 11.
				if (UnlockEvents == 7){ UnlockPanelSetup (10); directionUnlocked = true; directionbutton.gameObject.SetActive (true); directionbutton.interactable = true;}
				if (UnlockEvents == 5){ UnlockPanelSetup (9); move2unlocked = true; move2button.gameObject.SetActive (true); move2button.interactable = true;}
				if (UnlockEvents == 9){ UnlockPanelSetup (11);}
				if (UnlockEvents == 2){ UnlockPanelSetup (0);}
				if (UnlockEvents == 4){ UnlockPanelSetup (1);}
				if (UnlockEvents == 6){ UnlockPanelSetup (2);}
				if (UnlockEvents == 8){ UnlockPanelSetup (3);}


				//Unlad Levels
				if (UnlockEvents == 10){ UnlockPanelSetup (4);}
				if (UnlockEvents == 12){ UnlockPanelSetup (5);}
				if (UnlockEvents == 14){ UnlockPanelSetup (6);}
				if (UnlockEvents == 16){ UnlockPanelSetup (7);}
				if (UnlockEvents == 18){ UnlockPanelSetup (8);}


            // These counts show no panel, so play continues now; otherwise disablePanel continues
            // it after OK is pressed.
            if (UnlockEvents == 1 || UnlockEvents == 3 || UnlockEvents == 11 || UnlockEvents == 13 || 
				UnlockEvents == 15 || UnlockEvents == 17)
			{
				gamescript.startCompleteCoroutine ();
			}

			UnlockInitialize ();
		}
        else
        { 
			 gamescript.startCompleteCoroutine ();
		}
	}

    /// <summary>
    /// num reaches 11, so unlockImages and unlocktext each need at least 12 entries.
    /// </summary>
    private void UnlockPanelSetup(int num)
    {
        Unlockedpanel.SetActive(true);
        unlockedImage.sprite = unlockImages[num];
        unlockPanelText.text = unlocktext[num];
		Unlockedpanel.transform.DOMove (landedscript.InSpot.transform.position, 0.5f).SetEase (Ease.OutCubic);
    }

	//Buttons: Yes, put this here
	public void UnlockPanelOkButton()
    {
		Unlockedpanel.transform.DOLocalMoveY (600, 0.5f).SetEase (Ease.OutCubic).OnComplete(disablePanel);
	}

    /// <summary>
    /// Scores are kept, so the next Start reseeds the count from them.
    /// </summary>
    public void resetUnlockEvents()
    {
        PlayerPrefs.DeleteKey("UnlockEvents");
        UnlockEvents = 0;
        UnlockInitialize();
    }

    public void NewMoveUnlockInitialize()//transfer into unlocking system
    {
        if (!PlayerPrefs.HasKey("UnlockEvents"))
        {
            // Counts scores above 40 across levels 1 to 8 and jumps 1 to 10, capped at 10: 13 such
            // jumps give 10.
            int jumpsScoredOver40 = 0;
            for (int i = 0; i <= 7; i++)
            {
                for (int k = 0; k <= 9; k++)
                {
                    string key = "L" + (i + 1) + "J" + (k + 1);
                    if (PlayerPrefs.GetInt(key) > 40)
                    {
                        jumpsScoredOver40++;
                    }
                }
            }
            UnlockEvents = Mathf.Clamp(jumpsScoredOver40, 0, 10);
        }

    }

    public void ResetScores()
    {
        for (int i = 0; i <= 7; i++)
        {

            for (int k = 0; k <= 9; k++)
            {
                string key = "L" + (i + 1) + "J" + (k + 1);
                PlayerPrefs.DeleteKey(key);
            }
        }
    }

    /// <summary>
    /// Only scores under 40 become 100; a score of exactly 40 stays as it is and still doesn't
    /// count as above 40 when seeding.
    /// </summary>
    public void FillScores()
    {
        for (int i = 0; i <= 7; i++)
        {
            for (int k = 0; k <= 9; k++)
            {
                string key = "L" + (i + 1) + "J" + (k + 1);
                if (PlayerPrefs.GetInt(key) < 40)
                {
                    PlayerPrefs.SetInt(key, 100);
                }

            }
        }
    }

    public void ResetGame()
    {
        // The in-memory fields keep their values until the next Start.
        PlayerPrefs.DeleteAll();
    }


    void disablePanel()
    {
        Unlockedpanel.SetActive(false);
        gamescript.startCompleteCoroutine();
    }
			
	}
