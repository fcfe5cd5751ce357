using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class CaveTests
{
    /// <summary>
    /// Two frames pass before the start button is clicked, as in the test below. The GameLogic read
    /// from The after the click is returned.
    /// </summary>
    static GameLogic Start()
    {
        Scene.Load("Cave");
        Scene.Frames(2);
        GameObject.Find("StartButton").SendMessage("OnClick");
        return The.gameLogic;
    }

    static void Flap(int times)
    {
        for (int i = 0; i < times; i++)
        {
            Scene.Frames(49);
            Scene.Tap("Fire1");
        }
    }

    [Fact]
    public void StartFlapsScrollsAndWrapsTheTilesAndEscapeQuits()
    {
        PlayerPrefs.SetInt("HighScore", 7);
        Scene.Load("Cave");
        Scene.Frames(2);
        Assert.Equal("High Score: 7", Scene.Text("Score"));
        GameObject.Find("StartButton").SendMessage("OnClick");
        GameLogic logic = The.gameLogic;
        Assert.Equal(GameState.Started, logic.state);
        Assert.Equal("Score: 0", Scene.Text("Score"));
        Rigidbody2D bird = Scene.Get<Rigidbody2D>("Bird");
        Scene.Frames(40);
        Assert.True(bird.velocity.y < 0);
        Scene.Tap("Fire1");
        Assert.True(bird.velocity.y > 4);
        Transform[] tiles = logic.Tiles.ConvertAll(t => t.transform).ToArray();
        float x = tiles[1].position.x;
        Flap(1);
        // One Flap is 49 frames and a tap. The tile is expected 3 × 51 × 0.02 = 3.06 further left
        // than before, within 0.01.
        Assert.Equal(x - 3 * 51 * 0.02f, tiles[1].position.x, 0.01);
        Flap(6);
        // After seven Flaps in all, tile 0 lies 17 past tile 2, and tile 2 lies 17 past tile 1. So
        // along x the tiles run 1, 2, 0, evenly 17 apart.
        Assert.Equal(tiles[2].position.x + 17, tiles[0].position.x, 0.01);
        Assert.Equal(tiles[1].position.x + 17, tiles[2].position.x, 0.01);
        Scene.Tap("Escape");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void StalactitePairsAndCoinLinesSpawnAndAPassedPairScores()
    {
        // A fixed seed makes the random spawn choices repeatable, so the counts below hold.
        Random.seed = 1;
        Start();
        Flap(3);
        Assert.Equal(1, Scene.Count("Stalagmite(Clone)"));
        Assert.Equal(1, Scene.Count("Stalactite(Clone)"));
        Flap(2);
        Assert.NotNull(GameObject.FindGameObjectWithTag("Coin"));
        Flap(3);
        Assert.Equal("Score: 1", Scene.Text("Score"));
    }

    [Fact]
    public void ACoinCountsWithASoundAndThirtyGiveALife()
    {
        GameLogic logic = Start();
        Transform bird = Scene.Find("Bird").transform;
        Object.Instantiate(logic.coinPrefab, bird.position, Quaternion.identity);
        Scene.Frames(2);
        Assert.Equal("realCoins: 1    Lifes: 3", Scene.Text("Coins"));
        Assert.Equal("coin1", Scene.Get<AudioSource>("GameLogic").played.name);
        Assert.Equal(0, Scene.Count("CaveCoin(Clone)"));
        // With 29 coins the next one makes 30. The counter goes back to 0 and the lives go from 3
        // to 4.
        logic.Coins = 29;
        Object.Instantiate(logic.coinPrefab, bird.position, Quaternion.identity);
        Scene.Frames(2);
        Assert.Equal("realCoins: 0    Lifes: 4", Scene.Text("Coins"));
    }

    [Theory]
    [InlineData(5, 7)]
    [InlineData(9, 9)]
    public void ACrashRevivesWithALifeThenEndsTheRunSavingTheHighScoreAndReloads(int high, int expected)
    {
        PlayerPrefs.SetInt("HighScore", high);
        GameLogic logic = Start();
        // After 100 frames without a flap, lives already show 2. The run still goes on with the
        // bird above -1.
        Scene.Frames(100);
        Assert.Equal("realCoins: 0    Lifes: 2", Scene.Text("Coins"));
        Assert.Equal(GameState.Started, logic.state);
        Assert.True(Scene.Find("Bird").transform.position.y > -1);
        logic.Crash();
        logic.Crash();
        Assert.Equal("realCoins: 0    Lifes: 0", Scene.Text("Coins"));
        The.ui.Score = 7;
        logic.Crash();
        Assert.Equal(GameState.Ended, logic.state);
        Assert.Equal(expected, PlayerPrefs.GetInt("HighScore"));
        // The reload takes one frame. After it, a new GameLogic exists and level 2 is loaded.
        Scene.Frames(1);
        Assert.NotSame(logic, The.gameLogic);
        Assert.Equal(2, Application.loadedLevel);
    }
}
