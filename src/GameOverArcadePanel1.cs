/*
 * Fills the end-of-level panel each time it is enabled, reading score, level, multiplier and jump
 * data from gameScript. It slides into place and sets its title by winnerBool. It then shows
 * either a new-best group or a below-best group with stars, dims the leaderboard when Google Play
 * is not connected, and writes a read-out line about the next jump and the jump streak. Pop
 * staggers the star tweens and records each delay in delay1, which StarSound reads to choose an
 * audio source. Two coroutines count a score label up from jumpScore to jumpScore times
 * scoreMultiplier.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class GameOverArcadePanel1 : MonoBehaviour
{
    public GameObject HighScoreGroup, LowerScoreGroup, LeaderboardGroup, SignInButton;
    public GameObject Highspot;
    public GameObject InSpot;
    public Text Nextlabel;
    public Text MultiplierText;
    public Text InfoLabel, LowerScore, LowerCurrentHigh, HighHighScore;
    public Transform LowStar1, LowStar2, LowStar3, HighStar1, HighStar2, HighStar3;
    public Game gameScript;
    public Text NextMultiplierButton;
    public Text LowMultiLabel, HighMultiLabel, ReadOutLabel;
    public GameObject LowMultiBox, HighMultiBox, NextMultiplierButtonBox;
    public AudioClip click, starbig;
    public AudioSource star1, star2, star3, star4, star5, star6, ticker;
    public string firststring, secondstring;
    public TMPro.TextMeshProUGUI PanelTitle;
    public Text ButtonLabel;
    public bool winnerBool;

    public float delay1 = 0;

    void OnEnable()
    {
        // Tweens the panel to the in-game panel's position over 0.5 seconds.
        transform.DOMove(gameScript.inGamePanel.transform.position, 0.5f).SetEase(Ease.OutCubic);

        // Per-level best-score key; level 3 gives "ALS3". A missing key reads as 0, so the first
        // score of a level takes the high-score branch.
        string levelScoreKey = "ALS" + gameScript.Level.ToString();

        if (winnerBool)
        {
            PanelTitle.text = "Level Complete";
            ButtonLabel.text = "Next Level";
        }
        else
        {
            PanelTitle.text = "Game Over";
            ButtonLabel.text = "Play Again";
        }

        // This comparison and the reads below run before gameScript.ScoretoPrefs further down; a
        // score equal to the stored value also counts as high.
        if (Mathf.RoundToInt(gameScript.levelArcadeScore) >= PlayerPrefs.GetInt(levelScoreKey, 0))
        {
            HighScoreGroup.SetActive(true);
            LowerScoreGroup.SetActive(false);

            HighHighScore.text = Mathf.RoundToInt(gameScript.levelArcadeScore).ToString();

            // All three stars are hidden first, so only the stars earned this time show again.
            HighStar1.gameObject.SetActive(false);
            HighStar2.gameObject.SetActive(false);
            HighStar3.gameObject.SetActive(false);

            // Rows are zero-based levels and columns 0 to 2 are the one-, two- and three-star
            // thresholds; Level 1 reads row 0.
            int starscore1 = gameScript.ArcadeLevelStarScores[gameScript.Level-1, 0];
            int starscore2 = gameScript.ArcadeLevelStarScores[gameScript.Level-1, 1];
            int starscore3 = gameScript.ArcadeLevelStarScores[gameScript.Level-1, 2];

            if (gameScript.levelArcadeScore >= starscore1)
            {
                HighStar1.gameObject.SetActive(true);
                Pop(HighStar1.gameObject, 0);
            }
            if (gameScript.levelArcadeScore >= starscore2)
            {
                HighStar2.gameObject.SetActive(true);
                Pop(HighStar2.gameObject, 0.5f);
            }
            if (gameScript.levelArcadeScore >= starscore3)
            {
                HighStar3.gameObject.SetActive(true);
                Pop(HighStar3.gameObject, 1);
            }
        }
        else
        {
            HighScoreGroup.SetActive(false);
            LowerScoreGroup.SetActive(true);

            LowerScore.text = Mathf.RoundToInt(gameScript.levelArcadeScore).ToString();
            LowerCurrentHigh.text = PlayerPrefs.GetInt(levelScoreKey).ToString();
            Debug.Log(levelScoreKey);

            // The below-best branch awards stars from the stored best score, not from this run's
            // score.
            int currenthigh = PlayerPrefs.GetInt(levelScoreKey);

            int starscore1 = gameScript.ArcadeLevelStarScores[gameScript.Level-1, 0];
            int starscore2 = gameScript.ArcadeLevelStarScores[gameScript.Level-1, 1];
            int starscore3 = gameScript.ArcadeLevelStarScores[gameScript.Level-1, 2];

            LowStar1.gameObject.SetActive(false);
            LowStar2.gameObject.SetActive(false);
            LowStar3.gameObject.SetActive(false);

            if (currenthigh >= starscore1)
            {
                LowStar1.gameObject.SetActive(true);
                Pop(LowStar1.gameObject, 0);
            }
            if (currenthigh >= starscore2)
            {
                LowStar2.gameObject.SetActive(true);
                // The stars here are spaced 0.25 seconds apart, while the high-score branch uses
                // 0.5.
                Pop(LowStar2.gameObject, 0.25f);
            }

            if (currenthigh >= starscore3)
            {
                LowStar3.gameObject.SetActive(true);
                Pop(LowStar3.gameObject, 0.5f);
            }

        }


        // The leaderboard stays visible but faded at 0.44 alpha, and the sign-in button is
        // offered, when not connected.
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

        gameScript.ScoretoPrefs();

        if (gameScript.scoreMultiplier >= 1.5f)
        {
            // Turns the multiplier into a streak count: 2.0 / 0.5 − 1 = 3 gives "3 jump streak";
            // the 1.5 threshold means a streak of at least 2.
            secondstring = "  -  " + (gameScript.scoreMultiplier / 0.5f - 1).ToString() + " jump streak";
        }

        else
        {
            secondstring = string.Empty;
        }

        int nextLevel, nextJump;

        // Ten jumps per level: jump 4 of level 2 leads to L2J5, while jump 10 of level 2 leads to
        // L3J1.
        if (gameScript.JumpNumber <= 9)
        {
            nextJump = gameScript.JumpNumber + 1;
            nextLevel = gameScript.Level;
        }
        else
        {
            nextLevel = gameScript.Level + 1;
            nextJump = 1;
        }

        // Key such as "L3J1".
        string keyNextJump = "L" + nextLevel + "J" + nextJump;

        // GetInt already returns 0 for a missing key, so both missing and zero keys take this
        // branch.
        if (PlayerPrefs.GetInt(keyNextJump) == 0 || !PlayerPrefs.HasKey(keyNextJump))
        {
            firststring = "Next Jump Unlocked";
        }
        else if (winnerBool)
        {
            firststring = "Next Jump L" + nextLevel + "J" + nextJump;
        }
        else
        {
            // A loss points to jump 1 of nextLevel instead of the computed next jump.
            firststring = "Next Jump L" + nextLevel + "J1";
        }

        ReadOutLabel.text = firststring + secondstring;
    }

    public void SetLeaderboardFalse()
    {
        gameObject.SetActive(false);
    }

    // Popping a pic, called whenever a pic is supposed to pop
    public void Pop(GameObject pic, float delay)
    {
        // Pop is called up to three times in the same frame, so delay1 ends up holding the last
        // delay; the OnStart lambda sets it back to this star's own delay just before StarSound
        // reads it.
        delay1 = delay;

        //DoTWeener punches
        pic.transform.DOPunchScale(Vector3.one, 0.5f, 2, 1).SetDelay(delay).OnStart(() => { delay1 = delay; StarSound(); });
        // Rotation punch of 180 degrees about z with the same delay; only the scale tween plays a
        // sound.
        pic.transform.DOPunchRotation(new Vector3(0, 0, 180), 0.5f, 2, 1).SetDelay(delay);
    }

    public void StarSound()
    {
        // Exact comparisons map delays 0, 0.5 and 1 to star1, star2 and star3; any other delay
        // plays no sound.
        if (delay1 == 0)
        {
            star1.PlayOneShot(starbig);
        }
        else if (delay1 == 0.5f)
        {
            star2.PlayOneShot(starbig);
        }
        else if (delay1 == 1)
        {
            star3.PlayOneShot(starbig);
        }
    }

    IEnumerator CountMultiplierHigh()
    {
        yield return new WaitForSeconds(0.5f);
        HighMultiBox.SetActive(true);
        HighMultiBox.transform.DOPunchScale(Vector3.one, 1f, 2, 1);

        float scoreFrom = gameScript.jumpScore;
        // With jumpScore 100 and scoreMultiplier 2, the label counts from 100 to 200.
        float scoreTo = gameScript.jumpScore * gameScript.scoreMultiplier;

        float currentDisplayScore = scoreFrom;
        float Timer = 0.0f;
        ticker.volume = 0.8f;
        ticker.Play();

        // Lerp clamps its t to 1, so the loop ends once Timer reaches 1. If scoreTo is not above
        // scoreFrom, the loop never runs.
        while (currentDisplayScore < scoreTo)
        {
            currentDisplayScore = Mathf.Lerp(scoreFrom, scoreTo, Timer);
            // The half-speed timer makes the count take about 2 seconds.
            Timer += Time.deltaTime * 0.5f;
            HighHighScore.text = Mathf.RoundToInt(currentDisplayScore).ToString();
            yield return null;
        }

        ticker.Stop();
        HighMultiBox.SetActive(false);
        yield return null;
    }

    IEnumerator CountMultiplierLow()
    {
        yield return new WaitForSeconds(0.5f);
        LowMultiBox.SetActive(true);
        LowMultiBox.transform.DOPunchScale(Vector3.one * 0.5f, 0.5f, 2, 1);

        float scoreFrom = gameScript.jumpScore;
        float scoreTo = gameScript.jumpScore * gameScript.scoreMultiplier;

        float currentDisplayScore = scoreFrom;
        float Timer = 0.0f;
        ticker.Play();

        while (currentDisplayScore < scoreTo)
        {
            currentDisplayScore = Mathf.Lerp(scoreFrom, scoreTo, Timer);
            // At full rate this count takes about 1 second.
            Timer += Time.deltaTime * 1;
            LowerScore.text = Mathf.RoundToInt(currentDisplayScore).ToString();

            yield return null;
        }

        ticker.Stop();
        LowMultiBox.SetActive(false);
        yield return null;
    }
}
