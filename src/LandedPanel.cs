/*
 * Fills in and animates the results panel from OnEnable. It compares the rounded multiplied score
 * with the best stored in PlayerPrefs under "L{Level}J{Jump}". It then shows either the high-score
 * group with stars earned by this score, or the lower-score group with stars earned by the stored
 * best. Pop staggers star animations, StarSound picks a source from the delay, and the count
 * coroutines tick the score up to its multiplied value. Last it sets leaderboard visibility, calls
 * ScoretoPrefs and writes the next-jump readout.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LandedPanel : MonoBehaviour
{
    public GameObject HighScoreGroup;
    public GameObject LowerScoreGroup;
    public GameObject LeaderboardGroup;
    public GameObject SignInButton;
    public GameObject Highspot;
    public GameObject InSpot;
    public Text Nextlabel;
    public Text MultiplierText;
    public Text InfoLabel;
    public Text LowerScore;
    public Text LowerCurrentHigh;
    public Text HighHighScore;
    public Transform LowStar1;
    public Transform LowStar2;
    public Transform LowStar3;
    public Transform HighStar1;
    public Transform HighStar2;
    public Transform HighStar3;
    public Game gameScript;
    public Text NextMultiplierButton;
    public Text LowMultiLabel;
    public Text HighMultiLabel;
    public Text ReadOutLabel;
    public GameObject LowMultiBox;
    public GameObject HighMultiBox;
    public GameObject NextMultiplierButtonBox;

    public AudioClip click;
    public AudioClip starbig;
    public AudioSource star1;
    public AudioSource star2;
    public AudioSource star3;
    public AudioSource star4;
    public AudioSource star5;
    public AudioSource star6;

    public AudioSource ticker;


    public string firststring;
    public string secondstring;

    public float delay1;

    void OnEnable()
    {
        // The next button shows the multiplier plus 0.5, so 1.5 becomes "2x".
        NextMultiplierButton.text = (gameScript.scoreMultiplier + .5f).ToString() + "x";
        LowMultiLabel.text = (gameScript.scoreMultiplier).ToString() + "x";
        HighMultiLabel.text = (gameScript.scoreMultiplier).ToString() + "x";


        NextMultiplierButtonBox.GetComponent<Button>().interactable = true;
        transform.DOMove(InSpot.transform.position, 0.5f).SetEase(Ease.OutCubic);

        // Level 3, jump 4 gives "L3J4", and the same pattern names the next jump below.
        string key = "L" + gameScript.Level + "J" + gameScript.JumpNumber.ToString();

        Debug.Log(gameScript.jumpScore);
        Debug.Log(PlayerPrefs.GetInt(key));

        // A missing key reads as 0, so any first score that rounds above 0 lands here. Example:
        // 120.4 x 1.5 = 180.6, rounded to 181, beats a stored 175.
        if (Mathf.RoundToInt(gameScript.jumpScore * gameScript.scoreMultiplier) > PlayerPrefs.GetInt(key, 0))
        {
            HighScoreGroup.SetActive(true);
            LowerScoreGroup.SetActive(false);
            // Starts at the unmultiplied score, and CountMultiplierHigh counts it up when the
            // multiplier exceeds 1.
            HighHighScore.text = Mathf.RoundToInt(gameScript.jumpScore).ToString();
            if (gameScript.scoreMultiplier > 1)
            {
                StartCoroutine(CountMultiplierHigh());
            }

            HighStar1.gameObject.SetActive(false);
            HighStar2.gameObject.SetActive(false);
            HighStar3.gameObject.SetActive(false);

            // LevelStarScores is indexed from zero by level, jump and star tier, so Level and
            // JumpNumber must both be at least 1.
            int score1 = gameScript.LevelStarScores[gameScript.Level - 1, gameScript.JumpNumber - 1, 0];
            int score2 = gameScript.LevelStarScores[gameScript.Level - 1, gameScript.JumpNumber - 1, 1];
            int score3 = gameScript.LevelStarScores[gameScript.Level - 1, gameScript.JumpNumber - 1, 2];
            // These tests use the unrounded multiplied score, and the delays 0, 0.5 and 1 are the
            // ones StarSound maps to sounds.
            if ((gameScript.jumpScore * gameScript.scoreMultiplier) >= score1)
            {
                HighStar1.gameObject.SetActive(true);
                Pop(HighStar1.gameObject, 0);
            }
            if ((gameScript.jumpScore * gameScript.scoreMultiplier) >= score2)
            {
                HighStar2.gameObject.SetActive(true);
                Pop(HighStar2.gameObject, 0.5f);
            }
            if ((gameScript.jumpScore * gameScript.scoreMultiplier) >= score3)
            {
                HighStar3.gameObject.SetActive(true);
                Pop(HighStar3.gameObject, 1);
            }
        }
        else
        {
            HighScoreGroup.SetActive(false);
            LowerScoreGroup.SetActive(true);
            LowerScore.text = Mathf.RoundToInt(gameScript.jumpScore).ToString();
            if (gameScript.scoreMultiplier > 1)
            {
                StartCoroutine(CountMultiplierLow());
            }
            // This branch shows and rates the stored best, not the score just made.
            LowerCurrentHigh.text = PlayerPrefs.GetInt(key).ToString();
            Debug.Log(key);
            int CurrentHighScore = PlayerPrefs.GetInt(key);
            int score1 = gameScript.LevelStarScores[gameScript.Level - 1, gameScript.JumpNumber - 1, 0];
            int score2 = gameScript.LevelStarScores[gameScript.Level - 1, gameScript.JumpNumber - 1, 1];
            int score3 = gameScript.LevelStarScores[gameScript.Level - 1, gameScript.JumpNumber - 1, 2];
            LowStar1.gameObject.SetActive(false);
            LowStar2.gameObject.SetActive(false);
            LowStar3.gameObject.SetActive(false);
            if (CurrentHighScore >= score1)
            {
                LowStar1.gameObject.SetActive(true);
                Pop(LowStar1.gameObject, 0);

            }
            if (CurrentHighScore >= score2)
            {
                LowStar2.gameObject.SetActive(true);
                Pop(LowStar2.gameObject, 0.25f);
            }
            if (CurrentHighScore >= score3)
            {
                LowStar3.gameObject.SetActive(true);
                Pop(LowStar3.gameObject, 0.5f);
            }
        }

        // Leaderboard controls are dimmed to 0.44 alpha and the sign-in button is shown unless
        // Google Play reports a connection.
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
        {
            LeaderboardGroup.GetComponent<CanvasGroup>().alpha = 1;
            SignInButton.SetActive(false);
        }
        else
        {
            LeaderboardGroup.GetComponent<CanvasGroup>().alpha = 0.44f;
            SignInButton.SetActive(true);
        }


        // All PlayerPrefs reads above happen before this call.
        gameScript.ScoretoPrefs();
        if (gameScript.scoreMultiplier >= 1.5f)
        {
            // Streak is multiplier / 0.5 - 1, so 1.5 gives 2 and 2.5 gives 4.
            secondstring = "  -  " + ((gameScript.scoreMultiplier / 0.5f) - 1).ToString() + " jump streak";
        }
        else
        {
            secondstring = string.Empty;
        }
        int NextLevel;
        int NextJump;
        // Jumps 1 to 9 move to the next jump of the same level, and jump 10 or higher moves to
        // jump 1 of the next level, so L2J10 leads to L3J1.
        if (gameScript.JumpNumber <= 9)
        {
            NextJump = gameScript.JumpNumber + 1;
            NextLevel = gameScript.Level;
        }
        else
        {
            NextLevel = gameScript.Level + 1;
            NextJump = 1;
        }
        string keyNextJump = "L" + NextLevel + "J" + NextJump;

        // A missing or zero stored score for the next jump gives "Next Jump Unlocked", and
        // otherwise the readout names that jump.
        if (PlayerPrefs.GetInt(keyNextJump) == 0 || !PlayerPrefs.HasKey(keyNextJump))
        {
            firststring = "Next Jump Unlocked";
        }
        else
        {
            firststring = "Next Jump L" + NextLevel + "J" + NextJump;
        }
        ReadOutLabel.text = firststring + secondstring;

    }
    /// <summary>
    /// Deactivating the panel means OnEnable rebuilds all of it on the next activation.
    /// </summary>
    public void SetLeaderboardFalse()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Several Pop calls run in the same frame, so delay1 ends up holding the last delay; the
    /// OnStart callback resets it to this star's own delay just before StarSound reads it.
    /// </summary>
    public void Pop(GameObject pic, float delay)
    {
        delay1 = delay;
        // The punch scale and the 180 degree punch rotation both last 0.5 s with the same delay,
        // so each star scales and spins together.
        pic.transform.DOPunchScale(Vector3.one, 0.5f, 2, 1).SetDelay(delay).OnStart(() => { delay1 = delay; StarSound(); });
        pic.transform.DOPunchRotation(new Vector3(0, 0, 180), 0.5f, 2).SetDelay(delay);
    }
    public void StarSound()
    {
        // Only delays of exactly 0, 0.5 and 1 play a sound, through star1, star2 or star3, and any
        // other delay plays nothing.
        if (delay1 == 0)
        {
            star1.PlayOneShot(starbig);
        }
        if (delay1 == 0.5f)
        {
            star2.PlayOneShot(starbig);
        }
        if (delay1 == 1)
        {
            star3.PlayOneShot(starbig);
        }
    }
    /// <summary>
    /// Timer advances 0.5 per second, so the count takes about 2 s, and Lerp clamps at 1, so the
    /// value reaches scoreTo and the loop ends. Example: 100 at 2x counts from 100 to 200.
    /// </summary>
    IEnumerator CountMultiplierHigh()
    {

        yield return new WaitForSeconds(0.5f);
        HighMultiBox.SetActive(true);
        HighMultiBox.transform.DOPunchScale(Vector3.one, 1, 2, 1);
        float scoreFrom = gameScript.jumpScore;
        float scoreTo = gameScript.jumpScore * gameScript.scoreMultiplier;
        float currentDisplayScore = scoreFrom;
        float Timer = 0;
        

        ticker.Play();

        while (currentDisplayScore < scoreTo)
        {
            currentDisplayScore = Mathf.Lerp(scoreFrom, scoreTo, Timer);
            Timer += Time.deltaTime * 0.5f;
            HighHighScore.text = Mathf.RoundToInt(currentDisplayScore).ToString();
            yield return null;
        }
        ticker.Stop();
        HighMultiBox.SetActive(false);
        yield return null;
    }
    /// <summary>
    /// The same count as CountMultiplierHigh but twice as fast, about 1 s, written to LowerScore.
    /// </summary>
    IEnumerator CountMultiplierLow()
    {
        yield return new WaitForSeconds(0.5f);
        LowMultiBox.SetActive(true);
        LowMultiBox.transform.DOPunchScale(Vector3.one * 0.5f, 0.5f, 2, 1);


        float scoreFrom = gameScript.jumpScore;
        float scoreTo = gameScript.jumpScore * gameScript.scoreMultiplier;
        float currentDisplayScore = scoreFrom;
        float Timer = 0;
    

        ticker.Play();
        while (currentDisplayScore < scoreTo)
        {
            currentDisplayScore = Mathf.Lerp(scoreFrom, scoreTo, Timer);
            Timer += Time.deltaTime * 1f;
            LowerScore.text = Mathf.RoundToInt(currentDisplayScore).ToString();
            yield return null;
        }
        ticker.Stop();
        LowMultiBox.SetActive(false);
        yield return null;
    }
}
