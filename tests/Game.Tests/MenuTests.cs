/*
 * Clicks through the Start scene's panels as a player would: main menu, shop, daily gift, skills,
 * settings, best score and monthly sign-in. Each payment is answered as cancelled, logging "pay
 * cancel" with the item's code, until a test calls AnswerPaymentsForTest with "success". Coins or
 * energy are granted only then. A Restart followed by a second Boot checks what PlayerPrefs keep
 * across launches.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The Start scene's menus, run as a user clicks them.</summary>
public class MenuTests : GameTest
{
    const string Coins = "Panel/AddMoneyBtn/Label", Energy = "Panel/AddEnergyBtn/Label";

    [Fact]
    public void MainMenuOpensEachPanelAndTheExitPanel()
    {
        BootSeenToday();
        // Each row holds the menu button, the panel it must open and the step that must close that
        // panel again.
        foreach (string[] step in new[] { new[] { "Start", "Level", "key Escape" }, new[] { "Skill", "Skill", "click Skill/TopAnchor/backBtn" },
            new[] { "setting", "Setting", "click Setting/Anchor/parent/back" }, new[] { "Sign", "SignIn", "click SignIn/Sign/Close" } })
        {
            Do("click Main/" + step[0]);
            Assert.True(Shown(step[1]) && !Shown("Main"), step[0]);
            Do(step[2]);
            Assert.True(!Shown(step[1]) && Shown("Main"), step[2]);
        }
        Do("click Main/help");
        Assert.True(Shown("Main/Help"));
        Do("click Main/Help/bg", "click Main/Login");
        Assert.False(Shown("Main/Help"));
        // A login with nobody signed in only writes a log line.
        Assert.Contains("SDK Login: nobody signed in", log);

        Do("key Escape");
        Assert.True(Shown("Main/ExitPanel"));
        Do("click Main/ExitPanel/no");
        Assert.False(Shown("Main/ExitPanel"));
        Do("key Escape", "click Main/ExitPanel/yes");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void ShopPagesPayOnlyWhenThePaymentSucceeds()
    {
        BootSeenToday("click Panel/AddMoneyBtn");
        Assert.True(Shown("Shop/shop1") && !Shown("Shop/shop2"));
        Do("click Shop/Sure", "wait 0.1");
        Assert.Contains("Error: pay cancel: 002", log);
        // Coins start at 0 and stay at 0 when the payment is cancelled.
        Assert.Equal("0", Text(Coins));

        AndroidJavaClass.AnswerPaymentsForTest("success");
        Do("click Shop/Sure", "wait 0.1", "click Panel/AddEnergyBtn");
        Assert.True(Shown("Shop/shop2") && !Shown("Shop/shop1"));
        Do("click Shop/Sure", "wait 0.1");
        // The coin pack gives 10000 coins, and the energy pack adds 30 to the starting 50.
        Assert.Equal(("10000", "80"), (Text(Coins), Text(Energy)));
        Do("click Shop/Close");
        Assert.False(Shown("Shop"));
    }

    [Fact]
    public void DailyGiftShowsOnceADayWithTimePaused()
    {
        PlayerPrefs.SetFloat("Music", 0);
        PlayerPrefs.SetFloat("Sound", 0);
        Boot();
        // A launch on a new day shows the gift and pauses game time until the gift is answered.
        Assert.True(Shown("Gift"));
        Assert.Equal((0f, 1f, 1f), (Time.timeScale, Data.m_Music, Data.m_Sound));
        Do("click Gift/OK", "wait 0.1");
        Assert.Contains("Error: pay cancel: 001", log);

        AndroidJavaClass.AnswerPaymentsForTest("success");
        Do("click Gift/OK", "wait 0.1");
        Assert.False(Shown("Gift"));
        // The gift grants 1000 coins and 10 energy, and time runs again.
        Assert.Equal(("1000", "60", 1f), (Text(Coins), Text(Energy), Time.timeScale));

        Restart();
        Boot();
        Assert.False(Shown("Gift"));

        // The stored day decides whether the gift shows. A day of 0 never matches today, so the
        // gift shows again, and closing it destroys the panel.
        PlayerPrefs.SetInt("day", 0);
        Restart();
        Boot("click Gift/close", "wait 0.1");
        Assert.Null(Host.Find("Gift"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void SkillUpgradeTakesItsCostOrOpensTheShop()
    {
        const string item = "Skill/TopAnchor/skillList/grid/skillItem";
        // A stored level of 10 hides the second skill's upgrade button. The 1500 coins cover the
        // first skill's cost of 1200.
        PlayerPrefs.SetInt("Skill2", 10);
        PlayerPrefs.SetInt("playermoney", 1500);
        BootSeenToday("click Main/Skill");
        Assert.Equal(("lv1", "X:0", "1200", "3秒-->4秒"), (Text(item + "1/lv"), Text(item + "1/Num"), Text(item + "1/Cost"), Text(item + "1/nextlv")));
        Assert.Equal(Data.descriptions[4] + "1个", Text(item + "5/Des"));
        Assert.False(Shown(item + "2/Button"));

        Do("click " + item + "1/Button");
        // 1500 - 1200 leaves 300 coins, and the next level costs twice as much, 2400.
        Assert.Equal(("lv2", "2400", "300", 300), (Text(item + "1/lv"), Text(item + "1/Cost"), Text(Coins), Data.Allmoney));
        // The third skill costs more than 300, so the shop opens and the skill stays at level 1.
        Do("click " + item + "3/Button");
        Assert.True(Shown("Shop/shop1"));
        Assert.Equal(1, PlayerPrefs.GetInt("Skill3"));
        Do("key Escape");
        Assert.True(Shown("Main"));
    }

    [Fact]
    public void SettingsShowStoredValuesAndBackStoresThem()
    {
        const string sliders = "Setting/Anchor/parent/Slider";
        BootSeenToday("click Main/setting");
        Assert.Equal(0.5f, Get<UISlider>(sliders + "3").value, 3);
        Do("slide " + sliders + "1 0.25", "slide " + sliders + "3 1", "click Setting/Anchor/parent/back");
        // Back stores the sliders: music becomes 0.25, and slider 3 at its top gives a gravity of
        // 0.008.
        Assert.Equal((0.25f, 0.008f), (Data.m_Music, Data.m_Gravity));
        Assert.True(Shown("Main"));

        // Escape leaves settings without storing, so moving the sound slider to 0 leaves m_Sound
        // at 1.
        Do("click Main/setting", "slide " + sliders + "2 0", "key Escape");
        Assert.Equal(1f, Data.m_Sound);
        Assert.True(Shown("Main") && !Shown("Setting"));
    }

    [Fact]
    public void BestScoreShowsAfterARestart()
    {
        BootSeenToday();
        // TopScores is stored, so the history panel still shows it after a restart.
        Data.TopScores = 1234;
        Restart();
        BootSeenToday();
        Singleton<UIManager>.GetInstance().ShowHistory();
        Do("wait 0.1");
        Assert.Equal("1234", Text("history/score1/Score"));
        Do("click history/Button");
        Assert.True(Shown("Main") && !Shown("history"));
    }

    [Fact]
    public void MonthlySignInTicksTodayOnceAndPaysForPastDays()
    {
        const string sign = "SignIn/Sign/";
        DateTime now = DateTime.Now;
        int today = now.Day, first = (int)new DateTime(now.Year, now.Month, 1).DayOfWeek;
        PlayerPrefs.SetInt("playermoney", 3000);
        BootSeenToday("click Main/Sign");
        // Day 1 sits in the column of the weekday the month starts on, 80 units per column from x
        // -409. For example, a month starting on Wednesday (3) puts it at -169.
        Assert.Equal(new Vector3(-409 + 80 * first, 110, 0), Host.Find(sign + "DayList/1").transform.localPosition);
        Assert.Equal(DateTime.DaysInMonth(now.Year, now.Month) < 31, !Shown(sign + "DayList/31"));

        Do("click " + sign + "Right/Sign");
        Assert.True(Shown(sign + "DayList/" + today + "/Tick"));
        // Signing today adds 20 energy, from 50 to 70; a second sign on the same day is refused.
        Assert.Equal(("x20", "70"), (Text(sign + "Label"), Text(Energy)));
        Do("click " + sign + "Right/Sign");
        Assert.Equal(("今天已签到", "70"), (Text(sign + "Label"), Text(Energy)));
        Do("click " + sign + "Right/SginMore");
        Assert.Equal("点击对应日期补签", Text(sign + "Label"));
        // In make-up mode, today can't be picked and future days are refused.
        Do("click " + sign + "DayList/" + today);
        Assert.Equal("点击‘签到’领取奖励", Text(sign + "Label"));
        if (today < DateTime.DaysInMonth(now.Year, now.Month))
        {
            Do("click " + sign + "DayList/" + (today + 1));
            Assert.Equal("没到的日期不能补签", Text(sign + "Label"));
        }
        if (today > 1)
        {
            string past = sign + "DayList/" + (today - 1);
            // A past day needs a payment with code 005. After a cancel it stays unticked. After a
            // success it is ticked, coins read 2000 from the stored 3000, and energy gains 20
            // more.
            Do("click " + past, "wait 0.1");
            Assert.Contains("Error: pay cancel: 005", log);
            Assert.False(Shown(past + "/Tick"));
            AndroidJavaClass.AnswerPaymentsForTest("success");
            Do("click " + past, "wait 0.1");
            Assert.True(Shown(past + "/Tick"));
            Assert.Equal(("2000", "90"), (Text(Coins), Text(Energy)));
        }
    }
}
