/*
 * Drives the game's menus end to end through a scripted Host and checks what they show, save and
 * switch on. Most tests start a fresh game with Play.Start from preference strings such as
 * "L1J1=350". They then feed it commands like click, wait, key, hit and show, and read back the
 * screen text, PlayerPrefs, object activity and CanvasGroup alpha. The static helpers read shared
 * scene and preference state, so they only make sense once a host has loaded the menus. Most tests
 * end by calling Play.NoExceptions.
 */
using System;
using System.Linq;
using System.Threading;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using SA.Common.Pattern;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Builds a PrefsTime preference whose value is DateTime.ToBinary's long for a moment the given
    /// minutes ago, the form SavedTimer parses back with FromBinary.
    /// </summary>
    static string TimerStartedAgo(double minutes)
    {
        return "PrefsTime='" + DateTime.Now.AddMinutes(-minutes).ToBinary() + "'";
    }

    static DateTime SavedTimer()
    {
        return DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("PrefsTime")));
    }

    /// <summary>
    /// The path may hold slashes, as in "LeaderboardGroup/Row1/RowScore", since Transform.Find
    /// matches one child name per segment; a missing object ends in a NullReferenceException rather
    /// than null.
    /// </summary>
    static GameObject Part(string parent, string path)
    {
        return GameObject.Find(parent).transform.Find(path).gameObject;
    }

    /// <summary>
    /// Reaches a named part of one jump box on the first classic level panel, by its index in that
    /// panel's boxes array.
    /// </summary>
    static GameObject BoxPart(int jump, string part)
    {
        return GameObject.Find("LevelPanel1").GetComponent<MenuLevelPanel>().boxes[jump].transform.Find(part).gameObject;
    }

    /// <summary>
    /// Takes the first line of the host's screen dump starting with "buttons:", trimmed; First
    /// throws if the screen lists no buttons.
    /// </summary>
    static string Buttons(Host host)
    {
        return host.Show().Split('\n').First(l => l.StartsWith("buttons:")).Trim();
    }

    /// <summary>
    /// Y of Logo, Ragdoll and Classic and x of Tagline; the title test expects each to start over
    /// 100 units out and to rest within 1 of zero after 1.5 seconds.
    /// </summary>
    static float[] TitlePlaces()
    {
        return new[] { GameObject.Find("Logo").transform.localPosition.y, GameObject.Find("Ragdoll").transform.localPosition.y,
            GameObject.Find("Tagline").transform.localPosition.x, GameObject.Find("Classic").transform.localPosition.y };
    }

    [Fact]
    public void TitleScreenStartsGameUnlocksBillingAdsCameraAndTweens()
    {
        var host = new Host(null);
        // A fresh start saves PrefsTime as the current time, and the game's unlock timer must hold
        // exactly that saved value.
        Assert.InRange((DateTime.Now - SavedTimer()).TotalSeconds, 0, 60);
        Assert.Equal(SavedTimer(), host.game.startUnlockTimer);
        Assert.Equal(new[] { "Stretched Pike", "None", "Bolt" }, new[] { host.game.Moves1[6], host.game.Moves2[0], host.game.Moves2[10] });
        int[,,] stars = host.game.LevelStarScores;
        // Spot-checks the loaded star thresholds: 100/200/300 for one entry, 300 as another's
        // middle star, 400 at the last index [7, 9, 2], and 2500 for an arcade top star.
        Assert.Equal(new[] { 100, 200, 300, 300, 400, 2500 }, new[] { stars[0, 2, 0], stars[0, 2, 1], stars[0, 2, 2], stars[0, 3, 1], stars[7, 9, 2], host.game.ArcadeLevelStarScores[7, 2] });
        Assert.False(host.game.move2.gameObject.activeSelf || host.game.switchButton.gameObject.activeSelf);
        Assert.True(GameBillingManager.isInited && AndroidInAppPurchaseManager.Client.Inventory.Products.Any(p => p.SKU == GameBillingManager.SwagflipAdFree));
        float[] start = TitlePlaces();
        float beamStart = GameObject.Find("Beam").GetComponent<CanvasGroup>().alpha;
        // After 1.5 seconds of game time, the title elements, logo tilt, beam fade, menu camera
        // and ad setup must have reached the values checked below.
        host.Run("wait 1.5");
        AndroidAdMobController ads = Singleton<AndroidAdMobController>.Instance;
        Assert.Equal(("rewarded-video-unit", "interstitial-unit", true), (ads.RewardedVideoAdUnitId, ads.InterstitialAdUnitId, ads.IsInterstitialReady));
        Assert.All(start, p => Assert.True(Math.Abs(p) > 100));
        Assert.All(TitlePlaces(), p => Assert.InRange(p, -1f, 1f));
        Assert.InRange(GameObject.Find("Logo").transform.eulerAngles.z, 1.9f, 2.1f);
        Assert.True(GameObject.Find("Beam").GetComponent<CanvasGroup>().alpha > beamStart);
        Assert.InRange(host.menuCamera.transform.position.x, -9.5f, -8f);
        Assert.Equal("buttons: Classic, Stats", Buttons(host));
        // Arcade stays faded at 0.47 alpha and out of the button list until Modes Unlocked is set,
        // as the second start below shows.
        Assert.Equal(0.47f, GameObject.Find("Arcade").GetComponent<CanvasGroup>().alpha, 3);
        AudioSource click = GameObject.Find("Classic").GetComponent<AudioSource>();
        Assert.Equal(("click", "FX"), (click.clip.name, click.outputAudioMixerGroup.name));
        Assert.Equal("buttons: Classic, Arcade, Stats", Buttons(Play.Start("Modes Unlocked=1")));
        Play.NoExceptions();
    }

    [Fact]
    public void ClassicLevelSelectShowsBoxesAndPages()
    {
        // L1J3=-1 shows jump 3 as UNLOCKED without a score. Because the fresh start resets the
        // timer, its countdown reads just under ten minutes (00:09:5x), and a jump with no entry,
        // such as 10, shows New.
        var host = Play.Start("L1J1=350", "L1J2=150", "L1J3=-1", "L1J9=50");
        string shown = host.Do("click Classic", "wait 1", "show");
        Assert.Contains("LevelTitle: Level 1\nPointsLabel: 350 pts\nJumpNumLabel: 1\nPointsLabel: 150 pts\nJumpNumLabel: 2\nPointsLabel: UNLOCKED\nJumpNumLabel: 3\nTimer: 00:09:5", shown);
        Assert.Contains("PointsLabel: 50 pts\nJumpNumLabel: 9\nPointsLabel: New\nJumpNumLabel: 10\n", shown);
        Assert.Equal(new[] { true, true, true, true, false, true, true, false }, new[] { BoxPart(1, "BigStar1"), BoxPart(1, "BigStar2"), BoxPart(1, "BigStar3"),
            BoxPart(2, "BigStar1"), BoxPart(2, "BigStar2"), BoxPart(5, "lock"), BoxPart(5, "fadedbox"), BoxPart(5, "PointsLabel") }.Select(g => g.activeSelf));
        Assert.Equal("buttons: JumpBox, JumpBox, JumpBox, JumpBox, JumpBox, NextPanel, BackPanel, Home, Settings, Tutorial", Buttons(host));
        // Paging wraps both ways: Back from level 1 shows level 8, and Next from level 8 returns
        // to level 1.
        Assert.StartsWith("LevelTitle: Level 2\nTimer: 00:09:5", host.Do("click NextPanel", "wait 0.5", "show"));
        Assert.StartsWith("LevelTitle: Level 1\n", host.Do("click BackPanel", "wait 0.5", "show"));
        Assert.StartsWith("LevelTitle: Level 8\nbuttons", host.Do("click BackPanel", "wait 0.5", "show"));
        Assert.StartsWith("LevelTitle: Level 1\n", host.Do("click NextPanel", "wait 0.5", "show"));
        Assert.StartsWith("Tagline: Flip, land, repeat\n", host.Do("click Home", "wait 0.5", "show"));
        Assert.Null(GameObject.Find("LevelSelect"));
        Play.NoExceptions();
    }

    [Fact]
    public void ArcadeLevelSelectShowsLevelsAndPagesBothWays()
    {
        // ALS1=1100 and ALC1=7 give arcade level 1 its score, a 7/10 completion count and two of
        // three stars; ALS8=-1 leaves level 8 showing UNLOCKED while still locked and faded.
        var host = Play.Start("Modes Unlocked=1", "L1J1=60", "ALS1=1100", "ALC1=7", "L8J1=50", "ALS8=-1");
        Assert.Contains("LevelTitle: Arcade Level 1\nPointsLabel: 1100 pts\nCompletedLabel: Completed: 7/10\nbuttons: StartArcade,", host.Do("click Arcade", "wait 1", "show"));
        Assert.Equal(new[] { true, true, false, false }, new[] { "BigStar1", "BigStar2", "BigStar3", "lock" }.Select(p => Part("ArcadeLevel1", p).activeSelf));
        for (int level = 2; level <= 9; level++)
        {
            // (level - 1) % 8 + 1 wraps the expected title: levels 2 to 8 map to themselves and 9
            // maps to 1, so eight Next clicks return to the first panel.
            Assert.StartsWith("LevelTitle: Arcade Level " + ((level - 1) % 8 + 1) + "\n", host.Do("click NextPanel", "wait 0.5", "show"));
        }
        Assert.StartsWith("LevelTitle: Arcade Level 8\nPointsLabel: UNLOCKED\nbuttons: NextPanel", host.Do("click BackPanel", "wait 0.5", "show"));
        Assert.True(Part("ArcadeLevel8", "lock").activeSelf);
        Assert.Equal(0.33f, Part("ArcadeLevel8", "fadedbox").GetComponent<CanvasGroup>().alpha, 3);
        for (int level = 7; level >= 2; level--)
        {
            Assert.StartsWith("LevelTitle: Arcade Level " + level + "\nPointsLabel: New Level\nbuttons: NextPanel", host.Do("click BackPanel", "wait 0.5", "show"));
        }
        Play.NoExceptions();
    }

    [Fact]
    public void UnlocksCountLandingsAndSettingsButtonsResetThem()
    {
        var host = Play.Start("L1J1=50", "L1J2=41", "L1J3=40", "L2J1=90", "L3J1=45");
        // Five saved jump scores yield four unlock events at start, and that count is not yet
        // written to PlayerPrefs.
        Assert.Equal(4, host.unlock.UnlockEvents);
        Assert.False(PlayerPrefs.HasKey("UnlockEvents") || host.game.move2.gameObject.activeSelf);
        host.Do("click Classic", "wait 1", "click JumpBox 4", "wait 2");
        // This landing is the fifth unlock event; it unlocks the second trick, shows its OK prompt
        // and saves UnlockEvents as 5.
        host.Jump(360);
        Assert.Contains("UnlockText: Second trick unlocked\nbuttons: OK\n", host.Show());
        Assert.Equal((5, 2, true), (PlayerPrefs.GetInt("UnlockEvents"), host.unlock.movesunlocked, host.game.move2.gameObject.activeSelf));
        Assert.Contains("ReadOut: Next Jump Unlocked\nNextMultiplier: 1.5x\n", host.Do("click OK", "wait 2", "show"));
        Assert.DoesNotContain("UnlockText", host.Show());
        Play.NoExceptions();
        host = Play.Start("L1J1=30", "L2J5=200", "UnlockEvents=9");
        host.Do("click Classic", "wait 1", "click Settings", "wait 1", "click FillScores");
        // FillScores raises scores to 100 but keeps higher ones: L1J1 goes from 30 to 100, L2J5
        // stays at 200, and the unsaved L8J10 becomes 100.
        Assert.Equal((100, 200, 100), (PlayerPrefs.GetInt("L1J1"), PlayerPrefs.GetInt("L2J5"), PlayerPrefs.GetInt("L8J10")));
        host.Run("click ResetUnlocks");
        Assert.False(PlayerPrefs.HasKey("UnlockEvents") || host.game.move2.gameObject.activeSelf || host.game.switchButton.gameObject.activeSelf);
        host.Run("click ResetScores");
        Assert.Equal(new[] { "Modes Unlocked", "PrefsTime" }, PlayerPrefs.values.Keys);
        host.Run("click ResetGame");
        Assert.Empty(PlayerPrefs.values);
        PlayerPrefs.SetInt("L1J1", 100);
        host.Run("click ResetHighScores");
        Assert.Empty(PlayerPrefs.values);
        Play.NoExceptions();
    }

    [Fact]
    public void TimedJumpCountsDownThenUnlocksByVideo()
    {
        var host = Play.Start("L1J1=150", TimerStartedAgo(5));
        string before = host.Do("click Classic", "wait 1", "show");
        // Five minutes into a ten-minute countdown, the timer reads 00:04 or 00:05 depending on
        // how long setup took.
        Assert.Matches("Timer: 00:0[45]:[0-5][0-9]\n", before);
        // The countdown follows the real clock (DateTime.Now), not game time, so the test sleeps
        // past a second of wall time before the short game wait redraws the screen.
        Thread.Sleep(1100);
        Assert.NotEqual(before, host.Do("wait 0.1", "show"));
        // A timer started 30.5 minutes ago has run out, so after a restart jump 3 offers
        // LevelUnlockVideo instead of a countdown.
        host = Play.Start("L1J1=150", TimerStartedAgo(30.5));
        host.Do("click Classic", "wait 1", "click Settings", "click Restart", "wait 1");
        Assert.Contains("buttons: JumpBox, JumpBox, LevelUnlockVideo, NextPanel", host.Do("click Classic", "wait 1", "show"));
        Assert.DoesNotContain("Timer:", host.Show());
        string after = host.Do("click LevelUnlockVideo", "wait 1", "show");
        // The video unlocks jump 3 (-1), gives jump 4 a 0 entry, counts one unlock, restarts the
        // timer and lengthens the next countdown to twenty minutes (00:19:5x).
        Assert.Equal((-1, 0, 1), (PlayerPrefs.GetInt("L1J3"), PlayerPrefs.GetInt("L1J4"), PlayerPrefs.GetInt("howManyUnlocks")));
        Assert.InRange((DateTime.Now - SavedTimer()).TotalSeconds, 0, 60);
        Assert.Contains("PointsLabel: UNLOCKED\nJumpNumLabel: 3\nTimer: 00:19:5", after);
        Assert.Contains("buttons: JumpBox, JumpBox, JumpBox, NextPanel", after);
        Play.NoExceptions();
    }

    [Fact]
    public void FifteenRetriesShowAnInterstitial()
    {
        var host = Play.Start("UnlockEvents=18");
        host.Do("click Classic", "wait 1", "click JumpBox", "wait 2");
        int shown = 0;
        Singleton<AndroidAdMobController>.Instance.OnInterstitialClosed += () => shown++;
        // Each retry adds one ad event; the fifteenth shows an interstitial and resets the count
        // to zero.
        for (int i = 0; i < 14; i++) host.Do("click Retry", "wait 0.2");
        Assert.Equal((14, 0), (host.game.adEvents, shown));
        host.Do("click Retry", "wait 0.2");
        Assert.Equal((0, 1), (host.game.adEvents, shown));
        Play.NoExceptions();
    }

    [Fact]
    public void UnpaidAdFreePurchaseKeepsAds()
    {
        var host = Play.Start("UnlockEvents=18", "L1J1=150", "L1J2=150");
        host.game.GetComponent<GameBillingManager>().purchase();
        Assert.False(PlayerPrefs.HasKey("isAdFree"));
        host.Do("click Classic", "wait 1", "click JumpBox", "wait 2");
        int shown = 0;
        Singleton<AndroidAdMobController>.Instance.OnInterstitialClosed += () => shown++;
        // Fifteen Next/Back clicks raise the ad-event count to 15 without an ad. The interstitial,
        // and the reset to zero, come only once the next jump is played out below.
        for (int i = 0; i < 15; i++) host.Do(i % 2 == 0 ? "click Next" : "click Back", "wait 0.5");
        Assert.Equal((15, 0), (host.game.adEvents, shown));
        host.Do("key space", "key space", "wait 0.5", "hit Head 30", "wait 3");
        Assert.Equal((0, 1), (host.game.adEvents, shown));
        Assert.False(PlayerPrefs.HasKey("isAdFree"));
        Play.NoExceptions();
    }

    [Fact]
    public void SignInThenNextLandingFillsTheLeaderboardOfTheShownPanel()
    {
        var host = Play.Start("UnlockEvents=18", "Modes Unlocked=1", "L1J1=100");
        // The expected layout depends on whether Google Play starts connected; only when it is not
        // is the leaderboard dimmed to 0.44 with a SignIn button.
        bool signedIn = GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED;
        host.Do("click Classic", "wait 1", "click JumpBox", "wait 2");
        string first = host.Jump(360) + host.Show();
        CanvasGroup board = Part("LandedPanel", "LeaderboardGroup").GetComponent<CanvasGroup>();
        Assert.Equal(signedIn ? 1f : 0.44f, board.alpha, 3);
        Assert.Equal(signedIn ? "buttons: NextJump" : "buttons: SignIn, NextJump", Buttons(host));
        if (!signedIn) Assert.DoesNotContain("Rank:", first);
        host.Do("click SignIn", "click NextJump", "wait 2");
        string second = host.Jump(360) + host.Show();
        Assert.Equal((1f, "buttons: NextJump"), (board.alpha, Buttons(host)));
        // After signing in, the next landing fills exactly one leaderboard row, rank 1 for Player,
        // on the panel now shown.
        Assert.Matches("Multiplier: 1.5X\n(.|\n)*Rank: 1\nRowScore: [0-9]+\nPlayerName: Player\n", second);
        Assert.True(int.Parse(Part("LandedPanel", "LeaderboardGroup/Row1/RowScore").GetComponent<UnityEngine.UI.Text>().text) >= 555);
        Assert.Equal(2, second.Split('\n').Count(l => l.StartsWith("Rank:") || l.StartsWith("PlayerName:")));
        host.Do("click NextJump", "wait 1", "click Home", "wait 1.5", "click Arcade", "wait 1", "click StartArcade", "wait 1");
        // Ten flat jumps finish the arcade level, whose game-over panel must show a single row
        // matching the 4225 high score.
        for (int jump = 1; jump <= 10; jump++) host.Jump(0);
        string over = host.Do("wait 1", "show");
        Assert.Equal(1f, Part("GameOverPanel", "LeaderboardGroup").GetComponent<CanvasGroup>().alpha, 3);
        Assert.Contains("PanelTitle: Level Complete\nHighScore: 4225\nRank: 1\nRowScore: 4225\nPlayerName: Player\n", over);
        Assert.Equal(1, over.Split('\n').Count(l => l.StartsWith("Rank:")));
        Play.NoExceptions();
    }

    [Fact]
    public void StatsPanelShowsSavedStats()
    {
        var host = Play.Start("OverallHighScore=420", "OverallHighScoreLevel='L2J3'", "OverallHighMultiplier=2.5f", "Flips=12", "Flops=3");
        string shown = host.Do("click Stats", "show");
        Assert.Contains("OverallHighScore: 420 L2J3\nOverallHighMultiplier: 2.5X\nFlipsFlops: 12/3\n", shown);
        host.Run("click Close");
        // Changing Flops while the panel is closed checks that the stats are read again each time
        // it opens.
        PlayerPrefs.SetInt("Flops", 4);
        Assert.Contains("FlipsFlops: 12/4\n", host.Do("click Stats", "show"));
        Assert.DoesNotContain("FlipsFlops", host.Do("click Close", "show"));
        Play.NoExceptions();
    }

    [Fact]
    public void SettingsOpenAndCloseAndSavedVolumesReachTheMixer()
    {
        var host = Play.Start("musicvolumeprefs=0.5f", "fxvolumeprefs=0f");
        AudioMixer mixer = host.game.mixer;
        // Saved linear volumes reach the mixer in decibels: 0.5 gives 20·ln(0.5), about -13.86,
        // and 0 gives -80 rather than the negative infinity of ln(0).
        Assert.Equal((true, true), (mixer.GetFloat("MusicVolume", out float music), mixer.GetFloat("FXXVolume", out float fx)));
        Assert.Equal((Mathf.Log(0.5f) * 20, -80f), (music, fx));
        host.Do("click Classic", "wait 1", "click Settings", "wait 1");
        Transform select = GameObject.Find("LevelSelect").transform;
        // While settings are open, the level select sits at y -600 and the settings panel takes
        // InSpot's position; Done hides settings and moves the level select to InSpot.
        Assert.Equal(-600f, select.localPosition.y, 3);
        Assert.Contains("Settings, Tutorial, Done, ResetScores, FillScores, ResetUnlocks, ResetGame, ResetHighScores, Restart", Buttons(host));
        Transform settings = host.game.SettingsPanell.transform;
        Vector3 spot = GameObject.Find("InSpot").transform.position;
        Assert.Equal(spot, settings.position);
        host.Do("click Done", "wait 1");
        Assert.Equal((false, spot), (settings.gameObject.activeSelf, select.position));
        Play.NoExceptions();
    }

    [Fact]
    public void MobileAdsInitializeHandsTheAppIdToTheClient()
    {
        // Checks that the app id given to MobileAds.Initialize is kept on the client the factory
        // returns.
        MobileAds.Initialize("ca-app-pub-0000~1111");
        Assert.Equal("ca-app-pub-0000~1111", ((MobileAdsClient)GoogleMobileAdsClientFactory.MobileAdsInstance()).AppId);
    }
}
