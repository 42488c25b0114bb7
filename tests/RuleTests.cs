/*
 * Checks the game's rules against tables of inputs and expected results: flip naming and scoring
 * thresholds, move-button cycling, unlocks from saved events or scores, health loss per body part,
 * star thresholds, multiplier changes and level wrap-around. Most tests start a fresh host with
 * chosen saved values, loop over a table and assert after each row. The billing test instead loads
 * its own copy of the game and Example assemblies through FreshStart and builds a host there. It
 * reads the results in that copy through reflection and dynamic calls.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Fact]
    public void FlipsAreNamedAndScoredPast200_600And900BothWays()
    {
        Host host = Play.Start();
        host.Do("click Classic", "wait 1", "click JumpBox", "wait 3");
        // Runs once backward with positive turns and once forward with negative turns, with Retry
        // resetting the jump before the four presses.
        foreach (int way in new[] { 1, -1 })
        {
            string flip = way > 0 ? "Backflip" : "Frontflip";
            // A single backward flip is spelled BackFlip, while doubles and triples use Backflip.
            string[] combos = { "Tuck", "Tuck " + (way > 0 ? "BackFlip" : flip), "Tuck Double " + flip, "Tuck Triple " + flip };
            int[] scores = way > 0 ? new[] { 50, 250, 550, 1550 } : new[] { 50, 350, 750, 1750 };
            // The turns add up to 190, 210, 590, 610, 890 and 910 degrees, just under and just
            // over 200, 600 and 900. Through (i + 1) / 2 they map to rows 0, 1, 1, 2, 2, 3, so
            // each new name and score appears only once its threshold is crossed.
            int[] turns = { 190, 20, 380, 20, 280, 20 };
            host.Do("click Retry", "wait 1", "key space", "key space", "key space", "key space");
            for (int i = 0; i < turns.Length; i++)
            {
                string show = host.Do("turn " + way * turns[i], "show");
                Assert.Contains("Combo: " + combos[(i + 1) / 2] + Environment.NewLine, show);
                Assert.Contains("Score: " + scores[(i + 1) / 2] + Environment.NewLine, show);
            }
        }
        Play.NoExceptions();
    }

    [Fact]
    public void MoveButtonsCycleWithinTheUnlockedMovesSkippingTheOtherButtonsMove()
    {
        // Five events give two unlocked moves and make Move2 usable.
        Host host = Play.Start("UnlockEvents=5");
        host.Do("click Classic", "wait 1", "click JumpBox", "wait 3");
        Game game = host.game;
        // Each click pairs with the expected names of both buttons' moves, read from Moves1 and
        // Moves2.
        string[] clicks = { "Move2", "Move2", "Move2", "Move2", "Move1", "Move2", "Move2", "Move1", "Move1", "Move2", "Move1" };
        string[] shown = { "Tuck/Pike", "Tuck/Scissor", "Tuck/None", "Tuck/Pike", "Scissor/Pike", "Scissor/None", "Scissor/Tuck",
            "Pike/Tuck", "Scissor/Tuck", "Scissor/Pike", "Tuck/Pike" };
        for (int i = 0; i < clicks.Length; i++)
        {
            host.Run("click " + clicks[i]);
            Assert.Equal(shown[i], game.Moves1[game.move1Num] + "/" + game.Moves2[game.move2Num]);
            bool first = clicks[i] == "Move1";
            // The clicked button's sprite is trick followed by move1Num + 1 for Move1, or by
            // move2Num for Move2.
            Assert.Equal("trick" + (first ? game.move1Num + 1 : game.move2Num), (first ? game.move1Image : game.move2Image).sprite.name);
        }
        // The final pair, Tuck and Pike, is what the jump's combo shows.
        Assert.Contains("Combo: Tuck + Pike" + Environment.NewLine, host.Do("key space", "key space", "key space", "key space", "show"));
        Play.NoExceptions();
    }

    [Fact]
    public void UnlocksFollowTheSavedEventsOrElseTheSavedScoresOver40()
    {
        // Expected unlocked moves for 0 to 9 events, one more for every two events from 2; Move2
        // needs 5 events, the switch needs 7 and the modes unlock at 9.
        int[] moves = { 0, 0, 1, 1, 2, 2, 3, 3, 4, 4 };
        for (int events = 0; events < moves.Length; events++)
        {
            Host host = Play.Start("UnlockEvents=" + events);
            Assert.Equal(moves[events], host.unlock.movesunlocked);
            Assert.Equal(events >= 5, host.game.move2.gameObject.activeSelf && host.game.move2.interactable);
            Assert.Equal(events >= 7, host.game.switchButton.gameObject.activeSelf && host.game.switchButton.interactable);
            Assert.Equal(events >= 9 ? 1 : 0, PlayerPrefs.GetInt("Modes Unlocked"));
        }
        // Without saved events, only scores over 40 count: 41 and 100 do, while 40 and -1 do not,
        // giving 2 events and 1 move, and no event count is saved.
        Host scored = Play.Start("L1J1=41", "L1J2=40", "L8J10=100", "L3J5=-1");
        Assert.Equal((2, 1), (scored.unlock.UnlockEvents, scored.unlock.movesunlocked));
        Assert.False(PlayerPrefs.HasKey("UnlockEvents"));
        // Thirteen scores of 50, across L1J1 to L2J3, give 10 events and 5 moves, with the switch
        // and the modes unlocked.
        Host capped = Play.Start(Enumerable.Range(0, 13).Select(i => "L" + (i / 10 + 1) + "J" + (i % 10 + 1) + "=50").ToArray());
        Assert.Equal((10, 5), (capped.unlock.UnlockEvents, capped.unlock.movesunlocked));
        Assert.True(capped.game.switchButton.gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Modes Unlocked"));
        Play.NoExceptions();
    }

    [Fact]
    public void ArcadeHitsCostHealthByBodyPartAndHealthStopsAtZero()
    {
        // Arcade needs the modes unlocked and a level 1 score.
        Host host = Play.Start("Modes Unlocked=1", "L1J1=300");
        host.Do("click Arcade", "wait 1", "click StartArcade", "wait 3");
        // Each hit names a body part and a speed and expects that loss from the health just before
        // it, compared to three decimal places.
        var hits = new[] { ("Head 24", 8f), ("NeckChest 60", 10f), ("MidBody 12", 3f), ("BackHand 40", 5f), ("FrontCalf 2", 0.5f) };
        foreach ((string hit, float loss) in hits)
        {
            float before = host.game.health;
            host.Do("key space", "hit " + hit);
            Assert.Equal(before - loss, host.game.health, 3);
        }
        // Eight more head hits at 60 leave health at exactly 0, not below, and bring the Game Over
        // panel.
        for (int i = 0; i < 8; i++) host.Do("key space", "hit Head 60");
        Assert.Equal(0f, host.game.health);
        Assert.Contains("PanelTitle: Game Over", host.Do("wait 1", "show"));
        Play.NoExceptions();
    }

    [Fact]
    public void StarsFollowTheJumpsThresholds()
    {
        // Hold times in seconds around each edge: 0.6 gives no star, 0.65 and 1.85 give one, 1.9
        // and 3.1 give two, and 3.2 gives three.
        foreach ((string hold, int stars) in new[] { ("0.6", 0), ("0.65", 1), ("1.85", 1), ("1.9", 2), ("3.1", 2), ("3.2", 3) })
        {
            Host host = Play.Start();
            host.Do("click Classic", "wait 1", "click JumpBox", "wait 3", "key space", "key space", "key space", "wait " + hold, "key space", "land", "wait 2");
            LandedPanel panel = host.game.LandedPanelScript;
            Assert.Equal(stars, new[] { panel.HighStar1, panel.HighStar2, panel.HighStar3 }.Count(s => s.gameObject.activeSelf));
            Play.NoExceptions();
        }
    }

    [Fact]
    public void MultiplierRisesOnNextFallsOnCrashOrRetryNotBelow1AndResetsOnNavigation()
    {
        // Saved scores exist for jumps 1 to 5 of level 1.
        Host host = Play.Start("L1J1=1", "L1J2=1", "L1J3=1", "L1J4=1", "L1J5=1");
        host.Do("click Classic", "wait 1", "click JumpBox", "wait 3");
        string[][] steps = { new[] { "jump", "click NextJump" }, new[] { "jump", "click NextJump" }, new[] { "click Retry", "wait 1" },
            new[] { "key space", "hit Head 30", "wait 1" }, new[] { "key space", "hit Head 30", "wait 1" }, new[] { "click Retry", "wait 1" },
            new[] { "jump", "click NextJump", "wait 3" }, new[] { "click Back", "wait 1" }, new[] { "jump", "click NextJump", "wait 3" }, new[] { "click Next" } };
        // NextJump after a landing adds 0.5, a crash or a Retry takes 0.5 off but not below 1X,
        // and Back or Next between jumps resets it to 1X.
        string[] shown = { "1.5X", "2X", "1.5X", "1X", "1X", "1X", "1.5X", "1X", "1.5X", "1X" };
        for (int i = 0; i < steps.Length; i++)
        {
            foreach (string step in steps[i]) if (step == "jump") host.Jump(); else host.Run(step);
            Assert.Equal(shown[i], host.game.multiplierLabel.text);
        }
        // The moves forward and back through the rows end on jump 5.
        Assert.Equal(5, host.game.JumpNumber);
        Play.NoExceptions();
    }

    [Fact]
    public void LastJumpOfALevelLeadsToTheNextLevelAndLevel8WrapsToLevel1()
    {
        // With level 1's last jump and L2J1 saved, landing jump 10 names L2J1 in the read out, and
        // NextJump opens level 2.
        Host host = Play.Start("L1J10=100", "L2J1=50");
        host.Do("click Classic", "wait 1", "click JumpBox 10", "wait 3");
        host.Jump();
        Assert.Contains("ReadOut: Next Jump L2J1", host.Run("show"));
        Assert.Contains("JumpStartLabel: Level 2", host.Do("click NextJump", "wait 0.5", "show"));
        Assert.Equal((2, 1), (host.game.Level, host.game.JumpNumber));
        Play.NoExceptions();
        // From level 8 jump 10, Next wraps to level 1 jump 1.
        host = AtLevel8Jump10();
        Assert.Contains("JumpStartLabel: Level 1", host.Do("click Next", "wait 0.5", "show"));
        Assert.Equal((1, 1), (host.game.Level, host.game.JumpNumber));
        Play.NoExceptions();
        host = AtLevel8Jump10();
        // After landing level 8's last jump, NextJump must leave the game on a level between 1 and
        // 8.
        host.Jump();
        host.Do("click NextJump", "wait 0.5");
        Assert.InRange(host.game.Level, 1, 8);
        Play.NoExceptions();
    }

    private static Host AtLevel8Jump10()
    {
        Host host = Play.Start("L8J10=100");
        // Level 8's jump box is reached by clicking BackPanel from the Classic menu.
        host.Do("click Classic", "wait 1", "click BackPanel", "wait 1", "click JumpBox 10", "wait 3");
        Assert.Equal((8, 10), (host.game.Level, host.game.JumpNumber));
        return host;
    }

    [Fact]
    public void BillingKeepsAdsAfterAnUnpaidPurchaseAndTheStoreCheckFreesAnOwner()
    {
        // Runs once without and once with the ad-free item owned in the store client.
        foreach (bool owned in new[] { false, true })
        {
            (dynamic host, Assembly game) = Launch(owned);
            // Purchase is called by name on the fresh copy's component through dynamic dispatch.
            host.game.GetComponent("GameBillingManager").purchase();
            bool adFree = (bool)game.GetType("GameBillingManager").GetField("isAdFree").GetValue(null);
            // When not owned, nothing is saved and the static flag stays false; when owned,
            // isAdFree is saved as 1 and the flag is true.
            Assert.Equal((owned ? 1 : 0, owned), (Saved(game, "isAdFree"), adFree));
            // The fresh host's show output must end with a zero exception count.
            Assert.EndsWith("exceptions: 0", (string)host.Run("show"));
        }
    }

    // A fresh start of the app: the scene in its own copy of the game's assembly, because GameBillingManager.init
    // connects to the store only once per process (static ListnersAdded), so only a process's first scene checks ownership.
    private static (dynamic, Assembly) Launch(bool owned)
    {
        var context = new FreshStart();
        Assembly game = context.LoadFromAssemblyName(new AssemblyName("Assembly-CSharp"));
        // The owned-item list belongs to the store client inside the freshly loaded assembly, so
        // adding the item here touches only this launch.
        dynamic skus = ((dynamic)game.GetType("AndroidInAppPurchaseManager").GetField("Client").GetValue(null)).Inventory.OwnedSkus;
        if (owned) skus.Add(GameBillingManager.SwagflipAdFree);
        // The host is built with null in place of a saved-values path; the finally block removes
        // the item once the constructor returns, so it is owned only while the scene starts.
        try { return (Activator.CreateInstance(context.LoadFromAssemblyName(new AssemblyName("Example")).GetType("Host"), new object[] { null }), game); }
        finally { skus.Remove(GameBillingManager.SwagflipAdFree); }
    }

    private static int Saved(Assembly game, string key)
    {
        // Reads a saved int through the PlayerPrefs type in the fresh game assembly, with 0 as the
        // default.
        return (int)game.GetType("UnityEngine.PlayerPrefs").GetMethod("GetInt").Invoke(null, new object[] { key, 0 });
    }

    private class FreshStart : AssemblyLoadContext
    {
        /// <summary>
        /// Passing true makes the context collectible.
        /// </summary>
        public FreshStart() : base(true) { }

        protected override Assembly Load(AssemblyName name)
        {
            // Only the game and Example assemblies are loaded again from the test's own folder;
            // returning null lets every other assembly resolve from the default context.
            string path = Path.Combine(Path.GetDirectoryName(typeof(Host).Assembly.Location), name.Name + ".dll");
            return name.Name == "Assembly-CSharp" || name.Name == "Example" ? LoadFromAssemblyPath(path) : null;
        }
    }
}
