/*
 * Drives the menu level through Play and checks the mission text and countdown, the load of level
 * 1 after the count reaches 1, that closing the mission screen keeps level 0, and that Escape then
 * quits.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    static void Play()
    {
        Scene.FreshStart();
        Scene.Load("Menu");
        Scene.Frames(2);
        GameObject.Find("MenuUI").SendMessage("PlayPressed");
        Scene.Frames(1);
    }

    [Fact]
    public void PlayShowsTheGoalAndCountsDownThenLoadsTheGame()
    {
        Play();
        Assert.Equal("Reach the 50 m mark", Scene.Text("Mission"));
        Assert.Equal("5", Scene.Text("Countdown"));
        // From the press, 100 frames show 3 and 245 show 1 with level 0 still loaded, and 10 more
        // frames bring level 1.
        Scene.Frames(100);
        Assert.Equal("3", Scene.Text("Countdown"));
        Scene.Frames(145);
        Assert.Equal("1", Scene.Text("Countdown"));
        Assert.Equal(0, Application.loadedLevel);
        Scene.Frames(10);
        Assert.Equal(1, Application.loadedLevel);
        Assert.NotNull(GameObject.Find("GameLogicFly"));
    }

    [Fact]
    public void ClosingTheMissionScreenCancelsTheLoadAndEscapeQuits()
    {
        Play();
        Assert.True(Scene.Find("MissionScreen").activeSelf);
        Scene.Frames(100);
        GameObject.Find("MenuUI").SendMessage("CloseMissionScreen");
        // 100 plus 300 frames is well past the 255 after which the first test finds level 1.
        Scene.Frames(300);
        Assert.False(Scene.Find("MissionScreen").activeSelf);
        Assert.Equal(0, Application.loadedLevel);
        Assert.False(Engine.quit);
        Scene.Tap("Escape");
        Assert.True(Engine.quit);
    }
}
