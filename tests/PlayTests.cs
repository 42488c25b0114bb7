/*
 * Scenario tests that drive the whole game through the host's typed commands and check both scene
 * state and the values it saves. Each test starts from its own saved values through Play.Start. It
 * then reaches a jump through InLevel (Classic mode, first jump) or InArcade (Arcade mode at a
 * chosen level), and mixes key presses, clicks, waits, turns and hits before reading the results.
 * Label and Buttons parse the text of the show command, so on-screen text is checked the way it is
 * printed. Each test ends with Play.NoExceptions, so any exception the engine recorded during the
 * run fails it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests
{
    /// <summary>
    /// Enters Classic mode and opens the first jump box; tests using it then find the player at
    /// level 1, jump 1, spawned at x 220.
    /// </summary>
    static Host InLevel(params string[] saved)
    {
        Host host = Play.Start(saved);
        host.Do("click Classic", "wait 1", "click JumpBox");
        return host;
    }

    static Host InArcade(int level = 1)
    {
        // These saved values unlock the modes, give the level's first jump a score of 100 and set
        // eighteen unlock events, so Arcade can be chosen and the level started.
        Host host = Play.Start("Modes Unlocked=1", "L" + level + "J1=100", "UnlockEvents=18");
        host.Do("click Arcade", "wait 1");
        // Level 8 is only started after clicking BackPanel first; every other level starts
        // straight away.
        if (level == 8) host.Do("click BackPanel", "wait 0.5");
        host.Do("click StartArcade", "wait 1");
        return host;
    }

    static string Label(Host host, string name)
    {
        // Show prints one "name: value" line per element; this keeps the first line for the name,
        // strips the prefix and any trailing carriage return, and gives null when the element is
        // not listed, which tests use to check that a label is gone.
        return host.Run("show").Split('\n').Where(l => l.StartsWith(name + ": ")).Select(l => l.Substring(name.Length + 2).TrimEnd('\r')).FirstOrDefault();
    }

    static string[] Buttons(Host host)
    {
        // The buttons line lists the clickable buttons, separated by a comma and a space.
        return Label(host, "buttons").Split(", ");
    }

    [Fact]
    public void TutorialEndsOnCompletePanelAndStartPlaysL1J1()
    {
        Host host = Play.Start();
        host.Do("click Classic", "wait 1", "click Tutorial");
        // The tutorial runs as level 0 with the monolith shown.
        Assert.Equal(0, host.game.Level);
        Assert.True(host.game.monolith.activeSelf);
        // Four presses and a landing finish the tutorial, and three seconds lets the complete
        // panel appear.
        host.Do("key space", "key space", "key space", "key space", "land", "wait 3");
        Assert.Equal("Tutorial complete", Label(host, "CompleteText"));
        Assert.Equal(new[] { "Start" }, Buttons(host));
        host.Do("click Start", "wait 2");
        Assert.Equal((1, 1), (host.game.Level, host.game.JumpNumber));
        // Start leaves the tutorial for level 1 jump 1 at the usual spawn x 220 and hides the
        // tutorial-only objects.
        Assert.Equal(220, host.game.Player.transform.position.x);
        Assert.False(host.game.tutorialcompletePanel.activeSelf);
        Assert.False(host.game.monolith.activeSelf);
        // Finishing the tutorial saves no unlock events.
        Assert.False(PlayerPrefs.HasKey("UnlockEvents"));
        Play.NoExceptions();
    }

    [Fact]
    public void ClassicJumpShowsLabelsStepsAndScores()
    {
        Host host = InLevel();
        Assert.Equal(220, host.game.Player.transform.position.x);
        Assert.True(host.game.Finishes[0].activeSelf);
        // At 0.3 s the start label names the level; by 1.8 s it has switched to the jump number.
        host.Run("wait 0.3");
        Assert.Equal("Level 1", Label(host, "JumpStartLabel"));
        host.Run("wait 1.5");
        Assert.Equal("JUMP 1", Label(host, "JumpStartLabel"));
        // Space and the Jump button advance the same step counter, from 0 to 1 to 2.
        host.Run("key space");
        Assert.Equal(1, host.game.JumpScript.step);
        host.Run("click Jump");
        Assert.Equal(2, host.game.JumpScript.step);
        // The third input starts the first trick, worth 50 as Tuck; after a one-second hold, a 360
        // turn and a release add 320, for 370 and a BackFlip in the combo.
        host.Run("key space");
        Assert.Equal(("50", "Tuck"), (Label(host, "Score"), Label(host, "Combo")));
        host.Do("wait 1", "turn 360", "key space");
        Assert.Equal(("370", "Tuck BackFlip"), (Label(host, "Score"), Label(host, "Combo")));
        Play.NoExceptions();
    }

    [Fact]
    public void TrickButtonsCycleUnlockedMovesAndSwitchTurns()
    {
        // Seven unlock events give three unlocked moves and the switch button.
        Host host = InLevel("UnlockEvents=7");
        Game game = host.game;
        // Five clicks show Move1 cycling through 1, 2 and 3, back to 0, and ending on 1.
        Assert.Equal(new[] { 1, 2, 3, 0, 1 }, Enumerable.Range(0, 5).Select(i => { host.Run("click Move1"); return game.move1Num; }));
        host.Run("click Move2");
        Assert.Equal(1, game.move2Num);
        // With Move1 on 1, the second Move2 click goes from 1 straight to 3; the sprites then read
        // trick2 for the first button and trick3 for the second.
        host.Run("click Move2");
        Assert.Equal(3, game.move2Num);
        Assert.Equal(("trick2", "trick3"), (game.move1Image.sprite.name, game.move2Image.sprite.name));
        // Switch turns the jumper to face left, which shows as a 180 degree yaw on NeckChest; a
        // second click faces right again.
        host.Run("click Switch");
        Assert.False(game.JumpScript.facingRight);
        Assert.Equal(180, Mathf.Round(game.JumpScript.NeckChest.transform.rotation.eulerAngles.y));
        host.Run("click Switch");
        Assert.True(game.JumpScript.facingRight);
        // Four presses with these buttons give the combo Pike + Scissor.
        host.Do("key space", "key space", "key space", "key space");
        Assert.Equal("Pike + Scissor", Label(host, "Combo"));
        Play.NoExceptions();
    }

    [Fact]
    public void LandingOnFinishShowsPanelAndSavesScore()
    {
        Host host = InLevel();
        // A 360 turn lands 370, a new high score, so the high-score group shows all three stars.
        host.Jump(360);
        LandedPanel panel = host.game.LandedPanelScript;
        Assert.True(panel.gameObject.activeSelf);
        Assert.Equal("370", panel.HighHighScore.text);
        Assert.All(new[] { panel.HighStar1, panel.HighStar2, panel.HighStar3 }, star => Assert.True(star.gameObject.activeSelf));
        // The panel shows the current multiplier as 1x and the next jump's as 1.5x.
        Assert.Equal(("1x", "1.5x"), (panel.HighMultiLabel.text, panel.NextMultiplierButton.text));
        Assert.Equal("Next Jump Unlocked", Label(host, "ReadOut"));
        Assert.Contains("NextJump", Buttons(host));
        // The score is saved under the level-jump key L1J1 and as the overall high score with its
        // level, and this first score counts one unlock event.
        Assert.Equal((370, 370, "L1J1"), (PlayerPrefs.GetInt("L1J1"), PlayerPrefs.GetInt("OverallHighScore"), PlayerPrefs.GetString("OverallHighScoreLevel")));
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockEvents"));
        Play.NoExceptions();
    }

    [Fact]
    public void LandingBelowSavedScoreShowsSavedStarsAndCountsNoUnlock()
    {
        // Jump 1 already holds 250 and jump 2 has a score, so a plain 130 landing falls short of
        // the saved best.
        Host host = InLevel("L1J1=250", "L1J2=120", "UnlockEvents=3");
        host.Jump(0);
        LandedPanel panel = host.game.LandedPanelScript;
        Assert.False(panel.HighScoreGroup.activeSelf);
        // The lower-score layout shows the new and the saved score with two low stars, and the
        // read out names the already saved next jump instead of saying it is unlocked.
        Assert.Equal(("130", "250"), (panel.LowerScore.text, panel.LowerCurrentHigh.text));
        Assert.Equal(new[] { true, true, false }, new[] { panel.LowStar1, panel.LowStar2, panel.LowStar3 }.Select(s => s.gameObject.activeSelf));
        Assert.Equal("Next Jump L1J2", Label(host, "ReadOut"));
        // Neither the saved score nor the event count changes on a lower score.
        Assert.Equal((250, 3), (PlayerPrefs.GetInt("L1J1"), PlayerPrefs.GetInt("UnlockEvents")));
        Play.NoExceptions();
    }

    [Fact]
    public void NextFromLandedPanelStartsJump2AtHigherMultiplier()
    {
        Host host = InLevel();
        host.Jump(360);
        // NextJump after a good landing moves to jump 2, spawned at x 240, swaps the active finish
        // and hides the leaderboard.
        host.Do("click NextJump", "wait 1");
        Game game = host.game;
        Assert.Equal(2, game.JumpNumber);
        Assert.Equal(240, game.Player.transform.position.x);
        Assert.Equal((false, true), (game.Finishes[0].activeSelf, game.Finishes[1].activeSelf));
        Assert.False(game.leaderboardPanel.activeSelf);
        Assert.Equal(("1.5X", "JUMP 2"), (Label(host, "Multiplier"), Label(host, "JumpStartLabel")));
        Assert.Contains("Jump", Buttons(host));
        // By this point the flip counter and the best multiplier have been saved.
        Assert.Equal((1, 1.5f), (PlayerPrefs.GetInt("Flips"), PlayerPrefs.GetFloat("OverallHighMultiplier")));
        Play.NoExceptions();
    }

    [Fact]
    public void MissRespawnsAndRetryStartsOver()
    {
        Host host = InLevel();
        GameObject first = host.game.Player;
        // Landing off the finish destroys the player object (Unity's == reports destroyed objects
        // as null) and respawns a fresh one at step 0 with no score or combo.
        host.Jump(360, "land off");
        Assert.True(first == null);
        Assert.Equal((220f, 0), (host.game.Player.transform.position.x, host.game.JumpScript.step));
        Assert.Equal(((string)null, (string)null, 0f), (Label(host, "Score"), Label(host, "Combo"), host.game.jumpScore));
        // A miss saves no score for the jump.
        Assert.False(PlayerPrefs.HasKey("L1J1"));
        host.Do("key space", "key space", "key space");
        Assert.Equal("50", Label(host, "Score"));
        GameObject second = host.game.Player;
        // Retry also replaces the player, clears the score and counts one ad event.
        host.Do("click Retry", "wait 1");
        Assert.True(second == null);
        Assert.Equal((0, 0f, 1), (host.game.JumpScript.step, host.game.jumpScore, host.game.adEvents));
        Assert.Null(Label(host, "Score"));
        Play.NoExceptions();
    }

    [Fact]
    public void CrashCountsAFlopShakesBleedsAndRespawns()
    {
        Host host = InLevel();
        // Two presses put the jumper in the air before the head hit at speed 30.
        host.Do("key space", "key space");
        Jump jumper = host.game.JumpScript;
        Die head = jumper.head.GetComponent<Die>();
        Transform rig = GameObject.Find("CameraRig").transform;
        // The hit makes the jumper crash, counts a flop, emits 30 blood particles from the head,
        // spawns two hit ray particles and moves the camera rig off the origin.
        host.Run("hit Head 30");
        Assert.True(jumper.isCrashing);
        Assert.Equal(1, PlayerPrefs.GetInt("Flops"));
        Assert.Equal(30, head.blood.particleCount);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("HitRayParticle").Length);
        Assert.True(rig.position.magnitude > 0.01f);
        // By the time the hit command returns, the crashed jumper is gone and a new one stands at
        // x 220, not crashing.
        Assert.True(jumper == null);
        Assert.Equal((220f, false), (host.game.Player.transform.position.x, host.game.JumpScript.isCrashing));
        Play.NoExceptions();
    }

    [Fact]
    public void HitsBeforeJumpAreNoCrashAndSlowHitsDontBleed()
    {
        Host host = InLevel();
        Jump jumper = host.game.JumpScript;
        // Before the first press, a head hit is no crash and counts no flop, yet the head's
        // particle system still shows 30 particles at start speed 1.5.
        host.Run("hit Head 30");
        Assert.False(jumper.isCrashing);
        Assert.False(PlayerPrefs.HasKey("Flops"));
        ParticleSystem blood = jumper.head.GetComponentInChildren<ParticleSystem>();
        Assert.Equal((30, 1.5f), (blood.particleCount, blood.startSpeed));
        // After 2.5 s and one press, a slow hit at speed 5 does crash and counts a flop, leaving a
        // single hit ray particle.
        host.Do("wait 2.5", "key space", "hit Head 5");
        Assert.True(jumper == null);
        Assert.Equal(1, PlayerPrefs.GetInt("Flops"));
        Assert.Single(GameObject.FindGameObjectsWithTag("HitRayParticle"));
        Play.NoExceptions();
    }

    /// <summary>
    /// Runs for level 1, which should lead to level 2, and for level 8, which should wrap to level
    /// 1.
    /// </summary>
    [Theory]
    [InlineData(1, 2)]
    [InlineData(8, 1)]
    public void ArcadeTenJumpsCompleteLevelAndContinueStartsNextLevel(int level, int next)
    {
        Host host = InArcade(level);
        Assert.Equal(level, host.game.Level);
        Assert.Equal(("Level Score", "0"), (Label(host, "ScoreTitle"), Label(host, "HighScore")));
        // Each plain landing scores 130 times the multiplier, which starts at 1X and rises by 0.5
        // per jump.
        host.Jump(0);
        Assert.Equal((2, "130", "1.5X"), (host.game.JumpNumber, Label(host, "HighScore"), Label(host, "Multiplier")));
        for (int jump = 2; jump <= 10; jump++) host.Jump(0);
        host.Run("wait 1");
        Assert.Equal(("Level Complete", "Next Level"), (Label(host, "PanelTitle"), Label(host, "ButtonLabel")));
        // Ten landings at 1X through 5.5X sum to 130 × 32.5 = 4225, which is saved as the level
        // score along with a count of 10.
        Assert.Equal((4225, 10), (PlayerPrefs.GetInt("ALS" + level), PlayerPrefs.GetInt("ALC" + level)));
        host.Do("click Continue", "wait 1");
        // Continue starts the next level at jump 1 with full health of 100.
        Assert.Equal((next, 1, 100f), (host.game.Level, host.game.JumpNumber, host.game.health));
        Assert.False(host.game.gameoverpanelobject.activeSelf);
        Play.NoExceptions();
    }

    [Fact]
    public void ArcadeHealthZeroIsGameOverAndContinueReplays()
    {
        Host host = InArcade();
        // A head hit at speed 30 costs 10 health, so ten crashes reach 0 and the panel shows Game
        // Over.
        host.Do("key space", "hit Head 30");
        Assert.Equal(90f, host.game.health);
        for (int i = 0; i < 9; i++) host.Do("key space", "hit Head 30");
        host.Run("wait 1");
        Assert.Equal(("Game Over", "Play Again"), (Label(host, "PanelTitle"), Label(host, "ButtonLabel")));
        // A game over saves neither the level score nor the count.
        Assert.False(PlayerPrefs.HasKey("ALC1") || PlayerPrefs.HasKey("ALS1"));
        host.Do("click Continue", "wait 1");
        Assert.Equal((1, 1, 100f), (host.game.Level, host.game.JumpNumber, host.game.health));
        Assert.False(host.game.gameoverpanelobject.activeSelf);
        // After the replay, nine crashes leave 10 health and three clean jumps raise the
        // multiplier to 2.5X.
        for (int i = 0; i < 9; i++) host.Do("key space", "hit Head 30");
        for (int i = 0; i < 3; i++) host.Jump();
        Assert.Equal("2.5X", Label(host, "Multiplier"));
        // Two more crashes end the game and leave the multiplier at 1.5X.
        host.Do("key space", "hit Head 30", "key space", "hit Head 30", "wait 1");
        Assert.Equal(("Game Over", "1.5X"), (Label(host, "PanelTitle"), Label(host, "Multiplier")));
        Play.NoExceptions();
    }

    [Fact]
    public void HealthUnder30PulsesTheHealthBar()
    {
        Host host = InArcade();
        Image bar = host.game.healthBar.GetComponent<Image>();
        // Seven head hits bring health to 30, where the bar stays white; the eighth brings it to
        // 20, under 30, and the bar's color changes.
        for (int i = 0; i < 7; i++) host.Do("key space", "hit Head 30");
        host.Run("wait 0.75");
        Assert.Equal((30f, Color.white), (host.game.health, bar.color));
        host.Do("key space", "hit Head 30", "wait 0.75");
        Assert.Equal(20f, host.game.health);
        Assert.NotEqual(Color.white, bar.color);
        Play.NoExceptions();
    }

    [Fact]
    public void ClassicNavigationAndHomeAndRestart()
    {
        // Saved scores exist for jumps 1 and 3 only.
        Host host = InLevel("L1J1=150", "L1J3=150");
        Game game = host.game;
        // Next goes to jump 2 at x 240 and enables the forward button; a second Next stays on jump
        // 2.
        host.Run("click Next");
        Assert.Equal((2, 240f, true), (game.JumpNumber, game.Player.transform.position.x, game.ForwardJumpButton.interactable));
        host.Run("click Next");
        Assert.Equal(2, game.JumpNumber);
        // Back returns to jump 1 and disables forward; a further Back replaces the player but
        // stays on level 1 jump 1.
        host.Run("click Back");
        Assert.Equal((1, false), (game.JumpNumber, game.ForwardJumpButton.interactable));
        GameObject first = game.Player;
        host.Run("click Back");
        Assert.True(first == null);
        Assert.Equal((1, 1), (game.Level, game.JumpNumber));
        // SetUp moves to level 2, whose first spawn sits at x 420; Back from there lands on level
        // 1's jump 10 at x 400.
        host.Run("click SetUp");
        Assert.Equal((2, 420f), (game.Level, game.Spawns[0].transform.position.x));
        host.Run("click Back");
        Assert.Equal((1, 10, 400f), (game.Level, game.JumpNumber, game.Player.transform.position.x));
        // Home returns to the menu with only Classic and Stats, removes the player and hides the
        // in-game panel.
        host.Do("click Home", "wait 1.5");
        Assert.Equal(new[] { "Classic", "Stats" }, Buttons(host));
        Assert.True(game.Player == null);
        Assert.False(game.inGamePanel.activeSelf);
        // Restart from the settings destroys the Game object itself and brings back the same menu.
        host.Do("click Classic", "wait 1", "click Settings", "click Restart", "wait 1");
        Assert.True(game == null);
        Assert.Equal(new[] { "Classic", "Stats" }, Buttons(host));
        Play.NoExceptions();
    }

    [Fact]
    public void CameraFollowsJumperAndHomeFadesToMenuCamera()
    {
        Host host = Play.Start();
        Transform camera = host.menuCamera.transform;
        // After two seconds in a level, the menu camera is off and the game's camera is on,
        // sitting within half a unit of the spawn x 220.
        host.Do("click Classic", "wait 1", "click JumpBox", "wait 2");
        Assert.Equal((false, true), (host.menuCamera.enabled, host.game.CameraScript.enabled));
        Assert.InRange(camera.position.x, 219.5f, 220.5f);
        Image fade = host.game.blackfadeimage;
        // Home fades through black: 0.1 s in, the fade image is part way; by 1.6 s it is hidden
        // and the menu camera is back on.
        host.Do("click Home", "wait 0.1");
        Assert.True(fade.gameObject.activeSelf);
        Assert.InRange(fade.color.a, 0.05f, 0.95f);
        host.Run("wait 1.5");
        Assert.False(fade.gameObject.activeSelf);
        Assert.Equal((true, false), (host.menuCamera.enabled, host.game.CameraScript.enabled));
        // ShowLevel(2) sets a distance of 6 and moves the spot from x 10 to x -10.
        host.menuCamera.ShowLevel(2);
        Assert.Equal((6f, -10f, 10f), (host.menuCamera.distance, host.menuCamera.newSpot.x, host.menuCamera.oldSpot.x));
        Play.NoExceptions();
    }

    [Fact]
    public void CheckpointJumpCountsAndBackFootSetsFlag()
    {
        Host host = Play.Start("L1J1=150", "L1J2=150");
        // JumpBox 3 opens the third jump, with jumps 1 and 2 saved, and it shows a checkpoint
        // count of 0 / 1.
        host.Do("click Classic", "wait 1", "click JumpBox 3");
        Assert.Equal("0 / 1", Label(host, "CheckpointNumber"));
        GameObject checkpoint = GameObject.FindGameObjectWithTag("Checkpoint");
        Collider foot = host.game.JumpScript.backFoot.transform.Find("FootBackCollider").GetComponent<Collider>();
        // Messages are sent straight to the checkpoint trigger: the ground's collider leaves the
        // flag off, the back foot's collider sets it, and the foot's exit clears it.
        checkpoint.SendMessage("OnTriggerEnter", GameObject.Find("Ground").GetComponent<Collider>());
        Assert.False(host.game.onCheckpoint);
        checkpoint.SendMessage("OnTriggerEnter", foot);
        Assert.True(host.game.onCheckpoint);
        checkpoint.SendMessage("OnTriggerExit", foot);
        Assert.False(host.game.onCheckpoint);
        // Leaving the jump removes the checkpoint count.
        host.Run("click Back");
        Assert.Null(Label(host, "CheckpointNumber"));
        TireScript tire = GameObject.Find("Tire").GetComponent<TireScript>();
        // With the lower tire moved to y -4, the tire itself sits at y -2 after 0.1 s.
        tire.LowerTire.transform.localPosition = new Vector3(0, -4, 0);
        host.Run("wait 0.1");
        Assert.Equal(-2, tire.transform.localPosition.y);
        Play.NoExceptions();
    }
}
