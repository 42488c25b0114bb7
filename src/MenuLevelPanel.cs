/*
 * Builds a level's grid of ten jump buttons from saved progress each time the panel is enabled,
 * and destroys them again on disable. Each box's state comes from PlayerPrefs keys of the form
 * "L<level>J<jump>": it may show stars and a score, be fully locked, or be locked behind a
 * countdown. The countdown is derived from gamescript.startUnlockTimer and
 * gamescript.howManyUnlocks, and it ends by swapping in an unlock-video button. LateUpdate
 * rebuilds the grid when the unlock count changes or the countdown expires.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;

public class MenuLevelPanel : MonoBehaviour
{
    public int LevelNum;
    public GameObject prefab;
    public GameObject spawnPoint;
    public float spreadWidth = 50f;
    public float spreadHeight = 120f;
    public Vector2 spot;
    public GameObject[] boxes;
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
    public GameObject videoOne;
    public GameObject videoTwo;
    public GameObject unlockTimerTMPro;
    public string levelKey;
    /// <summary>
    /// Set during a build when some box got the countdown. LateUpdate then refreshes that box's
    /// Timer text every frame.
    /// </summary>
    public bool isShowingTimer = false;
    /// <summary>
    /// Makes the next build show the unlock video on timed boxes instead of a countdown.
    /// </summary>
    public bool isTimerDone = false;
    /// <summary>
    /// Last seen unlock count, compared each frame against gamescript.howManyUnlocks to detect a
    /// new unlock.
    /// </summary>
    public int oldhowManyUnlocks;




    void Start()
    {
        // Seeded from PlayerPrefs, so a mismatch with gamescript on the first frame also triggers
        // a rebuild.
        oldhowManyUnlocks = PlayerPrefs.GetInt("howManyUnlocks", 0);

    }
    void OnEnable()
    {
        // Eleven slots so jump numbers 1 to 10 index directly; slot 0 stays empty.
        boxes = new GameObject[11];
        displayJumpPanels();

    }


    void LateUpdate()
    {
        // A new unlock rebuilds the grid, and clearing isTimerDone puts the next timed box back on
        // the countdown.
        if (gamescript.howManyUnlocks != oldhowManyUnlocks)
        {
            isTimerDone = false;
            DestroyBoxes();
            displayJumpPanels();
            oldhowManyUnlocks = gamescript.howManyUnlocks;
        }

        if (isShowingTimer)
        {
            // Deadline = startUnlockTimer + 10 + 10 × howManyUnlocks minutes. Example: with 2
            // unlocks the wait is 30 minutes from the start time.
            System.TimeSpan difference = gamescript.startUnlockTimer.AddMinutes(10 + (10 * gamescript.howManyUnlocks)).Subtract(System.DateTime.Now);
            unlockTimerTMPro.GetComponent<TextMeshProUGUI>().text = difference.Hours.ToString("00") + ":" + difference.Minutes.ToString("00") + ":" + difference.Seconds.ToString("00");
            // Only the seconds component is tested. It goes negative once the remaining time is
            // below about minus one second, which then rebuilds the grid with the video shown.
            if (difference.Seconds < 0)
            {
                isShowingTimer = false;
                isTimerDone = true;
                DestroyBoxes();
                displayJumpPanels();

            }
        }

    }

    public void displayJumpPanels()
    {
        // Cleared first so only a box that reaches a countdown branch in this build turns the
        // timer back on.
        isShowingTimer = false;
        // Boxes are numbered 1 to 10 and laid out in two rows of five.
        for (int i = 1; i <= 10; i++)
        {
            if (i == 1)
            {
                spot = spawnPoint.GetComponent<RectTransform>().anchoredPosition;
            }
            else
            {
                if (i == 6)
                {
                    // Example with spreadWidth 50 and spreadHeight 120: box 5 sits at spawn x +
                    // 200. Box 6 takes -250 then +50, returning to spawn x one row lower.
                    spot += new Vector2((-5f * spreadWidth), -spreadHeight);
                }
                spot += new Vector2(spreadWidth, 0);
            }

            GameObject go = Instantiate(prefab);
            // Parenting to this panel makes the boxes deactivate with it and lets DestroyBoxes
            // clean them up.
            go.transform.SetParent(transform);
            go.GetComponent<RectTransform>().anchoredPosition = spot;
            go.GetComponent<RectTransform>().localScale = Vector3.one;
            go.GetComponent<JumpPrefab>().jumpNumber = i;
            go.GetComponent<JumpPrefab>().Level = LevelNum;
            go.GetComponent<JumpPrefab>().gameScript = gamescript;

            boxes[i] = go;

            // These fields are reassigned for every new box, so showBoxInfo(i) and the lock steps
            // below always act on the box just created.
            bigstar1 = go.transform.Find("BigStar1").gameObject;
            bigstar2 = go.transform.Find("BigStar2").gameObject;
            bigstar3 = go.transform.Find("BigStar3").gameObject;
            smallstar1 = go.transform.Find("SmallStar1").gameObject;
            smallstar2 = go.transform.Find("SmallStar2").gameObject;
            smallstar3 = go.transform.Find("SmallStar3").gameObject;
            lockpic = go.transform.Find("lock").gameObject;
            fadedbox = go.transform.Find("fadedbox").gameObject;
            scorelabel = go.transform.Find("PointsLabel").gameObject;
            jumptitlelabel = go.transform.Find("JumpNumLabel").gameObject;
            border = go.transform.Find("Boarder").gameObject;

            // GetInt returns 0 for a missing key, so any stored value other than 0 opens the box.
            // Level 1 jump 1 is always open.
            if (PlayerPrefs.GetInt("L" + LevelNum + "J" + i) != 0 || (LevelNum == 1 && i == 1))
            {
                go.GetComponent<Button>().interactable = true;
                showBoxInfo(i);
            }
            else
            {
                if (i == 1)
                {
                    // Jump 1 of a later level shows its info when the previous level's jump 10
                    // holds a real score, neither 0 nor -1. The button's interactable state is not
                    // set here.
                    if (PlayerPrefs.GetInt("L" + (LevelNum - 1) + "J10") != 0 && PlayerPrefs.GetInt("L" + (LevelNum - 1) + "J10") != -1)
                    {
                        showBoxInfo(i);
                    }
                    else
                    {
                        // Countdown box: the previous level's jump 9 is nonzero or its jump 10 is
                        // -1. The key is stored in gamescript.levelKey.
                        if (PlayerPrefs.GetInt("L" + (LevelNum - 1) + "J9") != 0 || PlayerPrefs.GetInt("L" + (LevelNum - 1) + "J10") == -1)
                        {
                            gamescript.levelKey = "L" + LevelNum + "J" + i;
                            // Once the countdown has expired, the box shows its LevelUnlockVideo
                            // child instead of the Timer.
                            if (isTimerDone)
                            {
                                videoOne = go.transform.Find("LevelUnlockVideo").gameObject;
                                videoOne.gameObject.SetActive(true);
                            }
                            else
                            {
                                // Makes LateUpdate refresh this box's Timer text.
                                isShowingTimer = true;
                                unlockTimerTMPro = go.transform.Find("Timer").gameObject;
                                unlockTimerTMPro.gameObject.SetActive(true);
                            }
                            go.GetComponent<Button>().interactable = false;
                            fadedbox.SetActive(true);
                            lockpic.SetActive(true);
                            smallstar1.SetActive(false);
                            smallstar2.SetActive(false);
                            smallstar3.SetActive(false);
                            border.SetActive(false);
                            scorelabel.SetActive(false);
                            jumptitlelabel.SetActive(false);
                        }
                        else
                        {
                            // Fully locked: greyed out, padlock shown, no stars or labels, and no
                            // countdown.
                            go.GetComponent<Button>().interactable = false;
                            fadedbox.SetActive(true);
                            lockpic.SetActive(true);
                            smallstar1.SetActive(false);
                            smallstar2.SetActive(false);
                            smallstar3.SetActive(false);
                            border.SetActive(false);
                            scorelabel.SetActive(false);
                            jumptitlelabel.SetActive(false);
                        }

                    }
                }
                else
                {
                    // Jumps 2 to 10 show their info when the previous jump in the same level has a
                    // real score.
                    if (PlayerPrefs.GetInt("L" + LevelNum + "J" + (i - 1)) != 0 && PlayerPrefs.GetInt("L" + LevelNum + "J" + (i - 1)) != -1)
                    {
                        showBoxInfo(i);
                    }
                    else
                    {
                        if (i == 2)
                        {
                            // && binds tighter than ||, so the countdown applies when the previous
                            // level's jump 10 has a real score, or when jump 1 here is -1.
                            if (PlayerPrefs.GetInt("L" + (LevelNum - 1) + "J10") != 0 && PlayerPrefs.GetInt("L" + (LevelNum - 1) + "J10") != -1 || PlayerPrefs.GetInt("L" + (LevelNum) + "J" + (i - 1)) == -1)
                            {
                                gamescript.levelKey = "L" + LevelNum + "J" + i;
                                if (isTimerDone)
                                {
                                    videoOne = go.transform.Find("LevelUnlockVideo").gameObject;
                                    videoOne.gameObject.SetActive(true);
                                }
                                else
                                {
                                    isShowingTimer = true;
                                    unlockTimerTMPro = go.transform.Find("Timer").gameObject;
                                    unlockTimerTMPro.gameObject.SetActive(true);
                                }
                                go.GetComponent<Button>().interactable = false;
                                fadedbox.SetActive(true);
                                lockpic.SetActive(true);
                                smallstar1.SetActive(false);
                                smallstar2.SetActive(false);
                                smallstar3.SetActive(false);
                                border.SetActive(false);
                                scorelabel.SetActive(false);
                                jumptitlelabel.SetActive(false);
                            }
                            else
                            {
                                go.GetComponent<Button>().interactable = false;
                                fadedbox.SetActive(true);
                                lockpic.SetActive(true);
                                smallstar1.SetActive(false);
                                smallstar2.SetActive(false);
                                smallstar3.SetActive(false);
                                border.SetActive(false);
                                scorelabel.SetActive(false);
                                jumptitlelabel.SetActive(false);
                            }
                        }
                        else
                        {
                            // Example: jump 3 scored and jump 4 at 0. Box 4 shows info, box 5 gets
                            // the countdown because jump 3 is scored, and box 6 is fully locked.
                            if (PlayerPrefs.GetInt("L" + LevelNum + "J" + (i - 2)) != 0 && PlayerPrefs.GetInt("L" + LevelNum + "J" + (i - 2)) != -1 || PlayerPrefs.GetInt("L" + (LevelNum) + "J" + (i - 1)) == -1)
                            {
                                gamescript.levelKey = "L" + LevelNum + "J" + i;
                                if (isTimerDone)
                                {
                                    videoOne = go.transform.Find("LevelUnlockVideo").gameObject;
                                    videoOne.gameObject.SetActive(true);
                                }
                                else
                                {
                                    isShowingTimer = true;
                                    unlockTimerTMPro = go.transform.Find("Timer").gameObject;
                                    unlockTimerTMPro.gameObject.SetActive(true);
                                }
                                go.GetComponent<Button>().interactable = false;
                                fadedbox.SetActive(true);
                                lockpic.SetActive(true);
                                smallstar1.SetActive(false);
                                smallstar2.SetActive(false);
                                smallstar3.SetActive(false);
                                border.SetActive(false);
                                scorelabel.SetActive(false);
                                jumptitlelabel.SetActive(false);
                            }
                            else
                            {
                                go.GetComponent<Button>().interactable = false;
                                fadedbox.SetActive(true);
                                lockpic.SetActive(true);
                                smallstar1.SetActive(false);
                                smallstar2.SetActive(false);
                                smallstar3.SetActive(false);
                                border.SetActive(false);
                                scorelabel.SetActive(false);
                                jumptitlelabel.SetActive(false);
                            }
                        }

                    }
                }
            }
        }


    }

    public void showBoxInfo(int i)
    {
        // The stored value is compared against three per-jump thresholds from
        // gamescript.LevelStarScores, indexed from zero by level and jump.
        int boxScore = PlayerPrefs.GetInt("L" + LevelNum + "J" + i);
        int star1score = gamescript.LevelStarScores[LevelNum - 1, i - 1, 0];
        int star2score = gamescript.LevelStarScores[LevelNum - 1, i - 1, 1];
        int star3score = gamescript.LevelStarScores[LevelNum - 1, i - 1, 2];
        // Each threshold met swaps its small star for a big one. The checks are independent, so
        // the thresholds decide the order in which stars fill.
        if (boxScore >= star1score)
        {
            bigstar1.SetActive(true);
            smallstar1.SetActive(false);
        }

        if (boxScore >= star2score)
        {
            bigstar2.SetActive(true);
            smallstar2.SetActive(false);
        }

        if (boxScore >= star3score)
        {
            bigstar3.SetActive(true);
            smallstar3.SetActive(false);
        }

        // Also nudges the jump number to a fixed offset within the box.
        jumptitlelabel.GetComponent<TextMeshProUGUI>().text = i.ToString();
        jumptitlelabel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-2f, 24f);

        // 0 or a missing key reads "New", -1 reads "UNLOCKED", and any other value is shown as
        // points.
        if (!PlayerPrefs.HasKey("L" + LevelNum + "J" + i) || PlayerPrefs.GetInt("L" + LevelNum + "J" + i) == 0)
        {
            scorelabel.GetComponent<Text>().text = "New";
        }
        else
        {
            if (PlayerPrefs.GetInt("L" + LevelNum + "J" + i) == -1)
            {
                scorelabel.GetComponent<Text>().text = "UNLOCKED";
            }
            else
            {
                scorelabel.GetComponent<Text>().text = boxScore + " pts";
            }
        }
    }

    /// <summary>
    /// Paired with OnEnable, so each enable builds a fresh set of boxes without duplicates.
    /// </summary>
    public void OnDisable()
    {
        DestroyBoxes();
    }

    public void DestroyBoxes()
    {
        // Slots 1 to 10 match the indices filled by displayJumpPanels.
        for (int i = 1; i <= 10; i++)
        {
            Destroy(boxes[i]);
        }
    }
}
