/*
 * Checks the level panel built from the level table. It covers each level's time, energy and gold,
 * the locks set by stored stars, the refusal messages and paging. It also covers the guide that
 * holds back the first level on a first launch. The comma-separated StarList entries decide which
 * levels count as won.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The level panel read from level.csv, and the first-launch guide.</summary>
public class LevelSelectTests : GameTest
{
    [Fact]
    public void PageOneShowsTheCsvLevelsWithTheirLocks()
    {
        BootSeenToday("click Main/Start");
        // Level i shows 25 + 5i seconds, 5 energy and 30i gold. Level 1 shows 30s and x30; level
        // 10 shows 75s and x300.
        for (int i = 1; i <= 10; i++)
            Assert.Equal(((25 + 5 * i) + "s", "x5", "x" + 30 * i), (Text("Level/list/" + i + "/Time"), Text("Level/list/" + i + "/Power"), Text("Level/list/" + i + "/Gold")));
        Assert.True(!Shown("Level/list/1/lock") && Shown("Level/list/2/lock") && Shown("Level/Page/Page2/lock"));
        Do("click Level/list/2");
        Assert.Equal("需通关前置关卡", Text("Level/Label"));
        Do("click Level/Page/Page2");
        Assert.Equal("需要通关前置关卡", Text("Level/Label"));
    }

    [Fact]
    public void ALevelOnPageTwoTakesEnergyAndStartsThatLevel()
    {
        PlayerPrefs.SetString("StarList", "1,1,1,1,1,1,1,1,1,1");
        BootSeenToday("click Main/Start", "click Level/Page/Page2");
        // Page 2 starts at level 11, which lasts 25 + 55 = 80 seconds. Entering it takes 5 of the
        // 50 energy, leaving 45, and the clock then counts down from 80.
        Assert.Equal(("80s", "sing2"), (Text("Level/list/1/Time"), Sprite("Level/list/1/star1")));
        Do("click Level/list/1", "wait 0.1");
        Assert.Equal((11, 45, "main"), (Data.nowClickLevel, Data.GetEnergy(), Application.loadedLevelName));
        Assert.StartsWith("79\"", Text("Scence/Background/TopRight/Time/Seconds"));
    }

    [Fact]
    public void CoinLevelsReplayedLowEnergyAndPagesBeyondTheDataAreRefused()
    {
        // Thirty "3" entries mark every level as won with three stars. The stored energy of 4 is
        // below a level's cost of 5.
        PlayerPrefs.SetString("StarList", string.Join(",", Enumerable.Repeat("3", 30)));
        PlayerPrefs.SetInt("Energy", 4);
        BootSeenToday("click Main/Start");
        Assert.Equal(("sing", "sing"), (Sprite("Level/list/5/star1"), Sprite("Level/list/5/star3")));
        Do("click Level/list/5");
        // Level 5 is a coin level, so once won it can't be entered again. Level 3 is refused for
        // lack of energy instead.
        Assert.Equal("金币关卡不能重复进入", Text("Level/Label"));
        Do("click Level/list/3");
        Assert.Equal("体力不足", Text("Level/Label"));
        // Paging past the table's data shows page 4 with no entries, and Up brings back page 1.
        Do("click Level/Down", "click Level/Page/Page1");
        Assert.Equal("4", Text("Level/Page/Page1"));
        Assert.False(Shown("Level/list/1"));
        Do("click Level/Up");
        Assert.Equal("1", Text("Level/Page/Page1"));
    }

    [Fact]
    public void TheFirstLevelOfANewInstallWaitsForTheGuide()
    {
        // Storing today's day keeps the daily gift away, while Boot keeps the guide as on a new
        // install.
        PlayerPrefs.SetInt("day", DateTime.Now.Day);
        // A click early in the guide doesn't close it. After its label shows, a click starts the
        // level, and later starts skip the guide.
        Boot("click Main/Start", "click Level/list/1", "wait 2", "click Media", "wait 0.1");
        Assert.True(Shown("Media") && !Shown("Media/Label"));
        Assert.Equal("Start", Application.loadedLevelName);
        Do("wait 3.5");
        Assert.True(Shown("Media/Label"));
        Do("click Media", "wait 0.1");
        Assert.Equal("main", Application.loadedLevelName);

        Do("key Escape", "click Scence/ExitPanel/yes", "wait 0.1", "click Main/Start", "click Level/list/1", "wait 0.1");
        Assert.Equal("main", Application.loadedLevelName);
    }
}
