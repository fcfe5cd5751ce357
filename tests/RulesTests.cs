/*
 * Checks the game's rules on its static state: goal and achievement events raised by statistic
 * changes, achievements that wait on others, how distance splits by hero type and jump, saving and
 * loading, timing in a two-frame animation, and a claw's damage. Each event handler a test adds is
 * removed in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Achievements;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class RulesTests
{
    // The menu has no listener of the goal and achievement events.
    static void Fresh()
    {
        // Loads the level first, then zeroes, saves and rereads the statistics and rebuilds the
        // achievement lists.
        Scene.Load("Menu");
        Scene.FreshStart();
    }

    static Progress Saved()
    {
        // Reads the persisted "progress" key, not the statistics in memory.
        return Progress.Deserialize(PlayerPrefs.GetString("progress"));
    }

    [Fact]
    public void TheGoalIsCheckedOnEveryChangeWhileMetAndNoGoalIsLeftPastTheLast()
    {
        Fresh();
        int reached = 0;
        Action<Achievement> count = a => reached++;
        AchievementSystem.onGoalComplete += count;
        try
        {
            // 49 m misses the 50 m goal and 50 m meets it; a later coin fires it again because a
            // met goal is checked on each change.
            Statistics.SetDistance(49);
            Assert.Equal(0, reached);
            Statistics.SetDistance(50);
            Assert.Equal(1, reached);
            Statistics.AddCoin(1);
            Assert.Equal(2, reached);
            // An index equal to the goal count is past the last goal, so no current goal is left
            // and later changes raise nothing.
            Statistics.currentGoal = AchievementSystem.goals.Length;
            AchievementSystem.FindCurrentGoal();
            Assert.Null(AchievementSystem.currentGoal);
            Statistics.AddCoin(1);
            Assert.Equal(2, reached);
        }
        finally
        {
            // The event is static, so a failing assert cannot leave this handler counting in later
            // tests.
            AchievementSystem.onGoalComplete -= count;
        }
    }

    [Fact]
    public void AchievementsMetInOneCheckAllCompleteOnceAndAreSavedTogether()
    {
        Fresh();
        var done = new List<string>();
        Action<Achievement> add = a => done.Add(a.id);
        AchievementSystem.onAchievementComplete += add;
        try
        {
            // 250 coins in one change complete both coin achievements in one check, in list order,
            // and they are saved together with the total.
            Statistics.AddCoin(250);
            Assert.Equal(new[] { "Gather_50_coins", "Gather_250_coins" }, done);
            Assert.Equal(250, Saved().totalCoinsCollected);
            Assert.EndsWith("Gather_50_coins,Gather_250_coins", Saved().completeAchievements);
            // A further coin completes nothing again and is not written out: the saved total stays
            // 250.
            Statistics.AddCoin(1);
            Assert.Equal(2, done.Count);
            Assert.Equal(250, Saved().totalCoinsCollected);
        }
        finally
        {
            AchievementSystem.onAchievementComplete -= add;
        }
    }

    [Fact]
    public void AnAchievementWaitsForAllItRequiresThenCompletesInTheSameCheck()
    {
        Fresh();
        // Registers Dep in the private map from a required id to the achievements waiting on it,
        // under both ids it requires.
        var waiting = Scene.Private<Dictionary<string, List<Achievement>>>(typeof(AchievementSystem), "dependables");
        var dependent = new Achievement("Dep", "Dep", "coin", 0, new Condition[] { new TotalCoinsCollected(1) }, null, new[] { "100m", "Gather_50_coins" });
        waiting["100m"] = new List<Achievement> { dependent };
        waiting["Gather_50_coins"] = new List<Achievement> { dependent };
        // 100m completes; one coin then meets Dep's own condition, yet Dep still waits for
        // Gather_50_coins.
        Statistics.SetDistance(100);
        Assert.Contains("100m", Statistics.completeIds);
        Statistics.AddCoin(1);
        Assert.DoesNotContain("Dep", Statistics.completeIds);
        // 49 more coins make 50, completing Gather_50_coins and Dep in the same check.
        Statistics.AddCoin(49);
        Assert.Contains("Dep", Statistics.completeIds);
        Assert.Contains("Dep", Saved().completeAchievements);
    }

    [Theory]
    [InlineData(HeroType.JetPack, false, 0)]
    [InlineData(HeroType.JetPack, true, 1)]
    [InlineData(HeroType.Copter, true, 2)]
    [InlineData(HeroType.Zeppelin, false, 3)]
    public void DistanceGrowthGoesToOneCategoryHeroTypeBeforeJump(HeroType type, bool jump, int category)
    {
        Fresh();
        // Hero type is checked before the jump flag: a jump moves only JetPack growth from run to
        // jump, and Copter counts as flight even in a jump.
        Statistics.SetHeroType(type);
        Statistics.inJump = jump;
        Statistics.SetDistance(15);
        SessionStats session = Statistics.sessionStats;
        var expected = new long[4];
        expected[category] = 15;
        Assert.Equal(expected, new[] { Statistics.TotalDistanceRunned, Statistics.TotalDistanceJumped, Statistics.TotalDistanceFliedCopter, Statistics.TotalDistanceFliedZeppelin });
        Assert.Equal(expected, new[] { session.distanceRunned, session.distanceJumped, session.distanceFliedCopter, session.distanceFliedZeppelin });
        Assert.Equal(15, Statistics.TotalDistanceMoved);
    }

    [Fact]
    public void TheBestRunIsKeptAndLeavingAFlyerClearsItsSessionFlight()
    {
        Fresh();
        // Copter at 20 m gives 20 m of session flight; choosing Copter again keeps it, and
        // Zeppelin clears it.
        Statistics.SetHeroType(HeroType.Copter);
        Statistics.SetDistance(20);
        Statistics.SetHeroType(HeroType.Copter);
        Assert.Equal(20, Statistics.sessionStats.distanceFliedCopter);
        Statistics.SetHeroType(HeroType.Zeppelin);
        Assert.Equal(0, Statistics.sessionStats.distanceFliedCopter);
        // Zeppelin gains 30 minus 20, so 10; the drop to 25 adds nothing.
        Statistics.SetDistance(30);
        Statistics.SetDistance(25);
        Statistics.SetHeroType(HeroType.JetPack);
        Assert.Equal(0, Statistics.sessionStats.distanceFliedZeppelin);
        Assert.Equal(20, Statistics.TotalDistanceFliedCopter);
        Assert.Equal(10, Statistics.TotalDistanceFliedZeppelin);
        // After the reset, 5 m more make 35 moved, while the best run stays 30.
        Statistics.ResetSession();
        Statistics.SetDistance(5);
        Assert.Equal(35, Statistics.TotalDistanceMoved);
        Assert.Equal(30, Statistics.MaxDistanceMoved);
    }

    [Fact]
    public void StatisticsSurviveSaveAndLoadAndResetClearsTheSavedOnes()
    {
        Fresh();
        // The marks 12, 15, 19 and 24 give 12 m run, 3 jumped, 4 by copter and 5 by zeppelin.
        Statistics.SetHeroType(HeroType.JetPack);
        Statistics.inJump = false;
        Statistics.SetDistance(12);
        Statistics.inJump = true;
        Statistics.SetDistance(15);
        Statistics.SetHeroType(HeroType.Copter);
        Statistics.SetDistance(19);
        Statistics.SetHeroType(HeroType.Zeppelin);
        Statistics.SetDistance(24);
        Statistics.AddCoin(6);
        Statistics.Died();
        Statistics.TransformCollected();
        Statistics.TransformCollected();
        for (int i = 0; i < 3; i++)
        {
            Statistics.ObjectDestroyed();
        }
        Statistics.currentGoal = 4;
        Statistics.completeIds = new[] { "a", "b" };
        Statistics.Save();
        // Changed after the save, these are discarded by Load, which restores 6 coins and goal 4.
        Statistics.AddCoin(5);
        Statistics.currentGoal = 9;
        Statistics.Load();
        Assert.Equal(new long[] { 24, 24, 12, 3, 4, 5, 6, 1, 2, 3 }, new[]
        {
            Statistics.MaxDistanceMoved, Statistics.TotalDistanceMoved, Statistics.TotalDistanceRunned, Statistics.TotalDistanceJumped,
            Statistics.TotalDistanceFliedCopter, Statistics.TotalDistanceFliedZeppelin, Statistics.TotalCoinsCollected,
            Statistics.TotalTimesDied, Statistics.TotalTransformsCollected, Statistics.TotalObjectsDestroyed
        });
        Assert.Equal(4, Statistics.currentGoal);
        Assert.Equal(new[] { "a", "b" }, Statistics.completeIds);
        // Reset clears the session and the saved statistics, so the next Load reads zeros.
        Statistics.Reset();
        Assert.Equal(0, Statistics.sessionStats.coinsCollected);
        Statistics.Load();
        Assert.Equal(0, Statistics.TotalCoinsCollected);
        Assert.Equal(0, Statistics.currentGoal);
        Assert.Empty(Statistics.completeIds);
    }

    [Fact]
    public void ProgressRoundTripsThroughJsonAndTextThatIsNotJsonGivesNull()
    {
        var progress = new Progress();
        FieldInfo[] fields = typeof(Progress).GetFields();
        for (int i = 0; i < fields.Length; i++)
        {
            Type type = fields[i].FieldType;
            // Fields that are neither string nor int get multiples of 3000000000, above the int
            // range, so a long cut to 32 bits would not compare equal.
            fields[i].SetValue(progress, type == typeof(string) ? "a,b" : type == typeof(int) ? (object)(i + 1) : (i + 1) * 3000000000L);
        }
        Progress copy = Progress.Deserialize(progress.Serialize());
        foreach (FieldInfo field in fields)
        {
            Assert.Equal(field.GetValue(progress), field.GetValue(copy));
        }
        // Text that is not JSON gives null, while an empty object gives default fields.
        Assert.Null(Progress.Deserialize("not json"));
        Progress empty = Progress.Deserialize("{}");
        Assert.Equal(0, empty.totalCoinsCollected);
        Assert.Null(empty.completeAchievements);
    }

    static Ferr2D_Animation Animation(Ferr2D_LoopMode loop)
    {
        // Frames of 0.1 s and 0.2 s make a 0.3 s animation.
        var animation = new Ferr2D_Animation("a") { loop = loop };
        animation.frames.Add(new Ferr2D_Frame { index = 10, duration = 0.1f });
        animation.frames.Add(new Ferr2D_Frame { index = 11, duration = 0.2f });
        animation.CalcMax();
        return animation;
    }

    [Theory]
    [InlineData(Ferr2D_LoopMode.Loop, 0.05f, 10)]
    [InlineData(Ferr2D_LoopMode.Loop, 0.1f, 11)]
    [InlineData(Ferr2D_LoopMode.Loop, 0.35f, 10)]
    [InlineData(Ferr2D_LoopMode.Once, 0.35f, 11)]
    public void GetFrameFindsTheFrameAtATimeAndWrapsOnlyALoop(Ferr2D_LoopMode loop, float time, int frame)
    {
        // 0.1 s starts frame 11; 0.35 s wraps a loop to 0.05 s, frame 10, but holds a once
        // animation on 11.
        Assert.Equal(frame, Animation(loop).GetFrame(time));
    }

    [Theory]
    [InlineData(Ferr2D_LoopMode.Loop, 0.2f, false, 0.2f)]
    [InlineData(Ferr2D_LoopMode.Loop, 0.5f, true, 0.2f)]
    [InlineData(Ferr2D_LoopMode.Once, 0.5f, true, 0.3f)]
    public void UpdateTimeWrapsALoopAndHoldsAOnceAtTheEnd(Ferr2D_LoopMode loop, float time, bool ended, float after)
    {
        // Past the 0.3 s length, a loop reports the end and wraps 0.5 to 0.2, while a once
        // animation stops at 0.3.
        Assert.Equal(ended, Animation(loop).UpdateTime(ref time));
        Assert.Equal(after, time, 0.0001);
    }

    [Fact]
    public void AKillingHitShowsAllButTheLastDamageObjectAndKillsOnce()
    {
        Scene.Load("GameScene");
        // Runs one frame with the second jetpack obstacle before hitting its first claw.
        var machine = (GameObject)Object.Instantiate(The.gameLogicFly.jetpackObstaclePrefabs[1], new Vector3(50, 10, 0), Quaternion.identity);
        Claw claw = machine.GetComponentsInChildren<Claw>()[0];
        Scene.Frames(1);
        long destroyed = Statistics.TotalObjectsDestroyed;
        // After hits of 10 and 5, every damage object but the last shows and the destroyed count
        // has grown by one.
        claw.Damage(10);
        claw.Damage(5);
        Assert.Equal(new[] { true, true, true, false }, claw.damageObjects.Select(d => d.activeSelf));
        Assert.Equal(destroyed + 1, Statistics.TotalObjectsDestroyed);
        // A frame later the machine is gone and one explosion exists.
        Scene.Frames(1);
        Assert.True(machine == null);
        Assert.Equal(1, Scene.Count("Explosion(Clone)"));
    }
}
