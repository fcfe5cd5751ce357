using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Achievements;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class FlyTests
{
    /// <summary>
    /// These fields are set anew by each Run, and a test that skips Run assigns fly itself.
    /// </summary>
    static GameLogicFly fly;
    static JetPack jetpack;

    /// <summary>
    /// Passing false skips Scene.FreshStart, which is needed after Scene.NextStart so that the
    /// progress it loaded is kept.
    /// </summary>
    static void Run(bool fresh = true)
    {
        if (fresh)
        {
            Scene.FreshStart();
        }
        Scene.Load("GameScene");
        Scene.Frames(2);
        GameObject.Find("MainCamera").SendMessage("AnimationComplete");
        fly = The.gameLogicFly;
        jetpack = Scene.Get<JetPack>("JetPack");
    }

    /// <summary>A copy of the prefab at the hero's place and that offset; a claw hangs 1 below its machine.</summary>
    static GameObject Put(GameObject prefab, float dx, float dy)
    {
        Vector3 at = fly.currentHero.transform.position + new Vector3(dx, dy, 0);
        return (GameObject)Object.Instantiate(prefab, at, Quaternion.identity);
    }

    /// <summary>
    /// Index 0 is the rock and index 1 the claw machine, as the Rock(Clone) and ClawMachine(Clone)
    /// counts in the tests below show.
    /// </summary>
    static GameObject Rock { get { return fly.jetpackObstaclePrefabs[0]; } }
    static GameObject ClawMachine { get { return fly.jetpackObstaclePrefabs[1]; } }

    [Fact]
    public void HighScoreShowsBeforeTheRunAndStartButtonOrIntroStartsIt()
    {
        PlayerPrefs.SetInt("HighScore", 42);
        Scene.Load("GameScene");
        Scene.Frames(2);
        Assert.Equal("High Score: 42", Scene.Text("Score"));
        Assert.Equal(GameState.Loaded, The.gameLogicFly.state);
        GameObject.Find("StartButton").SendMessage("OnClick");
        Scene.Frames(1);
        Assert.Equal(GameState.Started, The.gameLogicFly.state);
        Assert.Equal(0, Scene.Count("StartButton") + Scene.Count("Logo"));
        Run();
        Assert.Equal(GameState.Started, fly.state);
    }

    [Fact]
    public void DistanceFollowsSpeedTilesMoveAheadAndObjectsBehindGo()
    {
        Run();
        jetpack.Immortal = true;
        jetpack.Speed = 5;
        GameObject rock = Put(Rock, 2, 6);
        // At speed 5, 10 m in 100 frames is 0.1 m a frame.
        Scene.Frames(100);
        Assert.Equal(10, fly.distance, 0.2);
        Assert.Equal("Score: " + (int)fly.distance, Scene.Text("Score"));
        // The rock 2 ahead and 6 up is still there after 100 frames and is gone 250 frames later.
        Assert.True(rock != null);
        Scene.Frames(250);
        Assert.True(rock == null);
        float[] xs = fly.Tiles.Select(t => t.transform.position.x).OrderBy(x => x).ToArray();
        // After 350 frames the three tiles lie 10 apart, at 20, 30 and 40.
        Assert.Equal(new float[] { 20, 30, 40 }, xs);
    }

    [Fact]
    public void ObstaclesCoinPacksAndBoostersSpawnAsDistanceGrows()
    {
        Random.seed = 2;
        Run();
        // A goal of coins, so that no goal ends the run at 50 m.
        Statistics.currentGoal = 1;
        AchievementSystem.FindCurrentGoal();
        jetpack.Immortal = true;
        jetpack.Speed = 10;
        // At speed 10 the distance grows 0.2 m a frame, as the goal test below shows (20 m in 100
        // frames). So 95 frames reach 19 m with nothing spawned, and 101 frames pass 20 m with one
        // obstacle and one coin pack.
        Scene.Frames(95);
        Assert.Empty(Object.FindObjectsOfType<DynamicObject>());
        Scene.Frames(6);
        Assert.Equal(1, Scene.Count("Rock(Clone)") + Scene.Count("ClawMachine(Clone)"));
        Assert.Equal(1, Scene.Count("CoinLine(Clone)") + Scene.Count("CoinArc(Clone)"));
        Scene.Frames(150);
        // 150 frames later, exactly one booster of either kind exists.
        Assert.Equal(1, Object.FindObjectsOfType<GiveAmmo>().Length + Object.FindObjectsOfType<GiveTransform>().Length);
    }

    [Theory]
    [InlineData("Alpha1", 1000, "Rock(Clone)")]
    [InlineData("Alpha1", 10, "ClawMachine(Clone) Rock(Clone)")]
    [InlineData("Alpha2", 1000, "Mine(Clone)")]
    [InlineData("Alpha3", 1000, "Balloon(Clone)")]
    public void ObstaclesComeFromTheHerosListUnlockedByDistance(string key, int iteration, string expected)
    {
        Random.seed = 2;
        Run();
        // The key picks the hero whose obstacle list is used: Alpha1 the jetpack, Alpha2 the
        // copter and Alpha3 the zeppelin, as KeysSwitchHeroAddAmmoAndGiveImmunity shows.
        Scene.Tap(key);
        // With an iteration of 1000, only the rock comes from the jetpack's list; with 10, the
        // claw machine joins it.
        fly.obstacleIteration = iteration;
        // Obstacles above the hero's way, so that none is hit.
        fly.stalaktiteSpawn.transform.position = new Vector3(0, 12, 0);
        fly.currentHero.Speed = 10;
        // The SortedSet keeps each name once and in order, so the joined string does not depend on
        // spawn order.
        var seen = new SortedSet<string>();
        for (int i = 0; i < 240; i++)
        {
            Scene.Frames(1);
            // Names are gathered every frame, since an obstacle may be gone before the loop ends.
            seen.UnionWith(Object.FindObjectsOfType<Obstacle>().Select(o => o.name));
        }
        Assert.Equal(expected, string.Join(" ", seen));
    }

    [Fact]
    public void ACoinAddsOnePlaysTheNextSoundAndEveryHundredGiveALife()
    {
        Run();
        // The first coin pack, placed 1 ahead, gives 5 coins within 150 frames. The last coin
        // sound played is coin2.
        Put(fly.coinPackPrefabs[0], 1, 0);
        Scene.Frames(150);
        Assert.Equal("Coins: 5", Scene.Text("Coins"));
        AudioSource coinSource = Scene.Find("AudioSources").GetComponentsInChildren<AudioSource>()[0];
        Assert.Equal("coin2", coinSource.played.name);
        // 94 more coins make 99 with the lives still at 3. The 100th coin raises the lives to 4.
        for (int i = 0; i < 94; i++)
        {
            fly.CoinCollected();
        }
        Assert.Equal("Lifes: 3", Scene.Text("Lifes"));
        fly.CoinCollected();
        Assert.Equal("Coins: 100", Scene.Text("Coins"));
        Assert.Equal("Lifes: 4", Scene.Text("Lifes"));
    }

    [Fact]
    public void JetPackThrustsWithFlameAndTellsWalkingFromFlying()
    {
        Run();
        Scene.Frames(5);
        float y = jetpack.transform.position.y;
        Assert.False(Statistics.inJump);
        Assert.False(Scene.Find("Flame").activeSelf);
        // Holding Fire1 for 60 frames lights the flame and smoke and lifts the jetpack by more
        // than 2. After release the flame goes out within one frame. The smoke and the jump flag
        // clear within 100 frames.
        Input.Hold("Fire1", true);
        Scene.Frames(60);
        Assert.True(Scene.Find("Flame").activeSelf);
        Assert.True(Scene.Find("Smoke").activeSelf);
        Assert.True(jetpack.transform.position.y > y + 2);
        Assert.True(Statistics.inJump);
        Input.Hold("Fire1", false);
        Scene.Frames(1);
        Assert.False(Scene.Find("Flame").activeSelf);
        Scene.Frames(100);
        Assert.False(Statistics.inJump);
        Assert.False(Scene.Find("Smoke").activeSelf);
    }

    [Fact]
    public void JetPackWithShellsFiresAtADestroyableInRange()
    {
        Run();
        jetpack.Immortal = true;
        // The claw machine starts 12 ahead with 10 shells given. No shot is fired in the first 10
        // frames, and one is fired within the next 60, leaving 9.
        Put(ClawMachine, 12, 1);
        The.heroChanger.AddAmmo(10);
        Scene.Frames(10);
        Assert.Equal("Shells: 10", Scene.Text("Shells"));
        Assert.Equal(0, Scene.Count("Projectile(Clone)"));
        Scene.Frames(60);
        Assert.Equal("Shells: 9", Scene.Text("Shells"));
        Assert.Equal(1, Scene.Count("Projectile(Clone)"));
    }

    [Fact]
    public void AmmoBoosterAddsShellsWithAFlashOnTheCamera()
    {
        Run();
        // Booster 0 is taken within 20 frames. It gives 10 shells and leaves a Flash under the
        // main camera at local (0, 0, 0.5), which is gone 50 frames later.
        Put(fly.boostersPrefabs[0], 1.5f, 0);
        Scene.Frames(20);
        Assert.Equal("Shells: 10", Scene.Text("Shells"));
        Assert.Equal(0, Scene.Count("AmmoBooster(Clone)"));
        Transform flash = Scene.Find("Flash(Clone)").transform;
        Assert.Same(Camera.main.transform, flash.parent);
        Scene.Near(new Vector3(0, 0, 0.5f), flash.localPosition);
        Scene.Frames(50);
        Assert.Equal(0, Scene.Count("Flash(Clone)"));
    }

    [Fact]
    public void TransformBoosterMakesTheCopterCountsItAndClearsMarkedObjects()
    {
        Run();
        // Lifetime totals carry over between tests, so they are read first and compared as deltas.
        long total = Statistics.TotalTransformsCollected;
        // The first copter obstacle and a rock sit 15 ahead and 6 up. Once booster 1 makes the
        // hero the copter, no Mine clone remains but the rock does.
        Put(fly.copterObstaclePrefabs[0], 15, 6);
        Put(Rock, 15, 6);
        Put(fly.boostersPrefabs[1], 1.5f, 0);
        Scene.Frames(20);
        Assert.Equal(HeroType.Copter, The.heroChanger.heroType);
        Assert.True(Scene.Find("Copter").activeSelf);
        Assert.False(Scene.Find("JetPack").activeSelf);
        Assert.Equal(1, Statistics.sessionStats.transformsCollected);
        Assert.Equal(total + 1, Statistics.TotalTransformsCollected);
        Assert.Equal(0, Scene.Count("Mine(Clone)"));
        Assert.Equal(1, Scene.Count("Rock(Clone)"));
    }

    [Fact]
    public void CopterFollowsTheMouseAndTilts()
    {
        Run();
        Scene.Tap("Alpha2");
        Copter copter = Scene.Get<Copter>("Copter");
        float y = copter.transform.position.y;
        // With the mouse at (700, 400) and Fire1 held, the copter climbs more than 1.5 and tilts 5
        // to 15 degrees. With the mouse at (400, 0) it drops back and tilts the other way, 345 to
        // 355 being -15 to -5.
        Input.mousePosition = new Vector3(700, 400, 0);
        Input.Hold("Fire1", true);
        Scene.Frames(50);
        Assert.True(copter.transform.position.y > y + 1.5f);
        Assert.InRange(copter.transform.eulerAngles.z, 5, 15);
        Assert.True(copter.target.localPosition.x > 0.1f);
        Input.mousePosition = new Vector3(400, 0, 0);
        Scene.Frames(50);
        Input.Hold("Fire1", false);
        Assert.True(copter.transform.position.y < y + 0.5f);
        Assert.InRange(copter.transform.eulerAngles.z, 345, 355);
    }

    [Fact]
    public void ZeppelinSinksOnFire1AndFiresEveryTwoSecondsIntoAClaw()
    {
        Run();
        Scene.Tap("Alpha3");
        Transform zeppelin = Scene.Find("Zeppelin").transform;
        long destroyed = Statistics.TotalObjectsDestroyed;
        Input.Hold("Fire1", true);
        // The claw hangs from a machine 12 ahead. After 75 frames the zeppelin has sunk, the
        // claw's first two damage objects show, and there is no explosion yet. By 140 frames the
        // claw is destroyed, with one explosion and one more destroyed object in the lifetime
        // total.
        Claw claw = Put(ClawMachine, 12, 1).GetComponentsInChildren<Claw>()[0];
        Scene.Frames(75);
        Assert.True(zeppelin.position.y < -0.9f);
        Assert.Equal(new[] { true, true, false, false }, claw.damageObjects.Select(d => d.activeSelf));
        Assert.Equal(0, Scene.Count("Explosion(Clone)"));
        Scene.Frames(65);
        Input.Hold("Fire1", false);
        Assert.True(claw == null);
        Assert.Equal(0, Scene.Count("ClawMachine(Clone)"));
        Assert.Equal(1, Scene.Count("Explosion(Clone)"));
        Assert.Equal(destroyed + 1, Statistics.TotalObjectsDestroyed);
        // Once Fire1 is released, the zeppelin climbs back above -0.5 within 25 frames.
        Scene.Frames(25);
        Assert.True(zeppelin.position.y > -0.5f);
    }

    [Fact]
    public void CrashTurnsAFlyerBackToAnImmuneJetPackAndTheJetPackRevivesWithALife()
    {
        Run();
        Scene.Tap("Alpha2");
        // A rock turns the crashing copter back into an immortal jetpack. The immunity ends within
        // 130 frames, so the next rock kills the jetpack and the run enters Crashing.
        Put(Rock, 1.5f, 1);
        Scene.Frames(20);
        Assert.Equal(HeroType.JetPack, The.heroChanger.heroType);
        Assert.True(jetpack.gameObject.activeSelf && jetpack.Immortal);
        Scene.Frames(110);
        Assert.False(jetpack.Immortal);
        Put(Rock, 1.5f, 1);
        Scene.Frames(20);
        Assert.True(jetpack.dead);
        Assert.Equal(GameState.Crashing, fly.state);
        // While the jetpack is dead, a coin pack placed on it gives no coin. 200 frames after the
        // second rock it revives, immortal again, with lives down from 3 to 2.
        Put(fly.coinPackPrefabs[0], 0, 0);
        Scene.Frames(5);
        Assert.Equal("Coins: 0", Scene.Text("Coins"));
        Scene.Frames(175);
        Assert.False(jetpack.dead);
        Assert.Equal(GameState.Started, fly.state);
        Assert.Equal("Lifes: 2", Scene.Text("Lifes"));
        Assert.True(jetpack.Immortal);
    }

    [Fact]
    public void ADeadJetPackSlidesThroughATransformBoosterAndStillRevives()
    {
        Run();
        Put(Rock, 1.5f, 1);
        Scene.Frames(20);
        Assert.True(jetpack.dead);
        // The dead jetpack passes the transform booster without changing hero, and the revive
        // still costs one life.
        Put(fly.boostersPrefabs[1], 1, 0);
        Scene.Frames(180);
        Assert.Equal(HeroType.JetPack, The.heroChanger.heroType);
        Assert.Equal(GameState.Started, fly.state);
        Assert.Equal("Lifes: 2", Scene.Text("Lifes"));
    }

    [Fact]
    public void CrashIsIgnoredBeforeTheRunAndWithNoLifeLeftReloads()
    {
        Scene.Load("GameScene");
        Scene.Frames(2);
        fly = The.gameLogicFly;
        // Before AnimationComplete the state is Loaded, and Crash changes neither the state nor
        // the lives.
        fly.Crash();
        Assert.Equal(GameState.Loaded, fly.state);
        Assert.Equal("Lifes: 3", Scene.Text("Lifes"));
        GameObject.Find("MainCamera").SendMessage("AnimationComplete");
        long died = Statistics.TotalTimesDied;
        // Three crashes use up three lives while the run goes on. The fourth ends it, and all four
        // count in TotalTimesDied.
        for (int i = 0; i < 3; i++)
        {
            fly.Crash();
        }
        Assert.Equal("Lifes: 0", Scene.Text("Lifes"));
        Assert.Equal(GameState.Started, fly.state);
        fly.Crash();
        Assert.Equal(GameState.Ended, fly.state);
        Assert.Equal(died + 4, Statistics.TotalTimesDied);
        // Two frames later, level 1 has been reloaded with a new GameLogicFly in Loaded.
        Scene.Frames(2);
        Assert.NotSame(fly, The.gameLogicFly);
        Assert.Equal(GameState.Loaded, The.gameLogicFly.state);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void KeysSwitchHeroAddAmmoAndGiveImmunity()
    {
        Run();
        Scene.Tap("Alpha2");
        Assert.Equal(HeroType.Copter, The.heroChanger.heroType);
        Assert.True(Scene.Find("Copter").activeSelf);
        Scene.Tap("Alpha3");
        Assert.True(Scene.Find("Zeppelin").activeSelf);
        Assert.False(Scene.Find("Copter").activeSelf);
        Scene.Tap("Alpha1");
        Assert.Same(jetpack, fly.currentHero);
        // Alpha4 adds 10 shells, and Alpha5 shows a shield that is off again within 100 frames.
        Scene.Tap("Alpha4");
        Assert.Equal("Shells: 10", Scene.Text("Shells"));
        Scene.Tap("Alpha5");
        Assert.True(Scene.Find("JetPackShield").activeSelf);
        Scene.Frames(100);
        Assert.False(Scene.Find("JetPackShield").activeSelf);
    }

    [Fact]
    public void HeroChangerSwitchesInPlaceAndIgnoresTheSameHero()
    {
        Run();
        Scene.Frames(50);
        HeroChanger changer = The.heroChanger;
        Copter copter = Scene.Get<Copter>("Copter");
        // The copter takes the jetpack's place. Asking for the copter again leaves its target at x
        // 2, so a request for the current hero changes nothing. A real switch back moves the
        // jetpack to the copter, points the camera at it, and a later switch resets the copter
        // target to 0.
        changer.SetCurrentHero(HeroType.Copter);
        Scene.Near(jetpack.transform.position, copter.transform.position);
        copter.target.localPosition = new Vector3(2, 0, 0);
        changer.SetCurrentHero(HeroType.Copter);
        Assert.Equal(2, copter.target.localPosition.x);
        Scene.Frames(10);
        changer.SetCurrentHero(HeroType.JetPack);
        Scene.Near(copter.transform.position, jetpack.transform.position);
        Assert.Same(jetpack.transform, changer.heroCamera.target);
        Assert.Same(jetpack, fly.currentHero);
        changer.SetCurrentHero(HeroType.Copter);
        Assert.Equal(0, copter.target.localPosition.x);
    }

    [Fact]
    public void ReachingTheGoalEndsTheRunAndShowsMissionCompleteWithTheRunsAchievements()
    {
        Run();
        // The first goal is 50 m. At speed 10, 100 frames cover 20 m, leaving 30 m to go.
        Assert.Equal("Reach the 50 m mark in one run", Scene.Text("GoalText"));
        Assert.Equal("50m to go", Scene.Text("GoalRemaining"));
        jetpack.Immortal = true;
        jetpack.Speed = 10;
        GameObject rock = Put(Rock, 60, 6);
        // Fifty coins unlock Gather 50 coins in this run, and the Mission Complete panel lists it
        // later as the run's one badge.
        for (int i = 0; i < 50; i++)
        {
            fly.CoinCollected();
        }
        Scene.Frames(100);
        Assert.Equal("30m to go", Scene.Text("GoalRemaining"));
        Assert.False(Scene.Find("MissionComplete").activeSelf);
        // 155 more frames pass 50 m. The run ends, the rock placed at 60 is gone, and the goal
        // index moves to 1 both in Statistics and in the saved progress.
        Scene.Frames(155);
        Assert.Equal(GameState.Ended, fly.state);
        Assert.True(rock == null);
        Assert.True(Scene.Find("MissionComplete").activeSelf);
        Assert.Equal("Reach the 50 m mark in one run", Scene.Text("MissionText"));
        Assert.False(Scene.Find("NoNewAchievements").activeSelf);
        Transform badge = Scene.Find("Line1").transform.Cast<Transform>().Single();
        Assert.Equal("Gather 50 coins", badge.GetComponent<UILabel>().text);
        Assert.Equal(1, Statistics.currentGoal);
        Assert.Equal("Collect_50_coins", AchievementSystem.currentGoal.id);
        Assert.Equal(1, Progress.Deserialize(PlayerPrefs.GetString("progress")).currentGoal);
        GameObject.Find("MissionComplete").SendMessage("Hide");
        Assert.False(Scene.Find("MissionComplete").activeSelf);
    }

    [Fact]
    public void ALifetimeAchievementIsShownSentToGooglePlayAndSaved()
    {
        Run();
        // The Google Play unlock is checked through the console text. The finally block puts the
        // console back even if a collection throws.
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            for (int i = 0; i < 50; i++)
            {
                fly.CoinCollected();
            }
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.True(Scene.Find("AchievementPopup").activeSelf);
        Assert.Equal("Gather 50 coins", Scene.Text("AchievementName"));
        Assert.Contains("UnlockAchievement(50coins)", log.ToString());
        Assert.Equal("Gather_50_coins", fly.sessionAchievements.Single().id);
        Assert.Contains("Gather_50_coins", Progress.Deserialize(PlayerPrefs.GetString("progress")).completeAchievements);
    }

    [Fact]
    public void ProgressIsSavedAsJsonLoadedAtTheNextStartAndClearedOnRequest()
    {
        Run();
        // The saved JSON holds 50 coins while the live count is 53. Scene.NextStart loads the 50
        // back.
        for (int i = 0; i < 53; i++)
        {
            fly.CoinCollected();
        }
        Progress saved = Progress.Deserialize(PlayerPrefs.GetString("progress"));
        Assert.Equal(50, saved.totalCoinsCollected);
        Assert.Equal(53, Statistics.TotalCoinsCollected);
        Scene.NextStart();
        Assert.Equal(50, Statistics.TotalCoinsCollected);
        Assert.Contains("Gather_50_coins", Statistics.completeIds);
        Run(false);
        // Gather_50_coins is already complete from the save, so one more coin gives no session
        // achievement.
        fly.CoinCollected();
        Assert.Empty(fly.sessionAchievements);
        // The clear request takes effect on the next frame. It zeroes the totals and saves an
        // empty achievement list.
        fly.clearStatistics = true;
        Scene.Frames(1);
        Assert.Equal(0, Statistics.TotalCoinsCollected);
        saved = Progress.Deserialize(PlayerPrefs.GetString("progress"));
        Assert.Equal(0, saved.totalCoinsCollected);
        Assert.Equal("", saved.completeAchievements);
    }

    [Fact]
    public void BackgroundScrollsAtHalfTheCameraSpeed()
    {
        Run();
        Transform background = Scene.Find("Background").transform;
        Scene.Frames(100);
        float camera = Camera.main.transform.position.x;
        Assert.True(camera > 5);
        // The background stays at half the camera's x, within 0.1, and at height 2.
        Assert.Equal(camera * 0.5f, background.position.x, 0.1);
        Assert.Equal(2, background.position.y);
    }

    [Theory]
    [InlineData(100, 50)]
    [InlineData(250, 62.5f)]
    [InlineData(400, 0)]
    public void BackgroundOnALocalCameraFadesItsParallaxWithDistance(float cameraX, float expected)
    {
        Scene.Load("GameScene");
        Scene.Frames(2);
        Scene.Get<Background>("Background").localCamera = true;
        // The camera target is cleared and the camera is placed by hand at the given x for one
        // frame.
        Scene.Get<HeroCamera>("MainCamera").target = null;
        Camera.main.transform.position = new Vector3(cameraX, 1, -10);
        Scene.Frames(1);
        Assert.Equal(expected, Scene.Find("Background").transform.position.x, 0.01);
    }
}
