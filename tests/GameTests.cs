// Runs the scripts in src/ through the scenes that example/ builds and the stand-in's frames.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in keeps static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// xUnit makes a new instance per test, so every test redirects output, rebuilds from scene 0
    /// and waits 6 s, past the logo's 5 s, and starts in the loaded game scene.
    /// </summary>
    public GameTests()
    {
        Console.SetOut(output);
        Host.Begin();
        Host.Do("wait 6");
    }

    static AddMoney Game => UnityEngine.Object.FindAnyObjectByType<AddMoney>();

    static Worker[] Workers => Engine.Behaviours.OfType<Worker>().ToArray();

    /// <summary>
    /// Clearing first makes the result hold only what these lines printed.
    /// </summary>
    string Do(params string[] lines)
    {
        output.GetStringBuilder().Clear();
        foreach (var line in lines)
        {
            Host.Do(line);
        }
        return output.ToString();
    }

    /// <summary>
    /// Gives exactly 100000 per worker, the price HiringShowsTheWorkerAlive shows (100000 left as 0
    /// after one hire).
    /// </summary>
    void Hire(int workers)
    {
        Game.Money = workers * 100000;
        Do(Enumerable.Repeat("AddRab", workers).ToArray());
    }

    /// <summary>
    /// 3.4 s rounds to 109 frames (3.406 s) and 0.2 s to 6 more (3.594 s), so quitting must fall
    /// between these two times.
    /// </summary>
    void AssertQuitsAfter3_5s()
    {
        Assert.DoesNotContain("Quit", Do("wait 3.4"));
        Assert.Contains("Quit", Do("wait 0.2"));
    }

    [Fact]
    public void LogoLoadsScene1After5Seconds()
    {
        // Begin again restarts the clock at 0 and reloads scene 0, undoing the constructor's wait.
        // 4.9 s is 157 frames (4.906 s); the next 0.2 s adds 6 (5.094 s).
        Host.Begin();
        Assert.DoesNotContain("scene 1 loaded", Do("wait 4.9"));
        Assert.Contains("scene 1 loaded", Do("wait 0.2"));
    }

    [Fact]
    public void SelectTapStartsTheGameOrShowsEnding1()
    {
        bool started = false, ended = false;
        // The outcome is random, so the test retries up to 100 times until both branches have been
        // seen; the final assert fails if either never came up.
        for (int i = 0; i < 100 && !(started && ended); i++)
        {
            Host.Begin();
            Do("wait 6");
            var shown = Do("SelectTap");
            Assert.Contains("StartScreen hidden", shown);
            if (shown.Contains("Canvas shown"))
            {
                started = true;
                Assert.DoesNotContain("Quit", Do("wait 4"));
            }
            else
            {
                ended = true;
                Assert.Contains("End End = 1", shown);
                AssertQuitsAfter3_5s();
            }
        }
        Assert.True(started && ended);
    }

    [Fact]
    public void ShowEndingShowsEnding2AndQuits()
    {
        var shown = Do("ShowEnding");
        Assert.Contains("StartScreen hidden", shown);
        Assert.Contains("End shown", shown);
        Assert.Contains("End End = 2", shown);
        AssertQuitsAfter3_5s();
    }

    [Fact]
    public void TapTradesALifeForMoney()
    {
        var shown = Do("OnClick");
        Assert.Equal((105, 7999, 1), (Game.Money, Game.Humans, Game.Kills));
        Assert.Contains("Money text = $105", shown);
        Assert.Contains("Lives text = 7999", shown);
        Assert.Contains("Kills text = 1", shown);
        Assert.Contains("Figure trigger tap", shown);
    }

    [Fact]
    public void TapAtOneLifeLeftShowsEnding3AndQuits()
    {
        // With one life left the tap is refused: lives stay at 1 and no kill is counted.
        Game.Humans = 1;
        var shown = Do("OnClick");
        Assert.Equal((1, 0), (Game.Humans, Game.Kills));
        Assert.Contains("End End = 3", shown);
        AssertQuitsAfter3_5s();
    }

    [Fact]
    public void LivesFallingToWorkersPlusOneFireTheLastWorker()
    {
        // Two hires, then 4 lives; one tap brings lives to 3, two workers plus one, and the last
        // hired worker (Worker1) is let go while Worker0 stays.
        Hire(2);
        Game.Humans = 4;
        var shown = Do("OnClick");
        Assert.Equal(1, Game.RabsCount);
        Assert.Contains("Worker1 hidden", shown);
        Assert.Contains("WorkerCount text = Worker 1/38", shown);
        Assert.True(Workers[0].IsAlive);
        Assert.False(Workers[1].IsAlive);
    }

    [Fact]
    public void DearerLifeCosts10000()
    {
        Game.Money = 10005;
        Assert.Contains("LifeCost text = cost of life $150", Do("Plus_LifeCost"));
        Assert.Equal((150, 5), (Game.LifeCost, Game.Money));
    }

    [Fact]
    public void HiringShowsTheWorkerAlive()
    {
        Game.Money = 100000;
        var shown = Do("AddRab");
        Assert.Equal((0, 1), (Game.Money, Game.RabsCount));
        Assert.Contains("Worker0 shown", shown);
        Assert.Contains("WorkerCount text = Worker 1/38", shown);
        Assert.True(Workers[0].IsAlive);
    }

    /// <summary>
    /// Each row leaves one need of its button just unmet; an empty output means nothing was shown,
    /// and the assert checks that money, workers, life cost and the first worker's 30 s speed are
    /// unchanged.
    /// </summary>
    [Theory]
    [InlineData("Plus_LifeCost", 0, 9999, 8000)]
    [InlineData("AddRab", 0, 99999, 8000)]
    [InlineData("AddRab", 1, 100000, 3)]
    [InlineData("AddSpeedOfWork", 37, 10000, 8000)]
    public void ButtonsChangeNothingBelowTheirNeeds(string button, int workers, int money, int lives)
    {
        Hire(workers);
        Game.Money = money;
        Game.Humans = lives;
        Assert.Equal("", Do(button));
        Assert.Equal((money, workers, 100, 30f), (Game.Money, Game.RabsCount, Game.LifeCost, Workers[0].TappingSpeed));
    }

    [Fact]
    public void FasterWorkersTapEvery2SecondsAtMost()
    {
        // With 38 workers the first speed-up takes 30 to 28 s. The next 13 reach 2 s (28 − 2 ×
        // 13), and the 14th changes nothing. 14 paid calls take 150000 down to 10000, 10000 each.
        Hire(38);
        Game.Money = 150000;
        Assert.Contains("WorkerSpeed text = Workers speed ~28sec", Do("AddSpeedOfWork"));
        Assert.All(Workers, w => Assert.Equal(28f, w.TappingSpeed));
        Do(Enumerable.Repeat("AddSpeedOfWork", 14).ToArray());
        Assert.All(Workers, w => Assert.Equal(2f, w.TappingSpeed));
        Assert.Equal(10000, Game.Money);
    }

    [Fact]
    public void HiredWorkerTapsAfter30Seconds()
    {
        Hire(1);
        // 29.9 s is 957 frames (29.906 s), just short of the first tap at 30 s; 0.2 s more adds 6
        // frames.
        Assert.DoesNotContain("Worker0 trigger Tap", Do("wait 29.9"));
        Assert.Contains("Worker0 trigger Tap", Do("wait 0.2"));
        Assert.Equal(1, Game.Kills);
    }

    [Fact]
    public void NextPageShowsOnePageAtATime()
    {
        // With two pages, NextPage shows Page1 and hides Page0; a second call wraps back to page
        // 0.
        var shown = Do("NextPage");
        Assert.Contains("PageLabel text = Page 1", shown);
        Assert.Contains("Page0 hidden", shown);
        Assert.Contains("Page1 shown", shown);
        Assert.Contains("PageLabel text = Page 0", Do("NextPage"));
    }
}
